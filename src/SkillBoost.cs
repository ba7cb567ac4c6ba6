/*
 * After useSkill arms it, Update checks each frame the distance traveled since the last trigger.
 * Every 1/Chance units it starts a boost lasting Time, plays sounds and enables skill slot 2.
 * Between triggers it clears the slot once the boost is ending. unEquipSkill disarms the skill and
 * clears the slot.
 */
using UnityEngine;

public class SkillBoost : SkillBase {
	
	private bool mIsStartBoost;
	
	private float mCurrentDis;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(mIsStartBoost)
		{
			// 1000/(1000*Chance) reduces to 1/Chance, so Chance "0.005" needs 200 units of travel;
			// Chance "0" gives infinity, so the boost never fires.
			if((GameController.SharedInstance.DistanceTraveled - mCurrentDis)  >= (1000f/(1000f * float.Parse(mWingSkillNode.Chance, System.Globalization.CultureInfo.InvariantCulture))))
			{
				mCurrentDis = GameController.SharedInstance.DistanceTraveled;
				GamePlayer.SharedInstance.StartBoostWithTime(float.Parse(mWingSkillNode.Time));
				
				// Character "5004" gets bll_man_boost and any other character gets bll_girl_boost;
				// bll_boost plays in both cases.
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
					
				MHUIManager.mSharedInstance.mInGameView.enableSKillItem(2, true);
			}
			else
			{
				if(GamePlayer.SharedInstance.boostEnding)
				{
					MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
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
	   MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
	}
}
