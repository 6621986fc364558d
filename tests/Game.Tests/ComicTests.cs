// The Comic1 and Comic2 scenes run from their Start with the placeholder PNGs under StreamingAssets.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Comic1 and Comic2 scenes through the test host. Each test builds a scene by wiring a
/// Controller or Controller2 to asset paths and to panels that each hold a SpriteRenderer child. It
/// then advances frames or seconds and asserts which sprites were assigned, which clips played,
/// where the character ended up and where the flow leads. Panel, Assets and SpriteOf are the shared
/// helpers behind those checks.
/// </summary>
public class ComicTests : GameTest
{
    /// <summary>
    /// Gives the panel one child named art with a SpriteRenderer, which is where SpriteOf later
    /// looks for the assigned sprite.
    /// </summary>
    static Transform Panel(string name)
    {
        Transform panel = Scenes.Obj(name).transform;
        Scenes.Obj("art", panel, typeof(SpriteRenderer));
        return panel;
    }

    static T[] Assets<T>(Func<string, T> make, string folder, params string[] names)
    {
        // Each name becomes folder/name.png in the given order, so folder comic1 with name 1 gives
        // a single item whose path is comic1/1.png.
        return names.Select(n => make(folder + "/" + n + ".png")).ToArray();
    }

    static Controller Comic1()
    {
        // c is set only inside the builder lambda, so this returns null unless Scenes.Build
        // invokes that lambda before it returns.
        Controller c = null;
        Scenes.Build("Comic1", () =>
        {
            c = Scenes.Add<Controller>("Controller");
            c.preLoadTextures = Assets(p => new Controller.Asset { path = p }, "comic1", "1", "2", "3", "4", "5");
            c.comic1 = Panel("comic1"); c.comic2 = Panel("comic2"); c.comic3 = Panel("comic3");
            c.comic4 = Panel("comic4"); c.comic5 = Panel("comic5");
            c.Aylie = Scenes.Obj("Aylie").transform;
            c.sis = Scenes.Add<Bone2D.Armature>("sis");
            c.dialog1 = Scenes.Off("dialog1"); c.dialog2 = Scenes.Off("dialog2");
            c.dialog3 = Scenes.Off("dialog3"); c.dialog4 = Scenes.Off("dialog4");
            c.skip = Scenes.Off("skip");
            c.Dialog = Scenes.Obj("Dialog").transform;
        });
        return c;
    }

    /// <summary>
    /// Reads the first SpriteRenderer under the panel and fails with a null reference if no sprite
    /// has been assigned yet.
    /// </summary>
    static string SpriteOf(Transform panel) { return panel.GetComponentInChildren<SpriteRenderer>().sprite.name; }

    [Fact]
    public void Comic1_loads_its_panels_plays_the_sequence_and_goes_to_the_map_once()
    {
        int mapBuilds = 0;
        // Counts runs of the Map builder, so the end of the test can prove Map was built exactly
        // once.
        EngineHost.RegisterScene("Map", () => mapBuilds++);
        Controller c = Comic1();
        // The two frames let the controller hand out the preloaded sprites before they are read.
        Scenes.Frames(2);

        Sprite first = c.comic1.GetComponentInChildren<SpriteRenderer>().sprite;
        Assert.Equal(100f, first.pixelsPerUnit);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, new[] { c.comic1, c.comic2, c.comic3, c.comic4, c.comic5 }.Select(SpriteOf));

        Scenes.Seconds(1.1f);
        Assert.True(c.skip.gameObject.activeSelf);
        Assert.Equal(1, Scenes.Played("comic 1/comic 1-1"));

        // The wait is capped at 30 s, and the fourth dialog's armature frame and second clip are
        // checked at that point.
        Scenes.Until(() => c.dialog4 && c.dialog4.gameObject.activeSelf, 30f);
        Assert.Equal(13f, c.sis.animIndex);
        Assert.Equal(1, Scenes.Played("Story/Kylie/story comic 1-2"));

        Scenes.Until(() => Scenes.Active == "Map", 10f);
        // The extra two seconds give any second Map load time to happen before mapBuilds is
        // checked.
        Scenes.Seconds(2f);
        Assert.Equal(1, mapBuilds);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Comic1_skip_mutes_and_the_map_plays_at_full_volume()
    {
        MapViewController view = null;
        Scenes.MapScene(v => view = v);
        Controller c = Comic1();
        // Waiting for a playing source leaves the skip some audio to stop, and sources is captured
        // before tomap so it still lists them afterwards.
        Scenes.Until(() => Scenes.Sounds.Any(s => s.isPlaying), 3f);
        Transform dialog = c.Dialog;
        AudioSource[] sources = Scenes.Sounds;

        c.tomap();

        Assert.False(dialog.gameObject.activeSelf);
        Assert.DoesNotContain(sources, s => s.isPlaying);
        Assert.Equal(0f, AudioManager.Instance.volume);
        Scenes.Until(() => ModuleManager.Instance.current == "dailycare1.0_map", 3f);
        Scenes.Seconds(1f);
        Scenes.Tap(view.menus[0]);
        // The map's first menu plays its clip at volume 1, so the zero volume from the skip does
        // not carry into Map.
        Assert.Equal(1f, Scenes.Sounds.Single(s => s.clip && s.clip.name == "map/map - soccer practice").volume);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void Comic2_fills_its_nine_panels_with_ten_sprites_and_plays_them()
    {
        Controller2 c = null;
        Scenes.Build("Comic2", () =>
        {
            c = Scenes.Add<Controller2>("Controller2");
            c.preLoadTextures = Assets(p => new Controller2.Asset { path = p }, "comic2", "1", "2", "3", "4", "5", "6", "7", "8", "9", "9_2");
            // The range 1..8 makes only eight panels, and comic9 gets a second SpriteRenderer
            // child, art2, which gives 10 sprite slots across 9 panels.
            Transform[] panels = Enumerable.Range(1, 8).Select(i => Panel("comic" + i)).ToArray();
            c.comic1 = panels[0]; c.comic2 = panels[1]; c.comic3 = panels[2]; c.comic4 = panels[3];
            c.comic5 = panels[4]; c.comic6 = panels[5]; c.comic7 = panels[6]; c.comic8 = panels[7];
            c.comic9 = Panel("comic9");
            Scenes.Obj("art2", c.comic9, typeof(SpriteRenderer));
            c.Aylie = Scenes.Obj("Aylie").transform;
        });
        Scenes.Frames(2);

        Transform[] eight = { c.comic1, c.comic2, c.comic3, c.comic4, c.comic5, c.comic6, c.comic7, c.comic8 };
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8" }, eight.Select(SpriteOf));
        Assert.Equal("9", c.comic9.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("9_2", c.comic9.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);

        // After 14 s the character must sit at its final spot, and the fifth comic 2 clip must
        // have played once.
        Scenes.Seconds(14f);
        Assert.Equal(new Vector3(0.96f, -5.34f, 0f), c.Aylie.localPosition);
        Assert.Equal(1, Scenes.Played("comic 2/comic 2-5"));
        Assert.Empty(EngineHost.errors);
    }
}
