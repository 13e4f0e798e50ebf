// Stand-in for the Unity engine: the UI graphics that the scripts use. Nothing is drawn.
namespace UnityEngine.UI {

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour {
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public float fillAmount = 1;
	}
}
