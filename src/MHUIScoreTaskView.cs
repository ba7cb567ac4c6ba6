/*
 * Drives the score-task panel by pairing the player's current integral task record from
 * PlayerInfoData with its definition in the integral task table, and filling the task rows, award
 * slots and claim button from the two. updateView must run updateTaskContent before updateAward,
 * because updateAward reads the mTaskScoreNode that updateTaskContent sets. mIsFinish, also set
 * there, decides whether a grade dialog is offered and whether the skip dialog may open. giveAward
 * and giveUpTask change the player record, save it and call updateView again, so the panel redraws
 * from the new state.
 */
using UnityEngine;
using System.Collections;

public class MHUIScoreTaskView : MHGameObject {

    /// <summary>
    /// Row i is paired with entry i of both the task definition and the player's task record, so
    /// both must hold at least as many entries as this list.
    /// </summary>
    public System.Collections.Generic.List<MHUIScoreTaskItem> mScoreTaskItems = new System.Collections.Generic.List<MHUIScoreTaskItem>();
    public System.Collections.Generic.List<MHUIScoreAwardItem> mScoreAwardItems = new System.Collections.Generic.List<MHUIScoreAwardItem>();
    public GameObject mGetAwardBtn;
    public UISprite mUnGetSp;

    /// <summary>
    /// Definition of the current integral task, rebuilt on every updateTaskContent and read by
    /// updateAward, giveAward and giveUpTask; it is null until that first call.
    /// </summary>
    private UIInfo.TaskScoreNode mTaskScoreNode;
    /// <summary>
    /// Set by updateTaskContent from the task states. While true, the skip dialog stays closed and
    /// updateView looks for a grade dialog to offer.
    /// </summary>
    private bool mIsFinish;

    /// <summary>
    /// 更新视图
    /// </summary>
    public void updateView()
    {
        updateTaskContent();
        updateAward();
        int state = PlayerPrefs.GetInt("bll_tutorial_index", -1);
        // The tutorial index defaults to -1 when never stored, which matches neither tutorial
        // branch. At index 11, a player still at gradeLv "0" gets the dialog for grade entry
        // "1501", and any other player only has the index moved to 12.
        if (state == 11 && PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv.Equals("0"))
        {
            UIInfo.GradeNode gradeNode = new UIInfo.GradeNode(UIDataControl.getInstance.mGradeTable["1501"] as Hashtable);
            MHUIManager.mSharedInstance.showGradeDialog(true);
            MHUIManager.mSharedInstance.mGradeDialog.mGradeNode = gradeNode;
            MHUIManager.mSharedInstance.mGradeDialog.init();
        }
        else if (state == 11 && !PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv.Equals("0"))
        {
            PlayerPrefs.SetInt("bll_tutorial_index", 12);
        }
        else if(mIsFinish)
        {
            // Runs outside tutorial index 11. It scans every grade entry for the one whose TaskID
            // is the current integral task id, and stops at the first match.
            UIInfo.playerInfoIntegralTaskNode integralTaskNode = new UIInfo.playerInfoIntegralTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.integralTask);
            foreach (DictionaryEntry element in UIDataControl.getInstance.mGradeTable)
            {
                UIInfo.GradeNode gradeNode = new UIInfo.GradeNode(element.Value as Hashtable);
                if(gradeNode.TaskID.Equals(integralTaskNode.Id))
                {
                    // A grade ("1501" is grade 1) is not offered to a player whose gradeLv is already at or above it.
                    if (int.Parse(gradeNode.Id) - 1500 <= int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv))
                    {
                        // Example: grade Id "1503" gives 3, so a player whose gradeLv is "3" or
                        // higher gets no dialog. The return ends the whole method.
                        return;
                    }
                    MHUIManager.mSharedInstance.showGradeDialog(true);
                    MHUIManager.mSharedInstance.mGradeDialog.mGradeNode = gradeNode;
                    MHUIManager.mSharedInstance.mGradeDialog.init();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 更新任务内容
    /// </summary>
    public void updateTaskContent()
    {
        UIInfo.playerInfoIntegralTaskNode integralTaskNode = new UIInfo.playerInfoIntegralTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.integralTask);
        mTaskScoreNode = new UIInfo.TaskScoreNode(UIDataControl.getInstance.mIntegralTaskTable[integralTaskNode.Id] as Hashtable);
        int count = integralTaskNode.Task.Count;
        // The scan runs in order. The first "0" hides the button, shows mUnGetSp and stops.
        // Otherwise each entry overwrites the one before, so the last one wins: ["1","1"] shows
        // the button with mIsFinish true, ["1","2"] hides both and leaves it false, and an empty
        // list leaves all three unchanged.
        for (int i = 0; i < count; ++i)
        {
            if ((integralTaskNode.Task[i] as Hashtable)["isFinish"].Equals("0"))
            {
                NGUITools.SetActive(mGetAwardBtn.gameObject, false);
                mUnGetSp.enabled = true;
                mIsFinish = false;
                break;
            }
            else if((integralTaskNode.Task[i] as Hashtable)["isFinish"].Equals("1"))
            {
                NGUITools.SetActive(mGetAwardBtn.gameObject, true);
                mUnGetSp.enabled = false;
                mIsFinish = true;
            }
            else
            {
                NGUITools.SetActive(mGetAwardBtn.gameObject, false);
                mIsFinish = false;
                mUnGetSp.enabled = false;
            }
        }
        int taskItemCount = mScoreTaskItems.Count;
        for (int i = 0; i < taskItemCount; ++ i)
        {
            mScoreTaskItems[i].mTaskItemNode = new UIInfo.TaskItemNode(mTaskScoreNode.Task[i] as Hashtable);
            mScoreTaskItems[i].mPlayerInfoTaskScoreNode = new UIInfo.PlayerInfoTaskScoreNode(integralTaskNode.Task[i] as Hashtable);
            mScoreTaskItems[i].updateView();
        }
    }

    /// <summary>
    /// 更新奖励
    /// </summary>
    public void updateAward()
    {
        int awardItemCount = mScoreAwardItems.Count;
        int awardCount = mTaskScoreNode.Award.Count;
        // With exactly one award, only slot 0 shows, at x -80. Otherwise every slot shows at x =
        // -150 + i*140 (three slots sit at -150, -10 and 130) and reads Award[i], so the
        // definition then needs at least as many awards as slots.
        for (int i = 0; i < awardItemCount; ++ i)
        {
            if(awardCount == 1)
            {
                if(i == 0)
                {
                    NGUITools.SetActive(mScoreAwardItems[i].gameObject, true);
                    mScoreAwardItems[i].gameObject.transform.localPosition = new Vector3(-80, 0, 0);
                    mScoreAwardItems[i].mTaskScoreAwardNode = new UIInfo.TaskScoreAwardNode(mTaskScoreNode.Award[i] as Hashtable);
                    mScoreAwardItems[i].updateItem();
                }
                else
                {
                    NGUITools.SetActive(mScoreAwardItems[i].gameObject, false);
                }
            }
            else
            {
                NGUITools.SetActive(mScoreAwardItems[i].gameObject, true);
                mScoreAwardItems[i].gameObject.transform.localPosition = new Vector3(-150 + i * 140, 0, 0);
                mScoreAwardItems[i].mTaskScoreAwardNode = new UIInfo.TaskScoreAwardNode(mTaskScoreNode.Award[i] as Hashtable);
                mScoreAwardItems[i].updateItem();
            }
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void giveAward()
    {
        // Each award adds its Number to a counter that the player record keeps as a string, so the
        // counter is parsed, summed and stored back as text. Types other than the three below add
        // nothing and are left out of the tip text.
        int awardCount = mTaskScoreNode.Award.Count;
        string awardStr = string.Empty;
        for (int i = 0; i < awardCount; ++ i)
        {
            UIInfo.TaskScoreAwardNode awardItemNode = new UIInfo.TaskScoreAwardNode(mTaskScoreNode.Award[i] as Hashtable);
            switch(awardItemNode.Type)
            {
                case "Gold":
                    PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(awardItemNode.Number));
                    MHUIManager.mSharedInstance.mTaskView.mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
                    awardStr = awardStr + " 金币*" + awardItemNode.Number;
                    break;
                case "Qian":
                    PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(awardItemNode.Number));
                    awardStr = awardStr + " 补签卡*" + awardItemNode.Number;
                    break;
                case "Fuhuo":
                    PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(awardItemNode.Number));
                    awardStr = awardStr + " 复活币*" + awardItemNode.Number;
                    break;
                default:
                    break;
            }
        }

        UIInfo.playerInfoIntegralTaskNode integralTaskNode = new UIInfo.playerInfoIntegralTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.integralTask);
        // The next id is the current one plus one, so "7" becomes "8". If the table holds that
        // key, the player moves on with every state and Goal reset to "0". Otherwise each state
        // becomes "2", which updateTaskContent treats as neither claimable nor pending.
        string nextId = "" + (int.Parse(integralTaskNode.Id) + 1);
        if(UIDataControl.getInstance.mIntegralTaskTable[nextId] != null)
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.integralTask["Id"] = nextId;
            int taskCount = integralTaskNode.Task.Count;
            for(int i = 0; i < taskCount; ++ i)
            {
                ((PlayerInfoData.getInstance.mPlayerInfoNode.integralTask["Task"] as ArrayList)[i] as Hashtable)["isFinish"] = "0";
                ((PlayerInfoData.getInstance.mPlayerInfoNode.integralTask["Task"] as ArrayList)[i] as Hashtable)["Goal"] = "0";
            }
        }
        else
        {
            int taskCount = integralTaskNode.Task.Count;
            for (int i = 0; i < taskCount; ++i)
            {
                ((PlayerInfoData.getInstance.mPlayerInfoNode.integralTask["Task"] as ArrayList)[i] as Hashtable)["isFinish"] = "2";
            }
        }
        // The record is saved before the redraw. updateView then re-reads it, so the claim button
        // hides.
        PlayerInfoData.getInstance.savePlayerInfo();
        updateView();

        
        // TaskControl's score-task list is rebuilt from the factory so tracking follows the new
        // task id; giveUpTask writes into its first entry.
        TaskControl.getInstance.mCurrentScoreTasks.Clear();
        TaskControl.getInstance.mCurrentScoreTasks = TaskFactory.getInstance.initCurrentScoreTasks();

        // The tip lists every granted award. Its fades pass this object and the method name
        // destory, which hides the tip again.
        MHUIManager.mSharedInstance.showRewardsTips("[FFFF00]领取[00ff00]" + awardStr + "[FFFF00]!", true, 250);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0, -10, -20), new Vector3(0, 10, -20), 2.0f);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, this.gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 3.0f);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, this.gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 2.0f);
    }

    public void destory()
    {
        MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 320);
    }

    /// <summary>
    /// 显示跳过任务提示
    /// </summary>
    public void showJumpTaskDialog()
    {
        // When the last scan left a claimable state, there is nothing to skip, so the dialog stays
        // closed.
        if(mIsFinish)
        {
            return;
        }
        MHUIManager.mSharedInstance.ShowJumpTaskDialog(true);
    }

    public void closeJumpTaskDialog()
    {
        MHUIManager.mSharedInstance.ShowJumpTaskDialog(false);
    }

    /// <summary>
    /// 放弃任务
    /// </summary>
    public void giveUpTask()
    {
        // Only the first task whose state is "0" is handled per call. The loop stops there whether
        // or not the player could pay, and the dialog closes on every path.
        UIInfo.playerInfoIntegralTaskNode integralTaskNode = new UIInfo.playerInfoIntegralTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.integralTask);
        int taskCount = integralTaskNode.Task.Count;
        for (int i = 0; i < taskCount; ++i)
        {
            UIInfo.PlayerInfoTaskScoreNode element = new UIInfo.PlayerInfoTaskScoreNode(integralTaskNode.Task[i] as Hashtable);
            if (element.isFinish.Equals("0"))
            {
                // Skipping costs 1000 gold, so 1500 becomes 500. The task is marked "1" with Goal
                // set to its target Number, both in the saved record and in TaskControl's first
                // current score task, so the live tracker and the stored record agree.
                if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) >= 1000)
                {
                    UIInfo.TaskItemNode taskItemNode = new UIInfo.TaskItemNode(mTaskScoreNode.Task[i] as Hashtable);
                    PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - 1000);
                    ((PlayerInfoData.getInstance.mPlayerInfoNode.integralTask["Task"] as ArrayList)[i] as Hashtable)["isFinish"] = "1";
                    ((PlayerInfoData.getInstance.mPlayerInfoNode.integralTask["Task"] as ArrayList)[i] as Hashtable)["Goal"] = taskItemNode.Number;
                    ((TaskControl.getInstance.mCurrentScoreTasks[0].mTaskInfo as TaskScoreInfo).TaskState[i] as Hashtable)["isFinish"] = "1";
                    ((TaskControl.getInstance.mCurrentScoreTasks[0].mTaskInfo as TaskScoreInfo).TaskState[i] as Hashtable)["Goal"] = taskItemNode.Number;
                    PlayerInfoData.getInstance.savePlayerInfo();
                    updateView();
                    MHUIManager.mSharedInstance.mTaskView.mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
                    Umeng.GA.Buy("跳过积分任务一次", 1, 1000);
                }
                else
                {
                    // With less than 1000 gold nothing is changed, and a tip offering the shop is
                    // shown instead.
                    MHUIManager.mSharedInstance.showGameTipsView(true);
                    MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
                }
                break;
            }
        }
        closeJumpTaskDialog();
    }
}
