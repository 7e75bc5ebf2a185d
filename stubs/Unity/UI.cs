// Stand-in of the Unity engine: UnityEngine.Events and the UnityEngine.UI components that the scripts use.
// Own code written from the scripts' calls; nothing draws. As in Unity, a listener that throws is logged and
// the others still run.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.RemoveAll(c => c == call); }
		public void Invoke() { foreach (var call in calls.ToList()) Engine.Catch(() => call()); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.RemoveAll(c => c == call); }
		public void Invoke(T0 arg0) { foreach (var call in calls.ToList()) Engine.Catch(() => call(arg0)); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public struct ColorBlock
	{
		public Color pressedColor, disabledColor;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	/// <summary>Setting text fires onValueChanged when it changes; the host fires onEndEdit after typing.</summary>
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Text textComponent;
		string value = "";
		public string text
		{
			get { return value; }
			set
			{
				if (this.value == (value ?? "")) return;
				this.value = value ?? "";
				if (textComponent) textComponent.text = this.value;
				onValueChanged.Invoke(this.value);
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}
		public class DropdownEvent : UnityEvent<int> { }

		public List<OptionData> options = new List<OptionData>();
		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		int selected;

		/// <summary>The caption follows the chosen option.</summary>
		public int value
		{
			get { return selected; }
			set
			{
				// Unity's Dropdown returns early when the value is unchanged and clamps it into
				// the options. This setter stores any value as given and always fires
				// onValueChanged; only the caption update checks the range.
				selected = value;
				if (captionText && value >= 0 && value < options.Count) captionText.text = options[value].text;
				onValueChanged.Invoke(value);
			}
		}
	}
}
