/*
 * Moves a fired bullet each frame straight toward a fixed point, at the run velocity plus 40. On
 * arrival it hits the stored obstacle if that obstacle still exists. It destroys itself on arrival
 * or after three seconds.
 */
using UnityEngine;

/// <summary>
/// 子弹：飞向目标点（速度加上玩家跑速），到达时打掉目标障碍；落空三秒后消失
/// </summary>
public class BulletBase : MonoBehaviour
{
	private Vector3 mTargetPosition;
	private float mSpeed;
	private Obstacle mObstacle;
	private float mLifeTime;

	public void initWithTargetPosition(Vector3 _targetPosition, float _runVelocity, Obstacle _obstacle)
	{
		mTargetPosition = _targetPosition;
		mSpeed = _runVelocity + 40f;
		mObstacle = _obstacle;
		mLifeTime = 3f;
	}

	void Update()
	{
		if (mLifeTime <= 0f)
			return;
		mLifeTime -= Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, mTargetPosition, mSpeed * Time.deltaTime);
		// Exact equality works because MoveTowards returns the target itself once it lies within
		// one step.
		if (transform.position == mTargetPosition)
		{
			if (mObstacle)
				mObstacle.onAttacked();
			mLifeTime = 0f;
		}
		if (mLifeTime <= 0f)
			Destroy(gameObject);
	}
}
