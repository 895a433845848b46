/*
 * Drives one row of the daily task list, which is either a countdown task or a kill-count task.
 * Its state lives in PlayerPrefs under the row's GameObject name as "NotDone", "Done" or
 * "Claimed". DailyTasks creates the row, calls setTimerStatus or setKillStatus, setReward and
 * setTaskTitle, and assigns taskType. After that, Start (also reached through UpdateRecords)
 * refreshes kill progress from GameConstants.getDailyChiefs, and Update ticks the countdown once
 * setTimerStatus has raised isTime. When the target is met the state becomes "Done". ActionBtn
 * then pays the reward through GameController, marks the row "Claimed" and lowers the shared
 * "TotalDailyTask" counter.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;

public class DailyTaskComponent : MonoBehaviour
{
    public Text rewardText;
    public AudioClip clicked;
    public AudioClip Completed;
    public AudioClip Collected;

    public Text taskStatus;
    public Image bar;

    public Button btn;
    public Text TaskTitle;

    public Sprite icooGold;
    public Sprite iconCash;
    public Image RewardIcon;

    /// <summary>
    /// Only "timer" and "kill_target" are acted on: the first is driven by Update's countdown, the
    /// second by UpdateKills.
    /// </summary>
    public string taskType;

    /// <summary>
    /// Raised by setTimerStatus and cleared when the countdown ends or a saved "Done"/"Claimed"
    /// state is found, so Update's whole body runs only for an active timer row.
    /// </summary>
    private bool isTime;
    private int totalKill;
	private int kills;
    /// <summary>
    /// Seconds left on the countdown; totalTime is the full length in seconds, and the bar shows
    /// timer / totalTime.
    /// </summary>
    public float timer;
    public float totalTime;

    private GameController GC;
    public RectTransform thisTransform;
    /// <summary>
    /// Latched true once the kill target is reached or a claimed state is seen, so the completion
    /// sound and the counter decrement happen at most once per component.
    /// </summary>
    private bool isKilled;

    /// <summary>
    /// Stored by setReward and read by ActionBtn to choose between GameController.UpdateCash and
    /// UpdateGold.
    /// </summary>
    public string rewardType;
    public int rewardValue;


    /// <summary>
    /// Each enable resets the button to "In Progress" and makes it clickable; the saved state then
    /// overwrites the label through Update, UpdateKills or OnCompletedUI.
    /// </summary>
    void OnEnable(){
        Text buttonText = btn.GetComponentInChildren<Text>();
        buttonText.text = "In Progress";
		GC = FindObjectOfType<GameController> ();
        btn.interactable = true;

    }

    /// <summary>
    /// Re-runs Start so a kill row reads getDailyChiefs again after progress changes elsewhere.
    /// </summary>
    public void UpdateRecords()
    {
        Start();
    }

    void Start()
    {
        thisTransform = GetComponent<RectTransform>();
        // Timer rows do nothing here; their progress comes from Update once isTime is set.
        if (taskType.Equals("kill_target")) UpdateKills();
    }


    /// <summary>
    /// Plays only when the "Sounds" pref is exactly "True", through the AudioSource on this same
    /// GameObject.
    /// </summary>
    void Sound(AudioClip aud)
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(aud);
            print("Name Sound of  : " + gameObject.name);
        }
    }

    void Update()
    {

        if (isTime) // if flage on
        {
            
            // A row saved as "Done" stops counting and shows the claim UI, so reopening the list
            // after the time ran out does not count down again.
            if (PlayerPrefs.GetString(gameObject.name).Equals("Done"))
            {
                OnCompletedUI();
                btn.interactable = true;
                isTime = false;
            }
            else if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
            {
                Text buttonText = btn.GetComponentInChildren<Text>();

                // readingData resets this counter to the day's task count on every load, so each
                // row already claimed takes itself off once here.
                PlayerPrefs.SetInt("TotalDailyTask", PlayerPrefs.GetInt("TotalDailyTask") - 1);
                taskStatus.text = string.Format("{0:0}:{1:00}", 0, 0);
                bar.fillAmount = 1f;
                buttonText.text = "Claimed";
                isTime = false;
            }
            else
            {


                // Example: timer 125.4 gives minutes 2 and seconds 5, shown as "2:05"; with
                // totalTime 300 the bar fill is about 0.42.
                timer -= Time.deltaTime;
                int minutes = Mathf.FloorToInt(timer / 60);
                int seconds = Mathf.FloorToInt((timer - minutes * 60));
                taskStatus.text = string.Format("{0:0}:{1:00}", minutes, seconds);
                bar.fillAmount = timer / totalTime;
                if (timer <= 0f) // Complted
                {
                    // Cleared before the state check so this completion branch runs only once,
                    // whatever the saved state is.
                    isTime = false;
                    if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                    {
                        PlayerPrefs.SetString(gameObject.name, "Done");
                        Text buttonText = btn.GetComponentInChildren<Text>();
                        buttonText.text = "Claim";
                        Sound(Completed);
                        OnCompletedUI();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both known task types get "Claim" on the button; the status reads "0:00" for a timer and
    /// "n/n" for a kill target, while any other type gets only the full bar.
    /// </summary>
    void OnCompletedUI()
    {
        bar.fillAmount = 1f;

        if (taskType == "timer") {
            Text buttonText = btn.GetComponentInChildren<Text>();
            buttonText.text = "Claim";
            taskStatus.text = string.Format("{0:0}:{1:00}",0,0) ;
        }
        else if (taskType == "kill_target") 
        {
            Text buttonText = btn.GetComponentInChildren<Text>();
            buttonText.text = "Claim";
            taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
        }
    }

    public void UpdateKills()							// update target and progress bar of (Kills lvl1,lvl2)
    {
        // Three cases: a claimed row shows "n/n" and "Claimed"; a row already completed in this
        // component's life shows the claim UI again; otherwise progress is read from
        // GameConstants.getDailyChiefs.
        if (taskType.Equals("kill_target"))
        {
            if(PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
            {
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                Text buttonText = btn.GetComponentInChildren<Text>();
                buttonText.text = "Claimed";
                // Counted once a row: isKilled is set here, or was set at completion before
                // ActionBtn counted the claim.
                if (!isKilled) PlayerPrefs.SetInt("TotalDailyTask", PlayerPrefs.GetInt("TotalDailyTask") - 1);
                isKilled = true;
                bar.fillAmount = 1f;
            }
            else if(isKilled)
            {
                OnCompletedUI();
            }
            else
            {
                
                // Example: 3 chiefs against a target of 5 gives fill 0.6 and "3/5"; counts above
                // the target fill past 1 until the check below replaces the text.
                bar.fillAmount = (float)GameConstants.getDailyChiefs() / totalKill;
				taskStatus.text = GameConstants.getDailyChiefs ().ToString() + "/" + totalKill.ToString();
				// If the pref is already "Done" from an earlier session it is left as it is, but
				// the sound and the claim UI still play once for this component.
				if (GameConstants.getDailyChiefs ()>= totalKill && !isKilled)
                {
                    taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                    if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                    {
                        PlayerPrefs.SetString(gameObject.name, "Done");
                    }
                    Sound(Completed);
                    OnCompletedUI();
                    isKilled = true;
                }
            }

        }
    }

	/// <summary>
	/// time is in minutes. Example: time 5 gives totalTime 300; with a saved "Timer" of 120 the
	/// countdown starts at 180 seconds. Raising isTime hands the countdown to Update.
	/// </summary>
	public void setTimerStatus(float time){
        totalTime = time*60f;
        timer =  totalTime- PlayerPrefs.GetFloat("Timer");
        print("Game Time : " + PlayerPrefs.GetFloat("Timer") + "  Total Time : " + totalTime);
		isTime = true;
	}   
	// Load from xml 
	public void setKillStatus(int totalTarget){
		// Only stores the target; nothing is shown until UpdateKills runs from Start.
		totalKill = totalTarget;
	}


	/// <summary>
	/// Only "cash" and "gold" set the text and icon. Other types are still stored, and ActionBtn
	/// then pays nothing for them.
	/// </summary>
	public void setReward(string type,int value){			// Assignment Image Icon and Type of Reward
		if (type == "cash") {
			rewardText.text =  "Cash " + value.ToString ();
			RewardIcon.sprite = iconCash;
		} else if (type == "gold") {
			rewardText.text =  "Gold " + value.ToString() ;
			RewardIcon.sprite = icooGold;
		}

		// Data of readWrite from xml 
		rewardType = type;
		rewardValue = value;
	}
	public void setTaskTitle(string title){					// Assignment Title of Task
		TaskTitle.text = title;
	}
		

	/// <summary>
	/// Branches on the row's saved state: "NotDone" and "Claimed" only show a dialog, while "Done"
	/// pays the reward once and moves the state to "Claimed".
	/// </summary>
	public void ActionBtn(){
        Sound(clicked);
        print(PlayerPrefs.GetInt("TotalDailyTask"));
        if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
        {
            // Each branch instantiates GameController's popup prefab and parents it under that
            // controller with worldPositionStays false, so it takes the parent's layout.
            var GC = FindObjectOfType<GameController>();
            GameObject popup = GC.popup;
            GameObject dialog = Instantiate(popup);

            dialog.name = "TaskNotDone";
            dialog.GetComponent<DialogBox>().setDialog("Task is in progress!", "Complete it to claim your reward.", "OK", "ok");
            dialog.gameObject.transform.SetParent(GC.gameObject.transform, false);

        }
        else if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            var GC = FindObjectOfType<GameController>();
            GameObject popup = GC.popup;
            GameObject dialog = Instantiate(popup);
            // A counter at or below zero means every task of the day has been claimed, which gives
            // the longer message.
            if (PlayerPrefs.GetInt("TotalDailyTask") <= 0)
            {
                dialog.GetComponent<DialogBox>().setDialog("Already Claimed", "You have claimed this reward \n already Come back tomorrow for more", "OK", "ok");
            }
            else
            {
                dialog.GetComponent<DialogBox>().setDialog("Already Claimed", "You have claimed this reward", "OK", "ok");
            }

            dialog.name = "TaskClaimedDone";
            dialog.gameObject.transform.SetParent(GC.gameObject.transform, false);

            print("Total daily tasks : _ " + PlayerPrefs.GetString("DailyTaskAll") + " _ " +
                PlayerPrefs.GetInt("TotalDailyTask"));


        }
		else if(PlayerPrefs.GetString(gameObject.name).Equals("Done"))
        {
            var GC = FindObjectOfType<GameController>();
            GameObject popup = GC.popup;
            GameObject dialog = Instantiate(popup);
            if (rewardType == "cash")
            {

                GC.UpdateCash(rewardValue);
                string subtitle = "Congrats!" + " You got " + rewardValue.ToString() + " Cash Reward!";
                dialog.GetComponent<DialogBox>().setDialog("Task Completed!", subtitle, "CONTINUE", "ok");



            }
            else if (rewardType == "gold")
            {
                GC.UpdateGold(rewardValue);
                string subtitle = "Congrats!" + " You got " + rewardValue.ToString() + " Gold Reward!";
                dialog.GetComponent<DialogBox>().setDialog("Task Completed!", subtitle, "CONTINUE", "ok");


            }

            dialog.name = "TaskDone";
            dialog.gameObject.transform.SetParent(GC.gameObject.transform, false);

            Sound(Collected);
            Text buttonText = btn.GetComponentInChildren<Text>();
            buttonText.text = "Claimed!";
            // The state changes before the counter so a second click falls into the "Claimed"
            // branch. Reaching zero sets "DailyTaskAll" to "Done", which checkDay needs before it
            // moves to the next day, and clamps the counter at 0.
            PlayerPrefs.SetString(gameObject.name, "Claimed");
            PlayerPrefs.SetInt("TotalDailyTask", PlayerPrefs.GetInt("TotalDailyTask") - 1);
            if (PlayerPrefs.GetInt("TotalDailyTask") <= 0)
            {
                PlayerPrefs.SetString("DailyTaskAll", "Done");
                PlayerPrefs.SetInt("TotalDailyTask", 0);

            }
            print("Total daily tasks : _ " + PlayerPrefs.GetString("DailyTaskAll") + " _ " + 
                PlayerPrefs.GetInt("TotalDailyTask"));

        }
    }
}
