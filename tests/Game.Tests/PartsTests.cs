// The small parts scenes, animations and other scripts call.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void BlockLayer_removes_the_latest_layer_after_the_delay()
    {
        // Registering a factory under "BlockLayer" lets BlockLayer.Show build the layer through
        // EngineHost, so every Show below makes a fresh BlockLayer object.
        EngineHost.RegisterPrefab("BlockLayer", () => Scenes.Add<BlockLayer>("BlockLayer"));
        BlockLayer.Show();
        Scenes.Frames();
        BlockLayer.Remove(0.5f);
        // 0.4 s is still short of the 0.5 s delay, so the layer must still exist; the next 0.2 s
        // brings the total to 0.6 s, past the delay.
        Scenes.Seconds(0.4f);
        Assert.True(Object.FindObjectOfType<BlockLayer>() != null);
        Scenes.Seconds(0.2f);
        Assert.True(Object.FindObjectOfType<BlockLayer>() == null);

        BlockLayer.Show();
        // With no argument the removal is immediate, so one frame is enough for the layer to be
        // gone.
        BlockLayer.Remove();
        Scenes.Frames();
        Assert.True(Object.FindObjectOfType<BlockLayer>() == null);

        BlockLayer.Show();
        // The first layer is held here because a second Show follows before its delayed removal
        // runs.
        BlockLayer old = Object.FindObjectOfType<BlockLayer>();
        BlockLayer.Remove(0.5f);
        BlockLayer.Show();
        Scenes.Seconds(0.6f);
        // After 0.6 s the first layer is destroyed, so the delayed Remove acted on the layer that
        // was latest when it was called, not on the one shown afterwards.
        Assert.True(old == null);
        // The second layer survived the earlier removal and needs its own Remove.
        BlockLayer.Remove();
        Scenes.Frames();
        Assert.True(Object.FindObjectOfType<BlockLayer>() == null);
    }

    [Fact]
    public void ProgressBar_fills_its_bar_when_the_progress_changes()
    {
        ProgressBar progress = Scenes.Add<ProgressBar>("Progress");
        progress.bar = Scenes.Add<Image>("Bar", progress.transform);
        // One frame gives the ProgressBar time to switch its bar image to the Filled type.
        Scenes.Frames();
        Assert.Equal(Image.Type.Filled, progress.bar.type);
        progress.progress = 0.4f;
        Assert.Equal(0.4f, progress.bar.fillAmount);
        // Setting the same 0.4 again leaves the hand-set fill of 1 alone, so the bar is only
        // written when the progress value actually changes.
        progress.bar.fillAmount = 1f;
        progress.progress = 0.4f;
        Assert.Equal(1f, progress.bar.fillAmount);
    }

    /// <summary>
    /// With a 200 x 100 rect, the first row's Extend of (40, 20) trims 20 and 10 from the half
    /// sizes, giving corners at ±80 and ±40, which is 0.8 of full size; in the second row the 300
    /// is wider than the rect, so the quad keeps full size.
    /// </summary>
    [Theory]
    [InlineData(40f, 20f, 0.8f)]
    [InlineData(300f, 0f, 1f)]
    public void ExtendButton_shrinks_its_quad_towards_the_pivot_unless_Extend_is_too_large(float x, float y, float scale)
    {
        GameObject go = Scenes.Obj("Button", null, typeof(RectTransform), typeof(ExtendButton));
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
        ExtendButton button = go.GetComponent<ExtendButton>();
        button.Extend = new Vector2(x, y);
        VertexHelper mesh = EngineHost.RebuildMesh(button);
        Assert.Equal(4, mesh.currentVertCount);
        var vertex = new UIVertex();
        // Vertex 0 is the bottom-left corner and vertex 2 the top-right one, and the centred
        // default pivot makes them mirror each other around zero.
        mesh.PopulateUIVertex(ref vertex, 0);
        Assert.Equal(-100 * scale, vertex.position.x, 3);
        Assert.Equal(-50 * scale, vertex.position.y, 3);
        mesh.PopulateUIVertex(ref vertex, 2);
        Assert.Equal(100 * scale, vertex.position.x, 3);
        Assert.Equal(50 * scale, vertex.position.y, 3);
    }

    [Fact]
    public void ResHolderScript_finds_the_first_asset_of_the_name()
    {
        ResHolderScript holder = Scenes.Add<ResHolderScript>("ResHolder");
        // Both sprites are named "star", so the lookup must stop at the earlier one in the array.
        Sprite first = new Sprite { name = "star" }, second = new Sprite { name = "star" };
        Material mat = new Material { name = "glow" };
        // Null entries come first, so the name search has to step past empty slots.
        holder.Sprites = new[] { null, new Sprite { name = "moon" }, first, second };
        holder.Mats = new[] { null, mat };
        Assert.Same(first, holder.GetSprite("star"));
        Assert.Null(holder.GetSprite("sun"));
        Assert.Same(mat, holder.GetMaterial("glow"));
        Assert.Null(holder.GetMaterial("dull"));
    }

    [Fact]
    public void Tip_popup_shows_its_text_and_calls_back_once_when_closed()
    {
        Transform canvas = Scenes.CameraAndCanvas();
        EngineHost.RegisterPrefab("GameTipAlertPop", () => Scenes.Popup<GameTipAlertPopController>("GameTipAlertPop",
            (p, m, c) => { p.mask = m; p.container = c; p.word = Scenes.Add<Text>("Word", c); }));
        int calls = 0;
        GameTipAlertPopController tip = GameTipAlertPopController.CreateAlert();
        tip.Show("Well done", () => calls++);
        // 0.6 s lets the opening animation finish, so the container scale has reached one.
        Scenes.Seconds(0.6f);
        Assert.Same(canvas, tip.transform.parent);
        Assert.Equal("Well done", tip.word.text);
        Assert.Equal(Vector3.one, tip.container.localScale);
        tip.OnClickClose();
        // The second close must not run the callback again; calls is still 1 after the 0.5 s
        // closing time, and the pop-up has been destroyed by then.
        tip.OnClickClose();
        Scenes.Seconds(0.5f);
        Assert.Equal(1, calls);
        Assert.True(tip == null);
    }

    [Fact]
    public void C_gives_a_level34_sound_on_every_tenth_call_only()
    {
        string[] got = Enumerable.Range(0, 30).Select(i => C.GetRandomSoundLevel34()).ToArray();
        int[] hits = Enumerable.Range(0, 30).Where(i => got[i] != "").ToArray();
        // Whichever call starts the cycle, the hits fall exactly 10 calls apart, which is three
        // hits in thirty calls.
        Assert.Equal(new[] { hits[0], hits[0] + 10, hits[0] + 20 }, hits);
        Assert.All(hits, i => Assert.Contains(got[i], C.AUDIO_LEVEL34));
    }

    [Fact]
    public void PlayRandomSound_plays_every_third_call_never_the_same_twice()
    {
        homeSceneScript page = Scenes.Add<homeSceneScript>("Page");
        var counts = Enumerable.Range(1, 30).Select(i =>
        {
            page.PlayRandomSound();
            return page.GetComponent<AudioSource>().played.Count;
        }).ToArray();
        // Integer (i + 2) / 3 yields 1, 1, 1, 2, …, so the first call plays a clip and after that
        // every third call does, ending with ten clips after thirty calls.
        Assert.Equal(Enumerable.Range(1, 30).Select(i => (i + 2) / 3), counts);
        var played = page.GetComponent<AudioSource>().played.Select(c => c.name).ToList();
        Assert.All(played, name => Assert.StartsWith("Effect/", name));
        Assert.All(Enumerable.Range(1, played.Count - 1), i => Assert.NotEqual(played[i - 1], played[i]));
    }
}
