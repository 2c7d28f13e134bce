// Stand-in for the NGUI UI library: UIPanel, UIRoot and UIAnchor. Panels hold alpha, the root its
// scaling, the anchor keeps its object at its place; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }

	// No clipping: the panel sees the whole screen unless anchored.
	public float width => anchoredX ? Span(leftAnchor, rightAnchor, true) : ScreenSize().x;
	public float height => anchoredY ? Span(bottomAnchor, topAnchor, false) : ScreenSize().y;

	Vector2 ScreenSize() => SizeOf(null);
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	// The UI's height in virtual pixels: the screen's, kept between 320 and 1536 (pixel-perfect scaling).
	public int activeHeight => Mathf.Clamp(Screen.height, 320, 1536);

	// UI pixels per screen pixel.
	public float pixelSizeAdjustment => (float)activeHeight / Mathf.Max(2, Screen.height);

	public static void Broadcast(string funcName)
	{
		foreach (UIRoot r in FindObjectsOfType<UIRoot>()) r.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}

// Keeps its object where it is. There is no layout here: the place it keeps is where the object
// stood when the anchor started; while the anchor is enabled it puts the object back there every frame (an item
// dragged with its anchor off returns when the anchor is enabled again).
public class UIAnchor : MonoBehaviour
{
	Vector3 mHome;
	bool mHasHome;

	void Start() { Remember(); }
	void OnDisable() { Remember(); }
	void Remember() { if (!mHasHome) { mHasHome = true; mHome = transform.localPosition; } }

	void Update()
	{
		Remember();
		transform.localPosition = mHome;
	}
}
