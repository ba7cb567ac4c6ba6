/*
 * Works like SkillBoost, but every 1/Chance units of travel it calls StartBoost with Number,
 * parsed with the invariant culture, instead of a timed boost, and it uses skill slot 1. Update
 * only acts after useSkill records the starting distance. unEquipSkill disarms the skill and
 * disables slot 1.
 */
using UnityEngine;

public class SkillChangeBoost : SkillBase {
	
	private bool mIsStartBoost;
	
	private float mCurrentDis;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(mIsStartBoost)
		{
			// With Chance "0.01" the boost repeats every 100 units of DistanceTraveled.
			if((GameController.SharedInstance.DistanceTraveled - mCurrentDis)  >= (1000f/(1000f * float.Parse(mWingSkillNode.Chance, System.Globalization.CultureInfo.InvariantCulture))))
			{
				mCurrentDis = GameController.SharedInstance.DistanceTraveled;
				GamePlayer.SharedInstance.StartBoost(float.Parse(mWingSkillNode.Number, System.Globalization.CultureInfo.InvariantCulture));
				
				if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5004"))
				{
					if(AudioManager.SharedInstance != null)
						AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_man_boost, 1.0f, 1.0f);
				}
				else
				{
					if(AudioManager.SharedInstance != null)
						AudioManager.SharedInstance.PlayFX( AudioManager.BllEffects.bll_girl_boost, 1.0f, 1.0f );
				}
				
				if(AudioManager.SharedInstance != null)
				    AudioManager.SharedInstance.PlayFX( AudioManager.BllEffects.bll_boost, 1.0f, 1.0f );
					
				MHUIManager.mSharedInstance.mInGameView.enableSKillItem(1, true);
			}
			else
			{
				// Between triggers slot 1 is cleared once the player reports boostEnding.
				if(GamePlayer.SharedInstance.boostEnding)
				{
					MHUIManager.mSharedInstance.mInGameView.disableSKillItem(1);
				}
			}
		}
	}

	public override void useSkill()
	{
		mIsStartBoost = true;
		
		mCurrentDis = GameController.SharedInstance.DistanceTraveled;
	}

	public override void unEquipSkill()
	{
		mIsStartBoost = false;
	    MHUIManager.mSharedInstance.mInGameView.disableSKillItem(1);
	}
}
