// The round (jobs 16-19, 22): GamePlayController with its pause menu and mission popup,
// GunSelectionScript, the player and its controls, the camera's MouseLooking, SceneManager1's
// scenery, an enemy bullet; and the GameUp / GameOver result screens the menu opens (job 17).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		/// <summary>
		/// Index i of this array picks the button, time text, sprite, skin and textures of one gun
		/// in GunSelectionScript.
		/// </summary>
		static readonly string[] RoundGuns = { "Rifle M20", "Rifle SVD", "Rifle AWM", "Rifle AS50B" };

		/// <summary>
		/// A named 1×1 texture.
		/// </summary>
		static Texture2D RoundTex(string name) { var t = new Texture2D(1, 1); t.name = name; return t; }

		static Material RoundMat(string name) { return new Material { name = name }; }

		/// <summary>
		/// Fills the array with f(0) to f(n-1); RoundEach(3, i =&gt; "Star" + (i + 1)) gives Star1,
		/// Star2, Star3.
		/// </summary>
		static T[] RoundEach<T>(int n, Func<int, T> f) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = f(i); return a; }

		/// <summary>
		/// Builds the round's core objects onto the canvas, player and camera held by r.
		/// </summary>
		static partial void RoundCore(Round r)
		{
			var canvas = r.Canvas;
			ShopsController();

			var gs = Ui("GunSelection", canvas).AddComponent<GunSelectionScript>();
			var panel = gs.GunSelectionPanel = Ui("GunSelectionPanel", gs.gameObject);
			// Four buttons, each named after its gun and labelled "Select Gun", all under
			// GunSelectionPanel.
			gs.Buttons = RoundEach(4, i => Btn(RoundGuns[i], panel, "Select Gun"));
			var t = RoundEach(4, i => Txt("Time", gs.Buttons[i].gameObject));
			// The index order of RoundGuns fixes which text goes to which field: 0 is Rifle M20, 3
			// is Rifle AS50B.
			gs.RifleM20Text = t[0]; gs.RifleSVDText = t[1]; gs.RifleAWMText = t[2]; gs.RifleAS50BText = t[3];
			gs.SpriteReference = RoundEach(4, i => Img(RoundGuns[i], gs.Buttons[i].gameObject, Spr(RoundGuns[i])));
			gs.DefaultSprite = Sprs(RoundGuns);
			gs.PurchaseSprite = RoundEach(4, i => Spr(RoundGuns[i] + " skin"));
			gs.ButtonsColor = Sprs("grey", "green");
			// Only buttons 1 to 3 get the Unavailable and Available markers, through i + 1, so
			// Rifle M20 has none; i = 0 puts them on the Rifle SVD button.
			gs.unavialble = RoundEach(3, i => Ui("Unavailable", gs.Buttons[i + 1].gameObject));
			gs.avaialble = RoundEach(3, i => Ui("Available", gs.Buttons[i + 1].gameObject));
			// Each gun gets one material, one default texture and one skin texture, all named
			// after the gun.
			gs.gunsTexture = RoundEach(4, i => new GunSelectionScript.GunsTextures
			{
				GunName = RoundGuns[i], Mat_Ref = new[] { RoundMat(RoundGuns[i]) },
				DefaultTexture = new Texture[] { RoundTex(RoundGuns[i]) }, SkinTexture = new Texture[] { RoundTex(RoundGuns[i] + " skin") }
			});
			// The loading panel starts hidden, with its counter text inside.
			gs.LoadingPanel = Ui("LoadingPanel", gs.gameObject, false);
			gs.LoadingCounter = Txt("LoadingCounter", gs.LoadingPanel);

			var gpc = Go("GamePlayController").AddComponent<GamePlayController>();
			var go = gpc.gameObject;
			go.AddComponent<AudioSource>();
			gpc.click = Clip("click");
			// Music plays from a child object's own AudioSource, separate from the controller's
			// click source.
			gpc.Musics = Go("Music", go).AddComponent<AudioSource>();
			gpc.Musics.clip = Clip("round music");
			gpc.ref_GunSelectionScript = gs;
			gpc.CanvasObj = canvas;
			var hud = Ui("Hud", canvas);
			// The timer text starts as "00:1:30" until the controller writes it.
			gpc.GameTimerTxt = Txt("Timer", hud, "00:1:30");
			gpc.hitText = Txt("Hit", hud);
			gpc.targetText = Txt("TargetText", hud);
			gpc.scoreTxt = Txt("Score", hud, "0");
			gpc.progressTxt = Txt("Progress", hud);
			gpc.GrenateButton = Btn("Grenade", hud).gameObject;
			gpc.GrenateText = Txt("GrenadeCount", gpc.GrenateButton, "0");
			gpc.blacky = Img("Blacky", canvas);
			gpc.LoadingObj = LoadingPrefab();
			// The pause menu is a per-launch prefab whose sensitivity slider starts at 0.4.
			gpc.pauseMenu = Prefab("PauseMenu", p =>
			{
				var pm = p.AddComponent<PauseMenu>();
				p.AddComponent<AudioSource>();
				pm.click = Clip("click");
				pm.SensitivitySlider = Add<Slider>("Sensitivity", p);
				pm.SensitivitySlider.value = 0.4f;
			});
			var pop = gpc.MissionStatusPopUp = Ui("MissionStatusPopUp", canvas, false);
			// The popup starts hidden and placed 720 up from its parent's origin in local space.
			pop.transform.localPosition = new Vector3(0, 720, 0);
			// Three stars start hidden inside the popup, each at local y 300.
			gpc.StarsActive = RoundEach(3, i => Ui("Star" + (i + 1), pop, false));
			foreach (var s in gpc.StarsActive) s.transform.localPosition = new Vector3(0, 300, 0);
			gpc.LevelStatusText = Txt("LevelStatus", pop);
			gpc.LevelStatusMsg = Txt("LevelMessage", pop);
			// One message per level, numbered from 1: index 0 reads "Level 1 cleared. Well done,
			// hunter!".
			gpc.MissionCompleteMsg = RoundEach(3, i => "Level " + (i + 1) + " cleared. Well done, hunter!");
			gpc.MissionFailedMsg = RoundEach(3, i => "Level " + (i + 1) + " failed. Try again!");
			// Index 0 holds the completion sound and index 1 the failure sound.
			gpc.LevelStatusAudios = new[] { Clip("mission complete"), Clip("mission failed") };
			gpc.LevelSound = Clip("level sound");
			gpc.typeWriteAudio = Clip("typewriter");

			var p1 = r.Player;
			p1.AddComponent<FPSPlayer>();
			p1.AddComponent<FPSRigidBodyWalker>();
			var agent = p1.AddComponent<NavMeshAgent>();
			// The agent is added but disabled.
			agent.enabled = false;
			var ic = p1.AddComponent<InputControl>();
			var pd = p1.AddComponent<PlayerDamage>();
			p1.AddComponent<SmoothMouseLook>();
			ic.cameraconroller = p1.AddComponent<CameraControl>();
			ic.ref_GunSelectionScript = gs;
			ic.ref_GameController = gpc;
			ic.ref_InGameController = Go("InGameController").AddComponent<InGameController>();
			var weapons = Go("Weapons", p1);
			// Four WeaponBehavior children of Weapons, in RoundGuns order; the Sniper list starts
			// empty.
			ic.Guns = new System.Collections.Generic.List<WeaponBehavior>(RoundEach(4, i => Go(RoundGuns[i], weapons).AddComponent<WeaponBehavior>()));
			ic.Sniper = new System.Collections.Generic.List<WeaponBehavior>();
			// Gives the clips moving0 and moving1.
			ic.MovingSound = Clips(2, "moving");
			ic.ZoomImage = Ui("ZoomImage", canvas, false);
			ic.WeaponCamera = Go("WeaponCamera", p1).AddComponent<Camera>();
			ic.WeaponSwitcherButton = Btn("WeaponSwitcher", hud).gameObject;
			pd.GC = gpc;
			pd.HealthBar = Img("HealthBar", hud);
			pd.bloodEffect = Img("BloodEffect", canvas);
			// The blood overlay is red at alpha 0, so it is invisible at the start.
			pd.bloodEffect.color = new Color(1, 0, 0, 0);
			// A world point 20 along z.
			Go("MovePoint1").transform.position = new Vector3(0, 0, 20);
			r.Camera.gameObject.AddComponent<MouseLooking>();

			var sm = Go("SceneManager").AddComponent<SceneManager1>();
			sm.ground = RoundMat("ground"); sm.trees = RoundMat("trees"); sm.ground_rocks = RoundMat("ground_rocks");
			sm.side_rocks = RoundMat("side_rocks"); sm.water_rocks = RoundMat("water_rocks"); sm.flowers = RoundMat("flowers");
			var tx = RoundEach(18, i => RoundTex(new[] { "spring", "snow", "autumn" }[i / 6] + "_" + new[] { "ground", "trees", "ground_rocks", "side_rocks", "water_rocks", "flowers" }[i % 6]));
			sm.spring_Ground = tx[0]; sm.spring_Trees = tx[1]; sm.spring_ground_rocks = tx[2]; sm.spring_side_rocks = tx[3]; sm.spring_water_rocks = tx[4]; sm.spring_flowers = tx[5];
			sm.snow_Ground = tx[6]; sm.snow_Trees = tx[7]; sm.snow_ground_rocks = tx[8]; sm.snow_side_rocks = tx[9]; sm.snow_water_rocks = tx[10]; sm.snow_flowers = tx[11];
			sm.autumn_Ground = tx[12]; sm.autumn_Trees = tx[13]; sm.autumn_ground_rocks = tx[14]; sm.autumn_side_rocks = tx[15]; sm.autumn_water_rocks = tx[16]; sm.autumn_flowers = tx[17];
			sm.spring = RoundMat("spring"); sm.spring_dusk = RoundMat("spring_dusk"); sm.snow = RoundMat("snow");
			sm.snow_dusk = RoundMat("snow_dusk"); sm.autumn = RoundMat("autumn"); sm.autumn_dusk = RoundMat("autumn_dusk");
			sm.directionalLightObj = Go("Directional Light").AddComponent<Light>();
			// Each season has a day colour and a "Dust" colour, every one fully opaque.
			sm.DirectionLightColor_SpringDay = new Color32(255, 244, 214, 255); sm.DirectionLightColor_SpringDust = new Color32(255, 170, 110, 255);
			sm.DirectionLightColor_SnowDay = new Color32(220, 235, 255, 255); sm.DirectionLightColor_SnowDust = new Color32(150, 160, 200, 255);
			sm.DirectionLightColor_AutumnDay = new Color32(255, 220, 170, 255); sm.DirectionLightColor_AutumnDust = new Color32(255, 140, 80, 255);
			sm.SnowEffect = Go("SnowEffect").AddComponent<ParticleSystem>();
			// The ground renderer uses the same material object as sm.ground.
			Go("Ground").AddComponent<MeshRenderer>().material = sm.ground;

			var bullet = Go("EnemyBullet");
			// The bullet starts 100 along z and 1 up, turned 180° about y so its forward axis
			// points back along -z.
			bullet.transform.position = new Vector3(0, 1, 100);
			bullet.transform.rotation = Quaternion.Euler(0, 180, 0);
			bullet.AddComponent<Rigidbody>();
			var bn = bullet.AddComponent<bulletNormal>();
			bn.LifeTime = 60;
			bn.speed = 10;
		}

		// GameUp and GameOver: the same result screen; the game-over one has no reward panel.
		static partial void ResultContents(GameObject go, bool gameOver)
		{
			var g = go.AddComponent<GameUp>();
			g.audioSource = go.AddComponent<AudioSource>();
			g.audioSource2 = go.AddComponent<AudioSource>();
			g.LevelTitle = Clip("level title"); g.hitSound = Clip("hit"); g.TypeWriteSound = Clip("typewriter");
			g.Title = Txt("Title", go, gameOver ? "Game Over" : "Mission Complete").gameObject;
			g.ScoreObject = Ui("Score", go);
			g.ScoreTxt = Txt("Value", g.ScoreObject, "0");
			g.BonusObject = Ui("Bonus", go);
			g.BonusRewardCash = Txt("Value", g.BonusObject, "0");
			g.ContinueBtn = Btn("ContinueBtn", go, "Continue").gameObject;
			if (gameOver) { go.AddComponent<GameOver>(); return; }
			g.RewardPanel = Ui("RewardPanel", go);
			g.LevelRewardCash = Txt("Cash", g.RewardPanel, "0");
			g.LevelRewardGold = Txt("Gold", g.RewardPanel);
			g.XPReward = Txt("XP", go, "LvL");
			g.XPNeededTxt = Txt("XPNeeded", go);
			g.LvLTxt = Txt("Level", go);
			g.xpBar = Img("XPBar", go);
			// The XP bar starts empty.
			g.xpBar.fillAmount = 0;
			g.DoubleRewardBtn = Btn("DoubleRewardBtn", go, "Double Reward").gameObject;
			g.CollectButtton = Btn("CollectBtn", go, "Collect").gameObject;
			g.LvLParticles = Add<ParticleSystem>("LvLParticles", go);
			// The message box starts hidden, and its MessageBoxZalrotro points at its own object.
			var box = g.messageBox = Ui("MessageBox", go, false);
			var mb = box.AddComponent<MessageBoxZalrotro>();
			box.AddComponent<AudioSource>();
			mb.messageBox = box;
			mb.messageBoxText = Txt("Text", box);
		}
	}
}
