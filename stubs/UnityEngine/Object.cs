// Stand-in for UnityEngine: Object (base of every engine object), HideFlags, UnityException.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only HideAndDontSave is declared in this stub; Unity's HideFlags also has None,
    /// HideInHierarchy, DontSave and other members, and gives this combined flag the same value,
    /// 61.
    /// </summary>
    [Flags]
    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private static int s_nextId;

        internal int m_instanceId = ++s_nextId;
        internal string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null ? c.gameObject.m_name : m_name;
            }
            set
            {
                Component c = this as Component;
                if (c != null) c.gameObject.m_name = value;
                else m_name = value;
            }
        }

        public HideFlags hideFlags { get; set; }

        /// <summary>A copy of an asset (Sprite, TextAsset...) for Instantiate.</summary>
        internal Object CloneAsset()
        {
            // MemberwiseClone makes a shallow copy, so any reference field of the asset is shared
            // between the original and the copy; Unity's Instantiate of an asset duplicates its
            // data.
            Object o = (Object)MemberwiseClone();
            o.m_instanceId = ++s_nextId;
            return o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        // ---- Destroy ----

        /// <summary>
        /// Removes the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            UnityPlayer.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in UnityPlayer.Roots)
            {
                Component c = root.FindInChildren(type, false);
                if (c != null) return c;
            }
            return null;
        }
    }
}
