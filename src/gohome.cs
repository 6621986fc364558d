/*
 * Startup scene script. After a short delay it starts a five-second timer to load Home. On Android
 * it picks in-app purchase ids and a download link according to the platformCode reported by the
 * Android IAP object. It then enters the studio module and restores the saved audio setting.
 */
using UnityEngine;
using System.Collections;

public class gohome : MonoBehaviour {
    public string ios_link = string.Empty;
    public string gp_link = string.Empty;
    public string amazon_link = string.Empty;
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.12f);

        StartCoroutine(loadhome());
        if (Application.platform == RuntimePlatform.Android)
        {
            // Read as a static int field from the Android-side object returned by AndroidHelper.
            int platformCode = AndroidHelper.getIapManagerAndroidObject().GetStatic<int>("platformCode");
            if (platformCode == (int)AnalyticsPlatform.GP)
            {
                UnlockManager.full_version = "net.dorlavik.my_soccer_sis.unlockall".Trim();
                UnlockManager.all_decoration = "net.dorlavik.my_soccer_sis.decorations".Trim();
                UnlockManager.all_level = "net.dorlavik.my_soccer_sis.levels".Trim();
                UnlockManager.no_ads = "net.dorlavik.my_soccer_sis.noads".Trim();
                // The link fields are set in the Inspector; Trim strips surrounding whitespace.
                UnlockManager.downloadLink = gp_link.Trim();
            }
            else
            {
                UnlockManager.full_version = "net.dorlavik.my_soccersis.unlockall".Trim();
                UnlockManager.all_decoration = "net.dorlavik.my_soccersis.decorations".Trim();
                UnlockManager.all_level = "net.dorlavik.my_soccersis.levels".Trim();
                UnlockManager.no_ads = "net.dorlavik.my_soccersis.noads".Trim();
                UnlockManager.downloadLink = amazon_link.Trim();
            }
        }

        yield return new WaitForSeconds(0.12f);

        ModuleManager.Instance.EnterModule("dailycare1.0_studio", false);
        // The saved "audio" value defaults to 1 (full volume) when unset, and is applied as the
        // global listener volume.
        AudioListener.volume = PlayerPrefs.GetInt("audio", 1);
        AudioManager.Instance.bgMusicVolume = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator loadhome()
    {
        // Runs alongside the rest of Start; the Loading prefab is created five seconds later, with
        // showLoadingAlways turned off.
        yield return new WaitForSeconds(5);
        Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
        loading.showLoadingAlways = false;
        loading.nextScene = "Home";

    }
}
