// Stand-in for Unity's UI (UnityEngine.UI): the elements' values the game's scripts read and set.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Scrollbar : Behaviour {
		float current;
		public readonly ScrollEvent onValueChanged = new ScrollEvent ();

		/// <summary>Clamped to 0..1; calls the onValueChanged listeners.</summary>
		public float value {
			get { return current; }
			set {
				current = Mathf.Clamp01 (value);
				foreach (Action<float> listener in onValueChanged.listeners) listener (current);
			}
		}

		public class ScrollEvent {
			internal readonly List<Action<float>> listeners = new List<Action<float>> ();
			public void AddListener (Action<float> call) { listeners.Add (call); }
		}
	}
}
