// Stand-in for the JCloudData cloud key-value save: a real store kept in its own JSON file beside PlayerPrefs' file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class JCloudData {
	private static readonly object gate = new object();
	private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
	private static string loadedPath;
	private static bool loaded;

	/// <summary>PlayerPrefs' file path plus ".cloud"; null when PlayerPrefs has no file (kept in memory only).</summary>
	static string FilePath {
		get {
			string prefs = UnityEngine.PlayerPrefs.FilePath;
			return string.IsNullOrEmpty(prefs) ? null : prefs + ".cloud";
		}
	}

	public static void SetInt(string key, int value) {
		lock (gate) {
			EnsureLoaded();
			values[key] = value;
		}
	}

	/// <summary>0 when the key is missing or holds a string.</summary>
	public static int GetInt(string key) {
		lock (gate) {
			EnsureLoaded();
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}
	}

	public static void SetString(string key, string value) {
		lock (gate) {
			EnsureLoaded();
			values[key] = value ?? string.Empty;
		}
	}

	/// <summary>"" when the key is missing or holds an int.</summary>
	public static string GetString(string key) {
		lock (gate) {
			EnsureLoaded();
			return values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
		}
	}

	/// <summary>Writes every value to the file; false when there is no file to write or writing failed.</summary>
	public static bool Save() {
		lock (gate) {
			EnsureLoaded();
			if (loadedPath == null) {
				return false;
			}
			try {
				string directory = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
				if (!string.IsNullOrEmpty(directory)) {
					Directory.CreateDirectory(directory);
				}
				string temporary = loadedPath + ".tmp";
				File.WriteAllText(temporary, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
				File.Move(temporary, loadedPath, true);
				return true;
			} catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
				UnityEngine.Debug.Log("JCloudData: save failed: " + e.Message);
				return false;
			}
		}
	}

	// Loads on first use, and again whenever PlayerPrefs points at another file (unsaved values of
	// the previous file are dropped then).
	private static void EnsureLoaded() {
		string path = FilePath;
		if (loaded && path == loadedPath) {
			return;
		}
		values.Clear();
		loadedPath = path;
		loaded = true;
		if (path == null || !File.Exists(path)) {
			return;
		}
		try {
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path))) {
				if (document.RootElement.ValueKind != JsonValueKind.Object) {
					return;
				}
				foreach (JsonProperty property in document.RootElement.EnumerateObject()) {
					if (property.Value.ValueKind == JsonValueKind.String) {
						values[property.Name] = property.Value.GetString();
					} else if (property.Value.ValueKind == JsonValueKind.Number && property.Value.TryGetInt32(out int number)) {
						values[property.Name] = number;
					}
				}
			}
		} catch (Exception e) when (e is JsonException || e is IOException || e is UnauthorizedAccessException) {
			UnityEngine.Debug.Log("JCloudData: ignoring unreadable file " + path + ": " + e.Message);
		}
	}
}
