// Stand-in for Unity's UI (UnityEngine.UI): graphics with colour, raycast target and a quad mesh
// built from their rect, Image, Text, RawImage, Button, Toggle, AspectRatioFitter, VertexHelper.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Graphic builds a four-corner quad from its RectTransform's rect into a VertexHelper, which
    /// keeps only vertex positions. Toggle sends onValueChanged only when the value really changes.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        /// <summary>Builds the quad of the graphic's rect, corners counter-clockwise from bottom-left.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            vh.Clear();
            // Only four positions are added here, with no colour, uv or triangles, unlike Unity's
            // default mesh.
            vh.AddVert(new Vector3(r.xMin, r.yMin));
            vh.AddVert(new Vector3(r.xMin, r.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMin));
        }

        internal void PopulateMesh(VertexHelper vh) { OnPopulateMesh(vh); }
    }

    public class Image : Graphic
    {
        public enum Type { Filled = 3 }

        public Sprite sprite { get; set; }
        float m_fillAmount = 1f;
        /// <summary>Clamped to 0..1, as Unity's Image does.</summary>
        public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
        public Type type { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_isOn = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a new value sends onValueChanged, as Unity's toggle does.</summary>
        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value) return;
                m_isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio { get; set; } = 1f;
    }

    public struct UIVertex
    {
        public Vector3 position;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();

        public int currentVertCount { get { return m_verts.Count; } }

        internal void Clear() { m_verts.Clear(); }
        internal void AddVert(Vector3 position) { m_verts.Add(new UIVertex { position = position }); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { m_verts[i] = vertex; }
    }
}
