/*
 * While armed by useSkill, Update grants 30 coins every 1/Chance units traveled. It adds them to
 * the run total, refreshes the coin label, adds them to the stored gold and plays the grab effect
 * and sound. unEquipSkill only stops further grants.
 */
using UnityEngine;

public class SkillGetCoin : SkillBase {
	
	private bool mIsStartGetCoin;
	
	private float mCurrentDis;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(mIsStartGetCoin)
		{
			if((GameController.SharedInstance.DistanceTraveled - mCurrentDis)  >= (1000f/(1000f * float.Parse(mWingSkillNode.Chance, System.Globalization.CultureInfo.InvariantCulture))))
			{
				mCurrentDis = GameController.SharedInstance.DistanceTraveled;
				// The grant is a fixed 30; Number is not read.
				GamePlayer.SharedInstance.CoinCountTotal += 30;
				
				MHUIManager.mSharedInstance.mInGameView.setCoinCount(GamePlayer.SharedInstance.CoinCountTotal);
				
			    // gold is kept as a string, so it is parsed, raised by 30 and written back; gold
			    // "120" becomes "150".
			    PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + 30);
				
				GamePlayer.SharedInstance.playerFx.StartObjectGrab();
				
				if(AudioManager.SharedInstance != null)
				    AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_get_prop, 1.0f, 1.0f);
			}
		}
	}

	public override void useSkill()
	{
		mIsStartGetCoin = true;
		
		mCurrentDis = GameController.SharedInstance.DistanceTraveled;
	}

	public override void unEquipSkill()
	{
		mIsStartGetCoin = false;
	}
}
