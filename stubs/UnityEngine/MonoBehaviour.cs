// Stand-in for UnityEngine: MonoBehaviour (messages, coroutines, Invoke) and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        /// <summary>OnEnable ran and OnDisable has not run since.</summary>
        internal bool m_enabledState;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return UnityPlayer.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            UnityPlayer.AddInvoke(this, methodName, time, 0f);
        }

        public void CancelInvoke(string methodName)
        {
            UnityPlayer.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- messages ----

        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// The parameterless method of that name, any visibility, declared on this type or a base type.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            string key = type.AssemblyQualifiedName + ":" + methodName;
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            s_methods[key] = m;
            return m;
        }

        /// <summary>
        /// Calls a message method if the script has one; an exception is logged, as Unity does.
        /// </summary>
        internal bool SendMessageInternal(string methodName)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null) return false;
            try
            {
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
