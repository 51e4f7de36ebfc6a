// Stand-in for Unity's UI Selectable, Button, Slider and ScrollRect (UnityEngine.UI).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };

		// The Image that shows the control: the one on the same object.
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0f;
		public float maxValue = 1f;
		float current;

		// Clamped to [minValue, maxValue]; a change fires onValueChanged.
		public float value
		{
			get { return current; }
			set
			{
				float v = value < minValue ? minValue : value > maxValue ? maxValue : value;
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public float horizontalNormalizedPosition;

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}
}
