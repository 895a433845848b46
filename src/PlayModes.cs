using UnityEngine;
using System.IO;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayModes : MonoBehaviour
{
    private int size;

    public AudioClip click;

    [System.Serializable]
    public class series
    {
        public enum type
        {
            Rifle,
            Shot_Gun
        }

        public type Series_type = type.Rifle;

        public Text panel_title_series;
        public Text panel_currentLevelText;
        public Text panel_currentObjText;
        public Text panel_currentCashRewardText;
        public Text panel_currentGoldRewardText;
        public Text panel_currentGunText;

        public Image weatherIcon;
        public Image panel_currentGun;

        public Sprite[] myGuns;

        public Sprite equip;
        public Sprite equiped;
        public Button equipBtn;

        [Header("	Main Button")]
        [Space(10)]
        public Text currentLevel_info;
        public Sprite[] normalBtn;
        public Sprite[] pressedBtn;
        public Button mainButton;

        public string weatherName;

        [Header("	XML data")]
        [Space(10)]
        public int[] level_number;
        public string[] level_objectives;
        public int[] level_reward_cash;
        public int[] level_reward_gold;
        public string[] level_gun_type;

        public int[] xp;
    }
    public series[] GameSeries;

    public Button PlayGameBtn;

    public Sprite sunnyIcon;
    public Sprite cloudyIcon;

    public Button SniperSeriesBtn;
    public Button AssaultSeriesBtn;

    public GunStore GS;

    public GameController GC;
    public GameObject LoadingObj;

    string gunName;
    string seriesName;

    public void SoundsPlay()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
            PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
        }
    }

    public void Start()
    {
        GS = FindObjectOfType<GunStore>().GetComponent<GunStore>();

        GC = FindObjectOfType<GameController>().GetComponent<GameController>();

        TextAsset rifleXml = Resources.Load("CustomData/RifleSeries") as TextAsset;
        readingDataRifle(rifleXml.text);

        TextAsset shotgunXml = Resources.Load("CustomData/ShotgunSeries") as TextAsset;
        readingDataShotgun(shotgunXml.text);

        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
            PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
        }

        print("Main Rifle " + PlayerPrefs.GetInt("CurrentRifleLevel"));
        print("Main Shotgun " + PlayerPrefs.GetInt("CurrentShotgunLevel"));

        print("Main " + PlayerPrefs.GetString("CurrentSeries"));

        print("shotgun  " + PlayerPrefs.GetString("current_shotgun"));
        print("rifle  " + PlayerPrefs.GetString("current_rifle"));
	

        if (!PlayerPrefs.HasKey("CurrentSeries"))
        {
            PlayerPrefs.SetString("CurrentSeries", "rifle");
        }
        seriesName = PlayerPrefs.GetString("CurrentSeries");

        Load();
    }


    void checkFileExists_rifle(string file)
    {
        if (File.Exists(getPath(file) + ".xml"))
        {
            readingDataRifle(File.ReadAllText(getPath(file) + ".xml"));
        }
    }

    void checkFileExists_shotgun(string file)
    {
        if (File.Exists(getPath(file) + ".xml"))
        {
            readingDataShotgun(File.ReadAllText(getPath(file) + ".xml"));
        }
    }


    string getPath(string name)
    {
#if UNITY_IPHONE
		#if UNITY_EDITOR
		return Application.persistentDataPath+name;
		#else
		return GetiPhoneDocumentsPath()+name;
		#endif
#else
        return Application.persistentDataPath + name;
#endif
    }

    string GetiPhoneDocumentsPath()
    {
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }




    public void Load()
    {
        if (PlayerPrefs.GetString("CurrentSeries").Equals("rifle"))
        {
            DrawingUI_rifle();
        }
        else if (PlayerPrefs.GetString("CurrentSeries").Equals("shotgun"))
        {
            DrawingUI_shotgun();
        }

    }

    void readingDataRifle(string file)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(file);

        XmlNode rootNode = xmlDoc.LastChild.LastChild;
        int eventsNum = rootNode.ChildNodes.Count;
        size = eventsNum;

        GameSeries[0].level_number = new int[size];
        GameSeries[0].level_objectives = new string[size];
        GameSeries[0].level_reward_cash = new int[size];
        GameSeries[0].level_reward_gold = new int[size];
        GameSeries[0].level_gun_type = new string[size];

        GameSeries[0].xp = new int[size];

        for (int i = 0; i < eventsNum; ++i)
        {
            XmlNode currentNode = rootNode.ChildNodes.Item(i);
            int childNum = currentNode.ChildNodes.Count;

            for (int j = 0; j < childNum; j++)
            {
                XmlNode currentChildNode = currentNode.ChildNodes.Item(j);

                if (currentChildNode.Name == "number")
                {
                    GameSeries[0].level_number[i] = int.Parse(currentChildNode.InnerText);
                }
                if (currentChildNode.Name == "objective")
                {
                    GameSeries[0].level_objectives[i] = currentChildNode.InnerText.ToString();
                }
                if (currentChildNode.Name == "reward_cash")
                {
                    GameSeries[0].level_reward_cash[i] = int.Parse(currentChildNode.InnerText);
                }
                if (currentChildNode.Name == "reward_gold")
                {
                    GameSeries[0].level_reward_gold[i] = int.Parse(currentChildNode.InnerText);
                }
                if (currentChildNode.Name == "gun")
                {
                    GameSeries[0].level_gun_type[i] = currentChildNode.InnerText.ToString();
                }
                if (currentChildNode.Name == "weather" && i == PlayerPrefs.GetInt("CurrentRifleLevel") - 1)
                {
                    GameSeries[0].weatherName = currentChildNode.InnerText.ToString();
                }
                if (currentChildNode.Name == "xp")
                {
                    GameSeries[0].xp[i] = int.Parse(currentChildNode.InnerText);
                }
            }
        }
    }

    public void BtnAction()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }

    public void PlayGame()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }

        Zalrotro.IntegrationManager.Instance.HideBanner();

        if (PlayerPrefs.GetInt("curr_energy") <= 0)
        {

            GC = FindObjectOfType<GameController>().GetComponent<GameController>();
            GameObject g = Instantiate(GC.popup);
            g.GetComponent<Zalrotro.DialogBox>().setDialog("Low Energy", "Do you want to Fill energy? or wait for 15 minutes!", "PURCHASE", "energyLowForPlay");
            g.gameObject.transform.SetParent(GC.gameObject.transform, false);
            return;
        }
        PlayerPrefs.SetString("CurrentSeries", seriesName);


        if (seriesName.Equals("rifle"))
        {
            PlayerPrefs.SetInt("CashReward", GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);

            PlayerPrefs.SetInt("GoldReward", GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);

            PlayerPrefs.SetInt("XpReward", GameSeries[0].xp[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
        }
        else if (seriesName.Equals("shotgun"))
        {
            PlayerPrefs.SetInt("CashReward", GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);

            PlayerPrefs.SetInt("GoldReward", GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);

            PlayerPrefs.SetInt("XpReward", GameSeries[1].xp[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
        }


       GameObject loading = Instantiate(LoadingObj);
       loading.GetComponent<Zalrotro.Loading>().LoadScene("ModernArmySniper");
       loading.gameObject.transform.SetParent(GC.gameObject.transform, false);

        PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);

    }

    public void DrawingUI_rifle()
    {
        GameSeries[0].panel_title_series.text = "Sniper Series";
        GameSeries[0].panel_currentLevelText.text = GameSeries[0].level_number[(PlayerPrefs.GetInt("CurrentRifleLevel", 1)) - 1].ToString() + "/" + GameSeries[0].level_number.Length.ToString();
        GameSeries[0].currentLevel_info.text = GameSeries[0].level_number[(PlayerPrefs.GetInt("CurrentRifleLevel", 1)) - 1].ToString() + "/" + GameSeries[0].level_number.Length.ToString();
        GameSeries[0].panel_currentObjText.text = GameSeries[0].level_objectives[(PlayerPrefs.GetInt("CurrentRifleLevel", 1)) - 1].ToString();
        GameSeries[0].panel_currentCashRewardText.text = GameSeries[0].level_reward_cash[(PlayerPrefs.GetInt("CurrentRifleLevel", 1)) - 1].ToString();
        GameSeries[0].panel_currentGoldRewardText.text = GameSeries[0].level_reward_gold[(PlayerPrefs.GetInt("CurrentRifleLevel", 1)) - 1].ToString();

        if (GameSeries[0].weatherName.Equals("sunny"))
        {
            GameSeries[0].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[0].weatherName.Equals("cloudy"))
        {
            GameSeries[0].weatherIcon.sprite = cloudyIcon;
        }

        seriesName = "rifle";




        foreach (Sprite gun in GameSeries[0].myGuns)
        {
            if (gun.name == GameSeries[0].level_gun_type[(PlayerPrefs.GetInt("CurrentRifleLevel")) - 1])
            {
                GameSeries[0].panel_currentGun.sprite = gun;
                GameSeries[0].panel_currentGunText.text = "Required " + GameSeries[0].level_gun_type[(PlayerPrefs.GetInt("CurrentRifleLevel")) - 1];

                if (!(PlayerPrefs.GetString("current_rifle").Equals("none")))
                {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equiped;
		    GameSeries[0].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;

                }
                else
                {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equip;
		    GameSeries[0].equipBtn.interactable = true;
                    gunName = gun.name;
                    PlayGameBtn.interactable = false;
                }
            }
        }
    }



    void readingDataShotgun(string file)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(file);

        XmlNode rootNode = xmlDoc.LastChild.LastChild;
        int eventsNum = rootNode.ChildNodes.Count;
        size = eventsNum;

        GameSeries[1].level_number = new int[size];
        GameSeries[1].level_objectives = new string[size];
        GameSeries[1].level_reward_cash = new int[size];
        GameSeries[1].level_reward_gold = new int[size];
        GameSeries[1].level_gun_type = new string[size];
        GameSeries[1].xp = new int[size];

        for (int i = 0; i < eventsNum; ++i)
        {
            XmlNode currentNode = rootNode.ChildNodes.Item(i);
            int childNum = currentNode.ChildNodes.Count;

            for (int j = 0; j < childNum; j++)
            {
                XmlNode currentChildNode = currentNode.ChildNodes.Item(j);

                if (currentChildNode.Name == "number")
                {
                    GameSeries[1].level_number[i] = int.Parse(currentChildNode.InnerText);
                }
                if (currentChildNode.Name == "objective")
                {
                    GameSeries[1].level_objectives[i] = currentChildNode.InnerText.ToString();
                }
                if (currentChildNode.Name == "reward_cash")
                {
                    GameSeries[1].level_reward_cash[i] = int.Parse(currentChildNode.InnerText);
                }
                if (currentChildNode.Name == "reward_gold")
                {
                    GameSeries[1].level_reward_gold[i] = int.Parse(currentChildNode.InnerText);
                }
                if (currentChildNode.Name == "gun")
                {
                    GameSeries[1].level_gun_type[i] = currentChildNode.InnerText.ToString();
                }
                if (currentChildNode.Name == "weather" && i == PlayerPrefs.GetInt("CurrentShotgunLevel") - 1)
                {
                    GameSeries[1].weatherName = currentChildNode.InnerText.ToString();
                }
                if (currentChildNode.Name == "xp")
                {
                    GameSeries[1].xp[i] = int.Parse(currentChildNode.InnerText);
                }
            }
        }
    }

    public void DrawingUI_shotgun()
    {
        GameSeries[1].panel_title_series.text = "Assault Series";
        GameSeries[1].panel_currentLevelText.text = GameSeries[1].level_number[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1].ToString() + "/" + size.ToString();
        GameSeries[1].currentLevel_info.text = GameSeries[1].level_number[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1].ToString() + "/" + size.ToString();
        GameSeries[1].panel_currentObjText.text = GameSeries[1].level_objectives[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1].ToString();
        GameSeries[1].panel_currentCashRewardText.text = GameSeries[1].level_reward_cash[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1].ToString();
        GameSeries[1].panel_currentGoldRewardText.text = GameSeries[1].level_reward_gold[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1].ToString();

        if (GameSeries[1].weatherName.Equals("sunny"))
        {
            GameSeries[1].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[1].weatherName.Equals("cloudy"))
        {
            GameSeries[1].weatherIcon.sprite = cloudyIcon;
        }

        seriesName = "shotgun";

        foreach (Sprite gun in GameSeries[1].myGuns)
        {
            if (gun.name == GameSeries[1].level_gun_type[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1])
            {
                GameSeries[1].panel_currentGun.sprite = gun;
                GameSeries[1].panel_currentGunText.text = "Required " + GameSeries[1].level_gun_type[(PlayerPrefs.GetInt("CurrentShotgunLevel")) - 1];

                if (!(PlayerPrefs.GetString("current_shotgun").Equals("none")))
                {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equiped;
		    GameSeries[1].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else
                {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equip;
		    GameSeries[1].equipBtn.interactable = true;
                    gunName = gun.name;
                    PlayGameBtn.interactable = false;
                }
            }
        }
    }


}
