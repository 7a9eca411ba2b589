// A plain stand-in for the Unity engine: the player loop that loads scenes and calls the scripts'
// Awake, OnEnable, Start, Update, LateUpdate, OnDisable, Invoke and coroutines as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class EngineLoop {
		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public float time;
			public Action action;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		//while a scene is built, Awake waits until the whole scene is there
		static bool building;
		static bool unloading;

		public static IEnumerable<GameObject> Objects => objects.ToList();

		//builds the scene's objects with the start's builder, then wakes them in creation order
		public static void LoadScene(string sceneName) {
			unloading = true;
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.live)) {
				mb.live = false;
				Call(mb, "OnDisable");
			}
			foreach (GameObject g in objects.ToList()) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				objects.Remove(g);
			}
			timers.RemoveAll(t => !(t.owner is null) && !t.owner);
			coroutines.RemoveAll(c => !c.owner);
			unloading = false;
			SceneManager.SetActive(sceneName);
			building = true;
			try {
				SceneManager.builder(sceneName);
			} finally {
				building = false;
			}
			foreach (GameObject g in objects.ToList()) {
				Wake(g);
			}
		}

		//a prefab is kept outside the scene: no script of it runs until it is instantiated
		public static GameObject MakePrefab(GameObject go) {
			foreach (GameObject g in go.Tree()) {
				g.prefab = true;
				objects.Remove(g);
			}
			return go;
		}

		internal static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

		internal static void Refresh(GameObject go) {
			if (building || unloading) {
				return;
			}
			foreach (GameObject g in go.Tree().ToList()) {
				Wake(g);
			}
		}

		static void Wake(GameObject g) {
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
				if (!mb.awoken && g.activeInHierarchy && !mb.destroyed) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
				bool on = mb.awoken && mb.enabled && g.activeInHierarchy && !mb.destroyed;
				if (on && !mb.live) {
					mb.live = true;
					Call(mb, "OnEnable");
				} else if (!on && mb.live) {
					mb.live = false;
					coroutines.RemoveAll(c => c.owner == mb);
					Call(mb, "OnDisable");
				}
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, Action action) {
			timers.Add(new Timer { owner = owner, method = method, time = time, action = action });
		}

		//calls a method of a script by name, private ones too, as Unity's messages do
		public static object Call(object target, string method, params object[] args) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method);
				}
				methods[(type, method)] = m;
			}
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		//sends a message to every script of the object, as OnTriggerEnter reaches them
		public static void SendMessage(GameObject go, string method, params object[] args) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
				Call(mb, method, args);
			}
		}

		//one frame of dt seconds
		public static void Frame(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && !b.started)) {
				if (mb.live) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && b.started)) {
				if (mb.live) {
					Call(mb, "Update");
				}
			}
			foreach (Timer t in timers.ToList()) {
				if (!timers.Contains(t)) {
					continue;
				}
				t.time -= Time.deltaTime;
				if (t.time <= 0) {
					timers.Remove(t);
					if (t.owner is null || t.owner) {
						t.action();
					}
				}
			}
			foreach (Coroutine co in coroutines.ToList()) {
				if (coroutines.Contains(co) && (!co.owner.live || !co.routine.MoveNext())) {
					coroutines.Remove(co);
				}
			}
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && b.started)) {
				if (mb.live) {
					Call(mb, "LateUpdate");
				}
			}
			Input.EndFrame();
			string next = SceneManager.TakePending();
			if (next != null) {
				LoadScene(next);
			}
		}
	}
}
