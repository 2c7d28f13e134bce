// Stand-in for the NGUI UI library: the controls that react to UICamera's events. UIButtonColor, UIButton,
// UIButtonMessage, UIToggle, UIPopupList, UIInput, UISlider, with their onChange/onClick lists.
using System.Collections.Generic;
using UnityEngine;

// Colours its widget for its state (normal, hover, pressed); the change is immediate.
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

	protected Color mDefaultColor;
	protected bool mInitDone;
	protected State mState = State.Normal;
	protected UIWidget mWidget;

	public virtual bool isEnabled => enabled;

	protected void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		mWidget = GetComponent<UIWidget>();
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

	void OnHover(bool isOver) { if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) Send(); }
	void OnPress(bool isPressed) { if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send(); }
	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// A check box. Before Start, value sets startsActive; Start applies it and runs onChange.
public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get => mStarted ? mIsActive : startsActive;
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value);
		}
	}

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (mIsActive == state) return;
		mIsActive = state;
		EventDelegate.Execute(onChange);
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

// A text field: value (shown on label when set, else defaultText).
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public Color caretColor = new Color(1f, 1f, 1f, 0.8f);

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
		}
	}

	void Show() { if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue; }
}

// A slider: value from 0 to 1; a change runs onChange. Its thumb, dragged, follows the finger across its widget.
public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	void OnDrag(Vector2 delta) => value += delta.x / GetComponent<UIWidget>().width;

	float mValue = 1f;

	public float value
	{
		get => mValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
