/*
 * Holds the gun stats table and acts as a singleton that other screens reach through Instance. The
 * first instance survives scene loads and later ones are destroyed in Awake. On Awake it seeds
 * PlayerPrefs for each gun: play time in seconds under the name plus "_Time", and skin state under
 * the name plus "_Skin". The lookup methods scan AllGunsStat by name, grenades are kept in a
 * separate PlayerPrefs integer, and the rewarded-cash callback is forwarded to the store UI.
 */
using UnityEngine;

public class GunStoreController : MonoBehaviour
{

    /// <summary>
    /// One row per purchasable item. GunName is the key for every lookup and PlayerPrefs entry, and
    /// the UI screens compare it against weapon GameObject names, so names need to be unique and
    /// match those objects.
    /// </summary>
    [System.Serializable]
    public class GunStats
    {
        public string GunName = string.Empty;
        /// <summary>
        /// Seconds of play time added by one purchase; the store screen divides it by 60 to show
        /// minutes.
        /// </summary>
        public float TotalBuyTime;
        public int CashToBuyTime;
        public int GunSkinPrice;
        public int Damage;
        public int FireRate;
        public int Capacity;
        public int Range;
    }

    public GunStats[] AllGunsStat;
    public int GrenadeCount;
    public int CashToBuyGrenade;
    /// <summary>
    /// Static, so it is shared by every instance for the whole run; the first Awake sets it and
    /// each later instance takes the Destroy branch.
    /// </summary>
    static bool ObjCreated;

   

    //____________________________________________Main_____________________
    public static GunStoreController _Instance = null;
    public static GunStoreController Instance
    {
        get
        {
            // The lookup result is cached. If the cached object is destroyed, Unity's overloaded
            // == reports it as null and a new search runs.
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(GunStoreController)) as GunStoreController;
            }
            return _Instance;
        }
    }

    //___________________________________________________________________

    public GunStoreUICnotroller ref_GunStoreUI;

    void Awake()
    {
        if (!ObjCreated)
        {
                      
            DontDestroyOnLoad(this.gameObject);
            ObjCreated = true;
        }
        else
        {
            Destroy(this.gameObject);
        }

        SetInitailReferneces();
    }

    #region Start
    // Use this for initialization
    void Start()
    {
        if (ref_GunStoreUI == null)
        {
            ref_GunStoreUI = FindObjectOfType<GunStoreUICnotroller>();
        }
    }
    #endregion

    #region SetInitialReferences

    void SetInitailReferneces()
    {
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            // A present "_Time" key marks a gun as already seeded. A new gun starts at 0 seconds
            // with skin state "NON", which GunSkinUI treats as unbought.
            if (!PlayerPrefs.HasKey(gun.GunName + "_Time"))
            {
                PlayerPrefs.SetFloat(gun.GunName + "_Time", 0);
                PlayerPrefs.SetString(gun.GunName + "_Skin", "NON");
            }
            else
            {
                // The unlock grant runs only while "UnlockWeapon" is not "Done", and the block
                // below sets it to "Done", so the grant happens once. Only guns seeded on an
                // earlier run receive it, because a gun seeded in this pass took the branch above.
                if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull") && !PlayerPrefs.GetString("UnlockWeapon").Equals("Done"))
                {

                    PlayerPrefs.SetFloat(gun.GunName + "_Time", 50000000);
                    PlayerPrefs.SetString(gun.GunName + "_Skin", "ApplySkin");

                }

            }
        }

        if (PlayerPrefs.GetString("UnlockAll").Equals("Secessfull"))
        {
            PlayerPrefs.SetString("UnlockWeapon", "Done");
        }

    }
    #endregion

    #region AllWeaponsUnlocked
    public void AllWeaponsUnlocked()
    {

    }
    #endregion



  
  

    #region SetGrenade

    public void ConsumeGrenade()
    {

        // The stored count never goes negative: 3 becomes 2, while 1 and 0 both store 0.
        int _currentGrenades = GetGrenadeCount();

        _currentGrenades--;

        if (_currentGrenades > 0)
        {
            PlayerPrefs.SetInt("GrenadeCount", _currentGrenades);
        }
        else
        {
            PlayerPrefs.SetInt("GrenadeCount",0);
        }
    }
    #endregion

    #region GET GRENADE

    public int GetGrenadeCount()
    {
        // A missing key yields 0, so a player who never bought grenades has none.
        return PlayerPrefs.GetInt("GrenadeCount");
    }

    #endregion
    #region GetGunTime

    public float GetGunTime(string GunName)
    {
        return PlayerPrefs.GetFloat(GunName + "_Time");
    }
    #endregion

    #region GetSkinPrice

    public int GetSkinPrice(string GunName)
    {
        int Price = 0;
        // Like the other getters below, the scan does not stop at a match, so with duplicate names
        // the last entry wins; an unknown name returns the initial 0.
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                Price = gun.GunSkinPrice;
            }
        }

        return Price;
    }
    #endregion

    #region GetGunDamage
    public int GetGunDamage(string GunName)
    {
        int damage = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                damage = gun.Damage;
            }
        }

        return damage;
    }
    #endregion

    #region GetGunFireRate

    public int GetGunFireRate(string GunName)
    {
        int fireRate = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                fireRate = gun.FireRate;
            }
        }

        return fireRate;
    }
    #endregion

    #region GetGunCapcity

    public int GetGunCapcity(string GunName)
    {
        int Cap = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                Cap = gun.Capacity;
            }
        }

        return Cap;
    }

    #endregion


    #region GetGunRange

    public int GetGunRange(string GunName)
    {
        int Range = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                Range = gun.Range;
            }
        }

        return Range;
    }

    #endregion
    
    #region GetTotalCasToBuy
     
    public int GetTotalCashToBuy(string GunName)
    {
        int cashToBuy = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                cashToBuy = gun.CashToBuyTime;
            }
        }

        return cashToBuy;
    }
    #endregion 
    
    #region GetBuyTime

    public int GetBuyTime(string GunName)
    {
        int buyTime = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                // Reads CashToBuyTime, the same field GetTotalCashToBuy returns.
                buyTime = gun.CashToBuyTime;
            }
        }

        return buyTime;
    }
    #endregion 
    
    #region GetTotalTalTime

    /// <summary>
    /// Returns the per-purchase duration from the table, not the player's remaining time, which
    /// GetGunTime reads from PlayerPrefs.
    /// </summary>
    public float GetTotalTime(string GunName)
    {
        float Time = 0;
        foreach (GunStoreController.GunStats gun in AllGunsStat)
        {
            if (gun.GunName.Equals(GunName))
            {
                Time = gun.TotalBuyTime;
            }
        }

        return Time;
    }
    #endregion


    #region Store DOUBLE CASH BUTTON HANDLER
    public void OpenRewardVideoCallBack()
    {
        // The store UI is searched for again here if Start found none, so the forward to
        // OpenEarnedCash, which credits the reward, has a target.
        if (ref_GunStoreUI == null)
        {
            ref_GunStoreUI = FindObjectOfType<GunStoreUICnotroller>();
        }
        ref_GunStoreUI.OpenEarnedCash();
    }



    #endregion

}
