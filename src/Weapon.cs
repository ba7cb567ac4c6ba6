/// <summary>
/// 玩家的武器：等级，攻击冷却（秒），打掉一个障碍的积分和魔力，来自武器表当前等级
/// </summary>
public class Weapon
{
	public int mLevel;
	public float mAttackCD;
	public int mEnemyScoreAdd;
	/// <summary>
	/// The magic gain is a float, while the score gain is whole.
	/// </summary>
	public float mEnemyMPAdd;
}
