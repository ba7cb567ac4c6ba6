/*
 * Adds each obstacle to GameController's list on Awake and removes it on destroy; onAttacked
 * counts one broken obstacle on the view and then removes it, while remove alone skips the count.
 */
using UnityEngine;

/// <summary>
/// 跑道上的障碍：玩家撞上会死；被攻击打掉时记入本局的障碍数
/// </summary>
public class Obstacle : MHGameObject
{
	// 瞄准点，没有时瞄准障碍本身
	public Transform mAttackTarget;
	public Collider mBoxCollider;

	// 已被选为攻击目标，不再重复攻击
	[HideInInspector]
	public bool mIfOnAttacking;
	[HideInInspector]
	public bool mIsBroken;
	// json_obstacle 的 AttackLevel：武器等级够得着才打得掉
	[HideInInspector]
	public int mAttackLevel;

	void Awake()
	{
		if (mBoxCollider == null)
			mBoxCollider = gameObject.AddComponent<BoxCollider>();
		GameController.SharedInstance.mObstacles.Add(this);
	}

	void OnDestroy()
	{
		GameController.SharedInstance.mObstacles.Remove(this);
	}

	public void onAttacked()
	{
		// Destroy takes effect at the end of the frame, so mIsBroken keeps a second hit in that
		// frame from counting again.
		if (mIsBroken)
			return;
		GameController.SharedInstance.mInGameView.setObstacle(1);
		remove();
	}

	// 不计分地移走
	public void remove()
	{
		mIsBroken = true;
		Destroy(gameObject);
	}
}
