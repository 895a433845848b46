/*
 * Drives a gun shop screen. getDataForGun looks a gun up by type and name in GunData, fills in the
 * name, price, price icon and four stat bars, picks the gun's sprite and sets the action button to
 * buy, equip or equipped. buyGun then acts on the gun last shown, using the Name, TypeOfGun,
 * priceType and price text that getDataForGun stored. Ownership is kept in PlayerPrefs as "<gun
 * name>_status", and the equipped gun per type as "Rifle_CurrentGunName" or
 * "Sniper_CurrentGunName", where "NAN" means none equipped. Start seeds those keys and shows MP5
 * as a rifle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunStore : MonoBehaviour
{
    public AudioClip clicksound;
    
    /// <summary>
    /// Replaced in Start by FindObjectOfType, so any value set in the Inspector is overwritten. The
    /// same applies to GC.
    /// </summary>
    public GameDataReader GunData;

    [Space(10)]
    [Header("\tUI")]
    public Text CurrentGunName;
    public Text CurrentGunPrice;
    public Image priceIcon;
    public Sprite cashIcon;
    public Sprite goldIcon;
    public Button buyBtn;
    public Sprite buySprite;
    public Sprite equipSprite;
    public Sprite equippedSprite;

    public GameObject RifleContent;
    public GameObject SniperContent;
    public GameController GC;

    /// <summary>
    /// Copied from the shown gun's PriceType. buyGun acts only on "cash" or "gold", so with any
    /// other value pressing buy on an unpurchased gun does nothing.
    /// </summary>
    public string priceType;
    public string priceOfGun;

    /// <summary>
    /// Name and type of the gun on screen, set by getDataForGun for buyGun. TypeOfGun is compared
    /// with "Sniper" and "Rifle" exactly, so case matters.
    /// </summary>
    public string Name;
    public string TypeOfGun;
   
    [Space(10)]
    [Header("\tUI Values")]
    public Image rangeBar;
    public Image clipBar;
    public Image accuracyBar;

    public Image damageBar;
    public Image GunImg;

    /// <summary>
    /// Sprite names must equal the gun names in GunData: getDataForGun finds both the picture and
    /// the "_status" key through that match. The same holds for RifleSprites.
    /// </summary>
    public Sprite[] SniperSprites;

    public Sprite[] RifleSprites;
    public Sprite selected;
    public Sprite unselected;

    public Button RifleGuns;
    public Button SniperGuns;
    
    /// <summary>
    /// Plays the click only when the "Sounds" pref holds exactly "True"; a missing key or any other
    /// value stays silent. Needs an AudioSource on this same object.
    /// </summary>
    public void sounds()
    {
        if(PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }

    /// <summary>
    /// Finds the data reader and GC first, since the getDataForGun call at the end reads GunData.
    /// </summary>
    void Start()
    {
        GunData = FindObjectOfType<GameDataReader>();
        GC = FindObjectOfType<GameController>();

        // Rifle and sniper guns not yet bought start as "unpurchased".
        foreach (Sprite gun in System.Linq.Enumerable.Concat(RifleSprites, SniperSprites))
        {
            if (!PlayerPrefs.HasKey(gun.name + "_status"))
            {
                PlayerPrefs.SetString(gun.name + "_status", "unpurchased");
            }
        }

        // "NAN" marks no gun of that type equipped; openGunType replaces it with MP5 when choosing
        // what to show.
        if (!PlayerPrefs.HasKey("Sniper_CurrentGunName"))
        {
            PlayerPrefs.SetString("Sniper_CurrentGunName", "NAN");
        }
        if (!PlayerPrefs.HasKey("Rifle_CurrentGunName"))
        {
            PlayerPrefs.SetString("Rifle_CurrentGunName", "NAN");
        }
        // Shows MP5 as the starting rifle without writing "CurrentGunType".
        getDataForGun("Rifle", "MP5");
    }
    /// <summary>
    /// Only "Rifle" is handled: it opens the equipped rifle, or MP5 while none is equipped.
    /// </summary>
    public void openGunType(string gunType)
    {
        if(gunType.Equals("Rifle"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Rifle");
            openGunName(PlayerPrefs.GetString("Rifle_CurrentGunName") == "NAN" ? "MP5" : PlayerPrefs.GetString("Rifle_CurrentGunName"));
        }
    }
    /// <summary>
    /// Only names that match a RifleSprites entry are shown, and always as type "Rifle". An unknown
    /// name leaves the screen unchanged.
    /// </summary>
    public void openGunName(string gunName)
    {
        foreach (Sprite gun in RifleSprites)
        {
            if (gun.name == gunName)
            {
                getDataForGun("Rifle", gunName);
            }
        }
    }
    void Update()
    {

    }
    /// <summary>
    /// Scans every category whose Name equals gunType and every gun in it with the given name. Name
    /// and TypeOfGun are set before the search, so when nothing matches they change while all
    /// labels, bars and the button keep the previous gun's values.
    /// </summary>
    public void getDataForGun(string gunType, string gunName)
    {
        TypeOfGun = gunType;
        Name = gunName;
        for (int i = 0; i < GunData.AllGuns.Count; i++)
        {
            if (GunData.AllGuns[i].Name.Equals(gunType))
            {
                for (int j = 0; j < GunData.AllGuns[i].listOfGuns.Count; j++)
                {

                    if (GunData.AllGuns[i].listOfGuns[j].Name.Equals(gunName))
                    {
                        CurrentGunName.text = GunData.AllGuns[i].listOfGuns[j].Name;
                        CurrentGunPrice.text = GunData.AllGuns[i].listOfGuns[j].Price.ToString();
                        priceOfGun = GunData.AllGuns[i].listOfGuns[j].Price.ToString();
                        // A PriceType other than "cash" or "gold" keeps the previous icon.
                        if (GunData.AllGuns[i].listOfGuns[j].PriceType.Equals("cash"))
                        {
                            priceIcon.sprite = cashIcon;
                        }
                        else if (GunData.AllGuns[i].listOfGuns[j].PriceType.Equals("gold"))
                        {
                            priceIcon.sprite = goldIcon;
                        }
                        priceType= GunData.AllGuns[i].listOfGuns[j].PriceType;
                        // Stats are read as percentages: a Range of 75 fills the bar to 0.75. The
                        // 1f keeps the division from truncating to 0.
                        rangeBar.fillAmount = GunData.AllGuns[i].listOfGuns[j].Range*1f / 100;
                        clipBar.fillAmount = GunData.AllGuns[i].listOfGuns[j].Clip*1f / 100;
                        damageBar.fillAmount = GunData.AllGuns[i].listOfGuns[j].Damage*1f / 100;
                        accuracyBar.fillAmount = GunData.AllGuns[i].listOfGuns[j].Accuracy*1f / 100;

                        if (TypeOfGun.Equals("Sniper"))
                        {
                            foreach (Sprite gun in SniperSprites)
                            {
                                if (gun.name == Name)
                                {
                                    GunImg.sprite = gun;

                                    // Any status other than "unpurchased" counts as owned. The gun
                                    // shows as equipped only when its name is the one stored for
                                    // its type.
                                    if (PlayerPrefs.GetString(gun.name + "_status") == "unpurchased")
                                    {
                                        buyBtn.GetComponent<Image>().sprite = buySprite;
                                    }
                                    else if (PlayerPrefs.GetString("Sniper_CurrentGunName") == CurrentGunName.text)
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                    }
                                    else
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Every type other than "Sniper" reads the rifle sprites and the rifle
                            // equipped key.
                            foreach (Sprite gun in RifleSprites)
                            {
                                if (gun.name == Name)
                                {
                                    GunImg.sprite = gun;

                                    if (PlayerPrefs.GetString(gun.name + "_status") == "unpurchased")
                                    {
                                        buyBtn.GetComponent<Image>().sprite = buySprite;
                                    }
                                    else if (PlayerPrefs.GetString("Rifle_CurrentGunName") == CurrentGunName.text)
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                    }
                                    else
                                    {
                                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
    }
    /// <summary>
    /// An unpurchased gun is bought with cash or gold according to priceType. An owned gun that is
    /// already equipped for its type gets a notice, and any other owned gun becomes the equipped
    /// one. A type other than "Sniper" or "Rifle" does nothing.
    /// </summary>
    public void buyGun()
    {
        print("buy gun name" + TypeOfGun);
        if (TypeOfGun.Equals("Sniper"))
        {
            // The status key is read with Name but written with CurrentGunName.text; both hold the
            // same name after a successful getDataForGun.
            if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
            {
                if (priceType.Equals("cash"))
                {
                    // int.Parse reads the price back from the label, so the label must still hold
                    // the plain number getDataForGun wrote. The gun is marked purchased only when
                    // buyFromCash returns true.
                    if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popUp.transform.SetParent(GC.gameObject.transform, false);

                        // A bought gun becomes "purchased", not equipped, and a second press
                        // equips it. "<type>_Gun" is also set to "Unlocked".
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                    }
                    else
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.name = "NotEnoughCash";
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Insufficient Cash", "Get contracts and earn more cash", "OK", "ok");
                        popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
                else if (priceType.Equals("gold"))
                {
                    // Same flow as the cash branch, paid through buyFromGold.
                    if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popUp.transform.SetParent(GC.gameObject.transform, false);

                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    }
                    else
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.name = "NotEnoughGold";
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Insufficient Gold", "Get contracts and earn more cash", "OK", "ok");
                        popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }


            }
            else
            {
                // Equipping only writes the new name into the type's key. The previously equipped
                // gun keeps its status, and getDataForGun shows it as equipable because it
                // compares names against the key.
                if (PlayerPrefs.GetString("Sniper_CurrentGunName") == CurrentGunName.text)
                {
                    GameObject popUp = Instantiate(GC.popup);
                    popUp.name = "equiped";
                    popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Already Equiped", CurrentGunName.text + " is already equiped", "OK", "ok");
                    popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                }
                else
                {

                    // The "equiped" status is not "unpurchased", so it still counts as owned.
                    // Which gun is equipped comes from Sniper_CurrentGunName below.
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                    PlayerPrefs.SetString("Sniper_CurrentGunName", CurrentGunName.text);
                }
            }
        }
        else if (TypeOfGun.Equals("Rifle"))
        {
            // Mirrors the sniper branch, with "Rifle_CurrentGunName" as the equipped key.
            if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
            {
                if (priceType.Equals("cash"))
                {
                    if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popUp.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                    }
                    else
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.name = "NotEnoughCash";
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Insufficient Cash", "Get contracts and earn more cash", "OK", "ok");
                        popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
                else if (priceType.Equals("gold"))
                {
                    if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        popUp.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    }
                    else
                    {
                        GameObject popUp = Instantiate(GC.popup);
                        popUp.name = "NotEnoughGold";
                        popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Insufficient Gold", "Get contracts and earn more cash", "OK", "ok");
                        popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }


            }
            else
            {
                if (PlayerPrefs.GetString("Rifle_CurrentGunName") == CurrentGunName.text)
                {
                    GameObject popUp = Instantiate(GC.popup);
                    popUp.name = "NotEnoughGold";
                    popUp.GetComponent<Zalrotro.DialogBox>().setDialog("Already Equiped", CurrentGunName.text + " is already equiped", "OK", "ok");
                    popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                }
                else
                {
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                    PlayerPrefs.SetString("Rifle_CurrentGunName", CurrentGunName.text);
                }
            }
        }
    }
}
