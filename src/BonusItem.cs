/// <summary>
/// 跑道上的道具种类
/// </summary>
public class BonusItem
{
	/// <summary>
	/// The first six values (indices 0–5) are the random drops; the wing pieces never are.
	/// </summary>
	public enum BonusItemType
	{
		Boost,
		DrugBundle,
		MegaCoin,
		ScoreBonus,
		Poof,
		Vacuum,
		AngelWingPiece,
		DevilWingPiece,
	}

	// 为 true 时显示跑道上所有道具
	public static bool mShowAllPowerUps;

	public static void ShowAllPowerUps(bool _isShow)
	{
		mShowAllPowerUps = _isShow;
	}
}
