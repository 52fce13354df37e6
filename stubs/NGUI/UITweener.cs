// Replacement for NGUI's UITweener (base of the Tween* components), written for this project from its
// callers: from/to per subclass, duration, delay, style, enabled, ResetToBeginning, onFinished /
// AddOnFinished. While enabled it advances each frame (unscaled time when ignoreTimeScale, as NGUI's
// default), waits `delay` after it starts, samples from -> to, and at the end of a Once tween samples
// `to`, disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// Position along the tween, 0 = from, 1 = to.
	[System.NonSerialized] float mFactor;
	// +1 towards `to`, -1 back (PingPong's second half).
	[System.NonSerialized] float mDirection = 1f;
	[System.NonSerialized] bool mStarted;
	[System.NonSerialized] float mDelayLeft;

	public void AddOnFinished(EventDelegate del)
	{
		onFinished.Add(del);
	}

	// Back to `from`; the delay applies again when it next runs.
	public void ResetToBeginning()
	{
		mStarted = false;
		mDirection = 1f;
		mFactor = 0f;
		Sample(mFactor, false);
	}

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
			mFactor = Mathf.Clamp01(mFactor);
		}

		if (style == Style.Once && mFactor >= 1f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	// Applies the value at this factor to the target.
	protected abstract void OnUpdate(float factor, bool isFinished);
}
