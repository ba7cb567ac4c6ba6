/*
 * useSkill adds Number to mCoinScoreAdd and shows mAddScoreLab, and unEquipSkill reverses both.
 */
using UnityEngine;

public class SkillMoreCoinScoreAdd : SkillBase {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void useSkill()
	{
		// int.Parse is used here, so Number must be a whole number.
		MHUIManager.mSharedInstance.mInGameView.mCoinScoreAdd += int.Parse(mWingSkillNode.Number);
		MHUIManager.mSharedInstance.mInGameView.mAddScoreLab.enabled = true;
	}

	public override void unEquipSkill()
	{
		MHUIManager.mSharedInstance.mInGameView.mCoinScoreAdd -= int.Parse(mWingSkillNode.Number);
		MHUIManager.mSharedInstance.mInGameView.mAddScoreLab.enabled = false;
	}
}
