// Stand-in for Unity's Transform and RectTransform: a 2D hierarchy where scale and z rotation compose.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Builds a 2D transform hierarchy: world position, rotation and scale come from walking up
    /// m_parent, with scales multiplied and Euler angles added. SetParent re-expresses the old
    /// world values under the new parent and calls EngineHost.Activate or Deactivate when
    /// activeInHierarchy changes.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_localPosition;
        private Vector3 m_localEuler;
        private Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localEuler; } set { m_localEuler = value; } }
        public Transform parent { get { return m_parent; } }
        public int childCount { get { return children.Count; } }
        internal Transform root { get { return m_parent == null ? this : m_parent.root; } }

        internal Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed without wrapping, so values can leave 0..360, unlike Unity, which
            // normalises eulerAngles.
            get { return m_parent == null ? m_localEuler : m_parent.eulerAngles + m_localEuler; }
            set { m_localEuler = m_parent == null ? value : value - m_parent.eulerAngles; }
        }

        public Quaternion rotation
        {
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Only the z angle rotates points here, while Unity's TransformPoint applies the full 3D
        /// rotation.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 local)
        {
            Vector3 s = Vector3.Scale(lossyScale, local);
            return position + RotateZ(s, eulerAngles.z);
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 d = RotateZ(world - position, -eulerAngles.z);
            Vector3 s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        static Vector3 RotateZ(Vector3 v, float degrees)
        {
            if (degrees == 0) return v;
            float r = degrees * ((float)System.Math.PI / 180f), c = (float)System.Math.Cos(r), s = (float)System.Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
            bool was = gameObject.activeInHierarchy;
            string scene = root.gameObject.sceneName;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = parent;
            if (parent != null) parent.children.Add(this);
            gameObject.sceneName = scene;
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (gameObject.isAsset || EngineHost.building) return;
            bool now = gameObject.activeInHierarchy;
            if (!was && now) EngineHost.Activate(gameObject);
            else if (was && !now) EngineHost.Deactivate(gameObject);
        }

        public Transform GetChild(int index) { return children[index]; }

        [System.Obsolete("use childCount")]
        public int GetChildCount() { return children.Count; }

        /// <summary>
        /// Matches only a direct child's exact name, while Unity's Find also accepts
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }

        public void SetAsFirstSibling()
        {
            if (m_parent == null) return;
            m_parent.children.Remove(this);
            m_parent.children.Insert(0, this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { m_localEuler += new Vector3(xAngle, yAngle, zAngle); }

        internal virtual void CopyFrom(Transform t)
        {
            m_localPosition = t.m_localPosition;
            m_localEuler = t.m_localEuler;
            m_localScale = t.m_localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>Centred on the pivot, which is always the middle here.</summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
