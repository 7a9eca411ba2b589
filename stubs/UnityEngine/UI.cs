// A plain stand-in for the Unity engine: UI elements, event system and events. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	//listeners added by code, and the calls wired in the scene as the inspector keeps them: target, method, argument
	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();
		List<(Object target, string method, string argument)> persistent = new List<(Object, string, string)>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void AddPersistentListener(Object target, string method, string argument = null) => persistent.Add((target, method, argument));
		public int GetPersistentEventCount() => persistent.Count;
		public Object GetPersistentTarget(int index) => persistent[index].target;
		public string GetPersistentMethodName(int index) => persistent[index].method;
		public string GetPersistentArgument(int index) => persistent[index].argument;
		public void Invoke() {
			foreach (var (target, method, argument) in persistent.ToArray()) {
				var parameters = target.GetType().GetMethod(method).GetParameters();
				EngineLoop.Call(target, method, parameters.Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			}
			Array.ForEach(calls.ToArray(), c => c());
		}
		//the copy of an instantiated object calls the copies of its targets
		internal UnityEvent Copy(Func<Object, Object> map) {
			var copy = new UnityEvent { persistent = persistent.Select(p => (map(p.target), p.method, p.argument)).ToList() };
			copy.calls.AddRange(calls);
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current { get; private set; }
		public GameObject currentSelectedGameObject;
		void OnEnable() => current = this;
		void OnDisable() {
			if (current == this) {
				current = null;
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	//a changed value calls onValueChanged
	public class Slider : Selectable {
		public float minValue = 0f;
		public float maxValue = 1f;
		/// <summary>
		/// onValueChanged takes no argument in this stub, unlike Unity's Slider, whose event passes
		/// the new float value to its listeners.
		/// </summary>
		public Events.UnityEvent onValueChanged = new Events.UnityEvent();
		float current;
		public float value {
			get => current;
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v != current) {
					current = v;
					onValueChanged.Invoke();
				}
			}
		}
	}

	public class Toggle : Selectable {
		/// <summary>
		/// Here too the event carries no value, while Unity's Toggle passes the new bool to its
		/// listeners.
		/// </summary>
		public Events.UnityEvent onValueChanged = new Events.UnityEvent();
		bool on;
		public bool isOn {
			get => on;
			set {
				if (value != on) {
					on = value;
					onValueChanged.Invoke();
				}
			}
		}
	}
}
