// The extras: the TestingAds panel, leaderboard services, more games and the small widgets of the
// menu, and the tutorial, minimap and small scenery scripts of the round.
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;

namespace Host
{
	static partial class Scenes
	{
		/// <summary>
		/// Fills the MainMenu, MoreGames and Settings menus and the canvas that MainMenuNew builds,
		/// and runs last there; a menu key missing from m.Menus would throw KeyNotFoundException.
		/// </summary>
		static partial void MenuExtras(Menu m)
		{
			GameObject main = m.Menus["MainMenu"], canvas = m.Canvas;
			// The counter shows "0" at first and is set to range from 0 to 10.
			var digits = Txt("Digits", main, "0").gameObject.AddComponent<DigitsHandling>();
			digits.minValue = 0; digits.maxValue = 10; digits.counterMax = 5; digits.speedOfChange = 1;
			// The glow image is drawn white at alpha 0.9.
			var fadeIn = Img("FadeIn", main, Spr("glow"));
			fadeIn.color = new Color(1, 1, 1, 0.9f);
			fadeIn.gameObject.AddComponent<FadeInController>();
			// FadeOut sits on a CanvasGroup that Group creates at alpha 0.
			var fade = Group("FadeOut", main).gameObject.AddComponent<FadeOut>();
			fade.fadeIn = true; fade.speed = 0.5f;
			var rotate = Img("Spinner", main, Spr("spinner")).gameObject.AddComponent<RotateObj>();
			rotate.rotationType = RotateObj.RotationType.ClockWise; rotate.rotateSpeed = 45;

			// Three particle systems are children of UIEffects, and Sparks is nested one level
			// deeper, under the energy effect.
			var effects = Ui("UIEffects", canvas).AddComponent<UIEffects>();
			effects.CashEffect = Add<ParticleSystem>("CashFx", effects.gameObject);
			effects.GoldEffect = Add<ParticleSystem>("GoldFx", effects.gameObject);
			effects.EnergyEffect = Add<ParticleSystem>("EnergyFx", effects.gameObject);
			Add<ParticleSystem>("Sparks", effects.EnergyEffect.gameObject);

			var board = Ui("LeaderboardManager", main).AddComponent<LeaderboardManager>();
			board.hasServices = true;
			board.PlayerName = Txt("PlayerName", board.gameObject, "Player");
			board.PlayerIcon = Img("PlayerIcon", board.gameObject, Spr("avatar"));
			// A 1×1 texture named "defaultIcon" stands ready when no player icon is loaded.
			board.defaultIcon = new Texture2D(1, 1) { name = "defaultIcon" };

			var more = Ui("LoadAssets", m.Menus["MoreGames"]).AddComponent<LoadAssets>();
			more.URL = new[] { "https://games.example/icon_1.png", "https://games.example/icon_2.png" };
			more.Panel = Sized(Ui("Panel", more.gameObject), 600, 400).GetComponent<RectTransform>();
			more.Cell = Sized(Ui("Cell", more.gameObject), 200, 200).GetComponent<RectTransform>();
			more.Feature = Img("Feature", more.gameObject);
			more.ItemPrefeb = Prefab("MoreGamesItem", go => { go.AddComponent<Image>(); go.AddComponent<Button>(); });

			var paths = Ui("DataPathTest", m.Menus["Settings"]).AddComponent<DataPathTest>();
			paths.CallBack = Txt("CallBack", paths.gameObject);
			Ui("TestingAds", canvas).AddComponent<TestingAds>();
			// These objects have no parent and sit at the scene root.
			Go("PlayerLevels").AddComponent<PlayerLevels>();
			Go("TestingRigidbody").AddComponent<TestingRigidbodyCS>();
			Go("Sphere1").AddComponent<MeshRenderer>();
			var deer = Go("MainMenuDeer");
			deer.AddComponent<MainMenuDeerShowHide>();
			Go("DeerMesh", deer).AddComponent<SkinnedMeshRenderer>();
		}

		/// <summary>
		/// Adds the tutorial, minimap and scenery scripts to the round, using its canvas.
		/// </summary>
		static partial void RoundExtras(Round r)
		{
			var tutorial = Ui("Tutorial", r.Canvas).AddComponent<TutorialGame>();
			var hints = new[] { "Drag to look around", "Tap the scope to zoom", "Tap fire to shoot", "Well done, hunter!" };
			// The hints and steps arrays run in parallel: step i gets hint i, so step_1 shows
			// "Drag to look around" and End shows "Well done, hunter!".
			var steps = new[] { "step_1", "step_2", "step_3", "End" };
			tutorial.Steps = new GameObject[steps.Length];
			// The assignment inside the call stores each step object, created inactive, in Steps
			// before Txt gives it a child "Text".
			for (int i = 0; i < steps.Length; i++) Txt("Text", tutorial.Steps[i] = Ui(steps[i], tutorial.gameObject, false), hints[i]);
			tutorial.Objects = new[] { Img("Hand", tutorial.gameObject, Spr("hand")).gameObject };

			var map = Img("InnerMap", r.Canvas, Spr("map")).gameObject.AddComponent<InnerMap>();
			var rt = map.GetComponent<RectTransform>();
			// These offsets make a 200×100 rect, the same result Sized(…, 200, 100) gives.
			rt.offsetMin = new Vector2(-100, -50); rt.offsetMax = new Vector2(100, 50);
			Img("MapArrow", map.gameObject, Spr("arrow")).gameObject.AddComponent<MapArrow>();
			Ui("MarkerGroup", map.gameObject).AddComponent<MarkerGroup>();

			var dust = Go("Dust");
			dust.AddComponent<ParticleSystem>();
			dust.AddComponent<ParticleSystemCustomized>();
			var terrorist = Go("TerroristModel").AddComponent<terroristMaterial>();
			// AllMat holds the skinned renderers of the two children, Body and Head.
			terrorist.AllMat = new Renderer[] { Go("Body", terrorist.gameObject).AddComponent<SkinnedMeshRenderer>(), Go("Head", terrorist.gameObject).AddComponent<SkinnedMeshRenderer>() };
			var tree = Go("Tree").AddComponent<T4MBillBObjSC>();
			// Render and Transf point at the tree's own renderer and transform.
			tree.Render = tree.gameObject.AddComponent<MeshRenderer>();
			tree.Transf = tree.transform;
		}
	}
}
