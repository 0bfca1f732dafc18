// Stand-in for Unity's UI and audio mixer types: they only hold what the scripts set, for the
// host's print of the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public Material material;
	}

	public class Slider : Behaviour {
		float sliderValue;
		public float value { get => sliderValue; set => sliderValue = Mathf.Clamp01(value); }
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent {
			event Action listeners;
			public void AddListener(Action call) { listeners += call; }
			public void Invoke() => listeners?.Invoke();
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine {
	public class CanvasGroup : Component {
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		internal static List<AudioMixer> all = new List<AudioMixer>();
		internal Dictionary<string, float> values = new Dictionary<string, float>();

		public AudioMixer(string name) {
			this.name = name;
			all.Add(this);
		}

		/// <summary>
		/// Any name is stored and gives true here; Unity returns false for a parameter the mixer
		/// does not expose.
		/// </summary>
		public bool SetFloat(string parameter, float value) {
			values[parameter] = value;
			return true;
		}

		public bool GetFloat(string parameter, out float value) => values.TryGetValue(parameter, out value);
	}
}
