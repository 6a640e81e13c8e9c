// Stand-in for iTween: ScaleTo, ScaleFrom and PunchScale change localScale over scaled time, then the component destroys itself.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
	}

	public static class Defaults
	{
		public static EaseType easeType = EaseType.easeOutExpo;
	}

	[SerializeField] Vector3 mFrom;
	[SerializeField] Vector3 mTo;
	[SerializeField] float mTime;
	[SerializeField] float mElapsed;
	[SerializeField] EaseType mEase;
	[SerializeField] bool mPunch;
	bool mStopped;
	iTween mNext;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Begin(target, target.transform.localScale, scale, time, false);
	}

	// Starts at scale at once and returns to the current scale.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 current = target.transform.localScale;
		target.transform.localScale = scale;
		Begin(target, scale, current, time, false);
	}

	// Swings out by amount and back to the current scale.
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Begin(target, target.transform.localScale, amount, time, true);
	}

	// One scale tween per object: a new one replaces the running one.
	static void Begin(GameObject target, Vector3 from, Vector3 to, float time, bool punch)
	{
		iTween t = target.GetComponent<iTween>();
		while (t != null && t.mStopped && t.mNext != null)
		{
			t = t.mNext;
		}
		if (t == null || t.mStopped)
		{
			iTween added = target.AddComponent<iTween>();
			if (t != null)
			{
				t.mNext = added;
			}
			t = added;
		}
		t.mFrom = from;
		t.mTo = to;
		t.mTime = time;
		t.mElapsed = 0f;
		t.mEase = Defaults.easeType;
		t.mPunch = punch;
	}

	void Update()
	{
		if (mStopped)
		{
			return;
		}
		mElapsed += Time.deltaTime;
		float p = mTime > 0f ? mElapsed / mTime : 1f;
		if (p >= 1f)
		{
			transform.localScale = mPunch ? mFrom : mTo;
			Stop();
			return;
		}
		if (mPunch)
		{
			transform.localScale = mFrom + mTo * (float)Math.Sin(Math.PI * p);
		}
		else
		{
			transform.localScale = Vector3.LerpUnclamped(mFrom, mTo, Ease(mEase, p));
		}
	}

	static float Ease(EaseType ease, float p)
	{
		if (ease == EaseType.easeOutExpo)
		{
			return 1f - (float)Math.Pow(2.0, -10.0 * p);
		}
		return p * p * (3f - 2f * p);
	}

	// Deactivated: stops where it is, so reactivating does not resume it.
	void OnDisable()
	{
		Stop();
	}

	void Stop()
	{
		if (!mStopped)
		{
			mStopped = true;
			Destroy(this);
		}
	}
}
