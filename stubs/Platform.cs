// Engine stand-in (UnityEngine): input set by the host, Debug to the console, Application,
// PlayerPrefs kept in a file under persistentDataPath, and Resources read from the build's
// Resources folder (text files, plain JSON prefabs, blank placeholders for art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Vector2[] touches = new Vector2[0];
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Every touch reports phase Moved and uses its index as fingerId, whereas Unity reports
		/// each finger's real phase and id.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { fingerId = index, position = touches[index], phase = TouchPhase.Moved }; }
		// Host side.
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetTouches(params Vector2[] positions) { touches = positions; }
		internal static void Reset() { keys.Clear(); touches = new Vector2[0]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}


	public static class Application
	{
		public static string persistentDataPath = Directory.GetCurrentDirectory();
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get { if (values == null || loadedFrom != FilePath) Reload(); return values; }
		}
		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			loadedFrom = FilePath;
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Ints are stored as text in the same map as strings, so GetString on an int key returns
		/// that text, whereas Unity keeps types apart and returns the default.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int r; return Values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Values) b.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, b.ToString());
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void ClearCache() { cache.Clear(); }
		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + (type == null ? "" : type.Name);
			Object o;
			if (cache.TryGetValue(key, out o)) return o;
			string file = Path.Combine(Root, path);
			// A path with no file still gives a new blank object and never null, whereas Unity's
			// Resources.Load returns null when nothing is found.
			if ((type == null || type == typeof(GameObject)) && File.Exists(file + ".json")) o = Loader.LoadPrefab(file + ".json");
			else if ((type == null || type == typeof(TextAsset)) && File.Exists(file + ".txt")) o = new TextAsset { text = File.ReadAllText(file + ".txt") };
			else
			{
				// Art with no data: a blank placeholder named after the path.
				if (type == null || type == typeof(GameObject) || type == typeof(Object)) o = new GameObject(Path.GetFileName(path), true, false);
				else o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
			}
			cache[key] = o;
			return o;
		}
	}
}
