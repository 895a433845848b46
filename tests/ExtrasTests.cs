// Jobs 23-26: ads, purchases, sharing, analytics, leaderboard services, more games and the widgets.
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Zalrotro;

public class ExtrasTests : HostTest
{
	/// <summary>
	/// Counts the non-overlapping occurrences of s in all of Out so far. Splitting gives one more
	/// piece than there are matches, so "x a x a" split on "a" gives 3 pieces, which counts as 2.
	/// </summary>
	int Count(string s) { return Out.ToString().Split(s).Length - 1; }
	/// <summary>
	/// Sends one TestThis tap to TestingAds for each name, in the order given, with the name as the
	/// tap's argument.
	/// </summary>
	void Ads(params string[] what) { foreach (var w in what) Game.Tap("TestingAds", "TestThis", w); }

	[Fact]
	public void Job23_AdsPurchasesSharingAndAnalytics()
	{
		Launch();
		// Nothing is ready or cached yet, so each press should only log a refusal line. These are
		// the lines the loop below checks for.
		Ads("ShowBanner", "HideBanner", "ShowInterstitial", "ShowUnitySkip", "ShowUnityRewarded", "ShowChartboostInterstitial", "ShowChartboostVideo", "CashPack", "Share");
		var o = Out.ToString();
		foreach (var s in new[] { "ShowBanner 1 -> shown", "HideBanner 1 -> hidden", "ShowInterstitialAd -> not loaded", "IsReady rewardedVideo -> False",
			"showInterstitial Default -> not cached", "showRewardedVideo Default -> not cached", "RESULT: False Product ID: cp_1", "ShareMedia Game | Hunt deer" })
			Assert.Contains(s, o);
		// No ad was ready, so no real Unity Ads show may have been attempted.
		Assert.DoesNotContain("Advertisement.Show", o);
		Game.Tap("MissionSelection", "RemeveAds");
		Game.Tap("MissionSelection", "UnlockAll");
		// Both purchases come back unpaid, so RemoveAds keeps "false" and UnlockAll is never
		// written.
		Assert.Contains("Purchase remove_ads -> unpaid", Out.ToString());
		Assert.Contains("Purchase unlock_all -> unpaid", Out.ToString());
		Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
		Assert.False(PlayerPrefs.HasKey("UnlockAll"));
		Game.Tap("GameController", "OpenMenu", "StorePage");
		Assert.Contains("Analytics.LogEvent GunStore_Screen", Out.ToString());
		// An AdMob interstitial loads and is shown at a replay; the next replay takes Unity Ads.
		UM_AdManager.OnInterstitialLoaded();
		Advertisement.Ready = true;
		IntegrationManager.Instance.OnReplayButton();
		IntegrationManager.Instance.OnReplayButton();
		// One ShowInterstitialAd line already came from the ShowInterstitial press above, so 2
		// means exactly one more came at the first replay. The single Finished line belongs to the
		// second replay.
		Assert.Equal(2, Count("ShowInterstitialAd"));
		Assert.Equal(1, Count("Advertisement.Show -> Finished"));
	}

	[Fact]
	public void ASingletonPlacedInASceneMakesWayForANewOneWhenTheSceneGoes()
	{
		Launch();
		var placed = new GameObject("Placed").AddComponent<GameControllerSingleton>();
		// A singleton added by hand becomes the instance at once.
		Assert.Same(placed, GameControllerSingleton.Instance);
		SceneManager.LoadScene("MainMenuNew");
		Game.Wait(0.1f);
		// After the scene is replaced, a live instance must be available again rather than a stale
		// reference to the placed one.
		Assert.True(GameControllerSingleton.Instance);
	}

	[Fact]
	public void RemovedAdsAskForNothing_AndEachPressGetsOneResult()
	{
		// The flag is stored before startup, so the ad code sees it from its first frame.
		Launch(() => PlayerPrefs.SetString("RemoveAds", "true"));
		Advertisement.Ready = true;
		Ads("ShowBanner", "ShowInterstitial", "ShowUnitySkip", "ShowChartboostInterstitial", "showbanner");
		var o = Out.ToString();
		// With ads removed, none of the banner, interstitial or Unity Ads requests may leave any
		// line in the output.
		Assert.DoesNotContain("ShowBanner", o);
		Assert.DoesNotContain("ShowInterstitialAd", o);
		Assert.DoesNotContain("Advertisement.Show", o);
		Assert.DoesNotContain("showInterstitial", o);
		Ads("ShowUnityRewarded", "ShowUnityRewarded", "CashPack", "CashPack");
		// The rewarded video and the cash pack still answer, and two presses of each must give
		// exactly two result lines, not one per listener or none.
		Assert.Equal(2, Count("RESULT: Completed Reward Type: Cash Value: 100"));
		Assert.Equal(2, Count("RESULT: False Product ID: cp_1"));
	}

	[Fact]
	public void Job24_LeaderboardAsksServicesToConnect()
	{
		Launch();
		// Startup may already have logged some connects, so the count is taken as a baseline.
		int before = Count("UM_GameServiceManager.Connect -> disconnected");
		foreach (var m in new[] { "ProfileAction", "ShowAchievementUI", "ResetAchievements", "Share" }) Game.Tap("LeaderboardManager", m);
		// Profile, achievements and reset each try to connect, which gives 3 more. Share does not
		// connect and shares instead, as checked two lines down.
		Assert.Equal(before + 3, Count("UM_GameServiceManager.Connect -> disconnected"));
		// Connecting fails, so none of the service screens opens.
		foreach (var s in new[] { "ShowLeaderBoardUI", "ShowAchievementsUI", "ResetAchievements ->" }) Assert.DoesNotContain(s, Out.ToString());
		Assert.Contains("ShareMedia Game | Hunt deer", Out.ToString());
		Get<LeaderboardManager>("LeaderboardManager").hasServices = false;
		Game.Tap("LeaderboardManager", "ProfileAction");
		// The prefix count equals the baseline plus 3, so every Connect line so far ended
		// "disconnected" and no new one came after hasServices was cleared.
		Assert.Equal(before + 3, Count("UM_GameServiceManager.Connect"));
	}

	[Fact]
	public void Job25_MoreGamesListsTheServedGamesAndOpensTheirLinks()
	{
		// The more-games server's stand-in (stubs/web, copied beside the tests) on a free port of this machine.
		var web = Process.Start(new ProcessStartInfo("python3", "-u -m http.server 0 --bind localhost --directory " + Path.Combine(System.AppContext.BaseDirectory, "web")) { RedirectStandardOutput = true, RedirectStandardError = true });
		try
		{
			// Port 0 lets the OS choose a free port. The server's first output line names that
			// port, and -u keeps that line unbuffered, so ReadLine returns it once the server
			// listens.
			WWW.Web = "http://localhost:" + Regex.Match(web.StandardOutput.ReadLine(), "port (\\d+)").Groups[1].Value;
			Launch();
			var more = Get<LoadAssets>("LoadAssets");
			// Polls up to 100 times, each time sleeping 100 ms of real time and running 0.1 s of
			// game time, which is about 10 s at most. It stops early once every icon image has
			// been given a sprite by the downloads.
			for (int i = 0; i < 100 && (more.IconImages == null || more.IconImages.Any(im => im.sprite == null)); i++) { System.Threading.Thread.Sleep(100); Game.Wait(0.1f); }
			var panel = Get<RectTransform>("LoadAssets/Panel");
			// The offsets give a 760 by 400 panel centred on its parent.
			Assert.Equal(new Vector2(-380, -200), panel.offsetMin);
			Assert.Equal(new Vector2(380, 200), panel.offsetMax);
			Assert.Equal(3, panel.childCount);
			Assert.All(new[] { "1", "2", "3" }, n => Assert.NotNull(Get<Image>("LoadAssets/Panel/" + n).sprite));
			Game.Tap("LoadAssets", "OnFeatureClick");
			Game.Click("LoadAssets/Panel/2");
			// The trailing newline makes sure the URL is the whole rest of the logged line and not
			// just a prefix of it.
			Assert.Contains("OpenURL https://store.example/apps/featured-game\n", Out.ToString());
			Assert.Contains("OpenURL https://store.example/apps/game-2\n", Out.ToString());
		}
		finally { WWW.Web = null; web.Kill(); web.WaitForExit(); }
	}

	[Fact]
	public void Job26_MenuWidgetsRun()
	{
		Launch();
		var digits = Get<DigitsHandling>("Digits");
		int i = digits.index;
		Game.Wait(1.05f);
		// About a second later the shown digit has moved on by one and wraps after the fifth, so
		// index 4 becomes 0.
		Assert.Equal((i + 1) % 5, digits.index);
		Assert.Equal(digits.digitsToShow[digits.index].ToString(), Text("Digits"));
		var fadeIn = Game.Find("FadeIn");
		// Turning FadeIn off and on restarts its fade from the beginning.
		fadeIn.SetActive(false); fadeIn.SetActive(true);
		Get<CanvasGroup>("FadeOut").alpha = 0;
		float turn = Game.Find("Spinner").transform.eulerAngles.z;
		Game.Wait(0.5f);
		// After 0.5 s FadeIn is roughly halfway through its fade, and FadeOut has risen from 0 to
		// 0.25, which is 0.5 per second.
		Assert.InRange(fadeIn.GetComponent<UnityEngine.UI.Image>().color.a, 0.44f, 0.49f);
		Assert.Equal(0.25f, Alpha("FadeOut"), 2);
		// Adding 540, taking modulo 360 and subtracting 180 maps the turn into [-180, 180), so
		// wrapping past 0 degrees does not matter. For example, 10 to 347.5 gives 877.5 % 360 -
		// 180 = -22.5, which is -45 degrees per second.
		Assert.Equal(-22.5f, (Game.Find("Spinner").transform.eulerAngles.z - turn + 540) % 360 - 180, 1);
		foreach (var e in new[] { "gold", "cash", "energy" }) Game.Tap("UIEffects", "Show", e);
		Game.Wait(0.6f);
		Game.Tap("UIEffects", "Show", "gold");
		Game.Wait(0.5f);
		// At 1.1 s after the first show, gold and cash must be stopped even though gold was shown
		// again at 0.6 s, while energy's sparks still play.
		Assert.False(Get<ParticleSystem>("GoldFx").isPlaying || Get<ParticleSystem>("CashFx").isPlaying);
		Assert.True(Get<ParticleSystem>("EnergyFx/Sparks").isPlaying);
		var deer = Get<SkinnedMeshRenderer>("MainMenuDeer/DeerMesh");
		Game.Tap("MainMenuDeer", "HideDeer");
		Game.Tap("MainMenuDeer", "ShowDeer");
		Game.Wait(0.2f);
		// Hide and show are tapped back to back. The mesh is still hidden 0.2 s later and is back
		// by 0.35 s.
		Assert.False(deer.enabled);
		Game.Wait(0.15f);
		Assert.True(deer.enabled);
		Assert.Equal(100, Get<PlayerLevels>("PlayerLevels").xpNeeded);
		Assert.Equal(1, Get<PlayerLevels>("PlayerLevels").levelNo);
		var ball = Game.Find("Sphere1").transform;
		// The ball starts tilted to 270 degrees about z.
		Assert.Equal(270f, ball.eulerAngles.z, 1);
		var at = ball.position;
		Game.Wait(0.3f);
		Assert.NotEqual(at, ball.position);
		// A zero cross product means the moved ball still lies on the line through the origin
		// along (2, 0, 7).
		Assert.Equal(0f, Vector3.Cross(ball.position, new Vector3(2, 0, 7)).magnitude, 3);
	}

	[Fact]
	public void ResultMessageTypesAndRetypesFromStartWithNewSpeed()
	{
		// A stored GameUp status makes the menu open on the result screen, which holds the message
		// box.
		Launch(() => PlayerPrefs.SetString("GameStatus", "GameUp"));
		var box = Get<GameUp>("GameUp Menu").messageBox.GetComponent<MessageBoxZalrotro>();
		box.UpdateMessage("Well done!");
		Game.Wait(0.55f);
		// After 0.55 s only the first five characters of "Well done!" are typed.
		Assert.Equal("Well ", box.messageBoxText.text);
		box.UpdateMessage("ab", 0.5f);
		Game.Wait(0.6f);
		box.UpdateMessage("xyz");
		Game.Wait(0.6f);
		// "xyz" is typed again from its first letter, and after 0.6 s only "x" shows. This means
		// the 0.5 s per letter given with "ab" still applies when no speed is passed.
		Assert.Equal("x", box.messageBoxText.text);
	}

	[Fact]
	public void DataPathTestFindsTasksOnlyWhereItIs()
	{
		Launch();
		Directory.CreateDirectory(Path.Combine(Dir, "StreamingAssets"));
		File.WriteAllText(Path.Combine(Dir, "StreamingAssets", "Tasks.xml"), "<tasks/>");
		Game.Tap("DataPathTest", "TestPathButton_4");
		// The file written under Dir's StreamingAssets is found, and its contents follow the found
		// message.
		Assert.Equal("Path Existed.\n<tasks/>", Text("DataPathTest/CallBack"));
		Game.Tap("DataPathTest", "TestPathButton_2");
		// Button 2 looks in a different location whose path ends in "!/assets/Tasks.xml". Nothing
		// is there, so the text reports the file as missing.
		Assert.EndsWith("!/assets/Tasks.xml\nFile Not Existed at :\n", Text("DataPathTest/CallBack"));
		Game.Tap("DataPathTest", "Clear");
		Assert.Equal("", Text("DataPathTest/CallBack"));
	}

	void Play()
	{
		// Writes the mission values that the mission screen's Play would store, then loads the
		// gameplay scene directly, skipping the menu.
		PlayerPrefs.SetInt("GPChiefs", 1); PlayerPrefs.SetString("GPTarget", "Chiefs"); PlayerPrefs.SetFloat("GPTime", 90);
		PlayerPrefs.SetInt("CashReward", 250); PlayerPrefs.SetInt("GoldReward", 12); PlayerPrefs.SetInt("XpReward", 50);
		SceneManager.LoadScene("ModernArmySniper");
		Game.Wait(1);
	}

	[Fact]
	public void Job26_RoundWidgetsRun()
	{
		Launch();
		Play();
		Assert.NotNull(Game.Find("Tutorial/step_1"));
		Assert.Null(Game.Find("Tutorial/step_2"));
		// Jumping to the End step removes the first step and records the tutorial as Done.
		Game.Tap("Tutorial", "OpenStep", "End");
		Assert.Null(Game.Find("Tutorial/step_1"));
		Assert.Equal("Done", PlayerPrefs.GetString("Tutorial"));
		// The tap's printed result is the map radius followed by a newline.
		Assert.Equal("50\n", Game.Tap("InnerMap", "getMapRadius"));
		Game.Find("InnerMap").transform.Rotate(new Vector3(0, 0, 10));
		Get<MapArrow>("MapArrow").rotate(Quaternion.Euler(0, 0, 30));
		// The map is already turned 10 degrees, yet the arrow ends at exactly the 30 degrees it
		// was given.
		Assert.Equal(30f, Game.Find("MapArrow").transform.eulerAngles.z, 1);
		var mat = new Material { name = "camo" };
		Get<terroristMaterial>("TerroristModel").MaterialChange(mat);
		Assert.All(Get<terroristMaterial>("TerroristModel").AllMat, r => Assert.Same(mat, r.material));
		var dust = Get<ParticleSystem>("Dust");
		float t = dust.time;
		Time.timeScale = 0.2f;
		Game.Wait(1);
		// Under a 0.2 time scale, the dust must still advance a full second over Wait(1).
		Assert.Equal(1f, dust.time - t, 2);
		Play();
		// The second round starts with Tutorial already stored as Done, so the tutorial object is
		// gone.
		Assert.Null(Game.Find("Tutorial"));
	}
}
