// Stand-in for Unity's trigger physics: colliders with world bounds, rigidbodies and OnTrigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Sends OnTriggerEnter/Stay/Exit for pairs of enabled colliders on active objects whose world
        // bounds overlap, when one is a trigger and one has a Rigidbody.
        internal static void Simulate()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled && !col.destroyed) all.Add(col);
            Bounds[] box = all.ConvertAll(c => c.bounds).ToArray();
            Rigidbody[] body = all.ConvertAll(c => c.attachedRigidbody).ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    if ((body[i] == null && body[j] == null) || (body[i] != null && body[i] == body[j]) || !(all[i].isTrigger || all[j].isTrigger)) continue;
                    // Overlap is tested on world axis-aligned bounds only, unlike Unity, which
                    // tests the collider shapes themselves, so rotated or mesh colliders touch
                    // sooner here than in Unity.
                    if (box[i].Intersects(box[j])) now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
                }
            HashSet<KeyValuePair<Collider, Collider>> was = touching;
            touching = now;
            foreach (KeyValuePair<Collider, Collider> p in now) Send(p, was.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> p in was)
                if (!now.Contains(p) && p.Key && p.Value && p.Key.gameObject.activeInHierarchy && p.Value.gameObject.activeInHierarchy && p.Key.enabled && p.Value.enabled)
                    Send(p, "OnTriggerExit");
        }

        static void Send(KeyValuePair<Collider, Collider> p, string message)
        {
            SendTo(p.Key, p.Value, message);
            SendTo(p.Value, p.Key, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            if (!self) return;
            Messages.SendTo(self.gameObject, message, other);
            Rigidbody r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) Messages.SendTo(r.gameObject, message, other);
        }

        internal static void Reset() { touching.Clear(); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        public Bounds bounds { get { return WorldBounds(LocalBounds()); } }

        internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

        Bounds WorldBounds(Bounds local)
        {
            Vector3 min = local.min, max = local.max;
            Bounds b = new Bounds(transform.TransformPoint(min), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds LocalBounds() { return new Bounds(center, size); }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override Bounds LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds(); }
    }

    /// <summary>
    /// An empty Rigidbody: it only marks which colliders can raise trigger messages, and nothing
    /// moves or falls under gravity, unlike a Unity Rigidbody.
    /// </summary>
    public class Rigidbody : Component { }
}
