// Mission selection, seasons and play modes (jobs 13-15), each ending in the gameplay scene.
using System.Globalization;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class MissionsTests : HostTest
{
	/// <summary>
	/// Path prefixes for the mission screen and for the rifle series of the play modes.
	/// </summary>
	const string MS = "MissionSelection/", PM = "PlayModes/Rifle/";

	void Loads()
	{
		// The loading screen shows a percentage first, and 2 s later the gameplay scene is the
		// loaded level.
		Assert.Contains("%", Text("GameController/Loading(Clone)/LoadingPercentage"));
		Game.Wait(2);
		Assert.Equal("ModernArmySniper", Application.loadedLevelName);
	}

	[Fact]
	public void MissionSelectionShowsTheOpenLevelAndPlaysIt()
	{
		Launch();
		// Each expected text pairs with the child named at the same position in the second array.
		// "00:01:30" is the 90 s that Play later stores in GPTime.
		Assert.Equal(new[] { "Glasgow", "Primary", "1/3", "Kill 1 chiefs", "00:01:30", "250", "12", "50", "MP5", " " },
			new[] { "Season", "Series", "Level", "Objective", "LevelTime", "Cash", "Gold", "XP", "Gun", "LevelStatus" }.Select(n => Text(MS + n)));
		// Level 1 of 3 fills a third of the bar.
		Assert.Equal(1 / 3f, Get<UnityEngine.UI.Image>(MS + "StatusBar").fillAmount, 3);
		Game.Tap("MissionSelection", "nextLevel");
		// Only level 1 is open, so nextLevel stays on 1/3.
		Assert.Equal("1/3", Text(MS + "Level"));
		Game.Tap("GunStore", "openGunName", "M4");
		Game.Tap("MissionSelection", "EquipAction");
		Game.Wait(2);
		// After looking at M4 and equipping, the store is back in view at full alpha and shows the
		// equipped MP5 with its 500 price.
		Assert.Equal((1f, "MP5", "500"), (Alpha("GunStore"), Text("GunStore/GunName"), Text("GunStore/GunPrice")));
		// Only output written after Play is searched for the banner line.
		int before = Out.ToString().Length;
		Game.Tap("MissionSelection", "PlayGame");
		Game.Wait(0.1f);
		Assert.Equal(90f, PlayerPrefs.GetFloat("GPTime"));
		// Play copies the shown mission's target, chiefs count and three rewards into the prefs
		// that the round reads.
		Assert.Equal(("Chiefs", 1, 250, 12, 50), (PlayerPrefs.GetString("GPTarget"), PlayerPrefs.GetInt("GPChiefs"),
			PlayerPrefs.GetInt("CashReward"), PlayerPrefs.GetInt("GoldReward"), PlayerPrefs.GetInt("XpReward")));
		Assert.Contains("HideBanner 1 -> hidden", Out.ToString().Substring(before));
		Loads();
	}

	[Fact]
	public void LevelTimeReadsTheDataUnderACommaLocale()
	{
		var culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma. "90.5" in the XML must still read as 90.5 and not
		// fail or lose the dot. The finally block restores the culture for the other tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		var doc = new XmlDocument();
		doc.LoadXml("<level><time>90.5</time></level>");
		try { Assert.Equal(90.5f, new GameDataReader.Levels(doc.DocumentElement).LevelTime); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void LevelsStepOnlyThroughOpenOnesAndSeriesShowTheirPanels()
	{
		// Progress 3 opens level 2, which is shown first with its 500 cash reward.
		Launch(() => { PlayerPrefs.SetInt("GlasgowPrimary_LevelComp", 3); PlayerPrefs.SetInt("Game_Contracts", 4); PlayerPrefs.SetString("Game_Daily_Mission", "Done"); });
		Assert.Equal(("2/3", "500"), (Text(MS + "Level"), Text(MS + "Cash")));
		Game.Tap("MissionSelection", "nextLevel");
		// nextLevel from 2/3 moves to 1/3 and never to an unopened level, and prevLevel goes back.
		Assert.Equal(("1/3", "250"), (Text(MS + "Level"), Text(MS + "Cash")));
		Game.Tap("MissionSelection", "prevLevel");
		Assert.Equal("2/3", Text(MS + "Level"));
		Game.Tap("MissionSelection", "Draw", "Support");
		// The Support series panel shows the four stored contracts and hides the Primary one.
		Assert.Equal("4", Text(MS + "Support/Contracts"));
		Assert.Null(Game.Find(MS + "Primary"));
		Game.Tap("MissionSelection", "Draw", "Daily");
		Game.Wait(1);
		Assert.Null(Game.Find(MS + "Support"));
		// One second after opening, the daily countdown reads just under 24 hours.
		Assert.StartsWith("23h:59m:5", Text(MS + "Daily/DailyTime"));
	}

	[Fact]
	public void WeaponStorePlayGoesThroughTheMissionScreen()
	{
		Launch();
		Game.Tap("WeaponStore", "PlayButtonPressed");
		Game.Wait(0.1f);
		// The store's Play passes through the mission screen, which stores the open mission's 250
		// cash reward.
		Assert.Equal(250, PlayerPrefs.GetInt("CashReward"));
		Loads();
	}

	[Fact]
	public void SeasonsShowSpringWithItsLevelAndLockSnow()
	{
		Launch();
		Assert.Equal(new[] { "25° C", "5 KM", "10 %", "40 %" }, new[] { "Temperature", "Visibility", "Fog", "Humidity" }.Select(n => Text("Seasons/" + n)));
		Game.Click("Seasons/Snow");
		// Snow is locked, so clicking it asks for 200 gold and leaves the stored season unchanged.
		Assert.Equal(("Season Locked", "Do you want to purchase using 200 Gold?"), (Text("DialogBox(Clone)/Title"), Text("DialogBox(Clone)/Description")));
		Assert.NotEqual("Snow", PlayerPrefs.GetString("GPSeason"));
		Game.Click("Seasons/Spring");
		Game.Wait(2);
		// Spring is stored, and the level selection fades fully in 2 s later, showing Spring's
		// first of two levels.
		Assert.Equal(("Spring", 1f), (PlayerPrefs.GetString("GPSeason"), Alpha("LevelSelection")));
		Assert.Equal(("Spring", "1/2", "Kill 1 chiefs"), (Text(MS + "Season"), Text(MS + "Level"), Text(MS + "Objective")));
	}

	[Fact]
	public void PlayModesShowBothSeriesAndPlayWithEnergyOnly()
	{
		Launch();
		Assert.Equal(new[] { "Sniper Series", "1/3", "Hunt 1 deer", "100", "5", "Required MP5" }, new[] { "Title", "Level", "Objective", "Cash", "Gold", "Gun" }.Select(n => Text(PM + n)));
		Assert.Equal("sunny", Get<UnityEngine.UI.Image>(PM + "Weather").sprite.name);
		Game.Click("Shotgun/SeriesBtn");
		Assert.Equal(("Assault Series", "Required AK47", "cloudy"), (Text("Shotgun/Title"), Text("Shotgun/Gun"), Get<UnityEngine.UI.Image>("Shotgun/Weather").sprite.name));
		Game.Click("Rifle/SeriesBtn");
		Game.Click("PlayGameBtn");
		Game.Wait(0.1f);
		// These rifle-series rewards replace the ones from the mission screen, with 40 XP where
		// the mission screen gives 50.
		Assert.Equal((100, 5, 40), (PlayerPrefs.GetInt("CashReward"), PlayerPrefs.GetInt("GoldReward"), PlayerPrefs.GetInt("XpReward")));
		Loads();
		// With no energy left, Play only shows the Low Energy dialog, and the menu scene stays
		// loaded.
		Relaunch(() => PlayerPrefs.SetInt("curr_energy", 0));
		Game.Click("PlayGameBtn");
		Game.Wait(1);
		Assert.Equal("Low Energy", Text("DialogBox(Clone)/Title"));
		Assert.Equal("MainMenuNew", Application.loadedLevelName);
	}
}
