using UnityEngine;

public class SkillUnDeath : SkillBase {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Sets mIsOffsetDeath while equipped; unEquipSkill clears it.
	/// </summary>
	public override void useSkill()
	{
		GamePlayer.SharedInstance.mIsOffsetDeath = true;
	}

	public override void unEquipSkill()
	{
	    GamePlayer.SharedInstance.mIsOffsetDeath = false;
	}
}
