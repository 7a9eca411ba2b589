// A plain stand-in for the Unity engine: input, time, screen, platform, saved preferences, resources and log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, Escape, Space, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, R, S, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	//the start presses keys, buttons and touches; a press lasts until released, "down" and "up" one frame;
	//the first finger on the screen also moves and presses the mouse, as Unity simulates the mouse with touches by default
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static bool GetMouseButton(int b) => mouseHeld[b];
		public static bool GetMouseButtonDown(int b) => mouseDown[b];
		public static bool GetMouseButtonUp(int b) => mouseUp[b];
		public static int touchCount => touchList.Count;
		public static Touch GetTouch(int i) => touchList[i];

		public static void SetKey(KeyCode k, bool pressed) {
			if (pressed && held.Add(k)) {
				down.Add(k);
			} else if (!pressed && held.Remove(k)) {
				up.Add(k);
			}
		}
		public static void SetMouseButton(int b, bool pressed) {
			if (pressed != mouseHeld[b]) {
				(pressed ? mouseDown : mouseUp)[b] = true;
			}
			mouseHeld[b] = pressed;
		}
		//a finger put down, moved or lifted at a screen point
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase) {
			int i = touchList.FindIndex(t => t.fingerId == fingerId);
			var touch = new Touch { fingerId = fingerId, position = position, phase = phase };
			if (i < 0) {
				touchList.Add(touch);
			} else {
				touchList[i] = touch;
			}
			if (touchList[0].fingerId == fingerId) {
				mousePosition = position;
				SetMouseButton(0, phase != TouchPhase.Ended && phase != TouchPhase.Canceled);
			}
		}
		//nothing held any more
		public static void ResetInputAxes() {
			held.Clear();
			Array.Clear(mouseHeld, 0, 3);
			touchList.Clear();
			EndFrame();
		}
		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++) {
				touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
			}
		}
	}

	public static class Time {
		/// <summary>
		/// Plain fields that change only when something assigns them, whereas Unity's deltaTime and
		/// time are read-only values the engine advances each frame.
		/// </summary>
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public static class Screen {
		/// <summary>
		/// Fixed numbers that any code may assign, whereas Unity's Screen reports the real display
		/// and its width and height cannot be set this way.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 160;
	}

	public static class Application {
		/// <summary>
		/// Starts as LinuxPlayer and can be assigned, whereas Unity's read-only platform reports
		/// the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "smash-data");
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}

	public static class Resources {
		//what the start ships as resources, by path
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
	}

	//kept in persistentDataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" a line
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, object> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						foreach (string[] l in File.ReadAllLines(FilePath).Select(l => l.Split('\t', 3)).Where(l => l.Length == 3)) {
							values[l[0]] = l[1] == "i" ? int.Parse(l[2], CultureInfo.InvariantCulture) : l[1] == "f" ? float.Parse(l[2], CultureInfo.InvariantCulture) : (object)l[2];
						}
					}
				}
				return values;
			}
		}
		public static IReadOnlyDictionary<string, object> All => Values;

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() => Values.Clear();
		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}
}
