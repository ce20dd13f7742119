// Stand-in for Unity's Resources: text assets from the Resources folder, blank placeholders for the rest.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // A layout file <path>.layout gives the prefab it describes (see Layout), kept out of the scene;
        // another file <path>.<any extension> gives a TextAsset; otherwise a placeholder of the asked
        // type (a prefab, kept out of the scene, when any object will do).
        public static Object Load(string path, Type type)
        {
            // Unity's Load gives null when no asset exists at the path, while here only a request
            // for a TextAsset with no file does; other types get a placeholder.
            string key = type.FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object o)) return o;
            string shortName = path.Substring(path.LastIndexOf('/') + 1);
            string file = Find(path);
            if (file != null && file.EndsWith(".layout"))
            {
                if (!loaded.TryGetValue("layout:" + path, out Object prefab)) loaded["layout:" + path] = prefab = Layout.Build(shortName, file);
                GameObject go = (GameObject)prefab;
                o = type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type) ?? (typeof(Component).IsAssignableFrom(type) ? go.AddComponent(type) : null);
            }
            else if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                o = new TextAsset(File.ReadAllBytes(file)) { name = shortName };
            else if (type == typeof(Object) || type == typeof(GameObject))
                o = new GameObject(shortName, true, null, true);
            else if (typeof(Component).IsAssignableFrom(type))
                o = new GameObject(shortName, true, null, true).AddComponent(type);
            else if (type == typeof(TextAsset))
                return null;
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = shortName;
            }
            return loaded[key] = o;
        }

        static string Find(string path)
        {
            string full = Path.Combine(Engine.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        /// <summary>
        /// Nothing is freed here, unlike Unity, which unloads unused assets in the background
        /// before the operation is done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        internal static void Reset() { loaded.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes { get { return (byte[])data.Clone(); } }

        public string text { get { return new StreamReader(new MemoryStream(data), true).ReadToEnd(); } }

        public override string ToString() { return text; }
    }
}
