// A plain stand-in for the Unity engine: scene loading. What a scene holds is built by the start's builder.
using System;

namespace UnityEngine {
	public class AsyncOperation {
		internal string sceneName;
		//Unity stops at 0.9 while the scene waits for activation
		public float progress = 0.9f;
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		//the scenes in build order, and the start's code that builds one by name
		public static string[] scenesInBuild = new string[0];
		public static Action<string> builder;
		static Scene active;
		static string pending;
		static AsyncOperation pendingAsync;

		public static Scene GetActiveScene() => active;
		internal static void SetActive(string name) => active = new Scene { name = name, buildIndex = Array.IndexOf(scenesInBuild, name) };

		//the scene is replaced once the current frame ends
		public static void LoadScene(string sceneName) => pending = sceneName;
		public static void LoadScene(int sceneBuildIndex) => pending = scenesInBuild[sceneBuildIndex];
		public static AsyncOperation LoadSceneAsync(string sceneName) => pendingAsync = new AsyncOperation { sceneName = sceneName };

		internal static string TakePending() {
			string next = pending;
			if (next == null && pendingAsync != null && pendingAsync.allowSceneActivation) {
				next = pendingAsync.sceneName;
				pendingAsync.progress = 1f;
			}
			if (next != null) {
				pending = null;
				pendingAsync = null;
			}
			return next;
		}
	}
}
