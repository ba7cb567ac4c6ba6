using System.Collections;
using Xunit;

/// <summary>Task progress from the profile and the task tables.</summary>
public class TaskTests : GameTest
{
	static Hashtable DailyTask(string id)
	{
		foreach (Hashtable task in PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask)
			if (task["Id"].ToString() == id) return task;
		return null;
	}

	static void Login(bool newDay)
	{
		UIDataControl.getInstance.init();
		PlayerInfoData.getInstance.readPlayerInfo();
		TaskFactory.getInstance.mIsANewDay = newDay;
		TaskControl.getInstance.init();
	}

	[Fact]
	public void UpdateTaskFinishesADailyTaskAtItsGoalAndSaves()
	{
		Login(false);
		// 6003: run 3 times (type 10)
		TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "10", 2);
		Assert.Equal("0", DailyTask("6003")["isFinish"]);
		Assert.Equal("2", DailyTask("6003")["Goal"]);
		TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "10", 4);
		PlayerInfoData.getInstance.readPlayerInfo();
		Assert.Equal("1", DailyTask("6003")["isFinish"]);
		Assert.Equal("3", DailyTask("6003")["Goal"]);
		Assert.Equal("0", DailyTask("6001")["Goal"]);
	}

	[Fact]
	public void ANewDayRestartsTheDailyTasksAndTheDaysCounters()
	{
		Login(false);
		TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "10", 3);
		PlayerInfoData.getInstance.mPlayerInfoNode.todayRunTimes = "3";
		PlayerInfoData.getInstance.savePlayerInfo();
		Login(true);
		Assert.Equal("0", DailyTask("6003")["isFinish"]);
		Assert.Equal("0", DailyTask("6003")["Goal"]);
		Assert.Equal("0", PlayerInfoData.getInstance.mPlayerInfoNode.todayRunTimes);
	}
}
