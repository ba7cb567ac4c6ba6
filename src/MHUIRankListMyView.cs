/*
 * Fills the player's own ranking panel from the mMyRankInfo that a caller sets before calling
 * init. When role_id is null, both award items are hidden and only the large tip is shown.
 * Otherwise the icon, name, scores, rank texts and award items are filled in, and for each rank or
 * award field the string "-1" selects the "not ranked" or "no award" branch. The small tip appears
 * when at least one award exists, and the large tip when neither does.
 */
using UnityEngine;
using System;

public class MHUIRankListMyView : MHGameObject
{
	public UISprite mIconSp;
	
	public UILabel mNameLab;
	
	public UILabel mWeekScoreLab;
	
	public UILabel mTotalScoreLab;
	
	public UILabel mWeekRankLab;
	
	public UILabel mTotalRankLab;
	
	public MHUIRankListAwardItem mAwardItem1;
	
	public MHUIRankListAwardItem mAwardItem2;
	
	public UIInfo.MyRankInfo mMyRankInfo;
	
	public UISprite mBigTips;
	
	public UISprite mSmallTips;
	
	public void init()
	{
		// Only role_id is checked on this path, so the icon, name and rank labels keep whatever
		// they showed before.
		if (mMyRankInfo.role_id == null)
		{
			NGUITools.SetActive(mAwardItem1.gameObject, false);
			NGUITools.SetActive(mAwardItem2.gameObject, false);
			
			mBigTips.enabled = true;
			mSmallTips.enabled = false;
		}
		else
		{
			mIconSp.spriteName = characterIcon(mMyRankInfo.role_id);
			
			mNameLab.text = mMyRankInfo.name;
			mWeekScoreLab.text = mMyRankInfo.week_best_score;
			mTotalScoreLab.text = mMyRankInfo.summary_best_score;
			// A rank that is not "-1" is placed into the message text as it stands, with no number
			// parsing.
			if (mMyRankInfo.week_rank.Equals("-1"))
			{
				mWeekRankLab.text = "本周未上榜";
			}
			else
			{
				mWeekRankLab.text = "恭喜您，您本周排行第" + mMyRankInfo.week_rank + "名！";
			}
			if (mMyRankInfo.summary_rank.Equals("-1"))
			{
				mTotalRankLab.text = "未上总榜";
			}
			else
			{
				mTotalRankLab.text = "您的历史积分排行第" + mMyRankInfo.summary_rank + "名！";
			}
			
			if (mMyRankInfo.myWeekAward.Equals("-1"))
			{
				NGUITools.SetActive(mAwardItem1.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(mAwardItem1.gameObject, true);
				// The first award item gets 0 for the weekly award, and the second gets 1 for the
				// summary award.
				mAwardItem1.init(0, mMyRankInfo.myWeekAward);
			}
			
			if (mMyRankInfo.mySummaryAward.Equals("-1"))
			{
				NGUITools.SetActive(mAwardItem2.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(mAwardItem2.gameObject, true);
				mAwardItem2.init(1, mMyRankInfo.mySummaryAward);
			}
			
			// If both awards are "-1", both items were hidden above, so the large tip takes their
			// place.
			if (mMyRankInfo.myWeekAward.Equals("-1") && mMyRankInfo.mySummaryAward.Equals("-1"))
			{
				mBigTips.enabled = true;
				mSmallTips.enabled = false;
			}
			else
			{
				mBigTips.enabled = false;
				mSmallTips.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Maps a role id string to a sprite name. Any id not listed, including null (a switch on a
	/// null string goes to default), gets the same sprite as "5000".
	/// </summary>
	public string characterIcon(string _id)
	{
		string iconName = string.Empty;
		switch (_id)
		{
		case "5000":
			iconName = "meiqi_icon";
			break;
		case "5001":
			iconName = "meixue_icon";
			break;
		case "5002":
			iconName = "beibei_icon";
			break;
		case "5003":
			iconName = "xiaolan_icon";
			break;
		case "5004":
			iconName = "youle_icon";
			break;
		default:
			iconName = "meiqi_icon";
			break;
		}
		return iconName;
	}
}
