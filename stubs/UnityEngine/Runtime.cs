// Stand-in for Unity's runtime services: Time, Input, Screen, Application, PlayerPrefs (kept in a
// file under persistentDataPath), Debug, Resources, WWW, AssetBundle and AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// time, unscaledTime and frameCount are internal here, while Unity exposes them publicly.
        /// </summary>
        internal static float time { get; private set; }
        internal static float unscaledTime { get; private set; }
        internal static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }

        internal static void Reset()
        {
            deltaTime = time = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public class Input
    {
        internal static Vector3 m_mousePosition;
        internal static bool m_mouseHeld;
        internal static Touch[] m_touches = new Touch[0];
        internal static readonly HashSet<KeyCode> m_keys = new HashSet<KeyCode>();
        static bool s_held, s_down, s_up;
        static readonly HashSet<KeyCode> s_keysHeld = new HashSet<KeyCode>(), s_keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return m_mousePosition; } }
        public static int touchCount { get { return m_touches.Length; } }
        public static Touch[] touches { get { return m_touches.ToArray(); } }

        /// <summary>
        /// Only button 0 is tracked, so other buttons always read false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }

        internal static void BeginFrame()
        {
            s_down = m_mouseHeld && !s_held;
            s_up = !m_mouseHeld && s_held;
            s_held = m_mouseHeld;
            s_keysDown.Clear();
            foreach (KeyCode k in m_keys) if (!s_keysHeld.Contains(k)) s_keysDown.Add(k);
            s_keysHeld.Clear();
            s_keysHeld.UnionWith(m_keys);
        }

        internal static void Reset()
        {
            m_mousePosition = Vector3.zero;
            m_mouseHeld = s_held = s_down = s_up = false;
            m_touches = new Touch[0];
            m_keys.Clear();
            s_keysHeld.Clear();
            s_keysDown.Clear();
            multiTouchEnabled = true;
        }
    }

    public sealed class Screen
    {
        /// <summary>
        /// The size is fixed at 1024 by 768 unless internal code sets it, and no display is read.
        /// </summary>
        internal static int m_width = 1024, m_height = 768;
        public static int width { get { return m_width; } }
        public static int height { get { return m_height; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public class Application
    {
        internal static RuntimePlatform m_platform = RuntimePlatform.LinuxPlayer;

        public static RuntimePlatform platform { get { return m_platform; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The URL is recorded instead of opened. Quit below only sets a flag rather than ending
        /// the process.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.openedUrls.Add(url); }
        public static void Quit() { EngineHost.quitRequested = true; }
    }

    public class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_values = new Dictionary<string, JsonElement>();

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload(bool keepSaved)
        {
            if (!keepSaved && System.IO.File.Exists(File)) System.IO.File.Delete(File);
            s_values = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            // Every change writes the file at once, while Unity keeps changes until Save or quit.
            s_values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return s_values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return s_values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_values.Remove(key); Save(); }

        public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(s_values)); }
    }

    public class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        /// <summary>A registered prefab for the path, else for art a blank placeholder named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object prefab = EngineHost.Prefab(path);
            if (prefab is T t) return t;
            if (prefab is GameObject go) return go.GetComponent<T>();
            Object art;
            string key = typeof(T).Name + ":" + path;
            if (!placeholders.TryGetValue(key, out art))
            {
                art = Placeholder(typeof(T), path);
                if (art == null) return null;
                placeholders[key] = art;
            }
            return art as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            T one = Load<T>(path);
            // At most one asset comes back, the one Load finds for the path itself. Unity loads
            // every asset in the folder.
            return one == null ? new T[0] : new[] { one };
        }

        static Object Placeholder(Type type, string path)
        {
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            if (type == typeof(Material)) return new Material { name = path };
            if (type == typeof(Texture2D) || type == typeof(Sprite))
            {
                var tex = new Texture2D(1, 1) { name = path };
                if (type == typeof(Texture2D)) return tex;
                Sprite s = Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100f);
                s.name = path;
                return s;
            }
            return null;
        }
    }

    public sealed class AssetBundle : Object { }

    /// <summary>Reads a file under the streaming assets at once; done by the time a coroutine yields it.</summary>
    public class WWW : IDisposable
    {
        readonly byte[] m_bytes;
        readonly string m_url;

        public WWW(string url)
        {
            m_url = url;
            // Only local paths are read. Any other URL, such as http, ends in error instead of a
            // download.
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (System.IO.File.Exists(path)) m_bytes = System.IO.File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        public bool isDone { get { return true; } }
        public string error { get; private set; }
        /// <summary>
        /// This is always null here, while Unity's WWW gives the downloaded bundle.
        /// </summary>
        public AssetBundle assetBundle { get { return null; } }

        public Texture2D texture
        {
            get
            {
                if (m_bytes == null) return null;
                var tex = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(m_url) };
                return tex.LoadImage(m_bytes) ? tex : null;
            }
        }

        public Texture2D textureNonReadable { get { return texture; } }

        public void Dispose() { }
    }

    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        readonly string m_class;

        public AndroidJavaObject(string className) { m_class = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object v;
            // The value is read from the shared dictionary, keyed by class and field name, as set
            // through SetStatic, and not from Java. An unset field gives the default.
            return statics.TryGetValue(m_class + "." + fieldName, out v) ? (FieldType)v : default(FieldType);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val) { statics[m_class + "." + fieldName] = val; }
    }
}
