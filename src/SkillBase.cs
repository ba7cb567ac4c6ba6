/*
 * Base for wing skills. initWithNode stores the WingSkillNode whose Chance, Time and Number
 * strings the subclasses parse. useSkill applies a skill, and unEquipSkill undoes or disarms it.
 */
using UnityEngine;

public abstract class SkillBase : MHGameObject {
    public enum SkillType
    {
        MORE_MAGIC = 1,		
		SHIELD = 2,			
		UNKILL = 3,			
		MORE_SCORE = 4,		
		VACUUM = 5,			
		DIE_BOOST = 6,		
		FLY_BOOST = 7,		
		QUICK_ATTACK = 8,	
		MAX_MAGIC = 9,		
		GET_COIN = 10,		
		CHANGE_BOOST = 11,	
	}
	
    public  UIInfo.WingSkillNode mWingSkillNode;
	
	public abstract void useSkill();

	public abstract void unEquipSkill();
	
	public void initWithNode(UIInfo.WingSkillNode _wingSkillnode)
	{
		mWingSkillNode = _wingSkillnode;
	}
}
