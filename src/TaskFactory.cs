/*
 * Builds GameTask lists by pairing each progress record in the player's save with its row in a
 * UIDataControl task table. A record with no table row is skipped, and a missing save section
 * gives an empty list. Daily, achievement and activity tasks go through newTask, which gives each
 * one condition and one state. The score task instead takes the whole condition list and state
 * list. TaskControl.init reads mIsANewDay to decide whether resetDayTasks runs first.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 由存档和任务表生成当前任务
/// </summary>
public class TaskFactory
{
	private static TaskFactory mInstance;
	public static TaskFactory getInstance
	{
		get
		{
			if (mInstance == null)
				mInstance = new TaskFactory();
			return mInstance;
		}
	}

	// 服务器告知今天是新的一天
	public bool mIsANewDay;

	// 新的一天：每日任务重新开始
	public void resetDayTasks()
	{
		ArrayList _list = PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask;
		// A null list skips the loop. The values are written as strings because TaskInfo.update
		// parses Goal and compares isFinish with "0".
		for (int i = 0; _list != null && i < _list.Count; i++)
		{
			(_list[i] as Hashtable)["isFinish"] = "0";
			(_list[i] as Hashtable)["Goal"] = "0";
		}
	}

	public List<GameTask> initCurrentDayTasks()
	{
		List<GameTask> _tasks = new List<GameTask>();
		ArrayList _list = PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask;
		if (_list == null)
			return _tasks;
		foreach (object _item in _list)
		{
			// The node supplies only Id and Name; the raw hashtable itself becomes the task's
			// progress record.
			UIInfo.PlayerInfoEveryDayTaskNode _state = new UIInfo.PlayerInfoEveryDayTaskNode(_item as Hashtable);
			Hashtable _table = UIDataControl.getInstance.mEverydayTaskTable[_state.Id] as Hashtable;
			if (_table != null)
				_tasks.Add(newTask(new TaskInfo(), TaskInfo.Category.Day, _state.Id, _state.Name, new UIInfo.EverydayTaskNode(_table).Task, _item as Hashtable));
		}
		return _tasks;
	}

	// 当前积分任务（只有一个），进度就是存档 integralTask 的 Task 列表
	public List<GameTask> initCurrentScoreTasks()
	{
		List<GameTask> _tasks = new List<GameTask>();
		Hashtable _integralTask = PlayerInfoData.getInstance.mPlayerInfoNode.integralTask;
		if (_integralTask == null)
			return _tasks;
		// Conditions come from the table's Task and states from the save's Task list;
		// TaskInfo.update pairs them by index.
		UIInfo.playerInfoIntegralTaskNode _state = new UIInfo.playerInfoIntegralTaskNode(_integralTask);
		Hashtable _table = UIDataControl.getInstance.mIntegralTaskTable[_state.Id] as Hashtable;
		if (_table == null || _state.Task == null)
			return _tasks;
		TaskScoreInfo _info = new TaskScoreInfo();
		_info.mCategory = TaskInfo.Category.Score;
		_info.mId = _state.Id;
		_info.mConditions = new UIInfo.TaskScoreNode(_table).Task;
		_info.mStates = _state.Task;
		_tasks.Add(new GameTask(_info));
		return _tasks;
	}

	// 成就任务：存档里的各项成就，按编号排列
	public List<GameTask> initCurrentAchieveTasks()
	{
		List<GameTask> _tasks = new List<GameTask>();
		Hashtable _states = PlayerInfoData.getInstance.mPlayerInfoNode.achieveTask;
		if (_states == null)
			return _tasks;
		// The keys are copied and sorted because Hashtable gives no fixed order. If the ids are
		// strings, they sort as text, so "10" comes before "9".
		ArrayList _ids = new ArrayList(_states.Keys);
		_ids.Sort();
		foreach (object _id in _ids)
		{
			Hashtable _table = UIDataControl.getInstance.mAchieveTaskTable[_id] as Hashtable;
			if (_table != null)
			{
				UIInfo.TaskAchievementNode _node = new UIInfo.TaskAchievementNode(_table);
				_tasks.Add(newTask(new TaskInfo(), TaskInfo.Category.Achievement, _node.Id, _node.Name, _node.Task, _states[_id] as Hashtable));
			}
		}
		return _tasks;
	}

	// 奔跑派对活动
	public List<GameTask> initCurrentActivityTasks()
	{
		List<GameTask> _tasks = new List<GameTask>();
		Hashtable _states = PlayerInfoData.getInstance.mPlayerInfoNode.activity;
		if (_states == null || UIDataControl.getInstance.mRunPartyArray == null)
			return _tasks;
		// Tasks follow the order of mRunPartyArray, and only activities that have a save record
		// are included.
		foreach (object _item in UIDataControl.getInstance.mRunPartyArray)
		{
			UIInfo.TaskRunNode _node = new UIInfo.TaskRunNode(_item as Hashtable);
			if (_states[_node.Id] != null)
				_tasks.Add(newTask(new TaskInfo(), TaskInfo.Category.Activity, _node.Id, _node.Task["Name"].ToString(), _node.Task, _states[_node.Id] as Hashtable));
		}
		return _tasks;
	}

	/// <summary>
	/// The caller passes a fresh TaskInfo. Its single condition and state sit at index 0, which is
	/// where TaskTableItem reads them.
	/// </summary>
	private GameTask newTask(TaskInfo _info, TaskInfo.Category _category, string _id, string _name, Hashtable _condition, Hashtable _state)
	{
		_info.mCategory = _category;
		_info.mId = _id;
		_info.mName = _name;
		_info.mConditions.Add(_condition);
		_info.mStates.Add(_state);
		return new GameTask(_info);
	}
}
