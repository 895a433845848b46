// The mission screens of MainMenuNew: UIManager on the MissionSelection menu, LevelSelection on its
// seasons panel, PlayModes on the LevelSelection menu, and ButtonClickActions.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		/// <summary>
		/// Gun names shared by the mission panel and each play-mode series, so both get sprites
		/// named MP5, M4 and AK47 in that order.
		/// </summary>
		static readonly string[] MissionsGuns = { "MP5", "M4", "AK47" };

		/// <summary>
		/// Uses the MissionSelection and LevelSelection menus from m.Menus, which must already
		/// exist.
		/// </summary>
		static partial void MenuMissions(Menu m)
		{
			var ms = m.Menus["MissionSelection"];
			// UIManager gets an AudioSource on the same object next to its click clip.
			ms.AddComponent<AudioSource>();
			var ui = ms.AddComponent<UIManager>();
			ui.click = Clip("click");
			ui.CanvasObject = m.Canvas;
			ui.SEASON = Txt("Season", ms);
			ui.SERIES = Txt("Series", ms);
			ui.LEVEL = Txt("Level", ms);
			ui.OBJECTIVE = Txt("Objective", ms);
			ui.LEVEL_TIME = Txt("LevelTime", ms);
			ui.GOLD = Txt("Gold", ms);
			ui.CASH = Txt("Cash", ms);
			ui.XP = Txt("XP", ms);
			ui.GUN = Txt("Gun", ms);
			ui.LEVEL_STATUS = Txt("LevelStatus", ms);
			ui.STATUS_BAR = Img("StatusBar", ms);
			ui.GUN_IMG = Img("GunImage", ms);
			ui.GunSprites = Sprs(MissionsGuns);
			ui.Locked = Spr("Locked");
			ui.Unlocked = Spr("Unlocked");
			ui.EquipButton = Btn("EquipButton", ms, "Equip").gameObject;
			// EquipButton is stored as a GameObject, so the Button is fetched with GetComponent to
			// hook up EquipAction.
			ui.EquipButton.GetComponent<Button>().onClick.AddListener(ui.EquipAction);
			Btn("PlayButton", ms, "Play").onClick.AddListener(ui.PlayGame);
			ui.LoadingObj = LoadingPrefab();
			ui.PrimaryUIObj = Ui("Primary", ms);
			// Only the Primary panel starts active; Daily and Support start hidden with their
			// texts inside.
			ui.DailyUIObj = Ui("Daily", ms, false);
			ui.DAILY_TIME = Txt("DailyTime", ui.DailyUIObj);
			ui.SupportUIObj = Ui("Support", ms, false);
			ui.CONTRACTS = Txt("Contracts", ui.SupportUIObj);

			var sp = Ui("Seasons", ms);
			sp.AddComponent<AudioSource>();
			var ls = sp.AddComponent<LevelSelection>();
			ls.clicksound = Clip("click");
			ls.spring = Btn("Spring", sp, "Spring");
			// Each lambda captures ls and passes a fixed season key; only spring and snow get
			// buttons, though all three season images are set.
			ls.spring.onClick.AddListener(() => ls.selectSeason("spring"));
			ls.snow = Btn("Snow", sp, "Snow");
			ls.snow.onClick.AddListener(() => ls.selectSeason("snow"));
			ls.springImage = Spr("spring");
			ls.snowImage = Spr("snow");
			ls.autumnImage = Spr("autumn");
			ls.seasonImage = Img("SeasonImage", sp);
			ls.temperatureText = Txt("Temperature", sp);
			ls.visibilityText = Txt("Visibility", sp);
			ls.fogText = Txt("Fog", sp);
			ls.humidityText = Txt("Humidity", sp);

			var pm = Ui("PlayModes", m.Menus["LevelSelection"]);
			pm.AddComponent<AudioSource>();
			var p = pm.AddComponent<PlayModes>();
			p.click = Clip("click");
			p.GameSeries = new[] { MissionsSeries(pm, "Rifle", PlayModes.series.type.Rifle), MissionsSeries(pm, "Shotgun", PlayModes.series.type.Shot_Gun) };
			p.GameSeries[0].mainButton.onClick.AddListener(p.DrawingUI_rifle);
			p.GameSeries[1].mainButton.onClick.AddListener(p.DrawingUI_shotgun);
			p.PlayGameBtn = Btn("PlayGameBtn", pm, "Play");
			p.PlayGameBtn.onClick.AddListener(p.PlayGame);
			p.sunnyIcon = Spr("sunny");
			p.cloudyIcon = Spr("cloudy");
			// SniperSeriesBtn and AssaultSeriesBtn are the same Button objects as the series' main
			// buttons, not copies.
			p.SniperSeriesBtn = p.GameSeries[0].mainButton;
			p.AssaultSeriesBtn = p.GameSeries[1].mainButton;
			p.LoadingObj = LoadingPrefab();

			var bca = Go("ButtonClickActions");
			bca.AddComponent<AudioSource>();
			bca.AddComponent<ButtonClickActions>().clickSound = Clip("click");
		}

		// One play-mode panel with its texts, images, gun sprites, equip and series buttons.
		static PlayModes.series MissionsSeries(GameObject parent, string name, PlayModes.series.type type)
		{
			var go = Ui(name, parent);
			var s = new PlayModes.series { Series_type = type };
			s.panel_title_series = Txt("Title", go);
			s.panel_currentLevelText = Txt("Level", go);
			s.panel_currentObjText = Txt("Objective", go);
			s.panel_currentCashRewardText = Txt("Cash", go);
			s.panel_currentGoldRewardText = Txt("Gold", go);
			s.panel_currentGunText = Txt("Gun", go);
			s.weatherIcon = Img("Weather", go);
			s.panel_currentGun = Img("GunImage", go);
			s.myGuns = Sprs(MissionsGuns);
			s.equip = Spr("equip");
			s.equiped = Spr("equiped");
			s.equipBtn = Btn("EquipBtn", go, "Equip");
			s.mainButton = Btn("SeriesBtn", go, name);
			// The level info text is a child of the series button itself.
			s.currentLevel_info = Txt("LevelInfo", s.mainButton.gameObject);
			// One name gives a one-element array, for example "Rifle_normal" and "Rifle_pressed".
			s.normalBtn = Sprs(name + "_normal");
			s.pressedBtn = Sprs(name + "_pressed");
			return s;
		}
	}
}
