// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events): plain components that hold
// what the game sets on them and draw nothing; a button is clicked by invoking its onClick.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Slider : Component {
		public float value;
	}

	public class Button : Component {
		// A property, not a field, so that a copied button gets its own onClick.
		public UnityEvent onClick { get; } = new UnityEvent();
	}
}
