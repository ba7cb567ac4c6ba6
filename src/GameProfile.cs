/// <summary>
/// 本局的得分加成
/// </summary>
public class GameProfile
{
	private static GameProfile mSharedInstance;
	public static GameProfile SharedInstance
	{
		get
		{
			if (mSharedInstance == null)
				mSharedInstance = new GameProfile();
			return mSharedInstance;
		}
	}

	public int AdditionalScoreMultiplier { get; set; }
}
