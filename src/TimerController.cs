/*
 * Runs TimerTask objects from one object that persists across scene loads. Each frame, every task
 * gains the frame's delta time. When a task's accumulated time reaches its interval, its callback
 * fires with its param. A task is dropped when its owner is destroyed or its repeat count runs
 * out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 定时器：每帧推进所有定时任务，时间到了就触发
/// </summary>
public class TimerController : MonoBehaviour
{
	private static TimerController mInstance;
	private List<TimerTask> mTaskList = new List<TimerTask>();

	public static TimerController getInstance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameObject("TimerController").AddComponent<TimerController>();
				DontDestroyOnLoad(mInstance.gameObject);
			}
			return mInstance;
		}
	}

	void Awake()
	{
		mInstance = this;
	}

	public void addTimerTask(TimerTask _task)
	{
		if (!mTaskList.Contains(_task))
		{
			mTaskList.Add(_task);
		}
	}

	public void removeTimerTask(TimerTask _task)
	{
		mTaskList.Remove(_task);
	}

	void Update()
	{
		// The loop walks a copy of the list, so callbacks can add or remove tasks during it.
		foreach (TimerTask task in mTaskList.ToArray())
		{
			// 所属物体已销毁的任务不再触发
			if (task.mOwner == null)
			{
				mTaskList.Remove(task);
				continue;
			}
			task.mTime += Time.deltaTime;
			// The Contains check skips a task that an earlier callback removed in this same frame.
			if (task.mTime < task.mInterval || !mTaskList.Contains(task))
			{
				continue;
			}
			// The leftover time is kept: with an interval of 5, an accumulated 5.3 becomes 0.3. A
			// task fires at most once per frame.
			task.mTime -= task.mInterval;
			// A repeat of -1 or 0 never counts down; a repeat of 2 fires twice. The task is
			// removed before its last callback, so that callback can add it again.
			if (task.mRepeat > 0 && --task.mRepeat == 0)
			{
				mTaskList.Remove(task);
			}
			task.mReceiveEvent(task.mParam);
		}
	}
}
