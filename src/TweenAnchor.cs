/// <summary>
/// Slides an NGUI widget along one axis between the `from` and `to` anchor offsets at `step` units
/// per second, keeping its width or height unchanged. Start records the travel direction and the
/// widget's span and marks it as resting at `from`. Play and PlayReverse choose a direction, clear
/// both position flags and fire the begin callback. Update then shifts the widget's two anchors on
/// that axis each frame until the left or bottom anchor comes within one frame's step of the
/// target. At that point it snaps onto the target, sets `isOnTo` or `isOnFrom`, stops and fires the
/// end callback.
/// </summary>
public class TweenAnchor : UnityEngine.MonoBehaviour
{
	public int from;
	public int to;
	public float step;
	public bool playOnStart;
	public bool inYAxis = true;
	private bool fromIsBigger;
	/// <summary>
	/// Start overwrites this with `playOnStart`, so the default only matters if Update runs before
	/// Start.
	/// </summary>
	private bool isPlaying = true;
	private bool reverse;
	public bool isOnFrom;
	public bool isOnTo;
	/// <summary>
	/// The widget's width (horizontal) or height (vertical) in anchor offsets, captured once in
	/// Start so every snap restores the same size.
	/// </summary>
	private int differenceAnchors = 0;
	public UIWidget anchor;
	public TweenAnchor.onEndTween OnFinishTween;
	public TweenAnchor.onBeginTween OnBeginTween;

	public delegate void onBeginTween();

	public delegate void onEndTween();

	public void Play()
	{
		this.reverse = false;
		this.isPlaying = true;
		this.isOnTo = false;
		this.isOnFrom = false;
		this.TriggerBeginTween();
	}

	public void PlayReverse()
	{
		this.reverse = true;
		this.isPlaying = true;
		this.isOnTo = false;
		this.isOnFrom = false;
		this.TriggerBeginTween();
	}

	private void Start()
	{
		this.isPlaying = this.playOnStart;
		this.reverse = false;
		this.anchor = base.GetComponent<UIWidget>();
		this.isOnTo = false;
		this.isOnFrom = true;
		if (this.from > this.to)
		{
			this.fromIsBigger = true;
		}
		if (!this.inYAxis)
		{
			this.differenceAnchors = UnityEngine.Mathf.Abs(this.anchor.leftAnchor.absolute - this.anchor.rightAnchor.absolute);
		}
		else if (this.inYAxis)
		{
			this.differenceAnchors = UnityEngine.Mathf.Abs(this.anchor.bottomAnchor.absolute - this.anchor.topAnchor.absolute);
		}
	}

	private void Update()
	{
		int leftAbsolute = this.anchor.leftAnchor.absolute;
		int bottomAbsolute = this.anchor.bottomAnchor.absolute;
		int offset = 0;
		bool shouldMove = false;
		// The float is truncated toward zero, but never below 1: a step of 300 at deltaTime 0.016
		// gives 4.8, so the widget moves 4 this frame, and a step of 30 moves it 1.
		int frameStep = UnityEngine.Mathf.Max(1, (int)(this.step * UnityEngine.Time.deltaTime));
		if (this.isPlaying)
		{
			if (!this.reverse)
			{
				// Each arrival test allows one frame step of slack so the widget stops instead of
				// overshooting. For example, with from 0, to 100 and frameStep 4, a left anchor at
				// 96 satisfies 96 >= 96 and snaps to 100.
				if (!this.inYAxis && this.fromIsBigger && leftAbsolute <= this.to + frameStep)
				{
					this.isPlaying = false;
					// The left anchor is placed on the target and the right anchor one span beyond
					// it.
					this.anchor.leftAnchor.absolute = this.to;
					this.anchor.rightAnchor.absolute = this.to + this.differenceAnchors;
					this.isOnTo = true;
					this.TriggerEndTween();
				}
				else if (!this.inYAxis && !this.fromIsBigger && leftAbsolute >= this.to - frameStep)
				{
					this.isPlaying = false;
					this.anchor.leftAnchor.absolute = this.to;
					this.anchor.rightAnchor.absolute = this.to + this.differenceAnchors;
					this.isOnTo = true;
					this.TriggerEndTween();
				}
				else if (this.inYAxis && this.fromIsBigger && bottomAbsolute <= this.to + frameStep)
				{
					this.isPlaying = false;
					this.anchor.topAnchor.absolute = this.to + this.differenceAnchors;
					this.anchor.bottomAnchor.absolute = this.to;
					this.isOnTo = true;
					this.TriggerEndTween();
				}
				else if (this.inYAxis && !this.fromIsBigger && bottomAbsolute >= this.to - frameStep)
				{
					this.isPlaying = false;
					this.anchor.topAnchor.absolute = this.to + this.differenceAnchors;
					this.anchor.bottomAnchor.absolute = this.to;
					this.isOnTo = true;
					this.TriggerEndTween();
				}
				else if (!this.fromIsBigger)
				{
					// Moving toward a larger `to` needs a positive offset; the reverse branches
					// below flip the signs.
					offset = frameStep;
					shouldMove = true;
				}
				else if (this.fromIsBigger)
				{
					offset = -frameStep;
					shouldMove = true;
				}
			}
			else if (!this.inYAxis && this.fromIsBigger && leftAbsolute >= this.from - frameStep)
			{
				// Reverse play mirrors the forward tests, using `from` as the target and setting
				// `isOnFrom` on arrival.
				this.isPlaying = false;
				this.anchor.leftAnchor.absolute = this.from;
				this.anchor.rightAnchor.absolute = this.from + this.differenceAnchors;
				this.isOnFrom = true;
				this.TriggerEndTween();
			}
			else if (!this.inYAxis && !this.fromIsBigger && leftAbsolute <= this.from + frameStep)
			{
				this.isPlaying = false;
				this.anchor.leftAnchor.absolute = this.from;
				this.anchor.rightAnchor.absolute = this.from + this.differenceAnchors;
				this.isOnFrom = true;
				this.TriggerEndTween();
			}
			else if (this.inYAxis && this.fromIsBigger && bottomAbsolute >= this.from - frameStep)
			{
				this.isPlaying = false;
				this.anchor.topAnchor.absolute = this.from + this.differenceAnchors;
				this.anchor.bottomAnchor.absolute = this.from;
				this.isOnFrom = true;
				this.TriggerEndTween();
			}
			else if (this.inYAxis && !this.fromIsBigger && bottomAbsolute <= this.from + frameStep)
			{
				this.isPlaying = false;
				this.anchor.topAnchor.absolute = this.from + this.differenceAnchors;
				this.anchor.bottomAnchor.absolute = this.from;
				this.isOnFrom = true;
				this.TriggerEndTween();
			}
			else if (!this.fromIsBigger)
			{
				offset = -frameStep;
				shouldMove = true;
			}
			else if (this.fromIsBigger)
			{
				offset = frameStep;
				shouldMove = true;
			}
			// Both anchors on the axis get the same offset, so the widget moves without changing
			// size.
			if (!this.inYAxis && shouldMove)
			{
				this.anchor.leftAnchor.absolute += offset;
				this.anchor.rightAnchor.absolute += offset;
			}
			else if (this.inYAxis && shouldMove)
			{
				this.anchor.topAnchor.absolute += offset;
				this.anchor.bottomAnchor.absolute += offset;
			}
		}
	}

	/// <summary>
	/// Jumps straight back without touching `isPlaying` or the position flags and fires no
	/// callbacks. In the vertical case, `isOnFrom` decides which anchor receives `from`.
	/// </summary>
	public void resetToStart()
	{
		if (!this.inYAxis)
		{
			this.anchor.leftAnchor.absolute = this.from;
			this.anchor.rightAnchor.absolute = this.from + this.differenceAnchors;
		}
		else if (this.isOnFrom)
		{
			this.anchor.topAnchor.absolute = this.from;
			this.anchor.bottomAnchor.absolute = this.from + this.differenceAnchors;
		}
		else
		{
			this.anchor.topAnchor.absolute = this.from + this.differenceAnchors;
			this.anchor.bottomAnchor.absolute = this.from;
		}
	}

	public void TriggerEndTween()
	{
		// Handlers run synchronously inside Update or Play, so a handler that calls Play or
		// PlayReverse takes effect at once.
		if (this.OnFinishTween != null)
		{
			this.OnFinishTween();
		}
	}

	public void TriggerBeginTween()
	{
		if (this.OnBeginTween != null)
		{
			this.OnBeginTween();
		}
	}
}
