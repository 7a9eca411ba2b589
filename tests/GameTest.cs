using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

//the engine stand-in and Config are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//starts a scene as the example does, in a fresh data folder, and plays typed commands
public abstract class GameTest : IDisposable {
	protected readonly string data = Path.Combine(Path.GetTempPath(), "smash-test-" + Guid.NewGuid().ToString("N"));
	protected Game game;

	protected Game Start(string scene = "Garage", bool android = false) {
		return game = new Game(scene, data, android);
	}

	//progress saved by an earlier run: key, value, key, value...
	protected void Saved(params object[] prefs) {
		Application.persistentDataPath = data;
		for (int i = 0; i < prefs.Length; i += 2) {
			string key = (string)prefs[i];
			if (prefs[i + 1] is int n) {
				PlayerPrefs.SetInt(key, n);
			} else if (prefs[i + 1] is float f) {
				PlayerPrefs.SetFloat(key, f);
			} else {
				PlayerPrefs.SetString(key, (string)prefs[i + 1]);
			}
		}
	}

	//runs the commands and returns what they printed, then what the screen shows
	protected string Play(params string[] lines) {
		return string.Join("\n", lines.Select(game.Run).Where(o => o != "").ToList().Append(game.Show()));
	}

	public void Dispose() {
		UnityPurchasing.AnswerPaid = false;
		if (Directory.Exists(data)) {
			Directory.Delete(data, true);
		}
	}
}
