// Stand-in for the NGUI UI library: UICamera, which delivers touches to the UI objects as NGUI does: OnPress(true),
// OnPress(false) and OnClick for a tap; OnPress, OnDragStart, OnDrag, OnDragOver, OnDragEnd and OnDrop for a drag;
// each sent by SendMessage to the object touched (or dragged), with currentTouch and hoveredObject set.
// The host-facing part (not NGUI's API): Tap, Drag, ResetState. They deliver inside a frame (as NGUI does
// from UICamera's Update): a level load or Destroy asked for by a handler takes effect when the event is done.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed, dragged;
	}

	public static MouseOrTouch currentTouch;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	// Gets a copy of every event sent.
	public static GameObject genericEventHandler;

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go && genericEventHandler.activeInHierarchy)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// A UI object takes touches when it is active and, if it has colliders, one of them is enabled
	// (frozen screens and disabled buttons turn their colliders off).
	public static bool IsTouchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider[] cs = go.GetComponents<Collider>();
		if (cs.Length == 0) return true;
		foreach (Collider c in cs) if (c.enabled) return true;
		return false;
	}

	static MouseOrTouch Begin(GameObject go)
	{
		currentTouch = new MouseOrTouch { pressed = go };
		hoveredObject = go;
		return currentTouch;
	}

	static void End()
	{
		currentTouch = null;
	}

	// Host-facing: a tap on go, as a finger down and up on it: OnPress(true), OnPress(false), OnClick.
	// False (nothing sent) when go cannot take touches (see IsTouchable).
	public static bool Tap(GameObject go)
	{
		if (!IsTouchable(go)) return false;
		EngineHost.RunInFrame(() => DeliverTap(go));
		return true;
	}

	static void DeliverTap(GameObject go)
	{
		MouseOrTouch t = Begin(go);
		Notify(go, "OnPress", true);
		if (selectedObject != go) { if (selectedObject != null) Notify(selectedObject, "OnSelect", false); selectedObject = go; Notify(go, "OnSelect", true); }
		Notify(t.pressed, "OnPress", false);
		Notify(t.pressed, "OnClick", null);
		hoveredObject = null;
		End();
	}

	// Host-facing: presses item, drags it onto dropOn and lets go there, as NGUI sends it: OnPress(true),
	// OnDragStart, OnDrag(delta) and OnDragOver to the object under the finger, then OnDragEnd to the dragged object
	// (a UIDragDropItem releases on the object under the finger), OnPress(false) and OnDrop(dragged) on that object.
	// Dropped over nothing (dropOn null), nothing is under the finger. delta defaults to the move from the
	// dragged object to dropOn. False when item cannot take touches.
	public static bool Drag(GameObject item, GameObject dropOn, Vector2? delta = null)
	{
		if (!IsTouchable(item)) return false;
		EngineHost.RunInFrame(() => DeliverDrag(item, dropOn, delta));
		return true;
	}

	static void DeliverDrag(GameObject item, GameObject dropOn, Vector2? delta)
	{
		MouseOrTouch t = Begin(item);
		t.dragged = item;
		Notify(item, "OnPress", true);

		Notify(t.dragged, "OnDragStart", null);
		GameObject dragged = t.dragged;

		Vector2 d = delta ?? Offset(dragged, dropOn);
		Notify(dragged, "OnDrag", d);

		GameObject under = dropOn;
		hoveredObject = under;
		if (under != null) Notify(under, "OnDragOver", dragged);
		Notify(t.dragged, "OnDragEnd", null);
		Notify(t.pressed, "OnPress", false);
		if (under != null) Notify(under, "OnDrop", t.dragged);
		hoveredObject = null;
		End();
	}

	static Vector2 Offset(GameObject dragged, GameObject target)
	{
		if (dragged == null || target == null) return Vector2.zero;
		Vector3 d = target.transform.position - dragged.transform.position;
		Transform p = dragged.transform.parent;
		if (p != null) d = p.InverseTransformVector(d);
		return new Vector2(d.x, d.y);
	}

	// Host-facing: clears NGUI's static state (touch, hovered/selected objects, the `current` of the button and the
	// popup list), for a fresh start between tests.
	public static void ResetState()
	{
		End();
		hoveredObject = null; selectedObject = null; genericEventHandler = null;
		UIButton.current = null; UIPopupList.current = null;
		Localization.Reset();
	}
}
