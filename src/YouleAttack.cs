/*
 * Applies the melee hit that AttackNearBehaviour arms through mIsYouleAttack. On a trigger entry,
 * onAttacked runs and the effect plays only when the collider is the nearest obstacle's box
 * collider. The flag is cleared on every entry, hit or miss.
 */
using UnityEngine;

public class YouleAttack : MonoBehaviour {
	
	public GameEffectController mYouleAttackEffect;
	
	void OnTriggerEnter(Collider other)
    {
		if(GamePlayer.SharedInstance.mIsYouleAttack)
		{
		    if(other.gameObject!=null)
		    {
			    Obstacle nearest = GamePlayer.SharedInstance.mInCameraNearestObstacle;
			
			    if(nearest != null && other == nearest.mBoxCollider)
			    {
				    if(mYouleAttackEffect != null)
				    {
				       mYouleAttackEffect.play();
				    }
				    nearest.onAttacked();
			    }
		    }
		    GamePlayer.SharedInstance.mIsYouleAttack = false;
		}
	}
}
