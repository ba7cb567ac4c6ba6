/*
 * Shows a grade-up reward dialog and applies the reward as soon as init runs. init reads two
 * awards from mGradeNode, fills the sprites and labels, then adds gold, raises the grade level and
 * saves. closeDialog can also advance the tutorial at one step.
 */
using UnityEngine;
using System.Collections;

public class MHUIGradeDialog : MHGameObject {

	public UISprite mGradeSp;

	public UISprite mGradeTitleSp;

	public UISprite mAwardIcon1;

	public UILabel mAwardLab1;

	public UISprite mAwardIcon2;
	
	public UILabel mAwardLab2;

	public UIInfo.GradeNode mGradeNode;

	/// <summary>
	/// Sprite names use gradeLv + 1 before gradeLv is incremented, so a level of "2" shows grade_3
	/// and then stores "3"; each call grants the gold and raises the level again. Award 0 is a
	/// fraction shown as a percent ("0.05" shows +5%), and award 1 is a gold amount.
	/// </summary>
	public void init()
	{
		UIInfo.GradeAwardNode node1 = new UIInfo.GradeAwardNode(mGradeNode.Award[0] as Hashtable);

		UIInfo.GradeAwardNode node2 = new UIInfo.GradeAwardNode(mGradeNode.Award[1] as Hashtable);

		mGradeSp.spriteName = "grade_" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv) + 1);

		mGradeTitleSp.spriteName = "title_grade_" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv) + 1);

		mAwardIcon1.spriteName = "add_gold";
		
		mAwardLab1.text = "结算+" + float.Parse(node1.Number, System.Globalization.CultureInfo.InvariantCulture) * 100 + "%";

		mAwardIcon2.spriteName = "gold_icon";
		
		mAwardLab2.text = "x" + node2.Number;

		PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(node2.Number));

		PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv) + 1);

		PlayerInfoData.getInstance.mPlayerInfoNode.gradeGoldAdd = node1.Number;

		PlayerInfoData.getInstance.savePlayerInfo();

		MHUIManager.mSharedInstance.mTaskView.mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
	}

	//关闭按钮
	public void closeDialog() 
	{
		MHUIManager.mSharedInstance.showGradeDialog(false);

		// Defaults to -1 when no step is stored. Only step 11 reacts: it starts the tutorial's
		// Step11 and advances the saved index to 12, so this runs once.
		int currentStep = PlayerPrefs.GetInt("bll_tutorial_index", -1);

		if (currentStep == 11) {
			
			MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step11,Tutorial.TutorialItemStep.ItemStep0);

			PlayerPrefs.SetInt("bll_tutorial_index", 12);
		}
	}
}
