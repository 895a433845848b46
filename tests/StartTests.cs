// Jobs 1-3: start-up, header and first run, menu navigation.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Zalrotro;

public class StartTests : HostTest
{
	[Fact]
	public void StartUpLoadsTheServicesAndTheMainMenu()
	{
		// Launch runs start-up and leaves the first scene loaded, so the level name is read
		// straight after it with no wait.
		Launch();
		Assert.Equal("MainMenuNew", Application.loadedLevelName);
		var log = Out.ToString();
		// Each line only needs to appear somewhere in the captured output, so the order of these
		// service calls is not checked.
		foreach (var line in new[] { "Analytics.Init", "UM_AdManager.CreateAdBanner", "Advertisement.Initialize 1234567", "Chartboost.CreateWithAppId", "UM_InAppPurchaseManager.Connect -> connected", "UM_GameServiceManager.Connect -> disconnected", "UM_AdManager.ShowBanner 1 -> shown" })
			Assert.Contains(line, log);
		// An alpha of 1 on MainMenu and 0 on StorePage means the main menu is the visible panel at
		// start.
		Assert.Equal(1, Alpha("MainMenu"));
		Assert.Equal(0, Alpha("StorePage"));
	}

	[Fact]
	public void TheFirstSceneLoadsOnceWhateverTheServicesAnswer()
	{
		// A player signed in before: billing's connect loads the menu, which stays when the player
		// later signs out or in.
		Launch(() => UM_GameServiceManager.Instance.ConnectionSate = UM_ConnectionState.CONNECTED);
		Assert.Equal("MainMenuNew", Application.loadedLevelName);
		// The menu object is kept so that Assert.Same below proves it was not replaced by a second
		// load.
		var menu = Game.Find("MainMenu");
		// The null-conditional calls do nothing if no handler is subscribed, so the test only
		// fails through the Assert.Same that follows.
		UM_GameServiceManager.OnPlayerDisconnected?.Invoke();
		UM_GameServiceManager.OnPlayerConnected?.Invoke();
		// One second is long enough for any load these events set off to finish before the menu is
		// compared.
		Game.Wait(1);
		Assert.Same(menu, Game.Find("MainMenu"));
		// Game services without billing: a player connecting while the scene loads loads it no second time.
		IntegrationManager.Instance.hasInappPurchases = false;
		// The Initializer is built by hand, and its scene name and loading prefab are set before
		// its first frame.
		var init = new GameObject("Initializer").AddComponent<Initializer>();
		init.YourFirstGameLevelName = "MainMenuNew";
		init.LoadingPrefab = IntegrationManager.Instance.Loading;
		// After only 0.1 s the scene is still loading when the player-connected event fires.
		Game.Wait(0.1f);
		UM_GameServiceManager.OnPlayerConnected?.Invoke();
		Game.Wait(1);
		// The count runs over the whole log, so 2 means the launch's load plus this Initializer's
		// one load; a third would mean the connect loaded the scene again.
		Assert.Equal(2, Regex.Matches(Out.ToString(), "AndroidNativeUtility.HidePreloader").Count); // the start's load and this one
		// A build index loads its scene whichever scene is loaded.
		IntegrationManager.Instance.LoadScene(3);
		// Build index 3 is expected to be ModernArmySniper even though MainMenuNew is loaded.
		Game.Wait(1);
		Assert.Equal("ModernArmySniper", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunPopupBonusLevelUpAndRelaunch()
	{
		// The 0.5 s wait leaves the header filled but the first-run popup not yet shown.
		Launch(wait: 0.5f);
		Assert.Equal("MainMenuNew", Application.loadedLevelName);
		// These are the starting values: 1000 cash, 100 gold, 0 of 100 XP, level 1, score 0.
		Assert.Equal("1000", Text("Header/Cash"));
		Assert.Equal("100", Text("Header/Gold"));
		Assert.Equal("0/100", Text("Header/XP"));
		Assert.Equal("1", Text("Header/Level"));
		Assert.Equal("0", Text("Header/Score"));
		Assert.Null(Game.Find("FirstTimePopUp"));
		// At 0.5 + 1.1 = 1.6 s after launch the popup must exist.
		Game.Wait(1.1f);
		Assert.NotNull(Game.Find("FirstTimePopUp"));
		Assert.Null(Game.Find("Hero"));
		// The first-run click pays 500 and UpdateCash adds 100, so the header reaches 1000 + 500 +
		// 100 = 1600 after the 3 s wait.
		Game.Tap("GameController", "firstClick", "500");
		Game.Tap("GameController", "UpdateCash", "100");
		Assert.Null(Game.Find("FirstTimePopUp"));
		Assert.NotNull(Game.Find("Hero"));
		Game.Wait(3);
		Assert.Equal("1600", Text("Header/Cash"));
		// 130 XP against a 100 XP level 1 raises the level to 2 and carries 30 over, and level 2
		// needs 200.
		Game.Tap("GameController", "UpdateXP", "130");
		Assert.Equal("30/200", Text("Header/XP"));
		Assert.Equal("2", Text("Header/Level"));
		// Cash and level survive a relaunch, and the popup does not come back.
		Relaunch();
		Game.Wait(2);
		Assert.Equal("1600", Text("Header/Cash"));
		Assert.Equal("2", Text("Header/Level"));
		Assert.Null(Game.Find("FirstTimePopUp"));
		// A player past the data's last level starts at that level.
		Relaunch(() => PlayerPrefs.SetInt("curr_lvl", 11));
		Assert.Equal("11", Text("Header/Level"));
	}

	[Fact]
	public void MenusTasksAndTheExitDialog()
	{
		// IsFirstTime is set to "false" before launch, so no first-run popup covers the menus.
		Launch(() => PlayerPrefs.SetString("IsFirstTime", "false"));
		// After 1 s the store is fully shown and the main menu hidden; the weapons list is present
		// but no hero or skinned gun is spawned.
		Game.Tap("GameController", "OpenMenu", "StorePage");
		Game.Wait(1);
		Assert.Equal(1, Alpha("StorePage"));
		Assert.Equal(0, Alpha("MainMenu"));
		Assert.NotNull(Game.Find("weapons"));
		Assert.Null(Game.Find("Hero"));
		Assert.Null(Game.Find("GunSkined"));
		// Back from the store goes to mission selection first, and only a second Back reaches the
		// main menu.
		Game.Tap("GameController", "Back");
		Game.Wait(1);
		Assert.Equal(1, Alpha("MissionSelection"));
		Game.Tap("GameController", "Back");
		Game.Wait(1);
		Assert.Equal(1, Alpha("MainMenu"));

		// Switching tabs takes effect at once: daily tasks shown, achievements hidden, with no
		// wait.
		Game.Tap("GameController", "OpenTask", "daily_tasks");
		Assert.Equal(1, Alpha("daily_tasks"));
		Assert.Equal(0, Alpha("achievements"));

		// Escape opens the exit dialog; rejecting removes it, and Back then accepting quits the
		// game.
		Game.Key("Escape");
		Assert.Equal("Do you want to exit?", Text("Exit/Description"));
		Game.Tap("GameController", "Back");
		Game.Click("Exit/RejectButton");
		Assert.Null(Game.Find("Exit"));
		Game.Tap("GameController", "Back");
		Game.Click("Exit/AcceptBtn");
		Assert.True(Game.Quitted);
	}
}
