// A plain stand-in for the Unity engine: objects, game objects, components and their transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Instantiate(original, null);
			Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		//copy of a prefab's objects and components; references inside the prefab point at the copies
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			if (!(original is GameObject) && !(original is Component)) {
				Object o = (Object)original.MemberwiseClone();
				o.destroyed = false;
				return (T)o;
			}
			GameObject source = original is GameObject go ? go : (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						if (v is Object r && map.TryGetValue(r, out Object mapped)) {
							f.SetValue(c, mapped);
						} else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
							Array b = (Array)a.Clone();
							for (int i = 0; i < b.Length; i++) {
								if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) {
									b.SetValue(me, i);
								}
							}
							f.SetValue(c, b);
						} else if (v is Events.UnityEvent e) {
							f.SetValue(c, e.Copy(o => map.TryGetValue(o, out Object m) ? m : o));
						}
					}
				}
			}
			if (parent) {
				copy.transform.SetParent(parent, false);
			}
			EngineLoop.Refresh(copy);
			return original is GameObject ? (T)(Object)copy : (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			copy.layer = source.layer;
			map[source] = copy;
			foreach (Component c in source.components) {
				// Fields are copied shallowly, so a list or other reference held by a component is
				// shared with the original, whereas Unity's Instantiate gives the copy its own
				// serialized values.
				Component clone = c is Transform ? copy.transform : (Component)c.MemberwiseClone();
				if (c is Transform st) {
					copy.transform.CopyFrom(st);
				} else {
					clone.gameObject = copy;
					clone.destroyed = false;
					if (clone is MonoBehaviour mb) {
						mb.awoken = mb.started = mb.live = false;
					}
					copy.components.Add(clone);
				}
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>
		/// Destroys at once, whereas Unity's Destroy waits until the end of the current frame, so
		/// here the object is already gone for the rest of the calling code.
		/// </summary>
		public static void Destroy(Object obj) => DestroyImmediate(obj);
		public static void Destroy(Object obj, float t) => EngineLoop.Schedule(null, null, t, () => DestroyImmediate(obj));
		public static void DestroyImmediate(Object obj) {
			if (!obj) {
				return;
			}
			if (obj is GameObject go) {
				go.activeSelf = false;
				EngineLoop.Refresh(go);
				go.transform.SetParent(null, false);
				foreach (GameObject g in go.Tree()) {
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					EngineLoop.objects.Remove(g);
				}
			} else if (obj is Component c) {
				if (c is MonoBehaviour mb && mb.live) {
					mb.live = false;
					EngineLoop.Call(mb, "OnDisable");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		/// <summary>
		/// Any number is accepted here, while Unity allows only layers 0 to 31 and reports an error
		/// otherwise.
		/// </summary>
		public int layer;
		public bool activeSelf { get; internal set; } = true;

		internal bool prefab;

		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform here, whereas Unity gives a GameObject made with
			// this constructor a plain Transform.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) {
			if (destroyed || activeSelf == value) {
				return;
			}
			activeSelf = value;
			EngineLoop.Refresh(this);
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in transform.children.ToList()) {
				foreach (GameObject g in child.gameObject.Tree()) {
					yield return g;
				}
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			EngineLoop.Refresh(this);
			return c;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => Tree().Where(g => g == this || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) {
					return c;
				}
			}
			return default;
		}

		//active objects only, as Unity finds them
		public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled != value) {
					isEnabled = value;
					EngineLoop.Refresh(gameObject);
				}
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, live;

		public void Invoke(string methodName, float time) => EngineLoop.Schedule(this, methodName, time, () => EngineLoop.Call(this, methodName));
		public void CancelInvoke() => EngineLoop.timers.RemoveAll(t => t.owner == this);
		public void CancelInvoke(string methodName) => EngineLoop.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((System.Collections.IEnumerator)EngineLoop.Call(this, methodName));
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
			var co = new Coroutine { owner = this, routine = routine };
			if (routine.MoveNext()) {
				EngineLoop.coroutines.Add(co);
			}
			return co;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
	}

	//position and rotation follow the parent (scale is not applied)
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}
		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform parent { get => parentTransform; set => SetParent(value, true); }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public void SetParent(Transform p, bool worldPositionStays = true) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			EngineLoop.Refresh(gameObject);
		}
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		internal void CopyFrom(Transform t) {
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			if (this is RectTransform r && t is RectTransform s) {
				r.sizeDelta = s.sizeDelta;
			}
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		/// <summary>
		/// The text is dropped, while Unity's HeaderAttribute keeps it in its header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}
}
