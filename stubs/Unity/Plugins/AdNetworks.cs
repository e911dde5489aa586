// Stand-ins for the ad networks (AdMob, InMobi, UnityAds, Upsight; not rebuilt): each call is
// printed; their events fire only on a test's own call.
using System;
using UnityEngine;

static class AdLog
{
	public static void Print(string network, string call) => Engine.Print($"[ads] {network}.{call}");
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
	public static void requestInterstital(string androidId, string iosId) => AdLog.Print("AdMob", "requestInterstital");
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
	public static void loadInterstitial(string appId) => AdLog.Print("InMobi", "loadInterstitial");
	public static void showInterstitial() => AdLog.Print("InMobi", "showInterstitial");
}

public static class InMobiAndroidManager
{
	public static event Action onDismissInterstitialScreenEvent;
	public static event Action<IMErrorCode> onInterstitialFailedEvent;
	public static event Action onInterstitialLoadedEvent;
	static InMobiAndroidManager() => Engine.ResetRequested += () => { onDismissInterstitialScreenEvent = null; onInterstitialFailedEvent = null; onInterstitialLoadedEvent = null; };
}

public static class UnityAds
{
	public static void setCampaignsAvailableDelegate(Action handler) { }
	public static void setHideDelegate(Action handler) { }
	public static void setCampaignsFetchFailedDelegate(Action handler) { }
	public static void show(string zone) => AdLog.Print("UnityAds", "show");
}

public static class Upsight
{
	public static void init(string token, string secret, string gcmProjectNumber) => AdLog.Print("Upsight", "init");
	public static void requestAppOpen() => AdLog.Print("Upsight", "requestAppOpen");
	public static void preloadContentRequest(string placement, System.Collections.Generic.Dictionary<string, object> parameters) => AdLog.Print("Upsight", "preloadContentRequest");
	public static void sendContentRequest(string placement, bool showsOverlay, bool shouldAnimate, System.Collections.Generic.Dictionary<string, object> parameters) => AdLog.Print("Upsight", "sendContentRequest");
}

public static class UpsightManager
{
	public static event Action<string> contentPreloadSucceededEvent;
	public static event Action<string, string> contentPreloadFailedEvent;
	public static event Action<string> contentDismissedEvent;
	public static event Action<int> badgeCountRequestSucceededEvent;
	static UpsightManager() => Engine.ResetRequested += () =>
	{
		contentPreloadSucceededEvent = null; contentPreloadFailedEvent = null; contentDismissedEvent = null; badgeCountRequestSucceededEvent = null;
	};
}
