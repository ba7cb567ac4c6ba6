/// <summary>
/// 成就任务列表
/// </summary>
public class AchieveTableView : TaskTableView
{
	/// <summary>
	/// Fills the list from the task control's current achievement tasks.
	/// </summary>
	public void InitShowItems()
	{
		showItems(TaskControl.getInstance.mCurrentAchieveTasks);
	}

	/// <summary>
	/// Same as InitShowItems: redraws the whole list rather than one row.
	/// </summary>
	public void updateItem()
	{
		showItems(TaskControl.getInstance.mCurrentAchieveTasks);
	}
}
