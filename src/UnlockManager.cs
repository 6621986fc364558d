using UnityEngine;

/// <summary>
/// What is open: the store product ids and what was bought, the map stages opened by the levels,
/// the scenes opened by a video, and the rate-us state. All of it is kept in PlayerPrefs.
/// </summary>
public class UnlockManager
{
    private static UnlockManager m_instance;

    public static UnlockManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UnlockManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Product ids: C.cs has no iOS set, so the GP set is the default; the start-up replaces them
    /// on Android.
    /// </summary>
    public static string full_version = C.IAPID_ALL_GP;
    public static string all_decoration = C.IAPID_PACK_DECORATION_GP;
    public static string all_level = C.IAPID_PACK_LEVEL_GP;
    public static string no_ads = C.IAPID_PACK_NOADS_GP;
    public static string downloadLink = string.Empty;

    /// <summary>
    /// The levels add one to it when finished; it is the "rateus" pref itself, so it goes on
    /// counting after a restart and follows a reset of the pref.
    /// </summary>
    public static int sixrateus
    {
        get { return PlayerPrefs.GetInt("rateus"); }
        set { PlayerPrefs.SetInt("rateus", value); }
    }

    private const int MAP_STAGE_COUNT = 6;
    private const string KEY_MAP_SHOWN = "map_level_shown";
    private const string KEY_RATEUSED = "rateused";
    private const string KEY_PURCHASED = "purchased_";
    private const string KEY_MAP_SCENE = "map_scene_unlocked_";

    /// <summary>
    /// Stage 1 is always open; stage n is open when "lv2" … "lvn" are all set (modules 1 … n-1
    /// finished). A stage opened since the map last showed is left in sharedData "UnlockedMap" with
    /// "LevelComplete" for the map.
    /// </summary>
    public int GetUnlockMapLevel()
    {
        int level = 1;
        while (level < MAP_STAGE_COUNT && PlayerPrefs.GetInt("lv" + (level + 1)) == 1)
        {
            level++;
        }
        int shown = PlayerPrefs.GetInt(KEY_MAP_SHOWN, 1);
        if (level != shown)
        {
            PlayerPrefs.SetInt(KEY_MAP_SHOWN, level);
            PlayerPrefs.Save();
            if (level > shown)
            {
                BasePageManager.sharedData["UnlockedMap"] = level;
                BasePageManager.sharedData["LevelComplete"] = true;
            }
        }
        return level;
    }

    public void ResetMapLevel()
    {
        for (int i = 2; i <= 7; i++)
        {
            PlayerPrefs.DeleteKey("lv" + i);
        }
        PlayerPrefs.DeleteKey(KEY_MAP_SHOWN);
        PlayerPrefs.Save();
    }

    public bool GetMapSceneUnlockStatus(string id)
    {
        return IsPurchased(full_version) || IsPurchased(all_level) || PlayerPrefs.GetInt(KEY_MAP_SCENE + id) == 1;
    }

    public void SaveMapSceneUnlocked(string id)
    {
        PlayerPrefs.SetInt(KEY_MAP_SCENE + id, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The locked tools and icons are decorations: open with the full version or the decorations.
    /// </summary>
    public bool GetContentUnlockStatus()
    {
        return IsPurchased(full_version) || IsPurchased(all_decoration);
    }

    /// <summary>
    /// Records a paid product and tells the pages what it opened: the full version opens levels
    /// and content, the levels pack the levels, the decorations pack the content.
    /// </summary>
    public void OnPurchased(string productId)
    {
        PlayerPrefs.SetInt(KEY_PURCHASED + productId, 1);
        PlayerPrefs.Save();
        if (productId == full_version || productId == all_level)
        {
            Messenger.DispatchEvent("event_unlock_level");
        }
        if (productId == full_version || productId == all_decoration)
        {
            Messenger.DispatchEvent("event_unlock_content");
        }
    }

    public bool GetRateused()
    {
        return PlayerPrefs.GetInt(KEY_RATEUSED) == 1;
    }

    public void SaveRateused()
    {
        PlayerPrefs.SetInt(KEY_RATEUSED, 1);
        PlayerPrefs.Save();
    }

    private bool IsPurchased(string productId)
    {
        return PlayerPrefs.GetInt(KEY_PURCHASED + productId) == 1;
    }
}
