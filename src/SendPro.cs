/// <summary>
/// 发给服务器的命令号
/// </summary>
public class SendPro
{
	public const int mLOGIN_COMMAND_ID = 1001;		// 登录（签到信息）
	public const int mCHECK_COMMAND_ID = 1002;		// 签到、补签
	public const int mUPLOADING_COMMAND_ID = 1003;	// 上传成绩
	public const int mRANK_COMMAND_ID = 1004;		// 排行榜
	public const int mRANK_AWARD_ID = 1005;			// 领取排行榜奖励
	public const int mQUERY_ID = 1006;				// 查询扭蛋冷却
	public const int mBREAK_EGG_ID = 1007;			// 免费砸蛋
	public const int m360_PAY_ID = 1008;			// 360 订单和订单状态
}
