/*
 * useSkill raises mMaxMP by Number and switches the view to bar 1, and unEquipSkill lowers it
 * again.
 */
using UnityEngine;

public class SkillMoreMP : SkillBase {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void useSkill()
	{
		GamePlayer.SharedInstance.mMPSystem.mMaxMP += float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture);
		
		MHUIManager.mSharedInstance.mInGameView.mUseBar = 1;
		MHUIManager.mSharedInstance.mInGameView.setBar();
	}

	public override void unEquipSkill()
	{
		GamePlayer.SharedInstance.mMPSystem.mMaxMP -= float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture);
		// Bar 0 is restored and addMP(0) called only when mIsUsePowerProp is false; otherwise the
		// bar is left as it is.
		if(!GamePlayer.SharedInstance.mIsUsePowerProp)
		{
		   MHUIManager.mSharedInstance.mInGameView.mUseBar = 0;
		   MHUIManager.mSharedInstance.mInGameView.setBar();
		   GamePlayer.SharedInstance.mMPSystem.addMP(0);
		}
	}
}
