// Plays the engine's part for the tests: builds scene objects and prefabs in code, runs frames and
// drives input the way a player would.
using System;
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

    public static void LoadingPrefabs()
    {
        foreach (string name in new[] { "Loading", "Loading2" })
            EngineHost.RegisterPrefab(name, () => Add<Loading>(name));
    }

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

    static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    /// <summary>Presses and releases the pointer on a world point, a frame each.</summary>
    public static void Tap(Vector3 world)
    {
        EngineHost.SetMouse(Screen(world), true);
        EngineHost.Step();
        EngineHost.SetMouse(Screen(world), false);
        EngineHost.Step();
    }

    public static void Tap(Component target) { Tap(target.transform.position); }

    /// <summary>Presses on one world point, moves to another and releases there.</summary>
    public static void Swipe(Vector3 from, Vector3 to)
    {
        EngineHost.SetMouse(Screen(from), true);
        EngineHost.Step();
        EngineHost.SetMouse(Screen(to), true);
        EngineHost.Step();
        EngineHost.SetMouse(Screen(to), false);
        EngineHost.Step();
    }

    /// <summary>Drags a UI tool to a world point through its drag handlers and holds it there for a few frames.</summary>
    public static void DragTo(UGUIDrag tool, Vector3 world, int holdFrames = 10)
    {
        var e = new PointerEventData { position = Screen(world) };
        tool.OnBeginDrag(e);
        tool.OnDrag(e);
        Frames(holdFrames);
    }

    public static void Release(UGUIDrag tool)
    {
        tool.OnEndDrag(new PointerEventData { position = Screen(tool.dragTarget.position) });
        Frames();
    }

    public static void Click(ToolIconButton button) { button.OnPointerClick(new PointerEventData()); }
}
