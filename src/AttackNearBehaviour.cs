/*
 * Melee counterpart of AttackIntervalBehaviour: the same once-per-obstacle range check in Update,
 * but with a much shorter reach. attackStart plays the player's effect, sets mIsYouleAttack and
 * plays the attack and run animations. It spawns nothing; YouleAttack's trigger uses and clears
 * the flag.
 */
using UnityEngine;

public class AttackNearBehaviour : AttackBehaviour {
	
	
    public GameObject mBulletPreFab;
	
	private void Update()
	{
	    if(GamePlayer.SharedInstance.mIsStartBoost)return;
		
	    Obstacle _obstacle = GamePlayer.SharedInstance.mInCameraNearestObstacle;
		
		if(_obstacle && !_obstacle.mIfOnAttacking)
		{
			float _distance = 0f;
			if(_obstacle.mAttackTarget == null)
			{
			    _distance = Vector3.SqrMagnitude(_obstacle.getTransform.position - GamePlayer.SharedInstance.CachedTransform.position);
			}
			else
			{
				_distance = Vector3.SqrMagnitude(_obstacle.mAttackTarget.position - GamePlayer.SharedInstance.CachedTransform.position);
			}
			
			// Squared distance under 40 means about 6.3 units.
			if(_distance < 40f)
			{
				_obstacle.mIfOnAttacking = true;
				GamePlayer.SharedInstance.attackStart();
				GamePlayer.SharedInstance.attacking();
				GamePlayer.SharedInstance.attackEnd();
			}
		}
	}

    public override void attackStart()
    {
        if(GamePlayer.SharedInstance.playerFx != null)
		{
		    GamePlayer.SharedInstance.playerFx.PlayYouleAttack();
		}

        // This flag stays set until YouleAttack's OnTriggerEnter next fires.
        GamePlayer.SharedInstance.mIsYouleAttack = true;

        GamePlayer.SharedInstance.doPlayAnimation(GamePlayer.AnimType.kAttack, false, false, 0.2f, true, PlayMode.StopAll);
        GamePlayer.SharedInstance.doPlayAnimation(GamePlayer.AnimType.kRun, true, false, 0.2f, true, PlayMode.StopAll);
    }

    public override void attacking()
    {
    }

    public override void attackEnd()
    {

    }
}
