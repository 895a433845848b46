/*
 * Runs one gameplay round. Awake reads the round's level, target count and time limit from
 * PlayerPrefs, and the countdown in Update starts only after the gun selection event calls
 * GameStart. The round ends through OnGameOver, when time runs out or PlayerDead is called, or
 * through OnGameUp via LevelCompleted. Both coroutines show the status popup with stars and a
 * typed message, save progress to PlayerPrefs and load the main menu scene. Pausing goes through
 * Hud, and the pause menu buttons reach showLoadingBar through pauseButtonsAction, with the action
 * field carrying the chosen button between those calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Zalrotro;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour
{
	public int level;
	public int size;
	/// <summary>
	/// This field is static, so its value survives scene reloads; Awake clears it for each round.
	/// Both end-of-game coroutines set it, and Update stops counting once it is true.
	/// </summary>
	public static bool isOver = false;
	public AudioClip click;
	public GameObject pauseMenu;
	public NavMeshAgent agent;
	public int chiefs;
	public int rangers;
	public int commandors;
	public int soldiers;
	
	public float time;
	public AudioSource Musics;
	public GameObject PopObj;
	public GameObject ObjectivePanel;
	bool isGameStarted;
	public Text GameTimerTxt;
	public int total_target;
	
	
	bool isLoading;
	public GameObject LoadingObj;
	public GameObject ControllerObj;
	
	public Text hitText, targetText, scoreTxt;
	public Image blacky;
	string action;
	
	int targetKilled;
	bool isTimeUp;
	public Text progressTxt;
	int targetKilledShotgun;
	public Text GrenateText;
	public GameObject GrenateButton;
	/// <summary>
	/// Example: a value of 3 shows "3 Enemies left".
	/// </summary>
	public void UpdatePressText (int value)
	{
		progressTxt.text = value + " Enemies left";
	}
	
	/// <summary>
	/// Clearing isGameStarted stops the Update countdown, so the timer cannot start a second
	/// OnGameOver alongside this one.
	/// </summary>
	public void PlayerDead()
	{
		isGameStarted = false;
		StartCoroutine(OnGameOver());
	}
	
	#region Assigning Mission Status Popup variables
	public GameObject MissionStatusPopUp;
	public string[] MissionCompleteMsg;
	public string[] MissionFailedMsg;
	public GameObject[] StarsActive;
	public Text LevelStatusText, LevelStatusMsg;
	AudioSource LevelAudio,LevelStatusTypeWrite;
	public AudioClip[] LevelStatusAudios;
	public AudioClip LevelSound,typeWriteAudio;
	#endregion
	/// <summary>
	/// Adds two extra audio sources so popup effects and the typewriter clip play on their own
	/// channels. The typewriter's isPlaying check depends on that separate source.
	/// </summary>
	void Awake()
	{
		//Adding audio sources
		LevelAudio = gameObject.AddComponent<AudioSource>();
		LevelStatusTypeWrite = gameObject.AddComponent<AudioSource>();

		// Music plays only when the stored string is exactly "True"; any other value stops it.
		if(PlayerPrefs.GetString("Musics").Equals("True"))
		{
			Musics.Play ();
		}
		else
		{
			Musics.Stop ();
		}

		// Awake runs before OnEnable on the same object, so this lookup gives OnEnable a reference
		// to subscribe to even when the inspector field is empty.
		if(ref_GunSelectionScript == null)
			ref_GunSelectionScript = FindObjectOfType<GunSelectionScript>();

		blacky.CrossFadeAlpha (0f, 0.01f, true);
		isPause = false;
		isOver = false;
		hitText.CrossFadeAlpha(0,1,true);
		// level is zero-based and indexes MissionCompleteMsg and MissionFailedMsg. The stored
		// value is one-based, read under season + series + "_Level", so a stored 3 gives index 2.
		level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") - 1;
		
		if(IntegrationManager.Instance != null)
		{
			IntegrationManager.Instance.UpdateAnalytics("GamePlay_Screen");
			IntegrationManager.Instance.UpdateAnalytics("LevelStatus_GamePlay_Level_0" + (level + 1));
			// Hides the banner first after 5 seconds, then every 3 seconds while this component
			// lives.
			InvokeRepeating("HideBanner",5f,3f);
        }
        total_target = PlayerPrefs.GetInt("GP" + PlayerPrefs.GetString("GPTarget"));
		
		 // Resets the stored bonus so the previous round's bonus does not carry into this one.
		 PlayerPrefs.SetInt("LevelBonus", 0);
		// Hud sets the time scale to 0 on pause, so a scene reloaded from the pause menu needs it
		// restored here.
		Time.timeScale = 1;	
		time = PlayerPrefs.GetFloat("GPTime");
		// A stored time of zero or less falls back to level index 0 and a 90-second round.
		if(time <= 0)
		{
			level = 0;
			time = 90;
		}
		UpdateGrenateText();
		
		if(ref_FPSPlayer == null)
			ref_FPSPlayer = FindObjectOfType<FPSPlayer>();
	}
	public GunSelectionScript ref_GunSelectionScript;
	public FPSPlayer ref_FPSPlayer;
	
	/// <summary>
	/// Subscribes so that clicking a gun selection starts the countdown. OnDisable removes the
	/// handler when the object is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		ref_GunSelectionScript.GunSelectionClicked += GameStart;
	}
	
	void OnDisable()
	{
		ref_GunSelectionScript.GunSelectionClicked -= GameStart;
	}
	
	public void HideBanner()
	{
		IntegrationManager.Instance.HideBanner();
	}
	
	void GameStart()
	{
		isGameStarted = true;
	}
	
	public void UpdateGrenateText()
	{
		GrenateText.text = GunStoreController.Instance.GetGrenadeCount().ToString();
	}
	
	int myScore,myBonus;
	
	public GameObject CanvasObj;
	public bool isPause;
	
	/// <summary>
	/// Counts down only while the round is started, not paused and not over. The format prints
	/// hours, total minutes and seconds. Example: time 125.4 gives minutes 2, hours 0, seconds 5,
	/// shown as "00:2:05". Minutes are not reduced modulo 60, so 3700 shows "01:61:40".
	/// </summary>
	void Update()
	{
		if(isPause)
			return;
		if(isGameStarted && !isOver)
		{
			time -= Time.deltaTime;
			
			int minutes = Mathf.FloorToInt (time / 60.0f);
			int hours = Mathf.FloorToInt (minutes / 60.0f);
			int seconds = Mathf.FloorToInt (time - minutes * 60);
			
			GameTimerTxt.text = string.Format ("{00:00}:{01:0}:{02:00}", hours, minutes, seconds);	
			
			// Ending below 1 rather than at 0 stops the round when the display first reads
			// "00:0:00". Clearing isGameStarted makes sure only one game-over coroutine starts.
			if(time<1)
			{
				time = 0;
				isGameStarted = false;
				StartCoroutine (OnGameOver());
			}
			
			
		}
	}
	
	/// <summary>
	/// Adds straight to the stored LevelBonus without touching myBonus. addScoreBonus later
	/// overwrites that key with myBonus, so whichever runs last sets the stored value.
	/// </summary>
	public void addBonus(int value)
	{
		PlayerPrefs.SetInt("LevelBonus", PlayerPrefs.GetInt("LevelBonus")+value);
	}
	/// <summary>
	/// Fades the hit label in over 0.2 seconds, and fadeOutHitText hides it again two seconds
	/// later.
	/// </summary>
	public void getHitPoint(string name)
	{
		hitText.text = name + " Shot";
		hitText.CrossFadeAlpha(1, 0.2f, true);
		StartCoroutine (fadeOutHitText());
	}
	
	IEnumerator fadeOutHitText()
	{
		yield return new WaitForSeconds(2f);
		hitText.CrossFadeAlpha(0, 0.2f, true);
	}
	
	/// <summary>
	/// Writes the shown score directly without changing myScore, so the next addScoreBonus replaces
	/// this text with the running total.
	/// </summary>
	public void getHitScore(int score)
	{
		scoreTxt.text = score.ToString();
	}
	
	/// <summary>
	/// Keeps running totals and mirrors both into PlayerPrefs. Example: calls with (10,2) then
	/// (5,1) store a score of 15 and a bonus of 3.
	/// </summary>
	public void addScoreBonus(int score,int bonus)
	{
		 myScore = myScore+score;
		 myBonus = myBonus+bonus;
		scoreTxt.text = myScore.ToString();
		PlayerPrefs.SetInt("PlayerGameScore",myScore);
		PlayerPrefs.SetInt("LevelBonus",myBonus);
	}
	
	/// <summary>
	/// StartCoroutine runs this body up to the first yield right away, so isOver is already true
	/// before Update runs again.
	/// </summary>
	public IEnumerator OnGameOver()
	{
		if(IntegrationManager.Instance != null)
			IntegrationManager.Instance.UpdateAnalytics("LevelStatus_GameOver_Level_0" + (level + 1));
		
		PlayerPrefs.SetString("GameStatus","GameOver");
		isOver = true;
        {
            if (PlayerPrefs.GetString("GPSeries") == "Daily")
            {
                GameConstants.setDailyMission("NotDone");
            }

            Musics.Stop();
            Musics.volume = 1f;
            // Index 1 holds the failure clip and index 0 holds the completion clip used in
            // OnGameUp.
            Musics.PlayOneShot(LevelStatusAudios[1]);
            LevelStatusText.gameObject.SetActive(false);
            LevelStatusMsg.gameObject.SetActive(false);
            yield return new WaitForSeconds(1f);
            LevelAudio.PlayOneShot(LevelSound);
            MissionStatusPopUp.SetActive(true);
            LeanTween.move(MissionStatusPopUp.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack);
            yield return new WaitForSeconds(1f);
            LevelAudio.PlayOneShot(LevelSound);
            // The label starts at double scale and eases back to normal size to give a pop-in
            // effect.
            LevelStatusText.transform.localScale = Vector3.one * 2f;
            LevelStatusText.gameObject.SetActive(true);
            LevelStatusText.text = "Game Over";
            LeanTween.scale(LevelStatusText.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
            // The integer Random.Range excludes its upper bound, so with four stars between 0 and
            // 2 of them are lit.
            int randomStars = UnityEngine.Random.Range(0, StarsActive.Length - 1);
            int i = 0;
            while (randomStars > 0)
            {
                StarsActive[i].SetActive(true);
                LeanTween.move(StarsActive[i].GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack);
                LevelAudio.PlayOneShot(LevelSound);
                yield return new WaitForSeconds(0.5f);
                randomStars = randomStars - 1;
                i = i + 1;
            }

            LevelStatusMsg.gameObject.SetActive(true);

            // Types the message one character every 0.02 seconds. The typewriter clip restarts
            // only when the previous play has finished, not once for each character.
            string msgMissionFailed = MissionFailedMsg[level];
            foreach (char item in msgMissionFailed.ToCharArray())
            {
                LevelStatusMsg.text = LevelStatusMsg.text + item;
                if (!LevelStatusTypeWrite.isPlaying)
                {
                    LevelStatusTypeWrite.PlayOneShot(typeWriteAudio);
                }
                yield return new WaitForSeconds(0.02f);
            }

            yield return new WaitForSeconds(2f);
            showLoadingBar("gameover");
        }
	}
	
	/// <summary>
	/// A missing key or "NotSet" records the first completion. If the key already holds "true",
	/// Level2_Completed is set instead.
	/// </summary>
	public void LevelCompleted()
	{
		if(!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
		{
			PlayerPrefs.SetString("Level_Completed","true");
		}else if(PlayerPrefs.GetString("Level_Completed").Equals("true"))
		{
			PlayerPrefs.SetString("Level2_Completed","true");
		}
		StartCoroutine (OnGameUp());
	}
	
	IEnumerator OnGameUp()
	{
		isOver = true;
		if(IntegrationManager.Instance)
			IntegrationManager.Instance.UpdateAnalytics("LevelStatus_Complete_Level_0" + (level + 1));
		
		PlayerPrefs.SetString("GameStatus","GameUp");
		
		isGameStarted = false;
		LevelStatusText.gameObject.SetActive(false);
		LevelStatusMsg.gameObject.SetActive(false);
		Musics.Stop();
		Musics.volume = 1;
		Musics.PlayOneShot(LevelStatusAudios[0]);
		yield return new WaitForSeconds(1f);
		LevelAudio.PlayOneShot(LevelSound);
		MissionStatusPopUp.SetActive(true);
		
		LeanTween.move(MissionStatusPopUp.GetComponent<RectTransform>(),Vector3.zero,0.5f).setEase(LeanTweenType.easeInOutBack);
		yield return new WaitForSeconds(1f);
		
		LevelAudio.PlayOneShot(LevelSound);
		LevelStatusText.transform.localScale = Vector3.one*2;
		LevelStatusText.gameObject.SetActive(true);
			LevelStatusText.text = "Mission Complete";
			LeanTween.scale(LevelStatusText.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBack);
			
			LevelStatusMsg.gameObject.SetActive(true);
			// Stars come from the player's remaining hit points: above 100 gives 3, above 50 gives
			// 2, otherwise 1. For example, 75 gives 2, so StarsActive needs at least three
			// entries.
			float health = ref_FPSPlayer.hitPoints;
			int stars = 0;
			if (health > 100)
			{
				stars = 3;
			}
			else if( health > 50)
			{
				stars = 2;
			}
			else
			{
				stars = 1;
			}
			int i = 0;
			while( stars > 0)
			{
				StarsActive[i].SetActive(true);
				LeanTween.move(StarsActive[i].GetComponent<RectTransform>(),Vector3.zero,0.5f).setEase(LeanTweenType.easeInOutBack);
				LevelAudio.PlayOneShot(LevelSound);
				yield return new WaitForSeconds(0.5f);
				stars--;
				i++;
			}
			string msg = MissionCompleteMsg[level];
			
			foreach(char _char in msg.ToCharArray())
			{
				LevelStatusMsg.text = LevelStatusMsg.text+_char;
				if(!LevelStatusTypeWrite.isPlaying)
				{
					LevelStatusTypeWrite.PlayOneShot(typeWriteAudio);
				}
				yield return new WaitForSeconds(0.02f);
			}
			
			yield return new WaitForSeconds(2f);
			
			// Unlocks the next level only when the stored level L is the newest one, meaning
			// LevelComp C is exactly L+1. Example: L=3 and C=4 sets C to 5, while replaying an
			// older level leaves C unchanged. Daily levels at 5 or above and Support levels at 15
			// or above reset C to 2. Primary levels only increment below 15.
			if(PlayerPrefs.GetString("GPSeries") == "Daily")
            {
                GameConstants.setDailyMission("Done");
                // Saves the completion moment as a binary DateTime string and a 24-hour remaining
                // time in seconds.
                PlayerPrefs.SetString("DailyMissionTime", DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetFloat("DailyMissionRemainingTime", 24 * 60 * 60);

                if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 5)
                {
                    if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
                    {
                        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 2);
                }
            }
            else if (PlayerPrefs.GetString("GPSeries") == "Support")
            {
                GameConstants.setGameContracts();
                if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 15)
                {
                    if (PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
                    {
                        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", 2);
                }

            }
            else if (PlayerPrefs.GetString("GPSeries") == "Primary" &&
                     PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") < 15 &&
                     PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") -
                     PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_Level") == 1)
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp",
                                   PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp") + 1);
            }


            yield return new WaitForSeconds(2f);
            showLoadingBar("gameup");
	}
	
	/// <summary>
	/// Both branches add the time since scene load to the stored Timer. The paused branch reads the
	/// action chosen by pauseButtonsAction and shows the loading prefab under the canvas, with
	/// worldPositionStays false so it keeps its UI layout. The end-of-round branch loads the menu
	/// scene directly.
	/// </summary>
	public void showLoadingBar(string gameStatus)
	{
		
		
		if(gameStatus.Equals("paused"))
		{
			GameObject obj = Instantiate(LoadingObj);
			obj.name = "Loading...";
		
			
			if(action.Equals("replay"))
			{
				PlayerPrefs.SetFloat ("Timer", (PlayerPrefs.GetFloat ("Timer") + Time.timeSinceLevelLoad));
				
				// Reloads the scene that is currently open, which replays the round.
				obj.GetComponent<Loading>().LoadScene(Application.loadedLevelName);
			}else if(action.Equals("main"))
			{
				PlayerPrefs.SetFloat ("Timer", (PlayerPrefs.GetFloat ("Timer") + Time.timeSinceLevelLoad));
				
				obj.GetComponent<Loading>().LoadScene("MainMenuNew");
				PlayerPrefs.SetString("GameStatus","NONE");
			}
            obj.gameObject.transform.SetParent(CanvasObj.transform, false);
		}else if(gameStatus.Equals("gameover") || gameStatus.Equals("gameup"))
		{
			action = gameStatus;
			PlayerPrefs.SetFloat ("Timer", (PlayerPrefs.GetFloat ("Timer") + Time.timeSinceLevelLoad));

			SceneManager.LoadScene("MainMenuNew");
		}
	}
	
	/// <summary>
	/// Only "replay" and "main" store an action and continue; any other type only plays the click
	/// sound.
	/// </summary>
	public void pauseButtonsAction(string type)
	{
		if(PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			GetComponent<AudioSource>().PlayOneShot(click);
		}
		if(type.Equals("replay"))
		{
			action = type;
			showLoadingBar("paused");
		}else if(type.Equals("main"))
		{
			action = type;
			showLoadingBar("paused");
		}
	}
	
	public void setPauseStatus(bool status)
	{
		isPause = status;
	}
	
	public bool getPauseStatus()
	{
		return isPause;
	}
	
	/// <summary>
	/// Pausing sets both isPause and a time scale of 0. Update returns early while paused, and
	/// scaled-time waits and tweens stop until the time scale changes again.
	/// </summary>
	public void Hud(string name)
	{
		if(name.Equals("pause"))
		{
			if(PlayerPrefs.GetString("Sounds").Equals("True"))
			{
				GetComponent<AudioSource>().PlayOneShot(click);
			}
			isPause = true;
			GameObject obj = Instantiate(pauseMenu);
			Time.timeScale = 0;	
			obj.transform.SetParent(CanvasObj.transform, false);
			obj.name = "PauseMenu";
			if(IntegrationManager.Instance)
			{
				IntegrationManager.Instance.OnGamePause();
			}
		}
	}
}
