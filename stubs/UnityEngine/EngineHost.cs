// Stand-in for the Unity engine's player loop, kept in one static class for the host (a test or the
// start example): it steps frames, holds the registered prefabs and scene builders, sets platform
// and input, and resets everything between runs. Unity has no such public class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static string activeScene = "";
        internal static bool building;
        static bool assetMode;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>URLs passed to Application.OpenURL.</summary>
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;
        /// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
            public int frame;
        }

        // ---- the host's calls -------------------------------------------------------------

        /// <summary>Runs one frame of the given length (unscaled seconds).</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            RunStarts();
            // Each frame sends only Start and Update; FixedUpdate and LateUpdate, which Unity also
            // calls, are never sent here.
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.started).ToList())
                if (Runs(mb)) Call(mb, "Update");
            RunInvokes();
            ResumeCoroutines(false);
            DG.Tweening.TweenRunner.Update(Time.deltaTime);
            ResumeCoroutines(true);
            foreach (Object obj in destroyQueue.ToList())
            {
                destroyQueue.Remove(obj);
                DestroyNow(obj);
            }
        }

        /// <summary>Steps frames until the given unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1f / 60f) Step();
        }

        /// <summary>Registers what Resources.Load returns for a path; build runs at once and its objects are assets.</summary>
        public static void RegisterPrefab(string resourcesPath, Func<Object> build)
        {
            bool was = assetMode;
            assetMode = true;
            try { prefabs[resourcesPath] = build(); }
            finally { assetMode = was; }
        }

        /// <summary>Registers the code that builds a scene's objects when SceneManager.LoadScene loads it.</summary>
        public static void RegisterScene(string sceneName, Action build) { scenes[sceneName] = build; }

        public static void SetPlatform(RuntimePlatform platform) { Application.m_platform = platform; }

        public static void SetScreen(int width, int height) { Screen.m_width = width; Screen.m_height = height; }

        /// <summary>Mouse position in pixels and whether the left button is held.</summary>
        public static void SetMouse(Vector3 position, bool held) { Input.m_mousePosition = position; Input.m_mouseHeld = held; }

        /// <summary>Touches on screen; the first one also moves the mouse, as Unity simulates it.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.m_touches = touches;
            if (touches.Length > 0) Input.m_mousePosition = touches[0].position;
            Input.m_mouseHeld = touches.Length > 0;
        }

        public static void SetKey(KeyCode key, bool held) { if (held) Input.m_keys.Add(key); else Input.m_keys.Remove(key); }

        /// <summary>Sends OnApplicationPause to every active script, as when the app leaves or returns to the screen.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
            {
                MethodInfo m = FindMethod(mb.GetType(), "OnApplicationPause", 1);
                if (m != null) Invoke(mb, m, new object[] { paused });
            }
        }

        /// <summary>Rebuilds a UI graphic's mesh, as the canvas does before drawing.</summary>
        public static UI.VertexHelper RebuildMesh(UI.Graphic graphic)
        {
            var vh = new UI.VertexHelper();
            graphic.PopulateMesh(vh);
            return vh;
        }

        /// <summary>Destroys everything and clears the engine; saved preferences survive only when asked.</summary>
        public static void Reset(bool keepSavedData = false)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            prefabs.Clear();
            scenes.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            activeScene = "";
            building = assetMode = false;
            Time.Reset();
            Input.Reset();
            Screen.m_width = 1024;
            Screen.m_height = 768;
            Application.m_platform = RuntimePlatform.LinuxPlayer;
            AudioListener.volume = 1f;
            Resources.placeholders.Clear();
            AndroidJavaObject.statics.Clear();
            openedUrls.Clear();
            quitRequested = false;
            errors.Clear();
            PlayerPrefs.Reload(keepSavedData);
            DG.Tweening.TweenRunner.Reset();
            global::PluginManager.ResetInstance();
            global::ModuleManager.ResetInstance();
        }

        // ---- engine internals --------------------------------------------------------------

        internal static Object Prefab(string path)
        {
            Object o;
            return prefabs.TryGetValue(path, out o) ? o : null;
        }

        internal static void LoadScene(string sceneName)
        {
            // The switch happens at once: old root objects outside DontDestroyOnLoad are
            // destroyed, and the new scene is built and activated before the call returns, while
            // Unity finishes LoadScene in the next frame. A name with no registered builder still
            // empties the scene and becomes active, where Unity logs an error and keeps the
            // current scene.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.sceneName != DontDestroyScene).ToList())
                DestroyNow(go);
            // Scene names match whatever their case, as in Unity; the scene keeps its own name.
            sceneName = scenes.Keys.FirstOrDefault(k => string.Equals(k, sceneName, StringComparison.OrdinalIgnoreCase)) ?? sceneName;
            activeScene = sceneName;
            Action build;
            if (!scenes.TryGetValue(sceneName, out build)) return;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.sceneName == sceneName).ToList())
                if (go.live) Activate(go);
        }

        internal static void Register(GameObject go)
        {
            if (assetMode) { go.isAsset = true; return; }
            go.sceneName = activeScene;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled);
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.live; }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var pending = Behaviours().Where(b => !b.started).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (!Runs(mb)) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && c.gameObject.live && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!go.live) return;
                if (!c.awoken) Wake(c);
                else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
                if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // A component passed here on its own is only flagged destroyed: no OnDisable or
            // OnDestroy is sent and its invokes keep running, whereas Unity sends both messages
            // when it destroys a component.
            if (obj is GameObject go)
            {
                bool active = go.live;
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.awoken && active && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                CancelInvokes(mb, null);
            }
            c.destroyed = true;
        }

        // ---- Instantiate -------------------------------------------------------------------

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            bool was = building;
            building = true;
            GameObject root;
            try
            {
                root = CloneTree(original, map, pairs);
                root.name = original.name + "(Clone)";
                foreach (var pair in pairs)
                {
                    if (pair.Value is Transform t) t.CopyFrom((Transform)pair.Key);
                    else CopyFields(pair.Key, pair.Value, map);
                    if (pair.Value is Behaviour b) b.enabled = ((Behaviour)pair.Key).enabled;
                }
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally { building = was; }
            if (!building && root.live) Activate(root);
            return root;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var clone = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            clone.tag = original.tag;
            clone.SetActive(original.activeSelf);
            map[original] = clone;
            map[original.transform] = clone.transform;
            pairs.Add(new KeyValuePair<Component, Component>(original.transform, clone.transform));
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, pairs);
                childClone.transform.m_parent = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        /// <summary>Copies the fields a component's own classes declare, pointing references inside the clone at the clone.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field a script's own classes declare is copied, private and
            // non-serialized ones included. Arrays and List<T> are copied shallowly, and
            // dictionaries and other objects are shared with the original. Unity's Instantiate
            // copies only serialized fields and deep-copies serializable classes.
            for (Type t = to.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---- messages ----------------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[key] = found;
            return found;
        }

        internal static void Call(Component c, string message)
        {
            if (!(c is MonoBehaviour mb)) return;
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            if (m == null) return;
            object result = Invoke(mb, m, null);
            if (message == "Start" && result is IEnumerator routine) StartCoroutine(mb, routine, null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Send(GameObject go, string name, object value)
        {
            if (!go.live) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = FindMethod(mb.GetType(), name, 1);
                if (m != null) Invoke(mb, m, new[] { value });
                else if ((m = FindMethod(mb.GetType(), name, 0)) != null) Invoke(mb, m, null);
            }
        }

        // ---- Invoke ------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat, frame = Time.frameCount });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.at > Time.time || i.frame == Time.frameCount) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m != null) Invoke(i.owner, m, null);
            }
        }

        // ---- coroutines --------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && match(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    errors.Add(e);
                    Console.Error.WriteLine(e);
                    c.done = true;
                    break;
                }
                if (c.done) break;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.frame == Time.frameCount) return false;
            if (y is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
            if (y is YieldInstruction yi) return !yi.KeepWaiting;
            return true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.live) { c.done = true; coroutines.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }
    }
}
