using UnityEngine;

/// <summary>
/// 界面动画：在物体上放一个 NGUI 补间，结束时把回调方法发给回调物体
/// </summary>
public class MHAnimate
{
	public static TweenPosition moveTo(GameObject _target, GameObject _callbackObj, string _callback, Vector3 _from, Vector3 _to, float _duration, UITweener.Method _method = UITweener.Method.Linear, UITweener.Style _style = UITweener.Style.Once)
	{
		TweenPosition tween = begin<TweenPosition>(_target, _callbackObj, _callback, _duration, _method, _style);
		tween.from = _from;
		tween.to = _to;
		return tween;
	}

	public static TweenColor fadeTo(GameObject _target, GameObject _callbackObj, string _callback, Color _from, Color _to, float _duration)
	{
		TweenColor tween = begin<TweenColor>(_target, _callbackObj, _callback, _duration, UITweener.Method.Linear, UITweener.Style.Once);
		tween.from = _from;
		tween.to = _to;
		return tween;
	}

	public static TweenScale scaleTo(GameObject _target, GameObject _callbackObj, string _callback, Vector3 _from, Vector3 _to, float _duration, UITweener.Method _method)
	{
		TweenScale tween = begin<TweenScale>(_target, _callbackObj, _callback, _duration, _method, UITweener.Style.Once);
		tween.from = _from;
		tween.to = _to;
		return tween;
	}

	// 闪烁：透明度在两个值之间往返
	public static TweenAlpha blink(GameObject _target, GameObject _callbackObj, string _callback, float _from, float _to, float _duration, UITweener.Method _method, UITweener.Style _style)
	{
		TweenAlpha tween = begin<TweenAlpha>(_target, _callbackObj, _callback, _duration, _method, _style);
		tween.from = _from;
		tween.to = _to;
		return tween;
	}

	static T begin<T>(GameObject _target, GameObject _callbackObj, string _callback, float _duration, UITweener.Method _method, UITweener.Style _style) where T : UITweener
	{
		T tween = UITweener.Begin<T>(_target, _duration);
		tween.method = _method;
		tween.style = _style;
		tween.eventReceiver = _callbackObj;
		tween.callWhenFinished = _callback;
		return tween;
	}
}
