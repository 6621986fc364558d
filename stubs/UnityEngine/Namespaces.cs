// Stand-in for the small Unity namespaces the scripts use: SceneManagement (scene switching through
// the engine host), Events (UnityEvent), EventSystems (the pointer and drag handler interfaces; no
// event system is simulated: a test calls the handler a script implements) and Rendering.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_name;
        internal Scene(string name) { m_name = name; }
        public string name { get { return m_name; } }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(EngineHost.activeScene); }

        /// <summary>Destroys the scene's objects but those kept on load, then builds the named scene.</summary>
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in m_calls.ToArray()) call(); }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Rendering
{
    /// <summary>Only here so that `using UnityEngine.Rendering;` (ModifySortingOrder.cs) names a namespace that exists.</summary>
    internal static class NamespaceAnchor { }
}
