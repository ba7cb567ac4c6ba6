/*
 * Each method plays one of three effect controllers, which must be assigned before it is called.
 */
using UnityEngine;

/// <summary>
/// 玩家身上的特效
/// </summary>
public class PlayerFx : MonoBehaviour
{
	public GameEffectController mYouleAttackEffect;
	public GameEffectController mObjectGrabEffect;
	public GameEffectController mStumbleProofEffect;

	public void PlayYouleAttack()
	{
		mYouleAttackEffect.play();
	}

	public void StartObjectGrab()
	{
		mObjectGrabEffect.play();
	}

	public void StartStumbleProof()
	{
		mStumbleProofEffect.play();
	}
}
