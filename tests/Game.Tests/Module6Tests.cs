// Module 6, the cheer at the match: the level from its start (module 4's look, module 3's banner) through the
// five props, the comic and the closing lines to the map; AnimEvent's order and repeat; the camera hide/show.
using System.Linq;
using Bone2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds the module 6 level with Level, either through the loading screen or directly.
/// It then drives drags, clicks and animation events and checks what is shown, counted and saved.
/// </summary>
public class Module6Tests : GameTest
{
    /// <summary>
    /// Dancer is Kylie's position and the target of every prop drag. Spot is where the banner is
    /// dropped. MaskAt is where each skip mask is placed.
    /// </summary>
    static readonly Vector3 Dancer = new Vector3(2f, 0f, 0f), Spot = new Vector3(-2f, -2f, 0f), MaskAt = new Vector3(-5f, 3f, 0f);
    /// <summary>
    /// These are set by Level each time the scene is built, and read by the tests afterwards.
    /// </summary>
    DanceController dance;
    AnimEvent anim;
    BodyPart dancer;
    Armature kylie;
    DialogB6 intro;
    DialogOver6 ending;
    RectTransform panels;
    SpriteRenderer cloth;
    SpriteMesh shoes;
    ToolIconButton backButton;

    /// <summary>A tool in the first bar that triggers on its target.</summary>
    UGUIDrag Tool(string name, Collider2D target, UnityEngine.Events.UnityAction<CollisionTriggerTool> onTrigger)
    {
        // Every tool is a child of FirstUIBar, so Level must create FirstUIBar before the first
        // call to Tool.
        GameObject go = Scenes.Obj(name, dance.FirstUIBar, typeof(ExtendButton), typeof(UGUIDrag), typeof(CollisionTriggerTool));
        go.GetComponent<CollisionTriggerTool>().colliders = new[] { target };
        go.GetComponent<CollisionTriggerTool>().onTrigger.AddListener(onTrigger);
        return go.GetComponent<UGUIDrag>();
    }

    void Level()
    {
        Transform canvas = Scenes.CameraAndCanvas();
        panels = Scenes.Add<RectTransform>("panels", canvas);
        dance = canvas.gameObject.AddComponent<DanceController>();
        // Kylie is a sprite of size 2 at Dancer, under "stage". Her Armature, BodyPart and
        // AnimEvent all share her GameObject, and her Collider2D is every prop's target.
        kylie = Scenes.Sprite("Kylie", Scenes.Obj("stage").transform, Dancer, 2f).gameObject.AddComponent<Armature>();
        dancer = kylie.gameObject.AddComponent<BodyPart>();
        anim = kylie.gameObject.AddComponent<AnimEvent>();
        Scenes.Fill(dancer, kylie.transform, "pomsL pomsR fingerL fingerR louder flag confetti");
        // These two take the names of the objects that the first test's hot slots record,
        // "cloth_body" and "shoes_l", and the test expects the level to dress them from those
        // slots.
        cloth = Scenes.Add<SpriteRenderer>("cloth_body", kylie.transform);
        shoes = Scenes.Add<SpriteMesh>("shoes_l", kylie.transform);
        // Scenes.Fill takes the field names as one space-separated string.
        Scenes.Fill(dance, kylie.transform, "handL1 handL2 handL3 handL4 handL5 handL6 forearmr legl legr footl footr jhip jpd");
        Scenes.Fill(dance, canvas, "FirstUIBar SecondUIBar SecondUIL SecondUIC bannerP UI2P overP overP2 Tocomic1 Tocomic2 Tocomic3 commic " +
            "maskcomic dialogover over dialogAlex dialogKylie confeti louder fingerX flagX cheerpoms mapbutton photobutton ok1 " +
            "canvasdown ok2 ok3 ok4 ok5 topover photoAir bottomphoto photoback tip tip0 finishParticle");
        dance.lock1 = Scenes.Add<Image>("lock1", canvas).transform;
        dance.Kylie = kylie;
        dance.DancePart = dancer;
        dance.pomsL = Scenes.Add<RectTransform>("poms", panels);
        dance.loud_speakerL = Scenes.Add<RectTransform>("loud_speaker", panels);
        dance.confettiL = Scenes.Add<RectTransform>("confetti", panels);
        dance.flagL = Scenes.Add<RectTransform>("flag", panels);
        dance.foam_fingersL = Scenes.Add<RectTransform>("foam_fingers", panels);
        Collider2D kylieBox = kylie.GetComponent<Collider2D>();
        // Only the banner targets the Spot sprite, and it calls banner(). The five props all
        // target Kylie and open the second bar through ShowUI2.
        dance.bannerD = Tool("banner", Scenes.Sprite("spot", null, Spot).GetComponent<Collider2D>(), t => dance.banner());
        dance.pom = Tool("cheerflower", kylieBox, dance.ShowUI2);
        dance.loud = Tool("loud_speaker", kylieBox, dance.ShowUI2);
        dance.confet = Tool("confetti", kylieBox, dance.ShowUI2);
        dance.flag = Tool("flag", kylieBox, dance.ShowUI2);
        dance.finger = Tool("foam_finger", kylieBox, dance.ShowUI2);
        // The order is pom, loud, confetti, flag and finger, which is the order that
        // ExtendButton.tools holds them in.
        dance.tools = new[] { dance.pom, dance.loud, dance.confet, dance.flag, dance.finger }.Select(d => d.GetComponent<ExtendButton>()).ToArray();
        // Loud is the only prop that can be dragged at the start, and loud and confetti also
        // ignore raycasts. The first test expects pom to be enabled once the banner is placed.
        dance.pom.enabled = dance.confet.enabled = dance.flag.enabled = dance.finger.enabled = false;
        dance.loud.GetComponent<ExtendButton>().raycastTarget = dance.confet.GetComponent<ExtendButton>().raycastTarget = false;
        dance.photo = Scenes.Add<UGUIDrag>("photo", canvas);
        dance.photo.enabled = false;
        // One click runs Back and SoftSet in that order. The first test clicks twice before the
        // map loads.
        backButton = Scenes.Add<ToolIconButton>("back", dance.over);
        backButton.onClick.AddListener(dance.Back);
        backButton.onClick.AddListener(dance.SoftSet);

        // Home and Cuest each get one Text child, which Count reads as the counter's text.
        Scenes.Fill(anim, canvas, "Home Cuest ok6 tool6");
        // The four lock fields are found by name through reflection and given Image transforms on
        // the canvas.
        foreach (string name in new[] { "lock2", "lock3", "lock4", "lock5" })
            typeof(AnimEvent).GetField(name).SetValue(anim, Scenes.Add<Image>(name, canvas).transform);
        Scenes.Add<Text>("count", anim.Home);
        Scenes.Add<Text>("count", anim.Cuest);
        anim.handl1 = dance.handL1;
        anim.jhip = dance.jhip;
        anim.jpd = dance.jpd;
        anim.pomes = dancer.pomsL;
        anim.fingers = dancer.fingerL;
        anim.loud = dance.loud;
        anim.confet = dance.confet;
        anim.flag = dance.flag;
        anim.finger = dance.finger;

        module6Sence page = Scenes.Add<module6Sence>("page");
        page.pomes = dance.pomsL;
        page.louder = dance.loud_speakerL;
        page.confit = dance.confettiL;
        page.flag = dance.flagL;
        page.fingers = dance.foam_fingersL;
        page.firstui = dance.bannerD.GetComponent<CollisionTriggerTool>();

        // The intro has two lines, K1 and K2. Its skip masks are children of the intro itself.
        intro = Scenes.Obj("intro", null, typeof(SpriteLayerInputManager), typeof(DialogB6)).GetComponent<DialogB6>();
        intro.Kylie = kylie;
        intro.mapbutton = dance.mapbutton;
        intro.photobutton = dance.photobutton;
        Scenes.Fill(intro, canvas, "UIone AirKylie");
        Scenes.Fill(intro, intro.transform, "mask");
        Scenes.Bubbles(intro, intro.transform, MaskAt, "K1:Smask1 K2:Smask2");

        // The closing dialog lives on the dialogover object made by Fill above, which also gets
        // its own SpriteLayerInputManager.
        ending = dance.dialogover.gameObject.AddComponent<DialogOver6>();
        dance.dialogover.gameObject.AddComponent<SpriteLayerInputManager>();
        ending.Kylie = kylie;
        ending.over = dance.over;
        ending.takephoto = dance.photobutton;
        ending.map = dance.mapbutton;
        Scenes.Fill(ending, ending.transform, "Alex");
        Scenes.Bubbles(ending, ending.transform, MaskAt, "K1:OSmask1 K2:OSmask2 K3:OSmask3 K4:OSmask4 A1:Omask1 A2:Omask2 K5:OSmask5 A3:Omask3");
        // These are hidden at build time, so each assert that they are shown proves the level
        // revealed them.
        foreach (Component c in new Component[] { dance.ok1, dance.ok2, dance.ok3, dance.ok4, dance.ok5, anim.ok6, dance.mapbutton,
            dance.photobutton, dance.commic, dance.maskcomic, dance.dialogover, dance.over, intro.UIone, intro.AirKylie, ending.Alex })
            c.gameObject.SetActive(false);
    }

    /// <summary>Module 3's kept banner: five parts, an unchanged sixth, the painted layer, words and sticks.</summary>
    static GameObject Module3Banner()
    {
        // Its children are six parts, then the painted layer, then words_1 and stickers_1, which
        // carry the tags "words" and "sticks".
        GameObject banner = Scenes.Obj("banner", null, typeof(SpriteRenderer));
        banner.tag = "banner";
        for (int i = 0; i < 6; i++) Scenes.Add<SpriteRenderer>("part" + i, banner.transform);
        Scenes.Obj("painted", banner.transform, typeof(SpriteRenderer), typeof(RenderTexturePainter));
        Scenes.Add<SpriteRenderer>("words_1", banner.transform).tag = "words";
        Scenes.Add<SpriteRenderer>("stickers_1", banner.transform).tag = "sticks";
        banner.AddComponent<bannerController>();
        return banner;
    }

    /// <summary>Drags a prop onto Kylie, presses the second bar's done button (CloseUI2), then the dance step completes.</summary>
    void Use(UGUIDrag tool, RectTransform panel, SpriteRenderer hand, int pose, string step)
    {
        // One drag step to Kylie and a release open the prop's panel as the first child of
        // SecondUIL, and the step's hand appears. CloseUI2 then sets the pose and returns the
        // panel to panels, and OnCompleteAnim stands in for the end of the dance animation.
        Scenes.DragTo(tool, Dancer, 1);
        Scenes.Release(tool);
        Assert.Same(panel, dance.SecondUIL.GetChild(0));
        Assert.True(hand.gameObject.activeSelf);
        dance.CloseUI2();
        Assert.Equal(pose, kylie.animIndex);
        Assert.Same(panels, panel.parent);
        anim.OnCompleteAnim(step);
    }

    static string Count(Transform counter) { return counter.GetChild(0).GetComponent<Text>().text; }

    [Fact]
    public void Level_runs_from_its_start_through_props_and_comic_to_the_map()
    {
        // Both slots are recorded before the level exists, on fresh objects named like Kylie's
        // parts, as module 4 would leave them.
        GameManager.Instance.FillHotSlot("cloth_body", "module4/clothbody/Jersey_top_1.png", new GameObject("cloth_body").transform, GameManager.HotSlot.SlotType.SpriteRenderer);
        GameManager.Instance.FillHotSlot("shoes_lS", "module4/shoes/shoe_1.png", new GameObject("shoes_l").transform, GameManager.HotSlot.SlotType.SpriteMesh);
        GameObject banner = Module3Banner();
        UnlockManager.instance.SaveMapSceneUnlocked("six");
        EngineHost.RegisterScene("Module6", Level);
        Scenes.LoadingTo("Module6");
        Scenes.Until(() => Scenes.Active == "Module6" && !Loading.current);
        Assert.Equal("dailycare1.0_noncore_cheer", ModuleManager.Instance.current);
        // Waits until the shoes' texture has loaded, since the slots are filled only after the
        // level starts.
        Scenes.Until(() => shoes.texture);
        Assert.Equal("Jersey_top_1", cloth.sprite.texture.name);
        Assert.Equal("shoe_1", shoes.texture.name);

        Scenes.Skip(intro.K1, intro.K2);
        Scenes.Frames();
        Assert.False(intro);
        Assert.True(new[] { dance.mapbutton, dance.photobutton, intro.UIone, intro.AirKylie }.All(t => t.gameObject.activeSelf));

        Scenes.DragTo(dance.bannerD, Spot, 1);
        Scenes.Release(dance.bannerD);
        // The placed banner ends at (1.63, -1.65) and not on the drop spot.
        Assert.Equal(new Vector3(1.63f, -1.65f, 0f), banner.transform.position);
        // There are ten renderers in hierarchy order: the root gets -9, parts 0 to 4 get -6, part
        // 5 keeps 0, and the painted layer, words and stickers get -6.
        Assert.Equal(new[] { -9, -6, -6, -6, -6, -6, 0, -6, -6, -6 }, banner.GetComponentsInChildren<SpriteRenderer>().Select(s => s.sortingOrder));
        Assert.True(dance.pom.enabled && dance.ok1.gameObject.activeSelf);

        Use(dance.pom, dance.pomsL, dance.handL1, 8, "1");
        Use(dance.loud, dance.loud_speakerL, dance.handL3, 7, "2");
        Use(dance.confet, dance.confettiL, dance.handL2, 6, "3");
        // After the third prop, finishParticle appears only once 1.6 seconds have passed, playing
        // pose 1.
        Assert.False(dance.finishParticle.gameObject.activeSelf);
        Scenes.Seconds(1.6f);
        Assert.True(dance.finishParticle.gameObject.activeSelf && dance.finishParticle.animIndex == 1);
        Use(dance.flag, dance.flagL, dance.handL2, 9, "4");
        // After the flag, handL2 is drawn on the "Dialog" sorting layer.
        Assert.Equal("Dialog", dance.handL2.sortingLayerName);
        Use(dance.finger, dance.foam_fingersL, dance.handL2, 10, "5");
        // When all five props are done, Home reads "0 3" and Cuest reads "0 2".
        Assert.Equal(new[] { "0 3", "0 2" }, new[] { Count(anim.Home), Count(anim.Cuest) });
        Assert.True(new[] { dance.ok2, dance.ok3, dance.ok4, dance.ok5, anim.ok6 }.All(t => t.gameObject.activeSelf) && dance.photo.enabled);
        // The poms and fingers are compared by their full texture paths, and the other three props
        // by bare names.
        Assert.Equal(new[] { "module6/cheerleadingpoms/cheerleadingpoms_1.png", "module6/foam_fingers/foam_finger_1.png", "loud_speaker_1", "confetti_1", "flag_1" },
            new Texture[] { dancer.pomsR.sprite.texture, dancer.fingerR.sprite.texture, dancer.louder.texture, dancer.confetti.texture, dancer.flag.texture }.Select(t => t.name));
        // Each prop's sound under Tools/lv.6 has played at least once.
        Assert.True(new[] { "拉拉花", "大声公", "手持礼花", "小旗子", "泡沫手手" }.All(s => Scenes.Played("Tools/lv.6/" + s) > 0));

        // The five props switch the module to the comic. The comic shows after 5.6 seconds, with
        // the map button hidden, and is destroyed 13 seconds later.
        Assert.Equal("dailycare1.0_core_story_comic", ModuleManager.Instance.current);
        Scenes.Seconds(5.6f);
        Assert.True(dance.commic.gameObject.activeSelf && !dance.mapbutton.gameObject.activeSelf);
        Scenes.Seconds(13f);
        Assert.False(dance.commic);
        Scenes.Until(() => dance.dialogover.gameObject.activeSelf, 1f);
        Assert.True(Scenes.Played("BGM/4 - lv1,lv6最后对话") > 0 && !dance.FirstUIBar.gameObject.activeSelf);

        // Every closing line is skipped, in the order the masks were given to Bubbles. Afterwards
        // over, photo and map are shown, and Kylie is back on pose 0.
        Scenes.Skip(ending.K1, ending.K2, ending.K3, ending.K4, ending.A1, ending.A2, ending.K5, ending.A3);
        Scenes.Until(() => dance.over.gameObject.activeSelf, 1f);
        Assert.True(dance.photobutton.gameObject.activeSelf && dance.mapbutton.gameObject.activeSelf && kylie.animIndex == 0);
        // showover hides both dialog bubbles within 0.6 seconds.
        dance.showover();
        Scenes.Seconds(0.6f);
        Assert.False(dance.dialogAlex.gameObject.activeSelf || dance.dialogKylie.gameObject.activeSelf);

        // After the second click the map loads. "lv7" and "rateus" are both 1, and the banner has
        // moved to x = 10.
        Scenes.Click(backButton);
        Scenes.Click(backButton);
        Scenes.Until(() => Scenes.Active == "Map", 3f);
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("lv7"), PlayerPrefs.GetInt("rateus") });
        Assert.Equal(new Vector3(10f, -1.65f, 0f), banner.transform.position);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void AnimEvent_a_step_not_above_the_last_one_only_resets_the_pose()
    {
        // The scene is built directly, without the loading screen, the hot slots or the banner.
        Scenes.Build("Module6", Level);
        Scenes.Frames();
        // A first step "2" on a fresh level counts Cuest as "0 1" and enables confetti.
        anim.OnCompleteAnim("2");
        Assert.Equal("0 1", Count(anim.Cuest));
        Assert.True(anim.confet.enabled);
        // The state is changed by hand so that the next two calls show what a repeated step
        // restores.
        anim.confet.enabled = false;
        kylie.animIndex = 8;
        anim.jhip.localScale = Vector3.zero;

        // Neither "1" nor a second "2" is above the last step. They leave Home's text empty and
        // the loud raycast and confetti off, and only set the pose back to 0 and jhip's scale back
        // to one.
        anim.OnCompleteAnim("1");
        anim.OnCompleteAnim("2");
        Assert.Equal("", Count(anim.Home));
        Assert.False(anim.loud.GetComponent<ExtendButton>().raycastTarget || anim.confet.enabled);
        Assert.Equal(0, kylie.animIndex);
        Assert.Equal(Vector3.one, anim.jhip.localScale);
    }

    [Fact]
    public void Camera_messages_hide_the_buttons_for_a_photo_and_bring_them_back()
    {
        Scenes.Build("Module6", Level);
        Scenes.Frames();
        // Sends the camera messages to the object tagged "Canvas", without error if nothing
        // receives them.
        System.Action<string> send = m => GameObject.FindGameObjectWithTag("Canvas").SendMessage(m, SendMessageOptions.DontRequireReceiver);
        GameObject[] shown = { dance.mapbutton.gameObject, dance.photobutton.gameObject, dance.canvasdown.gameObject, dance.topover.gameObject };
        // OnCameraStart hides the four objects and turns off bottomphoto, photoback and tip.
        send("OnCameraStart");
        Assert.False(shown.Any(g => g.activeSelf) || dance.bottomphoto.enabled || dance.photoback.enabled || dance.tip.enabled);

        // OnCameraOver brings the four objects, bottomphoto and photoback back, but tip stays off,
        // and forearmr is set to sorting order -5.
        send("OnCameraOver");
        Assert.True(shown.All(g => g.activeSelf) && dance.bottomphoto.enabled && dance.photoback.enabled);
        Assert.False(dance.tip.enabled);
        Assert.Equal(-5, dance.forearmr.sortingOrder);

        // With photoAir inactive, a start and an over together no longer bring topover back.
        dance.photoAir.gameObject.SetActive(false);
        send("OnCameraStart");
        send("OnCameraOver");
        Assert.False(dance.topover.gameObject.activeSelf);
    }
}
