// Stand-in for Unity's message dispatch: calls a MonoBehaviour method by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            if (cache.TryGetValue(key, out MethodInfo[] ms)) return ms;
            List<MethodInfo> found = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !found.Exists(f => f.GetBaseDefinition() == m.GetBaseDefinition()))
                        found.Add(m);
            return cache[key] = found.ToArray();
        }

        public static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name).Length > 0; }

        // Calls the method (the one-parameter form gets value); an IEnumerator result runs as a coroutine.
        public static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo[] ms = Find(mb.GetType(), name);
            if (ms.Length == 0) return false;
            object r = Invoke(mb, name, value, value != null);
            if (r is IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            return true;
        }

        // Invokes the method and returns its result; an exception is logged and the caller goes on.
        public static object Invoke(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo[] ms = Find(mb.GetType(), name);
            if (ms.Length == 0) return null;
            MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? ms[0];
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                if (ps.Length == 0) return m.Invoke(mb, null);
                Type pt = ps[0].ParameterType;
                if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
                return m.Invoke(mb, new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": " + e.Message);
            }
            return null;
        }

        // Sends to every MonoBehaviour of an active object (disabled ones too); true if one had the method.
        public static bool SendTo(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool got = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) got |= Call(mb, name, value);
            return got;
        }
    }
}
