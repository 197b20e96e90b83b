// Stand-in for the Unity engine, which can't be had here: its UI, with only the members that the game's scripts
// and the start call. Nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine {
	public class RectTransform : Component {
		public Vector2 anchoredPosition, sizeDelta;
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;
		public void AddListener(Action call){ calls += call; }
		public void Invoke(){ calls?.Invoke(); }
	}

	public class UnityEvent<T> {
		Action<T> calls;
		public void AddListener(Action<T> call){ calls += call; }
		public void Invoke(T value){ calls?.Invoke(value); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
	}

	// A click reaches only an enabled, interactable selectable on an active object.
	public class Selectable : Behaviour {
		public bool interactable = true;
		public bool IsInteractable() => interactable && enabled && gameObject.activeInHierarchy;
	}

	public class Button : Selectable {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable {
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn { get => on; set { if (on != value) { on = value; onValueChanged.Invoke(value); } } }
	}
}
