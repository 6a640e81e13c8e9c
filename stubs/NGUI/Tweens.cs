// Stand-in for NGUI's TweenScale, TweenPosition and TweenWidth: from and to, sampled into the transform or the widget.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnSample(float f)
	{
		transform.localScale = Vector3.LerpUnclamped(from, to, f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnSample(float f)
	{
		transform.localPosition = Vector3.LerpUnclamped(from, to, f);
	}
}

public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnSample(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.width = Mathf.RoundToInt(from + (to - from) * f);
		}
	}
}
