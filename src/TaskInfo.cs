/*
 * Holds one task's table conditions and its saved progress records, matched by index, and advances
 * them by type. Progress is changed only in update, which writes strings back into the state
 * hashtables. TaskScoreInfo exposes mStates under another name, and GameTask wraps one TaskInfo.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 一个任务：类别、编号、名称，表里的条件 {Name, Number, Type} 和存档里对应的进度 {isFinish, Goal}
/// </summary>
public class TaskInfo
{
	public enum Category
	{
		Day,
		Score,
		Achievement,
		Activity,
	}

	public Category mCategory;
	public string mId;
	public string mName;
	public ArrayList mConditions = new ArrayList();
	public ArrayList mStates = new ArrayList();

	// 类型相符且未完成的条件：进度取较大值（不超过目标数），达到目标数即完成（isFinish "1"）
	public void update(string _typeId, int _value)
	{
		// Pairs stop at the shorter list.
		for (int i = 0; i < mConditions.Count && i < mStates.Count; i++)
		{
			Hashtable _condition = mConditions[i] as Hashtable;
			Hashtable _state = mStates[i] as Hashtable;
			// Skipped: a condition of another type, and a state that is finished ("1") or claimed
			// ("2").
			if (_condition == null || _state == null || _condition["Type"] == null || !_typeId.Equals(_condition["Type"].ToString()) || !"0".Equals(_state["isFinish"].ToString()))
				continue;
			float _number = float.Parse(_condition["Number"].ToString());
			// Progress never drops and is capped at the target. For example, with Number 10 and
			// Goal "4", a value of 7 gives 7, a value of 3 keeps 4, and 15 gives 10 and sets
			// isFinish. Values are not summed, so callers must pass a running total or a best
			// result.
			int _goal = (int)Mathf.Min(_number, Mathf.Max(float.Parse(_state["Goal"].ToString()), _value));
			_state["Goal"] = _goal.ToString();
			if (_goal >= _number)
				_state["isFinish"] = "1";
		}
	}
}

/// <summary>
/// 积分任务：一组条件，TaskState 即存档里的进度列表
/// </summary>
public class TaskScoreInfo : TaskInfo
{
	public ArrayList TaskState
	{
		get { return mStates; }
	}
}

/// <summary>
/// 当前进行中的任务
/// </summary>
public class GameTask
{
	public TaskInfo mTaskInfo;

	public GameTask(TaskInfo _taskInfo)
	{
		mTaskInfo = _taskInfo;
	}
}
