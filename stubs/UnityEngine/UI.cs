// Stand-in for the Unity engine's UI package, not the package itself: the state of texts, images,
// sliders and toggles. Nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}

	public class Slider : Behaviour {
		public float value;
		public float maxValue = 1;
	}

	public class Toggle : Behaviour {
		public bool isOn = true;
	}
}
