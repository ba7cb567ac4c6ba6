/*
 * Holds the values TimerController reads and changes each frame: mTime accumulates seconds, and
 * mRepeat counts down the firings left.
 */
using UnityEngine;

/// <summary>
/// 定时任务：每隔 mInterval 秒调用一次回调，mRepeat 为 -1 时一直重复，直到被移除
/// </summary>
public class TimerTask
{
	public delegate void ReceiveEvent(object _obj);

	public GameObject mOwner;
	public ReceiveEvent mReceiveEvent;
	public float mInterval;
	public int mRepeat;
	public object mParam;
	public float mTime = 0;

	/// <summary>
	/// By default the task fires every 5 seconds, repeats without end and carries no param.
	/// </summary>
	public TimerTask(GameObject _owner, ReceiveEvent _receiveEvent, float _interval = 5, int _repeat = -1, object _param = null)
	{
		mOwner = _owner;
		mReceiveEvent = _receiveEvent;
		mInterval = _interval;
		mRepeat = _repeat;
		mParam = _param;
	}
}
