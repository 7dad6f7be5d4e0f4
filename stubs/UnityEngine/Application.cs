// Stand-in for UnityEngine.Application, Debug, Screen and PlayerPrefs (kept in a file under
// persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; } = -1;
		public static int targetFrameRate = -1;
		static string dataPath = Path.Combine(Path.GetTempPath(), "cubicle-player");
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			// Settable here, unlike Unity, where it is read-only; setting it drops the loaded
			// prefs so they are reread from the new folder.
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// Only logs, unlike Unity, which opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug {
		/// <summary>
		/// Fixed true, unlike Unity, where only the editor and development builds report true.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		/// <summary>Every line logged, for the host and the tests to read.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static bool Quiet;

		static void Write(string kind, object message) {
			string line = kind + (message == null ? "Null" : message.ToString());
			Lines.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class PlayerPrefs {
		static Dictionary<string, JsonElement> prefs;
		static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Reload() { prefs = null; }
		static Dictionary<string, JsonElement> Prefs {
			get {
				if (prefs == null) {
					prefs = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, JsonElement>();
				}
				return prefs;
			}
		}
		static void Set(string key, object value) {
			Prefs[key] = JsonSerializer.SerializeToElement(value);
			// Writes the file on every set, unlike Unity, which writes prefs on Save or quit.
			Save();
		}
		public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs)); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) {
			JsonElement v;
			return Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f) {
			JsonElement v;
			return Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") {
			JsonElement v;
			return Prefs.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
	}
}
