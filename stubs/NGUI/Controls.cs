// Stand-in for the NGUI UI library: the controls that react to UICamera's events. UIButtonColor, UIButton,
// UIButtonMessage, UIToggle, UIPopupList, UIInput, UISlider, each with its onChange/onClick list and `current`.
using System.Collections.Generic;
using UnityEngine;

// Colours the target widget for its state (normal, hover, pressed, disabled); the change is immediate.
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mDefaultColor;
	protected bool mInitDone;
	protected State mState = State.Normal;
	protected UIWidget mWidget;

	public State state { get => mState; set => SetState(value, false); }

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; if (mState == State.Normal) SetState(State.Normal, true); }
	}

	public virtual bool isEnabled { get => enabled; set => enabled = value; }

	protected void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	protected virtual void OnHover(bool isOver) { if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false); }
	protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false); }
	protected virtual void OnDisable() { if (mInitDone && mState != State.Normal) SetState(State.Normal, true); }

	public virtual void SetState(State s, bool instant)
	{
		Init();
		mState = s;
		if (mWidget == null) return;
		switch (s)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}
}

// A button: runs onClick when tapped while enabled; disabled, its collider is off so it cannot be tapped.
public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value; else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

// On its trigger (a tap by default) sends functionName to target (or to its own object), the button as argument.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnHover(bool isOver) { if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) Send(); }
	void OnPress(bool isPressed) { if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send(); }
	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		if (!includeChildren) { t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); return; }
		foreach (Transform child in t.GetComponentsInChildren<Transform>())
			child.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// A check box, or a radio button when group is not 0 (setting one on sets the others of its group off).
// Before Start, value sets startsActive; Start applies it and runs onChange.
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public bool instantTween;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get => mStarted ? mIsActive : startsActive;
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void Start()
	{
		if (mStarted) return;
		if (activeSprite != null) activeSprite.alpha = startsActive ? 1f : 0f;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in Object.FindObjectsOfType<UIToggle>())
				if (t != this && t.group == group && t.mStarted && t.mIsActive) t.Set(false);
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

// A drop-down list: value is the chosen item; a change runs onChange with current set. At Start it chooses the
// first item when none is chosen.
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public Color textColor = Color.white;
	public Color backgroundColor = Color.white;
	public Color highlightColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mSelectedItem;

	public string value
	{
		get => mSelectedItem;
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (value == null) return;
			UIPopupList before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	void Start()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0];
	}
}

// A text field: value (shown on label when set, else defaultText); onChange on each change, onSubmit on Submit.
public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	string mValue = "";
	string mDefaultText = "";

	public string defaultText { get => mDefaultText; set { mDefaultText = value ?? ""; Show(); } }

	public string value
	{
		get => mValue;
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			Show();
			Run(onChange);
		}
	}

	void Show() { if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue; }

	// The user pressed Enter.
	public void Submit() => Run(onSubmit);

	void Run(List<EventDelegate> list)
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(list);
		current = before;
	}
}

// A slider: value from 0 to 1 (in numberOfSteps steps when above 1); a change runs onChange with current set.
public class UISlider : MonoBehaviour
{
	public static UISlider current;

	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get => mValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (mValue == v) return;
			mValue = v;
			UISlider before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}
