// Jobs 4-7: daily login bonus, daily tasks, achievements and the free cash panel.
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class TasksTests : HostTest
{
	/// <summary>
	/// On means the object exists and is active.
	/// </summary>
	bool On(string path) { return Game.Find(path) != null; }
	/// <summary>
	/// Can reads whether the button under the path is interactable.
	/// </summary>
	bool Can(string path) { return Get<Button>(path).interactable; }
	/// <summary>
	/// NowDate and LastGameTime are stored as DateTime.ToBinary text, so Ago builds that form for a
	/// time the given hours back; LoginDayTime is written below with plain ToString instead.
	/// </summary>
	static string Ago(double hours) { return DateTime.Now.AddHours(-hours).ToBinary().ToString(); }

	[Fact]
	public void DailyBonusPaysDayOneThenDayTwoAfterADay()
	{
		Launch();
		// On a first launch only day 1 can be claimed, and day 7 is labelled X1000.
		Assert.True(Can("DailyBonus/Day1"));
		Assert.False(Can("DailyBonus/Day2") || Can("DailyBonus/Day7"));
		Assert.Equal("X1000", Text("Day7/Amount"));
		// Claiming spawns a coin effect; after 3 s the cash is 1000 + 100 = 1100, the effect is
		// gone, day 1 is marked collected and the gift counter is 1.
		Game.Tap("DailyBonus", "RewardCollected_Day1");
		Assert.True(On("Day1/CoinsEffect(Clone)"));
		Game.Wait(3);
		Assert.Equal(1100, PlayerPrefs.GetInt("total_cash"));
		Assert.True(On("Day1/Collected"));
		Assert.False(On("Day1/CoinsEffect(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentGiftCollected"));
		// On the same day the bonus panel is not shown again.
		Relaunch();
		Assert.False(On("DailyBonus"));
		// With LoginDayTime 25 hours back, day 2 becomes claimable and day 1 keeps its collected
		// mark.
		Relaunch(() => PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-25).ToString()));
		Assert.True(Can("DailyBonus/Day2") && On("Day1/Collected"));
	}

	[Fact]
	public void DailyBonusWaitsAFullDayAndWrapsAfterDaySeven()
	{
		// 23.5 hours is less than a full day, so the panel stays hidden.
		Launch(() => { PlayerPrefs.SetInt("HasLogin", 0); PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-23.5).ToString()); });
		Assert.False(On("DailyBonus"));
		// Six gifts collected plus 25 hours makes day 7 the claimable one.
		Relaunch(() => { PlayerPrefs.SetInt("CurrentGiftCollected", 6); PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-25).ToString()); });
		Assert.True(Can("DailyBonus/Day7") && On("Day6/Collected"));
		Game.Tap("DailyBonus", "RewardCollected_Day7");
		Game.Wait(5);
		// Day 7 pays 1000, giving 1000 + 1000 = 2000, and the counter wraps to 0.
		Assert.Equal(2000, PlayerPrefs.GetInt("total_cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGiftCollected"));
	}

	[Fact]
	public void DailyTasksPayOnceAndMoveToTheNextDay()
	{
		// Three daily chief kills are preset, so the kill task is already complete on launch.
		Launch(() => PlayerPrefs.SetInt("Daily_Chiefs_kills", 3));
		Assert.Equal("Day 1", Text("daily_tasks/day"));
		Assert.Equal("Cash 100", Text("timer_Taskday_1/Reward"));
		// The timer task shows under five minutes left; the 301 s wait below lets it run out.
		Assert.StartsWith("4:", Text("timer_Taskday_1/Status"));
		Game.Tap("timer_Taskday_1", "ActionBtn");
		Assert.Equal("Task is in progress!", Text("TaskNotDone/Title"));
		Assert.Equal("3/3", Text("kill_target_Taskday_1/Status"));
		// Claiming the kill task, updating its records, then tapping again shows the
		// already-claimed message rather than paying twice.
		Game.Tap("kill_target_Taskday_1", "ActionBtn");
		Game.Tap("kill_target_Taskday_1", "UpdateRecords");
		Game.Tap("kill_target_Taskday_1", "ActionBtn");
		Assert.Equal("You have claimed this reward", Text("TaskClaimedDone/Description"));
		Game.Wait(301);
		// Gold reaches 105, so the kill task paid 5 gold on top of the starting 100.
		Assert.Equal(105, PlayerPrefs.GetInt("total_gold"));
		Assert.Equal("Claim", Text("timer_Taskday_1/ActionBtn/Text"));
		Game.Tap("timer_Taskday_1", "ActionBtn");
		Assert.Equal("Task Completed!", Text("TaskDone/Title"));
		Assert.Equal("Claimed!", Text("timer_Taskday_1/ActionBtn/Text"));
		// A second tap on the claimed timer task pays nothing more; cash rises only by the task's
		// 100, to 1100.
		Game.Tap("timer_Taskday_1", "ActionBtn");
		Assert.Equal("Already Claimed", Text("TaskClaimedDone/Title"));
		Game.Wait(1);
		Assert.Equal(1100, PlayerPrefs.GetInt("total_cash"));
		// A NowDate 25 hours back moves the list to day 2, whose kill counter starts at 0/3.
		Relaunch(() => PlayerPrefs.SetString("NowDate", Ago(25)));
		Assert.Equal("Day 2", Text("daily_tasks/day"));
		Assert.Equal("0/3", Text("kill_target_Taskday_2/Status"));
	}

	[Fact]
	public void DailyTasksKeepTheDayUntilAllClaimedAndWrapAfterDaySeven()
	{
		// Even after 25 hours the day stays 1 while its tasks are not all claimed, and the saved
		// Timer of 120 s resumes as "2:".
		Launch(() => { PlayerPrefs.SetString("NowDate", Ago(25)); PlayerPrefs.SetFloat("Timer", 120); });
		Assert.Equal("Day 1", Text("daily_tasks/day"));
		Assert.StartsWith("2:", Text("timer_Taskday_1/Status"));
		// From day_7 with every task marked done, the next day wraps to day 1 and the kill counter
		// shows 0/3 again.
		Relaunch(() => { PlayerPrefs.SetString("NowDate", Ago(25)); PlayerPrefs.SetString("Day", "day_7"); PlayerPrefs.SetString("DailyTaskAll", "Done"); PlayerPrefs.SetString("kill_target_Taskday_1", "Claimed"); });
		Assert.Equal("Day 1", Text("daily_tasks/day"));
		Assert.Equal("0/3", Text("kill_target_Taskday_1/Status"));
	}

	[Fact]
	public void AchievementsShowProgressAndPayOnce()
	{
		// Level 3 and 12 chief kills are preset before launch.
		Launch(() => { PlayerPrefs.SetInt("curr_lvl", 3); PlayerPrefs.SetInt("Game_Chiefs_kills", 12); });
		// Progress is capped at the target, so 12 kills show as 10/10, and cash and gold progress
		// read the starting 1000 and 100.
		Assert.Equal("0/10", Text("kill_ranger_Achi/Status"));
		Assert.Equal("1000/5000", Text("ach_cash_Achi/Status"));
		Assert.Equal("100/500", Text("ach_gold_Achi/Status"));
		Game.Tap("ach_cash_Achi", "ActionBtn");
		Assert.Equal("In progress", Text("AchievementNotDone/Title"));
		Assert.Equal("Claim!", Text("ach_level_Achi/ActionBtn/Text"));
		Assert.Equal("10/10", Text("kill_chiefs_Achi/Status"));
		// Claiming level and chiefs adds 500 cash and 10 gold in all (1500 and 110), and a repeat
		// tap only shows Already Unlocked.
		Game.Tap("ach_level_Achi", "ActionBtn");
		Assert.Equal("Achievement Unlocked!", Text("AchievementDone/Title"));
		Game.Wait(2);
		Game.Tap("kill_chiefs_Achi", "ActionBtn");
		Game.Tap("ach_level_Achi", "ActionBtn");
		Assert.Equal("Already Unlocked", Text("AchievementClaimedDone/Title"));
		Game.Wait(2);
		Assert.Equal(1500, PlayerPrefs.GetInt("total_cash"));
		Assert.Equal(110, PlayerPrefs.GetInt("total_gold"));
	}

	[Fact]
	public void AchievementsOfOneTypeKeepApartAndTheListIsRebuiltOnEnable()
	{
		Launch(() => PlayerPrefs.SetInt("Game_Chiefs_kills", 12));
		var list = Get<GameAchievement>("achievements");
		// Slot 2 is made a second chief-kill achievement with target 20, so the 12 kills leave it
		// in progress while the 10-kill one is complete.
		list.task_type[2] = "kill_chiefs";
		list.task_target[2] = 20;
		list.DrawingTasks();
		// Child 7 is taken as the redrawn row for slot 2.
		list.transform.GetChild(7).GetComponent<GameAchievementComponents>().ActionBtn();
		Assert.Equal("In progress", Text("AchievementNotDone/Title"));
		// Toggling the object runs its enable logic again, and after a short wait the list holds 5
		// rows.
		list.gameObject.SetActive(false);
		list.gameObject.SetActive(true);
		Game.Wait(0.1f);
		Assert.Equal(5, list.transform.childCount);
	}

	[Fact]
	public void FreeCashPaysThenCountsDownAcrossVisits()
	{
		Launch();
		// The panel opens ready to collect 100 cash.
		Game.Tap("GameController", "freeCashButton");
		Game.Wait(3);
		Assert.Equal("Free Cash", Text("FreeCash/MainPanel/TitleMsg"));
		Assert.Equal("Collect!\n100 Cash", Text("FreeCashTimeTxt"));
		// The first collect pays 100 (total 1100); the second starts the countdown, which shows
		// 00h 29m right after it starts.
		Game.Tap("FreeCash", "CollectTimerReward");
		Game.Wait(1);
		Assert.Equal(1100, PlayerPrefs.GetInt("total_cash"));
		Assert.True(On("TimerRewardPanel_No_Timer"));
		Game.Tap("FreeCash", "CollectTimerReward");
		Assert.True(On("TimerRewardPanel_timer_running") && !On("TimerRewardPanel_No_Timer"));
		Assert.Contains("00h 29m", Text("FreeCashTimeTxt"));
		// A skipped rewarded video is logged but pays nothing.
		Advertisement.Ready = true;
		Advertisement.Result = ShowResult.Skipped;
		Game.Tap("FreeCash", "VideoRewards");
		Assert.Contains("Advertisement.Show rewardedVideo -> Skipped", Out.ToString());
		Assert.Equal(1100, PlayerPrefs.GetInt("total_cash"));
		Game.Tap("FreeCash", "TapJoyRewards");
		Assert.Contains("Call_Content Offerwall", Out.ToString());
		Game.Tap("FreeCash", "ClosePanel", "MainPanel");
		Game.Wait(1);
		Assert.False(On("FreeCash"));
		// With LastGameTime 15 minutes back the countdown shows 00h 14m, that is 30 minutes less
		// 15 less the seconds already gone.
		Relaunch(() => PlayerPrefs.SetString("LastGameTime", Ago(0.25)));
		Game.Tap("GameController", "freeCashButton");
		Game.Wait(1);
		Assert.Contains("00h 14m", Text("FreeCashTimeTxt"));
		// One hour back makes the reward collectable again, but cash stays 1100 until it is
		// collected.
		Relaunch(() => PlayerPrefs.SetString("LastGameTime", Ago(1)));
		Game.Tap("GameController", "freeCashButton");
		Game.Wait(1);
		Assert.Equal("Collect!\n100 Cash", Text("FreeCashTimeTxt"));
		Assert.Equal(1100, PlayerPrefs.GetInt("total_cash"));
		Game.Tap("FreeCash", "CollectTimerReward");
		// Collecting stored a new time, so after a relaunch the countdown is back at 00h 29m.
		Relaunch();
		Game.Tap("GameController", "freeCashButton");
		Game.Wait(1);
		Assert.Contains("00h 29m", Text("FreeCashTimeTxt"));
	}
}
