// Stand-in for the game's ad and in-app purchase SDK wrapper (ad networks and the app store are not here): a rewarded video is always ready and watched to the end, no interstitial shows, and the store answers unpaid.
using System;
using System.Linq;
using UnityEngine;

public static class MyAdAndPayTool
{
	public enum AdShowType { TableScreenAd01, VideoAd01, VideoAd02, VideoAd03, VideoAd04, VideoAd05 }

	/// <summary>The store's product ids, indexed as the game indexes them.</summary>
	public static readonly string[] PayId = Enumerable.Range(0, 14).Select(i => "pay_" + i).ToArray();

	public static void InitSdk () { Debug.Log("[Sdk] init: no ad network or store here"); }

	public static void LogEvent (string eventName, string value) { Debug.Log("[Analytics] " + eventName + ": " + value); }

	/// <summary>No interstitial is shown.</summary>
	public static void ShowFullScreenAd (AdShowType type, float delay, bool force) { Debug.Log("[Ads] " + type + ": no interstitial shown"); }

	/// <summary>The rewarded video is ready and is watched to the end, so onSuccess runs.</summary>
	public static void ShowVideo (AdShowType type, Action onSuccess, Action onFail)
	{
		Debug.Log("[Ads] " + type + ": rewarded video watched to the end");
		if (onSuccess != null) onSuccess();
	}

	/// <summary>The store answers unpaid: onSuccess never runs and onFail gets the product id.</summary>
	public static void Pay (string payId, OnPurcasePackageSuccess onSuccess, Action<string> onFail)
	{
		Debug.Log("[Store] " + payId + ": not paid");
		if (onFail != null) onFail(payId);
	}

	/// <summary>Nothing was bought, so no product is restored and onRestored never runs.</summary>
	public static void RestorePurchase (Action<string> onRestored, Action<string> onFail) { Debug.Log("[Store] restore: nothing bought"); }
}
