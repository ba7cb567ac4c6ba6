/*
 * A row component that shows one task from its first condition and first state. A finished task's
 * reward becomes gold or resurrection coins. getAward changes the save and stores it, then
 * refreshes this row, the task view's gold label and the login view's tips.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 任务列表的一行：显示任务，点击领取已完成任务的奖励
/// </summary>
public class TaskTableItem : MHGameObject
{
	public TaskInfo mTaskInfo;

	public void updateView()
	{
		// Only index 0 is shown, so a task with several conditions displays just the first one.
		Hashtable _condition = mTaskInfo.mConditions[0] as Hashtable;
		Hashtable _progress = mTaskInfo.mStates[0] as Hashtable;
		GetComponent<UILabel>().text = mTaskInfo.mName + " " + _progress["Goal"] + "/" + _condition["Number"];
		// 0 进行中，1 已完成，2 已领取
		string _finish = _progress["isFinish"].ToString();
		// Any value other than "0" or "1" shows the claimed sprite.
		getTransform.Find("State").GetComponent<UISprite>().spriteName = "0".Equals(_finish) ? "doing" : "1".Equals(_finish) ? "finish" : "got";
	}

	/// <summary>
	/// 领取奖励：只有已完成（1）的任务发放表里的奖励，之后为已领取（2）
	/// </summary>
	public void getAward()
	{
		Hashtable _progress = mTaskInfo.mStates[0] as Hashtable;
		// Claiming sets the state to "2", so this guard pays each reward only once.
		if (!"1".Equals(_progress["isFinish"].ToString()))
			return;
		// Every category except Day looks up the achievement table, by mId.
		Hashtable _award = ((mTaskInfo.mCategory == TaskInfo.Category.Day ? UIDataControl.getInstance.mEverydayTaskTable : UIDataControl.getInstance.mAchieveTaskTable)[mTaskInfo.mId] as Hashtable)["Award"] as Hashtable;
		switch (_award["Type"].ToString())
		{
			case "Gold":
				// Gold is stored as a string. For example, "100" plus an award Number of 50 is
				// saved as "150".
				PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(_award["Number"].ToString()));
				break;
			case "Fuhuobi":
				PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(_award["Number"].ToString()));
				break;
		}
		// An award type other than Gold or Fuhuobi adds nothing but still marks the task claimed.
		_progress["isFinish"] = "2";
		PlayerInfoData.getInstance.savePlayerInfo();
		MHUIManager.mSharedInstance.mTaskView.mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
		updateView();
		MHUIManager.mSharedInstance.mLoginView.updateTips();
	}
}
