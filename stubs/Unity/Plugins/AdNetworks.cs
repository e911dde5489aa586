// Stand-ins for the ad networks (AdMob, InMobi, UnityAds, Upsight; not rebuilt): each call is
// printed; each network has an ad to give: a requested interstitial is answered with its loaded
// event on a later frame, a shown one with its dismissed event (where the game listens for one).
// UnityAds answers through the delegates it is handed, once the game's Unity Ads object is on.
// Failure events fire only on a test's own call.
using System;
using System.Collections.Generic;
using UnityEngine;

static class AdLog
{
	static readonly List<(int frame, Action answer)> pending = new List<(int, Action)>();
	static AdLog()
	{
		Engine.FrameTick += () =>
		{
			foreach (var p in pending.ToArray())
				if (Time.frameCount > p.frame) { pending.Remove(p); p.answer(); }
		};
		Engine.ResetRequested += pending.Clear;
	}
	public static void Print(string network, string call) => Engine.Print($"[ads] {network}.{call}");
	/// <summary>The network's answer, on a later frame.</summary>
	public static void Later(Action answer) => pending.Add((Time.frameCount, answer));
}

public enum AdMobBanner { SMART_BANNER }
public enum AdMobLocation { BOTTOM_CENTER }

public static class AdMob
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static void init(string androidId, string iosId) => AdLog.Print("AdMob", "init");
	public static void createBanner(string androidId, string iosId, AdMobBanner type, AdMobLocation location) => AdLog.Print("AdMob", "createBanner");
	public static void destroyBanner() => AdLog.Print("AdMob", "destroyBanner");
	public static void requestInterstital(string androidId, string iosId)
	{
		AdLog.Print("AdMob", "requestInterstital");
		AdLog.Later(() => interstitialReceivedAdEvent?.Invoke());
	}
	public static void displayInterstital() => AdLog.Print("AdMob", "displayInterstital");
	static AdMob() => Engine.ResetRequested += () => { interstitialReceivedAdEvent = null; interstitialFailedToReceiveAdEvent = null; };
}

public enum InMobiAdPosition { BottomCenter }
public enum InMobiAdSize { Banner_320x48 }
public enum IMErrorCode { NO_FILL }

public static class InMobiAndroid
{
	public static void initialize(string appId) => AdLog.Print("InMobi", "initialize");
	public static void createBanner(InMobiAdPosition position, string appId, InMobiAdSize size, int refresh) => AdLog.Print("InMobi", "createBanner");
	public static void destroyBanner() => AdLog.Print("InMobi", "destroyBanner");
	public static void loadInterstitial(string appId)
	{
		AdLog.Print("InMobi", "loadInterstitial");
		AdLog.Later(() => InMobiAndroidManager.Loaded());
	}
	public static void showInterstitial()
	{
		AdLog.Print("InMobi", "showInterstitial");
		AdLog.Later(() => InMobiAndroidManager.Dismissed());
	}
}

public static class InMobiAndroidManager
{
	public static event Action onDismissInterstitialScreenEvent;
	public static event Action<IMErrorCode> onInterstitialFailedEvent;
	public static event Action onInterstitialLoadedEvent;
	internal static void Loaded() => onInterstitialLoadedEvent?.Invoke();
	internal static void Dismissed() => onDismissInterstitialScreenEvent?.Invoke();
	static InMobiAndroidManager() => Engine.ResetRequested += () => { onDismissInterstitialScreenEvent = null; onInterstitialFailedEvent = null; onInterstitialLoadedEvent = null; };
}

/// <summary>Also the component of the game's Unity Ads object (its prefab): that object, once on,
/// has campaigns to give.</summary>
public class UnityAds : MonoBehaviour
{
	static Action campaignsAvailable, hide, campaignsFetchFailed;
	public static void setCampaignsAvailableDelegate(Action handler) => campaignsAvailable = handler;
	public static void setHideDelegate(Action handler) => hide = handler;
	public static void setCampaignsFetchFailedDelegate(Action handler) => campaignsFetchFailed = handler;
	public static void show(string zone)
	{
		AdLog.Print("UnityAds", "show");
		AdLog.Later(() => hide?.Invoke());
	}
	void Start() => AdLog.Later(() => campaignsAvailable?.Invoke());
}

public static class Upsight
{
	public static void init(string token, string secret, string gcmProjectNumber) => AdLog.Print("Upsight", "init");
	public static void requestAppOpen() => AdLog.Print("Upsight", "requestAppOpen");
	public static void preloadContentRequest(string placement, Dictionary<string, object> parameters)
	{
		AdLog.Print("Upsight", "preloadContentRequest");
		AdLog.Later(() => UpsightManager.PreloadSucceeded(placement));
	}
	public static void sendContentRequest(string placement, bool showsOverlay, bool shouldAnimate, Dictionary<string, object> parameters)
	{
		AdLog.Print("Upsight", "sendContentRequest");
		AdLog.Later(() => UpsightManager.Dismissed(placement));
	}
}

public static class UpsightManager
{
	public static event Action<string> contentPreloadSucceededEvent;
	public static event Action<string, string> contentPreloadFailedEvent;
	public static event Action<string> contentDismissedEvent;
	public static event Action<int> badgeCountRequestSucceededEvent;
	internal static void PreloadSucceeded(string placement) => contentPreloadSucceededEvent?.Invoke(placement);
	internal static void Dismissed(string placement) => contentDismissedEvent?.Invoke(placement);
	static UpsightManager() => Engine.ResetRequested += () =>
	{
		contentPreloadSucceededEvent = null; contentPreloadFailedEvent = null; contentDismissedEvent = null; badgeCountRequestSucceededEvent = null;
	};
}
