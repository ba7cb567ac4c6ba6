/*
 * Fires one bullet at the nearest obstacle in camera view once the player comes within range,
 * unless the player is boosting. Update measures squared distance to the obstacle, or to its
 * mAttackTarget when set, and marks the obstacle as attacked so each one triggers only once. It
 * then runs the player's attackStart, attacking and attackEnd in order. attackStart launches the
 * creatBullet coroutine, which picks a target point, plays the attack animation, waits part of the
 * clip, and spawns a BulletBase from the prefab aimed at that point.
 */
using UnityEngine;
using System.Collections;

public class AttackIntervalBehaviour : AttackBehaviour {
	
	
    public GameObject mBulletPreFab;
	
	private void Update()
	{
	    if(GamePlayer.SharedInstance.mIsStartBoost)return;
		
	    Obstacle _obstacle = GamePlayer.SharedInstance.mInCameraNearestObstacle;
		// The mIfOnAttacking check stops a second attack on an obstacle that has already been
		// marked.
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
			
			// Squared distance is compared, so 600 means about 24.5 units, since the square root
			// of 600 is about 24.49.
			if(_distance < 600f)
			{
				// The flag is set before the attack calls, so the next frame does not start the
				// same attack again.
				_obstacle.mIfOnAttacking = true;
				GamePlayer.SharedInstance.attackStart();
				GamePlayer.SharedInstance.attacking();
				GamePlayer.SharedInstance.attackEnd();
			}
		}
	}

    public override void attackStart()
    {
        StartCoroutine(creatBullet());
    }

    public override void attacking()
    {
    }

    public override void attackEnd()
    {

    }
	
	private IEnumerator creatBullet()
	{
		if(mBulletPreFab && GamePlayer.SharedInstance)
		{
			Obstacle _obstacle = GamePlayer.SharedInstance.mInCameraNearestObstacle;
			
			// The point one unit ahead is dropped to the player's height, so _playerDirection is
			// forward with the vertical part removed; forward (0, 0.6, 0.8) gives direction (0, 0,
			// 1).
			Vector3 _playerTargetPos = GamePlayer.SharedInstance.CachedTransform.position + GamePlayer.SharedInstance.CachedTransform.forward;
			_playerTargetPos.y = GamePlayer.SharedInstance.CachedTransform.position.y;
			
			Vector3 _playerDirection = (_playerTargetPos - (GamePlayer.SharedInstance.CachedTransform.position)).normalized;
			
			Vector3 _targetPosition;
			if(_obstacle)
			{
				//當我們朝前方看的時候
				float _direction = Vector3.Dot(GamePlayer.SharedInstance.CachedTransform.forward, _obstacle.getTransform.position - GamePlayer.SharedInstance.CachedTransform.position);
				// A positive dot product means the obstacle is in front of the player; it is then
				// aimed at directly, through mAttackTarget when that is set.
				if(_direction>0)
			    {			
				    if(_obstacle.mAttackTarget == null)
				    {
					   _targetPosition = _obstacle.getTransform.position;
				    }
				    else
				    {
					   _targetPosition = _obstacle.mAttackTarget.position;
				    }
				}else
				{
					 // An obstacle behind the player is not chased; the bullet aims 50 units ahead
					 // along the flat direction and 2 units up.
					 _targetPosition = GamePlayer.SharedInstance.CachedTransform.position + _playerDirection * 50 + (GamePlayer.SharedInstance.CachedTransform.up *2);
				}
			}
			else
			{
			    _targetPosition = GamePlayer.SharedInstance.CachedTransform.position + _playerDirection * 50 + (GamePlayer.SharedInstance.CachedTransform.up *2);
			}
			
						
			GamePlayer.SharedInstance.doPlayAnimation(GamePlayer.AnimType.kAttack, false, false, 0.2f, true, PlayMode.StopAll);
			GamePlayer.SharedInstance.doPlayAnimation(GamePlayer.AnimType.kRun, true, false, 0.2f, true, PlayMode.StopAll);
			
			float _time = GamePlayer.SharedInstance.AnimateObject["Attack01"].length;
			float _speed  = GamePlayer.SharedInstance.AnimateObject["Attack01"].speed;
			// Waits 40% of the clip's play time, its length over its speed, e.g. a 1.0 s clip at
			// speed 2 waits 0.2 s.
			float _playTime = _time / _speed;
			
			// The target position is fixed before this wait, so the bullet aims where the target
			// was when the coroutine started.
			yield return new WaitForSeconds(_playTime * 0.4f);
			
			// Pitch comes from this object's transform, and yaw and roll come from the player.
			Quaternion _quaternion = Quaternion.Euler(getTransform.eulerAngles.x, GamePlayer.SharedInstance.CachedTransform.eulerAngles.y, GamePlayer.SharedInstance.CachedTransform.eulerAngles.z);
			
			GameObject _bulletGameObject = (GameObject)MHWidget.Instantiate(mBulletPreFab, getTransform.position, _quaternion);
			
			BulletBase _bullet = _bulletGameObject.GetComponent<BulletBase>();
			
			// _obstacle may be null here when no obstacle was in view; it is passed on as it is.
			_bullet.initWithTargetPosition(_targetPosition, GamePlayer.SharedInstance.getRunVelocity(), _obstacle);
			
		}
	}
	
}
