using UnityEngine;

public class SkillDeathBoost : SkillBase {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only toggles the player flag; unEquipSkill clears it.
	/// </summary>
	public override void useSkill()
	{
		GamePlayer.SharedInstance.mIsDeathBoost = true;
	}

	public override void unEquipSkill()
	{
	    GamePlayer.SharedInstance.mIsDeathBoost = false;
	}
}
