// Scene locks, the shop, the rewarded video, the interstitial pause and the locked icons.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts from a built Module2 scene that has a locked cast tool and two locked icons,
/// one of them inactive. The fields keep those objects so the asserts can read their lock state
/// after the pop-up, video or purchase has run.
/// </summary>
public class LockTests : GameTest
{
    module2Sence page;
    ToolIconButton icon, hiddenIcon;
    CollisionTriggerTool cast;
    /// <summary>
    /// Only the callback given to ShowSceneLock sets this, so it stays false unless the scene lock
    /// grants the scene.
    /// </summary>
    bool opened;

    /// <summary>
    /// The PluginManager singleton, whose recorded requests (videoRequests, purchases, alerts) and
    /// whose flags (videoAvailable, paidProducts) the tests read and set.
    /// </summary>
    static PluginManager Plugin { get { return PluginManager.Instance; } }

    public LockTests()
    {
        Scenes.LockPrefabs();
        Scenes.Build("Module2", () =>
        {
            Transform canvas = Scenes.CameraAndCanvas();
            page = Scenes.Add<module2Sence>("page");
            page.castUI = Scenes.Add<RectTransform>("castUI", canvas);
            icon = Scenes.Add<ToolIconButton>("icon", page.castUI);
            hiddenIcon = Scenes.Add<ToolIconButton>("hidden", page.castUI);
            // The icon is inactive, so the purchase test also shows that unlocking reaches icons
            // that are not active.
            hiddenIcon.gameObject.SetActive(false);
            icon.isLocked = hiddenIcon.isLocked = true;
            // The cast object carries a UGUIDrag beside its CollisionTriggerTool, and the tests
            // read UGUIDrag.enabled to see whether the lock blocks dragging.
            cast = page.cast = Scenes.Obj("cast", canvas, typeof(RectTransform), typeof(UGUIDrag), typeof(CollisionTriggerTool)).GetComponent<CollisionTriggerTool>();
            cast.isLocked = true;
        });
        Scenes.Frames();
    }

    /// <summary>
    /// FindObjectsOfType returns active objects only, so the counts of pop-ups and lock controllers
    /// ignore destroyed or inactive ones.
    /// </summary>
    static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

    /// <summary>The end of the opening dialogue asks for the scene; the pop-up shows after the overlay's intro.</summary>
    IapPopUp AskScene(string id)
    {
        GamePageManager.gamePageInstance.ShowSceneLock(id, () => opened = true);
        Scenes.Seconds(1f);
        return Object.FindObjectOfType<IapPopUp>();
    }

    [Fact]
    public void NoVideo_KeepsSceneLockedAndShowsAlert()
    {
        // videoAvailable is left false here, so the video request made by the click cannot
        // succeed.
        IapPopUp shop = AskScene("two9");
        shop.OnClickYes();
        Assert.Equal(new[] { "two9" }, Plugin.videoRequests);
        // Twelve seconds gives any delayed answer to the video request time to arrive before the
        // asserts run.
        Scenes.Seconds(12f);
        Assert.Single(Plugin.internalSDk.alerts);
        // Unity's bool conversion of an object is false once it is destroyed, so this checks that
        // the shop and the lock controller are both still alive.
        Assert.True(shop && Object.FindObjectOfType<ScenLockedController>());
        Assert.False(opened || UnlockManager.instance.GetMapSceneUnlockStatus("two9"));
    }

    [Fact]
    public void RewardedVideo_OpensSavesAndRunsCallback()
    {
        IapPopUp shop = AskScene("two9");
        // This is set before the click so that the request the click makes finds a video.
        Plugin.videoAvailable = true;
        shop.OnClickYes();
        Scenes.Seconds(12f);
        Assert.False(shop);
        Assert.True(opened);
        Assert.Empty(All<ScenLockedController>());
        Assert.Empty(Plugin.internalSDk.alerts);
        Assert.Empty(EngineHost.errors);

        // The status is read again after EngineHost.Reset(true), so it must come from saved data;
        // "three" stays locked, which shows that only the watched scene was unlocked.
        EngineHost.Reset(true);
        Assert.True(UnlockManager.instance.GetMapSceneUnlockStatus("two9"));
        Assert.False(UnlockManager.instance.GetMapSceneUnlockStatus("three"));
    }

    [Fact]
    public void Purchase_UnpaidChangesNothingPaidUnlocksTheIcons()
    {
        IapPopUp shop = AskScene("three");
        shop.OnClickBuy();
        // The product is not in paidProducts yet, so the first Buy only records one request for
        // full_version and changes nothing.
        Assert.Equal(new[] { UnlockManager.full_version }, Plugin.purchases);
        Scenes.Seconds(1f);
        Assert.True(shop && icon.isLocked && hiddenIcon.isLocked && cast.isLocked);
        Assert.False(opened || UnlockManager.instance.GetContentUnlockStatus());

        // Once full_version is paid, the second Buy unlocks every icon, including the inactive
        // one, and the cast tool, whose drag gets enabled.
        Plugin.paidProducts.Add(UnlockManager.full_version);
        shop.OnClickBuy();
        Scenes.Seconds(2f);
        Assert.False(shop || icon.isLocked || hiddenIcon.isLocked || cast.isLocked);
        Assert.True(opened && cast.GetComponent<UGUIDrag>().enabled);
        Assert.Empty(All<ScenLockedController>());
        Assert.Empty(EngineHost.errors);

        EngineHost.Reset(true);
        // Scene "six" was never asked for, yet it reads as unlocked, so the full version also
        // covers the map scenes.
        Assert.True(UnlockManager.instance.GetContentUnlockStatus() && UnlockManager.instance.GetMapSceneUnlockStatus("six"));
    }

    [Fact]
    public void Interstitial_PausesAndResumesTheGame()
    {
        // In Module2 the interstitial sets timeScale to 0 and closing it sets it back to 1; on the
        // Map scene, showing it leaves timeScale at 1.
        Plugin.ShowInterstitial();
        Assert.Equal(0f, Time.timeScale);
        Plugin.CloseInterstitial();
        Assert.Equal(1f, Time.timeScale);

        SceneManager.LoadScene("Map");
        Scenes.Frames();
        Plugin.ShowInterstitial();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LockedIcon_OpensShopAndUnlockedOneActs()
    {
        int acted = 0;
        // New ToolIconButtons start unlocked, and acted counts how many times the onClick
        // listeners run.
        ToolIconButton open = Scenes.Add<ToolIconButton>("open", page.castUI);
        foreach (ToolIconButton b in new[] { icon, open }) b.onClick.AddListener(() => acted++);

        // A click on the locked icon runs no listener; it opens an IapPopUp under the Canvas
        // instead.
        Scenes.Click(icon);
        Assert.Equal(0, acted);
        Assert.Equal("Canvas", Object.FindObjectOfType<IapPopUp>().transform.parent.name);
        Scenes.Click(open);
        Assert.Equal(1, acted);
        // The click on the disabled button runs no listener, so acted reaches 2 only through the
        // unlocked icon.
        open.enabled = false;
        Scenes.Click(open);
        icon.Unlock();
        Scenes.Click(icon);
        Assert.Equal(2, acted);
        // The unlocked icon's click opened no second pop-up.
        Assert.Single(All<IapPopUp>());

        // While the cast tool is locked its drag is off, and a pointer down opens a second pop-up;
        // after Unlock, a pointer down opens none and dragging is enabled.
        Assert.False(cast.GetComponent<UGUIDrag>().enabled);
        cast.OnPointerDown(new PointerEventData());
        Assert.Equal(2, All<IapPopUp>().Length);
        cast.Unlock();
        cast.OnPointerDown(new PointerEventData());
        Assert.Equal(2, All<IapPopUp>().Length);
        Assert.True(cast.GetComponent<UGUIDrag>().enabled);
    }
}
