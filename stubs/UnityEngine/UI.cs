// Stand-in for Unity's UI and event system components: plain holders of the values the scripts
// set, which example/ prints as the screen. Nothing is drawn.
namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class LayoutElement : MonoBehaviour {
		public float minHeight;
	}

	public class CanvasScaler : MonoBehaviour {
		public float matchWidthOrHeight;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public int pixelDragThreshold = 10;
	}
}
