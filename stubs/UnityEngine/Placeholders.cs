// Stand-in for UnityEngine: the placeholder rules 1 and 2 (scene and prefab content that is not written) and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private const int MaxDepth = 10;

        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Classes of UnityEngine and UnityEngine.UI (their fields are their own business).</summary>
        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "UnityEngine.UI";
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
        }

        private static bool IsObjectType(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        /// <summary>Serialized as Unity would: public or [SerializeField], not readonly, not [NonSerialized].</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            // The field's type is not checked in this stub, so a public Dictionary or interface
            // field counts as serialized and is copied by Cloner; Unity skips fields whose types
            // it cannot serialize.
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        /// <summary>
        /// Rule 1: each null GameObject/Transform/Component field of a component on a placeholder gets a child
        /// named after the field; arrays and lists of them get the length registered with UnityPlayer.Length
        /// (else empty); other serialized arrays and lists that are null become empty, as Unity deserializes them.
        /// </summary>
        internal static void Fill(Component c)
        {
            GameObject go = c.m_gameObject;
            if (go.Depth >= MaxDepth) return;
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    bool inactive = UnityPlayer.IsInactive(f);
                    if (IsObjectType(ft))
                    {
                        if ((Object)f.GetValue(c) != null) continue;
                        Object v = Make(go.transform, ft, f.Name, inactive);
                        if (v != null) f.SetValue(c, v);
                    }
                    else if (ft.IsArray && IsObjectType(ft.GetElementType()))
                    {
                        Array current = (Array)f.GetValue(c);
                        if (current != null && current.Length > 0) continue;
                        int n = UnityPlayer.LengthOf(f);
                        Array array = Array.CreateInstance(ft.GetElementType(), n);
                        for (int i = 0; i < n; i++) array.SetValue(Make(go.transform, ft.GetElementType(), f.Name + i, inactive), i);
                        f.SetValue(c, array);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsObjectType(ft.GetGenericArguments()[0]))
                    {
                        IList list = (IList)f.GetValue(c);
                        if (list != null && list.Count > 0) continue;
                        if (list == null) list = (IList)Activator.CreateInstance(ft);
                        int n = UnityPlayer.LengthOf(f);
                        for (int i = 0; i < n; i++) list.Add(Make(go.transform, ft.GetGenericArguments()[0], f.Name + i, inactive));
                        f.SetValue(c, list);
                    }
                    else if (f.GetValue(c) == null && (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))))
                    {
                        // a serialized array or list is never null in a scene, only empty
                        f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
                    }
                }
            }
        }

        private static Object Make(Transform parent, Type type, string name, bool inactive)
        {
            bool plain = type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type);
            if (!plain)
            {
                if (!CanAdd(type)) return null;
                // a project component already among the ancestors is the one the scene wires in (and
                // making another would repeat itself endlessly)
                if (!IsEngineType(type))
                {
                    for (Transform t = parent; t != null; t = t.m_parent)
                    {
                        foreach (Component other in t.m_gameObject.m_components)
                        {
                            if (other.GetType() == type) return other;
                        }
                    }
                }
            }
            GameObject child = new GameObject(name, false, true, parent);
            if (inactive) child.m_activeSelf = false;
            if (type == typeof(GameObject)) return child;
            if (plain) return child.transform;
            return child.AddComponent(type);
        }

        /// <summary>Rule 2: the child that Find/GetChild asks for on a placeholder.</summary>
        internal static Transform MakeChild(Transform parent, string name)
        {
            return new GameObject(name, false, true, parent).transform;
        }
    }

    /// <summary>
    /// Instantiate: clones a GameObject tree with its components; serialized fields are copied (engine
    /// components: all their fields) and references into the original tree point to the clones.
    /// </summary>
    internal static class Cloner
    {
        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object x, Object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).m_gameObject;
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(source, parent, map, sources, true);
            foreach (Component c in sources) CopyFields(c, (Component)map[c], map);
            UnityPlayer.RefreshTree(root);
            return original is GameObject ? root : map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources, bool top)
        {
            GameObject dst = new GameObject(top ? src.m_name + "(Clone)" : src.m_name, false, src.m_placeholder, parent);
            dst.m_activeSelf = src.m_activeSelf;
            dst.hideFlags = src.hideFlags;
            RectTransform s = (RectTransform)src.transform, d = (RectTransform)dst.transform;
            d.m_localPosition = s.m_localPosition;
            d.m_localRotation = s.m_localRotation;
            d.m_localScale = s.m_localScale;
            d.m_sizeDelta = s.m_sizeDelta;
            map[src] = dst;
            map[s] = d;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = dst;
                dst.m_components.Add(n);
                if (n is MonoBehaviour) UnityPlayer.Register((MonoBehaviour)n);
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in src.transform.m_children)
            {
                CloneTree(child.m_gameObject, d, map, sources, false);
            }
            return dst;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour b = src as Behaviour;
            if (b != null) ((Behaviour)dst).m_enabled = b.m_enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = Placeholders.IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // runtime listeners of UnityEvents are not copied, as in Unity
                    if (IsUnityEvent(f.FieldType)) continue;
                    if (!engine && !Placeholders.IsSerialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        private static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.Events") return true;
            }
            return false;
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = v as Array;
            if (array != null)
            {
                // Array.Clone is shallow, so elements of a serializable class type are shared by
                // the original and the clone in this stub; Unity gives the clone its own copies of
                // them.
                Array copy = (Array)array.Clone();
                if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map));
                return list;
            }
            // An instance of a serializable class is returned as is, so the original and the clone
            // share it, and any Object references inside it are not redirected to the clones;
            // Unity deserializes a separate copy.
            return v;
        }
    }
}
