// Plain stand-in of the Unity engine, not Unity itself: the UI components. They hold their values and fire
// their events as the scripts expect (nothing is drawn); DefaultControls builds a control with its usual parts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Base of the drawn UI elements: colour and rectangle.</summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Color colorValue = Color.white;

		public virtual Color color
		{
			get { return colorValue; }
			set { colorValue = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual Material material { get; set; }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string textValue = "";

		public virtual string text
		{
			get { return textValue; }
			set { textValue = value ?? ""; }
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = Color.white
				};
			}
		}
	}

	/// <summary>
	/// Base of the controls: interactable (also refused by a non-interactable CanvasGroup above), colours, target graphic.
	/// As in Unity, a control takes the presses on it (pointer down and up), so they reach no handler above it.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		bool interactableValue = true;

		public bool interactable
		{
			get { return interactableValue; }
			set { interactableValue = value; }
		}

		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic { get; set; }

		public Image image
		{
			get { return targetGraphic as Image ?? GetComponent<Image>(); }
			set { targetGraphic = value; }
		}

		public virtual bool IsInteractable()
		{
			if (!interactableValue)
				return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (!group.enabled)
						continue;
					if (!group.interactable)
						return false;
					if (group.ignoreParentGroups)
						return true;
				}
			}
			return true;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>Calls onClick when the button is active and interactable.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				onClick.Invoke();
		}
	}

	/// <summary>Toggles of which at most one is on (none only when allowSwitchOff).</summary>
	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff { get; set; }

		IEnumerable<Toggle> Toggles()
		{
			return EngineLoop.FindObjects(typeof(Toggle)).Cast<Toggle>().Where(t => t.group == this);
		}

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in Toggles().ToArray())
				if (t != toggle)
					t.isOn = false;
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool on;
		ToggleGroup toggleGroup;

		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;

		public ToggleGroup group
		{
			get { return toggleGroup; }
			set
			{
				toggleGroup = value;
				if (on && value != null)
					value.NotifyToggleOn(this);
			}
		}

		/// <summary>Setting a new value fires onValueChanged; turning on turns the others of the group off.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (graphic != null)
					graphic.enabled = value;
				if (value && toggleGroup != null)
					toggleGroup.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>Flips the toggle, unless it is the one on in a group that must keep one on.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable())
				return;
			if (on && toggleGroup != null && !toggleGroup.allowSwitchOff)
				return;
			isOn = !on;
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		float minimum;
		float maximum = 1f;
		bool whole;
		float current;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float minValue
		{
			get { return minimum; }
			set
			{
				minimum = value;
				Set(current);
			}
		}

		public float maxValue
		{
			get { return maximum; }
			set
			{
				maximum = value;
				Set(current);
			}
		}

		public bool wholeNumbers
		{
			get { return whole; }
			set
			{
				whole = value;
				Set(current);
			}
		}

		/// <summary>Kept within minValue..maxValue (rounded for wholeNumbers); a change fires onValueChanged.</summary>
		public virtual float value
		{
			get { return current; }
			set { Set(value); }
		}

		void Set(float input)
		{
			float v = Mathf.Clamp(input, Math.Min(minimum, maximum), Math.Max(minimum, maximum));
			if (whole)
				v = Mathf.Round(v);
			if (v == current)
				return;
			current = v;
			onValueChanged.Invoke(v);
		}
	}

	/// <summary>Text entry: setting a new text fires onValueChanged and shows it in textComponent; the placeholder shows while empty.</summary>
	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		string textValue = "";

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public int characterLimit { get; set; }

		public string text
		{
			get { return textValue; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit)
					v = v.Substring(0, characterLimit);
				if (v == textValue)
					return;
				textValue = v;
				if (textComponent != null)
					textComponent.text = v;
				if (placeholder != null)
					placeholder.enabled = v.Length == 0;
				onValueChanged.Invoke(v);
			}
		}
	}

	/// <summary>A choice among options; captionText shows the chosen option's text.</summary>
	public class Dropdown : Selectable
	{
		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }

			public OptionData(string text, Sprite image)
			{
				this.text = text;
				this.image = image;
			}

			public string text { get; set; }
			public Sprite image { get; set; }
		}

		int current;

		public List<OptionData> options { get; set; } = new List<OptionData>();
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public Text captionText { get; set; }
		public Image captionImage { get; set; }

		/// <summary>Kept within the options; a change fires onValueChanged.</summary>
		public int value
		{
			get { return current; }
			set
			{
				int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
				if (v == current)
					return;
				current = v;
				RefreshShownValue();
				onValueChanged.Invoke(v);
			}
		}

		public void RefreshShownValue()
		{
			OptionData option = current < options.Count ? options[current] : null;
			if (captionText != null)
				captionText.text = option?.text ?? "";
			if (captionImage != null)
				captionImage.sprite = option?.image;
		}

		public void AddOptions(List<OptionData> options)
		{
			this.options.AddRange(options);
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			options.Clear();
			current = 0;
			RefreshShownValue();
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; } = 1f;

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				horizontalNormalizedPosition = value.x;
				verticalNormalizedPosition = value.y;
			}
		}
	}

	public class LayoutElement : UIBehaviour
	{
		public virtual float minWidth { get; set; } = -1f;
	}

	/// <summary>
	/// Builds a control the way the editor's UI menu does, with its usual parts (a Button's child Text, an
	/// InputField's Placeholder and Text, ...), for the scene filler. Null for other types.
	/// </summary>
	internal static class DefaultControls
	{
		static T Part<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go.AddComponent<T>();
		}

		internal static Component Build(GameObject go, System.Type type)
		{
			if (type == typeof(Button))
			{
				Image image = go.AddComponent<Image>();
				Button button = go.AddComponent<Button>();
				button.targetGraphic = image;
				Part<Text>(go, "Text");
				return button;
			}
			if (type == typeof(InputField))
			{
				Image image = go.AddComponent<Image>();
				InputField field = go.AddComponent<InputField>();
				field.targetGraphic = image;
				field.placeholder = Part<Text>(go, "Placeholder");
				field.textComponent = Part<Text>(go, "Text");
				return field;
			}
			if (type == typeof(Toggle))
			{
				Toggle toggle = go.AddComponent<Toggle>();
				Image background = Part<Image>(go, "Background");
				toggle.targetGraphic = background;
				toggle.graphic = Part<Image>(background.gameObject, "Checkmark");
				toggle.graphic.enabled = false;
				Part<Text>(go, "Label");
				return toggle;
			}
			if (type == typeof(Dropdown))
			{
				Image image = go.AddComponent<Image>();
				Dropdown dropdown = go.AddComponent<Dropdown>();
				dropdown.targetGraphic = image;
				dropdown.captionText = Part<Text>(go, "Label");
				return dropdown;
			}
			if (type == typeof(ScrollRect))
			{
				ScrollRect scroll = go.AddComponent<ScrollRect>();
				RectTransform viewport = Part<Image>(go, "Viewport").rectTransform;
				scroll.content = (RectTransform)new GameObject("Content").transform;
				scroll.content.SetParent(viewport, false);
				return scroll;
			}
			return null;
		}
	}
}
