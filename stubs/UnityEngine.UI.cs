// Stand-in for the Unity engine's UI, event system and event delegates: only what the scripts in src/ call.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {

	public class Graphic : UIBehaviour {
		public Material material;
		public Color color = new Color(1, 1, 1);
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : UIBehaviour {
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour { }

	/// <summary>The pointer's data; the scripts here read none of it.</summary>
	public class PointerEventData { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

	public class EventSystem : UIBehaviour {
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() { current = this; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction<T0>(T0 arg0);
}
