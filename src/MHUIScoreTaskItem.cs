/*
 * Fills a score task row with its name, "goal / target" text, an in-progress or finished sprite
 * from isFinish, and a fill of goal over target, so 2 of 8 gives 0.25.
 */
using UnityEngine;

public class MHUIScoreTaskItem : MHGameObject {
	public UILabel mIntroLab;
	public UILabel mPlanLab;
	
	public UISprite mFinishSp;
	
	public UIFilledSprite mFilledSp;
	
	public UIInfo.TaskItemNode mTaskItemNode;
	public UIInfo.PlayerInfoTaskScoreNode mPlayerInfoTaskScoreNode;
	
	public void updateView() {
		mIntroLab.text = mTaskItemNode.Name;
		mPlanLab.text = mPlayerInfoTaskScoreNode.Goal + " / " + mTaskItemNode.Number;
		if (mPlayerInfoTaskScoreNode.isFinish.Equals("0")) {
			mFinishSp.spriteName = "go_ahead_label";
				mFinishSp.MakePixelPerfect();
		} else {
			mFinishSp.spriteName = "finish";
				mFinishSp.MakePixelPerfect();
		}
		
		mFilledSp.fillAmount = float.Parse(mPlayerInfoTaskScoreNode.Goal)/float.Parse(mTaskItemNode.Number);
		
	}
}
