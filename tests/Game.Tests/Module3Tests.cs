// Module 3 (banner design): the level from its start to the map, then the sticker, pen and canvas rules.
using System;
using Bone2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Module3Tests : GameTest
{
    /// <summary>
    /// BuildScene fills these fields and the tests read them; tools[i] is meant to go into
    /// slots[i].
    /// </summary>
    UI3Controller ui;
    Dialog dialog;
    SpriteRenderer banner, zipper;
    RectTransform firstUI;
    GameObject mask, mapbutton, photobutton;
    readonly SpriteRenderer[] slots = new SpriteRenderer[5];
    readonly UGUIDrag[] tools = new UGUIDrag[5];

    /// <summary>Opens the level from the map's loader, with scene "three" unlocked as the rewarded video does.</summary>
    void Open()
    {
        // Each iteration of a C# foreach gets its own p, so each registered prefab builds an
        // object named after its own entry.
        foreach (string p in new[] { "stickers_1", "words_1" })
            EngineHost.RegisterPrefab(p, () => Scenes.Obj(p, null, typeof(SpriteRenderer), typeof(BoxCollider2D)));
        EngineHost.RegisterScene("Module3", BuildScene);
        UnlockManager.instance.SaveMapSceneUnlocked("three");
        // Loading goes through LoadingTo, and the level counts as open once ModuleManager reports
        // the banner-design module as current.
        Scenes.LoadingTo("Module3");
        Scenes.Until(() => ModuleManager.Instance.current == "dailycare1.0_core_design_banner");
    }

    /// <summary>
    /// Builds the level's scene: the three-bubble dialogue, the tool panels under UI, the banner
    /// with its layers and paint canvas, and the bag with five tools and their slots.
    /// </summary>
    void BuildScene()
    {
        Transform canvas = Scenes.CameraAndCanvas();
        module3Sence page = Scenes.Add<module3Sence>("Page");
        // firstUI starts inactive, and the play-through waits for it to turn on as the sign the
        // dialogue has ended.
        firstUI = page.firstUI = (RectTransform)Scenes.Off("firstUI", canvas, typeof(RectTransform));

        GameObject d = Scenes.Obj("Dialog", null, typeof(SpriteLayerInputManager), typeof(Dialog));
        dialog = d.GetComponent<Dialog>();
        dialog.Kylie = Scenes.Add<Armature>("Kylie");
        Transform[] k = new Transform[3];
        // K1 to K3 start inactive, each with its own Smask sprite child.
        for (int i = 0; i < 3; i++)
        {
            k[i] = Scenes.Off("K" + (i + 1));
            Scenes.Sprite("Smask" + (i + 1), k[i], new Vector3(-3, 2, 0), 2);
        }
        dialog.K1 = k[0]; dialog.K2 = k[1]; dialog.K3 = k[2];
        // The mask starts active and is expected to be off once the dialogue ends.
        mask = Scenes.Obj("mask");
        mapbutton = Scenes.Off("mapbutton", canvas).gameObject;
        photobutton = Scenes.Off("photobutton", canvas).gameObject;
        dialog.mask = mask.transform; dialog.mapbutton = mapbutton.transform; dialog.photobutton = photobutton.transform;
        dialog.firstUI = firstUI;

        GameObject u = Scenes.Obj("UI", canvas, typeof(RectTransform), typeof(SpriteLayerInputManager), typeof(UI3Controller));
        ui = u.GetComponent<UI3Controller>();
        // first is added before two, so ui.transform.GetChild(0) in the play-through is first.
        ui.first = Scenes.Add<RectTransform>("first", u.transform);
        ui.two = Scenes.Add<RectTransform>("two", u.transform);
        ui.twoC = Scenes.Add<RectTransform>("twoC", ui.two);
        // The page and the controller share each panel's RectTransform. While a panel is open,
        // yanse is expected under twoC, and under first again once it closes.
        page.color = ui.yanse = Scenes.Add<RectTransform>("yanse", ui.first);
        page.forma = ui.frameL = Scenes.Add<RectTransform>("frameL", ui.first);
        page.dw = ui.dwL = Scenes.Add<RectTransform>("dwL", ui.first);
        page.tick = ui.stickL = Scenes.Add<RectTransform>("stickL", ui.first);
        page.words = ui.wordsL = Scenes.Add<RectTransform>("wordsL", ui.first);
        page.pen = ui.penL = Scenes.Add<RectTransform>("penL", ui.first);
        ui.pendrag = (RectTransform)Scenes.Obj("pendrag", ui.penL, typeof(RectTransform), typeof(Image), typeof(UGUIDrag)).transform;
        ui.pen = Scenes.Off("pen", ui.penL, typeof(RectTransform), typeof(Image)).gameObject;
        // The pen image starts disabled; picking a marker is expected to enable it and set its
        // sprite.
        ui.pen.GetComponent<Image>().enabled = false;
        ui.firstbag = (RectTransform)Scenes.Off("firstbag", u.transform, typeof(RectTransform));
        ui.bannerOK = (RectTransform)Scenes.Off("bannerOK", u.transform, typeof(RectTransform));
        ui.ok1 = Scenes.Off("ok1", ui.first); ui.ok2 = Scenes.Off("ok2", ui.first); ui.ok3 = Scenes.Off("ok3", ui.first);
        ui.ok4 = Scenes.Off("ok4", ui.first); ui.ok5 = Scenes.Off("ok5", ui.first); ui.ok6 = Scenes.Off("ok6", ui.first);
        ui.handtip = Scenes.Off("handtip", canvas); ui.Airpen = Scenes.Off("Airpen", canvas);
        ui.TipPenC = Scenes.Off("TipPenC", canvas); ui.PenD = Scenes.Off("PenD", canvas);
        Transform signBox = Scenes.Obj("signBox", canvas).transform;
        // penImage is expected to show while the pointer draws on the banner and to hide when the
        // pointer leaves it.
        signBox.localScale = Vector3.one * 0.01f;
        ui.penImage = Scenes.Off("penImage", signBox);
        ui.dier = Scenes.Add<ParticleSystem>("dier");
        ui.overgameP = Scenes.Add<ParticleSystem>("overgameP");
        ui.overgameP2 = Scenes.Add<ParticleSystem>("overgameP2");
        ui.zoom = Scenes.Off("zoom", canvas, typeof(Armature), typeof(DOTweenAnimation)).GetComponent<Armature>();
        ui.overgame = Scenes.Off("overgame", canvas);
        Scenes.Obj("finish", ui.overgame, typeof(Button));

        banner = ui.banner = Scenes.Obj("baner", null, typeof(SpriteRenderer), typeof(bannerController)).GetComponent<SpriteRenderer>();
        ui.frame = Scenes.Obj("frame", banner.transform, typeof(SpriteRenderer));
        ui.dw = Scenes.Obj("dw", banner.transform, typeof(SpriteRenderer));
        ui.stick = Scenes.Sprite("stick", banner.transform, new Vector3(-5, -2.5f, 0)).gameObject;
        ui.words = Scenes.Sprite("words", banner.transform, new Vector3(-5, 2.5f, 0)).gameObject;
        // The sticker and words templates start with their colliders off.
        ui.stick.GetComponent<BoxCollider2D>().enabled = ui.words.GetComponent<BoxCollider2D>().enabled = false;
        ui.paintCanvas = Scenes.Obj("sign", banner.transform, typeof(SpriteRenderer), typeof(RenderTexturePainter)).GetComponent<RenderTexturePainter>();
        // The paint canvas starts disabled, and reopening panel 6 without picking a pen is
        // expected to leave it disabled.
        ui.paintCanvas.enabled = false;

        // The bag starts hidden on bag_5; the play-through expects each tap on the zipper to step
        // through bag_4 to bag_1, and a fifth tap to show overgame.
        ui.bags = Scenes.Off("bags", null, typeof(SpriteRenderer));
        ui.bags.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bag_5");
        Scenes.Obj("arrow", ui.bags);
        ui.bag_4 = Resources.Load<Sprite>("bag_4"); ui.bag_3 = Resources.Load<Sprite>("bag_3");
        ui.bag_2 = Resources.Load<Sprite>("bag_2"); ui.bag_1 = Resources.Load<Sprite>("bag_1");
        zipper = Scenes.Sprite("bag_5", ui.bags, new Vector3(0, 1.5f, 0));
        // The zipper's collider stays off until all five tools are bagged.
        zipper.GetComponent<BoxCollider2D>().enabled = false;

        bagtool bag = Scenes.Add<bagtool>("bagtool", ui.firstbag);
        bag.bag = zipper.transform;
        bag.Tip = Scenes.Off("Tip", canvas); bag.TipBag = Scenes.Obj("TipBag", canvas).transform;
        bag.reset = Resources.Load<Material>("reset");
        bag.dier = ui.dier;
        Transform[] oks = new Transform[5];
        // Tools sit at x -4, -2, 0, 2, 4 on y -3.5 and slots at x -2 to 2 on y -1. Each tool's
        // trigger watches only its own slot, and because drag is declared inside the loop, each
        // listener passes its own tool to putinbag.
        for (int i = 0; i < 5; i++)
        {
            UGUIDrag drag = tools[i] = Scenes.Tool("tool" + i, ui.firstbag, new Vector3(-4 + 2 * i, -3.5f, 0), typeof(CollisionTriggerTool));
            oks[i] = Scenes.Off("ok", drag.transform);
            slots[i] = Scenes.Sprite("slot" + i, ui.bags, new Vector3(-2 + i, -1, 0));
            CollisionTriggerTool trigger = drag.GetComponent<CollisionTriggerTool>();
            trigger.colliders = new Collider2D[] { slots[i].GetComponent<BoxCollider2D>() };
            trigger.onTrigger.AddListener(c => bag.putinbag(drag));
        }
        bag.too1 = tools[0]; bag.tool2 = tools[1]; bag.tool3 = tools[2]; bag.tool4 = tools[3]; bag.tool5 = tools[4];
        bag.ok1 = oks[0]; bag.ok2 = oks[1]; bag.ok3 = oks[2]; bag.ok4 = oks[3]; bag.ok5 = oks[4];
    }

    /// <summary>Opens a tool panel, picks in it, and closes it again.</summary>
    void Use(string panel, Action pick)
    {
        // Waits 20 frames after opening and after closing, and 2 after the pick, before the next
        // step reads the result.
        ui.ShowUI2(panel);
        Scenes.Frames(20);
        pick();
        Scenes.Frames(2);
        ui.CloseUI2();
        Scenes.Frames(20);
    }

    /// <summary>
    /// Throws if the object has no SpriteRenderer or its sprite is null.
    /// </summary>
    static string SpriteName(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite.name; }

    GameObject NewSticker()
    {
        // Picks stickers_1 in panel 4 and returns the first object tagged "sticks"; the indexer
        // throws if none exists.
        ui.ShowUI2("4");
        ui.Changestick("moudle3/stickers/stickers_1.png");
        Scenes.Frames(2);
        return GameObject.FindGameObjectsWithTag("sticks")[0];
    }

    /// <summary>
    /// Plays the dialogue, all six panels, the bag and the zipper, then checks that the finished
    /// banner and its sticker survive into the Map scene.
    /// </summary>
    [Fact]
    public void Level_runs_from_its_start_through_the_six_tools_and_the_bag_to_the_map()
    {
        Open();
        Scenes.Skip(dialog.K1, dialog.K2, dialog.K3);
        Scenes.Until(() => firstUI.gameObject.activeSelf);
        // The Dialog component has been destroyed by now, which Unity's null comparison reports as
        // !dialog.
        Assert.True(mapbutton.activeSelf && photobutton.activeSelf && !mask.activeSelf && !dialog);

        GameObject sticker = null, word = null;
        Use("1", () =>
        {
            Assert.Same(ui.twoC, ui.yanse.parent);
            ui.ChangeColour("1");
        });
        Assert.Same(ui.transform.GetChild(0), ui.yanse.parent);
        // Colour "1" is expected to tint the banner (213, 32, 46) out of 255.
        Assert.Equal(new Color(213f / 255f, 32f / 255f, 46f / 255f), banner.color);
        Use("2", () => ui.Changeframe("moudle3/frame/frame_1.png"));
        Use("3", () => ui.Changedw("moudle3/pattern/pattern_1.png"));
        Use("4", () =>
        {
            sticker = NewSticker();
            Scenes.Swipe(sticker.transform.position, new Vector3(2, 1, 0));
        });
        Use("5", () =>
        {
            ui.Changewords("moudle3/words/words_1.png");
            Scenes.Frames(2);
            word = GameObject.FindGameObjectsWithTag("words")[0];
        });
        Use("6", () => ui.pencolor("moudle3/pen/marker_1.png"));
        // Opening and closing panel 6 again with no pen picked is expected to turn the paint
        // canvas off.
        Use("6", () => { }); // reopened and closed with no pen picked: the canvas is off again
        Assert.False(ui.paintCanvas.enabled);
        Assert.Equal("frame_1", SpriteName(ui.frame));
        Assert.Equal("pattern_1", SpriteName(ui.dw));
        Assert.Equal("stickers_1", SpriteName(sticker));
        Assert.Equal(new Vector3(2, 1, 0), sticker.transform.position);
        Assert.Equal("words_1", SpriteName(word));
        Assert.Same(banner.transform, word.transform.parent);
        Assert.Equal("marker_1", ui.pen.GetComponent<Image>().sprite.name);
        Assert.True(ui.bannerOK.gameObject.activeSelf);

        ui.bagready();
        Assert.True(ui.bags.gameObject.activeSelf && !banner.gameObject.activeSelf);
        // Right after the drops the zipper is still off; 3.5 s later every tool shows its tick, is
        // back at its start and the zipper accepts taps.
        for (int i = 0; i < 5; i++)
        {
            Scenes.DragTo(tools[i], slots[i].transform.position);
            Scenes.Release(tools[i]);
        }
        Assert.False(zipper.GetComponent<BoxCollider2D>().enabled);
        Scenes.Seconds(3.5f);
        for (int i = 0; i < 5; i++)
        {
            Assert.True(tools[i].transform.Find("ok").gameObject.activeSelf);
            Assert.Equal(new Vector3(-4 + 2 * i, -3.5f, 0), tools[i].transform.position);
        }
        Assert.True(zipper.GetComponent<BoxCollider2D>().enabled);

        SpriteRenderer bags = ui.bags.GetComponent<SpriteRenderer>();
        foreach (string step in new[] { "bag_4", "bag_3", "bag_2", "bag_1" })
        {
            Scenes.Tap(zipper);
            Assert.Equal(step, bags.sprite.name);
        }
        Assert.False(ui.overgame.gameObject.activeSelf);
        Scenes.Tap(zipper);
        Assert.True(ui.overgame.gameObject.activeSelf);

        // GameoverL3 stores lv4 and rateus as 1 and goes to Map; the banner arrives active at x 10
        // with the sticker still active under it.
        ui.GameoverL3();
        Scenes.Until(() => Scenes.Active == "Map");
        Assert.Equal(1, PlayerPrefs.GetInt("lv4"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
        Assert.True(banner && banner.gameObject.activeSelf);
        Assert.Equal(10f, banner.transform.position.x);
        Assert.True(sticker && sticker.activeInHierarchy);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// The second finger's offset from the first is expected to give scales 1, 3, 8 and 1. At 300
    /// pixels the scale stops at 8 and at 150 it returns to 1, keeping x and y equal.
    /// </summary>
    [Fact]
    public void Two_fingers_scale_a_sticker_between_1_and_8_and_turn_it()
    {
        Open();
        GameObject sticker = NewSticker();
        Vector2 a = Scenes.ScreenPoint(sticker.transform.position);
        Touch Finger(Vector2 at) { return new Touch { position = at }; }
        // The first finger rests alone on the sticker for a frame before the second finger joins.
        EngineHost.SetTouches(Finger(a));
        Scenes.Frames();
        Vector2[] second = { new Vector2(-100, 0), new Vector2(-140, 0), new Vector2(0, -300), new Vector2(0, -150) };
        float[] scales = { 1, 3, 8, 1 };
        for (int i = 0; i < second.Length; i++)
        {
            EngineHost.SetTouches(Finger(a), Finger(a + second[i]));
            Scenes.Frames();
            Assert.Equal(scales[i], sticker.transform.localScale.x, 3);
            Assert.Equal(sticker.transform.localScale.x, sticker.transform.localScale.y);
        }
        // With the second finger straight below the first, the sticker is expected at 90 degrees.
        Assert.Equal(90f, sticker.transform.eulerAngles.z, 2);
        EngineHost.SetTouches();
        Scenes.Frames();
        Assert.True(sticker.activeSelf);
    }

    [Fact]
    public void A_sticker_dropped_outside_the_banner_is_hidden()
    {
        Open();
        GameObject sticker = NewSticker();
        // Dropped at (6.3, 0), the sticker is expected to be deactivated.
        Scenes.Swipe(sticker.transform.position, new Vector3(6.3f, 0, 0));
        Assert.False(sticker.activeSelf);
    }

    /// <summary>
    /// Picks marker_1, draws from x -0.8 to 0.8 across the banner, checks the painted pixels, then
    /// clears.
    /// </summary>
    [Fact]
    public void The_marker_sets_the_pen_colour_and_the_canvas_is_painted_where_the_pointer_went_and_cleared_by_clear()
    {
        Open();
        ui.ShowUI2("6");
        ui.pencolor("moudle3/pen/marker_1.png");
        Scenes.Frames(2);
        // marker_1 is expected to set the pen to (255, 70, 54) out of 255.
        Assert.Equal(new Color(1f, 70f / 255f, 54f / 255f), ui.paintCanvas.penColor);
        Assert.True(ui.pen.GetComponent<Image>().enabled);
        UGUIDrag pen = ui.pendrag.GetComponent<UGUIDrag>();
        Vector3 a = new Vector3(-0.8f, 0, 0), b = new Vector3(0.8f, 0, 0);
        // The pen is moved to a with no steps, and then mouse-down frames at a and at b draw the
        // stroke.
        Scenes.DragTo(pen, a, 0);
        EngineHost.SetMouse(Scenes.ScreenPoint(a), true);
        Scenes.Frames();
        EngineHost.SetMouse(Scenes.ScreenPoint(b), true);
        Scenes.Frames();
        Assert.True(ui.penImage.gameObject.activeSelf);
        // With the pointer still down at x 3, penImage is expected to hide.
        EngineHost.SetMouse(Scenes.ScreenPoint(new Vector3(3, 0, 0)), true);
        Scenes.Frames();
        Assert.False(ui.penImage.gameObject.activeSelf);
        EngineHost.SetMouse(Scenes.ScreenPoint(b), false);
        Scenes.Frames();
        Scenes.Release(pen);

        Func<int, int, Color> pixel = (x, y) => ui.paintCanvas.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(x, y);
        Color red = ui.paintCanvas.penColor;
        // The stroke is expected to cover x 48 to 208 on row 128, with 128 under the banner
        // centre, while row 200 stays clear.
        Assert.Equal(red, pixel(48, 128));
        Assert.Equal(red, pixel(128, 128));
        Assert.Equal(red, pixel(208, 128));
        Assert.Equal(Color.clear, pixel(128, 200));
        // clear is expected to wipe the canvas and deactivate the pen.
        ui.clear();
        Assert.Equal(Color.clear, pixel(128, 128));
        Assert.False(ui.pen.activeSelf);
    }
}
