// Stand-in for UnityEngine: Transform and RectTransform (the object tree; positions are local, nothing is drawn).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public void Rotate(Vector3 eulers)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(eulers);
        }

        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays is ignored here: local position, rotation and scale are kept as they
        /// are, so the world pose follows the new parent, whereas Unity with true rewrites the
        /// local values to keep the world pose.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (Transform t = p; t != null; t = t.m_parent)
            {
                if (t == this) return;
            }
            if (m_parent != null) m_parent.m_children.Remove(this);
            else UnityPlayer.RemoveRoot(m_gameObject);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            else UnityPlayer.AddRoot(m_gameObject);
            UnityPlayer.RefreshTree(m_gameObject);
        }

        /// <summary>
        /// On a placeholder, a missing child is made (rule 2).
        /// </summary>
        public Transform GetChild(int index)
        {
            if (index >= m_children.Count && m_gameObject.m_placeholder)
            {
                while (m_children.Count <= index) Placeholders.MakeChild(this, "Child" + m_children.Count);
            }
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }

        /// <summary>
        /// Finds a child by name or path ("a/b"), inactive ones too. On a placeholder, a missing child is made (rule 2).
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_children)
                {
                    if (c.m_gameObject.m_name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null && t.m_gameObject.m_placeholder) next = Placeholders.MakeChild(t, part);
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// Every GameObject's transform. Anchors are centred (pivot 0.5, 0.5): anchoredPosition is the local x/y.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        private static readonly Vector2 s_pivot = new Vector2(0.5f, 0.5f);

        internal Vector2 m_sizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-m_sizeDelta.x * s_pivot.x, -m_sizeDelta.y * s_pivot.y, m_sizeDelta.x, m_sizeDelta.y); }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - s_pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                m_sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, s_pivot);
            }
        }
    }
}
