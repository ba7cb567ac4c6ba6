/// <summary>
/// 每日任务列表
/// </summary>
public class EverydayTableView : TaskTableView
{
	/// <summary>
	/// Shows the task control's current daily tasks.
	/// </summary>
	public void InitShowItems()
	{
		showItems(TaskControl.getInstance.mCurrentDayTasks);
	}
}
