/*
 * Displays one activity task node and handles claiming its reward. init reads isFinish: "1" is
 * claimable (white sprites, pulsing title through MHButtonAnimate), "0" is not yet reached (gray
 * sprites, goal count in its own color), and any other value counts as already claimed. getAward
 * on "1" sets isFinish to "2" in both the node and the player's activity table, redraws, adds gold
 * or luck-draw rewards, saves, and removes the pulse. Every path then shows a reward tip that
 * moves and fades; the fades are given this object and "destory", and destory hides the tip.
 */
using UnityEngine;
using System;
using System.Collections;

public class MHUIRunPartyItem : MHGameObject
{
	public UISprite mRoadSp;
	
	public UISprite mBuildSp;
	
	public UILabel mContentLab;
	
	public UILabel mTitleLab;
	
	public UIInfo.TaskRunNode mTaskRunNode;
	
	public UIInfo.PlayerInfoRunActivityNode mPlayerInfoRunActivityNode;
	
	public void init()
	{
		// The task's Name is used in the content label on every branch.
		UIInfo.TaskItemNode tempTaskItem = new UIInfo.TaskItemNode(mTaskRunNode.Task);
		if (mPlayerInfoRunActivityNode.isFinish.Equals("1"))
		{
			// mRoadSp is null-checked on each branch, while mBuildSp is used directly.
			if (mRoadSp != null)
			{
				mRoadSp.color = Color.white;
			}
			mBuildSp.color = Color.white;
			mTitleLab.text = "[00ff00]" + "点击领取奖励";
			MHButtonAnimate tempButtonAnimate = null;
			// An MHButtonAnimate already on the title's parent is reused, so repeated init calls
			// do not add more components.
			if (mTitleLab.transform.parent.gameObject.GetComponent<MHButtonAnimate>() != null)
			{
				tempButtonAnimate = mTitleLab.transform.parent.gameObject.GetComponent<MHButtonAnimate>();
			}
			else
			{
				tempButtonAnimate = mTitleLab.transform.parent.gameObject.AddComponent<MHButtonAnimate>();
			}
			tempButtonAnimate.mInterval = 2f;
			tempButtonAnimate.mDuration = 0.4f;
			tempButtonAnimate.mIsLoop = true;
			
			mContentLab.text = "[00ffff]" + tempTaskItem.Name + "：" + mPlayerInfoRunActivityNode.Goal + "/" + mPlayerInfoRunActivityNode.Limit;
		}
		else if (mPlayerInfoRunActivityNode.isFinish.Equals("0"))
		{
			if (mRoadSp != null)
			{
				mRoadSp.color = Color.gray;
			}
			mBuildSp.color = Color.gray;
			mTitleLab.text = "[ffffcc]" + "点亮条件";
			// The NGUI "[-]" tag ends the previous color, so only Goal takes the middle color and
			// the slash and Limit go back to the first color.
			mContentLab.text = "[00ffff]" + tempTaskItem.Name + "：" + "[-][d9d919]" + mPlayerInfoRunActivityNode.Goal + "[-][00ffff]" + "/" + mPlayerInfoRunActivityNode.Limit;
		}
		else
		{
			if (mRoadSp != null)
			{
				mRoadSp.color = Color.white;
			}
			mBuildSp.color = Color.white;
			mTitleLab.text = "[c0c0c0]" + "已领取奖励";
			mContentLab.text = "[00ffff]" + tempTaskItem.Name + "：" + mPlayerInfoRunActivityNode.Goal + "/" + mPlayerInfoRunActivityNode.Limit;
		}
	}
	
	public void getAward()
	{
		string tempString = "领取奖励";
		if (mPlayerInfoRunActivityNode.isFinish.Equals("1"))
		{
			// The state changes before init, so the redraw takes the claimed branch and a second
			// call falls into the already-claimed message.
			mPlayerInfoRunActivityNode.isFinish = "2";
			(PlayerInfoData.getInstance.mPlayerInfoNode.activity[mPlayerInfoRunActivityNode.Id] as Hashtable)["isFinish"] = "2";
			init();
			for (int i = 0, iMax = mTaskRunNode.Award.Count; i < iMax; i++)
			{
				UIInfo.TaskScoreAwardNode rewardNode = new UIInfo.TaskScoreAwardNode(mTaskRunNode.Award[i] as Hashtable);
				
				// Only types "1" (added to gold) and "6" (added to luckDrawCount) are applied and
				// listed in the tip. For example, gold "100" plus Number "50" is stored back as
				// the string "150".
				if (rewardNode.Type.Equals("1"))
				{
					PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(rewardNode.Number));
					tempString += ",[d9d919]金币*" + rewardNode.Number;
				}
				else if (rewardNode.Type.Equals("6"))
				{
					PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount) + int.Parse(rewardNode.Number));
					tempString += ",[d9d919]免费砸蛋*" + rewardNode.Number;
				}
			}
			// Player data is saved once, after all rewards have been applied.
			PlayerInfoData.getInstance.savePlayerInfo();
			
			// The claimed branch of init does not remove the pulse, so it is destroyed here
			// together with any TweenScale on the parent. The scale is then reset to 1 so the
			// title does not stay at an in-between size.
			if (mTitleLab.transform.parent.gameObject.GetComponent<MHButtonAnimate>() != null)
			{
				Destroy(mTitleLab.transform.parent.gameObject.GetComponent<MHButtonAnimate>());
			}
			
			if (mTitleLab.transform.parent.gameObject.GetComponent<TweenScale>() != null)
			{
				Destroy(mTitleLab.transform.parent.gameObject.GetComponent<TweenScale>());
			}
			mTitleLab.transform.parent.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (mPlayerInfoRunActivityNode.isFinish.Equals("0"))
		{
			// The message is replaced, not appended to, so no reward text appears.
			tempString = "该任务没有完成，无法领取奖励！";
		}
		else
		{
			tempString = "您已领取过该奖励！";
		}
		MHUIManager.mSharedInstance.showRewardsTips("[00ff00]" + tempString, true, 400f);
		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0f, 0f, -20f), new Vector3(0f, 20f, -20f), 2f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 3f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 2f);
		// The run-party gold label is set on every path, including those that change no gold.
		MHUIManager.mSharedInstance.mRunPartyView.mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
	}
	
	/// <summary>
	/// Hides the reward tip again, with an empty message.
	/// </summary>
	public void destory()
	{
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 320f);
	}
}
