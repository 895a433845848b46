/*
 * Runs a skin shop screen that steps through an array of weapon models and shows the one whose
 * GameObject name matches the selection. It sets the buy, equip and restore buttons from a per-gun
 * PlayerPrefs string stored under the gun name plus "_Skin". That string moves through three
 * states: "NON" until bought, "ApplySkin" after a purchase or equip, and "SetDefault" after a
 * restore. SkinBuy, Equiped and SetToDefault write the state and UpdateUI reads it back. Prices
 * come from the GunStoreController singleton, popups go through the store UI controller, and
 * ChangeSpriteImage picks the background.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSkinUI : MonoBehaviour
{

    /// <summary>
    /// Gun the buttons act on. Equiped and SetToDefault do nothing while it is empty, and UpdateUI
    /// and both arrow handlers overwrite it.
    /// </summary>
    [HideInInspector]
    public string SelectedGunName = string.Empty;
    /// <summary>
    /// Found once in Awake and used by the button handlers to play the click, without a null check,
    /// so a ButtonClickActions object has to exist in the scene.
    /// </summary>
    ButtonClickActions ref_ButtonClickActions;
    string SelectedItemName = string.Empty;

    public GameObject PriceLable;
    public Text GunNameText;
    public Text GunNameText2;
    public Text Price;
    public Image GunBg;
    public GameObject BuyButton;
    public GameObject EquipButton;
    public GameObject RestoreButton;
    /// <summary>
    /// ChangeSpriteImage indexes 0 to 3 here and in PurchaseSprite, one slot per known rifle name,
    /// so each array needs at least four entries in that order.
    /// </summary>
    public Sprite[] DefaultSprite;
    public Sprite[] PurchaseSprite;
    public GameObject StorePanel;
    public GunStoreUICnotroller ref_GunStoreUIController;

    // new changes
    public GameObject[] WeaponArray;
    public GameObject leftArrow;
    public GameObject rightArrow;
    /// <summary>
    /// Carousel position changed only by the arrow handlers; it starts at 0.
    /// </summary>
    int weaponArrayIndex = 0;

    void Awake()
    {
        ref_ButtonClickActions = FindObjectOfType<ButtonClickActions>();
    }

    void Start()
    {
        SetInitialReference();
    }


    void SetInitialReference()
    {
       
        // Both purchase buttons start hidden, and UpdateUI then turns on whichever one the stored
        // skin state calls for.
        BuyButton.SetActive(false);
        EquipButton.SetActive(false);
        UpdateUI("Rifle M20");
    }

    void UpdateUI(string GunName)
    {

        // Every model is hidden and only the one whose name equals GunName is re-enabled, so an
        // unmatched name leaves no model shown.
        foreach(GameObject weapon in WeaponArray)
        {
            weapon.SetActive(false);
            if(weapon.gameObject.name.Equals(GunName))
            {
                weapon.SetActive(true);
            }
        }

        SelectedGunName = GunName;
        GunNameText.text = GunName;
        GunNameText2.text = GunName;
        // Price starts visible; the "ApplySkin" and "SetDefault" branches hide it again.
        Price.gameObject.SetActive(true);

        // PlayerPrefs returns an empty string for a missing key, so an unseeded gun matches none
        // of the three states and keeps whatever buttons were already active.
        if (PlayerPrefs.GetString(GunName + "_Skin").Equals("ApplySkin"))
        {
            BuyButton.SetActive(false);
            EquipButton.SetActive(false);
            Price.gameObject.SetActive(false);
            RestoreButton.SetActive(true);
            ChangeSpriteImage(SelectedGunName, "Buy");
        }
        else
        {
            if (PlayerPrefs.GetString(GunName + "_Skin").Equals("NON"))
            {
                ChangeSpriteImage(SelectedGunName, "default");
                EquipButton.SetActive(false);
                BuyButton.SetActive(true);
                // Example: a skin price of 500 produces the text "Price500$".
                Price.text = "Price" + GunStoreController.Instance.GetSkinPrice(GunName) + "$";
                RestoreButton.SetActive(false);
            }
            else
            {

                if (PlayerPrefs.GetString(GunName + "_Skin").Equals("SetDefault"))
                {
                    EquipButton.SetActive(true);
                    BuyButton.SetActive(false);
                    Price.gameObject.SetActive(false);
                    RestoreButton.SetActive(false);
                    ChangeSpriteImage(SelectedGunName, "default");
                }
            }
        }
    }

    public void LeftSelectionPressed()
    {
        rightArrow.SetActive(true);

        // Example with four weapons at index 0: pressing left gives -1, Clamp returns 0, the same
        // gun is shown again and the left arrow stays hidden.
        weaponArrayIndex--;
        weaponArrayIndex = Mathf.Clamp(weaponArrayIndex, 0, WeaponArray.Length - 1);

        SelectedGunName = WeaponArray[weaponArrayIndex].gameObject.name;
        UpdateUI(SelectedGunName);

        // Moving left always leaves a slot to the right, which is why the right arrow was
        // re-enabled above; only the first slot hides the left arrow.
        if (weaponArrayIndex == 0)
        {
            leftArrow.SetActive(false);
        }
    }

    public void RightSelectionPressed()
    {
        leftArrow.SetActive(true);

        weaponArrayIndex++;
        weaponArrayIndex = Mathf.Clamp(weaponArrayIndex, 0, WeaponArray.Length - 1);

        SelectedGunName = WeaponArray[weaponArrayIndex].gameObject.name;
        UpdateUI(SelectedGunName);

        // Mirror of the left handler: reaching the last index hides the right arrow, and the left
        // arrow was re-enabled above.
        if (weaponArrayIndex == WeaponArray.Length - 1)
        {
            rightArrow.SetActive(false);
        }
    }

    public void SkinBuy()
    {
        ref_ButtonClickActions.click();
        // The scan does not stop at a match, so every stat entry whose name matches would charge
        // and grant the skin separately.
        foreach (GunStoreController.GunStats gunstat in GunStoreController.Instance.AllGunsStat)
        {
            if (gunstat.GunName.Equals(SelectedGunName))
            {
                int total = gunstat.GunSkinPrice;
                // Affordability is checked against stored "total_cash". The price is then passed
                // negated to GameController.UpdateCash, so a price of 500 becomes
                // UpdateCash(-500).
                if (total <= PlayerPrefs.GetInt("total_cash"))
                {
                    GameController ref_GameController = FindObjectOfType<GameController>();
                    ref_GameController.UpdateCash(-total);
                    // Storing "ApplySkin" makes UpdateUI show the restore button and purchased
                    // background on later visits.
                    PlayerPrefs.SetString(gunstat.GunName + "_Skin", "ApplySkin");
                    ref_GunStoreUIController.OpenPurchasePopUp(gunstat.GunName, "SKIN");
                    ChangeSpriteImage(SelectedGunName, "Buy");
                    BuyButton.SetActive(false);
                    EquipButton.SetActive(false);
                    RestoreButton.SetActive(true);
                    Price.gameObject.SetActive(false);
                }

                else
                {
                    ref_GunStoreUIController.OpenNotEnoughMoney();
                }

            }

        }
    }

    /// <summary>
    /// Adds a " SKIN" suffix to both name texts and shows the price label only while the skin is in
    /// the "NON" state; any other state, including an empty one, hides it. The price text is
    /// written either way, for example "PRICE: 500".
    /// </summary>
    public void UpdateGunNameWithPrice(string GunName)
    {

        foreach (GunStoreController.GunStats gunstat in GunStoreController.Instance.AllGunsStat)
        {

            if (gunstat.GunName.Equals(GunName))
            {
                int total = gunstat.GunSkinPrice;
                GunNameText.text = GunName + " SKIN";
                GunNameText2.text = GunName + " SKIN";
                if (PlayerPrefs.GetString(GunName + "_Skin").Equals("ApplySkin"))
                {
                    PriceLable.SetActive(false);

                }
                else if (PlayerPrefs.GetString(GunName + "_Skin").Equals("NON"))
                {
                    PriceLable.SetActive(true);
                }
                else
                {
                    PriceLable.SetActive(false);
                }

                Price.text = "PRICE: " + total;

            }
        }
    }

    /// <summary>
    /// The background is chosen by exact name among four rifles. "Buy" selects PurchaseSprite and
    /// any other SkinType selects DefaultSprite, and an unknown name leaves GunBg's sprite
    /// unchanged.
    /// </summary>
    void ChangeSpriteImage(string GunName, string SkinType)
    {
        print("GunName" + GunName);
        if (SkinType.Equals("Buy"))
        {
            switch (GunName)
            {
                case "Rifle M20":
                    GunBg.sprite = PurchaseSprite[0];
                    break;
                case "Rifle SVD":
                    GunBg.sprite = PurchaseSprite[1];
                    break;
                case "Rifle AWM":
                    GunBg.sprite = PurchaseSprite[2];
                    break;
                case "Rifle AS50B":
                    GunBg.sprite = PurchaseSprite[3];
                    break;
            }
        }

        else
        {
            switch (GunName)
            {
                case "Rifle M20":
                    GunBg.sprite = DefaultSprite[0];
                    break;
                case "Rifle SVD":
                    GunBg.sprite = DefaultSprite[1];
                    break;
                case "Rifle AWM":
                    GunBg.sprite = DefaultSprite[2];
                    break;
                case "Rifle AS50B":
                    GunBg.sprite = DefaultSprite[3];
                    break;
            }
        }
    }

    public void NextPressed()
    {
        ref_ButtonClickActions.click();
    }

    /// <summary>
    /// Re-applies the skin by storing "ApplySkin" and switching to the purchased background,
    /// without charging cash. UpdateUI and SetToDefault show the Equip button only for the
    /// "SetDefault" state.
    /// </summary>
    public void Equiped()
    {
        ref_ButtonClickActions.click();
        if (!SelectedGunName.Equals(string.Empty))
        {
            PlayerPrefs.SetString(SelectedGunName + "_Skin", "ApplySkin");
            ref_GunStoreUIController.SkinTexturePopUp(SelectedGunName, "Skin Applied on ");
           
            ChangeSpriteImage(SelectedGunName, "Buy");
            RestoreButton.SetActive(true);
            EquipButton.SetActive(false);
            BuyButton.SetActive(false);
        }
    }

    /// <summary>
    /// Only an "ApplySkin" state is rewritten to "SetDefault"; the other branches just line the two
    /// buttons up with the state already stored. Every path then shows the default background,
    /// refreshes the name and price label, and hides Restore.
    /// </summary>
    public void SetToDefault()
    {
        ref_ButtonClickActions.click();
        if (!SelectedGunName.Equals(string.Empty))
        {
            if (PlayerPrefs.GetString(SelectedGunName + "_Skin").Equals("ApplySkin"))
            {
                PlayerPrefs.SetString(SelectedGunName + "_Skin", "SetDefault");
                ref_GunStoreUIController.SkinTexturePopUp(SelectedGunName, "Default Skin Set on ");
               
                BuyButton.SetActive(false);
                EquipButton.SetActive(true);
            }
            else if (PlayerPrefs.GetString(SelectedGunName + "_Skin").Equals("NON"))
            {
                EquipButton.SetActive(false);
                BuyButton.SetActive(true);
            }
            else if (PlayerPrefs.GetString(SelectedGunName + "_Skin").Equals("SetDefault"))
            {
                EquipButton.SetActive(true);
                BuyButton.SetActive(false);
            }
            ChangeSpriteImage(SelectedGunName, "default");
            UpdateGunNameWithPrice(SelectedGunName);
            RestoreButton.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves the skin screen by swapping back to StorePanel; no skin state is written here.
    /// </summary>
    public void DisableThis()
    {
        ref_ButtonClickActions.click();
        gameObject.SetActive(false);
        StorePanel.SetActive(true);
    }
}
