// Stand-in for the NGUI UI library: UICamera, which delivers touches to the UI objects as NGUI does: OnPress(true),
// OnPress(false) and OnClick for a tap; OnPress, OnDragStart, OnDrag, OnDragOver, OnDragEnd and OnDrop for a drag;
// each sent by SendMessage to the object touched (or dragged), with currentTouch, hoveredObject and current set.
// The host-facing part (not NGUI's API): Tap, TapAt, Drag, ResetState. They deliver inside a frame (as NGUI does
// from UICamera's Update): a level load or Destroy asked for by a handler takes effect when the event is done.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos, lastPos, delta, totalDelta;
		public GameObject last, current, pressed, dragged;
		public float pressTime, clickTime;
		public bool dragStarted;
	}

	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static UICamera current;
	public static Camera currentCamera;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	// Receives the events that hit nothing (as NGUI's fallThrough); a drop over nothing lands on it.
	public static GameObject fallThrough;
	// Gets a copy of every event sent.
	public static GameObject genericEventHandler;
	public static Vector3 lastTouchPosition;
	public static RaycastHit lastHit;
	public static bool isDragging;

	public LayerMask eventReceiverMask = -1;

	public Camera cachedCamera => GetComponent<Camera>();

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

	// The UI object under a screen point, seen through the enabled UICameras (the nearest collider hit), or null.
	public static GameObject Raycast(Vector3 screenPos)
	{
		lastTouchPosition = screenPos;
		foreach (UICamera uc in FindObjectsOfType<UICamera>())
		{
			if (!uc.enabled) continue;
			Camera cam = uc.cachedCamera;
			if (cam == null || !cam.enabled) continue;
			if (Physics.Raycast(cam.ScreenPointToRay(screenPos), out RaycastHit hit, Mathf.Infinity, uc.eventReceiverMask.value))
			{
				lastHit = hit;
				current = uc;
				currentCamera = cam;
				return hit.collider.gameObject;
			}
		}
		return null;
	}

	static MouseOrTouch Begin(GameObject go, Vector2 pos)
	{
		currentTouchID = 0;
		currentTouch = new MouseOrTouch { pos = pos, lastPos = pos, current = go, last = go, pressed = go, pressTime = Time.unscaledTime };
		if (current == null) { current = FindObjectOfType<UICamera>(); currentCamera = current != null ? current.cachedCamera : null; }
		hoveredObject = go;
		return currentTouch;
	}

	static void End()
	{
		currentTouch = null;
		currentTouchID = -1;
		isDragging = false;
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
		MouseOrTouch t = Begin(go, lastTouchPosition);
		Notify(go, "OnPress", true);
		if (selectedObject != go) { if (selectedObject != null) Notify(selectedObject, "OnSelect", false); selectedObject = go; Notify(go, "OnSelect", true); }
		Notify(t.pressed, "OnPress", false);
		t.clickTime = Time.unscaledTime;
		Notify(t.pressed, "OnClick", null);
		hoveredObject = null;
		End();
	}

	// Host-facing: a tap at a screen point on whatever UI object is there (fallThrough when nothing is).
	public static bool TapAt(Vector2 screenPos)
	{
		GameObject go = Raycast(screenPos);
		if (go == null) go = fallThrough;
		return go != null && Tap(go);
	}

	// Host-facing: presses item, drags it onto dropOn and lets go there, as NGUI sends it: OnPress(true),
	// OnDragStart, OnDrag(delta) and OnDragOver to the object under the finger, then OnDragEnd to the dragged object
	// (a UIDragDropItem releases on the object under the finger), OnPress(false) and OnDrop(dragged) on that object.
	// Dropped over nothing (dropOn null), fallThrough is under the finger. delta defaults to the move from the
	// dragged object to dropOn. False when item cannot take touches.
	public static bool Drag(GameObject item, GameObject dropOn, Vector2? delta = null)
	{
		if (!IsTouchable(item)) return false;
		EngineHost.RunInFrame(() => DeliverDrag(item, dropOn, delta));
		return true;
	}

	static void DeliverDrag(GameObject item, GameObject dropOn, Vector2? delta)
	{
		MouseOrTouch t = Begin(item, lastTouchPosition);
		t.dragged = item;
		Notify(item, "OnPress", true);

		isDragging = true;
		t.dragStarted = true;
		Notify(t.dragged, "OnDragStart", null);
		GameObject dragged = t.dragged;

		Vector2 d = delta ?? Offset(dragged, dropOn);
		t.delta = d;
		t.totalDelta += d;
		t.pos += d;
		Notify(dragged, "OnDrag", d);

		GameObject under = dropOn != null ? dropOn : fallThrough;
		hoveredObject = under;
		t.current = t.last = under;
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

	// Host-facing: clears NGUI's static state (touch, hovered/selected objects, fallThrough, the `current` of every
	// control and tween, the dragged items), for a fresh start between tests.
	public static void ResetState()
	{
		End();
		current = null; currentCamera = null; hoveredObject = null; selectedObject = null; fallThrough = null; genericEventHandler = null;
		lastTouchPosition = Vector3.zero; lastHit = default;
		UIButton.current = null; UIToggle.current = null; UIPopupList.current = null; UIInput.current = null; UISlider.current = null;
		UITweener.current = null;
		UIDragDropItem.draggedItems.Clear();
		Localization.Reset();
	}
}
