// The menu's reward screens: the daily login bonus popup, the daily tasks and achievements lists
// with their row prefabs, the TapJoy controller, and the contents of the FreeCash prefab.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		/// <summary>
		/// Fills the Tasks groups that MainMenuNew made and adds the daily bonus popup to the
		/// canvas.
		/// </summary>
		static partial void MenuTasks(Menu m)
		{
			var bonus = Ui("DailyBonus", m.Canvas, false);
			var ui = bonus.AddComponent<DailyBonusUiController>();
			// Seven amounts, one per day button, matched by index: Day1 gives 100 and Day7 gives
			// 1000.
			ui.RewardAmount = new List<int> { 100, 200, 300, 400, 500, 600, 1000 };
			ui.RewardImages = new List<Button>();
			// Counting from 1 names the buttons Day1 to Day7, while RewardImages stays zero-based.
			for (int i = 1; i <= 7; i++)
			{
				var b = Btn("Day" + i, bonus);
				// Each day's Collected mark starts hidden.
				Img("Collected", b.gameObject).gameObject.SetActive(false);
				Txt("Amount", b.gameObject);
				ui.RewardImages.Add(b);
			}
			ui.CoinsEffect = Prefab("CoinsEffect", go => go.AddComponent<ParticleSystem>());
			ui.CoinSound = Clip("CoinSound");
			// The checker on the canvas holds the bonus popup, which starts inactive.
			m.Canvas.AddComponent<CheckDailyBonuns>().DailyBonus = bonus;

			// Sized returns the object it was given, so DailyTasks lands on the 600×400
			// daily_tasks group.
			var daily = Sized(m.Tasks["daily_tasks"], 600, 400).AddComponent<DailyTasks>();
			daily.day = Txt("day", daily.gameObject);
			daily.itemPrefab = Prefab("DailyTaskItem", go =>
			{
				var r = go.AddComponent<DailyTaskComponent>();
				r.taskType = "";
				// C# lets fields be passed as out arguments, so TasksRow writes the row's UI
				// straight into the component.
				TasksRow(go, out r.TaskTitle, out r.rewardText, out r.RewardIcon, out r.taskStatus, out r.bar, out r.btn);
				r.icooGold = Spr("gold"); r.iconCash = Spr("cash");
				r.clicked = Clip("clicked"); r.Completed = Clip("completed"); r.Collected = Clip("collected");
			});

			var ach = Sized(m.Tasks["achievements"], 600, 400).AddComponent<GameAchievement>();
			ach.itemPrefab = Prefab("AchievementItem", go =>
			{
				var r = go.AddComponent<GameAchievementComponents>();
				// The chained assignment sets both kill_type and TypeOfReward to empty.
				r.kill_type = r.TypeOfReward = "";
				TasksRow(go, out r.TaskTitle, out r.rewardText, out r.RewardIcon, out r.taskStatus, out r.bar, out r.btn);
				r.icooGold = Spr("gold"); r.iconCash = Spr("cash");
				r.clicked = Clip("clicked"); r.Completed = Clip("completed"); r.Collected = Clip("collected");
			});
			Go("TapJoy_Controller").AddComponent<TapJoy_Controller>();
		}

		// One list row: title, reward text and icon, progress text and bar, the action button.
		static void TasksRow(GameObject go, out Text title, out Text reward, out Image icon, out Text status, out Image bar, out Button btn)
		{
			// Every row is 600×100 and has its own AudioSource.
			Sized(go, 600, 100).AddComponent<AudioSource>();
			title = Txt("Title", go);
			reward = Txt("Reward", go);
			icon = Img("RewardIcon", go);
			status = Txt("Status", go);
			bar = Img("Bar", go);
			// The action button starts labelled "In Progress".
			btn = Btn("ActionBtn", go, "In Progress");
		}

		static partial void FreeCashContents(GameObject go)
		{
			var p = go.AddComponent<FreeCashPanel>();
			// Five panels in this order; only index 0, MainPanel, starts active because of i == 0.
			var names = new[] { "MainPanel", "TapjoyPanel", "VideoCashPanel", "TimerRewardPanel_timer_running", "TimerRewardPanel_No_Timer" };
			p.Panels = new FreeCashPanel.PanelSystem[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				var panel = Ui(names[i], go, i == 0);
				p.Panels[i] = new FreeCashPanel.PanelSystem { panel = panel, TitleMsg = Txt("TitleMsg", panel) };
			}
			// The free-cash time text sits in MainPanel.
			p.FreeCashTimeTxt = Txt("FreeCashTimeTxt", p.Panels[0].panel);
		}
	}
}
