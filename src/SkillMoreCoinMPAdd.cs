/*
 * useSkill adds Number to mMPAdd and unEquipSkill subtracts it. The skill slot depends on the
 * character: slot 0 for "5002" and slot 2 for every other character, with the same choice on both
 * sides.
 */
using UnityEngine;

public class SkillMoreCoinMPAdd : SkillBase {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void useSkill()
	{
		MHUIManager.mSharedInstance.mInGameView.mMPAdd += float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture);
		
		if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5002"))
		{
		   MHUIManager.mSharedInstance.mInGameView.enableSKillItem(0, false);
		}
		else
		{
		   MHUIManager.mSharedInstance.mInGameView.enableSKillItem(2, false);
		}
	}

	public override void unEquipSkill()
	{
		MHUIManager.mSharedInstance.mInGameView.mMPAdd -= float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture);
		if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5002"))
		{
		   MHUIManager.mSharedInstance.mInGameView.disableSKillItem(0);
		}
		else
		{
		   MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
		}
	}
}
