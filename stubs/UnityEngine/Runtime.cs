// Stand-in for the Unity engine's runtime services: Time (fixed simulated frames), Application
// (scenes, URLs, quit, Android), Screen, Debug, PlayerPrefs (a plain file), Resources (the project's
// Resources folder), WWW (a real HTTP GET) and Input (fed by the host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	/// <summary>
	/// Supplies time, input, preferences, resources and web requests to game code through statics
	/// set by the host. Time.Advance and Input.BeginFrame step time and input once per frame, and
	/// PlayerPrefs setters only mark the data dirty until Save or Flush writes the file.
	/// </summary>
	public class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;

		internal static void Advance(float frame) {
			deltaTime = frame * timeScale;
			time += deltaTime;
		}

		internal static void Reset() {
			deltaTime = 0;
			time = 0;
			timeScale = 1;
		}
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public class Application {
		public static void LoadLevel(string name) { Engine.QueueLoad(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.QueueLoad(levelName); }
		public static void OpenURL(string url) { Engine.OpenURL(url); }
		public static void Quit() { Engine.quitRequested = true; }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		/// <summary>
		/// Always Android here; Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	}

	public class Screen {
		/// <summary>
		/// Fixed writable numbers here; Unity's width and height report the real screen and cannot
		/// be assigned.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public class Debug {
		public static void Log(object message) { Engine.Log("log: " + message); }
		public static void LogError(object message) { Engine.Log("error: " + message); }
	}

	// Kept in a plain text file, one "type<TAB>key<TAB>value" line each; the host names the file.
	public class PlayerPrefs {
		static string path;
		static Dictionary<string, object> values;
		static bool dirty;

		public static string FilePath {
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (path != null && File.Exists(path))
					foreach (var line in File.ReadAllLines(path)) {
						var parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string v = Unescape(parts[2]);
						values[Unescape(parts[1])] = parts[0] == "i" ? (object)int.Parse(v) : v;
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
				} else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }

		public static void SetString(string key, string value) { Values[key] = value ?? ""; dirty = true; }

		public static void DeleteAll() { Values.Clear(); dirty = true; }

		public static void Save() { dirty = true; Flush(); }

		internal static void Flush() {
			if (!dirty || path == null) return;
			dirty = false;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, Values.Select(p => (p.Value is int ? "i" : "s") + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.ToString())));
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	// Reads the project's Resources folder: the one a test points it at, else the nearest one up from here.
	public class Resources {
		public static string folder;

		static string Folder() {
			if (folder != null) return folder;
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return folder = Path.Combine(d.FullName, "Resources");
			return null;
		}

		public static Object Load(string path) {
			string dir = Folder();
			if (dir == null) return null;
			foreach (var name in new[] { path, path + ".txt", path + ".json" }) {
				string file = Path.Combine(dir, name);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	// A real HTTP GET, done when it is made; a coroutine that yields it goes on the next frame.
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string text = "";
		public string error;

		public WWW(string url) {
			try {
				var response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.InnerException?.Message ?? e.Message;
			}
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	// Fed by the host: keys held for one frame, and the pointer, whose press and release are sent as
	// OnMouseDown / OnMouseUp to the object whose collider is under it.
	public class Input {
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Vector3 pointer;
		static bool pressNext;
		static bool releaseNext;
		static GameObject pressed;

		public static Vector3 mousePosition { get { return pointer; } }
		/// <summary>
		/// Always zero with an empty array here; Unity reports the current touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void PressKey(KeyCode key) { keysNext.Add(key); }
		public static void PointerDown(Vector3 screen) { pointer = screen; pressNext = true; }
		public static void PointerMove(Vector3 screen) { pointer = screen; }
		public static void PointerUp() { releaseNext = true; }

		internal static void Reset() {
			keysNext.Clear();
			keys.Clear();
			pressNext = releaseNext = false;
			pressed = null;
			pointer = Vector3.zero;
		}

		internal static void BeginFrame() {
			keys.Clear();
			keys.UnionWith(keysNext);
			keysNext.Clear();
			if (pressNext) {
				pressNext = false;
				pressed = Physics.UnderPointer(pointer);
				if (pressed != null) Engine.Notify(pressed, "OnMouseDown");
			}
			if (releaseNext) {
				releaseNext = false;
				if (pressed != null && !pressed.destroyed) Engine.Notify(pressed, "OnMouseUp");
				pressed = null;
			}
		}
	}
}
