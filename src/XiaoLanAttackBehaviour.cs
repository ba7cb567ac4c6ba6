/*
 * Every override only calls the base, so it attacks exactly like AttackIntervalBehaviour.
 */
using UnityEngine;

public class XiaoLanAttackBehaviour : AttackIntervalBehaviour {

    public override void attackStart()
    {
        base.attackStart();
    }

    public override void attacking()
    {
        base.attacking();
    }

    public override void attackEnd()
    {
        base.attackEnd();
    }
}
