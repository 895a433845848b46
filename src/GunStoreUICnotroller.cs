/*
 * Runs the gun store screen: a carousel over WeaponArray that shows one weapon model with its
 * stats, price and remaining play time. Its buttons spend cash on grenades or play time, or
 * request an in-app purchase. Stats and prices come from the GunStoreController singleton and
 * spending goes through GameController.buyFromCash. While the stored "UnlockAll" flag holds its
 * success value, buying is blocked and items show as purchased. Result messages share the
 * PurchaseTimeUp panel with text in ItemName, and every popup opener except BuyWeapon calls
 * DisableAll first, so only one popup shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunStoreUICnotroller : MonoBehaviour {

    public Text ShotGunText;
    public Text MP5Text;
    public Text M4Text;
    public Text AK47Text;
    public Text GrenadeText;
    public Text ItemName;
    

    public GameObject NextButton;
    /// <summary>
    /// Set by AddGunTime just before OpenPurchaseTime so the popup can name the gun.
    /// </summary>
    string SelectedItemName = string.Empty;
    public GameObject SkinPanel;

    public GameObject NotEnoughMoney;
    public GameObject PurchaseTimeUp;
    public GameObject EarnedCash;
    public GameObject VideoNotAvaible;
    GameController ref_GameController;
    ButtonClickActions ref_ButtonClickActions;

    // new added
    public GameObject[] WeaponArray;
    public Text FireRateText;
    public Text DamageText;
    public Text CapacitText;
    public Text RangeText;
    public Image DamageFiller;
    public Image FireRateFiller;
    public Image CapacityFiller;
    public Image RangeFiller;
    public Text RemainingTimeText;
    public Text GunNameText;
    public Text priceText;

    public GameObject leftArrow;
    public GameObject rightArrow;
    /// <summary>
    /// Carousel position; BuyGun also uses it as the suffix of the purchase ID.
    /// </summary>
    private int weaponArrayIndex = 0;
    /// <summary>
    /// Entry on display. BuyGun and AddGunTime branch on it, and "Grenade" is handled as a separate
    /// item.
    /// </summary>
    public string CurrentGunName;

    public GameObject HideBuyButton;

    void Awake()
    {
        // Runs before ref_GameController is assigned, but UpdateCashText finds GameController
        // itself, so the cash label is filled this early.
        UpdateCashText();
        ref_GameController = FindObjectOfType<GameController>();
        ref_ButtonClickActions = FindObjectOfType<ButtonClickActions>();
    }

    #region Start
    // Use this for initialization
    void Start () {

        UpdateCurrentGunUI("Rifle M20");
	}
    #endregion

    #region UpdateCurrentGunUI

    void UpdateCurrentGunUI(string GunName)
    {
        foreach (GameObject weapon in WeaponArray)
        {

            weapon.SetActive(false);
            if (weapon.gameObject.name.Equals(GunName))
            {
                weapon.SetActive(true);
            }
        }

        CurrentGunName = GunName;

        // Stats are ints widened to float so the divisions below keep fractions: a damage of 75
        // shows "75%" and fills 0.75 of its bar.
        float FireRate = GunStoreController.Instance.GetGunFireRate(GunName);
        float Damage = GunStoreController.Instance.GetGunDamage(GunName);
        float Capacity = GunStoreController.Instance.GetGunCapcity(GunName);
        float Range = GunStoreController.Instance.GetGunRange(GunName);

        FireRateText.text = FireRate + "%";
        DamageText.text = Damage + "%";
        CapacitText.text = Capacity + "%";
        RangeText.text = Range + "%";

        FireRateFiller.fillAmount = FireRate / 100;
        DamageFiller.fillAmount = Damage / 100;
        CapacityFiller.fillAmount = Capacity / 100;
        RangeFiller.fillAmount = Range / 100;

        #region Hide Show Nessassary
        // Grenades show a stored count instead of a play-time timer.
        if (GunName.Equals("Grenade"))
        {

            if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
            {
                priceText.text = "Purchased";
            }
            else
            {
                // Example: a cost of 200 and a pack of 2 read "PAY $ 200 FOR 2 Grenade".
                priceText.text = "PAY $ " + GunStoreController.Instance.GetTotalCashToBuy(GunName) + " FOR " + GunStoreController.Instance.GrenadeCount + " Grenade";
            }




            if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
            {
                RemainingTimeText.text = "Unlimited";
                HideBuyButton.SetActive(false);
            }
            else
            {
                RemainingTimeText.text = "Total " + GunStoreController.Instance.GetGrenadeCount();
            }

            
        }
        else
        {

            if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
            {
                priceText.text = "Purchased";
            }
            else
            {
                // The minutes are not rounded: TotalBuyTime 300 shows "5 MIN" and 90 shows "1.5
                // MIN".
                priceText.text = "PAY $ " + GunStoreController.Instance.GetTotalCashToBuy(GunName) + " FOR " + (GunStoreController.Instance.GetTotalTime(GunName) / 60) + " MIN";
            }

           



            
            if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
            {
                RemainingTimeText.text = "Unlimited";
                HideBuyButton.SetActive(false);
            }
            else
            {
                // The remaining time is the player's stored seconds, formatted by
                // GetTotalRemainingTime.
                RemainingTimeText.text = "REMAINING " + GetTotalRemainingTime(GunName);
            }

        }

        #endregion


        GunNameText.text = GunName;

    }
    #endregion
    
    #region GetTotalRemainingTime
    /// <summary>
    /// Formats stored seconds as zero-padded MM:SS. For example, 125.7 gives min 2 and sec
    /// floor(5.7) = 5, so "02:05". Minutes are not capped, so 6000 gives "100:00".
    /// </summary>
    string GetTotalRemainingTime(string GunName)
    {
        float _time = GunStoreController.Instance.GetGunTime(GunName);

        float min = Mathf.Floor(_time / 60);

        float sec = Mathf.Floor(_time % 60);


        string newTime = string.Empty;

        if (Mathf.Round(min) >= 0 && Mathf.Round(min) < 10)
        {
            newTime = "0" + (Mathf.Round(min));
        }
        else
        {
            newTime = (Mathf.Round(min)).ToString();
        }

        if (Mathf.Round(sec) >= 0 && Mathf.Round(sec) < 10)
        {
            newTime += ":0" + (Mathf.Round(sec));
        }
        else
        {
            newTime += ":" + (Mathf.Round(sec));
        }

        return (newTime);
    }

        #endregion



        #region

        /// <summary>
        /// Same carousel stepping as the skin screen: decrement, clamp into the array, show that
        /// entry, and hide the left arrow at index 0.
        /// </summary>
        public void LeftSelectionPressed()
        {
            rightArrow.SetActive(true);

            weaponArrayIndex--;
            weaponArrayIndex = Mathf.Clamp(weaponArrayIndex, 0, WeaponArray.Length - 1);

            CurrentGunName = WeaponArray[weaponArrayIndex].gameObject.name;
            UpdateCurrentGunUI(CurrentGunName);

            if (weaponArrayIndex == 0)
            {
                leftArrow.SetActive(false);
            }
        Debug.Log(weaponArrayIndex);

    }

    public void RightSelectionPressed()
    {
        leftArrow.SetActive(true);

        weaponArrayIndex++;
        weaponArrayIndex = Mathf.Clamp(weaponArrayIndex, 0, WeaponArray.Length - 1);


        CurrentGunName = WeaponArray[weaponArrayIndex].gameObject.name;
        UpdateCurrentGunUI(CurrentGunName);

        if (weaponArrayIndex == WeaponArray.Length - 1)
        {
            rightArrow.SetActive(false);
        }

        Debug.Log(weaponArrayIndex);
    }

    #endregion


    #region BuyGun

    /// <summary>
    /// Does nothing while everything is unlocked. A grenade is bought with cash; a gun is requested
    /// as an in-app purchase.
    /// </summary>
    public void BuyGun()
    {
        if(PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
        {
            return;
        }
        if (ref_ButtonClickActions != null)
        {
            ref_ButtonClickActions.click();
        }
        if (CurrentGunName.Equals("Grenade"))
        {
            // Only when buyFromCash reports success is a pack added: 3 held plus a pack of 2
            // stores 5. The label, popup and cash text are then refreshed.
            if (ref_GameController.buyFromCash(GunStoreController.Instance.CashToBuyGrenade))
            {
                int _count = GunStoreController.Instance.GetGrenadeCount();
                PlayerPrefs.SetInt("GrenadeCount", _count + GunStoreController.Instance.GrenadeCount);
                UpdateCurrentGunUI(CurrentGunName);
                GrenadePurchasePopUp();
                UpdateCashText();
            }
            else
            {
                OpenNotEnoughMoney();
            }
        }
        else
        {
            foreach (GunStoreController.GunStats gun in GunStoreController.Instance.AllGunsStat)
            {

                // The purchase ID comes from the carousel index, not the gun name, so
                // WeaponArray's order decides which product each gun requests. A stored
                // "Gun_<index>" value of 1 skips the request.
                if (gun.GunName.Equals(CurrentGunName) && PlayerPrefs.GetInt("Gun_" + weaponArrayIndex) != 1)
                {

                    if (Zalrotro.IntegrationManager.Instance)
                    {
                        Zalrotro.IntegrationManager.Instance.Purchase_NonConsumable("Gun_" + weaponArrayIndex);
                    }
                  

                }

            }
        }
    }
#endregion

#region Add moe Gun playertime
/// <summary>
/// Grenade selection does nothing here. For a gun, buyFromCash(CashToBuyTime) must succeed before
/// TotalBuyTime is added to the stored seconds: 120 stored plus 300 gives 420, shown as "REMAINING
/// 07:00".
/// </summary>
public void AddGunTime()
{
        if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
        {
            return;
        }


        if (ref_ButtonClickActions != null)
    {
        ref_ButtonClickActions.click();
    }
    if (CurrentGunName.Equals("Grenade"))
    {

    }
    else
    {

        foreach (GunStoreController.GunStats gun in GunStoreController.Instance.AllGunsStat)
        {

            if (gun.GunName.Equals(CurrentGunName))
            {
                if (ref_GameController.buyFromCash(gun.CashToBuyTime))
                {
                    PlayerPrefs.SetFloat(gun.GunName + "_Time", GunStoreController.Instance.GetGunTime(gun.GunName) + gun.TotalBuyTime);
                    SelectedItemName = gun.GunName;
                    UpdateCurrentGunUI(CurrentGunName);
                    OpenPurchaseTime();
                }
                else
                {
                    OpenNotEnoughMoney();
                }
            }


        }
    }
}
#endregion

#region Play button handlet

public void PlayButtonPressed()
{
    ref_ButtonClickActions.PlaGame();
}

#endregion

#region SKIN PANEL

/// <summary>
/// Swaps the store screen for the skin panel; GunSkinUI.DisableThis re-shows its own StorePanel on
/// the way back.
/// </summary>
public void OpenSkinPanel()
{
    if (ref_ButtonClickActions != null)
    {
        ref_ButtonClickActions.click();
    }
    gameObject.SetActive(false);
    SkinPanel.SetActive(true);

}
#endregion

#region DISABLE GUN STORE

public void DisableStore()
{
    if (ref_ButtonClickActions != null)
    {
        ref_ButtonClickActions.click();
    }
    gameObject.SetActive(false);
}
#endregion

#region UPDATECASH TEXT

/// <summary>
/// Writes stored "total_cash" into GameController's cash label, looking the controller up if
/// needed; if none exists, nothing is written.
/// </summary>
public void UpdateCashText()
{
    if (ref_GameController == null)
    {
        ref_GameController = FindObjectOfType<GameController>();
        if (ref_GameController != null)
        {
            ref_GameController.cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();
        }
   
    }
    else
    {
        ref_GameController.cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();
    }
}
#endregion

#region DISABLE SKIN PANEL

public void DisableThis()
{
    if (ref_ButtonClickActions != null)
    {
        ref_ButtonClickActions.click();
    }
    DisableAll();
}

/// <summary>
/// Closes all four popups; the openers below call this first so a new popup never stacks on
/// another.
/// </summary>
void DisableAll()
{
    VideoNotAvaible.SetActive(false);
    NotEnoughMoney.SetActive(false);
    PurchaseTimeUp.SetActive(false);
    EarnedCash.SetActive(false);
}

#endregion

#region REWARDED VIDEO CLICKED

public void RewardVideoClicked()
{
    if (ref_ButtonClickActions != null)
    {
        ref_ButtonClickActions.click();
    }
    // Tries the first ad provider that reports a rewarded video ready, then the second, and shows
    // the not-available popup if neither does. Both request a 500-coin reward.
    if (Zalrotro.IntegrationManager.Instance.hasUnityAds_RewardedVideo())
    {

        // The handler is subscribed before the video is shown so that the result event reaches it.
        Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += rewardedCallback;
        Zalrotro.IntegrationManager.Instance.ShowUnityAds_RewardedVideo(Zalrotro.RewardType.Coins, 500);
    }
    else if (Zalrotro.IntegrationManager.Instance.hasChartBoostAds_RewardedVideo())
    {
        Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += rewardedCallback;
        Zalrotro.IntegrationManager.Instance.ShowChartBoost_RewardedVideo(Zalrotro.RewardType.Coins, 500);
    }
    else
    {
        OpenVideoNotAvaible();
        print("Rewarded Video not Availble");
    }
}

private void rewardedCallback(Zalrotro.RewardVideoResults _result, Zalrotro.RewardType _reward, int _value)
{
    // The handler unsubscribes on any result, so one click credits at most once and handlers do
    // not pile up over repeated clicks.
    Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack -= rewardedCallback;
    switch (_result)
    {
        // Only a completed video credits the reported value; any other result just drops the
        // handler.
        case Zalrotro.RewardVideoResults.Completed:
            GameController _gamecontroller = FindObjectOfType<GameController>();
            _gamecontroller.UpdateCash(_value);
            break;
    }

}



public void OpenVideoNotAvaible()
{
    DisableAll();
    VideoNotAvaible.SetActive(true);
}

#endregion

#region OPEN NOT ENOUGH MONEY POPUP

public void OpenNotEnoughMoney()
{
    DisableAll();
    NotEnoughMoney.SetActive(true);
}

#endregion

#region Purchase time popup

public void OpenPurchaseTime()
{
    DisableAll();
    // SelectedItemName was set by AddGunTime just before this call.
    ItemName.text = "WEAPON PLAY TIME ADDED ON " + SelectedItemName;
    PurchaseTimeUp.SetActive(true);
}

#endregion
#region Purchase time popup

public void GrenadePurchasePopUp()
{
    DisableAll();
    ItemName.text = "2 Grenade have been added into your inventory!";
    PurchaseTimeUp.SetActive(true);
}

#endregion

#region Purchase Time popup
public void OpenPurchasePopUp(string GuName, string msg)
{
    DisableAll();
    // Example: msg "SKIN" and gun "Rifle AWM" read "SKIN Purchases on Rifle AWM".
    ItemName.text = msg + " Purchases on " + GuName;
    PurchaseTimeUp.SetActive(true);
}
#endregion

public void BuyWeapon()
{
    ItemName.text = "Inventory should not be Empty!";
    PurchaseTimeUp.SetActive(true);
}

#region Purchase Time popup
public void SkinTexturePopUp(string GunName, string msg)
{
    DisableAll();
    // Example: msg "Skin Applied on " and gun "Rifle SVD" read "Skin Applied on Rifle SVD
    // Successful".
    ItemName.text = msg + GunName + " Successful";
    PurchaseTimeUp.SetActive(true);
}
#endregion

#region REWARED CASH POPUP HANDLER

public void OpenEarnedCash()
{
    DisableAll();
    // Adds a flat 500 straight to stored "total_cash" rather than through GameController, then
    // refreshes the label from the stored value.
    int _currentCash = PlayerPrefs.GetInt("total_cash");
    PlayerPrefs.SetInt("total_cash", _currentCash + 500);
    UpdateCashText();
    EarnedCash.SetActive(true);
}

#endregion

}
