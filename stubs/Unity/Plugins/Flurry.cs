// Stand-in for the Flurry analytics service (not rebuilt): each session and event is printed.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeInAppPurchase, bool useTestMode) => Engine.Print("[flurry] session");
	public static void logEvent(string eventName) => Engine.Print($"[flurry] event {eventName}");
}
