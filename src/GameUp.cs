/*
 * Runs the end-of-level results screen from values stored in PlayerPrefs. Start reads "GameStatus"
 * and starts either the mission-complete or the game-over coroutine, and each one reveals the
 * title, score, bonus and buttons in timed steps with bounce tweens and counting numbers. For a
 * completed mission, Update then raises the XP bar until it reaches targetXp or the next level
 * target. The buttons lead to Continue or collectReward, which credit GameC and call reset. reset
 * broadcasts "UpdateRecords", deletes the stored result keys, may show a review dialog and
 * destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUp : MonoBehaviour
{
    public GameObject Title;
    public GameObject ScoreObject;
    public GameObject BonusObject;
    public GameObject RewardPanel;

    public GameObject ContinueBtn;
    public GameObject DoubleRewardBtn;
    public GameController GameC;
    public Text LevelRewardCash;
    public Text LevelRewardGold;
    public Text BonusRewardCash;
    public Text XPReward;
    public Text XPNeededTxt;
    public Text LvLTxt;
    public Text ScoreTxt;


    public int cashreward;
    public int goldreward;
    public int bonus;
    public int xp;
    public int score;
    string series;
    public Image xpBar;

    public GameObject CollectButtton;
    public ParticleSystem LvLParticles;

    /// <summary>
    /// Starts at 1 and rises by one on each Completed result in doubleReward. collectReward
    /// multiplies the stored cash, gold and score by it.
    /// </summary>
    int rewardMultiplier = 1;

    /// <summary>
    /// XP value shown on the bar so far. Update raises it by one per step and clamps it to
    /// targetXp.
    /// </summary>
    public int xpBoost;
    /// <summary>
    /// Set in Start from "XpReward". Update stops the fill once xpBoost reaches it.
    /// </summary>
    public int targetXp;
    /// <summary>
    /// Switches on Update's XP fill. Only the completed-mission branch of Start sets it, and Update
    /// clears it when either target is reached.
    /// </summary>
    bool isBoost;
    public GameObject messageBox;
    /// <summary>
    /// Whole-number counts that the count-up loops compare with their targets. Nothing sets them
    /// back to zero, so a loop ends as soon as its count equals the target.
    /// </summary>
    int totalScore;
    int totalBonus;
    int TotalCashReward;
    public AudioSource audioSource;
    public AudioSource audioSource2;
    public AudioClip LevelTitle;
    public AudioClip hitSound;
    public AudioClip TypeWriteSound;
    /// <summary>
    /// Float accumulator behind the displayed counts. At 60 fps one MoveTowards step is about
    /// 11.67, so the fraction has to survive between frames while only the int cast is shown. The
    /// first loop starts from its initial 0.
    /// </summary>
    float countUpValue;
    /// <summary>
    /// Stops the level-up particles whenever the screen is enabled, so they don't run before Update
    /// plays them at the level target. The null check lets the screen work without a particle
    /// system assigned.
    /// </summary>
    private void OnEnable()
    {
        if (LvLParticles != null)
        {
            LvLParticles.Stop();
        }
    }
    /// <summary>
    /// Hides every element, then after one second reveals the title, score, bonus, reward panel,
    /// Continue and double-reward button in that order, with half-second gaps. Score, bonus and
    /// cash count up at 700 units per second, and each stage starts only after the previous count
    /// has landed on its target.
    /// </summary>
    public IEnumerator ShowMissionComplete(int score, int bonus, int RewardCash)
    {
        Title.SetActive(false);
        ScoreObject.SetActive(false);
        BonusObject.SetActive(false);
        RewardPanel.SetActive(false);
        ContinueBtn.SetActive(false);
        DoubleRewardBtn.SetActive(false);
        
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(LevelTitle);
        // Scaling to 2 before activating means the first visible frame is already enlarged. The
        // tween then shrinks it back to normal size over half a second.
        Title.transform.localScale = Vector3.one * 2f;
        Title.SetActive(true);
        LeanTween.scale(Title, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        audioSource.PlayOneShot(hitSound);
        yield return new WaitForSeconds(.5f);
        ScoreObject.transform.localScale = Vector3.one * 2f;
        ScoreObject.SetActive(true);
        LeanTween.scale(ScoreObject, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        // MoveTowards clamps at the target, so countUpValue lands exactly on score and the loop ends;
        // with score 1400 it takes about two seconds of frames.
        while (totalScore != score)
        {
            // Typewriter ticks play on audioSource2 only while audioSource is silent, so they
            // begin after the title and hit sounds have finished.
            if (!audioSource.isPlaying)
            {
                audioSource2.PlayOneShot(TypeWriteSound);
            }
           countUpValue = Mathf.MoveTowards(countUpValue, score,700f*Time.deltaTime);
            totalScore = (int)countUpValue;
            ScoreTxt.text = totalScore.ToString();
            // One step per frame. MoveTowards scales by Time.deltaTime, so the count runs at 700
            // per second at any frame rate.
            yield return null;
        }
        yield return new WaitForSeconds(.5f);
        audioSource.PlayOneShot(hitSound);
        BonusObject.transform.localScale = Vector3.one * 2f;
        BonusObject.SetActive(true);
        LeanTween.scale(BonusObject, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        // Reset because the score loop left countUpValue at the score. Without this the bonus
        // would count from the score instead of from zero.
        countUpValue = 0;
        while (totalBonus != bonus)
        {
            if (!audioSource.isPlaying)
            {
                audioSource2.PlayOneShot(TypeWriteSound);
            }
            countUpValue = Mathf.MoveTowards(countUpValue, bonus, 700f * Time.deltaTime);
            totalBonus = (int)countUpValue;
            BonusRewardCash.text = totalBonus.ToString();
            yield return null;
        }

       
        yield return new WaitForSeconds(.5f);
        audioSource.PlayOneShot(hitSound);
        RewardPanel.transform.localScale = Vector3.one * 2f;
        RewardPanel.SetActive(true);
        LeanTween.scale(RewardPanel, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        // Reset again so the cash count starts at 0 rather than at the bonus.
        countUpValue = 0;
        while (TotalCashReward != RewardCash)
        {
            if (!audioSource.isPlaying)
            {
                audioSource2.PlayOneShot(TypeWriteSound);
            }
            countUpValue = Mathf.MoveTowards(countUpValue, RewardCash, 700f * Time.deltaTime);
            TotalCashReward = (int)countUpValue;
            LevelRewardCash.text = TotalCashReward.ToString();
            yield return null;
        }

        yield return new WaitForSeconds(.5f);
        audioSource.PlayOneShot(hitSound);
        ContinueBtn.transform.localScale = Vector3.one * 2f;
        ContinueBtn.SetActive(true);
        LeanTween.scale(ContinueBtn, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        yield return new WaitForSeconds(.5f);
        audioSource.PlayOneShot(hitSound);
        DoubleRewardBtn.transform.localScale = Vector3.one * 2f;
        DoubleRewardBtn.SetActive(true);
        LeanTween.scale(DoubleRewardBtn, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        yield return new WaitForSeconds(1.0f);
            // Counts completed games in "RemoveAdsPopUp": calls OnGameCompleted on games 1 and 2,
            // 4 and 5, 7 and so on, skipping each time the count reaches 3 and restarts at 0.
            if (!PlayerPrefs.HasKey("RemoveAdsPopUp"))
            {
                PlayerPrefs.SetInt("RemoveAdsPopUp",1);
                Zalrotro.IntegrationManager.Instance.OnGameCompleted();

            }
            else
            {
                int count = PlayerPrefs.GetInt("RemoveAdsPopUp");
                count++;
                PlayerPrefs.SetInt("RemoveAdsPopUp", count);
                if(count>=3)
                {
                PlayerPrefs.SetInt("RemoveAdsPopUp",0);
                }
                else
                {
                    Zalrotro.IntegrationManager.Instance.OnGameCompleted();
                }
            }
       
        yield return null;
    }
    /// <summary>
    /// Failed-level version of the sequence: shorter waits and no reward panel or double-reward
    /// button. The bonus appears straight after the score count with no pause. It ends by calling
    /// OnGameFailed once Continue has been visible for one second.
    /// </summary>
    public IEnumerator GameOver(int score, int bonus)
    {
        Title.SetActive(false);
        ScoreObject.SetActive(false);
        BonusObject.SetActive(false);
        ContinueBtn.SetActive(false);
        yield return new WaitForSeconds(.5f);
        audioSource.PlayOneShot(LevelTitle);
        Title.transform.localScale = Vector3.one * 2f;
        Title.SetActive(true);
        LeanTween.scale(Title, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        yield return new WaitForSeconds(.5f);
        audioSource.PlayOneShot(hitSound);
        ScoreObject.transform.localScale = Vector3.one * 2f;
        ScoreObject.SetActive(true);
        LeanTween.scale(ScoreObject, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);

        while (totalScore != score)
        {
            if (!audioSource.isPlaying)
            {
                audioSource2.PlayOneShot(TypeWriteSound);
            }
            countUpValue = Mathf.MoveTowards(countUpValue, score, 700f * Time.deltaTime);
            totalScore = (int)countUpValue;
            ScoreTxt.text = totalScore.ToString();
            yield return null;
        }
        BonusObject.transform.localScale = Vector3.one * 2f;
        BonusObject.SetActive(true);
        LeanTween.scale(BonusObject, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        countUpValue = 0;
        while (totalBonus != bonus)
        {
            if (!audioSource.isPlaying)
            {
                audioSource2.PlayOneShot(TypeWriteSound);
            }
            countUpValue = Mathf.MoveTowards(countUpValue, bonus, 700f * Time.deltaTime);
            totalBonus = (int)countUpValue;
            BonusRewardCash.text = totalBonus.ToString();
            yield return null;
        }
       
     
        yield return new WaitForSeconds(.2f);
        audioSource.PlayOneShot(hitSound);
        ContinueBtn.transform.localScale = Vector3.one * 2f;
        ContinueBtn.SetActive(true);
        LeanTween.scale(ContinueBtn, Vector3.one, .5f).setEase(LeanTweenType.easeInBounce);
        yield return new WaitForSeconds(1.0f);
        Zalrotro.IntegrationManager.Instance.OnGameFailed();

        yield return null;
    }
    /// <summary>
    /// Seeds the review keys once and picks a sequence from "GameStatus". It then counts this
    /// showing in "ReviewCount" whether or not a sequence ran, and reset later reads that count.
    /// </summary>
    void Start()
    {
      
        if(!PlayerPrefs.HasKey("Review"))
        {
PlayerPrefs.SetString("Review", "NotDone");

        }
        if(!PlayerPrefs.HasKey("ReviewCount"))
        {
            PlayerPrefs.SetInt("ReviewCount", 0);
        }
        GameC = FindObjectOfType<GameController>();
        // "GameUp" marks a completed mission. Any status other than "GameUp" or "GameOver",
        // including a missing key, starts no sequence.
        if (PlayerPrefs.GetString("GameStatus").Equals("GameUp"))
        {
            StartCoroutine(ShowMissionComplete(PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus"), PlayerPrefs.GetInt("CashReward")));
            // UpdateXP runs before nextTargetXp is read on the following lines, so the bar's
            // target is whatever GameC holds after the XP has been added.
            GameC.UpdateXP(PlayerPrefs.GetInt("XpReward"));


            isBoost = true;
            targetXp = PlayerPrefs.GetInt("XpReward");
            XPNeededTxt.text = PlayerPrefs.GetInt("XpReward").ToString() + "/" + GameC.nextTargetXp.ToString();
            // Kept hidden until Update's fill reaches a target and shows it again.
            CollectButtton.SetActive(false);

        }
        else if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
        {
            // The final values are written first; the coroutine then overwrites the score and
            // bonus texts while counting up from 0.
            BonusRewardCash.text = PlayerPrefs.GetInt("LevelBonus").ToString();
            ScoreTxt.text = PlayerPrefs.GetInt("PlayerGameScore").ToString();
            StartCoroutine(GameOver(PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus")));
        }
        // Incremented on every results screen. reset shows the review dialog once this exceeds 2,
        // then sets it back to 0.
        PlayerPrefs.SetInt("ReviewCount", PlayerPrefs.GetInt("ReviewCount") + 1);
    }
    float timer;
    private void Update()
    {
        if (isBoost)
        {
            // timer is never cleared, so once it passes 0.5 s the block runs on every later frame.
            // xpBoost then gains one point per frame, so at 60 fps it reaches 60 about one second
            // later.
            timer += Time.deltaTime;
            if (timer >= 0.5f)
            {
                xpBoost++;
                // Multiplying by 1.0f forces float division. With xpBoost 30 and nextTargetXp 120
                // the bar is 0.25 full, where integer division would give 0.
                xpBar.fillAmount = xpBoost * 1.0f / GameC.nextTargetXp;
                XPReward.text = "LvL " + GameC.currentLvl.ToString();
                XPNeededTxt.text = xpBoost.ToString() + "/" + GameC.nextTargetXp.ToString();
                // Reaching the level target stops the fill, plays the level-up particles and shows
                // the collect button, as reaching targetXp below does.
                if (xpBoost >= GameC.nextTargetXp)
                {
                    xpBar.fillAmount = 1.0f;
                    isBoost = false;
                    LvLParticles.Play();
                    CollectButtton.SetActive(true);
                    XPReward.text = "LvL " + GameC.currentLvl.ToString();
                }
                // Clamps to the mission's XP so the counter never shows more than was earned. For
                // example, targetXp 40 stops the count at 40. Both checks can pass in the same
                // frame.
                if (xpBoost >= targetXp)
                {
                    xpBoost = targetXp;
                    isBoost = false;
                    CollectButtton.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Grants cash, gold and the score, each multiplied by rewardMultiplier.
    /// </summary>
    public void collectReward()
    {
        GameC.UpdateCash(PlayerPrefs.GetInt("CashReward")*rewardMultiplier);
        GameC.UpdateGold(PlayerPrefs.GetInt("GoldReward")*rewardMultiplier);
        GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore")*rewardMultiplier);
        // The static isOver flag on GamePlayController is cleared before reset destroys this
        // screen.
        GamePlayController.isOver = false;
        reset();
    }
   /// <summary>
   /// Rewarded-video callback. It unsubscribes itself first so a later video doesn't call it again,
   /// and it shows the message box for every result. Only Completed raises rewardMultiplier and
   /// rewrites the cash, gold, bonus and score texts. With CashReward 150 the cash text becomes
   /// 300.
   /// </summary>
   public void doubleReward(Zalrotro.RewardVideoResults _result, Zalrotro.RewardType _reward, int _value)
    {
        Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack -= doubleReward;
        messageBox.SetActive(true);
            if (_result == Zalrotro.RewardVideoResults.Failed)
            {
                messageBox.GetComponent<MessageBoxZalrotro>().UpdateMessage("failed! reward can't be doubled.");
            }
            else if (_result == Zalrotro.RewardVideoResults.Completed)
            {
              messageBox.GetComponent<MessageBoxZalrotro>().UpdateMessage("congrats! reward has been doubled.");
                rewardMultiplier++;
                LevelRewardCash.text = (PlayerPrefs.GetInt("CashReward") * rewardMultiplier).ToString();
                LevelRewardGold.text = (PlayerPrefs.GetInt("GoldReward") * rewardMultiplier).ToString();
                BonusRewardCash.text = (PlayerPrefs.GetInt("LevelBonus") * rewardMultiplier).ToString();
                ScoreTxt.text = (PlayerPrefs.GetInt("PlayerGameScore") * rewardMultiplier).ToString();
            }
            else if (_result == Zalrotro.RewardVideoResults.Skipped)
            {
              messageBox.GetComponent<MessageBoxZalrotro>().UpdateMessage("Interupted! reward can't be doubled");
            }
        
    }
    /// <summary>
    /// Subscribes doubleReward before showing the video so the result callback is caught. The first
    /// ad source reporting a ready video is used; if neither is ready, nothing happens.
    /// </summary>
    public void doublerewardBtn()
    {
       if(Zalrotro.IntegrationManager.Instance.hasUnityAds_RewardedVideo())
       {
           Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += doubleReward;
           Zalrotro.IntegrationManager.Instance.ShowUnityAds_RewardedVideo(Zalrotro.RewardType.Cash, 100);

       }
       else if(Zalrotro.IntegrationManager.Instance.hasChartBoostAds_RewardedVideo())
       {
           Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += doubleReward;
           Zalrotro.IntegrationManager.Instance.ShowChartBoost_RewardedVideo(Zalrotro.RewardType.Cash, 100);

       }
        
    }
    /// <summary>
    /// Credits the stored level bonus as cash and adds the stored score, both without
    /// rewardMultiplier, then clears isOver and calls reset.
    /// </summary>
    public void Continue()
    {
        GameC.UpdateCash(PlayerPrefs.GetInt("LevelBonus"));
        GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
        GamePlayController.isOver = false;
        reset();
    }
    /// <summary>
    /// Shared end of both exits. The broadcast runs while the result keys still exist. After
    /// deletion "GameStatus" is gone, so a new instance's Start would run no sequence until new
    /// results are stored.
    /// </summary>
    void reset()
    {
        updateAchAndTasks();
        PlayerPrefs.DeleteKey("CashReward");
        PlayerPrefs.DeleteKey("GoldReward");
        PlayerPrefs.DeleteKey("LevelBonus");
        PlayerPrefs.DeleteKey("GameStatus");
        PlayerPrefs.DeleteKey("XpReward");
        PlayerPrefs.DeleteKey("PlayerGameScore");
        // Asks for a review only while "Review" is "NotDone" and this is at least the third
        // results screen since the count was last cleared. Setting ReviewCount back to 0 means the
        // next request comes three screens later.
        if(PlayerPrefs.GetString("Review")=="NotDone" && PlayerPrefs.GetInt("ReviewCount")>2)
        {
            GameObject popUp = Instantiate(GameC.popup);
            popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Review", "Please take a minute of your time to Review our game on the Google Playstore!", "REVIEW", "review");
            // Parented to GameC's object rather than this one, so the dialog survives the Destroy
            // below.
            popUp.gameObject.transform.SetParent(GameC.gameObject.transform, false);
            PlayerPrefs.SetInt("ReviewCount", 0);

        }
        Destroy(gameObject);
    }
    void updateAchAndTasks()
    {
        // DontRequireReceiver lets the broadcast reach GameC's object and all its children without
        // an error when none of them has an UpdateRecords method.
        GameC.gameObject.BroadcastMessage("UpdateRecords", SendMessageOptions.DontRequireReceiver);
    }
}
