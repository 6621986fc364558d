// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects, components, hierarchy, activation, Instantiate and Destroy, SendMessage (with
// SendMessageOptions), coroutines and Invoke; Coroutine and the yield instructions (YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame); the script attributes (DisallowMultipleComponent, ExecuteInEditMode,
// Header, HideInInspector, Range, SerializeField, Space). Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        static bool IsNull(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Only the name is returned, while Unity also appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject go) return (T)(Object)EngineHost.Clone(go, parent);
            if (original is Component c)
            {
                GameObject clone = EngineHost.Clone(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return (T)(Object)clone.components[index];
            }
            // Anything else throws here, while Unity can also instantiate other kinds of object.
            throw new ArgumentException("Instantiate: only GameObjects and components can be cloned");
        }

        public static void Destroy(Object obj) { if (obj) EngineHost.QueueDestroy(obj); }

        /// <summary>
        /// allowDestroyingAssets is ignored here, while Unity refuses to destroy assets unless it
        /// is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (obj) EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            // A component target is ignored here, while Unity uses the component's GameObject. A
            // child object moves its whole root here, while Unity only accepts root objects.
            if (go) go.transform.root.gameObject.sceneName = EngineHost.DontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so T = GameObject yields nothing here. Unity returns
            // the active GameObjects in that case.
            return GameObject.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public enum SendMessageOptions { DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal string sceneName;
        private bool m_active = true;
        private Transform m_transform;

        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            EngineHost.Register(this);
            bool rect = components.Any(t => t == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(t));
            m_transform = rect ? new RectTransform() : new Transform();
            Attach(m_transform);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal bool live { get { return !isAsset && !destroyed && activeInHierarchy; } }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            components.Add(c);
        }

        private void UseRectTransform()
        {
            if (m_transform is RectTransform) return;
            var rt = new RectTransform();
            rt.CopyFrom(m_transform);
            components[components.IndexOf(m_transform)] = rt;
            rt.m_gameObject = this;
            m_transform = rt;
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (isAsset || EngineHost.building) return;
            if (!was && activeInHierarchy) EngineHost.Activate(this);
            else if (was && !activeInHierarchy) EngineHost.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            if (typeof(UI.Graphic).IsAssignableFrom(type) || type == typeof(RectTransform)) UseRectTransform();
            if (type == typeof(RectTransform)) return m_transform;
            // DisallowMultipleComponent is not checked, so a second copy gets added where Unity
            // refuses it.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (live && !EngineHost.building) EngineHost.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return transform.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// The options argument is ignored in both overloads. Unity logs an error for a missing
        /// receiver unless DontRequireReceiver is given.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.Send(this, methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { EngineHost.Send(this, methodName, null); }

        internal static IEnumerable<GameObject> Active() { return EngineHost.SceneObjects().Where(g => g.activeInHierarchy); }

        /// <summary>By name; a leading "/" looks only at root objects (the scripts use no deeper paths).</summary>
        public static GameObject Find(string name)
        {
            if (name.StartsWith("/")) return Active().FirstOrDefault(g => g.transform.parent == null && g.name == name.Substring(1));
            return Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public override string name { get { return m_gameObject ? m_gameObject.name : base.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>()
        {
            foreach (Component c in m_gameObject.components) if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components) if (c is T found) return found;
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { EngineHost.Send(m_gameObject, methodName, null); }

        internal bool awoken;
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (awoken && m_gameObject.live) EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 0);
            if (m == null) throw new MissingMethodException(GetType().Name, methodName);
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The header text is dropped here, while Unity keeps it in a public header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// min and max are dropped here, while Unity keeps them in public fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// Only the parameterless form exists here, while Unity's SpaceAttribute also takes a height.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { }
}
