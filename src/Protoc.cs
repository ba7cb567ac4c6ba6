/*
 * Protocol-buffer messages for the game server, encoded with protobuf-net: RequestCommand carries
 * a Header plus one optional field per kind of request, and ResponseCommand carries the Header,
 * the login's UserCommand and the reply message already encoded.
 */
using System.Collections.Generic;
using ProtoBuf;

// 与游戏服务器通信的协议消息
namespace com.cysato.game.balala3d.protoc
{
	/// <summary>
	/// ProtoMember numbers are the field tags on the wire, so changing one breaks decoding of
	/// messages from the other side.
	/// </summary>
	[ProtoContract]
	public class RequestCommand
	{
		[ProtoMember(1)] public Header header;
		[ProtoMember(2)] public RequestQueryCheck requestQueryCheck;
		[ProtoMember(3)] public RequestUploadUserData requestUploadUserData;
		[ProtoMember(4)] public RequestAward requestAward;
		[ProtoMember(5)] public RequestBillStatus requestBillStatus;
	}

	// 每个回复的外层：消息头、登录时的用户信息和回复本身
	[ProtoContract]
	public class ResponseCommand
	{
		[ProtoMember(1)] public Header header;
		[ProtoMember(2)] public UserCommand userCommand;
		/// <summary>
		/// The receiver must know from the command which message type to deserialize data into.
		/// </summary>
		[ProtoMember(3)] public byte[] data;
	}

	[ProtoContract]
	public class Header
	{
		[ProtoMember(1)] public string access_key;
		[ProtoMember(2)] public int role_id;
		[ProtoMember(3)] public string channel;
		/// <summary>
		/// Holds the command id, so a reply can be matched to the command it answers.
		/// </summary>
		[ProtoMember(4)] public int reqCode;
		[ProtoMember(5)] public bool is_new_day;
	}

	[ProtoContract]
	public class UserCommand
	{
		[ProtoMember(1)] public UserInfo userInfo;
	}

	[ProtoContract]
	public class UserInfo
	{
		[ProtoMember(1)] public int total_days;
	}

	// 签到
	[ProtoContract]
	public class CheckInfo
	{
		[ProtoMember(1)] public int check_day_num;
		[ProtoMember(2)] public string check_day_status;
	}

	[ProtoContract]
	public class RequestQueryCheck
	{
		[ProtoMember(1)] public CheckInfo checkInfo;
	}

	[ProtoContract]
	public class CheckCommand
	{
		/// <summary>
		/// Initialized collections and messages mean a reply with no entries decodes to empty lists
		/// rather than null.
		/// </summary>
		[ProtoMember(1)] public List<CheckInfo> checkInfo = new List<CheckInfo>();
	}

	[ProtoContract]
	public class ResponseQueryCheck
	{
		[ProtoMember(1)] public CheckCommand checkComand = new CheckCommand();
	}

	// 上传成绩
	[ProtoContract]
	public class RequestUploadUserData
	{
		[ProtoMember(1)] public UploadUserData uploadUserData;
	}

	[ProtoContract]
	public class UploadUserData
	{
		[ProtoMember(1)] public int score;
	}

	// 排行榜
	[ProtoContract]
	public class RequestAward
	{
		[ProtoMember(1)] public string rank_type;
		/// <summary>
		/// Must equal the award rank offered in SelfRankInfo for the claim to count.
		/// </summary>
		[ProtoMember(2)] public int rank;
	}

	[ProtoContract]
	public class RankInfo
	{
		[ProtoMember(1)] public string useid;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int role_id;
		[ProtoMember(4)] public int score;
		[ProtoMember(5)] public int rank;
	}

	[ProtoContract]
	public class RankList
	{
		[ProtoMember(1)] public List<RankInfo> rankInfo = new List<RankInfo>();
	}

	[ProtoContract]
	public class SelfRankInfo
	{
		[ProtoMember(1)] public string userid;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int role_id;
		[ProtoMember(4)] public int week_best_score;
		[ProtoMember(5)] public int week_rank;
		[ProtoMember(6)] public int summary_best_score;
		[ProtoMember(7)] public int summary_rank;
		// 可领的奖励名次，-1 为没有
		[ProtoMember(8)] public int myWeekAward;
		[ProtoMember(9)] public int mySummaryAward;
	}

	[ProtoContract]
	public class ResponseRank
	{
		[ProtoMember(1)] public RankList responseWeekRank = new RankList();
		[ProtoMember(2)] public RankList responseSumaryRank = new RankList();
		[ProtoMember(3)] public SelfRankInfo selfRankInfo = new SelfRankInfo();
	}

	// 扭蛋免费冷却（秒）
	[ProtoContract]
	public class ResponseLotteryCd
	{
		[ProtoMember(1)] public long cd_times;
	}

	// 360 订单
	[ProtoContract]
	public class ResponseQihooBillNo
	{
		[ProtoMember(1)] public string qihooBillNo;
	}

	[ProtoContract]
	public class RequestBillStatus
	{
		/// <summary>
		/// The bill number from ResponseQihooBillNo, used to ask whether that order is paid.
		/// </summary>
		[ProtoMember(1)] public string billNo;
	}

	[ProtoContract]
	public class ResponseBillStatus
	{
		[ProtoMember(1)] public string status;
	}
}
