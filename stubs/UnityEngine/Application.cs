// Stand-in for Unity's application services (UnityEngine): Application, Time, Input, PlayerPrefs,
// Resources, Debug, GUI, WWW and the coroutine waits. What a device would show is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum SystemLanguage { English, Russian, Ukrainian, German, French, Spanish, Unknown }

	public static class Application {
		static string dataPath = Path.Combine (Path.GetTempPath (), "game-data");

		public static int loadedLevel { get { return Host.loadedLevel; } }
		public static string loadedLevelName { get { return Host.SceneName (Host.loadedLevel); } }

		// Loads at the end of the frame.
		public static void LoadLevel (int index) { Host.RequestLoad (index); }
		public static void LoadLevel (string name) { Host.RequestLoad (Host.SceneIndex (name)); }

		// A real folder; the host may set it (host's part).
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory (dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		// From the machine's culture.
		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName) {
				case "en": return SystemLanguage.English;
				case "ru": return SystemLanguage.Russian;
				case "uk": return SystemLanguage.Ukrainian;
				case "de": return SystemLanguage.German;
				case "fr": return SystemLanguage.French;
				case "es": return SystemLanguage.Spanish;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void Quit () {
			PlayerPrefs.Save ();
			Host.Print ("quit");
			Host.quit = true;
		}

		public static void OpenURL (string url) { Host.Print ("url: " + url); }

		public static void ExternalCall (string functionName, params object[] args) {
			Host.Print ("page: " + functionName + "(" + string.Join (", ", args) + ")");
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape, R }

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> wasHeld = new HashSet<KeyCode> ();
		static bool mouse, wasMouse;
		static Vector3 lastMouse;

		public static Vector3 mousePosition { get; private set; }

		// Host's part: what is held before the next frame.
		public static void SetKey (KeyCode key, bool down) {
			if (down) held.Add (key);
			else held.Remove (key);
		}
		// Host's part: where the mouse is and whether its button is held.
		public static void SetMouse (Vector3 position, bool down) {
			mousePosition = position;
			mouse = down;
		}

		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return held.Contains (key) && !wasHeld.Contains (key); }
		public static bool GetMouseButton (int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouse && !wasMouse; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !mouse && wasMouse; }

		// The mouse's movement since the last frame.
		public static float GetAxis (string axis) {
			if (axis == "Mouse X") return (mousePosition.x - lastMouse.x) * 0.1f;
			return 0;
		}

		internal static void EndFrame () {
			wasHeld.Clear ();
			wasHeld.UnionWith (held);
			wasMouse = mouse;
			lastMouse = mousePosition;
		}

		internal static void Reset () {
			held.Clear ();
			mouse = false;
			EndFrame ();
		}
	}

	// Read from a file under persistentDataPath at first use; written by Save and on quit.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object> ();
				if (File.Exists (FilePath)) {
					foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (FilePath))) {
						prefs[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32 () : p.Value.GetString ();
					}
				}
				return prefs;
			}
		}

		internal static void Reset () { prefs = null; }

		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) {
			object v;
			return Prefs.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetString (string key, string value) { Prefs[key] = value; }

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) {
			object v;
			return Prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt (string key, int value) { Prefs[key] = value; }

		public static void DeleteAll () { Prefs.Clear (); }

		public static void Save () { File.WriteAllText (FilePath, JsonSerializer.Serialize (Prefs)); }
	}

	public static class Resources {
		static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject> ();

		// No asset backs any path: a blank, inactive placeholder object stands in (missing art).
		public static Object Load (string path) {
			GameObject go;
			if (!placeholders.TryGetValue (path, out go) || go == null) {
				go = new GameObject (Path.GetFileName (path));
				go.SetActive (false);
				go.kept = true;
				placeholders[path] = go;
			}
			return go;
		}
	}

	public static class Debug {
		public static void Log (object message) { Host.Print ("log: " + message); }
	}

	// True in the frame in which the mouse is released inside the rect (GUI space, y down).
	public static class GUI {
		public static bool Button (Rect position, string text) {
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp (0) && position.Contains (new Vector2 (m.x, Screen.height - m.y));
		}
		public static void Label (Rect position, string text) { }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	// Fetched with .NET's HttpClient, which honours the http_proxy setting.
	public class WWW {
		static HttpClient client;
		readonly Task<string> task;

		public WWW (string url) {
			if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
			task = client.GetStringAsync (url);
		}

		public string text { get; private set; }
		public string error { get; private set; }

		internal bool Finish () {
			try {
				text = task.GetAwaiter ().GetResult ();
			} catch (Exception e) {
				error = e.Message;
			}
			return true;
		}
	}
}
