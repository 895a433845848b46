/*
 * Decides at startup whether to open the daily bonus popup, and records each collected reward.
 * Start opens the popup on a first launch (no "HasLogin" key) or when more than 24 hours have
 * passed since the time stored under "LoginDayTime". DailyBonusUiController calls RewardCollected
 * when a day's button is pressed. That call advances the shared "CurrentGiftCollected" counter,
 * pays the reward through the GameController on this same object, and stamps a new time. Awake
 * must cache the UI controller before Start runs, so DailyBonus has to be assigned in the
 * inspector.
 */
using UnityEngine;
using System;
public class CheckDailyBonuns : MonoBehaviour
{
    public GameObject DailyBonus;
    DailyBonusUiController refDailyBonusUIController;
    // Use this for initialization
    void Start()
    {
        DateTime presentTime = DateTime.Now;

        // "HasLogin" is only written in RewardCollected, so until a first reward is collected
        // every launch takes this branch and shows the popup again.
        if (!PlayerPrefs.HasKey("HasLogin"))
        {
            print("user has login first time");
            PlayerPrefs.SetString("LoginDayTime", presentTime.ToString());

            print("use is login first time . give reward");
            // The popup is activated before the button is enabled, so the controller's Awake has
            // already run and found this component by the time ActiveRewardImage reads the
            // counter.
            ShowDailyBonusPopUp();
            ShowRewardButton();

        }
        else
        {

            print("pprevious time is :  " + Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime")));
            // The stored string is parsed back with the current culture, matching the plain
            // ToString used to write it.
            TimeSpan timeSpan = (presentTime - Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime")));
            print("time difference is : " + timeSpan.Hours + " dfsd" + timeSpan.TotalHours + "days : " + timeSpan.TotalDays);
            // Both tests mean the same span, so either one is enough. For example, 25 hours since
            // the stamp opens the popup, while 23 hours shows nothing.
            if (timeSpan.TotalHours > 24 || timeSpan.TotalDays > 1)
            {
                print("it is login after 24 hours");
                ShowDailyBonusPopUp();
                ShowRewardButton();
            }

        }
    }

    private void Awake()
    {
        // The controller is read from the popup object even while that object is inactive, so
        // ShowRewardButton can reach it later.
        refDailyBonusUIController = DailyBonus.GetComponent<DailyBonusUiController>();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void ShowDailyBonusPopUp()
    {
        DailyBonus.SetActive(true);
    }

    public void ShowRewardButton()
    {
        // If DailyBonus has no DailyBonusUiController, the popup still opens but no day button
        // becomes clickable.
        if (refDailyBonusUIController != null)
        {
            refDailyBonusUIController.ActiveRewardImage();
        }


    }


    // check the gift collectedStatus
    public int CurrentGiftStatus()
    {
        int currentDay = PlayerPrefs.GetInt("CurrentGiftCollected", 0);

        print("current gift status is : " + currentDay);

        return currentDay;
    }


    /// <summary>
    /// reward is the coin amount for the pressed day, taken from the controller's RewardAmount
    /// list.
    /// </summary>
    public void RewardCollected(int reward)
    {
        PlayerPrefs.SetInt("HasLogin", 0);
        int currentDay = PlayerPrefs.GetInt("CurrentGiftCollected", 0);
        PlayerPrefs.SetInt("CurrentGiftCollected", currentDay + 1);
        GetComponent<GameController>().UpdateCash(reward);

        // currentDay is the value from before the increment. When the seventh reward is taken
        // (value 6), the counter briefly becomes 7 and is reset to 0, so the cycle restarts at day
        // one.
        if (currentDay >= 6)
        {

            PlayerPrefs.SetInt("CurrentGiftCollected", 0);

        }

        // Restamping here starts the next 24-hour wait from the moment of collection, not from the
        // launch time.
        ResetTime();

    }


    public void ResetTime()
    {
        DateTime presentTime = DateTime.Now;
        PlayerPrefs.SetString("LoginDayTime", presentTime.ToString());
    }


}
