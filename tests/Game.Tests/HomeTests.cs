// The Home scene, the top-right menu, and the rate-us, confirm and exit pop-ups.
using System.Linq;
using Bone2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds a Home scene by hand in BuildHome, wiring the page UI, a character with an armature, the
/// title and play buttons, the comic launcher and the top-right menu. The constructor registers the
/// pop-up prefabs and an empty Comic1 scene. Tests load Home, advance time, press buttons or
/// Escape, and assert on prefs, listener volume, opened pages, played sounds, pop-ups and scene
/// changes. homeLoads counts builds of Home, which lets the reset and home-button tests detect a
/// reload, and every build replaces the field values with the new scene's objects.
/// </summary>
public class HomeTests : GameTest
{
    /// <summary>
    /// These fields are reassigned by each BuildHome call, so after a reload they point at the new
    /// scene's objects.
    /// </summary>
    Transform canvas;
    HomePageUIController home;
    TopRightButtonController menu;
    Transform logo, kylie, playButton;
    ToolIconButton title, play;
    gocomic1 comic;
    /// <summary>
    /// Counts BuildHome runs; tests wait for 2 to know Home was reloaded.
    /// </summary>
    int homeLoads;

    public HomeTests()
    {
        Scenes.LockPrefabs();
        foreach (string name in new[] { "RateUsPopUp", "RateUsPopUp2" })
            EngineHost.RegisterPrefab(name, () => Scenes.Popup<RateUsPopUp>(name, (p, m, c) => { p.mask = m; p.container = c; }));
        EngineHost.RegisterPrefab("ConfirmPopUp", () => Scenes.Popup<ConfirmPopUpController>("ConfirmPopUp",
            (p, m, c) => { p.mask = m; p.container = c; p.txtInfo = Scenes.Add<Text>("Info", c); }));
        EngineHost.RegisterScene("Home", BuildHome);
        // Comic1 holds only a camera and canvas, because tests only check that it becomes active.
        EngineHost.RegisterScene("Comic1", () => Scenes.CameraAndCanvas());
    }

    static RectTransform Rect(string name, Transform parent, Vector2 position, params System.Type[] components)
    {
        // RectTransform is always appended to the requested components, so the transform can be
        // cast before it is placed by anchoredPosition.
        var rect = (RectTransform)Scenes.Obj(name, parent, components.Append(typeof(RectTransform)).ToArray()).transform;
        rect.anchoredPosition = position;
        return rect;
    }

    static Image Button(string name, Transform parent, Vector2 position, params System.Type[] components)
    {
        // Adds an Image as well and returns it, since the menu's button fields take Images.
        return Rect(name, parent, position, components.Append(typeof(Image)).ToArray()).GetComponent<Image>();
    }

    void BuildHome()
    {
        homeLoads++;
        canvas = Scenes.CameraAndCanvas();
        Scenes.Add<homeSceneScript>("HomePage");
        Scenes.Add<GameKeyScript>("GameKey");

        home = Scenes.Add<HomePageUIController>("HomeUI", canvas);
        home.btnShop = Rect("Shop", canvas, new Vector2(-300, 200));
        home.btnSound = Rect("Sound", canvas, new Vector2(-300, 100), typeof(Toggle));
        home.btnPrivacy = Rect("Privacy", canvas, new Vector2(-300, 0));
        home.btnRateus = Rect("RateUs", canvas, new Vector2(-300, -100));

        Scenes.Obj("Alex_Air");
        kylie = Scenes.Obj("Kylie_Air").transform;
        Scenes.Add<Armature>("Kylie", kylie);
        playButton = Scenes.Obj("Play_Button").transform;
        // Shine starts inactive, and the title animation test expects it active after about 5 s.
        Scenes.Obj("Shine", playButton).SetActive(false);
        play = playButton.gameObject.AddComponent<ToolIconButton>();
        title = Scenes.Add<ToolIconButton>("Title");
        // title starts disabled, and tests wait for the animation to enable it.
        title.enabled = false;
        var dt = Scenes.Add<DTController>("Logo");
        dt.title = title;
        logo = dt.transform;

        comic = Scenes.Add<gocomic1>("GoComic");
        comic.playP = Scenes.Add<ParticleSystem>("PlayParticles");
        comic.play = play;
        comic.title = title;
        // The clicks are wired by hand here, so Scenes.Click on play or title reaches gocomic1's
        // handlers.
        play.onClick.AddListener(comic.Onclick);
        title.onClick.AddListener(comic.OnclickTitle);

        menu = Scenes.Add<TopRightButtonController>("TopRight", canvas);
        // Every item sits away from the List button, so the collapsed-menu test can see them moved
        // onto its position.
        menu.btnList = Button("List", canvas, new Vector2(-80, -60));
        menu.btnAudio = Button("Audio", canvas, new Vector2(-80, -467), typeof(Toggle));
        menu.btnRateus = Button("Rateus", canvas, new Vector2(-80, -161));
        menu.btnHome = Button("Home", canvas, new Vector2(160, -60));
        menu.btnReset = Button("Reset", canvas, new Vector2(-80, -365));
        menu.btnShop = Button("Shop", canvas, new Vector2(265, -60));
        menu.btnMoregame = Button("MoreGame", canvas, new Vector2(-80, -476));
        menu.btnLike = Button("Like", canvas, new Vector2(-80, -261));
        // Tests compare btnList.sprite with these two sprites to tell the open state from the
        // closed one.
        menu.btnCloseSprite = Resources.Load<Sprite>("UI/list_close");
        menu.btnOpenSprite = Resources.Load<Sprite>("UI/list_open");
    }

    void LoadHome()
    {
        SceneManager.LoadScene("Home");
        // One frame lets the new scene's scripts start before the test reads the fields.
        Scenes.Frames();
    }

    /// <summary>
    /// Holds Escape for one frame and releases it for the next, so each call is a single press and
    /// release.
    /// </summary>
    static void PressBack()
    {
        EngineHost.SetKey(KeyCode.Escape, true);
        Scenes.Frames();
        EngineHost.SetKey(KeyCode.Escape, false);
        Scenes.Frames();
    }

    [Fact]
    public void Home_SoundOffThenPlay_OpensComic1Muted()
    {
        Scenes.LoadingTo("Home");
        Scenes.Until(() => Scenes.Active == "Home");
        Scenes.Frames();
        // No module is entered while the loading screen is up, and the home module is entered only
        // once Loading.current is gone.
        Assert.Empty(ModuleManager.Instance.enteredModules);
        Scenes.Until(() => !Loading.current);
        Assert.Equal(new[] { "dailycare1.0_home" }, ModuleManager.Instance.enteredModules);

        Toggle sound = home.btnSound.GetComponent<Toggle>();
        // This page toggle starts off, and turning it on stores audio 0 and mutes, so here on
        // means sound off.
        Assert.False(sound.isOn);
        sound.isOn = true;
        Assert.Equal(0, PlayerPrefs.GetInt("audio", 1));
        Assert.Equal(0f, AudioListener.volume);

        home.OnClickShop();
        Assert.NotNull(canvas.GetComponentInChildren<IapPopUp>());
        home.ShowPrivacy();
        Assert.Equal(new[] { "http://www.dorlavik.net/privacy/" }, EngineHost.openedUrls);
        home.ShowRateus();
        Assert.NotNull(canvas.GetComponentInChildren<RateUsPopUp>());
        home.ShowLogo();
        Assert.Equal(2, Scenes.Played("UI/title"));
        Scenes.Seconds(0.5f);
        // After 0.5 s the page buttons are back at the places BuildHome gave them.
        Assert.Equal(new Vector2(-300, 200), home.btnShop.anchoredPosition);
        Assert.Equal(new Vector2(-300, -100), home.btnRateus.anchoredPosition);

        home.OnClickPlay();
        // Play goes through the Loading2 prefab rather than switching to Comic1 directly, and the
        // mute carries into Comic1.
        Assert.Equal("Loading2(Clone)", Loading.current.name);
        Scenes.Until(() => Scenes.Active == "Comic1");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Home_TitleAnimation_MovesLogoCharactersAndPlay_ThenEnablesTitle()
    {
        LoadHome();
        // The character is checked at 3.05 s and the logo and play button at 5.15 s, and the title
        // becomes enabled between 5.15 s and 7.15 s.
        Scenes.Seconds(3.05f);
        Assert.Equal(new Vector3(0.6f, -1.26f, 0f), kylie.localPosition);
        Assert.Equal(1f, kylie.GetChild(0).GetComponent<Armature>().animIndex);
        Scenes.Seconds(2.1f);
        // Compared to 3 decimal places, because the logo's y comes from an animation.
        Assert.Equal(-200f, logo.localPosition.y, 3);
        Assert.Equal(new Vector3(99f, -81f, 0f), playButton.localPosition);
        Assert.True(playButton.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, Scenes.Played("UI/title"));
        Assert.False(title.enabled);
        Scenes.Seconds(2f);
        Assert.True(title.enabled);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Home_ComicButtons_TitleBlocksTaps_PlayLoadsComic1After1_5s()
    {
        LoadHome();
        Scenes.Until(() => title.enabled);
        int titles = Scenes.Played("UI/title");
        // Title taps are blocked for a while: a tap 1 s after the first adds no sound, while one
        // 2.45 s after the first does.
        Scenes.Click(title);
        Scenes.Seconds(1f);
        Scenes.Click(title);
        Assert.Equal(titles + 1, Scenes.Played("UI/title"));
        Scenes.Seconds(1.45f);
        Scenes.Click(title);
        Assert.Equal(titles + 2, Scenes.Played("UI/title"));

        // Play disables itself and starts the particles at once, and loading starts between 1.4 s
        // and 1.55 s after the tap.
        Scenes.Click(play);
        Assert.True(comic.playP.isPlaying);
        Assert.Equal(1, Scenes.Played("UI/blink"));
        Assert.False(play.enabled);
        Scenes.Seconds(1.4f);
        Assert.False(Loading.current);
        Scenes.Seconds(0.15f);
        Assert.Equal("Comic1", Loading.current.nextScene);
        Scenes.Until(() => Scenes.Active == "Comic1");
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Menu_Buttons_ResetDeclinedKeeps_ConfirmedClearsAndReloadsHome()
    {
        // Seeds a level pref and a hot slot so the reset can be shown to keep or clear saved data.
        PlayerPrefs.SetInt("lv2", 1);
        GameManager.Instance.FillHotSlot("face", "face/1.png", new GameObject("face").transform, GameManager.HotSlot.SlotType.SpriteRenderer);
        LoadHome();

        Toggle audio = menu.btnAudio.GetComponent<Toggle>();
        // This menu toggle starts on and turning it off mutes, the reverse sense of the page
        // toggle, and the button's alpha stays 1.
        Assert.True(audio.isOn);
        audio.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt("audio", 1));
        Assert.Equal(1f, menu.btnAudio.color.a);
        Assert.Equal(0f, AudioListener.volume);

        // OnClickButton picks the action by button name string.
        menu.OnClickButton("ButtonRateus");
        Assert.NotNull(canvas.GetComponentInChildren<RateUsPopUp>());
        menu.OnClickButton("ButtonLike");
        Assert.Equal(new[] { "https://www.facebook.com/dorlavik" }, EngineHost.openedUrls);
        menu.OnClickButton("ButtonIAP");
        Assert.NotNull(canvas.GetComponentInChildren<IapPopUp>());
        menu.OnClickButton("ButtonMoreGame");
        Assert.Equal(1, Scenes.Played("UI/moregame"));

        menu.OnClickButton("ButtonReset");
        ConfirmPopUpController confirm = ConfirmPopUpController.instance;
        Assert.Equal("Are you sure you want to reset this game?", confirm.txtInfo.text);
        // NO closes the pop-up within 1 s and leaves both keys in place, with no reload, so
        // homeLoads stays 1.
        confirm.OnClickNO();
        Scenes.Seconds(1f);
        Assert.False(confirm);
        Assert.Equal(1, PlayerPrefs.GetInt("lv2"));
        Assert.True(PlayerPrefs.HasKey("HotSlots"));
        Assert.Equal(1, homeLoads);

        menu.OnClickButton("ButtonReset");
        // YES clears both keys and reloads Home, which shows up as homeLoads reaching 2.
        ConfirmPopUpController.instance.OnClickYES();
        Scenes.Until(() => homeLoads == 2);
        Assert.False(PlayerPrefs.HasKey("lv2"));
        Assert.False(PlayerPrefs.HasKey("HotSlots"));
        Assert.Equal("Home", Scenes.Active);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Menu_ListButton_IgnoresTapsDuringItsAnimation()
    {
        LoadHome();
        // The menu starts expanded on a first start, so this tap collapses it and shows the open
        // sprite. A tap 0.2 s later is ignored, and after 0.4 s the items are hidden and a tap
        // expands the menu again.
        menu.OnClickButton("ButtonList");
        Assert.Equal(menu.btnOpenSprite, menu.btnList.sprite);
        Scenes.Seconds(0.2f);
        menu.OnClickButton("ButtonList");
        Assert.Equal(menu.btnOpenSprite, menu.btnList.sprite);
        Scenes.Seconds(0.2f);
        Assert.False(menu.btnAudio.gameObject.activeSelf);
        menu.OnClickButton("ButtonList");
        Assert.Equal(menu.btnCloseSprite, menu.btnList.sprite);
        Assert.True(menu.btnAudio.gameObject.activeSelf);
    }

    [Fact]
    public void Menu_FirstStartShowsButtonsOpen_LaterStartsCollapsed()
    {
        LoadHome();
        // A first start shows the items and writes ShowTopRightButtons. After Home reloads, that
        // key makes the menu start collapsed, with its items stacked on the list button.
        Assert.True(menu.btnAudio.gameObject.activeSelf);
        Assert.True(PlayerPrefs.HasKey("ShowTopRightButtons"));

        menu.OnClickButton("ButtonHome");
        Scenes.Until(() => homeLoads == 2);
        Scenes.Frames();
        Assert.False(menu.btnAudio.gameObject.activeSelf);
        Assert.Equal(menu.btnList.rectTransform.anchoredPosition, menu.btnAudio.rectTransform.anchoredPosition);
        Assert.Equal(menu.btnOpenSprite, menu.btnList.sprite);
    }

    [Fact]
    public void BackKey_OnAndroid_AsksToExit_NoKeepsApp_YesQuits()
    {
        // The back key is exercised with the platform set to Android.
        EngineHost.SetPlatform(RuntimePlatform.Android);
        LoadHome();
        PressBack();
        ConfirmPopUpController confirm = ConfirmPopUpController.instance;
        Assert.Equal("You will exit this app, are you sure?", confirm.txtInfo.text);
        // A second back press while the pop-up is open must not add another one.
        PressBack();
        Assert.Single(Object.FindObjectsOfType<ConfirmPopUpController>());

        // A YES right after NO is ignored, so a closing pop-up cannot quit the app.
        confirm.OnClickNO();
        confirm.OnClickYES();
        Scenes.Seconds(1f);
        Assert.False(confirm);
        Assert.False(EngineHost.quitRequested);

        PressBack();
        ConfirmPopUpController.instance.OnClickYES();
        Scenes.Seconds(1f);
        Assert.True(EngineHost.quitRequested);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void RateUs_CloseOpensSecondPopUp_RateIsSavedForLaterStarts()
    {
        LoadHome();
        home.ShowRateus();
        RateUsPopUp first = canvas.GetComponentInChildren<RateUsPopUp>();
        Scenes.Seconds(0.5f);
        // The mask fades in to alpha 0.7 within 0.5 s, checked to 3 decimal places.
        Assert.Equal(0.7f, first.mask.color.a, 3);

        // Closing the first pop-up with true replaces it with the second within 1 s.
        first.OnClickClose(true);
        Scenes.Seconds(1f);
        Assert.False(first);
        RateUsPopUp second = canvas.GetComponentInChildren<RateUsPopUp>();
        Assert.Equal("RateUsPopUp2(Clone)", second.name);

        second.OnClickRateUs();
        Assert.Equal(1, PluginManager.Instance.rateUsCount);
        Scenes.Seconds(1f);
        Assert.Empty(Object.FindObjectsOfType<RateUsPopUp>());
        Assert.Empty(EngineHost.errors);

        // Resetting with keepSavedData acts as a later start, and GetRateused still reports the
        // rating, so it was saved.
        EngineHost.Reset(keepSavedData: true);
        Assert.True(UnlockManager.instance.GetRateused());
    }
}
