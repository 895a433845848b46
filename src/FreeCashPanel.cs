/*
 * Runs a free-reward panel that grants cash or gold through a countdown timer, rewarded video ads
 * or TapJoy content. The countdown survives restarts in PlayerPrefs: "RewardTimer" holds the
 * seconds left and "LastGameTime" the binary DateTime of when it was saved, so Start subtracts the
 * time away from the stored remainder. Update then counts down each frame and sets
 * canCollectReward when it reaches zero. OpenPanel and ClosePanel switch entries of Panels by
 * GameObject name and type titles letter by letter in a coroutine; closing "MainPanel" saves the
 * timer and destroys the whole object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Zalrotro;

public class FreeCashPanel : MonoBehaviour {

	private Animator anim;
	public enum rewards { Cash , Gold }
	public rewards RewardType;
	public Text FreeCashTimeTxt;

	public enum tapjoycontents{ Offerwall  , Video , Interstitial }
	public tapjoycontents tapjoytype;
	private TapJoy_Controller tapjoy;
	public enum videos{ UnityRewardVideo , HeyzappRewardVideo , Random}
	public videos VideoType;  
	/// <summary>
	/// Length of each timer interval; CollectTimerReward stores it as the new "RewardTimer" value.
	/// </summary>
	public float TimeInSecondsToRewardAfter = 1800; // 30 minutes

	public int TimerReward = 100;
	public int videoReward = 100;
	/// <summary>
	/// Seconds left before the timer reward can be collected; Update counts it down and clamps it
	/// to 0.
	/// </summary>
	private float rewardTime;
	public DateTime CurrentTime;
	public DateTime PreviousTime;
	DateTime OldDate;
	DateTime currentDate;
	TimeSpan Difference;

	/// <summary>
	/// Set once the countdown reaches zero; it gates CollectTimerReward and stops Update from
	/// counting.
	/// </summary>
	bool canCollectReward;

	/// <summary>
	/// One switchable panel, matched by its GameObject's name rather than its position in Panels.
	/// </summary>
	[System.Serializable]
	public class PanelSystem{
		public GameObject panel;
		public Text TitleMsg;
		public float msgSpeed  = 0.2f;

		public void Enable()
		{
			panel.SetActive (true);
		}

		public void Disable()
		{
			panel.SetActive (false);
		}

		/// <summary>
		/// Clears the title, then adds one character every msgSpeed seconds, so a 10-letter title
		/// at 0.2 takes about 2 seconds. It runs on this MonoBehaviour, so StopAllCoroutines in
		/// ClosePanel halts it.
		/// </summary>
		public IEnumerator typeMessage(String message){
			TitleMsg.text = string.Empty;
			for (int i = 0; i < message.Length; i++) {
				char letter = message[i];
				yield return new WaitForSeconds (msgSpeed);
				TitleMsg.text += letter;
			}
		}
	}

	public PanelSystem[] Panels;
	string tempMsg;

	/// <summary>
	/// Does nothing if Start found no TapJoy_Controller; otherwise passes the selected content
	/// type's name to Call_Content.
	/// </summary>
	public void TapJoyRewards()
	{
		if (tapjoy != null) {
			if (tapjoytype == tapjoycontents.Offerwall) {
				tapjoy.Call_Content ("Offerwall");
			} else if (tapjoytype == tapjoycontents.Video) {
				tapjoy.Call_Content ("Video");
			} else if (tapjoytype == tapjoycontents.Interstitial) {
				tapjoy.Call_Content ("Interstitial");
			}
		}
	}

	/// <summary>
	/// Unsubscribes first so the handler runs once per shown video. Only a completed video pays,
	/// using the reward type and amount handed back by the callback.
	/// </summary>
	void videoCallback(RewardVideoResults _result, RewardType _reward, int _value) 
	{
		IntegrationManager.Instance.OnRewardedVideoCallBack -= videoCallback;

		switch (_result) {
		case RewardVideoResults.Completed:
			{
				GameController gameController = FindObjectOfType<GameController>();
				if (_reward == Zalrotro.RewardType.Gold) gameController.UpdateGold(_value);
				else gameController.UpdateCash(_value);
			}
			break;
		case RewardVideoResults.Skipped:
			{
				break;
			}
		case RewardVideoResults.Failed:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Tries Unity Ads first, then Chartboost; if neither has a video ready, nothing is shown and
	/// no handler is added.
	/// </summary>
	public void VideoRewards()
	{
		if (IntegrationManager.Instance.hasUnityAds_RewardedVideo ()) {
			IntegrationManager.Instance.OnRewardedVideoCallBack += videoCallback;
			IntegrationManager.Instance.ShowUnityAds_RewardedVideo (RewardType == rewards.Gold ? Zalrotro.RewardType.Gold : Zalrotro.RewardType.Cash, videoReward);
		} else if (IntegrationManager.Instance.hasChartBoostAds_RewardedVideo ()) {
			IntegrationManager.Instance.OnRewardedVideoCallBack += videoCallback;
			IntegrationManager.Instance.ShowChartBoost_RewardedVideo (RewardType == rewards.Gold ? Zalrotro.RewardType.Gold : Zalrotro.RewardType.Cash, videoReward);
		}
	}

	/// <summary>
	/// When the countdown is done, pays TimerReward in the chosen currency, restarts the interval
	/// from now and shows the confirmation panel; otherwise shows the panel with the time still
	/// left.
	/// </summary>
	public void CollectTimerReward()
	{
		if (canCollectReward) {
			if(RewardType == rewards.Cash){
				GameController gcontroller = FindObjectOfType<GameController> ();
				gcontroller.UpdateCash (TimerReward);
			}else if(RewardType == rewards.Gold){
				GameController gcontroller = FindObjectOfType<GameController> ();
				gcontroller.UpdateGold (TimerReward);
			}
			canCollectReward = false;
			PlayerPrefs.SetFloat ("RewardTimer", TimeInSecondsToRewardAfter);
			PlayerPrefs.SetString ("LastGameTime", DateTime.Now.ToBinary().ToString());
			// Reading back the value just stored restarts the in-memory countdown, so Update
			// begins counting again.
			rewardTime = PlayerPrefs.GetFloat ("RewardTimer");
			OpenPanel ("TimerRewardPanel_No_Timer");
		} else {
			OpenPanel ("TimerRewardPanel_timer_running");
		}
	}

	// Use this for initialization
	void Start () {

		// anim stays null without a child Animator; ClosePanel checks for that.
		if(GetComponentInChildren<Animator>()){
			anim = GetComponentInChildren<Animator> ();
		}
		// No saved timer means a first run: the reward is available at once, and the full interval
		// is stored for after it is taken.
		if (PlayerPrefs.HasKey ("RewardTimer") == false) {
			PlayerPrefs.SetFloat ("RewardTimer", TimeInSecondsToRewardAfter);
			canCollectReward = true;
			rewardTime = 0;
			FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString () + " " +RewardType.ToString();
		} else {
			currentDate = DateTime.Now;
			// LastGameTime holds DateTime.ToBinary as a decimal string; it is written below on
			// first run, on collecting and on closing the main panel.
			long temp = Convert.ToInt64 (PlayerPrefs.GetString ("LastGameTime"));
			DateTime oldDate = DateTime.FromBinary (temp);

			Difference = currentDate.Subtract (oldDate);

			// With 1800 seconds stored and 600 seconds away, rewardTime is 1200; with 2000 seconds
			// away it is -200, so the else branch makes the reward collectable.
			rewardTime = PlayerPrefs.GetFloat ("RewardTimer") - Convert.ToSingle(Difference.TotalSeconds);
			if (rewardTime > 0) {
				canCollectReward = false;
			} else {
				canCollectReward = true; 
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n" + TimerReward.ToString () + " " +RewardType.ToString();
			}
		}
		// Only seeds the timestamp; later values come from CollectTimerReward and ClosePanel so the
		// time away is measured from when the reward was taken or the panel was left.
		if (PlayerPrefs.HasKey ("LastGameTime") == false) {
			PlayerPrefs.SetString ("LastGameTime", DateTime.Now.ToBinary().ToString());
		}
		if (tapjoy == null) {
			tapjoy = FindObjectOfType<TapJoy_Controller> ();
		}

		print ("================================================================");
		print ("reward time : " + rewardTime.ToString ());
		print ("Last game time : " + PlayerPrefs.GetString ("LastGameTime"));
		print ("Difference : " + Convert.ToSingle(Difference.TotalSeconds));
		print ("Reward Time Pref : " + PlayerPrefs.GetFloat ("RewardTimer"));
		print ("================================================================");
		OpenPanel ("MainPanel");
	}
	
	// Update is called once per frame
	void Update () {
		if (canCollectReward == false) {
			if (rewardTime > 0) {
				rewardTime -= Time.deltaTime;
				// 1234.5 seconds shows as "00h 20m 34s", since the seconds part is truncated.
				TimeSpan t = TimeSpan.FromSeconds (rewardTime);
				FreeCashTimeTxt.text = "Collect In:\n" + string.Format("{0:D2}h {1:D2}m {2:D2}s", 
																t.Hours, 
																t.Minutes, 
																t.Seconds);
			} else {
				rewardTime = 0;
				FreeCashTimeTxt.text = "Collect!\n" + TimerReward + " " +RewardType.ToString();
				canCollectReward = true;
			}
		}
	}

	/// <summary>
	/// Enables the panel with the matching name and types its title; every other panel except
	/// "MainPanel" is disabled, so the main panel stays open underneath. A name with no case below
	/// gets an empty title.
	/// </summary>
	public void OpenPanel(string name)
	{
		tempMsg = string.Empty;
		foreach (PanelSystem p in Panels) {
			if (p.panel.name.Equals (name)) {
				p.Enable ();
				if (name.Equals ("TapjoyPanel")) {
					tempMsg = "Complete offers to earn \n Free Cash";
				} else if(name.Equals("VideoCashPanel")){
					tempMsg = "Watch video to earn \n" + videoReward + " "  + RewardType.ToString();
				} else if (name.Equals ("TimerRewardPanel_timer_running")) {
					// Uses FreeCashTimeTxt.text as it is now, so the countdown in the title does
					// not update.
					tempMsg = "Earn " + TimerReward + " " +RewardType.ToString()+" FREE! \n" + FreeCashTimeTxt.text + "\n \n Watch Video or Complete offer to earn more Cash";
				}else if(name.Equals("TimerRewardPanel_No_Timer")){
					tempMsg = "Congratulations!\n You have earned " + TimerReward + " " + RewardType.ToString()+"\nCome back in: \n 30m 00s";
				}else if(name.Equals("MainPanel")){
					tempMsg = "Free Cash";
				}
				setTitleMessage (p , tempMsg);
			} else {
				if (p.panel.name != "MainPanel") {
					p.Disable ();
				}
			}
		}
	}

	/// <summary>
	/// Disables the named panel and stops all title coroutines. Closing "MainPanel" also fires the
	/// "In" trigger and destroys this GameObject.
	/// </summary>
	public void ClosePanel(string name)
	{
		foreach (PanelSystem p in Panels) {
			if (p.panel.name.Equals (name)) {
				p.Disable ();
				StopAllCoroutines ();
				if (name.Equals ("MainPanel")) {
					if (anim != null) {
						anim.SetTrigger ("In");
					}
					// Saved only while the countdown is still running; otherwise the earlier
					// stored values are kept.
					if (!canCollectReward) {
						PlayerPrefs.SetString ("LastGameTime", DateTime.Now.ToBinary().ToString());	
						PlayerPrefs.SetFloat ("RewardTimer", rewardTime);
					}
					Destroy (this.gameObject);
				}
			}
		}
	}

	void setTitleMessage(PanelSystem CurrentPanel , string TitleMessage)
	{
		StartCoroutine (CurrentPanel.typeMessage (TitleMessage));
	}
}
