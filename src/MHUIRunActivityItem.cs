/*
 * Shows one activity entry whose node Id indexes the player's activity table. initItem reads Goal
 * and Limit from that entry for the bar and label, then refreshBtnState shows one of three states
 * from isFinish. getReward adds each award to the player's data, marks the entry "2", saves,
 * refreshes the buttons and shows a fading tip that lists what was granted.
 */
using UnityEngine;
using System.Collections;

public class MHUIRunActivityItem : MHGameObject {
	public UIInfo.TaskRunNode mRunActivityNode;
	public GameObject mProgressBar;
	public GameObject mGetBtn;
	public UISprite mDoingSp;
	public UISprite mFinishSp;
	public UIFilledSprite mProgressSp;
	public UILabel mProgressLab;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void initItem() {
		float goal = float.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.activity[mRunActivityNode.Id] as Hashtable)["Goal"].ToString());
		float limit = float.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.activity[mRunActivityNode.Id] as Hashtable)["Limit"].ToString());
		
		// For example, Goal 4 and Limit 10 give a fill of 0.4 and the label "4/10".
		mProgressSp.fillAmount = goal / limit;
		mProgressLab.text = goal + "/" + limit;
		refreshBtnState();
	}
	
	public void refreshBtnState() {
		string isFinish = (PlayerInfoData.getInstance.mPlayerInfoNode.activity[mRunActivityNode.Id] as Hashtable)["isFinish"].ToString();
		// "0" shows the in-progress sprite, "1" shows only the claim button, and anything else,
		// such as the "2" set by getReward, shows the finished sprite.
		if (isFinish.Equals("0")) {
			NGUITools.SetActive(mGetBtn,false);
			mDoingSp.enabled = true;
			mFinishSp.enabled = false;
		} else if (isFinish.Equals("1")) {
			NGUITools.SetActive(mGetBtn,true);
			mDoingSp.enabled = false;
			mFinishSp.enabled = false;
		} else {
			NGUITools.SetActive(mGetBtn,false);
			mDoingSp.enabled = false;
			mFinishSp.enabled = true;
		}
	}
	
	public void getReward() {
		int count = mRunActivityNode.Award.Count;
		string str = string.Empty;
		for (int i=0;i<count;i++) {
			string type =  (mRunActivityNode.Award[i] as Hashtable)["Type"].ToString();
			// Types "1", "4" and "5" add to gold, sign cards and resurrection coins; other types
			// are skipped and left out of the tip. Counts are stored as strings and are parsed,
			// summed and written back, so gold "100" plus Number "50" becomes "150".
			if (type.Equals("1")) {
				PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse((mRunActivityNode.Award[i] as Hashtable)["Number"].ToString()));
				MHUIManager.mSharedInstance.mActivityView.mCoinLabel.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
				str = str + " 金币*" + (mRunActivityNode.Award[i] as Hashtable)["Number"].ToString();
			} else if (type.Equals("4")) {
				PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse((mRunActivityNode.Award[i] as Hashtable)["Number"].ToString()));
				str = str + " 补签卡*" + (mRunActivityNode.Award[i] as Hashtable)["Number"].ToString();
			} else if (type.Equals("5")) {
				PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse((mRunActivityNode.Award[i] as Hashtable)["Number"].ToString()));
				str = str + " 复活币*" + (mRunActivityNode.Award[i] as Hashtable)["Number"].ToString();
            }
		}
		
		(PlayerInfoData.getInstance.mPlayerInfoNode.activity[mRunActivityNode.Id] as Hashtable)["isFinish"] = "2";
		// isFinish is set to "2" before saving, so the refresh hides the claim button and the
		// reward cannot be claimed again.
		PlayerInfoData.getInstance.savePlayerInfo();
		refreshBtnState();
		MHUIManager.mSharedInstance.showRewardsTips("[FFFF00]领取[00ff00]" + str + "[FFFF00]!",true,250f);

		// The tip slides up 20 units while the label fades over 3 seconds and the background over
		// 2; each fade calls destory on this object.
		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject,null,string.Empty,
			new Vector3(0,-10,-20),
			new Vector3(0,10,-20),
			2f);

		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject,gameObject,"destory",
			new Color(1,1,1,1),
			new Color(1,1,1,0),
			3f);

		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject,gameObject,"destory",
			new Color(1,1,1,1),
			new Color(1,1,1,0),
			2f);

	}
	
	public void destory() {
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty,false,320f);
	}
}
