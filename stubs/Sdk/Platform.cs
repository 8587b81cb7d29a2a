// Stand-in for the game's native platform bridge (analytics, small ads, notifications, more-games page; none is here): analytics print a line, no small ad ever shows.
using UnityEngine;

public static class Platform
{
	public static void FlurryLogEvent (string eventName) { Debug.Log("[Analytics] " + eventName); }

	public static void FlurryLogEventMap (string eventName, string key, string value) { Debug.Log("[Analytics] " + eventName + ": " + key + "=" + value); }

	public static void HideFakeLoading () { }

	public static void HideFeatureView () { }

	public static void ShowFullScreenSmall () { Debug.Log("[Ads] no small ad shown"); }

	public static void ShowFullScreenExitSmall () { Debug.Log("[Ads] no exit ad shown"); }

	public static void HideFullScreenSmall () { }

	public static bool IsFullScreenSmallShowing () { return false; }

	public static void SetNotificationStatus (bool isOn) { Debug.Log("[Platform] notifications " + (isOn ? "on" : "off")); }

	public static void ShowMoreGames () { Debug.Log("[Platform] more games page (not available here)"); }
}
