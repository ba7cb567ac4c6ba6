/*
 * Toggles between an activity list and a rules panel. Showing the list counts the daily tasks
 * whose isFinish is not "0" and reports that count to TaskControl under the activity category with
 * id "42".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUIRunActivityView : MHGameObject {
	public GameObject mActivityObj;
	public GameObject mRuleObj;
	
	public UICheckbox mActivityBtn;
	
	public List<MHUIRunActivityItem> mItems = new List<MHUIRunActivityItem>();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void init() {
		// Assumes the player's everydayTask list is set; for example, 5 tasks with two still at
		// "0" report 3.
		int count = PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask.Count;
		int finishedCount = 0;
		for (int i=0;i<count;i++) {
			UIInfo.PlayerInfoEveryDayTaskNode playerInfoEveryDayTaskNode = new UIInfo.PlayerInfoEveryDayTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask[i] as Hashtable);
			if (!playerInfoEveryDayTaskNode.isFinish.Equals("0")) {
				finishedCount++;
			}
		}
		
		TaskControl.getInstance.updateTask(TaskInfo.Category.Activity,"42",finishedCount);
	}
	
	public void showRunList() {
		// Both panel objects must be set, or the call does nothing.
		if (mActivityObj != null && mRuleObj != null) {
			NGUITools.SetActive(mActivityObj,true);
			NGUITools.SetActive(mRuleObj,false);
			mActivityBtn.isChecked = true;
			init();
		}
	}
	
	public void showRule() {
		if (mActivityObj != null && mRuleObj != null) {
			NGUITools.SetActive(mActivityObj,false);
			NGUITools.SetActive(mRuleObj,true);
		}
	}
}
