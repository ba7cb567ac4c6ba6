using UnityEngine;

public abstract class AttackBehaviour : MHGameObject {
    /// <summary>
    /// Empty body; the subclasses play their animations inside attackStart.
    /// </summary>
    public void playAttackAnimation()
    {
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public abstract void attackStart();

    /// <summary>
    /// 正在攻击
    /// </summary>
    public abstract void attacking();

    /// <summary>
    /// 攻击尽头
    /// </summary>
    public abstract void attackEnd();
}
