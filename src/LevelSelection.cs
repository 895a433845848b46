/*
 * Drives a season picker that shows a season's fixed weather stats and image, then lets the player
 * enter an unlocked season or offers a purchase for a locked one. Start fills the panel with
 * spring and seeds lock states in PlayerPrefs. selectSeason reads the stored lock state for the
 * chosen name. A locked season spawns a dialog from GameController's popup prefab. An unlocked one
 * redraws the stats through setValues, which always ends in setLevelUI, then stores the season for
 * gameplay and opens the level list.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour
{

    /// <summary>
    /// Per-season stats held in auto-properties, so Unity does not serialize them. They are set
    /// only in code by setValues.
    /// </summary>
    [System.Serializable]
    public class missions
    {
        public Sprite image { get; set; }
        public int fog { get; set; }
        public int humidity { get; set; }
        public int temperature { get; set; }
        public int visibilty { get; set; }
    }
    private GameController GC;
    private UIManager uiManager;
    public AudioClip clicksound;
    /// <summary>
    /// Each season object stays null until setValues is called with that season's name, and
    /// setLevelUI reads it.
    /// </summary>
    missions SpringSeason, SnowSeason, AutumnSeason;



    public Button snow, spring;
    /// <summary>
    /// Holds the last name passed to setValues, even a name that matches no season.
    /// </summary>
    public string Season;
    public Sprite springImage, snowImage, autumnImage;
    public Image seasonImage;
    public Text temperatureText;
    public Text fogText;
    public Text humidityText;
    public Text visibilityText;
    char degree = '°';



    /// <summary>
    /// Recreates the chosen season's object with hard-coded stats on every call and then refreshes
    /// the UI. For an unknown name, only Season changes; no object is built and setLevelUI does
    /// nothing.
    /// </summary>
    private void setValues(string season)
    {
        Season = season;
        if (season.Equals("spring"))
        {
            SpringSeason = new missions();
            SpringSeason.fog = 10;
            SpringSeason.humidity = 40;
            SpringSeason.visibilty = 5;
            SpringSeason.temperature = 25;
            SpringSeason.image = springImage;
        }
        else if (season.Equals("snow"))
        {
            SnowSeason = new missions();
            SnowSeason.fog = 30;
            SnowSeason.humidity = 65;
            SnowSeason.visibilty = 2;
            SnowSeason.temperature = -17;
            SnowSeason.image = snowImage;
        }
        else if (season.Equals("autumn"))
        {
            AutumnSeason = new missions();
            AutumnSeason.fog = 3;
            AutumnSeason.humidity = 20;
            AutumnSeason.visibilty = 10;
            AutumnSeason.temperature = 30;
            AutumnSeason.image = autumnImage;
        }
        setLevelUI(season);
    }

    /// <summary>
    /// Formats the stats for display. For example, snow shows "-17° C", "2 KM", fog "30 %" and
    /// humidity "65 %". setValues must have built that season's object first.
    /// </summary>
    private void setLevelUI(string season)
    {
        if (season.Equals("spring"))
        {
            seasonImage.sprite = SpringSeason.image;
            temperatureText.text = SpringSeason.temperature.ToString() + degree.ToString() + " C";
            visibilityText.text = SpringSeason.visibilty.ToString() + " KM";
            fogText.text = SpringSeason.fog.ToString() + " %";
            humidityText.text = SpringSeason.humidity.ToString() + " %";
        }
        else if (season.Equals("snow"))
        {
            seasonImage.sprite = SnowSeason.image;
            temperatureText.text = SnowSeason.temperature.ToString() + degree.ToString() + " C";
            visibilityText.text = SnowSeason.visibilty.ToString() + " KM";
            fogText.text = SnowSeason.fog.ToString() + " %";
            humidityText.text = SnowSeason.humidity.ToString() + " %";
        }
        else if (season.Equals("autumn"))
        {
            seasonImage.sprite = AutumnSeason.image;
            temperatureText.text = AutumnSeason.temperature.ToString() + degree.ToString() + " C";
            visibilityText.text = AutumnSeason.visibilty.ToString() + " KM";
            fogText.text = AutumnSeason.fog.ToString() + " %";
            humidityText.text = AutumnSeason.humidity.ToString() + " %";
        }
    }

    void Start()
    {
        GC = FindObjectOfType<GameController>();
        uiManager = FindObjectOfType<UIManager>();
        // Spring is drawn before the lock defaults are checked, so the panel starts on spring
        // whatever its stored state.
        setValues("spring");

        // Each default is written only when the key is missing, so a stored unlock survives later
        // runs. Spring starts unlocked and the other two start locked.
        if (!PlayerPrefs.HasKey("autumn"))
        {
            PlayerPrefs.SetString("autumn", "locked");
        }
        if (!PlayerPrefs.HasKey("spring"))
        {
            PlayerPrefs.SetString("spring", "unlocked");
        }
        if (!PlayerPrefs.HasKey("snow"))
        {
            PlayerPrefs.SetString("snow", "locked");
        }



    }
    void sounds(AudioClip aud)
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            this.GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }
    public void selectSeason(string name)
    {
        sounds(clicksound);
        // Names are compared exactly and case-sensitively. An unknown name, or a stored state
        // other than "locked" or "unlocked", only plays the click.
        if (name == "spring")
        {
            if (PlayerPrefs.GetString(name).Equals("locked"))
            {
                GameObject _popup = GameObject.Instantiate(GC.popup);
                _popup.GetComponent<Zalrotro.DialogBox>().setDialog("Season Locked", "Do you want to purchase using 200 Gold?", "PURCHASE", "purchaseSeasonSpring");
                // Passing false for worldPositionStays keeps the popup's local layout relative to
                // the GameController object.
                _popup.gameObject.transform.SetParent(GC.gameObject.transform, false);
            }
            else if (PlayerPrefs.GetString(name).Equals("unlocked"))
            {
                setValues(name);
                // GPSeason is stored capitalized, unlike the lowercase lock keys.
                PlayerPrefs.SetString("GPSeason", "Spring");
                GC.OpenMenu("LevelSelection");
                uiManager.Draw("Sniper");
            }
        }
        else if (name == "snow")
        {
            if (PlayerPrefs.GetString(name).Equals("locked"))
            {
                GameObject _popup = GameObject.Instantiate(GC.popup);
                _popup.GetComponent<Zalrotro.DialogBox>().setDialog("Season Locked", "Do you want to purchase using 200 Gold?", "PURCHASE", "purchaseSeasonSnow");
                _popup.gameObject.transform.SetParent(GC.gameObject.transform, false);
            }
            else if (PlayerPrefs.GetString(name).Equals("unlocked"))
            {
                setValues(name);
                PlayerPrefs.SetString("GPSeason", "Snow");
                GC.OpenMenu("LevelSelection");
                uiManager.Draw("Sniper");
            }
        }
        else if (name == "autumn")
        {
            if (PlayerPrefs.GetString(name).Equals("locked"))
            {
                GameObject _popup = GameObject.Instantiate(GC.popup);
                _popup.GetComponent<Zalrotro.DialogBox>().setDialog("Season Locked", "Do you want to purchase using 200 Gold?", "PURCHASE", "purchaseSeasonAutumn");
                _popup.gameObject.transform.SetParent(GC.gameObject.transform, false);
            }
            else if (PlayerPrefs.GetString(name).Equals("unlocked"))
            {
                setValues(name);
                PlayerPrefs.SetString("GPSeason", "Autumn");
                GC.OpenMenu("LevelSelection");
                uiManager.Draw("Sniper");
            }
        }
    }
}
