// Part of the Unity engine stand-in: builds a prefab from its layout file (<path>.layout under
// Resources), the plain text form in which the project holds the prefabs its code walks.
//
// One line an object, in child order: its path under the prefab's root ("." is the root itself),
// then its components by type name, each followed by the inspector fields that are set on it:
//
//     main/title/disc   UILabel text="Daily tasks"
//     main/go           BoxCollider MyButton target=@main onClickName=GoTo
//     main/tip          active=false
//
// A field before any component is the object's own (active, tag, layer) or its transform's
// (localPosition=0,1,2). Values: numbers, true/false, enum names, "quoted text", x,y,z vectors
// (colours r,g,b,a; a panel's clip region x,y,width,height; rotations as Euler angles), @path for an object of the same prefab (the object,
// its transform or its component of the field's type; @ alone is the root), $path for another
// resource; arrays and lists are comma lists, or ";" lists of vectors; a Mesh is its vertices
// (a ";" list of vectors), "|", then its triangles (a comma list of indices).
// "#" starts a comment line. A missing parent on a path is made as it is met.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    static class Layout
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Build(string name, string file)
        {
            GameObject root = new GameObject(name, true, null, true);
            List<KeyValuePair<object, string>> fields = new List<KeyValuePair<object, string>>();
            foreach (string raw in File.ReadAllLines(file))
            {
                List<string> tokens = Split(raw);
                if (tokens.Count == 0 || tokens[0].StartsWith("#")) continue;
                object target = Node(root, tokens[0]);
                for (int i = 1; i < tokens.Count; i++)
                {
                    if (tokens[i].IndexOf('=') > 0) { fields.Add(new KeyValuePair<object, string>(target, tokens[i])); continue; }
                    GameObject go = target as GameObject ?? ((Component)target).gameObject;
                    Type type = FindType(tokens[i]) ?? throw new UnityException(file + ": no component " + tokens[i]);
                    target = go.GetComponent(type) is Component c && c.GetType() == type ? c : go.AddComponent(type);
                }
            }
            foreach (KeyValuePair<object, string> f in fields) Set(root, f.Key, f.Value);
            return root;
        }

        static GameObject Node(GameObject root, string path)
        {
            Transform t = root.transform;
            if (path == ".") return root;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) next = c;
                t = next ?? new GameObject(part, true, t, true).transform;
            }
            return t.gameObject;
        }

        // Whitespace separates tokens; double quotes keep spaces in a value.
        static List<string> Split(string line)
        {
            List<string> tokens = new List<string>();
            System.Text.StringBuilder s = null;
            bool quoted = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; s = s ?? new System.Text.StringBuilder(); s.Append(ch); }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (s != null) tokens.Add(s.ToString()); s = null; }
                else (s = s ?? new System.Text.StringBuilder()).Append(ch);
            }
            if (s != null) tokens.Add(s.ToString());
            return tokens;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == name && (t.Namespace == null || t.Namespace == "UnityEngine") && typeof(Component).IsAssignableFrom(t))
                        return types[name] = t;
            // A plug-in's assembly is loaded only once code that uses it has run; load the ones referenced and look again.
            int loaded = AppDomain.CurrentDomain.GetAssemblies().Length;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    try { Assembly.Load(r); } catch (Exception) { }
            return AppDomain.CurrentDomain.GetAssemblies().Length > loaded ? FindType(name) : null;
        }

        static void Set(GameObject root, object target, string assignment)
        {
            int eq = assignment.IndexOf('=');
            string name = assignment.Substring(0, eq), value = assignment.Substring(eq + 1);
            if (target is GameObject go && name == "active") { go.SetActive(bool.Parse(value)); return; }
            if (target is GameObject g && typeof(GameObject).GetField(name) == null) target = g.transform;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Value(root, f.FieldType, value)); return; }
                PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Value(root, p.PropertyType, value)); return; }
            }
            throw new UnityException(target.GetType().Name + " has no field " + name);
        }

        static object Value(GameObject root, Type type, string value)
        {
            if (value.StartsWith("\"")) return value.Trim('"').Replace("\\n", "\n");
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] parts = value.Length == 0 ? new string[0] : value.Split(Vector(element) ? ';' : ',');
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, parts.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < parts.Length; i++)
                    if (type.IsArray) list[i] = Value(root, element, parts[i]); else list.Add(Value(root, element, parts[i]));
                return list;
            }
            if (value.StartsWith("@"))
            {
                GameObject go = value.Length == 1 ? root : Node(root, value.Substring(1));
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                return go.GetComponent(type) ?? throw new UnityException(value + " has no " + type.Name);
            }
            if (value.StartsWith("$")) return Resources.Load(value.Substring(1), type);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Mesh))
            {
                string[] parts = value.Split('|');
                return new Mesh { vertices = (Vector3[])Value(root, typeof(Vector3[]), parts[0]), triangles = (int[])Value(root, typeof(int[]), parts[1]) };
            }
            if (!Vector(type)) return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            float[] n = Array.ConvertAll(value.Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            return Quaternion.Euler(n[0], n[1], n[2]);
        }

        static bool Vector(Type t) { return t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Quaternion); }
    }
}
