// Stand-in for Unity's GameObject: components, activity, tags, finding and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inWorld;
        bool active = true;

        /// <summary>
        /// Any tag or layer is accepted here; Unity rejects a tag not defined in its tag manager
        /// and a layer outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, null) { }

        // A template object (a loaded prefab) lives outside the scene: no life, not found.
        internal GameObject(string name, bool activeSelf, Transform parent, bool template = false)
        {
            this.name = name;
            active = activeSelf;
            inWorld = !template;
            if (inWorld) Engine.objects.Add(this);
            Transform t = new Transform();
            Attach(t);
            if (parent != null) t.SetParentRaw(parent);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)components[0]; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!inWorld || destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || active == value) return;
            active = value;
            Engine.SyncTree(transform);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && inWorld) Engine.behaviours.Add(mb);
            Engine.Sync(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// On an inactive object in the scene this returns an empty array, because Gather skips it;
        /// Unity's GetComponents returns the components whatever the object's activity.
        /// </summary>
        public T[] GetComponents<T>() { return Collect<T>(false, false, false); }

        public T GetComponentInChildren<T>()
        {
            T[] all = Collect<T>(true, false, false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, false, includeInactive); }

        public T GetComponentInParent<T>()
        {
            T[] all = Collect<T>(false, true, false);
            return all.Length > 0 ? all[0] : default(T);
        }

        internal T[] Collect<T>(bool children, bool parents, bool includeInactive)
        {
            List<T> found = new List<T>();
            Gather(transform, found, children, includeInactive);
            if (parents)
                for (Transform p = transform.parent; p != null; p = p.parent) Gather(p, found, false, includeInactive);
            return found.ToArray();
        }

        static void Gather<T>(Transform t, List<T> found, bool children, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && (children || t.gameObject.inWorld)) return;
            foreach (Component c in t.gameObject.components)
                if (!c.destroyed && c is T tc) found.Add(tc);
            if (children)
                foreach (Transform child in t.children.ToArray()) Gather(child, found, true, includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Messages.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            for (Transform t = transform; t != null; t = t.parent) got |= Messages.SendTo(t.gameObject, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            foreach (Transform t in Engine.Tree(transform)) got |= Messages.SendTo(t.gameObject, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // Finds an active object by name, or by path "A/B" (a leading "/" anchors it at a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        // Destroys this object and its children now: OnDisable and OnDestroy, then null.
        internal void Kill()
        {
            if (destroyed) return;
            List<Transform> tree = Engine.Tree(transform);
            bool wasActive = activeInHierarchy;
            if (wasActive)
            {
                active = false;
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray()) Engine.Sync(c);
                active = true;
            }
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Messages.Call(mb, "OnDestroy", null);
            transform.SetParentRaw(null);
            foreach (Transform t in tree)
            {
                GameObject g = t.gameObject;
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) Engine.behaviours.Remove(mb);
                }
                Engine.objects.Remove(g);
            }
        }
    }
}
