// Stand-in for Unity's own PlayerPrefs: int keys kept in unityprefs.txt in the save folder, one key=value a line.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "unityprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string file = FilePath;
                if (loadedFrom == file) return values;
                loadedFrom = file;
                values.Clear();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            // Each SetInt writes the file at once, while Unity keeps changes in memory until Save
            // is called or the application quits.
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values) sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    c = n == 'n' ? '\n' : n == 'r' ? '\r' : n == 'e' ? '=' : n;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        internal static void Reset()
        {
            values.Clear();
            loadedFrom = null;
        }
    }
}
