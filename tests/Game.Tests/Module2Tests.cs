// Module 2 (emergency treatment): the level's scene built in code and played from the opening
// dialogue through the six treatments to the map, then the rules that play-through does not reach.
using System.Linq;
using Bone2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class Module2Tests : GameTest
{
    /// <summary>
    /// Leg is where the leg sprite sits and where the x-ray and cast tool are dragged, BinEnd is
    /// the world point the tweezers are dragged to when dropping a fragment, and MaskAt is handed
    /// to both Bubbles calls for the dialogue masks.
    /// </summary>
    static readonly Vector3 Leg = Vector3.zero, BinEnd = new Vector3(2.81f, -6.41f, 0), MaskAt = new Vector3(0, 4, 0);

    /// <summary>
    /// Holds the objects Open wires up, so each test can drive the tools and read their results
    /// without looking anything up by name.
    /// </summary>
    class Level
    {
        public module2Sence page; public DialogBegin begin; public DialogOver end; public ToolController tc;
        public UGUIDrag towel, xray, tweezers, ice, swab, cast;
        public Tool3 t3; public Tool4 t4; public Tool5 t5; public Tool6 t6;
        public ToolIconButton design1, design2;
    }

    /// <summary>
    /// Builds the Module2 scene in code through Build: both dialogues, the ToolController and the
    /// six tools, all wired to one shared set of objects. It then runs Frames so the components'
    /// start-up has run before the test acts. The locked flag only reaches the cast tool's isLocked
    /// and design2's isLocked.
    /// </summary>
    static Level Open(bool locked = false)
    {
        var l = new Level();
        Build("Module2", () =>
        {
            Transform canvas = CameraAndCanvas();
            // With the canvas scaled by 0.01, a child's local offset of 100 is one world unit, and
            // the bin's local position below depends on this.
            canvas.localScale = Vector3.one * 0.01f;
            Armature alex = Add<Armature>("Alex"), kylie = Add<Armature>("Kylie");
            // The face renderer hangs off a BodyPart on Alex; the play-through asserts it is
            // disabled straight after opening.
            alex.gameObject.AddComponent<BodyPart>().face = Add<SpriteRenderer>("face", alex.transform);
            Transform ui1 = Obj("UI1", canvas).transform;
            // UI1 starts at zero scale: the play-through waits for it to reach one as the sign the
            // opening dialogue has ended, and the locked test asserts it stays at zero.
            ui1.localScale = Vector3.zero;
            // The six tick images start inactive and are shared: ok[0] is tc.XRImag, tc.yes1 and
            // the towel bar's ok1 at once, so a tool ticking its own reference is what the tc.yesN
            // assertions see.
            Image[] ok = Enumerable.Range(1, 6).Select(i => Off("ok" + i, canvas).gameObject.AddComponent<Image>()).ToArray();
            SpriteRenderer leg = Sprite("leg", null, Leg);

            var b = l.begin = Obj("DialogBegin", null, typeof(SpriteLayerInputManager), typeof(DialogBegin)).GetComponent<DialogBegin>();
            b.Alex = alex; b.Kylie = kylie; b.AlexO = Off("AlexO").gameObject.AddComponent<Armature>();
            // The string pairs each bubble with a mask name, in the order the play-through later
            // skips the bubbles (K1, A1, K2, K3).
            Bubbles(b, null, MaskAt, "K1:Smask1 A1:mask1 K2:Smask2 K3:Smask3");
            b.bg = Obj("bg").transform; b.UI1 = ui1; b.mask = Ui("mask", canvas, Vector3.zero);
            b.mapbutton = Off("mapbutton"); b.photobutton = Off("photobutton");

            var e = l.end = Obj("DialogOver", null, typeof(SpriteLayerInputManager), typeof(DialogOver)).GetComponent<DialogOver>();
            Obj("stage", e.transform);
            // The closing dialogue starts inactive and is reachable from the opening one through
            // dialogOver; the play-through asserts it is shown once the opening ends, and the
            // locked test that it is not.
            e.gameObject.SetActive(false);
            b.dialogOver = e.transform;
            // The closing dialogue shares Alex, Kylie, UI1 and the map and photo buttons with the
            // opening one, so Show can hide the very objects the opening revealed; the
            // play-through asserts that.
            e.Alex = alex; e.Kylie = kylie; e.UI1 = ui1; e.mapbutton = b.mapbutton; e.photobutton = b.photobutton;
            Bubbles(e, null, MaskAt, "K1:OSmask1 A1:Omask1 K2:OSmask2 K2_1:OSmask3 A2:Omask2 A3:Omask3 A4:Omask4 K3:OSmask4 K4:OSmask5 K5:OSmask6 K6:OSmask7");
            e.lv2Alex = Obj("lv2Alex").transform; e.OverP = Add<ParticleSystem>("OverP");
            e.Over = Ui("over", canvas, Vector3.zero, typeof(Button));
            // Over starts hidden; tc.over points at it, and it is expected to be shown once all
            // six treatments are ticked.
            e.Over.gameObject.SetActive(false);

            var tc = l.tc = Add<ToolController>("ToolController");
            // XRImag and yes1 are both ok[0], and ok2 and yes2 are both ok[1].
            tc.Alex = alex; tc.over = e.Over; tc.XRImag = ok[0]; tc.ok2 = ok[1];
            tc.yes1 = ok[0].transform; tc.yes2 = ok[1].transform; tc.yes3 = ok[2].transform;
            tc.yes4 = ok[3].transform; tc.yes5 = ok[4].transform; tc.yes6 = ok[5].transform;
            // The bone renderer starts disabled; the x-ray is expected to enable it over the leg
            // and disable it again after release.
            tc.gujia = Add<SpriteRenderer>("bone"); tc.gujia.enabled = false;
            // With autoPlay off, the x-ray tween runs only when code starts it.
            tc.XR = Add<DOTweenAnimation>("XR"); tc.XR.autoPlay = false;

            // The towel: its bar (ProTip) fills with progresstowel.
            l.towel = Tool("towel", canvas, new Vector3(-5, -3, 0), typeof(ScribbleCleanTool));
            // A brush radius of 1 with a 200 by 2 texture at 100 pixels per unit makes the dirt 2
            // units wide and 0.02 high, spanning x from -4 to -2 at y 3. The stroke ending at (-4,
            // 3) therefore reaches x -5 to -3, which is half of it.
            var scribble = l.towel.GetComponent<ScribbleCleanTool>();
            scribble.brushRadius = 1;
            scribble.target = Add<SpriteRenderer>("dirt");
            scribble.target.transform.position = new Vector3(-3, 3, 0);
            scribble.target.sprite = UnityEngine.Sprite.Create(new Texture2D(200, 2), new Rect(0, 0, 200, 2), Vector2.one * 0.5f, 100);
            tc.towel = l.towel.GetComponent<Image>();
            tc.ProTip = Obj("ProTip", canvas).transform;
            // The bar sits under ProTip and reads the scribble tool for its fill; its ok1 is
            // ok[0], the same tick as tc.yes1.
            var bar = Ui("towel bar", tc.ProTip, Vector3.zero, typeof(progresstowel)).GetComponent<progresstowel>();
            bar.towel = scribble; bar.towel2 = tc.towel; bar.ok1 = ok[0].transform; bar.Alxe = alex;
            bar.towelParticle = Add<ParticleSystem>("towel fx");

            l.xray = Tool("xray", canvas, new Vector3(-4, -3, 0), typeof(CollisionTriggerTool));
            l.xray.gameObject.tag = "XRay";
            tc.XRVo = l.xray.GetComponent<Image>();
            var xr = l.xray.GetComponent<CollisionTriggerTool>();
            xr.colliders = new Collider2D[] { leg.GetComponent<BoxCollider2D>() };
            // Every contact between the x-ray and the leg's collider calls tc.Check.
            xr.onTrigger.AddListener(t => tc.Check());

            l.tweezers = Tool("tweezers", canvas, new Vector3(-3, -3, 0), typeof(Tool3));
            // Child 0 is the tip and child 1 the held fragment; the tests read GetChild(1) as
            // "holding a fragment", so this order must stay.
            Obj("tip", l.tweezers.transform);
            Off("held fragment", l.tweezers.transform);
            var t3 = l.t3 = l.tweezers.GetComponent<Tool3>();
            // Three fragments, each with a shadow child; the play-through visits them in this
            // array order.
            t3.taget = new[] { new Vector3(-2, 1, 0), new Vector3(-1, 2, 0), new Vector3(-2, 2, 0) }.Select(p =>
            {
                SpriteRenderer fragment = Sprite("fragment", null, p);
                fragment.sprite = Resources.Load<Sprite>("module2/fragment");
                Add<SpriteRenderer>("shadow", fragment.transform);
                return fragment.transform;
            }).ToArray();
            t3.rubsh = Obj("bin", canvas).transform;
            // Through the 0.01 canvas scale this local position is 11.15 and -6.41 world units
            // from the canvas origin.
            t3.rubsh.localPosition = new Vector3(1115, -641, 0);
            t3.ok3 = ok[2].transform; t3.UI1 = ui1; t3.Alxe = alex;
            t3.arrow = new[] { Add<SpriteRenderer>("arrow") };

            l.ice = Tool("ice pack", canvas, new Vector3(-2, -3, 0), typeof(Tool4));
            var t4 = l.t4 = l.ice.GetComponent<Tool4>();
            // The bump sits at (2, 1); b2 is the sprite the play-through expects on it after 3 s
            // of ice.
            t4.taget = Sprite("bump", null, new Vector3(2, 1, 0)).transform;
            t4.b2 = Resources.Load<Sprite>("module2/bump_small");
            t4.ok4 = ok[3].transform; t4.arrow = Obj("ice arrow").transform; t4.Alxe = alex;
            t4.ice = Add<ParticleSystem>("ice fx");

            l.swab = Tool("swab", canvas, new Vector3(-1, -3, 0), typeof(CollisionTriggerTool), typeof(Tool5));
            var t5 = l.t5 = l.swab.GetComponent<Tool5>();
            // The bruises sit at x 3, 4 and 5 on y 2 (i = 1 gives 2 + 1) and start fully
            // transparent.
            SpriteRenderer[] bruise = Enumerable.Range(1, 3).Select(i => Sprite("bruise_" + i, null, new Vector3(2 + i, 2, 0))).ToArray();
            foreach (SpriteRenderer sr in bruise) sr.color = new Color(1, 1, 1, 0);
            t5.taget = bruise.Select(sr => sr.transform).ToArray();
            t5.br1 = bruise[0]; t5.br2 = bruise[1]; t5.br3 = bruise[2];
            t5.swl1 = Add<SpriteRenderer>("swelling"); t5.swl2 = Add<SpriteRenderer>("swelling"); t5.swl3 = Add<SpriteRenderer>("swelling");
            t5.Tip1 = Add<SpriteRenderer>("tip").transform; t5.Tip2 = Add<SpriteRenderer>("tip").transform; t5.Tip3 = Add<SpriteRenderer>("tip").transform;
            t5.progress = Ui("swab bar", canvas, Vector3.zero).GetComponent<Image>();
            // The bar starts empty; it is expected at 1/3 after one finished bruise and at 1 after
            // all three.
            t5.progress.fillAmount = 0;
            t5.ok5 = ok[4].transform; t5.Alxe = alex;
            var sw = l.swab.GetComponent<CollisionTriggerTool>();
            // The swab's collision tool watches only the bruises' colliders, and each contact goes
            // to t5.trigger.
            sw.colliders = bruise.Select(sr => (Collider2D)sr.GetComponent<BoxCollider2D>()).ToArray();
            sw.onTrigger.AddListener(t5.trigger);

            l.cast = Tool("cast tool", canvas, new Vector3(1, -3, 0), typeof(CollisionTriggerTool), typeof(Tool6));
            var t6 = l.t6 = l.cast.GetComponent<Tool6>();
            t6.taget = leg.transform; t6.ok6 = ok[5].transform; t6.Alex = alex;
            // left1 is expected at x -146 after the cast is applied and back at 124 after t6.back.
            t6.left1 = Obj("left1", canvas).transform; t6.left2 = Obj("left2", canvas).transform;
            t6.cast = Off("cast").gameObject.AddComponent<SpriteRenderer>();
            t6.castpartic = Add<ParticleSystem>("cast fx");

            l.page = Add<module2Sence>("Page");
            // The page keeps the cast tool's trigger, and locked sets isLocked on it; the locked
            // test then asserts the cast tool is disabled.
            l.page.cast = l.cast.GetComponent<CollisionTriggerTool>();
            l.page.cast.isLocked = locked;
            l.page.castUI = Ui("castUI", canvas, Vector3.zero);
            l.design1 = Add<ToolIconButton>("design1", l.page.castUI);
            // Clicking design1 loads design "1", which the play-through checks as the cast_front_1
            // texture.
            l.design1.onClick.AddListener(() => t6.Changecastfrot("1"));
            // design2 sits under an inactive "more designs" object and shares the locked flag.
            l.design2 = Add<ToolIconButton>("design2", Off("more designs", l.page.castUI));
            l.design2.isLocked = locked;
        });
        Frames();
        return l;
    }

    /// <summary>
    /// Plays the whole level, asserting each treatment's tick and side effects along the way, then
    /// runs the closing dialogue to the Map scene with no engine errors.
    /// </summary>
    [Fact]
    public void TheLevelPlaysFromTheDialogueThroughTheSixTreatmentsToTheMap()
    {
        // Saves "two9" as unlocked before opening; the locked test takes the other path with
        // LockPrefabs and Open(true).
        UnlockManager.instance.SaveMapSceneUnlocked("two9");
        Level l = Open();
        DialogBegin b = l.begin;
        Armature alex = b.Alex;
        Assert.Contains("dailycare1.0_noncore_treatment", ModuleManager.Instance.enteredModules);
        Assert.False(alex.GetComponent<BodyPart>().face.enabled);

        // Skipping the four opening bubbles ends the dialogue. Afterwards DialogBegin has been
        // destroyed, which Unity's null comparison reports as b == null.
        Skip(b.K1, b.A1, b.K2, b.K3);
        Until(() => b.UI1.localScale == Vector3.one);
        Assert.True(Shown(l.end) && Shown(b.mapbutton) && Shown(b.photobutton) && Shown(b.AlexO));
        Assert.False(Shown(b.bg));
        Assert.True(b == null);

        // Alex is idle after the dialogue. Towel: rubbing half the dirt fills its bar (Progress x 2).
        Assert.Equal(0, alex.animIndex);
        // A first stroke that has not yet touched the dirt leaves Alex idle.
        DragTo(l.towel, new Vector3(-5, 0, 0), 2);
        Assert.Equal(0, alex.animIndex);
        DragTo(l.towel, new Vector3(-4, 3, 0), 3);
        Release(l.towel);
        Assert.True(Shown(l.tc.yes1));

        // X-ray: its sound loops while held; over the leg it reveals the bone, returns, ticks ok2.
        DragTo(l.xray, new Vector3(4, -1, 0), 70);
        Assert.Equal(2, Played("Tools/lv.2/x_ray"));
        // Over the leg the bone shows; after release it hides, the tick appears and the tool is
        // back within 0.01 of its start at (-4, -3).
        DragTo(l.xray, Leg, 2);
        Assert.True(l.tc.gujia.enabled);
        Release(l.xray);
        Until(() => Shown(l.tc.ok2));
        Assert.Equal(1, Played("Tools/lv.2/X光识别到断骨"));
        Assert.False(l.tc.gujia.enabled);
        Assert.True(Vector3.Distance(new Vector3(-4, -3, 0), l.xray.transform.position) < 0.01f);

        // Tweezers: each fragment in turn to the bin.
        foreach (Transform fragment in l.t3.taget)
        {
            // Picking a fragment deactivates it in the scene; dropping it at the bin hides the
            // held child.
            DragTo(l.tweezers, fragment.position, 8);
            Assert.False(fragment.gameObject.activeSelf);
            DragTo(l.tweezers, BinEnd, 40);
            Assert.False(l.tweezers.transform.GetChild(1).gameObject.activeSelf);
        }
        Until(() => Shown(l.tc.yes3));

        // Ice pack: 3 s on the bump.
        DragTo(l.ice, l.t4.taget.position, 8);
        // The ice must stay 3 s: at 2.5 s there is no tick, while at 3.1 s the bump shows b2 and
        // the tick is shown.
        Release(l.ice);
        Assert.True(l.t4.ice.isPlaying);
        Seconds(2.5f);
        Assert.False(Shown(l.tc.yes4));
        Seconds(0.6f);
        Assert.Same(l.t4.b2, l.t4.taget.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Shown(l.tc.yes4));

        // Cotton swab: 100 contacts on each bruise, through its CollisionTriggerTool.
        foreach (Transform bruise in l.t5.taget) DragTo(l.swab, bruise.position, 105);
        // 105 steps per bruise exceed the 100 contacts each one takes, so all three finish.
        Release(l.swab);
        Until(() => Shown(l.tc.yes5));
        Assert.Equal(1f, l.t5.progress.fillAmount);

        // Cast: on the leg the cast shows and the designs slide in; a design loads its picture.
        DragTo(l.cast, Leg, 8);
        // The cast shows at once, the designs have slid in by 0.6 s, and back slides them out
        // again.
        Release(l.cast);
        Assert.True(Shown(l.t6.cast));
        Seconds(0.6f);
        Assert.Equal(-146, l.t6.left1.localPosition.x);
        Click(l.design1);
        Until(() => l.t6.cast.sprite);
        Assert.Equal("module2/cast_front/cast_front_1.png", l.t6.cast.sprite.texture.name);
        l.t6.back();
        Seconds(0.6f);
        Assert.Equal(124, l.t6.left1.localPosition.x);

        Assert.True(Shown(l.tc.over));
        // Show stores lv3 and rateus as 1, keeps the Over button disabled and hides the map button
        // and UI1 until the closing bubbles finish.
        l.end.Show();
        Assert.Equal(1, PlayerPrefs.GetInt("lv3"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
        DialogOver e = l.end;
        Assert.False(e.Over.GetComponent<Button>().enabled || Shown(e.mapbutton) || Shown(e.UI1));
        Skip(e.K1, e.A1, e.K2, e.K2_1, e.A2, e.A3, e.A4);
        Until(() => Shown(e.K4)); // K3 and K4 play out; Alex has left by then
        // By the time K4 shows, Alex has moved to x -4.6.
        Assert.Equal(-4.6f, alex.transform.localPosition.x, 3);
        Skip(e.K4, e.K5, e.K6);
        // After the last three bubbles the Map scene must be active within 5 s.
        Until(() => Active == "Map", 5);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// Releasing the tweezers mid-carry returns only the fragment in hand; one already binned stays
    /// gone.
    /// </summary>
    [Fact]
    public void ReturningTheTweezersWhileHoldingPutsTheFragmentsBack()
    {
        Level l = Open();
        // Setting UI1 to full scale directly skips the dialogue, which leaves UI1 at that scale in
        // the play-through.
        l.t3.UI1.localScale = Vector3.one;
        Transform dropped = l.t3.taget[0], first = l.t3.taget[1];
        DragTo(l.tweezers, dropped.position, 8);
        DragTo(l.tweezers, BinEnd, 40);
        DragTo(l.tweezers, first.position, 8);
        Assert.False(first.gameObject.activeSelf);
        Release(l.tweezers);
        // Seven frames after release the held fragment is active again and the held child is
        // hidden.
        Frames(7);
        Assert.True(first.gameObject.activeSelf);
        Assert.False(dropped.gameObject.activeSelf); // a dropped fragment stays gone
        Assert.False(l.tweezers.transform.GetChild(1).gameObject.activeSelf);
    }

    /// <summary>
    /// 150 contacts on the first bruise reveal it fully and clear its swelling, yet the bar shows
    /// (1 + 0 + 0) / 3 and no tick appears.
    /// </summary>
    [Fact]
    public void EachBruiseTakesAtMostAHundredContactsAndTheBarShowsTheAverage()
    {
        Level l = Open();
        DragTo(l.swab, l.t5.taget[0].position, 150);
        Assert.Equal(1f, l.t5.br1.color.a);
        Assert.Equal(0f, l.t5.swl1.color.a);
        Assert.Equal(1f / 3f, l.t5.progress.fillAmount, 5);
        Assert.False(Shown(l.tc.yes5));
    }

    /// <summary>
    /// A locked scene gets an overlay as the canvas's first child with a 0.7 mask, a Full_Level
    /// shop popup, a disabled cast tool, a locked design2 and no closing dialogue or UI1. Clicking
    /// the lock opens a second popup.
    /// </summary>
    [Fact]
    public void ALockedSceneStaysCoveredWithItsLockedToolsAndNoLevelUI()
    {
        LockPrefabs();
        Level l = Open(true);
        Until(() => Object.FindObjectOfType<IapPopUp>());
        Seconds(5);
        ScenLockedController overlay = Object.FindObjectOfType<ScenLockedController>();
        Assert.Equal(overlay.transform, GameObject.FindWithTag("Canvas").transform.GetChild(0));
        Assert.Equal(0.7f, overlay.mask.color.a, 2);
        Assert.Equal(IapPopUp.IapShopType.Full_Level, Object.FindObjectOfType<IapPopUp>().shopType);
        Assert.True(!l.cast.enabled && l.design2.isLocked);
        Assert.False(Shown(l.end));
        Assert.Equal(Vector3.zero, l.end.UI1.localScale);
        overlay.OnClickLock();
        Assert.Equal(2, Object.FindObjectsOfType<IapPopUp>().Length);
        Assert.Empty(EngineHost.errors);
    }
}
