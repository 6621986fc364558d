/*
 * Sets up the app at launch, then moves on to Home. On Android it reads a platform code from the
 * Java side and chooses the store product IDs and download link for UnlockManager; other platforms
 * skip that step. After a short pause it applies the saved audio setting and music volume.
 * LoadNext waits on isSucceed, then loads Home five seconds later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using ShareSpace;

public class LaunchSceneScript : MonoBehaviour {


	private bool isSucceed;



	#region Settings
	[Header("Download link")]
	public string ios_link = string.Empty;
	public string gp_link = string.Empty;
	public string amazon_link = string.Empty;


	[Header("Other")]
    [Range(0.1f, 1f)]
    public float bgVolume = 1f;
	#endregion

	IEnumerator Start () {
        ModuleManager.Instance.EnterModule("dailycare1.0_studio",false);

        Application.targetFrameRate = 60;

		Input.multiTouchEnabled = false;
		if (Application.platform ==  RuntimePlatform.Android) {
			// GP selects the first ID set with gp_link; any other code gets the second set with
			// amazon_link.
			int platformCode = AndroidHelper.getIapManagerAndroidObject().GetStatic<int>("platformCode");

			if(platformCode == (int)AnalyticsPlatform.GP)
			{
				UnlockManager.full_version = "net.dorlavik.my_soccer_sis.unlockall".Trim();
				UnlockManager.all_decoration = "net.dorlavik.my_soccer_sis.decorations".Trim();
				UnlockManager.all_level = "net.dorlavik.my_soccer_sis.levels".Trim();
				UnlockManager.no_ads = "net.dorlavik.my_soccer_sis.noads".Trim();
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
        ModuleManager.Instance.EnterModule("dailycare1.0_studio",false);
        // The stored int is 1 or 0, which gives full volume or silence.
        AudioListener.volume = PlayerPrefs.GetInt("audio", 1);
        AudioManager.Instance.bgMusicVolume = bgVolume;
        isSucceed = true;

        StartCoroutine(LoadNext());
	}

    private IEnumerator LoadNext(){
        while (!isSucceed) {
            yield return null;
		}

        yield return new WaitForSeconds (5f);
        Loading loading = Instantiate(Resources.Load<Loading>("Loading2"));
        loading.showLoadingAlways = false;
        loading.nextScene = "Home";

    }



}
