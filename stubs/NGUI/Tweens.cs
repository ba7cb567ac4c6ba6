// Stand-in for NGUI's tweens: a tween moves its value from 'from' to 'to' over its duration, frame by
// frame in unscaled time as NGUI's do, then sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor, mDirection = 1f;

	/// <summary>The tween of this kind on the object (added when it has none), started from the beginning.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>() ?? go.AddComponent<T>();
		tw.duration = duration;
		tw.method = Method.Linear;
		tw.style = Style.Once;
		tw.eventReceiver = null;
		tw.callWhenFinished = null;
		tw.mFactor = 0f;
		tw.mDirection = 1f;
		tw.enabled = true;
		return tw;
	}

	void Update()
	{
		mFactor += (duration > 0f ? Realtime.deltaTime / duration : 1f) * mDirection;
		if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		if (style == Style.Once && mFactor >= 1f)
		{
			OnUpdate(Ease(1f));
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else OnUpdate(Ease(Mathf.Clamp01(mFactor)));
	}

	float Ease(float v)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
			case Method.EaseOut: return Mathf.Sin(0.5f * Mathf.PI * v);
			case Method.EaseInOut: return v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
			case Method.BounceIn: return Bounce(v);
		}
		return v;
	}

	static float Bounce(float v)
	{
		if (v < 0.363636f) return 7.5625f * v * v;
		if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
		if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
		v -= 0.9545454f;
		return 7.5625f * v * v + 0.984375f;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

/// <summary>Fades the object's widget (the first in its children, as NGUI's does).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}
