// The start from the Launch scene (LaunchSceneScript or gohome) to Home, and the loading
// screen's rules.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks start-up from the Launch scene. Each test blanks UnlockManager's store ids and may fake
/// an Android platform code and an audio pref. It then loads Launch with a start-up script and a
/// Home scene, and asserts the chosen ids and link, the listener volume, and that Loading.current
/// is gone once the home module is entered. LoadNext tests Loading on its own, with and without
/// showLoadingAlways. Dispose puts the GP ids back for later tests.
/// </summary>
public class CoreTests : GameTest
{
    const string HomeModule = "dailycare1.0_home";

    public CoreTests()
    {
        // Because every id is blank first, the StoreIds asserts can pass only if the launch script
        // wrote them.
        UnlockManager.full_version = UnlockManager.all_decoration = UnlockManager.all_level = UnlockManager.no_ads = "";
        UnlockManager.downloadLink = "";
    }

    public override void Dispose()
    {
        // Restores the GP ids and an empty link whichever store a test picked, so later tests
        // start from the same values.
        UnlockManager.full_version = C.IAPID_ALL_GP;
        UnlockManager.all_decoration = C.IAPID_PACK_DECORATION_GP;
        UnlockManager.all_level = C.IAPID_PACK_LEVEL_GP;
        UnlockManager.no_ads = C.IAPID_PACK_NOADS_GP;
        UnlockManager.downloadLink = string.Empty;
        base.Dispose();
    }

    /// <summary>Loads the Launch scene holding the start-up script T, with a Home scene whose page is homeSceneScript.</summary>
    static void Launch<T>(Action<T> setup = null) where T : MonoBehaviour
    {
        EngineHost.RegisterScene("Home", () =>
        {
            Scenes.CameraAndCanvas();
            // The homeSceneScript page is what the tests expect to remove Loading.current once
            // Home is entered.
            Scenes.Add<homeSceneScript>("HomePage");
        });
        Scenes.Build("Launch", () =>
        {
            Scenes.CameraAndCanvas();
            T script = Scenes.Add<T>("Launch");
            // setup runs inside the build right after the script is added, so fields like gp_link
            // are set while the scene is being built.
            if (setup != null) setup(script);
        });
    }

    static void Android(int platformCode)
    {
        EngineHost.SetPlatform(RuntimePlatform.Android);
        // The theory below maps this code to a store: 32 gives the GP ids and the gp link, and 7
        // gives the AM ids and the amazon link.
        new AndroidJavaObject("iap").SetStatic("platformCode", platformCode);
    }

    static string[] StoreIds()
    {
        // The order matches the expected arrays: the four ids, then downloadLink.
        return new[] { UnlockManager.full_version, UnlockManager.all_decoration, UnlockManager.all_level, UnlockManager.no_ads, UnlockManager.downloadLink };
    }

    static bool HomeEntered() { return ModuleManager.Instance.current == HomeModule; }

    [Fact]
    public void Launch_reaches_Home_and_its_page_removes_the_loading_screen()
    {
        // 0.5 is set first, so reading 1 afterwards proves the launch turned the sound fully on.
        AudioListener.volume = 0.5f;
        Launch<LaunchSceneScript>();
        Scenes.Until(HomeEntered);
        Assert.Equal("Home", Scenes.Active);
        Assert.Equal(1f, AudioListener.volume); // no "audio" pref leaves the sound on
        Assert.True(Loading.current == null);
        Assert.Empty(EngineHost.errors);
    }

    [Theory]
    [InlineData(32, 0, C.IAPID_ALL_GP, C.IAPID_PACK_DECORATION_GP, C.IAPID_PACK_LEVEL_GP, C.IAPID_PACK_NOADS_GP, "gp")]
    [InlineData(7, 1, C.IAPID_ALL_AM, C.IAPID_PACK_DECORATION_AM, C.IAPID_PACK_LEVEL_AM, C.IAPID_PACK_NOADS_AM, "amazon")]
    public void Launch_on_Android_picks_the_store_ids_and_link_and_the_audio_pref_sets_the_volume(int code, int audio, string all, string decoration, string level, string noAds, string link)
    {
        Android(code);
        PlayerPrefs.SetInt("audio", audio);
        AudioListener.volume = 0.5f;
        // The links are padded with spaces while the expected link has none, so the assert also
        // requires them trimmed.
        Launch<LaunchSceneScript>(s => { s.gp_link = " gp "; s.amazon_link = " amazon "; });
        Scenes.Frames(2);
        Assert.Equal(new[] { all, decoration, level, noAds, link }, StoreIds());
        // The volume is asserted only after a further 0.2 s, where pref 0 must give 0 and pref 1
        // must give 1.
        Scenes.Seconds(0.2f);
        Assert.Equal((float)audio, AudioListener.volume);
    }

    [Fact]
    public void Gohome_sets_up_and_reaches_Home()
    {
        // Uses the GP code from AnalyticsPlatform, so the GP ids and the unpadded gp link are
        // expected.
        Android((int)AnalyticsPlatform.GP);
        PlayerPrefs.SetInt("audio", 0);
        Launch<gohome>(s => { s.gp_link = "gp"; s.amazon_link = "amazon"; });
        Scenes.Until(HomeEntered);
        Assert.Equal("Home", Scenes.Active);
        Assert.Equal(new[] { C.IAPID_ALL_GP, C.IAPID_PACK_DECORATION_GP, C.IAPID_PACK_LEVEL_GP, C.IAPID_PACK_NOADS_GP, "gp" }, StoreIds());
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Loading.current == null);
        Assert.Empty(EngineHost.errors);
    }

    static Loading LoadNext(bool showLoadingAlways)
    {
        EngineHost.RegisterScene("Next", () => Scenes.CameraAndCanvas());
        Loading loading = Scenes.LoadingTo("Next");
        // The two tests below show what this flag decides: with true the screen waits for a page
        // to remove it, and with false it removes itself after delay.
        loading.showLoadingAlways = showLoadingAlways;
        return loading;
    }

    [Fact]
    public void Loading_shown_always_stays_until_the_page_removes_it()
    {
        Loading loading = LoadNext(true);
        Scenes.Seconds(3f);
        Assert.Equal("Next", Scenes.Active);
        Assert.True(loading.loadingProgressIsEnd);
        Assert.True(Loading.current == loading && loading.gameObject.activeSelf);

        // Adding a homeSceneScript page is what ends a screen shown always, after which loading ==
        // null holds.
        Scenes.Add<homeSceneScript>("Page");
        Scenes.Until(HomeEntered);
        Assert.True(loading == null && Loading.current == null);
    }

    [Fact]
    public void Loading_not_shown_always_removes_itself_after_its_delay()
    {
        Loading loading = LoadNext(false);
        loading.delay = 2.25f;
        // With delay 2.25 the switch must not have happened by 2.2 s but must have by 2.3 s, which
        // brackets the delay within 0.1 s.
        Scenes.Seconds(2.2f);
        Assert.NotEqual("Next", Scenes.Active);
        Scenes.Seconds(0.1f);
        Assert.Equal("Next", Scenes.Active);
        Scenes.Frames(2);
        Assert.True(loading == null && Loading.current == null);
    }
}
