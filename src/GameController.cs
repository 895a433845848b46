/*
 * Keeps the player's cash, gold, XP, level and score in PlayerPrefs and mirrors them into header
 * texts and bars. Every change goes through setHeaderUI, which applies a delta to the stored value
 * and then redraws it. Start first fills in any missing prefs and reads the current level's XP
 * need from an XML resource. It then redraws the header with zero deltas and picks a starting menu
 * from stored progress flags. Menus are swapped by pointing two CanvasGroup fields at the panels
 * to fade, and Update moves their alpha toward the targets each frame. Cash and gold grants are
 * counted up on screen in Update and written to PlayerPrefs only when the count ends, while XP
 * overflow raises the level and reloads the XML for the new need.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Zalrotro;

// --------------------------------------
//  This class handles all the gameController.
//  It should be attached to a central manager gameObject.
//  This gameObject will then need to be in a scene from the start so it can be refered to
//  from anywhere in the game scripts.
// --------------------------------------
public class GameController : MonoBehaviour {

    // ---------------------------
    // Variables
    // ---------------------------

    public Text callback;
    /// <summary>
    /// Dialog prefab that Start and the Escape/Back handlers instantiate under this object for the
    /// review and exit prompts.
    /// </summary>
    public GameObject popup;
    public GameObject FreeCash;
    public GameObject firstTimePopUp;

    [Header("	UI Level & XP ")]
    // UI level & xp (border)
    [Space(10f)]
    public Text lvlTxt;//represents current level number text
    public int currentLvl;//represents current level
    public Text xpText;//represents xp text values
    public int currentXp;//represents currett xp
    public int nextTargetXp;//equal nextXp needed from xml

    public Image xpBar;//represents current xp
    // UI Energy ( top right )

    [Space(10f)]
    [Header("	UI Energy ")]
    public int currentEnergy;//represents current energy
    public int TotalEnergy;//represents total energy
    public Image energyBar;//represents current energy
    // UI Gold ( top middle )

    [Space(10f)]
    [Header("	UI Assets ")]

    public Text goldTxt;//represents current gold
    // UI Cash ( top left )
    public Text cashTxt;//represents current cash
    public Text scoreTxt;//represents current score
    [Space(10f)]
    [Header("	UI Menues ")]
    public GameObject GameUp;
    public GameObject GameOver;
    public GameObject[] Tasks;
    public GameObject[] Menues;
    public Text UserName;
    public GameObject[] ObjectsOnCanvas;
    public GameObject TutorialGuidePopUp;
    public GameObject UnlockAllButton;


    /// <summary>
    /// Set by readingXmlData from the entry matching the stored level; it keeps its previous value
    /// when no entry matches.
    /// </summary>
    public int xpNeeded;
    /// <summary>
    /// Read from the same XML entry as xpNeeded; Start shows UnlockAllButton when this is 3 or
    /// more.
    /// </summary>
    public int levelNo;
    public bool isShowReview;
    /// <summary>
    /// Both timers only gate the count steps in Update; with a threshold of 0.0001 seconds they let
    /// a step happen on practically every frame.
    /// </summary>
    private float timerCash;
    private float timerGold;
    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;
    public float timeToReachfrom;
    public float timeToReach;
    public bool isReached;
    public bool isOnDefault;
    public bool goToDefault;
    public Transform CameraLookMenu;
    public GameObject[] cameraViewPoint;
    public Transform CameraDefaultaPos;
    /// <summary>
    /// OpenMenu points this at the panel being shown and preAlphaObj at the one being hidden;
    /// Update fades each toward its target alpha.
    /// </summary>
    private CanvasGroup currentAlphaObj;
    private CanvasGroup preAlphaObj;
    private float nextTargetAlpha;
    private float preTargetAlpha;
    /// <summary>
    /// For a pending cash grant, cashValue is the amount not yet stored, cashCurrent is the number
    /// on screen and cashTarget is the stored balance plus cashValue. The gold fields below work
    /// the same way.
    /// </summary>
    private int cashTarget;
    private int cashCurrent;
    private int cashValue;
    private int goldTarget;
    private int goldCurrent;
    private int goldValue;
    private int xpTarget;
    private int xpCurrent;
    private int xpValue;
    private int lvlTarget;
    private int lvlCurrent;
    private int lvlValue;
    /// <summary>
    /// Gates the whole count block in Update; UpdateCash and UpdateGold set it.
    /// </summary>
    private bool isCounter;
    private bool isCashUpdated;
    private bool isGoldUpdated;
    private bool isXpUpdated;
    private bool isLevelUpdated;
    /// <summary>
    /// Not used; nothing reads or writes it.
    /// </summary>
    private static Dictionary<string, int> kg;
    public float timeToReachDefault = 2;
    public string CurrentMenuName = string.Empty;

    // ---------------------------
    // Methods
    // ---------------------------
    //check if file exists from last time and if so start game
    void checkFileExists(string file)
    {
        // getPath adds no separator, so the name passed in must start with its own path separator
        // for the file to land inside persistentDataPath.
        if (File.Exists(getPath(file) + ".xml"))
        {
            readingXmlData(File.ReadAllText(getPath(file) + ".xml"));
        }

    }
    string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }

    //read from playerlevel
    void readingXmlData(string file)
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        // With no resolver, the parser does not fetch external DTDs or entities named in the
        // document.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(file); // load the file.
        // Takes the last node of the document, normally the root element, and then its last child.
        // The level entries must sit there, so a trailing comment or whitespace node would change
        // which node is scanned.
        XmlNode mainNode = xmlDoc.LastChild.LastChild; //main



        int nodeLength = mainNode.ChildNodes.Count;
        for (int i = 0; i < nodeLength; i++)
        {
            XmlNode node = mainNode.ChildNodes.Item(i);
            // Matches entries named after the stored level, so level 4 selects <xp_4>. The loop
            // does not stop at a match, so a later duplicate entry overrides an earlier one.
            if (node.Name.Equals("xp_" + PlayerPrefs.GetInt("curr_lvl").ToString()))
            {
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    XmlNode childNode = node.ChildNodes.Item(j);
                    if (childNode.Name == "xp_need")
                    {
                        // int.Parse throws on empty or non-numeric text, which would stop
                        // whichever caller is loading the data, Start included.
                        xpNeeded = int.Parse(childNode.InnerText);
                    }
                    else if (childNode.Name == "player_level")
                    {
                        levelNo = int.Parse(childNode.InnerText);
                    }
                }
            }

        }

    }


    /// <summary>
	///Returns the current user's Documents path.
	///Call this method only when platform is iOS.
	///</summary>
    string GetiPhoneDocumentsPath()
    {
        // Drops the last five characters of dataPath and then the last path segment, then appends
        // Documents. For example, A/B/App/Data becomes A/B/App, then A/B, then A/B/Documents.
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }


    public void freeCashButton()
    {
        // Passing false to SetParent keeps the prefab's local layout under this object instead of
        // preserving its world position.
        var go = Instantiate(FreeCash);
        go.GetComponent<RectTransform>().SetParent(transform, false);
        go.name = "FreeCash";
    }
    /// <summary>
    /// Writes only keys that are absent, so existing progress is never overwritten. A fresh install
    /// starts with 100 gold, 1000 cash, 10 of 10 energy, 0 XP and level 1, while player_score is
    /// left to GetInt's default of 0.
    /// </summary>
    void setDefaultGamePrefs()
    {

        if (!PlayerPrefs.HasKey("hunt"))
        {
            PlayerPrefs.SetInt("hunt", 0);
        }

        if (!PlayerPrefs.HasKey("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold", 100);
        }

        if (!PlayerPrefs.HasKey("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash", 1000);
        }

        if (!PlayerPrefs.HasKey("total_energy"))
        {
            PlayerPrefs.SetInt("total_energy", 10);
        }
        if (!PlayerPrefs.HasKey("curr_energy"))
        {
            PlayerPrefs.SetInt("curr_energy", 10);
        }


        if (!PlayerPrefs.HasKey("curr_xp"))
        {
            PlayerPrefs.SetInt("curr_xp", 0);
        }

        if (!PlayerPrefs.HasKey("curr_lvl"))
        {
            PlayerPrefs.SetInt("curr_lvl", 1);
        }
    }
    /// <summary>
    /// Each block adds value to the stored pref and redraws its text, so a value of 0 only
    /// refreshes the display. An unrecognised type changes nothing.
    /// </summary>
    void setHeaderUI(string type, int value)
    {
        // If header level ... 
        if (type == "lvl")
        {
            PlayerPrefs.SetInt("curr_lvl", PlayerPrefs.GetInt("curr_lvl") + value);
            currentLvl = PlayerPrefs.GetInt("curr_lvl");
            lvlTxt.text = (currentLvl).ToString();
        }

        // If header xp ...
        if (type == "xp")
        {
            PlayerPrefs.SetInt("curr_xp", PlayerPrefs.GetInt("curr_xp") + (value));

            currentXp = PlayerPrefs.GetInt("curr_xp");
            nextTargetXp = xpNeeded;
            xpText.text = (currentXp).ToString() + "/" + nextTargetXp.ToString();
            // The float cast avoids integer division; 50 of 100 fills the bar to 0.5 instead of 0.
            xpBar.fillAmount = (float)currentXp / nextTargetXp;

            // Overflow carries into the next level. For example, 130 XP against a need of 100
            // stores 30, then raises the level by 1. Past the data's last level the need is 0 and
            // no level is gained.
            if (currentXp >= nextTargetXp && nextTargetXp > 0)
            {
                PlayerPrefs.SetInt("curr_xp", currentXp - nextTargetXp);
                currentXp = PlayerPrefs.GetInt("curr_xp");
                // The zero-delta call re-runs this check on the remainder while the need is still
                // the old one. For example, 250 XP against 100 stores 50 and raises the level
                // twice before the need is reloaded.
                setHeaderUI("xp", 0);
                setHeaderUI("lvl", 1);

                // The level has just changed, so the resource is re-read to select the next xp_N
                // entry and refresh xpNeeded and levelNo.
                TextAsset file = Resources.Load("CustomData/PlayerLevels") as TextAsset;
                readingXmlData(file.text);
                nextTargetXp = xpNeeded;
                xpText.text = (currentXp).ToString() + "/" + nextTargetXp.ToString();
                xpBar.fillAmount = (float)currentXp / nextTargetXp;
            }



        }


        // If header gold ... 
        if (type == "gold")
        {
            // Gold and cash counts from Update arrive here with their whole pending amount once
            // the on-screen count finishes; purchases call it with 0 after deducting directly.
            PlayerPrefs.SetInt("total_gold", PlayerPrefs.GetInt("total_gold") + (value));
            goldTxt.text = PlayerPrefs.GetInt("total_gold").ToString();
        }

        // If header cash ...
        if (type == "cash")
        {
            PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + (value));
            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();
        }

        // scoring 
        if (type == "score")
        {
            PlayerPrefs.SetInt("player_score", PlayerPrefs.GetInt("player_score") + value);
            scoreTxt.text = PlayerPrefs.GetInt("player_score").ToString();
        }

    }

    /// <summary>
    /// Run through Invoke by its string name from Start, so renaming this method stops the
    /// first-run popup without a compile error.
    /// </summary>
    void firstTimeOnly()
    {
        ObjectsOnCanvas[0].SetActive(false);
        firstTimePopUp.SetActive(true);
    }

    /// <summary>
    /// Storing "false" stops Start from scheduling the first-run popup again and enables the Escape
    /// exit prompt in Update. The grant is then counted up through UpdateCash.
    /// </summary>
    public void firstClick(int amount)
    {
        firstTimePopUp.SetActive(false);
        ObjectsOnCanvas[0].SetActive(true);
        PlayerPrefs.SetString("IsFirstTime", "false");
        var gc = FindObjectOfType<GameController>();
        gc.UpdateCash(amount);

    }
    private void Start()
    {
        // GetString returns an empty string for a missing key, so anything other than the exact
        // value "false" counts as a first run.
        if (!PlayerPrefs.GetString("IsFirstTime").Equals("false"))
        {
            // Delayed by one second so the menu set up below is already in place
            // before the first-run popup hides it.
            Invoke("firstTimeOnly", 1f);
        }
        if (isShowReview)
        {
            GameObject currPopup = Instantiate(popup);
            currPopup.GetComponent<DialogBox>().setDialog("Review", "Please take a minute of your time to Review our game on the Google Playstore!", "REVIEW", "review");
            currPopup.gameObject.transform.SetParent(this.gameObject.transform, false);
        }

        GameConstants constants = new GameConstants();
        // Defaults must exist before the XML read so the lookup uses a real curr_lvl. The XML must
        // be read before the XP redraw so xpNeeded is set before the bar is drawn.
        setDefaultGamePrefs();
        TextAsset file = Resources.Load("CustomData/PlayerLevels") as TextAsset;
        readingXmlData(file.text);

        // An empty name matches no task unless one is literally named with an empty string, so
        // this hides every task panel.
        OpenTask("");



        //init UI Values
        setHeaderUI("cash", 0);
        setHeaderUI("gold", 0);
        // Beyond redrawing, this call can already level up if the stored XP meets the loaded need,
        // which also updates levelNo before the unlock check below.
        setHeaderUI("xp", 0);
        setHeaderUI("lvl", 0);
        setHeaderUI("score", 0);

        // Both stored statuses pick a menu through SetInitialReference and then place their own
        // prefab over it under this object.
        if (PlayerPrefs.GetString("GameStatus").Equals("GameUp"))
        {
            SetInitialReference();

            GameObject currPopup = Instantiate(GameUp);
            currPopup.name = "GameUp Menu";
            currPopup.transform.SetParent(this.gameObject.transform, false);
        }
        else if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
        {
            SetInitialReference();

            GameObject currPopup = Instantiate(GameOver);
            currPopup.name = "GameUp Menu";
            currPopup.transform.SetParent(this.gameObject.transform, false);
        }
        else
        {
            // With no completion record, the player goes to MainMenu; otherwise StorePage is shown
            // unless Level2_Completed is "true".
            if (!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
            {
                PlayerPrefs.SetString("Level_Completed", "NotSet");
                PlayerPrefs.SetString("Level2_Complete", "false");
                OpenMenu("MainMenu");
            }
            else if (!PlayerPrefs.GetString("Level2_Completed").Equals("true"))
            {
                OpenMenu("StorePage");

                if (!PlayerPrefs.HasKey("Tutorial_Guide_PopUp"))
                {
                    TutorialGuidePopUp.SetActive(true);
                }
            }
            else
            {
                OpenMenu("MainMenu");
            }
        }
        // Turning off vsync lets the frame rate follow Application.targetFrameRate instead of the
        // display refresh.
        QualitySettings.vSyncCount = 0;



        // Unity's bool conversion is false for a missing or destroyed object, so the banner call
        // is skipped when no manager exists.
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ShowBanner();
        }

        // The UnlockAll check below runs afterwards and hides the button again, so it takes
        // precedence over the level rule.
        if (levelNo >= 3)
        {
            UnlockAllButton.SetActive(true);
        }
        else
        {
            UnlockAllButton.SetActive(false);
        }

        // Compared as an exact string, so whatever code records the unlock must store this same
        // spelling.
        if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
        {
            UnlockAllButton.SetActive(false);
        }
    }

    /// <summary>
    /// Only the presence of the key is checked elsewhere, so any stored value keeps the tutorial
    /// popup from showing again.
    /// </summary>
    public void DisableTutorialPopUp()
    {
        PlayerPrefs.SetString("Tutorial_Guide_PopUp", "Set");
        TutorialGuidePopUp.SetActive(false);
    }

    /// <summary>
    /// Same routing as Start's default branch, except that a player with both flags complete lands
    /// on MissionSelection instead of MainMenu.
    /// </summary>
    void SetInitialReference()
    {
        if (!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
        {
            PlayerPrefs.SetString("Level_Completed", "NotSet");
            PlayerPrefs.SetString("Level2_Complete", "false");
            OpenMenu("MainMenu");
        }
        else if (!PlayerPrefs.GetString("Level2_Completed").Equals("true"))
        {
            OpenMenu("StorePage");

            if (!PlayerPrefs.HasKey("Tutorial_Guide_PopUp"))
            {
                TutorialGuidePopUp.SetActive(true);
            }
        }
        else
        {
            OpenMenu("MissionSelection");
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so both effects start stopped and play only while UpdateCash
        // or UpdateGold has a count running.
        CashEffect.Stop();
        GoldEffect.Stop();
    }

    // Update is called once per frame
    void Update()
    {

        // The exit prompt appears only after the first run is done and when no DialogBox or
        // Loading object is active, so repeated presses do not stack dialogs.
        if (PlayerPrefs.GetString("IsFirstTime").Equals("false") && Input.GetKeyUp(KeyCode.Escape) && !FindObjectOfType<DialogBox>() && !FindObjectOfType<Loading>())
        {
            GameObject currPopup = Instantiate(popup);
            currPopup.name = "Exit";
            currPopup.GetComponent<DialogBox>().setDialog("Exit", "Do you want to exit?", "Yes", "quit");
            currPopup.GetComponent<RectTransform>().SetParent(transform, false);
            IntegrationManager.Instance.OnExitScreen();

        }
        if (isCounter)
        {
            // Cash advances 10 per step and gold 1 per step, about one step a frame; adding 500
            // cash therefore takes about 50 frames.
            timerCash += Time.deltaTime;
            timerGold += Time.deltaTime;

            if (isCashUpdated)
            {
                if (timerCash >= 0.0001f)
                {
                    timerCash = 0;
                    cashCurrent += 10;
                    cashTxt.color = Color.cyan;
                    cashTxt.text = cashCurrent.ToString();

                }

                // The real balance is committed only when the count finishes; until then the text
                // shows an intermediate value. Gold is counted the same way below.
                if (cashCurrent >= cashTarget)
                {
                    // Committing through setHeaderUI redraws the exact stored total. For example,
                    // a target of 1005 from 1000 shows 1010 for one frame, then 1005 once the
                    // count commits.
                    isCashUpdated = false;
                    setHeaderUI("cash", cashValue);
                    cashTxt.color = Color.white;
                    cashTarget = 0;
                    cashValue = 0;
                    CashEffect.Stop();
                }
            }
            if (isGoldUpdated)
            {
                if (timerGold >= 0.0001f)
                {
                    timerGold = 0;
                    goldCurrent += 1;
                    goldTxt.color = Color.cyan;
                    goldTxt.text = goldCurrent.ToString();
                }
                if (goldCurrent >= goldTarget)
                {
                    isGoldUpdated = false;
                    setHeaderUI("gold", goldValue);
                    goldTxt.color = Color.white;
                    goldTarget = 0;
                    goldValue = 0;
                    GoldEffect.Stop();
                }
            }
        }


        // MoveTowards at 10 alpha per second takes a full fade from 0 to 1 in about 0.1 seconds
        // without overshooting.
        if (currentAlphaObj != null && currentAlphaObj.alpha != nextTargetAlpha)
        {
            currentAlphaObj.alpha = Mathf.MoveTowards(currentAlphaObj.alpha, nextTargetAlpha, Time.deltaTime * 10f);
        }
        if (preAlphaObj != null && preAlphaObj.alpha != preTargetAlpha)
        {
            preAlphaObj.alpha = Mathf.MoveTowards(preAlphaObj.alpha, preTargetAlpha, Time.deltaTime * 10f);
        }
    }


    // Open Current Task

    public void OpenTask(string name)
    {
        if (name.Equals("daily_tasks"))
        {
            IntegrationManager.Instance.UpdateAnalytics("Daily_Task_Screen");
        }
        else if (name.Equals("achievements"))
        {
            IntegrationManager.Instance.UpdateAnalytics("Game_Achevements_Screen");
        }


        // Every task needs a CanvasGroup. The panel named exactly as requested is shown at once
        // and all others are hidden, with no fade, unlike menus.
        foreach (GameObject task in Tasks)
        {
            if (task.name == name)
            {
                var taskGroup = task.GetComponent<CanvasGroup>();
                taskGroup.alpha = 1;
                taskGroup.interactable = true;
                taskGroup.blocksRaycasts = true;
            }
            else
            {
                var taskGroup = task.GetComponent<CanvasGroup>();
                taskGroup.alpha = 0;
                taskGroup.interactable = false;
                taskGroup.blocksRaycasts = false;
            }
        }

    }
    /// <summary>
    /// Interaction on both panels switches at once, while only their alpha is animated by Update.
    /// </summary>
    public void OpenMenu(string name)
    {
        if (IntegrationManager.Instance)
        {
            if (name.Equals("MainMenu"))
            {
                IntegrationManager.Instance.UpdateAnalytics("Home_Screen");
            }
            else if (name.Equals("MissionSelection"))
            {
                IntegrationManager.Instance.UpdateAnalytics("MissionSelectionScreen");
            }
            else if (name.Equals("SkinPage"))
            {
                IntegrationManager.Instance.UpdateAnalytics("Skin_Screen");
            }
            else if (name.Equals("StorePage"))
            {
                IntegrationManager.Instance.UpdateAnalytics("GunStore_Screen");
            }
            else if (name.Equals("Settings"))
            {
                IntegrationManager.Instance.UpdateAnalytics("settings_Screen");
            }
            else if (name.Equals("MoreGames"))
            {
                IntegrationManager.Instance.UpdateAnalytics("MoreGames_Screen");
            }
        }
        Enable3dObjects(name);

        // Only a menu already at alpha exactly 1 is faded out. preAlphaObj holds a single panel,
        // so if two menus were fully visible, only the last one found fades, although both lose
        // interaction.
        foreach (GameObject menu in Menues)
        {
            if (menu.name == name)
            {
                var menuGroup = menu.GetComponent<CanvasGroup>();
                currentAlphaObj = menuGroup;
                nextTargetAlpha = 1;
                menuGroup.interactable = true;
                menuGroup.blocksRaycasts = true;

            }
            else if (menu.GetComponent<CanvasGroup>().alpha == 1)
            {

                var menuGroup = menu.GetComponent<CanvasGroup>();
                preAlphaObj = menuGroup;
                preTargetAlpha = 0;
                menuGroup.interactable = false;
                menuGroup.blocksRaycasts = false;
            }
        }
    }

    void DisablAll()
    {
        foreach (GameObject ob in ObjectsOnCanvas)
        {
            ob.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every canvas object, then re-enables the one mapped to the menu. Menus not listed keep
    /// the name F_k, so nothing comes back unless an object bears that name.
    /// </summary>
    void Enable3dObjects(string Menu)
    {
        DisablAll();
        string goname = "F_k";
        switch (Menu)
        {
            case "MainMenu":
                goname = "Hero";
                break;
            case "StorePage":
                goname = "weapons";
                break;
            case "SkinPage":
                goname = "GunSkined";
                break;
        }

        foreach (GameObject ob in ObjectsOnCanvas)
        {
            if (ob.gameObject.name.Equals(goname))
            {
                ob.SetActive(true);
            }
        }

    }

    // Back to Play from current Menu 
    public void Back()
    {
        // Acts on the first menu found at alpha exactly 1 and opens its parent: StorePage goes to
        // MissionSelection, SkinPage to StorePage, MainMenu opens the exit prompt, and the other
        // listed menus go to MainMenu. While a fade is in progress no menu may be at 1, and the
        // press does nothing.
        foreach (GameObject menu in Menues)
        {
            if (menu.GetComponent<CanvasGroup>().alpha == 1)
            {

                if (menu.name == "MainMenu")
                {
                    // GameObject.Find looks for the name given to the prompt below, so an open
                    // exit dialog blocks a second one.
                    if (!GameObject.Find("Exit") && !FindObjectOfType<Loading>())
                    {
                        GameObject currPopup = Instantiate(popup);
                        currPopup.name = "Exit";
                        currPopup.GetComponent<RectTransform>().SetParent(transform, false);
                        currPopup.GetComponent<DialogBox>().setDialog("Exit", "Do you want to exit?", "Yes", "quit");
                        IntegrationManager.Instance.OnExitScreen();
                    }
                    break;
                }
                else if (menu.name == "MissionSelection")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (menu.name == "Tasks")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (menu.name == "StorePage")
                {
                    OpenMenu("MissionSelection");
                    break;
                }
                else if (menu.name == "SkinPage")
                {
                    OpenMenu("StorePage");
                    break;
                }
                else if (menu.name == "MoreGames")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (menu.name == "Settings")
                {
                    OpenMenu("MainMenu");
                    break;
                }

            }



        }
    }

    /// <summary>
    /// Starts an animated count; the stored cash is only changed when the count reaches the target
    /// in Update. A second call before then adds its amount to the pending one.
    /// </summary>
    public void UpdateCash(int inc)
    {
        isCounter = true;
        cashCurrent = PlayerPrefs.GetInt("total_cash");
        // The display restarts from the stored balance each call. For example, with 1000 stored,
        // +200 aims at 1200; a further +50 before the count ends resets the display to 1000, aims
        // at 1250 and leaves 250 pending.
        cashTarget = (PlayerPrefs.GetInt("total_cash") + cashValue + inc);
        isCashUpdated = true;
        cashValue += inc;
        CashEffect.Play();
    }
    /// <summary>
    /// Works like UpdateCash with one-gold steps. A negative amount puts the target below the
    /// display, so the count ends on the next step and commits the deduction.
    /// </summary>
    public void UpdateGold(int inc)
    {
        isCounter = true;
        goldCurrent = PlayerPrefs.GetInt("total_gold");
        goldTarget = (PlayerPrefs.GetInt("total_gold") + goldValue + inc);
        goldValue += inc;
        isGoldUpdated = true;
        GoldEffect.Play();
    }
    public void UpdateEnergy(int inc)
    {

    }
    public void UpdateXP(int inc)
    {
        setHeaderUI("xp", inc);
    }
    /// <summary>
    /// The text is built from the stored level plus inc before setHeaderUI applies the same delta,
    /// so both show the new level.
    /// </summary>
    public void UpdateLevel(int inc)
    {
        callback.text = "Level " + (PlayerPrefs.GetInt("curr_lvl") + inc) + " Up";
        setHeaderUI("lvl", inc);
    }

    public void UpdateScore(int inc)
    {
        setHeaderUI("score", inc);
    }

    //check if player can afford to buy from cash
    public bool buyFromCash(int cost)
    {
        // If the player has the cash to buy ...
        if (cost <= PlayerPrefs.GetInt("total_cash"))
        {
            // ... subtract the amount from the player's cash.
            PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") - cost);
            // Update the header events.
            setHeaderUI("cash", 0);

            // Return true meaning the player did have the cash to buy the item.
            return true;
        }
        // Otherwise...
        else
        {
            // Return false meaning the player did not have the cash to buy the item.
            return false;
        }
    }

    //check if player can afford to buy from gold
    public bool buyFromGold(int cost)
    {
        // If the player has the gold to buy ...
        if (cost <= PlayerPrefs.GetInt("total_gold"))
        {
            // ... subtract the amount from the player's gold.
            PlayerPrefs.SetInt("total_gold", PlayerPrefs.GetInt("total_gold") - cost);
            // Update the header 
            setHeaderUI("gold", 0);

            // Return true meaning the player did have the gold to buy the item.
            return true;
        }
        // Otherwise...
        else
        {
            // Return false meaning the player did not have the gold to buy the item.
            return false;
        }
    }

}
