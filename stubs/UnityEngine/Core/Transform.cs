// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform (Unity engine): position,
// rotation and scale in a parent/child hierarchy. UI rectangles hold state only (no layout).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
        [NonSerialized] private Vector3 m_localPosition = Vector3.zero;
        [NonSerialized] private Quaternion m_localRotation = Quaternion.identity;
        [NonSerialized] private Vector3 m_localScale = Vector3.one;
        [NonSerialized] private Vector3 m_eulerHint;
        [NonSerialized] private bool m_hintValid;

        internal void CopyRaw(Transform other)
        {
            m_localPosition = other.m_localPosition;
            m_localRotation = other.m_localRotation;
            m_localScale = other.m_localScale;
            m_eulerHint = other.m_eulerHint;
            m_hintValid = other.m_hintValid;
            RectTransform a = this as RectTransform;
            RectTransform b = other as RectTransform;
            if (a != null && b != null)
            {
                a.CopyRect(b);
            }
        }

        internal void SetLocalRaw(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            m_localPosition = position;
            m_localRotation = rotation;
            m_localScale = scale;
            m_hintValid = false;
        }

        internal void AttachRaw(Transform parent)
        {
            m_parent = parent;
            parent.m_children.Add(this);
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_children).GetEnumerator();
        }

        public Transform Find(string n)
        {
            string[] parts = n.Split(new[] { '/' }, 2);
            foreach (Transform child in m_children)
            {
                if (child.name == parts[0])
                {
                    if (parts.Length == 1)
                    {
                        return child;
                    }
                    Transform found = child.Find(parts[1]);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.m_destroyed)
            {
                p = null;
            }
            if (p == m_parent)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.m_parent)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                rotation = rot;
                position = pos;
            }
            Host.Reparented(gameObject, wasActive);
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public int GetSiblingIndex()
        {
            // A root transform always reports 0 here; Unity returns its index among the root
            // objects of its scene.
            return m_parent != null ? m_parent.m_children.IndexOf(this) : 0;
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set
            {
                m_localRotation = value;
                m_hintValid = false;
            }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get
            {
                if (m_hintValid)
                {
                    return m_eulerHint;
                }
                return m_localRotation.eulerAngles;
            }
            set
            {
                m_localRotation = Quaternion.Euler(value);
                m_eulerHint = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
                m_hintValid = true;
            }
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle < 0f)
            {
                angle += 360f;
            }
            return angle;
        }

        public Vector3 position
        {
            get { return m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition; }
            set { m_localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation; }
            set
            {
                m_localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value;
                m_hintValid = false;
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                if (m_hintValid && (m_parent == null || m_parent.IsIdentityChain()))
                {
                    return m_eulerHint;
                }
                return rotation.eulerAngles;
            }
            set
            {
                if (m_parent == null || m_parent.IsIdentityChain())
                {
                    localEulerAngles = value;
                }
                else
                {
                    rotation = Quaternion.Euler(value);
                }
            }
        }

        private bool IsIdentityChain()
        {
            for (Transform t = this; t != null; t = t.m_parent)
            {
                Quaternion q = t.m_localRotation;
                if (q.x != 0f || q.y != 0f || q.z != 0f)
                {
                    return false;
                }
            }
            return true;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_localScale;
                // Scales are multiplied axis by axis and rotation is ignored; Unity derives
                // lossyScale from the world matrix, so under a rotated parent with non-uniform
                // scale the two give different axes.
                for (Transform t = m_parent; t != null; t = t.m_parent)
                {
                    s = Vector3.Scale(s, t.m_localScale);
                }
                return s;
            }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent != null ? m_parent.TransformPoint(local) : local;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = m_parent != null ? m_parent.InverseTransformPoint(p) : p;
            Vector3 v = Quaternion.Inverse(m_localRotation) * (inParent - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        public void Translate(Vector3 translation)
        {
            // The step is added to the local position, so a parent's scale stretches it; Unity's
            // Translate adds the rotated vector to the world position, so parent scale does not
            // change the distance moved.
            localPosition = m_localPosition + m_localRotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(Vector3 eulers)
        {
            Quaternion q = Quaternion.Euler(eulers);
            bool zOnly = eulers.x == 0f && eulers.y == 0f && m_hintValid && m_eulerHint.x == 0f && m_eulerHint.y == 0f;
            Vector3 hint = m_eulerHint;
            localRotation = m_localRotation * q;
            if (zOnly)
            {
                m_eulerHint = new Vector3(0f, 0f, Wrap(hint.z + eulers.z));
                m_hintValid = true;
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0
        }

        [NonSerialized] private Vector2 m_sizeDelta = new Vector2(100f, 100f);
        [NonSerialized] private Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        [NonSerialized] private Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        [NonSerialized] private Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        [NonSerialized] private Vector2 m_offsetMin;
        [NonSerialized] private Vector2 m_offsetMax;

        internal void CopyRect(RectTransform other)
        {
            m_sizeDelta = other.m_sizeDelta;
            m_anchorMin = other.m_anchorMin;
            m_anchorMax = other.m_anchorMax;
            m_pivot = other.m_pivot;
            m_offsetMin = other.m_offsetMin;
            m_offsetMax = other.m_offsetMax;
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            // Anchored position is plain local x and y here, and offsetMin and offsetMax are
            // independent stored values; in Unity these are derived from one another using the
            // anchors, pivot and size.
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 anchorMin
        {
            get { return m_anchorMin; }
            set { m_anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_anchorMax; }
            set { m_anchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
            set { m_pivot = value; }
        }

        public Vector2 offsetMin
        {
            get { return m_offsetMin; }
            set { m_offsetMin = value; }
        }

        public Vector2 offsetMax
        {
            get { return m_offsetMax; }
            set { m_offsetMax = value; }
        }

        public Rect rect
        {
            // The rectangle comes from sizeDelta and pivot alone; Unity adds the parent's size
            // times the anchor spread, so it differs whenever anchorMin and anchorMax are apart.
            get { return new Rect(-m_sizeDelta.x * m_pivot.x, -m_sizeDelta.y * m_pivot.y, m_sizeDelta.x, m_sizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // The axis and the anchors are ignored and only the width is stored; Unity sets the
            // axis that is passed and subtracts the stretched anchor span when it works out
            // sizeDelta.
            m_sizeDelta = new Vector2(size, m_sizeDelta.y);
        }
    }
}
