// Stand-in for Unity's UI components (UnityEngine.UI: Text, Image, RawImage, Button, Slider; CanvasGroup) and
// the UIBehaviour base of UnityEngine.EventSystems. Nothing is drawn: the components keep their state, the
// Button's onClick and the Slider's onValueChanged are UnityEvents, and Text measures its width with an
// average glyph width of half the font size.
using System;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		static readonly Regex tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

		public Text()
		{
			color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
		}

		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1f;

		/// Width of the widest line, rich-text tags left out.
		public virtual float preferredWidth
		{
			get
			{
				int widest = 0;
				foreach (var line in tags.Replace(text ?? "", "").Split('\n')) widest = Math.Max(widest, line.Length);
				return widest * fontSize * 0.5f;
			}
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }

		/// Sizes the RectTransform to the sprite's pixel size.
		public void SetNativeSize()
		{
			if (sprite == null) return;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		float _value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		/// Clamped to 0..1; a change raises onValueChanged.
		public virtual float value
		{
			get { return _value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
