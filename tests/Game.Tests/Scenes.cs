// Plays the engine's part for the tests: builds scene objects and prefabs in code, runs frames and
// drives input the way a player would.
using System;
using System.Linq;
using Bone2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        EngineHost.Reset();
        BasePageManager.sharedData.Clear();
        GamePageManager.gamePageInstance = null;
        Loading.current = null;
        var listeners = typeof(Messenger).GetField("m_events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        ((System.Collections.IDictionary)listeners.GetValue(null)).Clear();
        Scenes.LoadingPrefabs();
    }

    public virtual void Dispose() { EngineHost.Reset(); }
}

public static class Scenes
{
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>An inactive object, as a scene holds what it shows later.</summary>
    public static Transform Off(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        go.SetActive(false);
        return go.transform;
    }

    public static bool Shown(Component c) { return c.gameObject.activeSelf; }

    /// <summary>A main camera at the origin and a Canvas-tagged canvas.</summary>
    public static Transform CameraAndCanvas()
    {
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        GameObject canvas = Obj("Canvas", null, typeof(Canvas), typeof(RectTransform));
        canvas.tag = "Canvas";
        return canvas.transform;
    }

    /// <summary>A sprite with a box collider of the given size at a world position.</summary>
    public static SpriteRenderer Sprite(string name, Transform parent, Vector3 position, float size = 1f)
    {
        GameObject go = Obj(name, parent, typeof(SpriteRenderer), typeof(BoxCollider2D));
        go.transform.position = position;
        go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go.GetComponent<SpriteRenderer>();
    }

    /// <summary>A UI object (RectTransform, Image and the given components) at a world point.</summary>
    public static RectTransform Ui(string name, Transform parent, Vector3 at = default(Vector3), params Type[] more)
    {
        GameObject go = Obj(name, parent, new[] { typeof(RectTransform), typeof(Image) }.Concat(more).ToArray());
        go.transform.position = at;
        return (RectTransform)go.transform;
    }

    /// <summary>A UI tool the player drags (RectTransform, Image, UGUIDrag and the given components) at a world point.</summary>
    public static UGUIDrag Tool(string name, Transform parent, Vector3 at, params Type[] more)
    {
        return Ui(name, parent, at, new[] { typeof(UGUIDrag) }.Concat(more).ToArray()).GetComponent<UGUIDrag>();
    }

    /// <summary>Gives each named field of the script ("a b ...") a new object named after it, holding the field's type.</summary>
    public static void Fill(object script, Transform parent, string fields)
    {
        foreach (string name in fields.Split(' '))
        {
            System.Reflection.FieldInfo field = script.GetType().GetField(name);
            GameObject go = Obj(name, parent, field.FieldType == typeof(Transform) ? new Type[0] : new[] { field.FieldType });
            field.SetValue(script, go.GetComponents<Component>().First(field.FieldType.IsInstanceOfType));
        }
    }

    /// <summary>Hidden speech bubbles for a dialog's fields, "Field:mask ...", each holding its tappable skip mask at a point.</summary>
    public static void Bubbles(object dialog, Transform parent, Vector3 maskAt, string pairs)
    {
        foreach (string[] p in pairs.Split(' ').Select(s => s.Split(':')))
        {
            Transform bubble = Off(p[0], parent);
            Sprite(p[1], bubble, maskAt);
            dialog.GetType().GetField(p[0]).SetValue(dialog, bubble);
        }
    }

    /// <summary>Waits for each bubble and taps its skip mask, which hides it.</summary>
    public static void Skip(params Transform[] bubbles)
    {
        foreach (Transform bubble in bubbles)
        {
            Until(() => bubble.gameObject.activeSelf);
            Tap(bubble.GetChild(0));
            Assert.False(bubble.gameObject.activeSelf);
        }
    }

    public static void LoadingPrefabs()
    {
        foreach (string name in new[] { "Loading", "Loading2" })
            EngineHost.RegisterPrefab(name, () => Add<Loading>(name));
    }

    /// <summary>The "Loading" screen on its way to a scene, as the map and the levels' ends start it.</summary>
    public static Loading LoadingTo(string scene)
    {
        Loading loading = UnityEngine.Object.Instantiate(Resources.Load<Loading>("Loading"));
        loading.nextScene = scene;
        return loading;
    }

    /// <summary>A pop-up prefab with a mask Image and a container, as the dialogs have.</summary>
    public static GameObject Popup<T>(string name, Action<T, Image, RectTransform> wire) where T : Component
    {
        T popup = Obj(name, null, typeof(RectTransform), typeof(T)).GetComponent<T>();
        wire(popup, Add<Image>("mask", popup.transform), Add<RectTransform>("container", popup.transform));
        return popup.gameObject;
    }

    /// <summary>Registers the scene lock's overlay ("SceneLocked") and the shops ("IapPopUp", "IapMiniPopUp").</summary>
    public static void LockPrefabs()
    {
        EngineHost.RegisterPrefab("SceneLocked", () =>
        {
            var overlay = Obj("SceneLocked", null, typeof(RectTransform), typeof(ScenLockedController)).GetComponent<ScenLockedController>();
            overlay.mask = Add<Image>("mask", overlay.transform);
            overlay.lockBtn = Obj("lock", overlay.transform, typeof(RectTransform), typeof(Button)).transform;
            return overlay.gameObject;
        });
        foreach (string name in new[] { "IapPopUp", "IapMiniPopUp" })
            EngineHost.RegisterPrefab(name, () => Popup<IapPopUp>(name, (p, m, c) => { p.mask = m; p.container = c; }));
    }

    /// <summary>Registers the Map scene: its six stages under a SpriteLayerInputManager and its page; built gets the view.</summary>
    public static void MapScene(Action<MapViewController> built)
    {
        string[] stages = { "football", "treatment", "banner", "makeup", "dressup", "match" };
        EngineHost.RegisterScene("Map", () =>
        {
            CameraAndCanvas();
            Transform map = Obj("map", null, typeof(SpriteLayerInputManager)).transform;
            MapViewController view = map.gameObject.AddComponent<MapViewController>();
            view.menus = new Transform[6];
            view.menuMats = new Armature[6];
            view.levetTexts = new SpriteRenderer[6];
            for (int i = 0; i < 6; i++)
            {
                Transform stage = view.menus[i] = Sprite(stages[i], map, new Vector3(2 * i - 5, 0, 0)).transform;
                Obj("UnlockParticle", stage, typeof(ParticleSystem));
                view.menuMats[i] = Add<Armature>("mat", stage);
                Obj("anim", view.menuMats[i].transform, typeof(Animator));
                view.levetTexts[i] = Add<SpriteRenderer>("text", stage);
            }
            view.menuParticle = Add<ParticleSystem>("menuParticle", map);
            Add<MapSceneScript>("page").viewController = view;
            built(view);
        });
    }

    /// <summary>The AudioSources the AudioManager plays through.</summary>
    public static AudioSource[] Sounds { get { return AudioManager.Instance.gameObject.GetComponents<AudioSource>(); } }

    /// <summary>How many times the AudioManager was asked to play the clip.</summary>
    public static int Played(string clip) { return Sounds.Sum(s => s.played.Count(c => c.name == clip)); }

    public static void Build(string scene, Action build)
    {
        EngineHost.RegisterScene(scene, build);
        SceneManager.LoadScene(scene);
    }

    public static string Active { get { return SceneManager.GetActiveScene().name; } }

    public static void Frames(int count = 1) { for (int i = 0; i < count; i++) EngineHost.Step(); }

    public static void Seconds(float seconds) { EngineHost.Run(seconds); }

    /// <summary>Runs frames until the condition holds, failing after the given time.</summary>
    public static void Until(Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; !condition(); t += 1f / 60f)
        {
            Assert.True(t < seconds, "condition not reached in " + seconds + " s");
            EngineHost.Step();
        }
    }

    public static Vector3 ScreenPoint(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    /// <summary>Presses and releases the pointer on a world point, a frame each.</summary>
    public static void Tap(Vector3 world)
    {
        EngineHost.SetMouse(ScreenPoint(world), true);
        EngineHost.Step();
        EngineHost.SetMouse(ScreenPoint(world), false);
        EngineHost.Step();
    }

    public static void Tap(Component target) { Tap(target.transform.position); }

    /// <summary>Presses on one world point, moves to another and releases there.</summary>
    public static void Swipe(Vector3 from, Vector3 to)
    {
        EngineHost.SetMouse(ScreenPoint(from), true);
        EngineHost.Step();
        EngineHost.SetMouse(ScreenPoint(to), true);
        EngineHost.Step();
        EngineHost.SetMouse(ScreenPoint(to), false);
        EngineHost.Step();
    }

    /// <summary>Drags a UI tool to a world point through its drag handlers and holds it there for a few frames.</summary>
    public static void DragTo(UGUIDrag tool, Vector3 world, int holdFrames = 10)
    {
        var e = new PointerEventData { position = ScreenPoint(world) };
        tool.OnBeginDrag(e);
        tool.OnDrag(e);
        Frames(holdFrames);
    }

    public static void Release(UGUIDrag tool)
    {
        tool.OnEndDrag(new PointerEventData { position = ScreenPoint(tool.dragTarget.position) });
        Frames();
    }

    public static void Click(ToolIconButton button) { button.OnPointerClick(new PointerEventData()); }
}
