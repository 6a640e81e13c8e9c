// Stand-in for NGUI's UITweener: a factor 0..1 moved on unscaled time while enabled, shaped by a curve and sampled into the target.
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
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] float mFactor;
	[SerializeField] bool mForward = true;

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	// Back to the start of the current direction, shown at once.
	public void ResetToBeginning()
	{
		mFactor = mForward ? 0f : 1f;
		Sample();
	}

	// Runs only while enabled and active: an enabled tween plays when its object becomes active.
	void Update()
	{
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		mFactor += mForward ? step : -step;
		if (style == Style.Once)
		{
			if (mFactor >= 1f || mFactor <= 0f)
			{
				mFactor = Mathf.Clamp01(mFactor);
				Sample();
				enabled = false;
				EventDelegate.Execute(onFinished);
				return;
			}
		}
		else if (style == Style.Loop)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mFactor = Mathf.Clamp01(mFactor);
			mForward = !mForward;
		}
		Sample();
	}

	void Sample()
	{
		OnSample(animationCurve != null ? animationCurve.Evaluate(mFactor) : mFactor);
	}

	// Puts the shaped factor (0 is from, 1 is to) into the target.
	protected abstract void OnSample(float f);
}
