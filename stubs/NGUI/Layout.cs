// Stand-in for the NGUI UI library: UIPanel, UIRoot and UIAnchor. Panels hold alpha and depth, the root its
// scaling, the anchor keeps its object at its place; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	// The clipped area's size in UI pixels; (0,0) means no clipping: the panel sees the whole screen.
	public Vector2 clipSize;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }

	public float width => anchoredX ? Span(leftAnchor, rightAnchor, true) : clipSize.x > 0 ? clipSize.x : ScreenSize().x;
	public float height => anchoredY ? Span(bottomAnchor, topAnchor, false) : clipSize.y > 0 ? clipSize.y : ScreenSize().y;

	Vector2 ScreenSize() => SizeOf(null);
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	bool FixedHeight => scalingStyle == Scaling.FixedSize || (scalingStyle == Scaling.FixedSizeOnMobiles && Application.isMobilePlatform);

	// The UI's height in virtual pixels: the fixed height, or the screen's kept between the minimum and maximum.
	public int activeHeight => FixedHeight ? manualHeight : Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);

	// UI pixels per screen pixel.
	public float pixelSizeAdjustment => GetPixelSizeAdjustment(Screen.height);
	public float GetPixelSizeAdjustment(int height) => (float)activeHeight / Mathf.Max(2, height);

	public static void Broadcast(string funcName)
	{
		foreach (UIRoot r in FindObjectsOfType<UIRoot>()) r.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot r in FindObjectsOfType<UIRoot>()) r.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}

// Keeps its object on a side of its container. There is no layout here: the place it keeps is where the object
// stood when the anchor started; while the anchor is enabled it puts the object back there every frame (an item
// dragged with its anchor off returns when the anchor is enabled again).
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera;
	public GameObject container;
	public Side side = Side.Center;
	public bool runOnlyOnce;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;

	Vector3 mHome;
	bool mHasHome;

	void Start() { Remember(); }
	void OnDisable() { Remember(); }
	void Remember() { if (!mHasHome) { mHasHome = true; mHome = transform.localPosition; } }

	void Update()
	{
		Remember();
		transform.localPosition = mHome;
		if (runOnlyOnce) enabled = false;
	}
}
