// Stand-in for the engine's UI and pointer events: the components keep their values; Image.fillAmount
// and Slider.value clamp as the engine's do. The host sends the pointer events a touch would.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}
	public class Button : Selectable { }
	public class Slider : Selectable
	{
		float v;
		public float minValue, maxValue = 1f;
		public float value { get { return v; } set { v = Mathf.Clamp(value, minValue, maxValue); } }
	}
	public class Scrollbar : Selectable { }
	public class ScrollRect : MonoBehaviour { }
	/// <summary>Typed text shows on its text component.</summary>
	public class InputField : Selectable
	{
		string t = "";
		public Text textComponent;
		public string text { get { return t; } set { t = value; if (textComponent) textComponent.text = value; } }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { public Vector2 position; }
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
