/*
 * Drives one achievement row in a UI list: it reads a progress counter from GameConstants, chosen
 * by kill_type, and shows it as "current/target" text and a fill bar. Once the target is met, the
 * player can claim a cash or gold reward a single time. The row's state lives in PlayerPrefs under
 * the GameObject's name as "NotDone", "Done" or "Claimed". The update methods only move "NotDone"
 * to "Done", and ActionBtn only moves "Done" to "Claimed" after crediting the reward through
 * GameController. setReward both fills the reward label and refreshes progress, so kill_type and
 * the target fields must already be set when it is called.
 */
using UnityEngine;
using Zalrotro;
using UnityEngine.UI;

public class GameAchievementComponents : MonoBehaviour
{

    public Text rewardText, taskStatus;
    public Image bar;
    public Button btn;
    public Text TaskTitle;
    GameController GC;
    /// <summary>
    /// Sprites swapped into RewardIcon by setReward: icooGold for "gold" rewards and iconCash for
    /// "cash" rewards.
    /// </summary>
    public Sprite icooGold, iconCash;
    public Image RewardIcon;
    /// <summary>
    /// Completed plays when a refresh finds the target met, and Collected plays when a reward is
    /// claimed.
    /// </summary>
    public AudioClip clicked, Completed, Collected;
    /// <summary>
    /// Selects both the counter and the target field. "ach_cash", "ach_gold" and "ach_level" use
    /// totalCash, totalGold and totalLevel, while "chief", "enemy", "soldier" and "ranger" use
    /// totalKill. Any other value makes a refresh do nothing.
    /// </summary>
    public string kill_type;
    /// <summary>
    /// Only the target matching kill_type is read. It is the denominator of the bar fill and the
    /// right side of the "current/target" text.
    /// </summary>
    public int totalKill, totalLevel, totalCash, totalGold;
    /// <summary>
    /// Set once a kill target is reached during a refresh, so the Completed sound and label change
    /// happen once per refresh run. Start clears it.
    /// </summary>
    bool isKilled;
    /// <summary>
    /// Reward kind and amount kept by setReward so ActionBtn can credit them later.
    /// </summary>
    public string TypeOfReward;
    public int RewardValue;

    /// <summary>
    /// Runs on every enable, and before Start on the first one. It resets the button to "In
    /// Progress". On the first enable Start then overwrites that label for finished rows. On later
    /// enables Start does not run again, so the label stays until UpdateRecords or setReward
    /// refreshes it.
    /// </summary>
    void OnEnable ()
    {   
        Text btnText = btn.GetComponentInChildren<Text>();
        btnText.text = "In Progress";
        btn.interactable = true;
        GC = FindObjectOfType<GameController> ();
    }

    /// <summary>
    /// Reuses Start so the dispatch stays in one place. Going through Start also clears isKilled,
    /// so a met kill target can replay its sound.
    /// </summary>
    public void UpdateRecords ()
    {
        Start ();
    }

    void Start ()
    {
        isKilled = false;

        // Same kill_type dispatch as in setReward; strings are compared case-sensitively.
        if (kill_type.Equals ("ach_cash")) {
            updateCashAch ();
        } else if (kill_type.Equals ("ach_gold")) {
            updateGoldAch ();
        } else if (kill_type.Equals ("ach_level")) {
            updateLevelAch ();
        } else if (kill_type.Equals ("chief") || kill_type.Equals ("enemy") || kill_type.Equals ("soldier") || kill_type.Equals ("ranger")) {
            UpdateKillsAch ();
        }
    }

    void Sound (AudioClip aud)
    {  
        // Plays only when the "Sounds" preference is exactly "True". It needs an AudioSource on
        // the same GameObject.
        if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
            GetComponent<AudioSource> ().PlayOneShot (aud);
        }
    }

    void Update ()
    {


    }

    public void UpdateKillsAch ()
    {

        
            // Claimed rows show target/target and a full bar whatever the live counter says.
            if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
                taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                btn.GetComponentInChildren<Text> ().text = "Claimed";
                bar.fillAmount = 1;
            } else {
                if (kill_type.Equals ("chief")) {
                    // The cast to float keeps the division fractional. For example, 3 chiefs of 10
                    // gives a fill of 0.3 and the text "3/10".
                    bar.fillAmount = ((float)GameConstants.getGameChiefs ()) / totalKill;
                    taskStatus.text = GameConstants.getGameChiefs ().ToString () + "/" + totalKill.ToString ();
                    // The isKilled check keeps this block from running twice within one refresh
                    // run.
                    if (GameConstants.getGameChiefs () >= totalKill && isKilled != true) {
                        // Only an existing "NotDone" is promoted to "Done". A missing key reads as
                        // an empty string and is left unchanged, and "Claimed" never reaches this
                        // branch.
                        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                            PlayerPrefs.SetString (this.gameObject.name, "Done");
                        }
                        Sound (Completed);
                        // Once the target is met the text is pinned to the target. For example, 12
                        // kills of 10 shows "10/10" rather than "12/10".
                        taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                        btn.GetComponentInChildren<Text> ().text = "Claim!";
                        bar.fillAmount = 1;
                        isKilled = true;
                    }
                } else if (kill_type.Equals ("ranger")) {
                    bar.fillAmount = ((float)GameConstants.getGameRangers ()) / totalKill;
                    taskStatus.text = GameConstants.getGameRangers ().ToString () + "/" + totalKill.ToString ();
                    if (GameConstants.getGameRangers () >= totalKill && isKilled != true) {
                        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                            PlayerPrefs.SetString (this.gameObject.name, "Done");
                        }
                        Sound (Completed);
                        taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                        btn.GetComponentInChildren<Text> ().text = "Claim!";
                        bar.fillAmount = 1;
                        isKilled = true;
                    }
                } else if (kill_type.Equals ("soldier")) {
                    bar.fillAmount = ((float)GameConstants.getGameSoldiers ()) / totalKill;
                    taskStatus.text = GameConstants.getGameSoldiers ().ToString () + "/" + totalKill.ToString ();
                    if (GameConstants.getGameSoldiers () >= totalKill && isKilled != true) {
                        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                            PlayerPrefs.SetString (this.gameObject.name, "Done");
                        }
                        Sound (Completed);
                        taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                        btn.GetComponentInChildren<Text> ().text = "Claim!";
                        bar.fillAmount = 1;
                        isKilled = true;
                    }
                } else if (kill_type.Equals ("enemy")) {
                    bar.fillAmount = ((float)GameConstants.getGameEnemy ()) / totalKill;
                    taskStatus.text = GameConstants.getGameEnemy ().ToString () + "/" + totalKill.ToString ();
                    if (GameConstants.getGameEnemy () >= totalKill && isKilled != true) {
                        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                            PlayerPrefs.SetString (this.gameObject.name, "Done");
                        }
                        Sound (Completed);
                        taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                        btn.GetComponentInChildren<Text> ().text = "Claim!";
                        bar.fillAmount = 1;
                        isKilled = true;
                    }
                }
            }
        
    }

    public void updateLevelAch ()
    {
        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
            taskStatus.text = totalLevel.ToString () + "/" + totalLevel.ToString ();
            btn.GetComponentInChildren<Text> ().text = "Claimed";
            bar.fillAmount = 1;
        } else {
            // Fill and text follow the same ratio as the kill branches, using the saved player
            // level against totalLevel.
            bar.fillAmount = ((float)GameConstants.getPlayerLevel ()) / totalLevel;
            taskStatus.text = GameConstants.getPlayerLevel ().ToString () + "/" + totalLevel.ToString ();
            // Unlike the kill branches there is no isKilled guard here, so Completed plays on
            // every refresh while the level target stays met. The same holds for cash and gold.
            if (GameConstants.getPlayerLevel () >= totalLevel) {
                if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                    PlayerPrefs.SetString (this.gameObject.name, "Done");
                }
                Sound (Completed);
                taskStatus.text = totalLevel.ToString () + "/" + totalLevel.ToString ();
                btn.GetComponentInChildren<Text> ().text = "Claim!";
                bar.fillAmount = 1;
            }
            // Logs the row's stored state after each level refresh of an unclaimed row.
            print (PlayerPrefs.GetString (this.gameObject.name) + " Levels");
        }

    }


    public void updateCashAch ()
    {
        
            if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
                taskStatus.text = totalCash.ToString () + "/" + totalCash.ToString ();
                btn.GetComponentInChildren<Text> ().text = "Claimed";
                bar.fillAmount = 1;
            } else {
                // Compares the saved cash total against totalCash. For example, 250 of 1000 gives
                // a fill of 0.25.
                bar.fillAmount = ((float)GameConstants.getTotalCash ()) / totalCash;
                taskStatus.text = GameConstants.getTotalCash ().ToString () + "/" + totalCash.ToString ();
                if (GameConstants.getTotalCash () >= totalCash) {
                    if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                        PlayerPrefs.SetString (this.gameObject.name, "Done");
                    }
                    Sound (Completed);

                    taskStatus.text = totalCash.ToString () + "/" + totalCash.ToString ();
                    btn.GetComponentInChildren<Text> ().text = "Claim!";
                    bar.fillAmount = 1;

                }
            }


    }

    public void updateGoldAch ()
    {
        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
            taskStatus.text = totalGold.ToString () + "/" + totalGold.ToString ();
            btn.GetComponentInChildren<Text> ().text = "Claimed";
            bar.fillAmount = 1;
        } else {
            // Compares the saved gold total against totalGold in the same way as cash.
            bar.fillAmount = ((float)GameConstants.getTotalGold ()) / totalGold;
            taskStatus.text = GameConstants.getTotalGold ().ToString () + "/" + totalGold.ToString ();
            if (GameConstants.getTotalGold () >= totalGold) {
                if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                    PlayerPrefs.SetString (this.gameObject.name, "Done");
                }
                Sound (Completed);

                taskStatus.text = totalGold.ToString () + "/" + totalGold.ToString ();
                btn.GetComponentInChildren<Text> ().text = "Claim!";
                bar.fillAmount = 1;

            }
            // Logs the row's stored state after each gold refresh of an unclaimed row.
            print (PlayerPrefs.GetString (this.gameObject.name) + " Gold Ach");
        } 
    }

    /// <summary>
    /// Types other than "cash" or "gold" leave the label and icon untouched, but are still stored
    /// and reach ActionBtn.
    /// </summary>
    public void setReward (string type, int value)
    {
        if (type == "cash") {
            rewardText.text = "Cash " + value.ToString ();
            RewardIcon.sprite = iconCash;

        } else if (type == "gold") {
            rewardText.text = "Gold " + value.ToString ();
            RewardIcon.sprite = icooGold;
        }

        // Stored before the refresh below, so ActionBtn pays out whatever the latest call set.
        TypeOfReward = type;
        RewardValue = value;



        // Refreshes progress right away so the row shows current values as soon as its reward is
        // configured.
        if (kill_type.Equals ("ach_cash")) {
            updateCashAch ();
        } else if (kill_type.Equals ("ach_gold")) {
            updateGoldAch ();
        } else if (kill_type.Equals ("ach_level")) {
            updateLevelAch ();
        } else if (kill_type.Equals ("chief") || kill_type.Equals ("enemy") || kill_type.Equals ("soldier") || kill_type.Equals ("ranger")) {
            UpdateKillsAch ();
        }
    }


    public void setTaskTitle (string title)
    {
        TaskTitle.text = title;
    }


    /// <summary>
    /// Branches on the stored state. "NotDone" and "Claimed" only show an informational popup,
    /// "Done" pays out, and any other value does nothing.
    /// </summary>
    public void ActionBtn ()
    {

            if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                


                    GameController GC = FindObjectOfType<GameController> ();

                    GameObject dialogPrefab = GC.popup;
                    // Each press instantiates a fresh dialog from GameController's popup prefab.
                    GameObject popup = Instantiate (dialogPrefab);
                    popup.GetComponent<DialogBox> ().setDialog ("In progress", "Complete it to claim your reward.", "OK", "ok");
                    popup.name = "AchievementNotDone";
                    // Passing false for worldPositionStays keeps the prefab's local layout under
                    // the GameController's transform.
                    popup.gameObject.transform.SetParent (GC.gameObject.transform, false);
                

            

            } else if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
                GameController GC = FindObjectOfType<GameController> ();

                GameObject dialogPrefab = GC.popup;
                GameObject popup = Instantiate (dialogPrefab);
                popup.GetComponent<DialogBox> ().setDialog ("Already Unlocked", "You have unlocked this Achievement.", "OK", "ok");
                popup.name = "AchievementClaimedDone";
                popup.gameObject.transform.SetParent (GC.gameObject.transform, false);
            

            }


            else if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Done")) {
                
                GameController GC = FindObjectOfType<GameController> ();
                GameObject dialogPrefab = GC.popup;
                GameObject popup = Instantiate (dialogPrefab);
                
                
                // The reward is credited before the state becomes "Claimed". Only "cash" and
                // "gold" credit anything or set the dialog text.
                if (TypeOfReward == "cash") {
                    GC.UpdateCash (RewardValue);
                    string reward = "Congrats! You got " + RewardValue.ToString () + " Cash Reward!";
                    popup.GetComponent<DialogBox> ().setDialog ("Achievement Unlocked!", reward, "CONTINUE", "ok");
                } else if (TypeOfReward == "gold") {
                    GC.UpdateGold (RewardValue);
                    string reward = "Congrats! You got " + RewardValue.ToString () + " Gold Reward!";
                    popup.GetComponent<DialogBox> ().setDialog ("Achievement Unlocked!", reward, "CONTINUE", "ok");
                }
                
                popup.name = "AchievementDone";
                popup.gameObject.transform.SetParent (GC.gameObject.transform, false);
                // Writing "Claimed" makes a second press show "Already Unlocked" instead of paying
                // again.
                PlayerPrefs.SetString (this.gameObject.name, "Claimed");
                // Analytics is reported only when an IntegrationManager instance exists.
                if (IntegrationManager.Instance)
                    IntegrationManager.Instance.UpdateAnalytics ("Acheivements_Completed");
                Sound (Collected);

                btn.GetComponentInChildren<Text> ().text = "Claimed!";
                

            } 
        
    }



}
