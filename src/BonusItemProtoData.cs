/// <summary>
/// 金币、道具和翅膀碎片在跑道上的间距（米），由 MHUIInGameView.setScore 按当前阶段写入
/// </summary>
public class BonusItemProtoData
{
	private static BonusItemProtoData mSharedInstance;
	/// <summary>
	/// Creates the instance on the first read and returns that same instance on every later read.
	/// </summary>
	public static BonusItemProtoData SharedInstance
	{
		get
		{
			if (mSharedInstance == null)
				mSharedInstance = new BonusItemProtoData();
			return mSharedInstance;
		}
	}

	// 第一米之前没有间距：什么都不出现
	public float MinDistanceBetweenBonusItems = float.PositiveInfinity;
	/// <summary>
	/// Infinity keeps "gap ≥ spacing" false for any finite distance, so nothing spawns until
	/// setScore writes a real spacing.
	/// </summary>
	public float MinDistanceBetweenCoinRuns = float.PositiveInfinity;
	public float mMinDistanceBetweenAngelWingPiece = float.PositiveInfinity;
	public float mMinDistanceBetweenDevilWingPiece = float.PositiveInfinity;
}
