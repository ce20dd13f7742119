// Stand-in for Unity's Transform: the parent chain, child order and local/world position, rotation, scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentField;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.SyncTree(this);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        internal void SetParentRaw(Transform p)
        {
            if (parentField != null) parentField.children.Remove(this);
            parentField = p;
            if (p != null) p.children.Add(this);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentField != null) t = t.parentField;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray()) c.SetParent(null);
        }

        // Finds a descendant by name or by path "A/B", inactive ones too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentField == null ? v : parentField.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentField != null) p = parentField.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
    }
}
