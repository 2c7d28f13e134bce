// Stand-in for the NGUI UI library: UIDragDropItem. Pressed and dragged through UICamera, it starts dragging
// (OnDragDropStart: collider off, parent remembered), follows the drag (OnDragDropMove) and, released, hands the
// object under the touch to OnDragDropRelease, which puts the item back under its parent.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	public bool cloneOnDrag;

	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIRoot mRoot;
	protected bool mDragging;

	protected void Cache()
	{
		if (mTrans == null) mTrans = transform;
		if (mCollider == null) mCollider = GetComponent<Collider>();
	}

	protected virtual void OnPress(bool isPressed) { Cache(); }

	protected virtual void OnDragStart()
	{
		if (enabled) StartDragging();
	}

	// Starts the drag on this item, or with cloneOnDrag on a copy beside it, which is destroyed when released;
	// the touch's drag follows the dragged one from now on.
	protected virtual void StartDragging()
	{
		Cache();
		if (mDragging) return;
		UIDragDropItem item = this;
		if (cloneOnDrag)
		{
			GameObject clone = NGUITools.AddChild(transform.parent != null ? transform.parent.gameObject : null, gameObject);
			clone.transform.localPosition = transform.localPosition;
			item = clone.GetComponent<UIDragDropItem>();
			item.Cache();
		}
		item.mDragging = true;
		if (UICamera.currentTouch != null) UICamera.currentTouch.dragged = item.gameObject;
		item.OnDragDropStart();
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!mDragging || !enabled) return;
		float k = mRoot != null ? mRoot.pixelSizeAdjustment : 1f;
		OnDragDropMove(delta * k);
	}

	protected virtual void OnDragEnd()
	{
		if (!enabled) return;
		StopDragging(UICamera.hoveredObject);
	}

	public void StopDragging(GameObject go)
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(go);
	}

	protected virtual void OnDragDropStart()
	{
		Cache();
		if (mCollider != null) mCollider.enabled = false;
		mParent = mTrans.parent;
		mRoot = mParent != null ? NGUITools.FindInParents<UIRoot>(mParent.gameObject) : null;
		TweenPosition tp = GetComponent<TweenPosition>();
		if (tp != null) tp.enabled = false;
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	// surface: the object the item was dropped on (null or the fall-through object when over nothing).
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		Cache();
		if (cloneOnDrag) { Destroy(gameObject); return; }
		if (mCollider != null) mCollider.enabled = true;
		if (mParent != null && mTrans.parent != mParent) mTrans.parent = mParent;
	}
}
