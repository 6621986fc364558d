/*
 * Map scene page. Init sets the audio volume and the view controller; once loading is removed, the
 * page shows the menus, may show a rate prompt and enters the map module.
 */
using UnityEngine;
using System.Collections;

public class MapSceneScript : GamePageManager
{
    public MapViewController viewController;
    public static int m_BackTimes = 0;

    // Use this for initialization
    protected override void Init()
    {
        AudioManager.Instance.volume = 1f;
        viewController.Init();
    }

    protected override void OnLoadingRemoved()
    {
        viewController.StartCoroutine(viewController.ShowMenus());

        // The prompt needs the LevelComplete key, at least six trips counted by
        // MapViewController.LoadLevel, and no earlier rating; the counter is reset when the prompt
        // is shown.
        if (BasePageManager.sharedData.ContainsKey("LevelComplete") && m_BackTimes >= 6 && !UnlockManager.instance.GetRateused())
        {
            m_BackTimes = 0;
            StartCoroutine(ShowRateUs());
        }
        ModuleManager.Instance.EnterModule("dailycare1.0_map", false);

    }

    IEnumerator ShowRateUs()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        // The popup is parented to the Canvas-tagged object and centred at its origin.
        RateUsPopUp rateUs = Instantiate(Resources.Load<RateUsPopUp>("RateUsPopUp"));
        rateUs.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        rateUs.transform.localScale = Vector3.one;
        rateUs.transform.localPosition = Vector3.zero;
    }

    protected override void OnUnlockContents()
    {
    }

    protected override void OnUnlockLevels()
    {
    }


}
