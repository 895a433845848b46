// Plain stand-in of the Ultimate Mobile / Android Native / iOS Native game-service, share and Firebase analytics plugins: nobody ever signs in.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.Common.Pattern
{
	/// <summary>
	/// Instance is a plain object made on the first read, with no game object behind it, unlike the
	/// plugin's singleton, which is a component living on its own game object.
	/// </summary>
	public abstract class Singleton<T> where T : class, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

namespace SA.Common.Models
{
	public class Result { public bool IsSucceeded; }
}

namespace SA.AndroidNative.Firebase
{
	public static class Analytics
	{
		public static void Init() { PluginLog.Say("Analytics.Init"); }
		public static void SetEnabled(bool on) { PluginLog.Say("Analytics.SetEnabled " + on); }
		public static void SetMinimumSessionDuration(long ms) { PluginLog.Say("Analytics.SetMinimumSessionDuration " + ms); }
		public static void SetSessionTimeoutDuration(long ms) { PluginLog.Say("Analytics.SetSessionTimeoutDuration " + ms); }
		/// <summary>
		/// The parameters are neither printed nor kept, only the event name, where Firebase records
		/// each event together with its parameters.
		/// </summary>
		public static void LogEvent(string name, Dictionary<string, object> parameters) { PluginLog.Say("Analytics.LogEvent " + name); }
	}
}

public static class AndroidNativeUtility
{
	public static void ShowPreloader(string title, string message) { PluginLog.Say("AndroidNativeUtility.ShowPreloader " + title + " | " + message); }
	public static void HidePreloader() { PluginLog.Say("AndroidNativeUtility.HidePreloader"); }
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_Player
{
	public string Name;
	public Texture2D SmallPhoto;
	public void LoadSmallPhoto() { PluginLog.Say("UM_Player.LoadSmallPhoto " + Name, "no photo"); }
}

// Never signs in: Connect answers with OnPlayerDisconnected and the state stays DISCONNECTED
// (a test may set it CONNECTED, as a player signed in before).
public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
	public static Action OnPlayerConnected, OnPlayerDisconnected;
	public UM_Player Player;
	public UM_ConnectionState ConnectionSate { get; set; } = UM_ConnectionState.DISCONNECTED;
	public void Connect()
	{
		PluginLog.Say("UM_GameServiceManager.Connect", "disconnected");
		if (OnPlayerDisconnected != null) OnPlayerDisconnected();
	}
	public void SubmitScore(string leaderboardId, long score, long context) { PluginLog.Say("UM_GameServiceManager.SubmitScore " + leaderboardId + " " + score, "not signed in"); }
	public void ShowLeaderBoardUI(string leaderboardId) { PluginLog.Say("UM_GameServiceManager.ShowLeaderBoardUI " + leaderboardId, "not signed in"); }
	public void ShowAchievementsUI() { PluginLog.Say("UM_GameServiceManager.ShowAchievementsUI", "not signed in"); }
	public void ResetAchievements() { PluginLog.Say("UM_GameServiceManager.ResetAchievements", "not signed in"); }
	public void UnlockAchievement(string id) { PluginLog.Say("UM_GameServiceManager.UnlockAchievement " + id, "not signed in"); }
	public void IncrementAchievement(string id, float steps) { PluginLog.Say("UM_GameServiceManager.IncrementAchievement " + id + " " + steps, "not signed in"); }
}

public enum GP_ConnectionResultCode { SUCCESS, SIGN_IN_REQUIRED }
public class GooglePlayConnectionResult { public GP_ConnectionResultCode code; }
public static class GooglePlayConnection { public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived; }

public enum GK_TimeSpan { TODAY, WEEK, ALL_TIME }
public enum GK_CollectionType { GLOBAL, FRIENDS }
public class GK_Score { public long LongScore; public int Rank; }
public class GK_Leaderboard { public GK_Score GetCurrentPlayerScore(GK_TimeSpan span, GK_CollectionType collection) { return new GK_Score(); } }
public class GK_LeaderboardResult : Result { public GK_Leaderboard Leaderboard; }
public class GK_Player { public string Id, Alias; }

public static class GameCenterManager
{
	public static GK_Player Player;
	public static void LoadLeaderboardInfo(string leaderboardId) { PluginLog.Say("GameCenterManager.LoadLeaderboardInfo " + leaderboardId, "not signed in"); }
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message) { PluginLog.Say("IOSNativePopUpManager.showMessage " + title + " | " + message); }
}

public static class UM_ShareUtility
{
	static void Share(string call, string text, Texture2D image) { PluginLog.Say("UM_ShareUtility." + call + " " + text + (image != null ? " + image" : ""), "shared"); }
	public static void FacebookShare(string text, Texture2D image = null) { Share("FacebookShare", text, image); }
	public static void TwitterShare(string text, Texture2D image = null) { Share("TwitterShare", text, image); }
	public static void WhatsappShare(string text, Texture2D image = null) { Share("WhatsappShare", text, image); }
	public static void ShareMedia(string caption, string message, Texture2D image = null) { Share("ShareMedia", caption + " | " + message, image); }
}
