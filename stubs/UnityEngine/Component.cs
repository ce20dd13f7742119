// Stand-in for Unity's Component and Behaviour: the parts of a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Renderer renderer { get { return go.renderer; } }

        public Collider collider { get { return go.collider; } }

        public Animation animation { get { return go.GetComponent<Animation>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public T[] GetComponents<T>() { return go.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }

        // Removes this component now (OnDisable, OnDestroy).
        internal void Kill()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb)
            {
                bool was = mb.enabledField;
                mb.enabledField = false;
                Engine.Sync(this);
                mb.enabledField = was;
                if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
                Engine.behaviours.Remove(mb);
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                // Sync acts only on MonoBehaviours, so for any other Behaviour this just flips the
                // flag, whereas Unity's built-in behaviours react to being enabled or disabled.
                Engine.Sync(this);
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
