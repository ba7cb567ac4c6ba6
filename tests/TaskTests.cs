/*
 * Tests daily and integral task progress by driving TaskControl and checking the saved profile.
 * Login sets up the UI data, reads the profile and sets the new-day flag before the task
 * controller initialises. Tasks are looked up in the profile's everydayTask list by Id. The other
 * tests load the main scene and claim awards or open the integral tab through the task view.
 */
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>Task progress from the profile and the task tables.</summary>
public class TaskTests : LobbyTest
{
	/// <summary>
	/// Scans everydayTask for a matching Id and returns null if none matches.
	/// </summary>
	static Hashtable DailyTask(string id)
	{
		foreach (Hashtable task in PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask)
			if (task["Id"].ToString() == id) return task;
		return null;
	}

	/// <summary>
	/// The new-day flag is set before TaskControl.init runs.
	/// </summary>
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
		// Reporting 4 against a goal of 3 should leave Goal at 3 and isFinish at 1. Rereading the
		// profile checks that these values were saved.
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

	[Fact]
	public void ClaimingAFinishedDailyTaskPaysItsAwardOnceAndPutsTheBadgeOut()
	{
		LoadMainScene();
		// 6006: use 2 props, 200 gold
		TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "47", 2);
		mUI.showLoginView(true);
		Assert.True(mUI.mLoginView.mTipsObj.activeSelf);
		Open("showTask");
		Transform list = mUI.mTaskView.everydayTableView.transform;
		// 6006 is claimed twice and the unfinished 6001 once, so 200 gold shows a single payout
		// and nothing for 6001.
		foreach (string id in new[] { "6006", "6006", "6001" })
			list.Find(id).SendMessage("getAward");
		Assert.Equal("200", mUI.mTaskView.mGoldNum.text);
		Assert.Equal("got", list.Find("6006/State").GetComponent<UISprite>().spriteName);
		Assert.False(mUI.mLoginView.mTipsObj.activeSelf);
		Assert.Equal("200", Saved().gold);
		// A value of 2 marks a claimed task, which is kept apart from 1 for finished but
		// unclaimed.
		Assert.Equal("2", DailyTask("6006")["isFinish"]);
		Assert.Equal("0", DailyTask("6001")["isFinish"]);
	}

	[Fact]
	public void OpeningTheIntegralTabTwiceWithTask2DoneGrantsGrade2Once()
	{
		LoadMainScene();
		PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv = "1";
		Hashtable task = PlayerInfoData.getInstance.mPlayerInfoNode.integralTask;
		task["Id"] = "2";
		// Every step of task 2 is marked finished so that opening the tab grants grade 2.
		foreach (Hashtable step in task["Task"] as ArrayList) step["isFinish"] = "1";
		Open("showTask");
		mUI.mTaskView.ShowIntegralTaskView();
		mUI.mGradeDialog.closeDialog();
		// The second open must not show the grade dialog again. gradeLv 2 and 2000 gold show that
		// the grade was granted once.
		mUI.mTaskView.ShowIntegralTaskView();
		Assert.False(mUI.mGradeDialog.gameObject.activeSelf);
		Assert.Equal("2", Saved().gradeLv);
		Assert.Equal("2000", Saved().gold);
	}
}
