/*
 * While armed, Update calls StartPoof with Time every 1/Chance units traveled and enables slot 2.
 * unEquipSkill disarms the skill and clears the slot.
 */
using UnityEngine;

public class SkillShield : SkillBase {
	
	private bool mIsStartShield;
	
	private float mCurrentDis;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(mIsStartShield)
		{
			if((GameController.SharedInstance.DistanceTraveled - mCurrentDis)  >= (1000f/(1000f * float.Parse(mWingSkillNode.Chance, System.Globalization.CultureInfo.InvariantCulture))))
			{
				mCurrentDis = GameController.SharedInstance.DistanceTraveled;
				GamePlayer.SharedInstance.StartPoof(float.Parse(mWingSkillNode.Time));
				
				MHUIManager.mSharedInstance.mInGameView.enableSKillItem(2, true);
			}
			else
			{
				// Slot 2 is cleared only when PoofTimeLeft is exactly 0.
				if(GamePlayer.SharedInstance.PoofTimeLeft == 0)
				{
					MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
				}
			}
		}
	}

	public override void useSkill()
	{
		mIsStartShield = true;
		
		mCurrentDis = GameController.SharedInstance.DistanceTraveled;
	}

	public override void unEquipSkill()
	{
		mIsStartShield = false;
	    MHUIManager.mSharedInstance.mInGameView.disableSKillItem(2);
	}
}
