// The MainMenuNew scene: the menu canvas with GameController, its header, menus, tasks, popups and
// prefabs. The screens of the other jobs add themselves through the partial methods below.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;

namespace Host
{
	static partial class Scenes
	{
		// What the menu's screens share while the scene is built.
		public class Menu
		{
			/// <summary>
			/// Also the parent of the header, menus and popups.
			/// </summary>
			public GameObject Canvas;
			public GameController GC;
			public Dictionary<string, GameObject> Menus = new Dictionary<string, GameObject>();
			/// <summary>
			/// Holds the two groups "daily_tasks" and "achievements" under the Tasks menu.
			/// </summary>
			public Dictionary<string, GameObject> Tasks = new Dictionary<string, GameObject>();
		}

		/// <summary>
		/// A C# partial method without a body has its calls dropped, so each screen builder here is
		/// optional.
		/// </summary>
		static partial void MenuTasks(Menu m);
		static partial void MenuShops(Menu m);
		static partial void MenuMissions(Menu m);
		static partial void MenuExtras(Menu m);
		static partial void FreeCashContents(GameObject go);
		static partial void ResultContents(GameObject go, bool gameOver);

		/// <summary>
		/// Builds the scene named "MainMenuNew".
		/// </summary>
		static void MainMenuNew()
		{
			MainCamera();
			var m = new Menu();
			// The canvas object itself carries the GameController, so the menus and the header are
			// its children.
			var canvas = m.Canvas = Canvas("GameController").gameObject;
			var gc = m.GC = canvas.AddComponent<GameController>();
			var header = Ui("Header", canvas);
			gc.cashTxt = Txt("Cash", header);
			gc.goldTxt = Txt("Gold", header);
			gc.xpText = Txt("XP", header);
			gc.xpBar = Img("XPBar", header);
			gc.lvlTxt = Txt("Level", header);
			gc.scoreTxt = Txt("Score", header);
			gc.energyBar = Img("EnergyBar", header);
			gc.UserName = Txt("UserName", header, "Player");
			gc.callback = Txt("Callback", header);
			gc.CashEffect = Add<ParticleSystem>("CashEffect", canvas);
			gc.GoldEffect = Add<ParticleSystem>("GoldEffect", canvas);
			var names = new[] { "MainMenu", "MissionSelection", "Tasks", "StorePage", "SkinPage", "MoreGames", "Settings", "LevelSelection", "GunStore" };
			gc.Menues = new GameObject[names.Length];
			// Each menu is a CanvasGroup starting at alpha 0, stored both in gc.Menues in this
			// order and in m.Menus by name.
			for (int i = 0; i < names.Length; i++) m.Menus[names[i]] = gc.Menues[i] = Group(names[i], canvas).gameObject;
			gc.Tasks = new GameObject[2];
			gc.Tasks[0] = m.Tasks["daily_tasks"] = Group("daily_tasks", m.Menus["Tasks"]).gameObject;
			gc.Tasks[1] = m.Tasks["achievements"] = Group("achievements", m.Menus["Tasks"]).gameObject;
			gc.ObjectsOnCanvas = new[] { Ui("Hero", canvas), Ui("weapons", canvas), Ui("GunSkined", canvas) };
			// The popups start inactive.
			gc.firstTimePopUp = Ui("FirstTimePopUp", canvas, false);
			Txt("Message", gc.firstTimePopUp, "Welcome! Take 500 cash to start.");
			gc.TutorialGuidePopUp = Ui("TutorialGuidePopUp", canvas, false);
			gc.UnlockAllButton = Btn("UnlockAllButton", canvas, "Unlock All").gameObject;
			gc.popup = DialogPrefab();
			// The three result prefabs are built once per launch; GameUp and GameOver share one
			// builder and differ only by the gameOver flag.
			gc.FreeCash = Prefab("FreeCash", go => FreeCashContents(go));
			gc.GameUp = Prefab("GameUp", go => ResultContents(go, false));
			gc.GameOver = Prefab("GameOver", go => ResultContents(go, true));
			// The screen builders run after every menu and task group exists, since they look them
			// up by name; MenuExtras comes last.
			MenuTasks(m);
			MenuShops(m);
			MenuMissions(m);
			MenuExtras(m);
		}
	}
}
