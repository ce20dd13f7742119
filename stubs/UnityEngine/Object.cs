// Stand-in for Unity's Object: names, null-on-destroy, Instantiate, Destroy and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = Dead(a), bn = Dead(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !Dead(o); }

        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.Clone(go);
            if (original is Component c)
            {
                GameObject copy = Cloner.Clone(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            // Other objects are copied with MemberwiseClone, a shallow copy, so their arrays,
            // lists and class-typed fields stay shared with the original; Unity gives the copy its
            // own serialized data.
            Object o = original is Material m ? new Material(m) : (Object)original.MemberwiseClone();
            o.name = original.name + "(Clone)";
            return o;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : o is Component c ? c.transform : null;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            if (Dead(obj)) return;
            if (obj is GameObject go) go.Kill();
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c) c.Kill();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (Dead(target)) return;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
            else target.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
    }

    // Copies a GameObject hierarchy with its components' fields, remapping references inside it.
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        public static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject root;
            using (Engine.Defer())
            {
                root = Copy(original, null, map, made);
                root.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> kv in map)
                    if (kv.Key is Component src && !(src is Transform)) CopyFields(src, (Component)kv.Value, map);
            }
            return root;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject go = new GameObject(src.name, src.activeSelf, parent);
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[st] = t;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
                map[c] = n;
                go.Attach(n);
            }
            foreach (Transform child in st.children.ToArray()) Copy(child.gameObject, t, map, made);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Unity serializes no dictionaries: a clone keeps the one its own field initializer made.
            foreach (FieldInfo f in Fields(src.GetType()))
                if (!(f.GetValue(src) is IDictionary)) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object m) ? m : v;
            if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // Other values, such as instances of serializable classes, stay shared with the
            // original rather than being copied as Unity copies them.
            return v is Array arr ? arr.Clone() : v;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
            List<FieldInfo> list = new List<FieldInfo>();
            // Every instance field that is neither readonly nor NonSerialized is copied, private
            // ones included; Unity copies only public or SerializeField fields, so a clone here
            // keeps private state that Unity would leave at its initial value.
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }
    }
}
