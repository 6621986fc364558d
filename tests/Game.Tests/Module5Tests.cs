// Module 5, the pre-round setup (Dialog5, AlexDressUp, FightSet, the tracing pens, penBGM).
using System;
using System.Linq;
using Bone2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test gets a new instance, so the constructor registers the scene builders again, and
/// BuildLevel writes its handles into this instance's fields when "Module5" loads.
/// </summary>
public class Module5Tests : GameTest
{
    Transform canvas;
    Dialog5 dialog;
    AlexDressUp dress;
    BodyPart body;
    FightSet board;
    SpriteRenderer[] dots;
    ToolIconButton hipIcon, levelIcon;

    /// <summary>
    /// "Map" is registered with only a camera and canvas, so that the level's exit to the map can
    /// be waited on.
    /// </summary>
    public Module5Tests()
    {
        EngineHost.RegisterScene("Module5", BuildLevel);
        EngineHost.RegisterScene("Map", () => Scenes.CameraAndCanvas());
    }

    /// <summary>Gives each unset public component field of c a new object named after the field.</summary>
    static void Wire(Component c, Transform parent, params string[] hidden)
    {
        // Walks the public fields by reflection. A field is skipped if its type is not a Component
        // or if it already holds an object; the Unity Object cast treats a destroyed object as
        // unset too. Scenes.Fill makes the missing object, which starts inactive when its name is
        // in hidden. For example, the dialog's Air_Alex is made hidden.
        foreach (var f in c.GetType().GetFields())
        {
            if (!typeof(Component).IsAssignableFrom(f.FieldType) || (Object)f.GetValue(c)) continue;
            Scenes.Fill(c, parent, f.Name);
            ((Component)f.GetValue(c)).gameObject.SetActive(!hidden.Contains(f.Name));
        }
    }

    /// <summary>
    /// The order is needed: body.hair is set before Wire(body), so Wire keeps it, and the comb's
    /// collider is taken from that same hair sprite further down.
    /// </summary>
    void BuildLevel()
    {
        canvas = Scenes.CameraAndCanvas();
        var page = Scenes.Add<module5Sence>("Page");
        Wire(page, canvas);
        hipIcon = Scenes.Add<ToolIconButton>("hip_1", page.down);
        levelIcon = Scenes.Add<ToolIconButton>("level", page.firstui);
        hipIcon.isLocked = levelIcon.isLocked = true;

        // The hair sprite's parent is the head SpriteRenderer; the level is expected to disable
        // it, as the first test checks.
        var alex = Scenes.Obj("Alex", null, typeof(Armature), typeof(BodyPart));
        body = alex.GetComponent<BodyPart>();
        var head = Scenes.Obj("head", alex.transform, typeof(SpriteRenderer));
        body.hair = Scenes.Sprite("hair", head.transform, new Vector3(0, 3));
        Wire(body, alex.transform);

        dialog = Scenes.Obj("Dialog", null, typeof(Dialog5), typeof(SpriteLayerInputManager)).GetComponent<Dialog5>();
        dialog.Alex = alex.GetComponent<Armature>();
        Scenes.Bubbles(dialog, canvas, new Vector3(0, 2), "A1:mask1 A2:mask2 A3:mask3");
        // These four objects are built hidden, and the first test expects all three that it checks
        // to be shown once the dialog ends.
        Wire(dialog, canvas, "Air_Alex", "UIfirst", "mapbutton", "photobutton");
        Scenes.Add<AnimEvent5>("AlexEvents", alex.transform).Alex = dialog.Alex;

        dress = Scenes.Add<AlexDressUp>("DressUp", canvas);
        dress.alex = alex.transform;
        dress.AelxA = dialog.Alex;
        // The pen object carries an Image, a UGUIDrag and a MakeupTool. Its first child, penTip,
        // is what the face step shows and hides.
        dress.faceProgress = Scenes.Add<Image>("faceProgress", canvas).transform;
        dress.pen = Scenes.Obj("pen", canvas, typeof(Image), typeof(UGUIDrag), typeof(MakeupTool)).GetComponent<MakeupTool>();
        Scenes.Obj("penTip", dress.pen.transform);
        dress.pen.gameObject.SetActive(false);
        dress.faceDraw = Scenes.Obj("faceDraw", null, typeof(SpriteRenderer), typeof(RenderTexturePainter)).GetComponent<RenderTexturePainter>();
        dress.faceDraw.transform.position = new Vector3(5, 0);
        // The canvas is 40 pixels by 1, placed at x = 5. A drag that ends at x = 4.9 covers about
        // half of it, which is what the fill range 0.5 to 0.6 expects.
        dress.faceDraw.width = 40; dress.faceDraw.height = 1;
        dress.pen.painterCanvas = dress.faceDraw;
        // The six ok ticks, overA and both tips are built hidden so that they can be asserted as
        // shown when their step completes.
        Wire(dress, canvas, "ok1", "ok2", "ok3", "ok4", "ok5", "ok6", "overA", "hairTip", "facetip");
        Scenes.Obj("overButton", dress.overA, typeof(Button));
        var comb = Scenes.Obj("comb", canvas, typeof(Image), typeof(UGUIDrag), typeof(CollisionTriggerTool)).GetComponent<CollisionTriggerTool>();
        // The comb triggers on the hair's BoxCollider2D and calls Changehair with the trigger as
        // its argument.
        comb.colliders = new Collider2D[] { body.hair.GetComponent<BoxCollider2D>() };
        comb.onTrigger.AddListener(dress.Changehair);
        // The hip icon, once unlocked, picks trousers "1". It starts locked, together with the
        // level icon.
        hipIcon.onClick.AddListener(() => dress.ChangeClotDown("1"));

        board = Scenes.Obj("FightSet", null, typeof(FightSet), typeof(SpriteLayerInputManager)).GetComponent<FightSet>();
        // Six dots in a row at y = -3.5, with x = -4 + 1.6·i, which gives -4, -2.4, -0.8, 0.8, 2.4
        // and 4. Index 5 is cloth_d, the start of the dark stage.
        dots = new[] { "cloth_1", "cloth_2", "cloth_3", "cloth_4", "cloth_5", "cloth_d" }
            .Select((n, i) => Scenes.Sprite(n, board.transform, new Vector3(-4 + 1.6f * i, -3.5f))).ToArray();
        foreach (var dot in dots) dot.gameObject.SetActive(false);
        board.Cloth1 = dots[0]; board.Cloth2 = dots[1]; board.Cloth3 = dots[2];
        board.Cloth4 = dots[3]; board.Cloth5 = dots[4]; board.Clothd = dots[5];
        board.beizhan2 = Scenes.Obj("beizhan2", canvas).transform;
        // beizhan2 gets seven empty children, part0 to part6.
        for (int i = 0; i < 7; i++) Scenes.Obj("part" + i, board.beizhan2);
        board.ok6 = dress.ok6;
        Wire(board, canvas, "AirD", "beizhan", "beizhan2", "oneplane", "twoplane", "darkpen");
        // Every W and D arrow starts empty, so a fill of 1 can only come from a completed link.
        foreach (Image arrow in Arrows('W').Concat(Arrows('D'))) arrow.fillAmount = 0f;
    }

    Image[] Arrows(char stage)
    {
        // The char and the string join into the field name, so stage 'W' with i = 1 reads the
        // field "Warrow1". The result holds arrows 1 to 5, in order.
        return Enumerable.Range(1, 5).Select(i => (Image)typeof(FightSet).GetField(stage + "arrow" + i).GetValue(board)).ToArray();
    }

    /// <summary>
    /// True when any of the sound sources is playing a clip with exactly this name.
    /// </summary>
    static bool Playing(string clip) { return Scenes.Sounds.Any(s => s.isPlaying && s.clip.name == clip); }

    /// <summary>
    /// Opens the map lock for "five", then goes through the loading screen and waits until both the
    /// scene is active and the loading screen is gone.
    /// </summary>
    void OpenLevel()
    {
        UnlockManager.instance.SaveMapSceneUnlocked("five");
        Scenes.LoadingTo("Module5");
        Scenes.Until(() => Scenes.Active == "Module5");
        Scenes.Until(() => !Loading.current);
    }

    /// <summary>
    /// Swipes from one dot's world position to another's, then waits for the stage's own check to
    /// hold.
    /// </summary>
    void Link(int from, int to, Func<bool> done)
    {
        Scenes.Swipe(dots[from].transform.position, dots[to].transform.position);
        Scenes.Until(done);
    }

    [Fact]
    public void Module5_FromDialogThroughSixTasks_SavesLv6AndOpensMap()
    {
        OpenLevel();
        // Exactly one module has been entered by this point.
        Assert.Equal(new[] { "dailycare1.0_noncore_preround_setup" }, ModuleManager.Instance.enteredModules);
        Scenes.Frames();
        // The hair starts as hair_2. The two comb steps below turn it into hair_1 and then hair_0.
        Assert.Equal("module5/hair/hair_2.png", body.hair.sprite.texture.name);
        Assert.False(body.hair.transform.parent.GetComponent<SpriteRenderer>().enabled);

        // The dialog: the first line is heard, then each line is skipped by its mask.
        Scenes.Until(() => dialog.Alex.animIndex == 25f);
        // The first line is let start; animIndex 25 marks it. Tapping the first child of A1 cuts
        // its clip and brings up A2 at once.
        Scenes.Tap(dialog.A1.GetChild(0));
        Assert.False(Playing("Story/Alex/lv.5/1 - Hu..I'm a bit nervous"));
        Assert.True(Scenes.Shown(dialog.A2));
        Scenes.Tap(dialog.A2.GetChild(0));
        Scenes.Tap(dialog.A3.GetChild(0));
        Scenes.Frames();
        Assert.True(Scenes.Shown(dialog.Air_Alex) && Scenes.Shown(dialog.UIfirst) && Scenes.Shown(dialog.mapbutton));
        // The dialog has destroyed itself, and its Unity Object reference now tests as false. Alex
        // is left on pose 7.
        Assert.False(dialog);
        Assert.Equal(7f, dress.AelxA.animIndex);

        // Hair: two steps of twenty comb contacts.
        dress.combmove();
        // Waits 1.1 seconds after combmove before the drag begins.
        Scenes.Seconds(1.1f);
        // The comb is the only CollisionTriggerTool built in this scene.
        var combDrag = Object.FindObjectOfType<CollisionTriggerTool>().GetComponent<UGUIDrag>();
        Scenes.DragTo(combDrag, body.hair.transform.position, 25);
        Assert.Equal("module5/hair/hair_1.png", body.hair.sprite.texture.name);
        Scenes.DragTo(combDrag, body.hair.transform.position, 25);
        Assert.Equal("module5/hair/hair_0.png", body.hair.sprite.texture.name);
        // After the second step, ok1 is shown, the comb is hidden and shuzi is off.
        Assert.True(Scenes.Shown(dress.ok1) && !Scenes.Shown(combDrag) && !dress.shuzi.enabled);

        // Top, undone and kept ticked; shoes, undone.
        dress.ChangeClotBody("1");
        Scenes.Frames(2);
        Assert.Equal("module5/cloth/cloth_l/cloth_l_1.png", body.clothArmLEdit.sprite.texture.name);
        Assert.False(dress.cloth.enabled);
        // Undoing the top shows the top's icon again and hides the edited body, but ok2 stays
        // ticked.
        dress.ResetclothBody();
        Assert.True(dress.cloth.enabled && !body.clothBodyEdit.enabled && Scenes.Shown(dress.ok2));
        dress.Changeshoes("1");
        Scenes.Frames(2);
        Assert.Equal("module5/shoes/sock_1.png", body.sockREdit.sprite.texture.name);
        Assert.Equal(3f, dress.AelxA.animIndex);
        // The animation event is called by hand; it returns Alex from pose 3 to pose 7.
        Object.FindObjectOfType<AnimEvent5>().Standby(); // the animation's event
        Assert.Equal(7f, dress.AelxA.animIndex);
        dress.Rsetshoes();
        Assert.True(dress.shoesLRet.enabled && !Scenes.Shown(body.shoesLEdit) && Scenes.Shown(dress.ok5));

        // Trousers: the shop's paid purchase opens the locked icons of the panels.
        UnlockManager.instance.OnPurchased(UnlockManager.full_version);
        // One purchase unlocks both the hip icon on the trousers panel and the level icon on the
        // first UI.
        Assert.False(hipIcon.isLocked || levelIcon.isLocked);
        Scenes.Click(hipIcon);
        Scenes.Frames(2);
        Assert.Equal("module5/hip/leg_r/leg_r_1.png", body.jeans_leg_r.sprite.texture.name);
        Assert.True(Scenes.Shown(dress.ok3) && !dress.hip.enabled);

        // Face paint: the bar follows the pen while it is held; 0.9 ticks ok4.
        dress.Changefacedraw("1");
        Scenes.Frames(2);
        Assert.True(Scenes.Shown(dress.pen.transform.GetChild(0)));
        var penDrag = dress.pen.GetComponent<UGUIDrag>();
        // Two drag steps toward x = 4.9 paint about half of the 40-pixel strip, which is not yet
        // enough for ok4.
        Scenes.DragTo(penDrag, new Vector3(4.9f, 0), 2);
        Assert.InRange(dress.faceProgress.GetComponent<Image>().fillAmount, 0.5f, 0.6f);
        Assert.False(Scenes.Shown(dress.ok4));
        // A drag to x = 5.1 covers the rest. After the release, ok4 shows and penTip is hidden.
        penDrag.OnDrag(new PointerEventData { position = Scenes.ScreenPoint(new Vector3(5.1f, 0)) });
        Scenes.Frames(2);
        Scenes.Release(penDrag);
        Assert.True(Scenes.Shown(dress.ok4) && !Scenes.Shown(dress.pen.transform.GetChild(0)));
        // Pixel 20, the middle of the 40-pixel strip, is transparent again after the reset.
        dress.Resetfacedraw();
        Assert.Equal(0f, dress.faceDraw.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(20, 0).a);
        // The white pen, once full, blinks once and not on every frame.
        typeof(MakeupTool).GetProperty("Progress").SetValue(dress.penwhite, 1f);
        int blinks = Scenes.Played("UI/blink");
        Scenes.Frames(3);
        Assert.Equal(blinks + 1, Scenes.Played("UI/blink"));

        // The tactics board: light stage 1→2→3→4→5, then dark stage d→1→…→5.
        board.Showbg();
        // Showbg shows the board and the first plane, and also cloth_d, which was built hidden.
        Assert.True(Scenes.Shown(board.beizhan) && Scenes.Shown(board.oneplane) && Scenes.Shown(dots[5]));
        Link(0, 1, () => board.Warrow2.fillAmount == 1f);
        Link(1, 2, () => board.Warrow3.fillAmount == 1f);
        Link(2, 3, () => board.Warrow4.fillAmount == 1f);
        Link(3, 4, () => Scenes.Shown(board.AirD));
        // After the fourth light link the dark stage appears. The white pen has been moved to
        // (276, -408), and AirW is hidden.
        Assert.Equal(new Vector3(276f, -408f, 0f), board.AirWpen.localPosition);
        Assert.False(Scenes.Shown(board.AirW));
        // The dark stage starts from cloth_d, index 5, to the first dot.
        Link(5, 0, () => board.Darrow1.fillAmount == 1f);
        // Each link i to i+1 fills dark arrow i+2; for i = 0 that is Arrows('D')[1], which is
        // Darrow2. Link waits before the loop moves on, so the lambda reads the current i.
        for (int i = 0; i < 4; i++) Link(i, i + 1, () => Arrows('D')[i + 1].fillAmount == 1f);
        Scenes.Until(() => Scenes.Shown(dress.ok6));
        // pop_up_close has sounded only once over all the links, which shows each segment ran
        // once.
        Assert.Equal(1, Scenes.Played("UI/pop_up_close")); // each segment ran once
        Assert.False(Scenes.Shown(board.beizhan) || Scenes.Shown(dots[0]));
        Assert.True(Scenes.Played("SFX/纹身笔使用") > 0 && !Playing("SFX/纹身笔使用"));

        // All six ticks: the finish panel, "lv6", and over goes to the map.
        Scenes.Frames();
        Assert.True(Scenes.Shown(dress.overA));
        Assert.Equal(1, PlayerPrefs.GetInt("lv6"));
        string slots = PlayerPrefs.GetString("HotSlots");
        // HotSlots is checked only for substrings "key|path". Some entries are matched by key
        // alone, with an empty path after the bar.
        foreach (string key in new[] { "face|module5/painter/painted_1.png", "cloth|", "socks_foot_r|", "leg_l_0|" }) Assert.Contains(key, slots);
        int rateus = PlayerPrefs.GetInt("rateus");
        // over raises "rateus" by one. The scene is still Module5 after 1.4 seconds and becomes
        // the map within 2 more.
        dress.over();
        Assert.Equal(rateus + 1, PlayerPrefs.GetInt("rateus"));
        Scenes.Seconds(1.4f);
        Assert.Equal("Module5", Scenes.Active);
        Scenes.Until(() => Scenes.Active == "Map", 2f);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Board_OutOfOrderDrag_FillsNothing()
    {
        OpenLevel();
        board.Showbg();
        Link(1, 2, () => true);
        Link(0, 2, () => true);
        Scenes.Seconds(3f);
        Assert.All(Arrows('W'), a => Assert.Equal(0f, a.fillAmount));
        Link(0, 1, () => board.Warrow1.fillAmount == 1f);
        Link(1, 2, () => true);
        Scenes.Until(() => board.Warrow2.fillAmount == 1f);
        Scenes.Seconds(2f);
        Assert.Equal(0f, board.Warrow3.fillAmount);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>A tracing pen, its controller and five canvases; a stroke covers 26 of 100 pixels of one.</summary>
    static MakeupTool Tracer(Type controller, out RenderTexturePainter[] canvases)
    {
        // The pen and the controller given share one GameObject. There are five canvases; the pen
        // starts on the fifth.
        var pen = Scenes.Obj("pen", null, typeof(Image), typeof(UGUIDrag), typeof(MakeupTool), controller).GetComponent<MakeupTool>();
        canvases = Enumerable.Range(0, 5).Select(i => Scenes.Obj("arrow" + i, null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(RenderTexturePainter)).GetComponent<RenderTexturePainter>()).ToArray();
        // Each canvas is 100 pixels by 1 with brush 25. One stroke covers 26 pixels, so each
        // stroke adds 0.26, which is past the next fifth (0.2) of progress.
        foreach (var c in canvases) { c.width = 100; c.height = 1; c.brushSize = 25; }
        pen.painterCanvas = canvases[4];
        pen.containers = new[] { canvases[4].transform };
        pen.sourceTex = new Texture2D(1, 1);
        pen.sourceTex.SetPixel(0, 0, Color.white);
        // The controller is found among the pen's components as the first one of the given type.
        var tracer = pen.gameObject.GetComponents<Component>().First(controller.IsInstanceOfType);
        // The first four canvases are both the guides (arrow) and the painters, in order. The
        // controller moves the pen onto them one by one.
        controller.GetField("arrow").SetValue(tracer, canvases.Take(4).ToArray());
        controller.GetField("painters").SetValue(tracer, canvases.Take(4).Select(c => c.transform).ToArray());
        // pen2, plane2 and ok6 are built hidden; the final stroke is expected to show them.
        Wire(tracer, null, "pen2", "plane2", "ok6");
        return pen;
    }

    static void Stroke(params MakeupTool[] pens)
    {
        // All pens are dragged to the origin together, held for eight frames, released, then given
        // fifteen frames for the controllers to react.
        foreach (var pen in pens) Scenes.DragTo(pen.GetComponent<UGUIDrag>(), Vector3.zero, 2);
        Scenes.Frames(8);
        foreach (var pen in pens) Scenes.Release(pen.GetComponent<UGUIDrag>());
        Scenes.Frames(15);
    }

    [Fact]
    public void Tracing_EachFifthOfProgress_SwapsGuideAndCanvas_ThenEnds()
    {
        Scenes.CameraAndCanvas();
        MakeupTool pen = Tracer(typeof(FightController), out var canvases), pen2 = Tracer(typeof(FightController2), out _);
        var fight = pen.GetComponent<FightController>();
        var fight2 = pen2.GetComponent<FightController2>();
        Scenes.Frames();
        // After stroke n−1 the guide is jiantou_n and the line is line_n, and the pen paints on
        // canvases[n−2]. For example, the first stroke (n = 2) moves it to canvases[0].
        for (int n = 2; n <= 4; n++)
        {
            Stroke(pen, pen2);
            Assert.Equal("jiantou_" + n, pen.sourceTex.name);
            Assert.Equal("line_" + n, pen2.sourceTex.name);
            Assert.Same(canvases[n - 2], pen.painterCanvas);
            Assert.Same(canvases[n - 2].transform, pen.containers[0]);
            Assert.True(Scenes.Shown(fight.plane1) && !Scenes.Shown(fight.plane2) && !Scenes.Shown(fight2.ok6));
        }
        // The fourth stroke reaches jiantou_5 on canvases[3]. Pen and plane 1 swap for pen and
        // plane 2, ok6 shows and the blink plays exactly once.
        Stroke(pen, pen2);
        Assert.Equal("jiantou_5", pen.sourceTex.name);
        Assert.Same(canvases[3], pen.painterCanvas);
        Assert.True(Scenes.Shown(fight.pen2) && Scenes.Shown(fight.plane2) && !Scenes.Shown(fight.pen1) && !Scenes.Shown(fight.plane1));
        Assert.True(Scenes.Shown(fight2.ok6) && Scenes.Played("UI/blink") == 1 && !Scenes.Shown(fight2.planell) && !Scenes.Shown(fight2.plane2));
        // Fourteen more frames leave the guide texture unchanged, so the sequence stops after the
        // last canvas.
        Texture2D last = pen.sourceTex;
        Scenes.Frames(14);
        Assert.Same(last, pen.sourceTex);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PenBGM_FollowsPointerInItsBox_LoopsSoundWhileHeld()
    {
        Scenes.CameraAndCanvas();
        var area = Scenes.Obj("area").transform;
        // The pen's box is scaled down to 0.01. In screen terms, (1, -2) falls inside it and the
        // origin falls outside.
        area.localScale = Vector3.one * 0.01f;
        var pen = Scenes.Obj("penD", area, typeof(Image), typeof(UGUIDrag)).GetComponent<Image>();
        var nib = Scenes.Obj("nib", pen.transform);
        var bgm = Scenes.Add<penBGM>("penBGM");
        bgm.penD = pen.transform;
        Wire(bgm, null, "ok6");
        // A pointer over the box, not pressed, shows the pen and its nib. Moving it to the origin
        // hides both.
        Vector3 inside = Scenes.ScreenPoint(new Vector3(1, -2));
        EngineHost.SetMouse(inside, false);
        Scenes.Frames();
        Assert.True(pen.enabled && nib.activeSelf);
        EngineHost.SetMouse(Scenes.ScreenPoint(Vector3.zero), false);
        Scenes.Frames();
        Assert.False(pen.enabled || nib.activeSelf);

        var drag = pen.GetComponent<UGUIDrag>();
        // The drag begins with the mouse held down. PlaySound then shows ok6 and loops the
        // docomplete clip until the drag ends.
        drag.OnBeginDrag(new PointerEventData { position = inside });
        EngineHost.SetMouse(inside, true);
        bgm.PlaySound();
        Scenes.Frames(3);
        Assert.True(Scenes.Shown(bgm.ok6) && Playing("SFX/docomplete") && nib.activeSelf);
        drag.OnEndDrag(new PointerEventData { position = inside });
        Scenes.Frames();
        Assert.False(Playing("SFX/docomplete"));
        Assert.Empty(EngineHost.errors);
    }
}
