// Plain stand-in of the ad plugins (Unity Ads, Chartboost, Ultimate Mobile / Google Mobile Ads, Tapjoy): no ad is ever ready unless a test sets Advertisement.Ready (and Result).
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

// One printed line per plugin call: what it was given and what it answers.
static class PluginLog
{
	internal static T Say<T>(string call, T answer) { Console.WriteLine(call + " -> " + answer); return answer; }
	internal static void Say(string call) { Console.WriteLine(call); }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		// Set only by a test: makes every ad ready, and the result a shown ad reports.
		public static bool Ready;
		public static ShowResult Result = ShowResult.Finished;
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; PluginLog.Say("Advertisement.Initialize " + gameId + " " + testMode, "initialized"); }
		/// <summary>
		/// The placement id only reaches the log line: every placement answers the one shared Ready
		/// flag, while Unity Ads tracks readiness for each placement on its own.
		/// </summary>
		public static bool IsReady(string placementId = null) { return PluginLog.Say("Advertisement.IsReady" + (placementId == null ? "" : " " + placementId), Ready); }
		public static void Show(string placementId = null, ShowOptions options = null)
		{
			PluginLog.Say("Advertisement.Show" + (placementId == null ? "" : " " + placementId), Ready ? Result.ToString() : "not ready");
			if (Ready && options != null && options.resultCallback != null) options.resultCallback(Result);
		}
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { Default }
	public enum CBImpressionError { Internal, InternetUnavailable, NoAdFound }

	// Nothing is ever cached. The callbacks are plain delegate fields so a test can raise them.
	public static class Chartboost
	{
		public static Action<CBLocation> didCloseInterstitial, didDismissRewardedVideo;
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		public static void CreateWithAppId(string appId, string appSignature) { PluginLog.Say("Chartboost.CreateWithAppId " + appId + " " + appSignature, "created"); }
		public static void setAutoCacheAds(bool on) { PluginLog.Say("Chartboost.setAutoCacheAds " + on); }
		public static void cacheInterstitial(CBLocation at) { PluginLog.Say("Chartboost.cacheInterstitial " + at, "not cached"); }
		public static void cacheRewardedVideo(CBLocation at) { PluginLog.Say("Chartboost.cacheRewardedVideo " + at, "not cached"); }
		public static bool hasInterstitial(CBLocation at) { return PluginLog.Say("Chartboost.hasInterstitial " + at, false); }
		public static bool hasRewardedVideo(CBLocation at) { return PluginLog.Say("Chartboost.hasRewardedVideo " + at, false); }
		public static void showInterstitial(CBLocation at) { PluginLog.Say("Chartboost.showInterstitial " + at, "not cached"); }
		public static void showRewardedVideo(CBLocation at) { PluginLog.Say("Chartboost.showRewardedVideo " + at, "not cached"); }
	}
}

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdSettings : Singleton<GoogleMobileAdSettings>
{
	public string Android_BannersUnitId, Android_InterstisialsUnitId, Android_RewardedVideoAdUnitId;
	public string IOS_BannersUnitId, IOS_InterstisialsUnitId, IOS_RewardedVideoAdUnitId;
	public string WP8_BannersUnitId, WP8_InterstisialsUnitId, WP8_RewardedVideoAdUnitId;
}

public class AndroidAdMobController : Singleton<AndroidAdMobController>
{
	public void SetRewardedVideoAdUnitID(string id) { PluginLog.Say("AndroidAdMobController.SetRewardedVideoAdUnitID " + id); }
}

// Banners are tracked as shown or hidden by id (from 1); interstitials never load.
public static class UM_AdManager
{
	static Dictionary<int, bool> banners;
	static Dictionary<int, bool> Banners { get { return banners ?? (banners = new Dictionary<int, bool>()); } }
	public static Action OnInterstitialLoaded, OnInterstitialClosed;
	public static void ResetActions() { OnInterstitialLoaded = OnInterstitialClosed = null; PluginLog.Say("UM_AdManager.ResetActions"); }
	public static void Init() { PluginLog.Say("UM_AdManager.Init"); }
	public static void StartInterstitialAd() { PluginLog.Say("UM_AdManager.StartInterstitialAd", "not loaded"); }
	public static void LoadInterstitialAd() { PluginLog.Say("UM_AdManager.LoadInterstitialAd", "not loaded"); }
	public static void ShowInterstitialAd() { PluginLog.Say("UM_AdManager.ShowInterstitialAd", "not loaded"); }
	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		int id = Banners.Count + 1;
		Banners[id] = false;
		return PluginLog.Say("UM_AdManager.CreateAdBanner " + anchor + " " + size, id);
	}
	static string Set(int id, bool shown, string answer)
	{
		if (!Banners.ContainsKey(id)) return "no banner";
		Banners[id] = shown;
		return answer;
	}
	public static void ShowBanner(int id) { PluginLog.Say("UM_AdManager.ShowBanner " + id, Set(id, true, "shown")); }
	public static void HideBanner(int id) { PluginLog.Say("UM_AdManager.HideBanner " + id, Set(id, false, "hidden")); }
	public static bool IsBannerOnScreen(int id)
	{
		bool on;
		return PluginLog.Say("UM_AdManager.IsBannerOnScreen " + id, Banners.TryGetValue(id, out on) && on);
	}
}

public class TapJoy_Controller : MonoBehaviour
{
	public void Call_Content(string content) { PluginLog.Say("TapJoy_Controller.Call_Content " + content, "no content"); }
}
