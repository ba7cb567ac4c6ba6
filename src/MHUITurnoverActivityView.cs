/*
 * Runs a lucky-draw wheel. A highlight sprite steps around eight fixed slots in Update, speeding
 * up and then slowing down, and stops to grant a reward. init reads the remaining draw count and
 * five chance weights, and must run before beginLuckDraw. beginLuckDraw spends one draw, resets
 * the step state, and picks the prize and the extra step count through randomCount. Update then
 * advances the highlight every few frames until the step counter reaches its end, and calls
 * giveReward. showTurnover and showRule toggle the activity and rule panels.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MHUITurnoverActivityView : MHGameObject
{
    public List<MHUITurnoverItem> mItemList = new List<MHUITurnoverItem>();

    public UILabel mTurnoverCountLable;
    private int mLuckyDrawTimes = 0;
    /// <summary>
    /// Slot positions in stepping order: the top row left to right, down the right side, the bottom
    /// row right to left, then up the left side.
    /// </summary>
    private Vector3[] mItemPos = new Vector3[] { new Vector3(-180f, 110f, 0f), new Vector3(0f, 110f, 0f), new Vector3(180f, 110f, 0f), new Vector3(180f, -95f, 0f), new Vector3(180f, -300f, 0f), new Vector3(0f, -300f, 0f), new Vector3(-180f, -300f, 0f), new Vector3(-180f, -95f, 0f) };
    private bool mIsRun = false;
    public UISprite mRunBgSp;
    /// <summary>
    /// beginLuckDraw sets this to 35 for each run; 25 is only the field's initial value.
    /// </summary>
    private int mRunTime = 25;
    /// <summary>
    /// Frames to wait between steps; it shrinks while speeding up and grows while slowing down.
    /// </summary>
    private int mMaxDelay = 3;
    private int mDelayTime = 0;
    private int mIndex = 0;
    private int mGetCount = 0;
    /// <summary>
    /// Steps taken so far in the current run; mIndex advances with it, so mIndex equals this count
    /// mod 8.
    /// </summary>
    private int mRunindex = 0;
    private UIInfo.TurnoverNode mTurnoverNode;
    private int mChance1 = 0;
    private int mChance2 = 0;
    private int mChance3 = 0;
    private int mChance4 = 0;
    private int mChance5 = 0;

    public GameObject mActivityObj;
    public GameObject mRuleObj;
    public UICheckbox mActivityBtn;

    private void Update()
    {
        if (mIsRun)
        {
            // The highlight moves to the current slot every frame while running, including the
            // frame on which the reward is given.
            mRunBgSp.transform.localPosition = mItemPos[mIndex];

            // The last nine steps slow down. With mRunTime 35 and mGetCount 6, steps up to counter
            // 32 run at falling delay, and each step from 33 on waits one more frame.
            if (mRunindex >= mRunTime + mGetCount - 9 + 1)
            {
                // The run ends when the counter reaches 35 + mGetCount + 1, leaving the highlight
                // at that number mod 8: for mGetCount 6 that is 42 mod 8 = 2, slot 2.
                if (mRunindex == mRunTime + mGetCount + 1)
                {
                    giveReward();
                    mIsRun = false;
                }
                else
                {
                    if (mDelayTime >= mMaxDelay)
                    {
                        // Each slowed step waits one frame longer than the one before.
                        mMaxDelay++;
                        mDelayTime = 0;
                        mIndex++;
                        if (mIndex == 8)
                        {
                            mIndex = 0;
                        }
                        mRunindex++;
                    }
                    else
                    {
                        mDelayTime++;
                    }
                }
            }
            else
            {
                if (mDelayTime >= mMaxDelay)
                {
                    mMaxDelay--;
                    // The clamp keeps the wait at zero at full speed, so the fast phase moves one
                    // slot every frame.
                    if (mMaxDelay <= 0)
                    {
                        mMaxDelay = 0;
                    }
                    mDelayTime = 0;
                    mIndex++;
                    if (mIndex == 8)
                    {
                        mIndex = 0;
                    }
                    mRunindex++;
                }
                else
                {
                    mDelayTime++;
                }
            }
        }
    }

    public void init()
    {
        // The label shows the stored count string as is; the next line parses the same string, so
        // a non-numeric value throws there.
        mTurnoverCountLable.text = "您有" + PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount + "次抽取机会";
        mLuckyDrawTimes = int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount);
        // Each chance is an integer weight against randomCount's 0 to 99 roll; keys 7020 to 7024
        // map in order to bands 0 to 4.
        mChance1 = int.Parse((UIDataControl.getInstance.mTurnoverActivityTable["7020"] as Hashtable)["Chance"].ToString());
        mChance2 = int.Parse((UIDataControl.getInstance.mTurnoverActivityTable["7021"] as Hashtable)["Chance"].ToString());
        mChance3 = int.Parse((UIDataControl.getInstance.mTurnoverActivityTable["7022"] as Hashtable)["Chance"].ToString());
        mChance4 = int.Parse((UIDataControl.getInstance.mTurnoverActivityTable["7023"] as Hashtable)["Chance"].ToString());
        mChance5 = int.Parse((UIDataControl.getInstance.mTurnoverActivityTable["7024"] as Hashtable)["Chance"].ToString());
    }

    public void beginLuckDraw()
    {
        // Ignored while a run is in progress, so one spin cannot spend a second draw.
        if (mIsRun)
        {
            return;
        }
        if (mLuckyDrawTimes <= 0)
        {
           return;
        }
        mLuckyDrawTimes--;
        // The decremented count is written back to the player record as a string; within this
        // class it is saved only by savePlayerInfo in giveReward.
        PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount = "" + mLuckyDrawTimes;
        mTurnoverCountLable.text = "您有" + PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount + "次抽取机会";
        // Resets the stepping state, so each run starts at slot 0 with a three-frame wait.
        mMaxDelay = 3;
        mDelayTime = 0;
        mIndex = 0;
        mRunTime = 35;
        // The prize is fixed before the run starts, and the run's length depends on it.
        mGetCount = randomCount();
        mRunindex = 0;
        mIsRun = true;
    }

    public int randomCount()
    {
        // The roll is 0 to 99. With chances 30, 30, 20, 10, 10, a roll of 65 falls in
        // the third band, 60 to 79.
        int roll = UnityEngine.Random.Range(0, 100);
        int band = 0;
        if (roll < mChance1)
        {
            mTurnoverNode = new UIInfo.TurnoverNode(UIDataControl.getInstance.mTurnoverActivityTable["7020"] as Hashtable);
            band = 0;
        }
        else if (roll >= mChance1 && roll < mChance1 + mChance2)
        {
            mTurnoverNode = new UIInfo.TurnoverNode(UIDataControl.getInstance.mTurnoverActivityTable["7021"] as Hashtable);
            band = 1;
        }
        else if (roll >= mChance1 + mChance2 && roll < mChance1 + mChance2 + mChance3)
        {
            mTurnoverNode = new UIInfo.TurnoverNode(UIDataControl.getInstance.mTurnoverActivityTable["7022"] as Hashtable);
            band = 2;
        }
        else if (roll >= mChance1 + mChance2 + mChance3 && roll < mChance1 + mChance2 + mChance3 + mChance4)
        {
            mTurnoverNode = new UIInfo.TurnoverNode(UIDataControl.getInstance.mTurnoverActivityTable["7023"] as Hashtable);
            band = 3;
        }
        else if (roll >= mChance1 + mChance2 + mChance3 + mChance4 && roll < mChance1 + mChance2 + mChance3 + mChance4 + mChance5)
        {
            mTurnoverNode = new UIInfo.TurnoverNode(UIDataControl.getInstance.mTurnoverActivityTable["7024"] as Hashtable);
            band = 4;
        }

        // Bands map to slots 4 to 8, that is a final slot of (band + 4) mod 8. If a roll is
        // beyond the sum of the chances, it gives slot 4 and leaves mTurnoverNode from an earlier
        // draw.
        return band + 4;
    }

    public void giveReward()
    {
        // A Type that matches no case grants nothing, but the save below still runs.
        switch (mTurnoverNode.Type)
        {
            case "金币":
                // The player's stored value and the node's Number are parsed to int, added, and
                // stored back as a string.
                PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(mTurnoverNode.Number));
                MHUIManager.mSharedInstance.mActivityView.mCoinLabel.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
                break;
            case "补签卡":
                PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(mTurnoverNode.Number));
                break;
            case "随机道具":
                // The roll runs from 1 to 100: 1 to 39 gives index 0 (39 values), 40 to 75 gives
                // index 1 (36 values), and 76 to 100 gives index 2 (25 values).
                int roll = UnityEngine.Random.Range(1, 101);
                int propIndex = 0;
                if (roll >= 1 && roll < 40)
                {
                    propIndex = 0;
                }
                else if (roll >= 40 && roll <= 75)
                {
                    propIndex = 1;
                }
                else
                {
                    propIndex = 2;
                }
                // Indexes 0 to 2 give prop ids "1000" to "1002", which must exist in the player's
                // prop table.
                string propId = "100" + propIndex;
                (PlayerInfoData.getInstance.mPlayerInfoNode.prop[propId] as Hashtable)["Number"] = "" + (int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop[propId] as Hashtable)["Number"].ToString()) + int.Parse(mTurnoverNode.Number));
                break;
            case "复活币":
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(mTurnoverNode.Number));
                break;
        }
        // Saves after every branch, including a Type that matches no case.
        PlayerInfoData.getInstance.savePlayerInfo();
    }

    public void showTurnover()
    {
        // Both panel references must be set; otherwise neither the panels nor the checkbox change.
        if (mActivityObj != null && mRuleObj != null)
        {
            NGUITools.SetActive(mActivityObj, true);
            NGUITools.SetActive(mRuleObj, false);
            mActivityBtn.isChecked = true;
        }
    }

    public void showRule()
    {
        if (mActivityObj != null && mRuleObj != null)
        {
            NGUITools.SetActive(mActivityObj, false);
            NGUITools.SetActive(mRuleObj, true);
        }
    }
}
