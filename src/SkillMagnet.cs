/*
 * While armed, Update starts a vacuum lasting Time every 1/Chance units traveled and enables slot
 * 2. unEquipSkill disarms the skill and clears the slot.
 */
using UnityEngine;

public class SkillMagnet : SkillBase {
	
	private bool mIsStartMagnet;
	
	private float mCurrentDis;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(mIsStartMagnet)
		{
			if((GameController.SharedInstance.DistanceTraveled - mCurrentDis)  >= (1000f/(1000f * float.Parse(mWingSkillNode.Chance, System.Globalization.CultureInfo.InvariantCulture))))
			{
				mCurrentDis = GameController.SharedInstance.DistanceTraveled;
				GamePlayer.SharedInstance.StartVacuum(float.Parse(mWingSkillNode.Time));
				
				if(AudioManager.SharedInstance != null)
				    AudioManager.SharedInstance.PlayFX( AudioManager.BllEffects.bll_get_prop, 1.0f, 1.0f );
					
				MHUIManager.mSharedInstance.mInGameView.enableSKillItem(2, true);
			}
			else
			{
				// Between triggers slot 2 is cleared on any frame where HasVacuum is false.
				if(!GamePlayer.SharedInstance.HasVacuum)
				{
					MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
				}
			}
		}
	}

	public override void useSkill()
	{
		mIsStartMagnet = true;
		
		mCurrentDis = GameController.SharedInstance.DistanceTraveled;
	}

	public override void unEquipSkill()
	{
		mIsStartMagnet = false;
	    MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
	}
}
