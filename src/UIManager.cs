/*
 * Drives the mission selection screen. It seeds default progress in PlayerPrefs, tracks which
 * season, series and level is shown, and renders that level's objective, time, rewards, gun and
 * lock state from GameDataReader data. The current season and series live in the GPSeason and
 * GPSeries keys. Per-series progress lives in keys built as season + series + "_LevelComp" and
 * "_Level"; every navigation method rebuilds those keys, updates level, then calls DrawUI.
 * PlayGame copies the values DrawUI cached into GP* and reward keys before loading the gameplay
 * scene. A daily-mission countdown is stored as a binary DateTime plus remaining seconds,
 * recomputed on start and resume, and ticked in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Serializable, so AllEffects can be filled in the Inspector; each entry pairs a name with two
    /// scene objects.
    /// </summary>
    [System.Serializable]
    public class MissionsEffects{

        public string name;
        public GameObject Selector;
        public GameObject Rounder;

    }
    public GameObject CanvasObject;
    public GameDataReader GameData;
    [Space(10)]
    [Header("\t LEVEL SELECTION")]
    public Text SEASON;
    public Text SERIES;
    public Text LEVEL;
    public Text OBJECTIVE;
	public Text LEVEL_TIME;
    public Text GOLD;
	public Text CASH;
	public Text XP;
	public Text GUN;
    public Text LEVEL_STATUS;
    public Text DAILY_TIME;
    public Text CONTRACTS;
    public Image STATUS_BAR;

    /// <summary>
    /// Number of the level being shown, starting at 1. Every navigation method writes it back to
    /// the season + series + "_Level" key.
    /// </summary>
    int level = 1;
    [Space(20)]
    public Image GUN_IMG;
    [Space(20)]
    public Sprite[] GunSprites;
    public Sprite Locked;
    public Sprite Unlocked;
    public int Chiefs;
    public int Commandors;
    public int Rangers;
    public int Soldiers;
    public float GameTime;
    public string CurrentSeries;
    public string GunTypeNeed;
    public string maintarget;
    public string recommendedGun;
    public string CurrentSeason;
    string message = string.Empty;

    [Space(20)]
    public GameObject EquipButton;
    public AudioClip click;
    public GameController GC;
    public GunStore GS;
    public GameObject LoadingObj;
    public GameObject PrimaryUIObj;
    public GameObject DailyUIObj;
    public GameObject SupportUIObj;
    UIEffects Effects;
    public MissionsEffects[] AllEffects;
    private static Dictionary<string, int> gf;
    int cash;
    int gold;
    int xp;
    int total_levels;

    public DateTime CurrentTime;
    public DateTime PreviousTime; 
    DateTime OldDate;
    DateTime currentDate;
    TimeSpan Difference;
    public float dailyMissionRemainingTime;
    public bool canPlayDailyMission;
    public float timer;

    /// <summary>
    /// The canvas is handed over only when the IntegrationManager singleton exists; elsewhere its
    /// absence is checked the same way before banner and loading calls.
    /// </summary>
    void Awake()
    {

        if (IntegrationManager.Instance != null)
            IntegrationManager.Instance.SetCanvas(CanvasObject);
    }
   
    void Start () {
        GC = FindObjectOfType<GameController>();
        GS = FindObjectOfType<GunStore>();
        Effects = FindObjectOfType<UIEffects>();
        // A LevelComp of 2 is the first-run value. Because level is computed as LevelComp - 1, a
        // fresh install shows level 1 of each series, and that level is the only one unlocked.
        if (!PlayerPrefs.HasKey("GlasgowPrimary_LevelComp")){
            PlayerPrefs.SetInt("GlasgowPrimary_LevelComp",2);
        }
        if(!PlayerPrefs.HasKey("GlasgowDaily_LevelComp"))
               {
                    PlayerPrefs.SetInt("GlasgowDaily_LevelComp",2);
               }
        if(!PlayerPrefs.HasKey("GlasgowSupport_LevelComp"))
               {
                    PlayerPrefs.SetInt("GlasgowSupport_LevelComp",2);
               }

        foreach (string season in new[] { "Spring", "Snow", "Autumn" })
            if (!PlayerPrefs.HasKey(season + "Sniper_LevelComp")) PlayerPrefs.SetInt(season + "Sniper_LevelComp", 2);

        if (!PlayerPrefs.HasKey("GlasgowPrimary_Level"))
        {
             PlayerPrefs.SetInt("GlasgowPrimary_Level",1);
        }
        if (!PlayerPrefs.HasKey("GlasgowDaily_Level"))
        {
            PlayerPrefs.SetInt("GlasgowDaily_Level",1);
        }
        if (!PlayerPrefs.HasKey("GlasgowSupport_Level"))
        {
            PlayerPrefs.SetInt("GlasgowSupport_Level",1);
        }

        if (!PlayerPrefs.HasKey("GPSeries"))
        {
            PlayerPrefs.SetString("GPSeries","Primary");
        }
        if (!PlayerPrefs.HasKey("GPSeason"))
        {
            PlayerPrefs.SetString("GPSeason","Glasgow");
        }

        // PlayerPrefs has no long type, so the ToBinary value is stored as a decimal string and
        // parsed back in dailyMissionSetting. 86400 is one day in seconds.
        if(!PlayerPrefs.HasKey("DailyMissionTime"))
        {
            PlayerPrefs.SetString("DailyMissionTime", System.DateTime.Now.ToBinary().ToString());
        }

        if(!PlayerPrefs.HasKey("DailyMissionRemainingTime"))
        {
            PlayerPrefs.SetFloat("DailyMissionRemainingTime", 86400);
        }
        dailyMissionSetting();
        // Start always opens the highest unlocked level of the saved season and series: a
        // GlasgowPrimary_LevelComp of 5 gives level 4, which is also written to the _Level key.
        // GameData is looked up next; it must be set before DrawUI reads it.
        level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") +  PlayerPrefs.GetString("GPSeries") + "_LevelComp")-1;
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level", level);
        GameData = FindObjectOfType<GameDataReader>();
        DrawUI(PlayerPrefs.GetString("GPSeason"), PlayerPrefs.GetString("GPSeries"), level);
	}

    /// <summary>
    /// Wraps back to 1 when level reaches LevelComp, so only levels 1 to LevelComp - 1 are cycled.
    /// With a LevelComp of 4, level 3 steps to 1.
    /// </summary>
    public void nextLevel(){

         level ++;
        if (level == PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp"))
        {
            level = 1;
        }
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries")  + "_Level" , level);
        DrawUI(PlayerPrefs.GetString("GPSeason"), PlayerPrefs.GetString("GPSeries"), level);

    }
    public void RemeveAds()
    {
        // The callback is subscribed before the purchase starts and removes itself when a result
        // arrives.
        IntegrationManager.Instance.OnItemPurchased += onPurchaseCallback;
        IntegrationManager.Instance.Purchase_NonConsumable("remove_ads");
    }
    public void UnlockAll()
    {
        IntegrationManager.Instance.OnItemPurchased += onPurchaseCallback;
        IntegrationManager.Instance.Purchase_NonConsumable("unlock_all");
    }
    /// <summary>
    /// Unsubscribes first, so each subscription handles exactly one result. On success only the two
    /// known product IDs set a flag; any other ID, or a failed result, changes nothing.
    /// </summary>
    public void onPurchaseCallback(bool _result, string _productID)
    {

        IntegrationManager.Instance.OnItemPurchased -= onPurchaseCallback;
        if (_result)
        {

            switch (_productID)
            {

                case "remove_ads":

                    PlayerPrefs.SetString("RemoveAds", "true");

                    break;

                case "unlock_all":

                    PlayerPrefs.SetString("UnlockAll", "Secessfull");
                    break;


            }

        }
    }
    /// <summary>
    /// Going below 1 wraps to the last unlocked level, LevelComp - 1, mirroring the wrap in
    /// nextLevel.
    /// </summary>
    public void prevLevel(){

        level--;
        if (level<1)
        {
            level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp")-1;
        }
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level", level);
        DrawUI(PlayerPrefs.GetString("GPSeason"), PlayerPrefs.GetString("GPSeries"), level);
    }

    /// <summary>
    /// Switching series always jumps to that series' highest unlocked level and overwrites its
    /// _Level key. GPSeason is left unchanged.
    /// </summary>
    public void Draw(string series){


        PlayerPrefs.SetString("GPSeries", series);
        level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") +  "_LevelComp")-1;
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level", level);

        print("Season : " + PlayerPrefs.GetString("GPSeason"));
        print("Series : " + series);
        print("Level : " + level);
        DrawUI(PlayerPrefs.GetString("GPSeason"), series, level);
       
    }
    public void PlayGame(){
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
        // The lock state is read back from the LEVEL_STATUS text that DrawUI wrote, so this text
        // is the only lock check before play.
        if (LEVEL_STATUS.text.Equals("Locked")){        


            GC = FindObjectOfType<GameController>();
            GameObject alerto = Instantiate(GC.popup);
            alerto.GetComponent<DialogBox>().setDialog("Locked","Can't go way!","OK","ok");
            alerto.gameObject.transform.SetParent(GC.gameObject.transform,false);

        }else{
     
			// Every value stored here comes from the last DrawUI call, so DrawUI must have drawn
			// the chosen level before PlayGame is pressed.
			PlayerPrefs.SetInt("GPChiefs",Chiefs);
			PlayerPrefs.SetInt("GPCommandors",Commandors);
			PlayerPrefs.SetInt("GPRangers",Rangers);
			PlayerPrefs.SetInt("GPSoldiers",Soldiers);
			PlayerPrefs.SetString("GPTarget",maintarget);            
			PlayerPrefs.SetFloat("GPTime",GameTime);
			PlayerPrefs.SetInt("CashReward",cash);
			PlayerPrefs.SetInt("GoldReward",gold);
			PlayerPrefs.SetInt("XpReward",xp);    

            if (IntegrationManager.Instance != null)
            {
                IntegrationManager.Instance.HideBanner();
            }
            GameObject loading = Instantiate(LoadingObj);
            loading.GetComponent<Loading>().LoadScene("ModernArmySniper");
            loading.gameObject.transform.SetParent(GC.gameObject.transform,false); 



            // Adds the time spent in this scene to the running Timer total.
            PlayerPrefs.SetFloat("Timer",  PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);

            if (IntegrationManager.Instance != null)
            {
                IntegrationManager.Instance.OnLoadingScreen();
            }
        }

    }
    public void EquipAction(){
        GC.OpenMenu("GunStore");
        // Passes the gun type and recommended gun that DrawUI cached for the current level.
        GS.getDataForGun(GunTypeNeed, recommendedGun);
    }
    /// <summary>
    /// With status Done, the remaining time is the stored remaining seconds minus the wall-clock
    /// seconds since DailyMissionTime. For example, 86400 stored and 3600 seconds elapsed gives
    /// 82800, and the countdown runs. With NotDone, the countdown stops, the stored remaining time
    /// resets to a full day, and the display shows zero. Any other status changes nothing here.
    /// </summary>
    void dailyMissionSetting()
    {
         if(GameConstants.getDailyMission()=="Done")
          {  
                currentDate = System.DateTime.Now;
                // Convert.ToInt64 throws if the stored string is not a number. Start seeds this
                // key before the first call.
                long temp = Convert.ToInt64(PlayerPrefs.GetString("DailyMissionTime"));
                DateTime oldDate = DateTime.FromBinary(temp);
                Difference = currentDate.Subtract(oldDate);
                dailyMissionRemainingTime=PlayerPrefs.GetFloat("DailyMissionRemainingTime") - Convert.ToSingle(Difference.TotalSeconds);
                canPlayDailyMission=true;

          }
          else if(GameConstants.getDailyMission()=="NotDone")
          {
                canPlayDailyMission=false;
                dailyMissionRemainingTime=0;
                PlayerPrefs.SetFloat("DailyMissionRemainingTime", 86400);
                TimeSpan t= TimeSpan.FromSeconds(dailyMissionRemainingTime);
                DAILY_TIME.text = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);         
          }
        print(GameConstants.getDailyMission() + " Hello");
    }
    /// <summary>
    /// Saves a fresh timestamp together with the current remaining seconds, so the next
    /// dailyMissionSetting subtracts only the time the app was closed.
    /// </summary>
    void OnApplicationQuit()
     {
        if(GameConstants.getDailyMission()=="Done")
        {
            PlayerPrefs.SetString("DailyMissionTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetFloat("DailyMissionRemainingTime",dailyMissionRemainingTime);
        }
        
     }
     /// <summary>
     /// On pause this saves the same pair as on quit. On resume it recomputes from that pair, which
     /// accounts for time spent in the background.
     /// </summary>
     void OnApplicationPause(bool pause)
     {
         if (pause)
         {
            if(GameConstants.getDailyMission()=="Done")
            {
                PlayerPrefs.SetString("DailyMissionTime", System.DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetFloat("DailyMissionRemainingTime",dailyMissionRemainingTime);
            }
         }
         else
         {
              if(GameConstants.getDailyMission()=="Done")
              {  
                  dailyMissionSetting();
              }
         }
     }
     /// <summary>
     /// Counts down by frame time. Once the value drops below zero, the status flips to NotDone and
     /// dailyMissionSetting sets the remaining time to 0 and clears canPlayDailyMission, so the
     /// text redrawn just after ends at zero and later frames stop ticking.
     /// </summary>
     void Update()
     {
             if (canPlayDailyMission)
             {
                  dailyMissionRemainingTime -= Time.deltaTime;
             
                  if (dailyMissionRemainingTime < 0 )
                  {
                      GameConstants.setDailyMission("NotDone");
                      dailyMissionSetting();
                  }
                  TimeSpan t= TimeSpan.FromSeconds(dailyMissionRemainingTime);
                  DAILY_TIME.text = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
              }
     }
    /// <summary>
    /// Typewriter effect: after 0.2 seconds it rebuilds OBJECTIVE one character at a time, waiting
    /// 0.01 seconds between letters, which in practice means at most one letter per frame.
    /// </summary>
    IEnumerator TypeMessage (string msg)
    {
        yield return new WaitForSeconds(0.2f);


        message = string.Empty;
        OBJECTIVE.text = string.Empty;
        foreach(char letter in msg.ToCharArray()){
            message += letter;
            OBJECTIVE.text = message;

            yield return new WaitForSeconds(0.01f);
        }
    }
    /// <summary>
    /// Finds the level by matching the season name, series name and levelNo in GameData; if nothing
    /// matches, no label or cached field changes. For a match it fills the labels and caches the
    /// time, rewards, enemy counts, target and gun for PlayGame and EquipAction.
    /// </summary>
    public void DrawUI(string seasonName, string seriesName, int levelNumber){
        
        for (int i = 0; i < GameData.AllSeason.Count; i++)
        {

            if (GameData.AllSeason[i].Name.Equals(seasonName)){

                for (int j = 0; j < GameData.AllSeason[i].listOfSeries.Count; j++)
                {

                    if(GameData.AllSeason[i].listOfSeries[j].Name.Equals(seriesName)){

                        for (int k = 0; k < GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count; k++)
                        {

                            if (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].levelNo == levelNumber)
                            {
                                LEVEL.text =  GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].levelNo.ToString()  + "/" + GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count.ToString();
								// Stops every coroutine on this component, so an earlier objective
								// cannot keep typing over the new one.
								StopAllCoroutines();
                                StartCoroutine(TypeMessage(GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Objective.ToString()));
                                total_levels = GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count;
                                // Only the three named series switch panels; any other series name
                                // leaves the panels as they were. CONTRACTS is refreshed only for
                                // Support.
                                if(seriesName ==  "Primary"){
                                    PrimaryUIObj.SetActive(true);
                                    DailyUIObj.SetActive(false);
                                    SupportUIObj.SetActive(false);
                                }else if(seriesName ==  "Daily"){
                                    PrimaryUIObj.SetActive(false);
                                    DailyUIObj.SetActive(true);
                                    SupportUIObj.SetActive(false);
                                }else if(seriesName ==  "Support"){
                                    PrimaryUIObj.SetActive(false);
                                    DailyUIObj.SetActive(false);
                                    SupportUIObj.SetActive(true);
                                    CONTRACTS.text = GameConstants.getGameContracts().ToString();
                                }

                                //TIME
                                int minutes = Mathf.FloorToInt(GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].LevelTime / 60F);
                                // LevelTime is in seconds and is split into parts: 3725 seconds
                                // gives 62 minutes, 1 hour and 5 seconds.
                                int hours = Mathf.FloorToInt(minutes / 60F);
                                int seconds = Mathf.FloorToInt(GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].LevelTime - minutes * 60);
                                // The leading 00, 01 and 02 in each format item parse as indexes
                                // 0, 1 and 2. Minutes are taken mod 60, so 3725 seconds shows as
                                // 01:02:05.
                                LEVEL_TIME.text = string.Format("{00:00}:{01:00}:{02:00}",hours,minutes % 60,seconds);
                                GameTime = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].LevelTime;
                                //TIME
                                cash = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].CashReward;
                                gold = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].GoldReward;
                                // + 25% Cash and gold Buffer
                                cash = cash + Mathf.FloorToInt(cash * 0.25f);
                                gold = gold + Mathf.FloorToInt(gold * 0.25f);

                                GOLD.text = gold.ToString();
                                CASH.text = cash.ToString();

                                XP.text = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Xp.ToString();
                                xp = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Xp;
                                GUN.text = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Gun;
                                recommendedGun = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Gun;


                                // If several sprites share the gun's name, the last match wins.
                                // With no match, GUN_IMG keeps its previous sprite and
                                // recommendedGun stays the raw Gun string.
                                foreach (var item in GunSprites)
                                {
                                    if(item.name == GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Gun){
                                        GUN_IMG.sprite = item;
                                        recommendedGun= item.name;
                                    }
                                }
								Commandors = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Commandors;
								Soldiers = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Soldiers;
								Chiefs = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Chiefs;
								Rangers = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].Rangers;
								maintarget = GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].MainTarget;
                                GunTypeNeed =  GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].GunType;
                                SEASON.text = seasonName;
                                SERIES.text = seriesName;
                                CurrentSeason = seasonName;
                                CurrentSeries = seriesName;


                                // A level is playable only when its number is below LevelComp, so
                                // a LevelComp of 2 unlocks only level 1. The bar shows levelNo
                                // divided by the level count, so level 3 of 10 gives 0.3. A locked
                                // level leaves the bar unchanged.
                                if (levelNumber < PlayerPrefs.GetInt(seasonName + seriesName + "_LevelComp"))
                                {
                                    LEVEL_STATUS.text = " ";
                                    STATUS_BAR.fillAmount = (GameData.AllSeason[i].listOfSeries[j].listOfLevels[k].levelNo) * 1f / (GameData.AllSeason[i].listOfSeries[j].listOfLevels.Count);
                                }else{
                                    LEVEL_STATUS.text = "Locked";
                                    LEVEL_STATUS.color =Color.red;
                                }
                            }

                        }
                    }

                }

            }
        }

    }

}
