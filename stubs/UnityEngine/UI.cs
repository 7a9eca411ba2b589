// A plain stand-in for the Unity engine: UI elements, event system and events. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() => Array.ForEach(calls.ToArray(), c => c());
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

	public class Button : Selectable { }

	public class Slider : Selectable {
		public float minValue = 0f;
		public float maxValue = 1f;
		float current;
		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class Toggle : Selectable {
		public bool isOn;
	}
}
