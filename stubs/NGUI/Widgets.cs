// Stand-in for the NGUI UI library: UIRect (anchors), UIWidget, UILabel, UISprite, UITexture and NGUIText.
// Widgets hold their state (colour, alpha, size, depth, pivot, text, sprite, texture); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// One side of a rectangle: the target it hangs from, the point of the target's side (0..1) and a pixel offset.
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative) { this.relative = relative; }
		public void Set(Transform target, float relative, float absolute) { this.target = target; this.relative = relative; this.absolute = Mathf.FloorToInt(absolute + 0.5f); }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	// The alpha seen on screen: this one times every rectangle above it.
	public virtual float finalAlpha
	{
		get
		{
			Transform p = transform.parent;
			UIRect up = p != null ? NGUITools.FindInParents<UIRect>(p.gameObject) : null;
			return up != null ? alpha * up.finalAlpha : alpha;
		}
	}

	internal bool anchoredX => leftAnchor.target != null && rightAnchor.target != null;
	internal bool anchoredY => bottomAnchor.target != null && topAnchor.target != null;

	// Hangs all four sides from go: left and bottom from its left/bottom side, right and top from its right/top side,
	// each moved by the pixel offset given.
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		rightAnchor.Set(t, 1f, right);
		bottomAnchor.Set(t, 0f, bottom);
		topAnchor.Set(t, 1f, top);
	}

	// Sizes follow the anchors whenever they are read, so there is nothing to reset or apply here.
	public void ResetAnchors() { }
	public void UpdateAnchors() { }

	static int depthGuard;
	// The size in UI pixels of what an anchor hangs from: a widget, a panel's view, else the screen under the root.
	internal static Vector2 SizeOf(Transform t)
	{
		if (t != null && depthGuard < 16)
		{
			depthGuard++;
			try
			{
				UIWidget w = t.GetComponent<UIWidget>();
				if (w != null) return new Vector2(w.width, w.height);
				UIPanel p = t.GetComponent<UIPanel>();
				if (p != null) return new Vector2(p.width, p.height);
			}
			finally { depthGuard--; }
		}
		UIRoot root = t != null ? NGUITools.FindInParents<UIRoot>(t.gameObject) : null;
		if (root == null) root = FindObjectOfType<UIRoot>();
		float h = root != null ? root.activeHeight : Screen.height;
		return new Vector2(h * Screen.width / Mathf.Max(1, Screen.height), h);
	}

	internal static int Span(AnchorPoint lo, AnchorPoint hi, bool x)
	{
		Vector2 a = SizeOf(lo.target), b = SizeOf(hi.target);
		float from = (x ? a.x : a.y) * lo.relative + lo.absolute;
		float to = (x ? b.x : b.y) * hi.relative + hi.absolute;
		return Mathf.Max(0, Mathf.RoundToInt(to - from));
	}
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100, mHeight = 100, mDepth;

	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set => mColor.a = value; }
	public Pivot pivot { get => mPivot; set => mPivot = value; }
	public int depth { get => mDepth; set => mDepth = value; }

	// Anchored on both sides, the size follows the anchors; setting it then moves the right/top anchor.
	public int width
	{
		get { if (anchoredX) return Span(leftAnchor, rightAnchor, true); return mWidth; }
		set { int v = Mathf.Max(2, value); if (anchoredX) rightAnchor.absolute += v - width; mWidth = v; }
	}
	public int height
	{
		get { if (anchoredY) return Span(bottomAnchor, topAnchor, false); int c = ContentHeight(); return c >= 0 ? c : mHeight; }
		set { int v = Mathf.Max(2, value); if (anchoredY) topAnchor.absolute += v - height; mHeight = v; }
	}

	// A height that comes from the content (a label's text); -1 when the widget's own height holds.
	protected virtual int ContentHeight() => -1;

	// The pivot as a fraction of the size, from the bottom-left corner.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	// The drawn rectangle (left, bottom, right, top) around the pivot, in the widget's own space.
	public Vector4 drawingDimensions
	{
		get
		{
			Vector2 p = pivotOffset;
			float w = width, h = height, x0 = -p.x * w, y0 = -p.y * h;
			return new Vector4(x0, y0, x0 + w, y0 + h);
		}
	}

	// Shown: enabled, active, and not faded out by its own or a parent's alpha.
	public bool isVisible => enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Right }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeHeight }

	string mText = "";
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Overflow overflowMethod = Overflow.ShrinkContent;

	public string text { get => mText; set => mText = value ?? ""; }

	// No font is drawn: a glyph counts half the font size wide and a line the font size high.
	float GlyphWidth => fontSize * 0.5f;
	protected override int ContentHeight()
	{
		if (overflowMethod != Overflow.ResizeHeight) return -1;
		float w = Mathf.Max(1, width);
		int lines = 0;
		foreach (string line in mText.Split('\n')) lines += Mathf.Max(1, Mathf.CeilToInt(line.Length * GlyphWidth / w));
		return Mathf.Max(2, lines * fontSize);
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
