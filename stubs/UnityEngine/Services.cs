// Stand-in for the Unity engine API (UnityEngine): Time, Debug, PlayerPrefs, Resources, Application, Screen, GUI, Input, assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Time moves only with frameCount, 0.02 seconds a frame, so frame 50 reads 1 second; in
		/// Unity time and deltaTime follow the real clock.
		/// </summary>
		public static float time => frameCount * 0.02f;
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Debug
	{
		static string last;
		static int repeats;
		// like the console's Collapse: a message repeated frame after frame is counted, not printed again
		static void Write(string line)
		{
			if (line == last) { repeats++; return; }
			if (repeats > 0) Console.WriteLine("(the message above repeated " + repeats + " more times)");
			last = line;
			repeats = 0;
			Console.WriteLine(line);
		}
		public static void Log(object m) { Write("" + m); }
		public static void LogWarning(object m) { Write("Warning: " + m); }
		public static void LogWarning(object m, Object context) { LogWarning(m); }
		public static void LogError(object m) { Write("Error: " + m); }
		public static void LogError(object m, Object context) { LogError(m); }
		public static void LogErrorFormat(string f, params object[] a) { LogError(string.Format(f, a)); }
		public static void LogException(Exception e) { LogError(e); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string k, T d) => prefs.TryGetValue(k, out object v) && v is T t ? t : d;
		public static int GetInt(string k, int d = 0) => Get(k, d);
		public static float GetFloat(string k, float d = 0f) => Get(k, d);
		public static string GetString(string k, string d = "") => Get(k, d);
		public static void SetInt(string k, int v) { prefs[k] = v; }
		public static void SetFloat(string k, float v) { prefs[k] = v; }
		public static void SetString(string k, string v) { prefs[k] = v; }
		public static void DeleteKey(string k) { prefs.Remove(k); }
		public static void Save() { } // kept in memory: nothing to write
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject g) foreach (Transform t in g.transform.GetComponentsInChildren<Transform>(true)) { t.gameObject.inScene = false; EngineLoop.objects.Remove(t.gameObject); }
			registry[path] = asset;
		}
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			if (registry.TryGetValue(path, out Object o)) return As(o, type);
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in new[] { ".json", ".txt", ".bytes" })
			{
				string file = Path.Combine(Application.dataPath, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = path.TrimEnd('/') + "/";
			return registry.Where(p => path == "" || p.Key == path || p.Key.StartsWith(dir)).Select(p => As(p.Value, type)).Where(o => o != null).ToArray();
		}
		static Object As(Object o, Type type)
		{
			if (type.IsInstanceOfType(o)) return o;
			return o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
		}
	}

	public static class Application
	{
		static string _dataPath;
		public static string dataPath
		{
			get
			{
				if (_dataPath != null) return _dataPath;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return _dataPath = Path.Combine(d.FullName, "src");
				return _dataPath = Directory.GetCurrentDirectory();
			}
			set { _dataPath = value; }
		}
		/// <summary>
		/// This is the shared system temp folder, unlike Unity's folder kept per application.
		/// </summary>
		public static string persistentDataPath => Path.GetTempPath();
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed fields that code may assign, unlike Unity's read-only values that follow
		/// the actual window.
		/// </summary>
		public static int width = 960, height = 640;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static List<(Rect rect, Texture texture, Color color)> drawn = new List<(Rect, Texture, Color)>();
		public static void DrawTexture(Rect r, Texture t) { drawn.Add((r, t, color)); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		internal TextAsset(byte[] b) { bytes = b; }
	}

	public enum KeyCode { A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0 }

	public static class Input
	{
		static HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static void PressKey(KeyCode key) { next.Add(key); }
		internal static void BeginFrame() { down = next; next = new HashSet<KeyCode>(); }
		internal static void Clear() { next.Clear(); down.Clear(); mousePosition = Vector3.zero; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Mouse buttons come from the same one-frame set as key presses, so this is true only for
		/// the frame after PressKey, unlike Unity, where it stays true while the button is held.
		/// </summary>
		public static bool GetMouseButton(int b) => down.Contains(KeyCode.Mouse0 + b);
	}
}
