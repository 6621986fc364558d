// Module 1, football practice: the level from its start to the map, and the rules of its ball round and tools.
using System;
using System.Linq;
using Bone2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scenes;

// The Module1 scene with the objects and fields its scripts read.
class Module1Scene
{
    /// <summary>
    /// The scene objects are kept so that tests can tap, drag and check visibility without
    /// searching the hierarchy.
    /// </summary>
    public Transform K1, dialogBall, photobutton, popup, daqi, progress, ok1, ok2, ok3, hittip, leftTop, rightTop, mask;
    public SpriteRenderer popball;
    public UGUIDrag needle, pump, towel;
    public Text sis, bro, time;
    public Tool1controller tool1;
    public hitfootball game;
    public AnimEvent1 kicker;
    public Chose chose;
    public ToolIconButton over;

    /// <summary>
    /// Each call makes a blank 100×100 sprite at 100 pixels per unit, so it is one world unit
    /// across; tests compare sprite names to see which ball image the code swapped in.
    /// </summary>
    public static UnityEngine.Sprite NamedSprite(string name)
    {
        UnityEngine.Sprite s = UnityEngine.Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100f);
        s.name = name;
        return s;
    }

    static Transform Node(string name, Transform parent = null) { return Obj(name, parent).transform; }

    /// <summary>
    /// Every label gets its own "panel" parent under the given panel, so the label sits one level
    /// below it.
    /// </summary>
    static Text Label(string name, Transform panel, string text) { Text t = Add<Text>(name, Node("panel", panel)); t.text = text; return t; }

    /// <summary>
    /// The tween is relative and loops forever (loops -1) as a yoyo; autoPlay decides whether it
    /// starts by itself.
    /// </summary>
    static DOTweenAnimation Anim(GameObject go, DOTweenAnimation.AnimationType type, Vector3 end, bool autoPlay)
    {
        DOTweenAnimation a = go.AddComponent<DOTweenAnimation>();
        a.animationType = type; a.endValueV3 = end; a.isRelative = true; a.loops = -1; a.loopType = LoopType.Yoyo; a.autoPlay = autoPlay;
        return a;
    }

    // A speech bubble, hidden and at scale 0, with its mask collider.
    static Transform Bubble(string name, string mask, Vector3 at)
    {
        // The mask sprite sits at the bubble's own position as its first child, which is the
        // object tests tap to skip a bubble; the bubble starts hidden at scale 0 and scales to 1
        // when shown.
        Transform b = Node(name);
        b.position = at;
        Sprite(mask, b, at);
        b.localScale = Vector3.zero;
        b.gameObject.SetActive(false);
        return b;
    }

    // Registers the ball prefab Alex kicks.
    public Module1Scene()
    {
        // The prefab's ball is tagged "ball T", its Vc holds two launch directions, and its first
        // child "playball" carries the collider that Pop taps and a spin tween that plays by
        // itself.
        EngineHost.RegisterPrefab("Air_playball", () =>
        {
            football f = Add<football>("Air_playball");
            f.gameObject.tag = "ball T";
            f.ball = f.gameObject;
            f.Vc = new[] { new Vector3(2, 1), new Vector3(-2, 1) };
            Anim(Obj("playball", f.transform, typeof(BoxCollider2D)), DOTweenAnimation.AnimationType.LocalRotate, new Vector3(0, 0, 30), true);
            return f.gameObject;
        });
    }

    /// <summary>
    /// The objects are built in the level's order: the dialogue, the ball popup with needle, pump
    /// and towel, then the round. Each script gets its references by field, and later tools are
    /// wired back to earlier ones, such as t3.tool2R after the needle exists.
    /// </summary>
    public void Build()
    {
        CameraAndCanvas();
        module1Sence page = Add<module1Sence>("Page");
        page.firstUI = Add<RectTransform>("firstUI");
        ParticleSystem stars = Add<ParticleSystem>("stars");

        // The Dialog carries its own SpriteLayerInputManager, so taps on the bubble masks reach
        // DialogCM1.
        DialogCM1 d = Obj("Dialog", null, typeof(SpriteLayerInputManager), typeof(DialogCM1)).GetComponent<DialogCM1>();
        d.gameObject.tag = "begin";
        d.Alex = Add<Armature>("Alex"); d.Kylie = Add<Armature>("Kylie"); d.Alex2 = Add<Armature>("Alex2");
        d.A1 = Bubble("A1", "mask1", new Vector3(-3, 3));
        d.K1 = K1 = Bubble("K1", "Smask1", new Vector3(3, 3));
        d.A2 = Bubble("A2", "mask2", new Vector3(-3, 1));
        d.K2 = Bubble("K2", "Smask2", new Vector3(3, 1));
        d.A3 = Bubble("A3", "mask3", new Vector3(-3, -1));
        d.mapbutton = Off("mapbutton");
        d.photobutton = photobutton = Off("photobutton");
        d.ball = dialogBall = Sprite("ball", null, new Vector3(0, -4)).transform;
        dialogBall.gameObject.SetActive(false);

        // The popup the field ball opens; its "close" items shrink away once the ball is clean.
        popup = Off("Popup");
        Obj("PopupBg", popup).tag = "close";
        popball = Add<SpriteRenderer>("popball", popup);
        popball.gameObject.tag = "close";
        popball.sprite = NamedSprite("ball_3");
        Obj("thorn", popball.transform);
        Off("thorn2", popball.transform);
        Off("newball", popball.transform);

        Tool1controller t1 = tool1 = Tool("towel", popup, new Vector3(0, -3), typeof(ScribbleCleanTool), typeof(Tool1controller)).GetComponent<Tool1controller>();
        towel = t1.GetComponent<UGUIDrag>();
        // Towel and pump start disabled and the needle starts enabled; the level test checks that
        // the pump gets enabled once the needle's work is done.
        towel.enabled = false;
        t1.GetComponent<ScribbleCleanTool>().target = popball;
        Obj("towelA", towel.transform, typeof(RectTransform), typeof(Image));
        Obj("towelB", towel.transform, typeof(RectTransform), typeof(Image));
        progress = Off("Progress", towel.transform);
        Add<Image>("fill", progress);
        progresstowel reward = Obj("fill2", progress, typeof(Image), typeof(progresstowel)).GetComponent<progresstowel>();
        // ok3 is the mark the towel reward shows when rubbing is complete.
        reward.towelParticle = stars; reward.towel = t1.GetComponent<ScribbleCleanTool>(); reward.ok1 = ok3 = Off("ok3", popup);
        reward.Alxe = d.Alex2; reward.towel2 = towel.GetComponent<Image>();
        ProgressSet bar = Add<ProgressSet>("ProgressSet");
        bar.towel = towel; bar.Progess = progress;

        Tool3controller t3 = Tool("pump", popup, new Vector3(4, -2), typeof(SpriteLayerInputManager), typeof(Tool3controller)).GetComponent<Tool3controller>();
        t3.GetComponent<SpriteLayerInputManager>().enabled = false;
        pump = t3.GetComponent<UGUIDrag>();
        pump.enabled = false;
        pump.gameObject.tag = "close";
        daqi = Sprite("daqi", pump.transform, new Vector3(4, -1)).transform;
        t3.ball = popball.transform; t3.tt = Node("pumpTip", pump.transform);
        t3.Tip = Add<SpriteRenderer>("pumpHint", popup).transform; t3.Tip2 = Off("pumpHint2", popup);
        t3.ok2 = ok2 = Off("ok2", popup); t3.mask = Add<Image>("towelMask", popup).transform;
        t3.ballqi = NamedSprite("ball_2"); t3.ballnew = NamedSprite("ball_new"); t3.toweldrag = towel; t3.over = stars;
        t3.mydt = Anim(Obj("handle", pump.transform), DOTweenAnimation.AnimationType.LocalMove, new Vector3(0, -0.3f), false);
        t3.tool2tag = Add<RectTransform>("tool2tag", popup);

        Tool2controller t2 = Tool("needle", popup, new Vector3(-4, -2), typeof(Tool2controller)).GetComponent<Tool2controller>();
        needle = t2.GetComponent<UGUIDrag>();
        needle.gameObject.tag = "close";
        Anim(needle.gameObject, DOTweenAnimation.AnimationType.LocalRotate, new Vector3(0, 0, 20), false);
        t2.ball = popball; t2.tt = Node("needleTip", needle.transform);
        t2.tool3U = pump; t2.Tip = Node("needleHint", popup); t2.ok1 = ok1 = Off("ok1", popup); t2.over = stars;
        t2.tool3part1 = Add<Image>("pumpPart1", pump.transform).transform;
        t2.tool3part2 = Add<Image>("pumpPart2", pump.transform).transform;
        t3.tool2R = needle.transform;

        // The round: score panels, countdown, the kicking Alex and the spot the balls fly from.
        Transform aircount = Node("Aircount");
        Text counttime = Add<Text>("count", aircount);
        // The countdown starts at "3" and stays hidden until a round begins.
        counttime.text = "3";
        counttime.gameObject.SetActive(false);
        leftTop = Off("LeftTop");
        rightTop = Off("RightTop");
        sis = Label("sis", leftTop, "00");
        bro = Label("bro", rightTop, "00");
        time = Label("time", rightTop, "30");
        kicker = Obj("AlexKick", null, typeof(Armature), typeof(AnimEvent1)).GetComponent<AnimEvent1>();
        kicker.gameObject.SetActive(false);
        Armature alex = kicker.GetComponent<Armature>();
        kicker.counttime = counttime; kicker.time = time; kicker.Alxe = alex;
        // Balls are placed under this "football"-tagged object, and Launch takes its last child as
        // the newest ball.
        Obj("Air").tag = "football";
        hittip = Node("hittip");
        // The hit tip starts at scale 0; when the towel is done it is shown at 0.3.
        hittip.localScale = Vector3.zero;
        Transform closeT = Off("close");

        t1.particle = stars; t1.ball = dialogBall; t1.Aircount = aircount; t1.LeftTop = leftTop; t1.RightTop = rightTop;
        t1.Alex = kicker.transform; t1.closeT = closeT; t1.AirhitAlex = Node("AirhitAlex");
        t1.photobutton = photobutton; t1.ok1 = ok1; t1.ok2 = ok2; t1.hittip = hittip;

        game = Obj("Game", null, typeof(SpriteLayerInputManager), typeof(hitfootball)).GetComponent<hitfootball>();
        game.sis = sis; game.bro = bro; game.time = time; game.bg = Add<Armature>("bg"); game.Alxe = alex;
        game.close = closeT; game.paushGameMask = mask = Off("pauseMask"); game.texttopR = rightTop;
        game.tankuang = new[] { popup.gameObject };

        chose = Add<Chose>("Chose");
        chose.transform.localScale = Vector3.zero;
        chose.scores = Add<Text>("scores", chose.transform);
        chose.time = time; chose.sis = sis; chose.bro = bro; chose.counttime = counttime; chose.Aircount = aircount;
        chose.mask = Node("choseMask"); chose.bg = Node("choseBg");
        chose.overG = Off("overG", page.firstUI); chose.Alex = alex; chose.overP = stars;
        chose.over = over = Add<ToolIconButton>("over", chose.overG);
        // The over button runs chose.loadScence, which the level test clicks to leave for the map.
        over.onClick.AddListener(chose.loadScence);
    }

    // Kicks a ball as Alex's animation event does.
    public GameObject Launch()
    {
        // After a frame, the last child under Air is the ball this call just cloned.
        kicker.Clonefotball();
        Transform air = GameObject.FindGameObjectWithTag("football").transform;
        Frames();
        return air.GetChild(air.childCount - 1).gameObject;
    }

    // Kicks a ball, taps its face and waits until the popped ball is gone.
    public void Pop()
    {
        GameObject ball = Launch();
        Tap(ball.transform.GetChild(0));
        // Waits up to three seconds for the tapped ball to be destroyed.
        Until(() => !ball, 3);
    }
}

public class Module1Tests : GameTest
{
    // Holds the tool and rubs it over the points, a frame each, then a few more frames.
    static void Rub(UGUIDrag tool, params Vector3[] points)
    {
        foreach (Vector3 p in points)
        {
            var e = new PointerEventData { position = ScreenPoint(p) };
            if (p == points[0]) tool.OnBeginDrag(e);
            tool.OnDrag(e);
            Frames();
        }
        Frames(3);
    }

    /// <summary>
    /// These are the centres of the four quarters of a one-unit square around the origin, so
    /// rubbing all four covers a NamedSprite placed there.
    /// </summary>
    static readonly Vector3[] quarters = { new Vector3(-0.25f, -0.25f), new Vector3(0.25f, -0.25f), new Vector3(-0.25f, 0.25f), new Vector3(0.25f, 0.25f) };

    // The scene with its round started: the ball popup open (the tools done) and the hit tip tapped.
    static Module1Scene StartRound()
    {
        var s = new Module1Scene();
        Build("Module1", s.Build);
        s.popup.gameObject.SetActive(true);
        Frames();
        s.tool1.Onclickhittip();
        Until(() => Shown(s.leftTop));
        return s;
    }

    [Fact]
    public void LevelPlaysFromItsStartToTheMapAndSavesLevel2()
    {
        var s = new Module1Scene();
        EngineHost.RegisterScene("Module1", s.Build);
        Loading loading = LoadingTo("Module1");
        Until(() => ModuleManager.Instance.current != null);
        Assert.Equal("dailycare1.0_minigame_soccergame", ModuleManager.Instance.current);
        // By the time the module id is set, the loading screen that LoadingTo made has been
        // destroyed.
        Assert.False(loading);

        // A tap on Kylie's first bubble skips it; the talk goes on with Alex's next line.
        Until(() => Shown(s.K1) && s.K1.localScale.x == 1);
        Assert.True(Played("Story/Alex/lv.1/2 - Seems I have no choice but ask you for help") > 0);
        Tap(s.K1.GetChild(0));
        Assert.False(Shown(s.K1));
        Until(() => Shown(s.dialogBall));
        Assert.True(Played("Story/Alex/lv.1/3 - I need to practice soccer this afternoon") > 0 && Played("Story/Alex/lv.1/4 - Deal") > 0);
        Frames();
        Tap(s.dialogBall);
        Assert.True(Shown(s.popup));
        Frames();

        Vector3 at = s.popball.transform.position;
        // The needle has to be dropped on the ball twice, with 2.1 s after each for its animation;
        // then ok1 shows and the pump is enabled.
        for (int pick = 0; pick < 2; pick++)
        {
            DragTo(s.needle, at);
            Release(s.needle);
            Seconds(2.1f);
        }
        Assert.True(Shown(s.ok1) && s.pump.enabled);

        DragTo(s.pump, at);
        Release(s.pump);
        // Each pump tap, with 2.1 s to finish, swaps the ball sprite: ball_3 to ball_2 to
        // ball_new. After the second tap ok2 and popball's second child, thorn2, are shown.
        Tap(s.daqi);
        Seconds(2.1f);
        Assert.Equal("ball_2", s.popball.sprite.name);
        Tap(s.daqi);
        Seconds(2.1f);
        Assert.Equal("ball_new", s.popball.sprite.name);
        Assert.True(Shown(s.ok2) && Shown(s.popball.transform.GetChild(1)));

        // Rubbing the four quarters shows the progress bar and ok3. After release and 1.1 s, the
        // needle, the photo button and the bar are hidden and the hit tip has reached 0.3.
        Rub(s.towel, quarters);
        Assert.True(Shown(s.progress) && Shown(s.ok3));
        Release(s.towel);
        Seconds(1.1f);
        Assert.False(Shown(s.needle) || Shown(s.photobutton) || Shown(s.progress));
        Assert.Equal(0.3f, s.hittip.localScale.x, 3);

        s.tool1.Onclickhittip();
        // The 3.1 s wait covers the "3" countdown before the panels and the kicker appear.
        Seconds(3.1f);
        Assert.True(Shown(s.leftTop) && Shown(s.rightTop) && Shown(s.kicker));
        for (int i = 0; i < 20; i++) s.Pop();
        Assert.Equal("20", s.sis.text);
        Assert.Contains(Sounds.SelectMany(a => a.played), c => c.name.StartsWith("common/male_"));
        Until(() => s.chose.transform.localScale.x == 1);
        // 20 is the player's score from the twenty pops; 23 is the bro total, which counts the
        // player's points as well as the rival's.
        Assert.Equal("Your scores is 20 /23,try again?", s.chose.scores.text);

        // No saves lv2 and puts rateus at 1 before the over button sends the player to the map.
        s.chose.OnclicNo();
        Assert.Equal(1, PlayerPrefs.GetInt("lv2"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
        Click(s.over);
        Until(() => Active == "Map", 5);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void PopWithOneSecondOrLessLeftDoesNotCount()
    {
        Module1Scene s = StartRound();
        // Tapped at "2", the ball lands a second later with "1" shown.
        Until(() => s.time.text == "2");
        s.Pop();
        Assert.Equal("00", s.sis.text);
        Assert.Equal(0, hitfootball.scores);
    }

    [Fact]
    public void RivalGainsOneEverySixSecondsAndCountsInTheTotal()
    {
        Module1Scene s = StartRound();
        // From 30 to 18 is twelve seconds, which gives the rival two points at one every six
        // seconds. The bro label then shows the rival's points plus the player's: 2 + 1 = 3.
        Until(() => s.time.text == "18");
        Assert.Equal(2, hitfootball.brocount);
        s.Pop();
        Assert.Equal("1", s.sis.text);
        Assert.Equal("3", s.bro.text);
    }

    [Fact]
    public void LeavingTheAppPausesTheClockAndBallsUntilContinue()
    {
        Module1Scene s = StartRound();
        GameObject ball = s.Launch();
        Frames(10);
        // Pausing the app shows the pause mask and freezes the clock, the ball's position and its
        // spin; the state string is compared before and after two seconds.
        EngineHost.SendApplicationPause(true);
        Assert.True(Shown(s.mask));
        string time = s.time.text;
        Func<string> state = () => time + ball.transform.localPosition + ball.transform.GetChild(0).localEulerAngles;
        string paused = state();
        Seconds(2);
        Assert.True(ball);
        Assert.Equal(paused, state());

        // ContinueGame hides the mask, and within 1.1 s the ball finishes and is destroyed while
        // the clock moves again.
        s.game.ContinueGame();
        Assert.False(Shown(s.mask));
        Seconds(1.1f);
        Assert.False(ball);
        Assert.NotEqual(time, s.time.text);
    }

    [Fact]
    public void YesStartsANewRoundAfterTheCountdown()
    {
        Module1Scene s = StartRound();
        // The limit of 40 s covers the 30 s round plus the countdown and the panel's scale-in.
        Until(() => s.chose.transform.localScale.x == 1, 40);
        s.chose.OnclicYes();
        // After Yes and the 3.1 s countdown the panel is hidden and play is on again, with scores
        // reset: one pop gives sis 1 and bro 0 + 1 = 1.
        Seconds(3.1f);
        Assert.Equal(0, s.chose.transform.localScale.x);
        Assert.True(s.time.enabled && hitfootball.isplay);
        Until(() => s.time.text == "29", 2);
        s.Pop();
        Assert.Equal("1", s.sis.text);
        Assert.Equal("1", s.bro.text);
    }

    [Fact]
    public void DraggedToolGoesBackToWhereTheDragBeganAndScalesIn()
    {
        CameraAndCanvas();
        UGUIDrag tool = Obj("tool", null, typeof(Image), typeof(UGUIDrag)).GetComponent<UGUIDrag>();
        // With TweenScale, the tool jumps back to where the drag began on release and then grows
        // back to full size within 0.3 s.
        tool.backEffect = UGUIDrag.DragBackEffect.TweenScale;
        tool.transform.position = new Vector3(-3, -2);
        DragTo(tool, new Vector3(2, 1));
        Assert.Equal(2f, tool.transform.position.x, 3);
        // While the tool is dragged its Image is not a raycast target; release turns that back on.
        Assert.False(tool.GetComponent<Image>().raycastTarget);
        Release(tool);
        Assert.Equal(new Vector3(-3, -2), tool.transform.position);
        Assert.True(tool.GetComponent<Image>().raycastTarget);
        Assert.True(tool.transform.localScale.x < 1);
        Seconds(0.3f);
        Assert.Equal(Vector3.one, tool.transform.localScale);
    }

    [Fact]
    public void ProgressIsTheShareRubbedCleanWhileHeld()
    {
        CameraAndCanvas();
        SpriteRenderer dirt = Add<SpriteRenderer>("dirt");
        dirt.sprite = Module1Scene.NamedSprite("dirt");
        UGUIDrag towel = Obj("towel", null, typeof(Image), typeof(UGUIDrag), typeof(ScribbleCleanTool)).GetComponent<UGUIDrag>();
        ScribbleCleanTool clean = towel.GetComponent<ScribbleCleanTool>();
        clean.target = dirt;
        // Two frames let ScribbleCleanTool start before Progress is read, and it reads 0 while
        // nothing has been rubbed.
        Frames(2);
        Assert.Equal(0f, clean.Progress);
        // One rub at the centre cleans part of the sprite, so the share falls between 0.1 and 0.9.
        Rub(towel, Vector3.zero);
        Assert.InRange(clean.Progress, 0.1f, 0.9f);
        Release(towel);
        // Rubbing all four quarters after the release brings the share to exactly 1.
        Rub(towel, quarters);
        Assert.Equal(1f, clean.Progress);
    }
}
