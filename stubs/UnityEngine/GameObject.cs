// Stand-in for UnityEngine: GameObject (component holder, active state, placeholder rules 1 and 2).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        /// <summary>Made by the scene table, a placeholder prefab, or a placeholder rule (rules 1 and 2 apply).</summary>
        internal bool m_placeholder;
        /// <summary>A prefab asset from Resources.Load: not in any scene.</summary>
        internal bool m_asset;
        internal bool m_dontDestroy;
        internal bool m_destroying;
        private readonly RectTransform m_transform;

        public GameObject(string name) : this(name, false, false) { }

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset, bool placeholder) : this(name, asset, placeholder, null) { }

        /// <summary>Made under parent (without callbacks), else a root of the active scene unless it is an asset.</summary>
        internal GameObject(string name, bool asset, bool placeholder, Transform parent)
        {
            m_name = name;
            m_asset = asset;
            m_placeholder = placeholder;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (parent != null)
            {
                m_transform.m_parent = parent;
                parent.m_children.Add(m_transform);
            }
            else if (!asset)
            {
                UnityPlayer.AddRoot(this);
            }
        }

        public Transform transform { get { return m_transform; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            UnityPlayer.RefreshTree(this);
        }

        /// <summary>Active in the hierarchy, in a scene (not a prefab asset) and not destroyed.</summary>
        internal bool IsLive
        {
            get
            {
                if (m_destroyed || m_destroying) return false;
                Transform t = m_transform;
                while (true)
                {
                    if (!t.m_gameObject.m_activeSelf) return false;
                    if (t.m_parent == null) return !t.m_gameObject.m_asset;
                    t = t.m_parent;
                }
            }
        }

        internal int Depth
        {
            get
            {
                int d = 0;
                for (Transform t = m_transform.m_parent; t != null; t = t.m_parent) d++;
                return d;
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first required type is added; Unity also adds the second and third types a
            // RequireComponent names.
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type req = ((RequireComponent)a).m_Type0;
                if (req != null && FindComponent(req) == null) AddComponent(req);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) UnityPlayer.Register(mb);
            if (m_placeholder) Placeholders.Fill(c);
            if (mb != null) UnityPlayer.RefreshComponent(mb);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // Unity returns null for a missing component. Here a placeholder object adds the
            // component when Placeholders.CanAdd allows it.
            if (c == null && m_placeholder && Placeholders.CanAdd(type)) c = AddComponent(type);
            return c;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)FindInChildren(typeof(T), false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        internal Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = FindComponent(type);
            if (c != null) return c;
            foreach (Transform child in m_transform.m_children)
            {
                c = child.m_gameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed) list.Add((T)(object)c);
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.CollectInChildren(list, includeInactive);
            }
        }

        // ---- find ----

        /// <summary>
        /// Finds an active object by name, or by path ("Canvas/Panel/Item") from an active root.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in UnityPlayer.Roots)
                {
                    if (root.m_name != first || !root.m_activeSelf) continue;
                    if (slash < 0) return root;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in UnityPlayer.Roots)
            {
                GameObject found = FindActiveByName(root, name);
                if (found != null) return found;
            }
            return null;
        }

        private static GameObject FindActiveByName(GameObject go, string name)
        {
            if (!go.m_activeSelf) return null;
            if (go.m_name == name) return go;
            foreach (Transform child in go.m_transform.m_children)
            {
                GameObject found = FindActiveByName(child.m_gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
