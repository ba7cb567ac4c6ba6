/*
 * useSkill subtracts Number from the weapon's mAttackCD and shows slot 1, and unEquipSkill adds it
 * back. The two cancel out only when Number is parsed to the same value both times.
 */
using UnityEngine;

public class SkillFastAttack : SkillBase {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void useSkill()
	{
		GamePlayer.SharedInstance.mWeapon.mAttackCD -= float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture);
		MHUIManager.mSharedInstance.mInGameView.enableSKillItem(1, false);
	}

	public override void unEquipSkill()
	{
		GamePlayer.SharedInstance.mWeapon.mAttackCD += float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture);
	    MHUIManager.mSharedInstance.mInGameView.disableSKillItem(1);
	}
}
