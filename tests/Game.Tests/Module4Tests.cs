// Module 4, the cheering dress-up: the level from the map's loading screen to the map again, and the
// rules of the comb, the face pen, the recorded choices and their return in a later scene.
using Bone2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Module4Tests : GameTest
{
    /// <summary>
    /// MaskAt is where Scenes.Bubbles places every skip mask and where Skip taps. HairAt and HandAt
    /// are the centres of the comb's and the bag's trigger areas. The drags end on those same
    /// points so that the dragged tool overlaps the area's collider.
    /// </summary>
    static readonly Vector3 MaskAt = new Vector3(-5, 4, 0), HairAt = new Vector3(0, 3, 0), HandAt = new Vector3(3, -2, 0);

    /// <summary>
    /// Handles filled in by the scene builder. The builder only runs when "Module4" loads, so these
    /// fields stay null until the scene has been loaded, through Loaded or the loading screen.
    /// </summary>
    class Level
    {
        public BodyPart part;
        public DressUpController dress;
        public DialogOver4 over;
        public UGUIDrag comb, pen, bag;
        public ToolIconButton levelIcon, shoesIcon;
    }

    /// <summary>
    /// Used for objects that the level reveals later, such as the ok ticks and firstUI. The tests
    /// expect them to be inactive until their step is reached, for example ok1 is asserted off
    /// after the first comb stage and on after the second.
    /// </summary>
    static RectTransform Off(string name, Transform parent)
    {
        return (RectTransform)Scenes.Off(name, parent, typeof(RectTransform), typeof(Image));
    }

    /// <summary>Makes the dragged tool a trigger over an area collider, wired to the call.</summary>
    static void Trigger(UGUIDrag tool, string area, Vector3 at, UnityEngine.Events.UnityAction<CollisionTriggerTool> call)
    {
        // The trigger sits on the tool's own GameObject, so moving the drag moves the trigger with
        // it; its only collider is the one on the area sprite made at the given point.
        CollisionTriggerTool trigger = tool.gameObject.AddComponent<CollisionTriggerTool>();
        trigger.colliders = new Collider2D[] { Scenes.Sprite(area, null, at).GetComponent<Collider2D>() };
        // The listener receives the CollisionTriggerTool. The comb passes DressUpController.comb
        // straight in, while the bag uses a lambda that ignores the argument and calls ShowOV.
        trigger.onTrigger.AddListener(call);
    }

    /// <summary>Kylie's armature with the parts BodyPart names, some under their bones.</summary>
    static BodyPart Kylie()
    {
        // The Armature sits on the root and BodyPart is added beside it. R puts a SpriteRenderer
        // under a newly made bone object when a bone name is given, or directly under the root
        // otherwise. M makes a SpriteMesh that has a MeshRenderer.
        GameObject k = Scenes.Obj("Kylie", null, typeof(Armature));
        BodyPart p = k.AddComponent<BodyPart>();
        SpriteRenderer R(string name, string bone = null) =>
            Scenes.Add<SpriteRenderer>(name, bone == null ? k.transform : Scenes.Obj(bone, k.transform).transform);
        SpriteMesh M(string name) => Scenes.Obj(name, k.transform, typeof(SpriteMesh), typeof(MeshRenderer)).GetComponent<SpriteMesh>();
        p.hair = R("hair", "hairBone");
        p.hairblowC = R("hairblowC", "blowBone");
        p.hairdress = R("headdress");
        p.face = R("face");
        p.clothBodyEdit = R("cloth_body");
        p.clothArmLEdit = R("cloth_arm_l", "armL");
        p.clothArmREdit = R("cloth_arm_r", "armR");
        // clothdown and jeans_hip are the same renderer, so whatever dresses either field shows on
        // one sprite.
        p.clothdown = p.jeans_hip = R("jeans_hip");
        p.jeans_leg_l = R("jeans_leg_l", "legL");
        p.jeans_leg_r = R("jeans_leg_r", "legR");
        p.jeans_foreleg_l = R("jeans_foreleg_l", "forelegL");
        p.jeans_foreleg_r = R("jeans_foreleg_r", "forelegR");
        p.hairblow = M("hairblow");
        p.hair0 = M("hair0");
        p.shoesL = M("shoe_l");
        p.shoesR = M("shoe_r");
        return p;
    }

    /// <summary>
    /// Registers the builder and returns the Level straight away. The builder runs again on every
    /// load of the scene and overwrites the same Level's fields.
    /// </summary>
    static Level Module4()
    {
        var l = new Level();
        // Order inside the builder matters: the DressUpController's objects (firstUI, Air_Kylie,
        // the bar icons, overA) are made first, because the page and both dialogs are handed those
        // same instances further down.
        EngineHost.RegisterScene("Module4", () =>
        {
            Transform canvas = Scenes.CameraAndCanvas();
            l.part = Kylie();
            Armature alex = Scenes.Add<Armature>("Alex");

            DressUpController d = l.dress = Scenes.Add<DressUpController>("DressUp", canvas);
            Transform bar = Scenes.Obj("Bar", d.transform).transform;
            // Kylie's root transform goes to the controller. The six ok ticks and the five step
            // icons all sit under Bar, which is a child of DressUp.
            d.kyile = l.part.transform;
            d.ok1 = Off("ok1", bar); d.ok2 = Off("ok2", bar); d.ok3 = Off("ok3", bar);
            d.ok4 = Off("ok4", bar); d.ok5 = Off("ok5", bar); d.ok6 = Off("ok6", bar);
            // Air_Kylie has no parent, so it sits at the scene root and not on the canvas; the
            // begin and over dialogs are handed it as well.
            d.Air_Kylie = Off("Air_Kylie", null);
            d.Tiphair = Off("Tiphair", canvas); d.Tipface = Off("Tipface", canvas);
            d.RetshoesL = Scenes.Ui("RetshoesL", l.part.transform); d.RetshoesR = Scenes.Ui("RetshoesR", l.part.transform);
            d.jeanship = Scenes.Ui("jeanship", l.part.transform); d.jeanspd = Scenes.Ui("jeanspd", l.part.transform);
            d.clothbody = Scenes.Ui("clothbody", l.part.transform);
            d.firstUI = Off("firstUI", canvas);
            d.hairUIbar = Scenes.Ui("hairUIbar", canvas);
            d.SecondUIbar = Scenes.Ui("SecondUIbar", canvas);
            d.UI2BarContent = Scenes.Ui("UI2BarContent", d.SecondUIbar);
            d.soccerfacepL = Scenes.Ui("soccerfacepL", bar); d.headdressL = Scenes.Ui("headdressL", bar);
            d.cloth_bodyL = Scenes.Ui("cloth_bodyL", bar); d.cloth_downL = Scenes.Ui("cloth_downL", bar);
            d.shoesL = Scenes.Ui("shoesL", bar);
            d.overA = Off("overA", canvas);
            d.hairP = Scenes.Add<ParticleSystem>("hairP"); d.shoesP = Scenes.Add<ParticleSystem>("shoesP");
            d.clothdownP = Scenes.Add<ParticleSystem>("clothdownP"); d.clothP = Scenes.Add<ParticleSystem>("clothP");
            d.penprogress = Scenes.Add<Image>("penprogress", canvas);

            // The comb starts off to one side at (5, -3). The first test waits 1.1 seconds after
            // Changehair before dragging it, so that it has moved in.
            l.comb = Scenes.Tool("comb", canvas, new Vector3(5, -3, 0));
            d.comb1 = (RectTransform)l.comb.transform;
            Trigger(l.comb, "hairArea", HairAt, d.comb);

            Transform face = Scenes.Sprite("faceArea", null, Vector3.zero).transform;
            // The face canvas is 8 by 8, 64 pixels, so in the full run two short three-step
            // strokes are enough to fill the progress bar. The progress test widens it to 100 by
            // 100.
            d.faceDW = Scenes.Obj("faceDW", null, typeof(SpriteRenderer), typeof(RenderTexturePainter)).GetComponent<RenderTexturePainter>();
            d.faceDW.width = d.faceDW.height = 8;
            l.pen = Scenes.Tool("pen", canvas, new Vector3(-5, -3, 0));
            // The pen's drag is off and its object inactive when the scene is built. The tests
            // always call Changefacedraw before dragging it.
            l.pen.enabled = false;
            d.pen = l.pen.gameObject.AddComponent<MakeupTool>();
            d.pen.painterCanvas = d.faceDW;
            // The pen paints into faceDW, but its container is the separate faceArea sprite at the
            // origin, which is where the strokes are dragged.
            d.pen.containers = new[] { face };
            l.pen.gameObject.SetActive(false);

            // The page is given the same bar objects the controller holds, so both refer to one
            // firstUI and one set of step icons.
            module4Sence page = Scenes.Add<module4Sence>("Page");
            page.firstUI = d.firstUI; page.hair = d.hairUIbar; page.facedraw = d.soccerfacepL;
            page.headdress = d.headdressL; page.clothbody = d.cloth_bodyL; page.clothdown = d.cloth_downL; page.shoes = d.shoesL;
            l.levelIcon = Scenes.Add<ToolIconButton>("level", d.firstUI);
            l.shoesIcon = Scenes.Add<ToolIconButton>("shoe_2", d.shoesL);
            l.levelIcon.isLocked = l.shoesIcon.isLocked = true;

            // Pairs are bubble:mask, in the order the lines play: K1 A1 K2 A2 K3 K4 A3. The first
            // test lets K1 play out by waiting for A1, then skips A1's mask1 and each following
            // mask in this order.
            DialogBegin4 b = Scenes.Obj("Begin", null, typeof(SpriteLayerInputManager)).AddComponent<DialogBegin4>();
            b.Alex = alex; b.Kylie = l.part.GetComponent<Armature>();
            Scenes.Bubbles(b, canvas, MaskAt, "K1:Smask1 A1:mask1 K2:Smask2 A2:mask2 K3:Smask3 K4:Smask4 A3:mask3");
            b.mask = Scenes.Ui("mask", canvas);
            b.mapbutton = Off("mapbutton", canvas); b.photobutton = Off("photobutton", canvas);
            b.firstUI = d.firstUI; b.Air_Kylie = d.Air_Kylie;

            // The over dialog shares Alex, Kylie, Air_Kylie, firstUI and the map and photo buttons
            // with the begin dialog and the controller, and uses overA as its over button.
            DialogOver4 o = l.over = Scenes.Obj("Over", null, typeof(SpriteLayerInputManager)).AddComponent<DialogOver4>();
            o.Alex = alex; o.Kylie = b.Kylie;
            Scenes.Bubbles(o, canvas, MaskAt, "K1:OSmask1 A1:Omask1 K2:OSmask2 K3:OSmask3 A2:Omask2");
            l.bag = Scenes.Tool("Bag", canvas, new Vector3(-6, 0, 0));
            o.Bag = l.bag.transform;
            // Dropping the bag on the hand area calls ShowOV; in the first test this is the point
            // where "lv5" and "rateus" are saved.
            Trigger(l.bag, "hand", HandAt, t => o.ShowOV());
            o.mask = Off("Omask", canvas); o.baghand = Off("baghand", canvas); o.bagtip = Off("bagtip", canvas);
            o.AirKylie = d.Air_Kylie; o.mapbutton = b.mapbutton; o.photobutton = b.photobutton;
            o.overButton = d.overA; o.firstUI = d.firstUI;
            o.Overmask = Off("Overmask", canvas); o.bg4 = Scenes.Ui("bg4", null); o.bg6 = Scenes.Ui("bg6", null);
            o.overP = Scenes.Add<ParticleSystem>("overP");
        });
        return l;
    }

    /// <summary>
    /// Loads the scene directly, without the map's loading screen or its unlock, then waits two
    /// frames so the level's objects have started before a test touches them.
    /// </summary>
    static Level Loaded()
    {
        Level l = Module4();
        SceneManager.LoadScene("Module4");
        Scenes.Frames(2);
        return l;
    }

    /// <summary>Waits for each line's bubble and taps its skip mask.</summary>
    static void Skip(params string[] masks)
    {
        // GameObject.Find returns only active objects, so each wait ends when that line's mask is
        // shown. The null check right after the tap, in the same frame, shows the tap hid it at
        // once.
        foreach (string name in masks)
        {
            Scenes.Until(() => GameObject.Find(name));
            Scenes.Tap(MaskAt);
            Assert.Null(GameObject.Find(name)); // the line is cut short
        }
    }

    /// <summary>
    /// Returns the file name of the sprite's texture without its extension, so a texture named
    /// "module4/hair/hair_1_3.png" compares as "hair_1_3". Returns null when the renderer has no
    /// sprite.
    /// </summary>
    static string Sprite(SpriteRenderer sr) { return sr.sprite ? System.IO.Path.GetFileNameWithoutExtension(sr.sprite.texture.name) : null; }

    /// <summary>The "_1" look of every step on Kylie, the parts only FillTextures dresses included.</summary>
    static void AssertDressed(BodyPart p)
    {
        // Eight values, in this order: six sprite names, then shoesR's texture name and the name
        // of its material. hairblowC and jeans_foreleg_r are the parts named in the summary as
        // dressed only by FillTextures.
        Assert.Equal(new[] { "hair_1_3", "hair_blow_2", "soccerfacep_1", "headdress_1", "Jersey_top_1", "Jersey_hip_1", "shoe_1", "ChangeSet" },
            new[] { Sprite(p.hair), Sprite(p.hairblowC), Sprite(p.face), Sprite(p.hairdress), Sprite(p.clothArmLEdit),
                Sprite(p.jeans_foreleg_r), p.shoesR.texture.name, p.shoesR.material.name });
    }

    [Fact]
    public void LevelRunsFromTheMapThroughTheSixStepsAndTheBagBackToTheMap()
    {
        // The map scene's lock for this level is opened before the loading screen runs.
        UnlockManager.instance.SaveMapSceneUnlocked("four"); // the map's lock, opened by a video reward
        Level l = Module4();
        Scenes.LoadingTo("Module4");
        // Play starts only once ModuleManager reports the makeup module as current.
        Scenes.Until(() => ModuleManager.Instance.current == C.MODULE_NAME_MAKEUP);

        Scenes.Until(() => GameObject.Find("A1")); // Kylie's first line plays out
        Skip("mask1", "Smask2", "mask2", "Smask3", "Smask4", "mask3");
        DressUpController d = l.dress;
        Scenes.Until(() => d.firstUI.gameObject.activeSelf && d.Air_Kylie.gameObject.activeSelf);

        // Each step is opened with ShowUI2 and its look chosen with choice "1". Step "1" is the
        // hair.
        d.ShowUI2("1");
        d.Changehair("1");
        Scenes.Seconds(1.1f); // the comb slides in
        // After 19 drag steps over the hair area the sprite is still hair_1_1 and the comb is
        // still held. Two more frames bring the count to twenty, the stage advances and the comb
        // is dropped. A second drag of 21 steps reaches stage three and shows ok1.
        Scenes.DragTo(l.comb, HairAt, 19);
        Assert.Equal("hair_1_1", Sprite(l.part.hair));
        Assert.True(l.comb.isDragging);
        Scenes.Frames(2);
        Assert.Equal("hair_1_2", Sprite(l.part.hair)); // twenty contacts: stage two
        Assert.False(l.comb.isDragging); // sent back to its place
        Assert.False(d.ok1.gameObject.activeSelf);
        Scenes.DragTo(l.comb, HairAt, 21);
        Assert.Equal("hair_1_3", Sprite(l.part.hair)); // twenty more: stage three
        Assert.True(d.ok1.gameObject.activeSelf);

        d.ShowUI2("2");
        d.Changefacedraw("1");
        // Two separate strokes of three steps each at the face's centre, each one released before
        // the next. On the 64-pixel canvas this is enough to push fillAmount to 1 and show ok2.
        for (int stroke = 0; stroke < 2; stroke++)
        {
            Scenes.DragTo(l.pen, Vector3.zero, 3);
            Scenes.Release(l.pen);
        }
        Assert.True(d.ok2.gameObject.activeSelf);
        Assert.True(d.penprogress.fillAmount >= 1f);
        d.CloseUI2();

        // Steps 3 to 6 only need a choice and no drag. Three frames later ok6 and the overA button
        // are both active.
        d.ShowUI2("3"); d.Changeheaddress("1");
        d.ShowUI2("4"); d.ChangeClotBody("1");
        d.ShowUI2("5"); d.ChangeClotDown("1");
        d.ShowUI2("6"); d.Changeshoes("1");
        Scenes.Frames(3);
        Assert.True(d.ok6.gameObject.activeSelf && d.overA.gameObject.activeSelf);

        // Called directly, in place of pressing overA. The bag then needs 0.6 seconds to slide in
        // before it is dragged.
        l.over.BagMove(); // the overA button
        Scenes.Seconds(0.6f); // the bag slides in
        Scenes.DragTo(l.bag, HandAt, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("lv5"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));

        // The closing lines start with Omask1 playing out. The four masks are then skipped in the
        // order given to Bubbles.
        Scenes.Until(() => GameObject.Find("Omask1")); // "How do I look" plays out
        Skip("Omask1", "OSmask2", "OSmask3", "Omask2");
        // By the time overP plays, Kylie wears the full "_1" look, and the scene then goes on to
        // the map by itself.
        Scenes.Until(() => l.over.overP.isPlaying);
        AssertDressed(l.part);
        Scenes.Until(() => Scenes.Active == C.MAP_SCENE_NAME);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// Counts the pixels with alpha above zero in the texture of the painter's sprite, which is the
    /// painted area measured in pixels.
    /// </summary>
    static int Painted(RenderTexturePainter canvas)
    {
        int count = 0;
        foreach (Color c in canvas.GetComponent<SpriteRenderer>().sprite.texture.GetPixels())
            if (c.a > 0) count++;
        return count;
    }

    [Fact]
    public void PenProgressIsThePaintedShareOfTheFaceCountedOncePerStroke()
    {
        Level l = Loaded();
        DressUpController d = l.dress;
        // At 100 by 100 the canvas holds 10000 pixels, so Progress should equal the painted count
        // divided by 10000. For example, 250 painted pixels give 0.025.
        d.faceDW.width = d.faceDW.height = 100;
        d.Changefacedraw("1");
        Scenes.Frames();
        Scenes.DragTo(l.pen, Vector3.zero, 2);
        int first = Painted(d.faceDW);
        Assert.InRange(first, 1, 9999);
        Assert.Equal(first / 10000f, d.pen.Progress, 4);
        // A drag 0.1 to the right overlaps the first dab. Progress still equals the pixels painted
        // in total, so pixels painted twice in one stroke are counted once.
        l.pen.OnDrag(new PointerEventData { position = Scenes.ScreenPoint(new Vector3(0.1f, 0, 0)) });
        Scenes.Frames(2);
        int both = Painted(d.faceDW);
        Assert.Equal(both / 10000f, d.pen.Progress, 4); // the overlap counts once
        Scenes.Release(l.pen);
        // After a release, a stroke over the same spot adds its painted count again. It paints the
        // same count as the first stroke, so Progress becomes (both + first) / 10000.
        Scenes.DragTo(l.pen, Vector3.zero, 2);
        Assert.Equal((both + first) / 10000f, d.pen.Progress, 4); // a new stroke counts again
        // The bar shows Progress divided by 1.2, so it is full only at a progress of 1.2. For
        // example, a progress of 0.6 shows 0.5. Here it is far below that, so ok2 stays off.
        Assert.Equal(d.pen.Progress / 1.2f, d.penprogress.fillAmount, 4);
        Assert.False(d.ok2.gameObject.activeSelf);
    }

    [Fact]
    public void ClearHotSlotForgetsItsKeysAndResetAllForgetsEverything()
    {
        // A bare scene holding only Kylie, with no level, so that only GameManager's hot slots
        // dress her.
        BodyPart p = null;
        Scenes.Build("Test", () => p = Kylie());
        Armature kylie = p.GetComponent<Armature>();
        GameManager gm = GameManager.Instance;
        var sr = GameManager.HotSlot.SlotType.SpriteRenderer;
        gm.FillHotSlot("brow", "module4/headdress/headdress_1.png", p.hairdress.transform, sr);
        gm.FillHotSlot("face", "module4/fsoccerfacep/soccerfacep_1.png", p.face.transform, sr);
        gm.FillHotSlot("cloth", "module4/clothbody/Jersey_top_1.png", p.clothBodyEdit.transform, sr);
        // After clearing makeupKeys, the brow slot's headdress is gone while the face and cloth
        // slots are still filled, so the clear removed only the keys listed.
        gm.ClearHotSlot(GameManager.makeupKeys);
        // FillTextures is a coroutine over Kylie's armature, run through a MonoBehaviour on her,
        // and given five frames to finish.
        p.StartCoroutine(gm.FillTextures(kylie));
        Scenes.Frames(5);
        Assert.Null(p.hairdress.sprite);
        Assert.Equal("soccerfacep_1", Sprite(p.face));
        Assert.Equal("Jersey_top_1", Sprite(p.clothBodyEdit));

        // The face sprite is cleared by hand first, so the refill after ResetAll can only show a
        // sprite if a slot was still kept.
        p.face.sprite = null;
        gm.ResetAll();
        p.StartCoroutine(gm.FillTextures(kylie));
        Scenes.Frames(5);
        Assert.Null(p.face.sprite);
    }

    [Fact]
    public void ALaterStartDressesAFreshKylieInModule6WithTheRecordedLook()
    {
        // All six choices are made without any drags, then given three frames to be recorded.
        DressUpController d = Loaded().dress;
        d.Changehair("1"); d.Changefacedraw("1"); d.Changeheaddress("1"); d.ChangeClotBody("1"); d.ChangeClotDown("1"); d.Changeshoes("1");
        Scenes.Frames(3);
        // After the reset, a fresh Kylie built in the match scene gets the same "_1" look within
        // twenty frames, so the recorded choices outlast the restart.
        EngineHost.Reset(true); // the game is started again
        BodyPart p = null;
        Scenes.Build(C.MATCH_SCENE_NAME, () => p = Kylie());
        Scenes.Frames(20);
        AssertDressed(p);
        Assert.Empty(EngineHost.errors);
    }
}
