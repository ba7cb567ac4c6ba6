/*
 * Keeps one shared set of the four current task lists: daily, score, achievement and activity.
 * init rebuilds the lists from the save through TaskFactory. updateTask passes a progress value to
 * every task of one category, then saves the player data. init has to run before updateTask,
 * because until then the lists are empty and updates reach nothing.
 */
using System.Collections.Generic;

/// <summary>
/// 任务控制：当前的每日、积分、成就和活动任务，按类型更新进度并存档
/// </summary>
public class TaskControl
{
	private static TaskControl mInstance;
	public static TaskControl getInstance
	{
		get
		{
			if (mInstance == null)
				mInstance = new TaskControl();
			return mInstance;
		}
	}

	public List<GameTask> mCurrentDayTasks = new List<GameTask>();
	public List<GameTask> mCurrentScoreTasks = new List<GameTask>();
	public List<GameTask> mCurrentAchieveTasks = new List<GameTask>();
	public List<GameTask> mCurrentActivityTasks = new List<GameTask>();

	// 登录后调用：新的一天先清零当天的计数和每日任务
	public void init()
	{
		// The daily counts and daily tasks are reset before the lists are built, so a new day's
		// daily tasks start from zero progress.
		if (TaskFactory.getInstance.mIsANewDay)
		{
			PlayerInfoData.getInstance.resetDayPlayerInfo();
			TaskFactory.getInstance.resetDayTasks();
		}
		// Each list is replaced rather than refilled, so any list reference taken before init no
		// longer matches the live tasks.
		mCurrentDayTasks = TaskFactory.getInstance.initCurrentDayTasks();
		mCurrentScoreTasks = TaskFactory.getInstance.initCurrentScoreTasks();
		mCurrentAchieveTasks = TaskFactory.getInstance.initCurrentAchieveTasks();
		mCurrentActivityTasks = TaskFactory.getInstance.initCurrentActivityTasks();
		PlayerInfoData.getInstance.savePlayerInfo();
	}

	public void updateTask(TaskInfo.Category _category, string _typeId, int _value)
	{
		// Any category other than Day, Score or Achievement uses the activity list.
		List<GameTask> _tasks = _category == TaskInfo.Category.Day ? mCurrentDayTasks
			: _category == TaskInfo.Category.Score ? mCurrentScoreTasks
			: _category == TaskInfo.Category.Achievement ? mCurrentAchieveTasks
			: mCurrentActivityTasks;
		for (int i = 0; i < _tasks.Count; i++)
		{
			// Tasks built by TaskFactory.newTask hold the save's own hashtables as their state, so
			// the save call below stores the new progress.
			_tasks[i].mTaskInfo.update(_typeId, _value);
		}
		PlayerInfoData.getInstance.savePlayerInfo();
	}
}
