// Stand-in for Unity's rendering objects: renderers, materials, textures, meshes, cameras and fog, as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            // The given array is kept as it is, so later edits to it change this renderer, unlike
            // Unity, which keeps its own copy.
            set { shared = value; }
        }

        // Reading material or materials gives this renderer its own copies, as in Unity.
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    instanced = true;
                    shared = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m));
                }
                return (Material[])shared.Clone();
            }
            set { shared = value; instanced = true; }
        }

        public Material material
        {
            get
            {
                if (shared.Length == 0) sharedMaterial = new Material(new Shader());
                return materials[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get
            {
                // The shared mesh itself is returned, unlike Unity, whose mesh getter gives this
                // filter its own copy on first use, so edits here reach every user of the shared
                // mesh.
                if (sharedMesh == null) sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
        /// <summary>
        /// Bounds is a plain field that changes only when set, unlike Unity, which recomputes a
        /// mesh's bounds when its triangles are assigned; a MeshCollider reads this value.
        /// </summary>
        public Bounds bounds;

        public int vertexCount { get { return vertices.Length; } }

        // Each vertex normal is the normalized sum of its triangles' area-weighted face normals.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 face = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Shader shader;
        public int renderQueue = 2000;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
            props = new Dictionary<string, object>(source.props);
            name = source.name;
        }

        T Get<T>(string key) { return props.TryGetValue(key, out object v) && v is T t ? t : default(T); }

        public float GetFloat(string key) { return Get<float>(key); }

        public Vector4 GetVector(string key) { return Get<Vector4>(key); }

        public void SetFloat(string key, float value) { props[key] = value; }

        public void SetMatrix(string key, Matrix4x4 value) { props[key] = value; }

        public void SetVector(string key, Vector4 value) { props[key] = value; }

        public Vector2 GetTextureScale(string key) { return props.TryGetValue(key + "_ST", out object v) ? (Vector2)v : new Vector2(1f, 1f); }

        public void SetTextureScale(string key, Vector2 value) { props[key + "_ST"] = value; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            format = TextureFormat.RGBA32;
        }

        Texture2D() : this(2, 2) { }

        // Takes the size of a PNG (IHDR width and height, big-endian at bytes 16 and 20); false for other data.
        public bool LoadImage(byte[] data)
        {
            // Only the size is read and no pixels are kept, and JPG data, which Unity also
            // decodes, gives false here.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;

        // The enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        // A screen point (pixels, z = distance in front of the camera) to world space.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfH = orthographic ? orthographicSize : p.z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * Screen.width / Screen.height;
            Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * halfW, (p.y / Screen.height * 2f - 1f) * halfH, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
    }
}
