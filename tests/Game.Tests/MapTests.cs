// The map and level progress, SpriteLayerInputManager, back to map and the older lock map.
using System.Collections.Generic;
using System.Linq;
using Bone2D;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a fresh Map scene, with its MapViewController caught in view. The static back
/// counter and the MylockScence flags are cleared first because static values outlive a single
/// test.
/// </summary>
public class MapTests : GameTest
{
    /// <summary>
    /// A locked stage's material takes exactly this grey, and Locked compares against it with ==.
    /// </summary>
    static readonly Color Grey = new Color(0.25f, 0.25f, 0.25f, 1f);
    MapViewController view;

    public MapTests()
    {
        MapSceneScript.m_BackTimes = 0;
        MylockScence.lv2 = MylockScence.lv3 = MylockScence.lv4 = MylockScence.lv5 = MylockScence.lv6 = MylockScence.lv7 = false;
        // Code that instantiates "RateUsPopUp" gets a pop-up whose mask and container are already
        // wired.
        EngineHost.RegisterPrefab("RateUsPopUp", () => Scenes.Popup<RateUsPopUp>("RateUsPopUp", (p, m, c) => { p.mask = m; p.container = c; }));
        Scenes.MapScene(v => view = v);
    }

    /// <summary>
    /// Each key is stored as 1 in PlayerPrefs, the way a finished level saves its progress.
    /// </summary>
    static void Save(params string[] keys) { foreach (string k in keys) PlayerPrefs.SetInt(k, 1); }

    /// <summary>
    /// Stage i counts as open only when its material and its label are both white and its collider
    /// is enabled.
    /// </summary>
    bool Open(int i) { return view.menuMats[i].color == Color.white && view.levetTexts[i].color == Color.white && view.menus[i].GetComponent<Collider2D>().enabled; }

    /// <summary>
    /// A locked stage is grey and its collider is off; the label colour is not checked.
    /// </summary>
    bool Locked(int i) { return view.menuMats[i].color == Grey && !view.menus[i].GetComponent<Collider2D>().enabled; }

    /// <summary>Enters the map through the loading screen, as a level's end does; the level's page had removed its own.</summary>
    void EnterMap()
    {
        // Any leftover loading screen is removed first, so the one LoadingTo creates is the only
        // one.
        if (Loading.current) Loading.current.Remove();
        Scenes.LoadingTo("Map");
        Scenes.Until(() => Scenes.Active == "Map");
        // Three more frames let the map's start-up code run before the stages are read.
        Scenes.Frames(3);
    }

    [Fact]
    public void Map_ShowsSavedStagesAndTapLoadsTheModule()
    {
        // Stage 0 is always open, and lv2 and lv3 open stages 1 and 2, so stages 3 to 5 stay
        // locked.
        Save("lv2", "lv3");
        EnterMap();
        Scenes.Seconds(1f);
        Assert.True(Open(0) && Open(1) && Open(2));
        Assert.True(Locked(3) && Locked(4) && Locked(5));
        Assert.Contains("dailycare1.0_map", ModuleManager.Instance.enteredModules);

        Scenes.Tap(view.menus[1]);
        Assert.True(Scenes.Played("map/map - Emergency Treatment") > 0 && Scenes.Played("UI/anniu_katong5") > 0);
        // The tap gives the loading screen a 2.25 s delay. At 1.5 s the stage is scaled to 1.5 and
        // its label to 1.1, the particle sits under the tapped stage, and the scene is still Map;
        // Module2 follows within another second.
        Assert.Equal(2.25f, Loading.current.delay);
        Scenes.Seconds(1.5f);
        Assert.Equal(1.5f, view.menus[1].localScale.x, 2);
        Assert.Equal(1.1f, view.levetTexts[1].transform.localScale.x, 2);
        Assert.True(view.menuParticle.isPlaying && view.menuParticle.transform.parent == view.menus[1]);
        Assert.Equal("Map", Scenes.Active);
        Scenes.Until(() => Scenes.Active == "Module2", 1f);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Map_NewStageAnimatesAndSixthEntryShowsRateUs()
    {
        EnterMap();
        Scenes.Tap(view.menus[0]);
        Scenes.Until(() => Scenes.Active == "Module1");
        // The level saves its progress when finished.
        Save("lv2");
        PlayerPrefs.SetInt("rateus", UnlockManager.sixrateus += 1);

        EnterMap();
        // A newly won stage shows as locked on entry and opens about a second later, with its
        // UnlockParticle playing and the congratulations sound; stage 2 stays locked.
        Assert.True(Locked(1));
        ParticleSystem particle = view.menus[1].Find("UnlockParticle").GetComponent<ParticleSystem>();
        Assert.False(particle.isPlaying);
        Scenes.Seconds(1f);
        Assert.True(Open(1) && particle.isPlaying && Scenes.Played("UI/congratulations") > 0);
        Assert.True(Locked(2));

        // Before each of these returns to the map there is no rate-us pop-up; after the last one
        // it shows up under the Canvas within three frames.
        for (int entry = 2; entry <= 6; entry++)
        {
            Assert.Null(Object.FindObjectOfType<RateUsPopUp>());
            Scenes.Tap(view.menus[1]);
            Scenes.Until(() => Scenes.Active == "Module2");
            EnterMap();
        }
        Scenes.Frames(3);
        RateUsPopUp rateUs = Object.FindObjectOfType<RateUsPopUp>();
        Assert.NotNull(rateUs);
        Assert.Equal("Canvas", rateUs.transform.parent.name);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Map_DoubleTapOnAStageBuildsTheLevelOnceAndLeavesNoLoadingScreen()
    {
        int builds = 0;
        // A page as every level has: it removes the loading screen (the Home page stands in for it).
        EngineHost.RegisterScene("Module1", () => { builds++; Scenes.CameraAndCanvas(); Scenes.Add<homeSceneScript>("page"); });
        EnterMap();
        Scenes.Seconds(1f);
        Scenes.Tap(view.menus[0]);
        Scenes.Seconds(0.5f);
        // The second tap comes half a second after the first, while the first load is still
        // running; the level must still be built once and leave no loading screen.
        Scenes.Tap(view.menus[0]);
        Scenes.Until(() => ModuleManager.Instance.current == "dailycare1.0_home", 4f);
        Scenes.Seconds(3f);
        Assert.Equal(1, builds);
        Assert.Null(Object.FindObjectOfType<Loading>());
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Map_TapOnLockedStageDoesNothing()
    {
        EnterMap();
        Scenes.Seconds(0.5f);
        Assert.True(Locked(1));
        // A tap on a locked stage leaves the game on Map for three seconds, keeps m_BackTimes at 0
        // and plays no stage sound.
        Scenes.Tap(view.menus[1]);
        Scenes.Seconds(3f);
        Assert.Equal("Map", Scenes.Active);
        Assert.Equal(0, MapSceneScript.m_BackTimes);
        Assert.Equal(0, Scenes.Played("map/map - Emergency Treatment"));
    }

    [Fact]
    public void UnlockMapLevel_CountsStagesFromTheFlags()
    {
        // GetUnlockMapLevel returns 1 with no flags set and writes nothing to sharedData. With
        // lv2, lv3 and lv5 it returns 3, because lv5 is not counted while lv4 is unset. It writes
        // UnlockedMap and LevelComplete only when the result is new: the repeat call after Clear
        // writes nothing.
        var shared = BasePageManager.sharedData;
        Assert.Equal(1, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Empty(shared);
        Save("lv2", "lv3", "lv5");
        Assert.Equal(3, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Equal(3, shared["UnlockedMap"]);
        Assert.True(shared.ContainsKey("LevelComplete"));
        shared.Clear();
        Assert.Equal(3, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Empty(shared);
        Save("lv4", "lv6", "lv7");
        // With lv2 through lv7 all set, the result is 6.
        Assert.Equal(6, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Equal(6, shared["UnlockedMap"]);

        // After ResetMapLevel the count starts again from 1, and a single lv2 gives 2.
        UnlockManager.instance.ResetMapLevel();
        shared.Clear();
        Assert.Equal(1, UnlockManager.instance.GetUnlockMapLevel());
        Save("lv2");
        Assert.Equal(2, UnlockManager.instance.GetUnlockMapLevel());
        Assert.Equal(2, shared["UnlockedMap"]);
    }

    /// <summary>
    /// The manager calls these handlers by name on its own GameObject. Each log entry gives the
    /// event kind, the pressed object and the object under the pointer, or "-" when there is none.
    /// </summary>
    class Recorder : MonoBehaviour
    {
        public List<string> log = new List<string>();
        void Note(string m, SpriteLayerInputManager.TouchEvent e) { log.Add(m + " " + e.pressObject.name + " " + (e.pointerOnObject ? e.pointerOnObject.name : "-")); }
        void OnDown(SpriteLayerInputManager.TouchEvent e) { Note("down", e); }
        void OnMove(SpriteLayerInputManager.TouchEvent e) { Note("move", e); }
        void OnUp(SpriteLayerInputManager.TouchEvent e) { Note("up", e); }
        void OnClick(SpriteLayerInputManager.TouchEvent e) { Note("click", e); }
    }

    [Fact]
    public void SpriteLayerInput_SendsPressMoveReleaseAndClick()
    {
        SpriteLayerInputManager input = null;
        Scenes.Build("Test", () =>
        {
            Scenes.CameraAndCanvas();
            input = Scenes.Add<SpriteLayerInputManager>("input");
            input.gameObject.AddComponent<Recorder>();
            Scenes.Sprite("a", input.transform, new Vector3(-2, 0, 0));
            Scenes.Sprite("b", input.transform, new Vector3(2, 0, 0));
        });
        Scenes.Frames();
        List<string> log = input.GetComponent<Recorder>().log;
        Vector3 a = new Vector3(-2, 0, 0), b = new Vector3(2, 0, 0), empty = new Vector3(0, 3, 0);

        // Swipe a→b gives down, move and up, with no click because the release is over b. A tap on
        // a adds a click. Swipe a→empty ends with "-". A tap on empty space presses nothing, so it
        // logs nothing.
        Scenes.Swipe(a, b);
        Scenes.Tap(a);
        Scenes.Swipe(a, empty);
        Scenes.Tap(empty);
        Assert.Equal(new[] { "down a a", "move a b", "up a b", "down a a", "up a a", "click a a", "down a a", "move a -", "up a -" }, log);

        log.Clear();
        // A disabled manager sends no events at all.
        input.enabled = false;
        Scenes.Tap(a);
        Scenes.Swipe(a, b);
        Assert.Empty(log);
    }

    [Fact]
    public void BackToMap_NoStaysAndYesLoadsMapOnce()
    {
        EngineHost.RegisterPrefab("BackMapAlertPop", () => Scenes.Popup<BackMapAlertPopController>("BackMapAlertPop", (p, m, c) => { p.mask = m; p.container = c; }));
        MapButtonController button = null;
        GameObject banner = null;
        Scenes.Build("Module3", () =>
        {
            Scenes.CameraAndCanvas();
            banner = Scenes.Obj("banner");
            banner.tag = "banner";
            banner.SetActive(false);
            button = Scenes.Add<MapButtonController>("mapButton");
            button.banner = banner;
        });
        Scenes.Frames();

        // Opening the back-to-map alert shows the hidden "banner" object.
        button.OnClickButton();
        Assert.True(banner.activeSelf);
        BackMapAlertPopController alert = Object.FindObjectOfType<BackMapAlertPopController>();
        Scenes.Seconds(0.6f);
        // After 0.6 s the container has finished scaling in to one.
        Assert.Equal(Vector3.one, alert.container.localScale);
        // No closes the pop-up within half a second and leaves the banner, the button and the
        // scene as they were, with no loading screen.
        alert.OnClickNO();
        Scenes.Seconds(0.5f);
        Assert.False(alert);
        Assert.True(banner && button.enabled);
        Assert.False(Loading.current);

        button.OnClickButton();
        alert = Object.FindObjectOfType<BackMapAlertPopController>();
        Scenes.Seconds(0.6f);
        alert.OnClickYES();
        // Yes is sent twice on purpose. The banner is destroyed on the next frame, and after 0.4 s
        // exactly one loading screen exists, the button is disabled and Map loads within a second.
        alert.OnClickYES();
        Scenes.Frames();
        Assert.False(banner);
        Assert.False(Loading.current);
        Scenes.Seconds(0.4f);
        Assert.Single(Object.FindObjectsOfType<Loading>());
        Assert.False(button.enabled);
        Scenes.Until(() => Scenes.Active == "Map", 1f);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void LockMap_ShowsMarkersAndResetClearsProgress()
    {
        // lv2 and lv3 are saved and rateus is already 6, so the lock map shows the rate-us pop-up
        // as it starts.
        Save("lv2", "lv3");
        PlayerPrefs.SetInt("rateus", 6);
        MylockScence scene = null;
        SpriteRenderer face = null;
        Scenes.Build("Lock", () =>
        {
            Scenes.CameraAndCanvas();
            scene = Scenes.Add<MylockScence>("lock");
            Transform t = scene.transform;
            BoxCollider2D[] colliders = Enumerable.Range(2, 5).Select(i => Scenes.Add<BoxCollider2D>("stage" + i, t)).ToArray();
            Transform[] dk = Enumerable.Range(2, 5).Select(i => Scenes.Obj("dk" + i, t).transform).ToArray();
            Transform[] yellow = Enumerable.Range(1, 6).Select(i => Scenes.Obj("yellow" + i, t).transform).ToArray();
            DOTweenAnimation[] d = Enumerable.Range(1, 6).Select(i => Scenes.Add<DOTweenAnimation>("D" + i, t)).ToArray();
            foreach (DOTweenAnimation anim in d)
            {
                // The D markers start at scale zero with autoplay off, each holding a 0.1 s local
                // move of one unit upward.
                anim.autoPlay = false;
                anim.animationType = DOTweenAnimation.AnimationType.LocalMove;
                anim.endValueV3 = new Vector3(0, 1, 0);
                anim.duration = 0.1f;
                anim.transform.localScale = Vector3.zero;
            }
            scene.two = colliders[0]; scene.three = colliders[1]; scene.four = colliders[2]; scene.five = colliders[3]; scene.six = colliders[4];
            scene.dk2 = dk[0]; scene.dk3 = dk[1]; scene.dk4 = dk[2]; scene.dk5 = dk[3]; scene.dk6 = dk[4];
            scene.yellow1 = yellow[0]; scene.yellow2 = yellow[1]; scene.yellow3 = yellow[2]; scene.yellow4 = yellow[3]; scene.yellow5 = yellow[4]; scene.yellow6 = yellow[5];
            scene.D1 = d[0].transform; scene.D2 = d[1].transform; scene.D3 = d[2].transform; scene.D4 = d[3].transform; scene.D5 = d[4].transform; scene.D6 = d[5].transform;
            face = Scenes.Add<SpriteRenderer>("face", Scenes.Add<Armature>("alex").transform);
        });
        Scenes.Frames();
        Assert.NotNull(Object.FindObjectOfType<RateUsPopUp>());
        // Stages two and three are open, so their colliders are on and their dk markers are
        // hidden; from stage four on, colliders are off and markers are shown, and only yellow1
        // and yellow2 are lit.
        Assert.True(scene.two.enabled && scene.three.enabled && !scene.four.enabled && !scene.six.enabled);
        Assert.True(!scene.dk2.gameObject.activeSelf && !scene.dk3.gameObject.activeSelf && scene.dk4.gameObject.activeSelf);
        Assert.True(scene.yellow1.gameObject.activeSelf && scene.yellow2.gameObject.activeSelf && !scene.yellow3.gameObject.activeSelf);

        Scenes.Seconds(5.5f);
        Transform[] ds = { scene.D1, scene.D2, scene.D3, scene.D4, scene.D5, scene.D6 };
        // After 5.5 s all six markers have grown to scale 1, but only D1 to D3 have made their
        // upward move.
        Assert.All(ds, d => Assert.Equal(1f, d.localScale.x, 3));
        Assert.Equal(new[] { 1f, 1f, 1f, 0f, 0f, 0f }, ds.Select(d => d.localPosition.y).ToArray());

        // A painted texture is put into the face's hot slot before Reset, so the empty sprite
        // afterwards shows that Reset also emptied the hot slots.
        GameManager.Instance.FillHotSlot("face", "module5/painter/painted_1.png", face.transform, GameManager.HotSlot.SlotType.SpriteRenderer);
        scene.Reset();
        // Reset clears the static lv flags and the PlayerPrefs keys rateus, lv2 and lv3.
        Assert.False(MylockScence.lv2 || MylockScence.lv3);
        Assert.Equal(0, PlayerPrefs.GetInt("rateus") + PlayerPrefs.GetInt("lv2") + PlayerPrefs.GetInt("lv3"));
        scene.StartCoroutine(GameManager.Instance.FillTextures(face.GetComponentInParent<Armature>()));
        Scenes.Frames(3);
        Assert.Null(face.sprite);
        // The reset's "home" is the Home scene, as Unity matches scene names whatever their case.
        EngineHost.RegisterScene("Home", () => Scenes.Add<homeSceneScript>("HomePage"));
        // Reset then moves to the Home scene, where the home page sets the current module and no
        // loading screen remains.
        Scenes.Until(() => ModuleManager.Instance.current == "dailycare1.0_home", 2f);
        Assert.Equal("Home", Scenes.Active);
        Assert.True(Loading.current == null);
        Assert.Empty(EngineHost.errors);
    }
}
