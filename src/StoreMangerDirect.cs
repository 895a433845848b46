/*
 * Drives a weapon store screen: arrow buttons step through WeaponArray, the chosen weapon is shown
 * alone with its stats, and the price label shows a buy price or "equipped". Stats come from
 * GunStoreController by weapon name and are shown as percentages and fill bars. Buying goes
 * through IntegrationManager with product id "gun_" plus the array index, and a successful result
 * saves an ownership flag in PlayerPrefs under the same key that CurrentGunStatus reads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;

public class StoreMangerDirect : MonoBehaviour
{

    public GameObject leftArrow;
    public GameObject rightArrow;


    public string CurrentGunName;
    public int CurrentGunIndex;

    public GameObject HideBuyButton;
    public GameObject SelectButton;

    /// <summary>
    /// Current position in WeaponArray; it is also the number in the "gun_N" product and
    /// PlayerPrefs keys, so array order must match product numbering.
    /// </summary>
    int weaponArrayIndex;
    public GameObject[] WeaponArray;

    public Text FireRateText;
    public Text DamageText;
    public Text CapacitText;
    public Text RangeText;

    public UnityEngine.UI.Image DamageFiller;
    public UnityEngine.UI.Image FireRateFiller;
    public UnityEngine.UI.Image CapacityFiller;
    public UnityEngine.UI.Image RangeFiller;


    public Text RemainingTimeText;
    public Text GunNameText;
    public Text priceText;
    void Start() {
        // The index starts at 0, the starting weapon, which CurrentGunStatus always reports as
        // equipped when its flag is 0.
        priceText.text = "equipped";
    }

    void Update()
    {

    }
    public void LeftSelectionPressed()
    {


        rightArrow.SetActive(true);

        weaponArrayIndex = weaponArrayIndex - 1;
        // Clamping keeps the index valid on repeated presses: at 0 it goes to -1 and clamps back
        // to 0.
        weaponArrayIndex = Mathf.Clamp(weaponArrayIndex, 0, WeaponArray.Length - 1);
        CurrentGunName = WeaponArray[weaponArrayIndex].gameObject.name;
        CurrentGunIndex = weaponArrayIndex;

        UpdateCurrentGunUI(CurrentGunName);

        if (weaponArrayIndex == 0)
            leftArrow.SetActive(false);
        CurrentGunStatus(weaponArrayIndex);
        Debug.Log(weaponArrayIndex);
    }

    public void RightSelectionPressed()
    {



        leftArrow.SetActive(true);



        weaponArrayIndex = weaponArrayIndex + 1;
        weaponArrayIndex = Mathf.Clamp(weaponArrayIndex, 0, WeaponArray.Length - 1);
        CurrentGunName = WeaponArray[weaponArrayIndex].gameObject.name;
        CurrentGunIndex = weaponArrayIndex;

        UpdateCurrentGunUI(CurrentGunName);



        // Mirrors the left case: at the last entry the right arrow hides.
        if (weaponArrayIndex == WeaponArray.Length - 1)
            rightArrow.SetActive(false);
        CurrentGunStatus(weaponArrayIndex);
        Debug.Log(weaponArrayIndex);
    }

    void UpdateCurrentGunUI(string GunName)
    {

        // Every weapon is hidden, then any whose name matches is shown, so duplicate names would
        // all appear together.
        foreach (GameObject item in WeaponArray)
        {
            item.SetActive(false);
            if (item.gameObject.name.Equals(GunName))
            {
                item.SetActive(true);

            }
        }


        CurrentGunName = GunName;

        float _FireRate = GunStoreController.Instance.GetGunFireRate(GunName);
        float _Damage = GunStoreController.Instance.GetGunDamage(GunName);
        float _Capacity = GunStoreController.Instance.GetGunCapcity(GunName);
        float _GunRange = GunStoreController.Instance.GetGunRange(GunName);

        GunNameText.text = (GunName);

        FireRateText.text = (_FireRate + ("%"));

        DamageText.text = (_Damage + ("%"));

        CapacitText.text = (_Capacity + ("%"));

        RangeText.text = (_GunRange + ("%"));

        // Stats are taken as values out of 100: a fire rate of 75 shows "75%" and fills the bar to
        // 0.75.
        FireRateFiller.fillAmount = _FireRate / 100;
        DamageFiller.fillAmount = _Damage / 100;
        CapacityFiller.fillAmount = _Capacity / 100;
        RangeFiller.fillAmount = _GunRange / 100;
    }

    public void OnBuyClick()
    {
        if (Zalrotro.IntegrationManager.Instance)
        {
            // Subscribes before starting the purchase so the result callback is in place when it
            // arrives; without IntegrationManager nothing is bought and only the log line runs.
            IntegrationManager.Instance.OnItemPurchased += onPurchaseCallback;
            IntegrationManager.Instance.Purchase_NonConsumable("gun_" + weaponArrayIndex);
        }
        print("Item Being Purchase Gun_" + weaponArrayIndex);
    }
    void onPurchaseCallback( bool _result,string _productID ){
        // Unsubscribes on each result so the handler added by one click runs once for that
        // purchase.
        IntegrationManager.Instance.OnItemPurchased -= onPurchaseCallback;
        CurrentGunStatus(weaponArrayIndex);
        if (_result)
        {
            switch (_productID)
            {
                // Only ids gun_1, gun_2 and gun_3 set a flag here; any other id leaves PlayerPrefs
                // unchanged.
                case "gun_1":
                    PlayerPrefs.SetInt("gun_1", 1);
                    break;
                case "gun_2":
                    PlayerPrefs.SetInt("gun_2", 1);
                    break;
                case "gun_3":
                    PlayerPrefs.SetInt("gun_3", 1);
                    break;
            }           
        }

    }
    /// <summary>
    /// Reads flag "gun_N"; 0 means not owned. Index 0 shows "equipped" when unowned, indexes 1 to 4
    /// show "Buy" plus a localized price when unowned and hide SelectButton, owned ones show
    /// "equipped", and any other index changes nothing.
    /// </summary>
    public void CurrentGunStatus(int index)
    {
        switch (index)
        {
            case 0:
                if (PlayerPrefs.GetInt("gun_" + index) == 0 && index == 0)
                {
                    priceText.text = "equipped";
                }

                else
                {

                }
                break;
            case 1:
                if ((PlayerPrefs.GetInt("gun_" + index) == 0) && (index == 1))
                {
                    if (Zalrotro.IntegrationManager.Instance)
                    {
                        // Falls back to plain "Buy" below when IntegrationManager is absent, since
                        // no localized price can be fetched.
                        priceText.text = "Buy " + Zalrotro.IntegrationManager.Instance.getLocalizePrice("gun_" + index);
                    }
                    else
                    {
                        priceText.text = "Buy";
                    }
                    SelectButton.SetActive(false);

                }


                else
                {
                    priceText.text = "equipped";

                }


                break;
            case 2:
                if ((PlayerPrefs.GetInt("gun_" + index) == 0) && (index == 2))
                {
                    if (Zalrotro.IntegrationManager.Instance)
                    {

                        priceText.text = "Buy " + Zalrotro.IntegrationManager.Instance.getLocalizePrice("gun_" + index);
                    }
                    else
                    {
                        priceText.text = "Buy";
                    }
                    SelectButton.SetActive(false);

                }


                else
                {
                    priceText.text = "equipped";

                }


                break;
            case 3:
                if ((PlayerPrefs.GetInt("gun_" + index) == 0) && (index == 3))
                {
                    if (Zalrotro.IntegrationManager.Instance)
                    {

                        priceText.text = "Buy " + Zalrotro.IntegrationManager.Instance.getLocalizePrice("gun_" + index);
                    }
                    else
                    {
                        priceText.text = "Buy";
                    }
                    SelectButton.SetActive(false);

                }


                else
                {
                    priceText.text = "equipped";

                }


                break;
            case 4:
                if ((PlayerPrefs.GetInt("gun_" + index) == 0) && (index == 4))
                {
                    if (Zalrotro.IntegrationManager.Instance)
                    {
                        priceText.text = "Buy " + Zalrotro.IntegrationManager.Instance.getLocalizePrice("gun_" + index);
                    }
                    else
                    {
                        priceText.text = "Buy";
                    }
                    SelectButton.SetActive(false);

                }


                else
                {
                    priceText.text = "equipped";

                }

                break;



        }

    }

}
