// The start's player: runs frames and turns typed commands into what a player does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game drives a session one text line at a time. The constructor prepares the engine state and
/// loads a scene. Each Run call then applies simulated input and advances the game in frames of
/// Step seconds, so every command result follows from a fixed number of frames.
/// </summary>
public class Game {
	/// <summary>
	/// Length in seconds of every frame this class runs, so one second of waiting is 20 frames.
	/// </summary>
	public const float Step = 0.05f;
	public const string Help = "commands: key <Key> | hold <Key>[+<Key>] <seconds> | mouse <x> <y> | mousedown | mouseup | touch <finger> <x> <y> <began|moved|ended>"
		+ " | click <Object or Script>[@n].<Method> [argument] | set <Object> <value> | meet <A> <B> | part <A> <B> | wait <seconds> | show | prefs";

	/// <summary>
	/// Platform and data path are set before Config.Load, and the scene list and builder before
	/// LoadScene, because loading reads them; one frame then runs before any command is read.
	/// </summary>
	public Game(string scene, string dataPath, bool android) {
		Application.persistentDataPath = dataPath;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Time.timeScale = 1;
		AudioListener.pause = false;
		Input.ResetInputAxes();
		Config.Load();
		SceneManager.scenesInBuild = new[] { "Menu", "Garage", "FreeFlight" };
		SceneManager.builder = Scenes.Build;
		EngineLoop.LoadScene(scene);
		EngineLoop.Frame(Step);
	}

	/// <summary>
	/// Words are split on spaces with empty entries dropped, so extra spaces are harmless; a blank
	/// line or one starting with # does nothing and runs no frame. Run returns "" when nothing
	/// needs printing, otherwise a message.
	/// </summary>
	public string Run(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return "";
		}
		try {
			switch (w[0]) {
			case "key":
				// The key is down for exactly one frame; it is released before the shared frame at
				// the end, so that frame sees it up.
				Input.SetKey(Key(w[1]), true);
				EngineLoop.Frame(Step);
				Input.SetKey(Key(w[1]), false);
				break;
			case "hold":
				//keys held together: W+Space
				Array.ForEach(w[1].Split('+'), k => Input.SetKey(Key(k), true));
				// Every key of the group stays down for the whole wait, e.g. "hold W+Space 1"
				// keeps both down for 20 frames before both are released.
				Wait(Number(w[2]));
				Array.ForEach(w[1].Split('+'), k => Input.SetKey(Key(k), false));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
				break;
			case "mousedown":
			case "mouseup":
				//a press outside any button deselects
				if (w[0] == "mousedown") {
					EventSystem.current.currentSelectedGameObject = null;
				}
				Input.SetMouseButton(0, w[0] == "mousedown");
				break;
			case "touch":
				// Case is ignored, so "began" matches TouchPhase.Began; an unknown phase throws
				// ArgumentException, which the catch below turns into a message.
				var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4], true);
				//a finger put down outside any button deselects too
				if (phase == TouchPhase.Began) {
					EventSystem.current.currentSelectedGameObject = null;
				}
				Input.SetTouch(int.Parse(w[1]), new Vector2(Number(w[2]), Number(w[3])), phase);
				break;
			case "click":
				// The argument is all words after the target joined by single spaces; without one,
				// null is passed, which only matches buttons wired with no argument.
				if (!Click(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null)) {
					return "no shown button calls " + string.Join(" ", w.Skip(1));
				}
				break;
			case "set":
				GameObject target = Find(w[1]);
				// A slider gets a number; otherwise the object must carry a toggle, which gets
				// "true" or "false" (case ignored).
				if (target.GetComponent<Slider>() is Slider slider) {
					slider.value = Number(w[2]);
				} else {
					target.GetComponent<Toggle>().isOn = bool.Parse(w[2]);
				}
				break;
			case "meet":
			case "part":
				Physics.Meet(Find(w[1]), Find(w[2]), w[0] == "meet");
				break;
			case "wait":
				Wait(Number(w[1]));
				// Wait has already run its frames, so this skips the shared frame below.
				return "";
			case "show":
				return Show();
			case "prefs":
				// Preferences are sorted by key and printed with the invariant culture, so
				// decimals always use a dot.
				return string.Join("\n", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => "pref " + p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
			default:
				return "cannot read '" + line.Trim() + "': unknown command; " + Help;
			}
			// Input commands share one frame here so the game reacts before the next command is
			// read.
			EngineLoop.Frame(Step);
			return "";
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException || e is NullReferenceException && e.TargetSite?.DeclaringType == typeof(Game)) {
			return "cannot read '" + line.Trim() + "': " + e.Message;
		}
	}

	void Wait(float seconds) {
		// The 1e-4 margin keeps float error from adding a frame: 0.1 seconds gives t = 0 and 0.05,
		// so two frames; zero or negative seconds run none.
		for (float t = 0; t < seconds - 1e-4f; t += Step) {
			EngineLoop.Frame(Step);
		}
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static KeyCode Key(string s) {
		return (KeyCode)Enum.Parse(typeof(KeyCode), s, true);
	}

	/// <summary>
	/// Only active objects with the exact name count; the first in EngineLoop.Objects order wins,
	/// and none throws InvalidOperationException, which Run reports.
	/// </summary>
	static GameObject Find(string name) {
		return EngineLoop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? throw new InvalidOperationException("no active object " + name);
	}

	//presses the shown, interactable button wired to that method of a script (named by its object or its class) and that argument;
	//the button's object becomes the selected one; false when no shown button calls it
	static bool Click(string target, string argument) {
		int dot = target.LastIndexOf('.');
		string[] who = target.Substring(0, dot).Split('@');
		string method = target.Substring(dot + 1);
		int n = who.Length > 1 ? int.Parse(who[1]) : 0;
		// A button matches when any of its persistent listeners has the method, a target whose
		// object name or class name is who[0], and an argument equal ignoring case (null equals
		// only null); Skip(n) picks the n-th match.
		Button button = EngineLoop.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).Where(b => b && b.interactable)
			.Where(b => Enumerable.Range(0, b.onClick.GetPersistentEventCount()).Any(i => b.onClick.GetPersistentMethodName(i) == method
				&& (b.onClick.GetPersistentTarget(i).name == who[0] || b.onClick.GetPersistentTarget(i).GetType().Name == who[0])
				&& string.Equals(b.onClick.GetPersistentArgument(i), argument, StringComparison.OrdinalIgnoreCase)))
			.Skip(n).FirstOrDefault();
		if (!button) {
			return false;
		}
		// The button is selected before its listeners run, so they already see it as the selected
		// object.
		EventSystem.current.currentSelectedGameObject = button.gameObject;
		button.onClick.Invoke();
		return true;
	}

	//what the screen shows: scene, shown screens and panels, texts, music playing
	public string Show() {
		var s = new StringBuilder("scene " + SceneManager.GetActiveScene().name + ", step " + Config.Step + ", control " + Config.PlayerControl + ", coins " + Config.COINS
			+ (Config.MyCharacterGO ? ", character at " + Config.MyCharacterGO.transform.position : "") + "\n");
		List<GameObject> shown = EngineLoop.Objects.Where(g => g.activeInHierarchy).ToList();
		// Active objects with a Canvas are the screens and panels, since Scenes gives every screen
		// one.
		s.Append("shown: " + string.Join(", ", shown.Where(g => g.GetComponent<Canvas>()).Select(g => g.name)) + "\n");
		foreach (GameObject g in shown) {
			foreach (Text t in g.GetComponents<Text>().Where(t => t.text != "")) {
				s.Append("text " + g.name + ": " + t.text.Replace("\n", " / ") + "\n");
			}
			// Only partly filled images are listed, so full images add no lines.
			foreach (Image i in g.GetComponents<Image>().Where(i => i.fillAmount < 1)) {
				s.Append("fill " + g.name + ": " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + "\n");
			}
			foreach (AudioSource a in g.GetComponents<AudioSource>().Where(a => a.isPlaying && a.clip)) {
				s.Append("playing " + a.clip.name + (AudioListener.pause ? " (paused)" : "") + "\n");
			}
		}
		// TrimEnd drops the last newline.
		return s.ToString().TrimEnd();
	}
}
