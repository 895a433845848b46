// A plain stand-in of the Unity engine: input, screen, player prefs, resources, application, debug log and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>
		/// Axes always read 0 and buttons are never down in this stub, unlike Unity, which reads
		/// its input settings; only GetKeyUp sees keys, those passed to Engine.PressKey before the
		/// frame.
		/// </summary>
		public static float GetAxis(string axis) { return 0; }
		public static bool GetButtonDown(string button) { return false; }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int i) { return Engine.touches[i]; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, which reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		static string S(object o) { return o == null ? "Null" : o.ToString(); }
		public static void Log(object message) { Console.WriteLine(S(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + S(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + S(message)); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			// Only files named path plus .xml in a Resources folder beside the program are found,
			// always as a TextAsset whatever type is asked for; Unity loads any asset type.
			var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(f) ? new TextAsset { bytes = File.ReadAllBytes(f), nm = Path.GetFileName(path) } : null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string productName { get { return "Game"; } }
		public static string bundleIdentifier { get { return "com.game.app"; } }
		public static string loadedLevelName { get { return Engine.scene < 0 ? "" : Engine.scenes[Engine.scene].Key; } }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
		/// <summary>
		/// Only prints the address; Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.Quit(); }
	}

	// Values are kept in <persistentDataPath>/prefs.txt, one "key<TAB>type<TAB>value" a line (type s, i or f).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> d = new Dictionary<string, object>();
		static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}

		internal static void Load()
		{
			d.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (var line in System.IO.File.ReadAllLines(File))
			{
				var p = line.Split('\t');
				if (p.Length != 3) continue;
				string k = Unesc(p[0]), v = Unesc(p[2]);
				if (p[1] == "i") d[k] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "f") d[k] = float.Parse(v, CultureInfo.InvariantCulture);
				else d[k] = v;
			}
		}

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in d)
			{
				var v = kv.Value;
				b.Append(Esc(kv.Key)).Append('\t').Append(v is int ? "i" : v is float ? "f" : "s").Append('\t')
					.Append(Esc(v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture))).Append('\n');
			}
			System.IO.File.WriteAllText(File, b.ToString());
		}

		static void Set(string key, object v)
		{
			object old;
			// Every change is written to the file at once, whereas Unity holds changes in memory
			// until Save or quitting.
			if (d.TryGetValue(key, out old) && old.Equals(v)) return;
			d[key] = v;
			Save();
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return d.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return d.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return d.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static bool HasKey(string key) { return d.ContainsKey(key); }
		public static void DeleteKey(string key) { if (d.Remove(key)) Save(); }
		public static void DeleteAll() { d.Clear(); Save(); }
	}

	// A real HTTP GET, run in the background; yield it to wait until it is done.
	public class WWW
	{
		// The host's --web setting: when set, every request goes to this address, keeping the path.
		public static string Web;
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		public WWW(string url)
		{
			try { task = http.GetByteArrayAsync(Web == null ? url : Web.TrimEnd('/') + new Uri(url).PathAndQuery); }
			catch (Exception e) { task = Task.FromException<byte[]>(e); }
		}
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : task.IsCanceled ? "Request timed out" : null; } }
		public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string data { get { return text; } }
		// No image decoder here: the texture is left as it is.
		public void LoadImageIntoTexture(Object tex) { }
	}
}
