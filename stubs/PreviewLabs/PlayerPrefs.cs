// Stand-in for the PreviewLabs PlayerPrefs plug-in: typed prefs kept in memory, saved to one text file in the save folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "previewlabs_playerprefs.txt";

		static Dictionary<string, object> prefs;
		static string loadedPath;
		static bool changed;

		// The store of the current save folder; reloaded when Application.persistentDataPath points elsewhere.
		static Dictionary<string, object> Prefs
		{
			get
			{
				string path = Path.Combine(UnityEngine.Application.persistentDataPath, FileName);
				if (prefs == null || path != loadedPath)
				{
					prefs = Load(path);
					loadedPath = path;
					changed = false;
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) ? (int)v : 0; }
		public static bool GetBool(string key) { object v; return Prefs.TryGetValue(key, out v) && (bool)v; }
		// A missing string is null: TaskService reads a missing daily-task date as DateTime.MinValue.
		public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) ? (string)v : null; }

		// The last argument writes the file at once; false leaves it to the next Flush.
		public static void SetInt(string key, int value, bool saveNow) { Set(key, value, saveNow); }
		public static void SetBool(string key, bool value, bool saveNow) { Set(key, value, saveNow); }
		public static void SetString(string key, string value, bool saveNow) { Set(key, value ?? "", saveNow); }

		static void Set(string key, object value, bool saveNow)
		{
			Prefs[key] = value;
			changed = true;
			if (saveNow)
				Flush();
		}

		public static void DeleteKey(string key) { if (Prefs.Remove(key)) changed = true; }

		public static void DeleteAll()
		{
			Prefs.Clear();
			changed = true;
		}

		public static void Flush()
		{
			var p = Prefs;
			if (!changed)
				return;
			var sb = new StringBuilder();
			foreach (var kv in p)
			{
				object v = kv.Value;
				string type = v is int ? "i" : v is bool ? "b" : "s";
				string text = v is int ? ((int)v).ToString(CultureInfo.InvariantCulture) : v is bool ? ((bool)v ? "1" : "0") : (string)v;
				sb.Append(type).Append(':').Append(Escape(kv.Key)).Append(':').Append(Escape(text)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
			File.WriteAllText(loadedPath, sb.ToString(), Encoding.UTF8);
			changed = false;
		}

		// One entry a line: type:key:value, with '\', ':', CR and LF escaped in key and value.
		static Dictionary<string, object> Load(string path)
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(path))
				return d;
			foreach (string line in File.ReadAllText(path, Encoding.UTF8).Split('\n'))
			{
				string[] f = line.Split(':');
				if (f.Length != 3)
					continue;
				string key = Unescape(f[1]), text = Unescape(f[2]);
				if (f[0] == "i")
					d[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (f[0] == "b")
					d[key] = text == "1";
				else
					d[key] = text;
			}
			return d;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace(":", "\\c").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 'c' ? ':' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
