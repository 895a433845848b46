// The round (jobs 16-19, 22) and the result screen back in the menu (job 17).
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using P = UnityEngine.PlayerPrefs;

public class RoundTests : HostTest
{
	// Starts the app, then the open mission through the mission screen's Play; `menu` runs first
	// in the menu, a positive `time` shortens the mission as it loads.
	void Play(Action before = null, Action menu = null, float time = 0)
	{
		Launch(before);
		if (menu != null) menu();
		Game.Tap("MissionSelection", "PlayGame");
		// Play has just written the mission's 90 s into GPTime, so the shorter time is set after
		// the tap, or it would be overwritten.
		if (time > 0) P.SetFloat("GPTime", time);
		Game.Wait(1);
	}

	/// <summary>
	/// True when an object exists at that path in the hierarchy.
	/// </summary>
	bool On(string path) { return Game.Find(path) != null; }

	string Timer { get { return Text("Hud/Timer"); } }

	[Fact]
	public void ARoundStartsWithTheGunPausesAndIsCompleted()
	{
		Play(() => P.SetInt("GrenadeCount", 2));
		Assert.True(On("GunSelectionPanel"));
		// The gun button shows "Select Gun" at full opacity.
		Get<GunSelectionScript>("GunSelection").UpdateAllText();
		Assert.Equal(("Select Gun", 1f), (Text("Rifle M20/Text"), Get<Text>("Rifle M20/Text").color.a));
		Game.Tap("GunSelection", "SelectGun", "MP5");
		Game.Wait(1);
		Assert.True(On("GunSelectionPanel"));
		// Choosing MP5 keeps the gun panel open, and the timer does not run while no gun is
		// chosen.
		Assert.Equal("00:1:30", Timer);
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Wait(2);
		Assert.False(On("GunSelectionPanel"));
		// Once Rifle M20 is chosen the round starts, and 2 s take the clock from 1:30 to 1:28.
		// Minutes are written without padding.
		Assert.Equal("00:1:28", Timer);
		Assert.Equal("Rifle M20", Get<InputControl>("Player").GetGunName());
		Game.Tap("Player", "RemoveWeaponFromList");
		// Removing the only weapon leaves "non" as the next gun.
		Assert.Equal("non", Get<InputControl>("Player").GetNextGunNumber());
		Assert.Equal("2", Text("GrenadeCount"));
		Game.Tap("Player", "UpdateGrenadeText");
		// The count starts at the 2 grenades stored before launch and drops by one.
		Assert.Equal("1", Text("GrenadeCount"));
		Game.Tap("GamePlayController", "Hud", "pause");
		Game.Wait(2);
		Assert.Equal(0, Time.timeScale);
		// Pausing sets the time scale to 0, so 2 s pass with the timer frozen.
		Assert.Equal("00:1:28", Timer);
		Game.Tap("PauseMenu", "ClickButton", "resume");
		Game.Wait(1);
		// After resuming, one more second is counted.
		Assert.Equal("00:1:27", Timer);
		Assert.False(On("PauseMenu"));
		var gpc = Get<GamePlayController>("GamePlayController");
		gpc.addScoreBonus(100, 20);
		gpc.addScoreBonus(50, 10);
		// Bonuses add up: 100 + 50 = 150 score and 20 + 10 = 30 bonus.
		Assert.Equal((150, 30), (P.GetInt("PlayerGameScore"), P.GetInt("LevelBonus")));
		Game.Tap("GamePlayController", "LevelCompleted");
		Game.Wait(4);
		Assert.Equal("Mission Complete", Text("LevelStatus"));
		// Completing the round earns two stars, not three.
		Assert.True(On("Star2") && !On("Star3"));
		Game.Wait(2);
		Assert.Equal("Level 1 cleared. Well done, hunter!", Text("LevelMessage"));
		Game.Wait(4);
		Assert.Equal(3, P.GetInt("GlasgowPrimary_LevelComp"));
		Assert.Equal("GameUp", P.GetString("GameStatus"));
		// About 10 s after completion the menu is back on the result screen, with the progress
		// saved.
		Assert.True(On("GameController/GameUp Menu"));
	}

	[Fact]
	public void TimeUpEndsTheRoundAndThePauseMenuReplaysOrLeaves()
	{
		// A 3 s mission lets the time run out quickly.
		Play(time: 3);
		Game.Wait(5);
		// Five seconds pass with no gun chosen, and the timer still reads 1:30.
		Assert.Equal("00:1:30", Timer);
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Wait(4.5f);
		// After a gun is chosen the short mission runs out within 4.5 s, and no star is given.
		Assert.Equal("Game Over", Text("LevelStatus"));
		Assert.False(On("Star2"));
		Game.Wait(1.2f);
		Assert.Equal("Level 1 failed. Try again!", Text("LevelMessage"));
		Game.Wait(3);
		Assert.Equal("Game Over", Text("GameUp Menu/Title"));
		Assert.Equal("GameOver", P.GetString("GameStatus"));

		// Play launches the app again for the second half of the test.
		Play();
		Game.Tap("GunSelection", "SelectGun", "Rifle SVD");
		Game.Tap("GamePlayController", "Hud", "pause");
		Game.Tap("PauseMenu", "ClickButton", "replay");
		Game.Wait(1);
		Assert.True(On("GunSelectionPanel"));
		// Replay brings back the gun panel and restores the time scale of 1 that pausing had set
		// to 0.
		Assert.Equal(1, Time.timeScale);
		Game.Tap("GamePlayController", "Hud", "pause");
		Game.Tap("PauseMenu", "ClickButton", "main");
		Game.Wait(1);
		Assert.True(On("GameController/Header"));
		// Main returns to the menu header and resets the status to NONE.
		Assert.Equal("NONE", P.GetString("GameStatus"));
	}

	[Fact]
	public void AReplayDuringTheEndTimesTheNewRoundAndMainLeavesWithoutTheIntegrationManager()
	{
		Play();
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Tap("GamePlayController", "LevelCompleted");
		Game.Tap("GamePlayController", "Hud", "pause");
		Game.Tap("PauseMenu", "ClickButton", "replay");
		Game.Wait(2);
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Wait(2);
		// A replay during the end sequence of the previous round starts a fresh clock. Two seconds
		// after the gun is chosen it reads 1:28, so the old ending does not interfere.
		Assert.Equal("00:1:28", Timer);
		// The integration manager is gone, and main must still reach the menu.
		UnityEngine.Object.Destroy(Zalrotro.IntegrationManager.Instance.gameObject);
		Game.Wait(0.1f);
		Game.Tap("GamePlayController", "Hud", "pause");
		Game.Tap("PauseMenu", "ClickButton", "main");
		Game.Wait(2);
		Assert.True(On("GameController/Header"));
	}

	[Fact]
	public void CompletingAnOlderLevelAgainKeepsTheProgress()
	{
		// With progress 3, the menu steps back to the earlier level before Play.
		Play(() => { P.SetInt("GlasgowPrimary_LevelComp", 3); P.SetString("Level_Completed", "true"); }, () => Game.Tap("MissionSelection", "prevLevel"));
		Game.Tap("GamePlayController", "LevelCompleted");
		Game.Wait(10);
		// Replaying the earlier level does not lower the stored progress of 3.
		Assert.Equal(3, P.GetInt("GlasgowPrimary_LevelComp"));
		Assert.Equal("true", P.GetString("Level2_Completed"));
		Assert.True(On("GameUp Menu"));
	}

	[Fact]
	public void TheResultScreenCountsTheRewardAndCollectsIt()
	{
		Launch(() => { P.SetString("GameStatus", "GameUp"); P.SetString("Level_Completed", "true"); P.SetInt("CashReward", 250); P.SetInt("GoldReward", 12); P.SetInt("XpReward", 50); });
		Assert.Equal("250", Text("GameUp Menu/RewardPanel/Cash"));
		Assert.Equal("50/100", Text("GameUp Menu/XPNeeded"));
		// 50 of 100 XP fills half the bar.
		Assert.Equal(0.5f, Get<Image>("GameUp Menu/XPBar").fillAmount, 3);
		Assert.True(On("GameUp Menu/CollectBtn"));
		Game.Tap("GameUp Menu", "doublerewardBtn");
		Game.Wait(1);
		// No ad is ready, so doubling does nothing and shows no message box.
		Assert.False(On("MessageBox"));
		Game.Tap("GameUp Menu", "collectReward");
		Game.Wait(3);
		// Collecting adds the reward to the 1000 cash and 100 gold present here: 1000 + 250 = 1250
		// and 100 + 12 = 112. The pending reward keys and the status are then deleted.
		Assert.Equal(1250, P.GetInt("total_cash"));
		Assert.Equal(112, P.GetInt("total_gold"));
		Assert.False(P.HasKey("CashReward") || P.HasKey("GameStatus"));
		Assert.False(On("GameUp Menu"));
		Assert.Equal(1, Alpha("StorePage"));
		Assert.True(On("TutorialGuidePopUp"));
	}

	[Fact]
	public void AnXpRewardPastTheNextLevelCanBeCollectedAndADoubledRewardIsGrantedDoubled()
	{
		Launch(() => { P.SetString("GameStatus", "GameUp"); P.SetString("Level_Completed", "true"); P.SetInt("curr_lvl", 2); P.SetInt("CashReward", 250); P.SetInt("GoldReward", 12); P.SetInt("XpReward", 500); }, 20);
		// Starting at level 2, 500 XP goes past the next level, so the screen shows level 4 with a
		// full bar, and collecting is still offered.
		Assert.Equal(("LvL 4", 1f), (Text("GameUp Menu/XP"), Get<Image>("GameUp Menu/XPBar").fillAmount));
		Assert.True(On("GameUp Menu/CollectBtn"));
		UnityEngine.Advertisements.Advertisement.Ready = true;
		Game.Tap("GameUp Menu", "doublerewardBtn");
		Assert.Equal("500", Text("GameUp Menu/RewardPanel/Cash"));
		Game.Tap("GameUp Menu", "collectReward");
		Game.Wait(3);
		// With an ad ready, doubling shows 500 cash, and collecting grants the doubled amounts:
		// 1000 + 500 and 100 + 24.
		Assert.Equal((1500, 124), (P.GetInt("total_cash"), P.GetInt("total_gold")));
	}

	[Fact]
	public void ContinueAfterALostRoundAddsTheBonusAndTheThirdScreenAsksForAReview()
	{
		Launch(() => { P.SetString("GameStatus", "GameOver"); P.SetInt("LevelBonus", 40); P.SetInt("ReviewCount", 2); }, 4);
		Assert.Equal("Game Over", Text("GameUp Menu/Title"));
		Game.Tap("GameUp Menu", "Continue");
		Game.Wait(2);
		// Continue adds the 40 bonus to the 1000 cash. The review count was already 2, so this
		// third result screen asks for a review.
		Assert.Equal(1040, P.GetInt("total_cash"));
		Assert.False(On("GameUp Menu"));
		Assert.Equal("Review", Text("DialogBox(Clone)/Title"));
	}

	[Fact]
	public void DamageShowsBloodAndKillsAndAnEnemyBulletHits()
	{
		Play();
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Tap("Player", "Damage", "30");
		Game.Wait(0.5f);
		// 30 damage leaves 0.7 of the health bar, and the blood overlay appears at once and fades
		// within 2 s.
		Assert.Equal(0.7f, Get<Image>("HealthBar").fillAmount, 3);
		Assert.True(Get<Image>("BloodEffect").color.a > 0.9f);
		Game.Wait(2);
		Assert.True(Get<Image>("BloodEffect").color.a < 0.1f);
		var z = Game.Find("EnemyBullet").transform.position.z;
		Game.Wait(1);
		// The enemy bullet travels 10 units toward negative z each second.
		Assert.Equal(z - 10, Game.Find("EnemyBullet").transform.position.z, 1);
		Game.Tap("EnemyBullet", "OnCollisionEnter", "Player");
		Assert.Equal(95, Get<FPSPlayer>("Player").hitPoints);
		// On hitting the player the bullet lowers the hit points to 95 and removes itself.
		Assert.False(On("EnemyBullet"));
		Game.Tap("Player", "Damage", "69.5");
		Assert.Equal(0, Get<Image>("HealthBar").fillAmount);
		Game.Wait(8);
		// The further 69.5 damage empties the bar, and 8 s later the round is recorded as lost.
		Assert.Equal("GameOver", P.GetString("GameStatus"));
	}

	[Fact]
	public void ThePlayerWalksTurnsAndTakesCommands()
	{
		Play();
		var ic = Get<InputControl>("Player");
		Game.Tap("Player", "SetPlayerDest", "MovePoint1");
		Game.Wait(1);
		// A far destination makes the player sprint forward.
		Assert.True(ic.sprintHold && Get<FPSRigidBodyWalker>("Player").sprintActive && ic.moveY > 3);
		Game.Wait(6);
		Assert.True(Vector3.Distance(Game.Find("Player").transform.position, Game.Find("MovePoint1").transform.position) <= 1);
		// The player arrives within 1 unit of the point and stops, with sprint and forward input
		// released.
		Assert.False(ic.sprintHold || ic.moveY != 0);
		Game.Tap("Player", "ChangeWeapon", "3");
		Game.Tap("Player", "ChangeWeapon", "2");
		// Only the last weapon key pressed stays held.
		Assert.True(ic.selectWeap2Press && !ic.selectWeap3Press && !ic.selectWeap1Press);
		Game.Tap("Player", "Prone");
		Assert.True(ic.crouchHold);
		Game.Wait(0.3f);
		// Prone holds crouch for less than 0.3 s.
		Assert.False(ic.crouchHold);
		Game.Tap("Player", "Zooming");
		Assert.True(ic.zoomHold);
		Game.Tap("Player", "Zooming");
		Game.Tap("Player", "GernadeFire", "True");
		// The second Zooming tap releases the zoom. The grenade fire ends released too, and with
		// no grenades stored the count reads 0.
		Assert.False(ic.zoomHold || ic.grenadeHold);
		Assert.Equal("0", Text("GrenadeCount"));
		Assert.Equal(0.4f, P.GetFloat("sens"));
		// The look sensitivity defaults to 0.4. A 100 pixel drag to the right turns the camera's
		// yaw.
		Game.Drag(100, 300, 200, 300);
		Assert.True(Game.Find("Main Camera").transform.rotation.eulerAngles.y > 1);
		Game.Tap("GamePlayController", "Hud", "pause");
		Game.Tap("PauseMenu", "setValue", "0.8");
		Assert.Equal(0.8f, P.GetFloat("sens"));
		// The pause menu's slider value is stored and also applied to the look script.
		Assert.Equal(0.8f, Get<SmoothMouseLook>("Player").sensitivity);
	}

	[Fact]
	public void TheSnowSeasonDressesTheSceneKeysStepThePresetsAndItsLevelIsCompleted()
	{
		// Snow is unlocked before launch, then chosen in the menu before Play.
		Play(() => P.SetString("snow", "unlocked"), () => Game.Tap("Seasons", "selectSeason", "snow"));
		Assert.Equal("snow_ground", Get<MeshRenderer>("Ground").material.mainTexture.name);
		Assert.Equal("snow", RenderSettings.skybox.name);
		Assert.Equal(0.6f, Get<Light>("Directional Light").intensity);
		Assert.True(Get<ParticleSystem>("SnowEffect").isPlaying);
		// The Alpha2 key switches the scene to the spring dusk preset, changing both the ground
		// and the sky.
		Game.Key("Alpha2");
		Assert.Equal("spring_ground", Get<MeshRenderer>("Ground").material.mainTexture.name);
		Assert.Equal("spring_dusk", RenderSettings.skybox.name);
		Game.Tap("GunSelection", "SelectGun", "Rifle M20");
		Game.Tap("GamePlayController", "LevelCompleted");
		Game.Wait(12);
		Assert.True(On("GameController/GameUp Menu"));
	}
}
