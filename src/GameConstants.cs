/*
 * Wraps fixed PlayerPrefs keys behind static getters and setters. The keys hold kill counters, a
 * contract count, daily-mission state, and cash, gold and level values that this class only reads.
 * Daily kill counters take a signed increment, lifetime "Game_" counters add exactly one per call,
 * and resetDailyPrefs brings the daily counters back to zero. Constructing an instance seeds any
 * missing keys; without that, the getters fall back to PlayerPrefs' defaults of 0 or an empty
 * string.
 */
using UnityEngine;

public class GameConstants
{


    /// <summary>
    /// Each key is written only when absent, so existing progress survives repeated construction.
    /// </summary>
    public GameConstants ()
	{
        if (!PlayerPrefs.HasKey ("Daily_Chiefs_kills"))
            PlayerPrefs.SetInt ("Daily_Chiefs_kills", 0);

        if (!PlayerPrefs.HasKey ("Daily_Soldiers_kills"))
            PlayerPrefs.SetInt ("Daily_Soldiers_kills", 0);

        if (!PlayerPrefs.HasKey ("Daily_Rangers_kills"))
            PlayerPrefs.SetInt ("Daily_Rangers_kills", 0);

        if (!PlayerPrefs.HasKey ("Daily_Enemy_kills"))
            PlayerPrefs.SetInt ("Daily_Enemy_kills", 0);

        if (!PlayerPrefs.HasKey ("Game_Chiefs_kills"))
            PlayerPrefs.SetInt ("Game_Chiefs_kills", 0);

        if (!PlayerPrefs.HasKey ("Game_Soldiers_kills"))
            PlayerPrefs.SetInt ("Game_Soldiers_kills", 0);

        if (!PlayerPrefs.HasKey ("Game_Rangers_kills"))
            PlayerPrefs.SetInt ("Game_Rangers_kills", 0);

        if (!PlayerPrefs.HasKey ("Game_Enemy_kills"))
            PlayerPrefs.SetInt ("Game_Enemy_kills", 0);

        if (!PlayerPrefs.HasKey ("Game_Contracts"))
            PlayerPrefs.SetInt ("Game_Contracts", 0); 

        // The daily mission starts as "NotDone" so string comparisons elsewhere see a defined
        // state.
        if (!PlayerPrefs.HasKey ("Game_Daily_Mission"))
            PlayerPrefs.SetString ("Game_Daily_Mission", "NotDone");
    }

    public static int getDailyChiefs ()
    {
        return PlayerPrefs.GetInt ("Daily_Chiefs_kills");
    }

    /// <summary>
    /// Adds inc to the stored count, and a negative inc lowers it. For example, a stored 4 with inc
    /// 3 becomes 7.
    /// </summary>
    public static void setDailyChiefs (int inc)
    {
        int prev = getDailyChiefs ();
        PlayerPrefs.SetInt ("Daily_Chiefs_kills", prev + inc);
    }

    public static int getDailySoldiers ()
    {
        return PlayerPrefs.GetInt ("Daily_Soldiers_kills");
    }

    public static void setDailySoldiers (int inc)
    {
        int prev = getDailySoldiers ();
        PlayerPrefs.SetInt ("Daily_Soldiers_kills", prev + inc);
    }

    public static int getDailyRangers ()
    {
        return PlayerPrefs.GetInt ("Daily_Rangers_kills");
    }

    public static void setDailyRangers (int inc)
    {
        int prev = getDailyRangers ();
        PlayerPrefs.SetInt ("Daily_Rangers_kills", prev + inc);
    }

    public static int getDailyEnemy ()
    {
        return PlayerPrefs.GetInt ("Daily_Enemy_kills");
    }

    public static void setDailyEnemy (int inc)
    {
        int prev = getDailyEnemy ();
        PlayerPrefs.SetInt ("Daily_Enemy_kills", prev + inc);
    }

    /// <summary>
    /// Each daily counter gets its own negated value added. For example, 7 + (-7) leaves 0, so
    /// every daily counter ends at zero.
    /// </summary>
    public static void resetDailyPrefs ()
    {
        setDailySoldiers (getDailySoldiers () * -1);
        setDailyChiefs (getDailyChiefs () * -1);
        setDailyRangers (getDailyRangers () * -1);
        setDailyEnemy (getDailyEnemy () * -1);

        // Resets "DailyTaskAll", which is a separate key from "Game_Daily_Mission"; that key is
        // not touched here.
        PlayerPrefs.SetString ("DailyTaskAll", "NotDone");
    }

    public static int getGameChiefs ()
    {
        return PlayerPrefs.GetInt ("Game_Chiefs_kills");
    }

    /// <summary>
    /// Takes no argument and always adds one, for example 5 becomes 6. The other "Game_" setters
    /// work the same way.
    /// </summary>
    public static void setGameChiefs ()
    {
        int prev = getGameChiefs ();
        PlayerPrefs.SetInt ("Game_Chiefs_kills", prev + 1);
    }

    public static int getGameSoldiers ()
    {
        return PlayerPrefs.GetInt ("Game_Soldiers_kills");
    }

    public static void setGameSoldiers ()
    {
        int prev = getGameSoldiers ();
        PlayerPrefs.SetInt ("Game_Soldiers_kills", prev + 1);
    }

    public static int getGameRangers ()
    {
        return PlayerPrefs.GetInt ("Game_Rangers_kills");
    }

    public static void setGameRangers ()
    {
        int prev = getGameRangers ();
        PlayerPrefs.SetInt ("Game_Rangers_kills", prev + 1);
    }

    public static int getGameEnemy ()
    {
        return PlayerPrefs.GetInt ("Game_Enemy_kills");
    }

    public static void setGameEnemy ()
    {
        int prev = getGameEnemy ();
        PlayerPrefs.SetInt ("Game_Enemy_kills", prev + 1);
    }

    public static int getGameContracts ()
    {
        return PlayerPrefs.GetInt ("Game_Contracts");
    }

    /// <summary>
    /// Adds one to the lifetime contract count, as the "Game_" kill setters do.
    /// </summary>
    public static void setGameContracts ()
    {
        int prev = getGameContracts ();
        PlayerPrefs.SetInt ("Game_Contracts", prev + 1);
    }

    public static string getDailyMission ()
    {
        return PlayerPrefs.GetString ("Game_Daily_Mission");
    }

    /// <summary>
    /// Stores the given string as-is, with no check against the values compared elsewhere.
    /// </summary>
    public static void setDailyMission (string value)
    {
        PlayerPrefs.SetString ("Game_Daily_Mission", value);
    }

    /// <summary>
    /// "total_cash", "total_gold" and "curr_lvl" are only read in this class. They return 0 when
    /// never written.
    /// </summary>
    public static int getTotalCash ()
    {
        return PlayerPrefs.GetInt ("total_cash");
    }

    public static int getTotalGold ()
    {
        return PlayerPrefs.GetInt ("total_gold");
    }

    public static int getPlayerLevel ()
    {
        return PlayerPrefs.GetInt ("curr_lvl");
    }

}
