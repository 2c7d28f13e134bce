// Stand-in for the NGUI UI library: UITweener and TweenAlpha, TweenPosition, TweenScale. An enabled tween moves its
// value from `from` to `to` over `duration` seconds of the engine's frames, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;
	int mLastFrame = -1;

	// Factor change per second, its sign the direction of play.
	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	protected virtual void Start() { Update(); }

	protected virtual void Update()
	{
		if (mLastFrame == Time.frameCount) return;
		mLastFrame = Time.frameCount;

		mFactor += amountPerDelta * Time.unscaledDeltaTime;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor, false);
	}

	// Applies the value at factor (0..1).
	public void Sample(float factor, bool isFinished) => OnUpdate(Mathf.Clamp01(factor), isFinished);

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() => Play(true);

	// Plays from where it stands towards `to` (forward) or `from` (reverse).
	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	// Back to the start of the current direction, the value set there.
	public void ResetToBeginning()
	{
		mLastFrame = -1;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	// The tween of type T on go (added when missing), set to play forward over duration from the start.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mLastFrame = -1;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.enabled = true;
		return comp;
	}

	protected static T Finish<T>(T comp, float duration) where T : UITweener
	{
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

// Fades the widget or panel on its object (else the first one below it).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;
	bool mCached;
	float mValue = 1f;

	UIRect rect
	{
		get
		{
			if (!mCached || mRect == null) { mCached = true; mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>(); }
			return mRect;
		}
	}

	public float value
	{
		get { UIRect r = rect; return r != null ? r.alpha : mValue; }
		set { mValue = value; UIRect r = rect; if (r != null) r.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return Finish(comp, duration);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get => transform.localScale; set => transform.localScale = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}
