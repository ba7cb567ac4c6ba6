/*
 * Drives the run-party screen. init copies each item's task and activity data from the shared
 * UIDataControl and PlayerInfoData. It then sets the progress bar from which activities are
 * finished and calls updateAwardBox to light or darken the three award boxes. An award's isFinish
 * in the player's runPartyAward goes from "0" to "1" when updateAwardBox sees its linked activity
 * finished, and from "1" to "2" when getBoxAward pays it out on a tap. getBoxAward changes
 * PlayerInfoData directly and saves after every tap, and destory and disableBoxTips are called by
 * name from MHAnimate and Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MHUIRunPartyView : MHGameObject
{
    public UILabel mGoldNumLab;
    /// <summary>
    /// init fills this to 0, 0.25, 0.5, 0.75 or 1 from activity ids 7010 to 7014.
    /// </summary>
    public UIFilledSprite mProgressSp;
    /// <summary>
    /// Tip popup that getBoxAward shows over the tapped box for 2 seconds; init and disableBoxTips
    /// hide it.
    /// </summary>
    public GameObject mBoxTips;
    public UILabel mBoxTipsLab;
    /// <summary>
    /// Each mBoxN pairs with mBlackBoxN. updateAwardBox shows the box and hides the black one once
    /// the linked activity is finished, and does the reverse otherwise. Pairs 1, 2 and 3 follow
    /// activities 7010, 7012 and 7014 and awards 7101, 7102 and 7103.
    /// </summary>
    public GameObject mBox1 = null;
    public GameObject mBox2 = null;
    public GameObject mBox3 = null;
    public GameObject mBlackBox1 = null;
    public GameObject mBlackBox2 = null;
    public GameObject mBlackBox3 = null;
    /// <summary>
    /// Item i is filled from UIDataControl.mRunPartyArray[i], so this list's order must match that
    /// array; null entries are skipped.
    /// </summary>
    public List<MHUIRunPartyItem> mItems = new List<MHUIRunPartyItem>();

    /// <summary>
    /// On Android the hardware back key arrives as KeyCode.Escape, so pressing it leaves this view
    /// the same way back() does.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                back();
            }
        }
    }

    /// <summary>
    /// Reads both shared data singletons, so it must run after player and run-party data are
    /// loaded; each call rebuilds every item's nodes.
    /// </summary>
    public void init()
    {
        if (mBoxTips != null)
        {
            NGUITools.SetActive(mBoxTips, false);
        }

        mGoldNumLab.text = (PlayerInfoData.getInstance.mPlayerInfoNode.gold);

        for (int i = 0; i < mItems.Count; ++i)
        {
            if (mItems[i] != null)
            {
                // The task node comes from the array slot with the same index, and its Id then
                // keys the player's activity table to give the matching progress node.
                mItems[i].mTaskRunNode = new UIInfo.TaskRunNode(UIDataControl.getInstance.mRunPartyArray[i] as Hashtable);
                mItems[i].mPlayerInfoRunActivityNode = new UIInfo.PlayerInfoRunActivityNode(PlayerInfoData.getInstance.mPlayerInfoNode.activity[mItems[i].mTaskRunNode.Id] as Hashtable);
                mItems[i].init();
                // Items are visited in list order and each matching branch overwrites fillAmount,
                // so the last match wins. 7010 resets the bar to 0 whether finished or not, while
                // 7011 to 7014 count only when isFinish is not "0". With items 7010 to 7014 in
                // that order and only 7011 and 7012 finished, the bar ends at 0.5.
                if (mItems[i].mPlayerInfoRunActivityNode.Id.Equals("7010"))
                {
                    mProgressSp.fillAmount = 0;
                }
                else if (mItems[i].mPlayerInfoRunActivityNode.Id.Equals("7011") && (!mItems[i].mPlayerInfoRunActivityNode.isFinish.Equals("0")))
                {
                    mProgressSp.fillAmount = 0.25f;
                }
                else if (mItems[i].mPlayerInfoRunActivityNode.Id.Equals("7012") && (!mItems[i].mPlayerInfoRunActivityNode.isFinish.Equals("0")))
                {
                    mProgressSp.fillAmount = 0.5f;
                }
                else if (mItems[i].mPlayerInfoRunActivityNode.Id.Equals("7013") && (!mItems[i].mPlayerInfoRunActivityNode.isFinish.Equals("0")))
                {
                    mProgressSp.fillAmount = 0.75f;
                }
                else if (mItems[i].mPlayerInfoRunActivityNode.Id.Equals("7014") && (!mItems[i].mPlayerInfoRunActivityNode.isFinish.Equals("0")))
                {
                    mProgressSp.fillAmount = 1;
                }
            }
        }

        // Refreshes the award boxes from the same player data.
        updateAwardBox();
    }

    /// <summary>
    /// For every award in mRunPartyAwardTable, scans the player's activity table for the entry
    /// whose key equals the award's AwardId, then picks a box pair by that activity's Id. Activity
    /// ids other than 7010, 7012 and 7014 change nothing.
    /// </summary>
    public void updateAwardBox()
    {
        foreach (DictionaryEntry de1 in UIDataControl.getInstance.mRunPartyAwardTable)
        {
            UIInfo.RunPartyAwardNode mRunPartyAwardNode = new UIInfo.RunPartyAwardNode(de1.Value as Hashtable);

            foreach (DictionaryEntry de2 in PlayerInfoData.getInstance.mPlayerInfoNode.activity)
            {
                if (mRunPartyAwardNode.AwardId.Equals(de2.Key.ToString()))
                {
                    UIInfo.PlayerInfoRunActivityNode mPlayerInfoRunActivityNode = new UIInfo.PlayerInfoRunActivityNode(de2.Value as Hashtable);
                    // isFinish "0" means the activity is not done, so its box is shown dark.
                    if (mPlayerInfoRunActivityNode.isFinish.Equals("0"))
                    {
						if (mPlayerInfoRunActivityNode.Id.Equals("7010"))
                        {
							if (mBox1 != null)
							{
								NGUITools.SetActive(mBox1, false);
							}
							
							if (mBlackBox1 != null)
							{
								NGUITools.SetActive(mBlackBox1, true);
							}
                        }
                        else if (mPlayerInfoRunActivityNode.Id.Equals("7012"))
                        {
							if (mBox2 != null)
							{
								NGUITools.SetActive(mBox2, false);
							}
							
							if (mBlackBox2 != null)
							{
								NGUITools.SetActive(mBlackBox2, true);
							}
                        }
                        else if (mPlayerInfoRunActivityNode.Id.Equals("7014"))
                        {
							if (mBox3 != null)
							{
								NGUITools.SetActive(mBox3, false);
							}
							
							if (mBlackBox3 != null)
							{
								NGUITools.SetActive(mBlackBox3, true);
							}
                        }
                    }
                    else
                    {
						if (mPlayerInfoRunActivityNode.Id.Equals("7010"))
                        {
							if (mBox1 != null)
							{
								NGUITools.SetActive(mBox1, true);
							}
							
							if (mBlackBox1 != null)
							{
								NGUITools.SetActive(mBlackBox1, false);
							}
							
							// The first time the activity is seen finished, the award moves from
							// "0" to "1", which getBoxAward treats as claimable. The box also gets
							// a looping pulse. Later calls find "1" or "2" and leave the animation
							// as it is.
							if (((PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward["7101"] as Hashtable)["isFinish"]).ToString().Equals("0"))
							{
								(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward["7101"] as Hashtable)["isFinish"] = "1";
								
								MHButtonAnimate mMHButtonAnim = null;
								// Reuses an existing MHButtonAnimate so repeated passes never
								// stack components; the pulse loops with interval 1 and duration
								// 0.4 until getBoxAward removes it.
								if (mBox1.GetComponent<MHButtonAnimate>() != null)
								{
									mMHButtonAnim = mBox1.GetComponent<MHButtonAnimate>();
								}
								else
								{
									mMHButtonAnim = mBox1.AddComponent<MHButtonAnimate>();
								}
								mMHButtonAnim.mInterval = 1;
								mMHButtonAnim.mDuration = 0.4f;
								mMHButtonAnim.mIsLoop = true;
							}
                        }
                        else if (mPlayerInfoRunActivityNode.Id.Equals("7012"))
                        {
							if (mBox2 != null)
							{
								NGUITools.SetActive(mBox2, true);
							}
							
							if (mBlackBox2 != null)
							{
								NGUITools.SetActive(mBlackBox2, false);
							}
							
							// Same unlock step as box 1, for award 7102.
							if (((PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward["7102"] as Hashtable)["isFinish"]).ToString().Equals("0"))
							{
								(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward["7102"] as Hashtable)["isFinish"] = "1";
								
								MHButtonAnimate mMHButtonAnim = null;
								if (mBox2.GetComponent<MHButtonAnimate>() != null)
								{
									mMHButtonAnim = mBox2.GetComponent<MHButtonAnimate>();
								}
								else
								{
									mMHButtonAnim = mBox2.AddComponent<MHButtonAnimate>();
								}
								mMHButtonAnim.mInterval = 1;
								mMHButtonAnim.mDuration = 0.4f;
								mMHButtonAnim.mIsLoop = true;
							}
                        }
                        else if (mPlayerInfoRunActivityNode.Id.Equals("7014"))
                        {
							if (mBox3 != null)
							{
								NGUITools.SetActive(mBox3, true);
							}
							
							if (mBlackBox3 != null)
							{
								NGUITools.SetActive(mBlackBox3, false);
							}
							
							// Same unlock step as box 1, for award 7103.
							if (((PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward["7103"] as Hashtable)["isFinish"]).ToString().Equals("0"))
							{
								(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward["7103"] as Hashtable)["isFinish"] = "1";
								
								MHButtonAnimate mMHButtonAnim = null;
								if (mBox3.GetComponent<MHButtonAnimate>() != null)
								{
									mMHButtonAnim = mBox3.GetComponent<MHButtonAnimate>();
								}
								else
								{
									mMHButtonAnim = mBox3.AddComponent<MHButtonAnimate>();
								}
								mMHButtonAnim.mInterval = 1;
								mMHButtonAnim.mDuration = 0.4f;
								mMHButtonAnim.mIsLoop = true;
							}
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tap handler for all six boxes: the tapped object's name picks the award id, and any unlisted
    /// name falls back to 7101. The award's isFinish then decides the outcome: "0" shows a not-yet
    /// tip, "1" grants the rewards and sets "2", and "2" shows an already-claimed tip.
    /// </summary>
    public void getBoxAward(GameObject _obj)
    {
        string strId = "7101";
        if (_obj.name.Equals("BlackBox1") || _obj.name.Equals("Box1"))
        {
            strId = "7101";
        }
        else if (_obj.name.Equals("BlackBox2") || _obj.name.Equals("Box2"))
        {
            strId = "7102";
        }
        else if (_obj.name.Equals("BlackBox3") || _obj.name.Equals("Box3"))
        {
            strId = "7103";
        }

        UIInfo.PlayerInfoRunPartyAwardNode mPlayerInfoRunPartyAwardNode = new UIInfo.PlayerInfoRunPartyAwardNode(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward[strId] as Hashtable);
        if (mPlayerInfoRunPartyAwardNode.isFinish.Equals("0"))
        {
            // Cancelling first restarts the 2-second hide timer, so a quick second tap keeps the
            // tip up for a full 2 seconds instead of hiding it early.
            CancelInvoke("disableBoxTips");

            if (mBoxTips != null)
            {
                NGUITools.SetActive(mBoxTips, true);
                // Moves the tip sideways to sit over the tapped box while keeping its own height.
                mBoxTips.transform.localPosition = new Vector3(_obj.transform.localPosition.x, mBoxTips.transform.localPosition.y, 0);
                mBoxTipsLab.text = "通过更多关卡方可领取";
            }

            Invoke("disableBoxTips", 2);

        }
        else if (mPlayerInfoRunPartyAwardNode.isFinish.Equals("1"))
        {
            (PlayerInfoData.getInstance.mPlayerInfoNode.runPartyAward[strId] as Hashtable)["isFinish"] = "2";
            // Rewards come from the award table under the same id, and each entry is read as a
            // node with a Type and a Number string.
            UIInfo.RunPartyAwardNode mRunPartyAwardNode = new UIInfo.RunPartyAwardNode(UIDataControl.getInstance.mRunPartyAwardTable[strId] as Hashtable);
            int mCount = mRunPartyAwardNode.Award.Count;
            string rewardsMsg = "领取奖励";
            // Each entry adds its Number to a player counter stored as a string and appends a
            // part, colored with an NGUI [d9d919] tag, to the message. A Type matching none of the
            // four branches adds nothing.
            for (int i = 0; i < mCount; ++i)
            {
                UIInfo.TaskScoreAwardNode mTaskScoreAwardNode = new UIInfo.TaskScoreAwardNode(mRunPartyAwardNode.Award[i] as Hashtable);
                if (mTaskScoreAwardNode.Type.Equals("翅膀碎片"))
                {
                    // Range(0, 100) gives 0 to 99, so values below 50 make an even split. For
                    // example, Number "3" with angelWings "10" leaves angelWings at "13" and
                    // devilWings unchanged.
                    int roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 50)
                    {
                        PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(mTaskScoreAwardNode.Number));
                        rewardsMsg += "，[d9d919]天使碎片*" + mTaskScoreAwardNode.Number;
                    }
                    else
                    {
                        PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(mTaskScoreAwardNode.Number));
                        rewardsMsg += "，[d9d919]恶魔碎片*" + mTaskScoreAwardNode.Number;
                    }
                }
                else if (mTaskScoreAwardNode.Type.Equals("随机道具"))
                {
                    rewardsMsg += "，[d9d919]" + mTaskScoreAwardNode.Type + "*" + mTaskScoreAwardNode.Number;

                    // The integer Range excludes its top, so one of props 1000, 1001 and 1002 is
                    // picked with equal chance and receives the whole Number.
                    int propSlot = UnityEngine.Random.Range(0, 3);
                    if (propSlot == 0)
                    {
                        int propNum = int.Parse(((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"]).ToString());
                        (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"] = string.Empty + (propNum + int.Parse(mTaskScoreAwardNode.Number));
                    }
                    else if (propSlot == 1)
                    {
                        int propNum = int.Parse(((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"]).ToString());
                        (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"] = string.Empty + (propNum + int.Parse(mTaskScoreAwardNode.Number));
                    }
                    else if (propSlot == 2)
                    {
                        int propNum = int.Parse(((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"]).ToString());
                        (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"] = string.Empty + (propNum + int.Parse(mTaskScoreAwardNode.Number));
                    }
                }
                else if (mTaskScoreAwardNode.Type.Equals("补签卡"))
                {
                    rewardsMsg += "，[d9d919]" + mTaskScoreAwardNode.Type + "*" + mTaskScoreAwardNode.Number;

                    PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(mTaskScoreAwardNode.Number));
                }
                else if (mTaskScoreAwardNode.Type.Equals("复活币"))
                {
					rewardsMsg += "，[d9d919]" + mTaskScoreAwardNode.Type + "*" + mTaskScoreAwardNode.Number;

                    PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(mTaskScoreAwardNode.Number));
                }
            }
			
			// Removing the pulse and any running scale tween, then resetting the scale to 1,
			// leaves a claimed box still and at normal size.
			if (_obj.GetComponent<MHButtonAnimate>() != null)
			{
				UnityEngine.Object.Destroy(_obj.GetComponent<MHButtonAnimate>());
			}
			
			if (_obj.GetComponent<TweenScale>() != null)
			{
				UnityEngine.Object.Destroy(_obj.GetComponent<TweenScale>());
			}
			
			_obj.transform.localScale = new Vector3(1, 1, 1);

            // Shows the message in green, then floats the tip up 20 units over 3 seconds while its
            // label and background fade. The fades name this view's destory, which hides the tip.
            MHUIManager.mSharedInstance.showRewardsTips("[00ff00]" + rewardsMsg + "！", true, 500);
            MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, "", new Vector3(0, 0, -20), new Vector3(0, 20, -20), 3);
            MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 4);
            MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 3);
        }
        else if (mPlayerInfoRunPartyAwardNode.isFinish.Equals("2"))
        {
            CancelInvoke("disableBoxTips");

            if (mBoxTips != null)
            {
                NGUITools.SetActive(mBoxTips, true);
                mBoxTips.transform.localPosition = new Vector3(_obj.transform.localPosition.x, mBoxTips.transform.localPosition.y, 0);
                mBoxTipsLab.text = "已经领取该奖励";
            }

            Invoke("disableBoxTips", 2);
        }

        // Runs after every tap, including taps that only show a tip.
        PlayerInfoData.getInstance.savePlayerInfo();
        mGoldNumLab.text = (PlayerInfoData.getInstance.mPlayerInfoNode.gold);
    }

    /// <summary>
    /// The name must stay spelled as it is to match the "destory" string passed to
    /// MHAnimate.fadeTo.
    /// </summary>
    public void destory()
    {
        MHUIManager.mSharedInstance.showRewardsTips("", false, 320);
    }

    /// <summary>
    /// Invoked by name 2 seconds after a tip is shown.
    /// </summary>
    public void disableBoxTips()
    {
        if (mBoxTips != null)
        {
            NGUITools.SetActive(mBoxTips, false);
        }
    }

    /// <summary>
    /// Sets the select state before swapping the views, returning to the login screen.
    /// </summary>
    public void back()
    {
        MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.LoginView;
        MHUIManager.mSharedInstance.showRunPartyView(false);
        MHUIManager.mSharedInstance.showLoginView(true);
    }
}
