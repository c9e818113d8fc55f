// Stand-in for Unity's runtime services: Time, Input, Screen, Debug, Application, PlayerPrefs
// (kept in a file) and SceneManager (through the engine's registered scene builders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		/// <summary>
		/// Only button 0 is ever reported; Unity also reports the right (1) and middle (2) buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values: the screen is always 1080 by 1920 here, while Unity reports the real
		/// screen or window size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }

		static void Write(string line)
		{
			lock (Engine.Log) {
				Engine.Log.Add(line);
			}
			Console.Error.WriteLine(line);
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static string loadedLevelName { get { return Engine.activeScene; } }
	}

	/// <summary>Kept in the file named by the environment variable PLAYERPREFS_PATH (default: playerprefs.txt), one "kind key value" a line.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;

		public static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; } }

		internal static void Load()
		{
			lock (values) {
				values.Clear();
				loaded = true;
				if (!File.Exists(Path)) {
					return;
				}
				foreach (string line in File.ReadAllLines(Path)) {
					string[] parts = line.Split('\t');
					if (parts.Length != 3) {
						continue;
					}
					string key = Unescape(parts[1]);
					string value = Unescape(parts[2]);
					values[key] = parts[0] == "int" ? int.Parse(value) : parts[0] == "float" ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : (object)value;
				}
			}
		}

		public static void Save()
		{
			lock (values) {
				StringBuilder text = new StringBuilder();
				foreach (KeyValuePair<string, object> pair in values) {
					string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
					string value = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
					text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
				}
				File.WriteAllText(Path, text.ToString());
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else {
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		static void Set(string key, object value)
		{
			lock (values) {
				if (!loaded) Load();
				values[key] = value;
				// Each change rewrites the whole file at once; Unity keeps changes in memory until
				// Save is called or the app quits.
				Save();
			}
		}

		static object Get(string key)
		{
			lock (values) {
				if (!loaded) Load();
				object v;
				return values.TryGetValue(key, out v) ? v : null;
			}
		}

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) as string ?? defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is float ? (float)v : defaultValue; }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key)
		{
			lock (values) {
				if (!loaded) Load();
				if (values.Remove(key)) Save();
			}
		}

		/// <summary>Every key and value, sorted by key (the player's "prefs").</summary>
		public static List<KeyValuePair<string, string>> All()
		{
			lock (values) {
				if (!loaded) Load();
				return values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => new KeyValuePair<string, string>(p.Key, Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))).ToList();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.RequestScene(name); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
