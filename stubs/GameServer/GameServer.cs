// Stand-in for the game server: a small HTTP server on 127.0.0.1 (MHConstant.mSERVER_URL). Each POST carries a
// RequestCommand and its command id (header Command-Id); the reply is a ResponseCommand holding the Header, the
// login's UserCommand and the encoded reply, computed from the player's state kept by access key, in memory or in
// a file (GAME_SERVER_DATA in the host) read at the start and written after each request. A GET answers the notice
// page, notice.html beside this file. The server's date is the setting GAME_SERVER_DATE (yyyy-MM-dd, today if unset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using com.cysato.game.balala3d.protoc;
using ProtoBuf;

public class GameServer
{
	const int SIGN_DAYS = 7;			// sign-in board: days from the first login, in cycles of 7
	const long EGG_CD = 24 * 3600;		// free diamond egg: once a day
	const int LIST_SIZE = 50;			// rows in each rank list
	const int AWARD_RANKS = 10;			// ranks up to this one win the award

	class Player
	{
		public string key, name;
		public int roleId = 5000, totalDays, best = -1, weekBest = -1;
		public DateTime firstDay, lastDay, week, eggTime = DateTime.MinValue;
		public HashSet<DateTime> checks = new HashSet<DateTime>();
		public HashSet<string> awards = new HashSet<string>();
	}

	static GameServer sRunning;
	readonly HttpListener mListener = new HttpListener();
	static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { IncludeFields = true };
	Dictionary<string, Player> mPlayers = new Dictionary<string, Player>();
	Dictionary<string, string> mOrders = new Dictionary<string, string>();
	public readonly string mUrl;
	readonly string mDataFile;
	// the server's clock: GAME_SERVER_DATE at this time of day, or now; tests may set it
	public Func<DateTime> mClock = () =>
	{
		string date = Environment.GetEnvironmentVariable("GAME_SERVER_DATE");
		return string.IsNullOrEmpty(date) ? DateTime.Now : DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture) + DateTime.Now.TimeOfDay;
	};

	GameServer(string url, string dataFile) { mUrl = url; mDataFile = dataFile; }

	/// <summary>For tests only: the 360 order is paid.</summary>
	public void markPaid(string billNo) { lock (this) { mOrders[billNo] = "1"; Save(); } }

	/// <summary>Starts the server on the url (or gives the one running there), with its players from the data file (none: in memory).</summary>
	public static GameServer Start(string url, string dataFile = null)
	{
		if (sRunning != null && sRunning.mUrl == url) return sRunning;
		if (sRunning != null) sRunning.Stop();
		GameServer server = new GameServer(url, dataFile);
		if (dataFile != null && File.Exists(dataFile))
		{
			var data = JsonSerializer.Deserialize<Tuple<Dictionary<string, Player>, Dictionary<string, string>>>(File.ReadAllText(dataFile), sJson);
			server.mPlayers = data.Item1;
			server.mOrders = data.Item2;
		}
		try
		{
			server.mListener.Prefixes.Add(url);
			server.mListener.Start();
		}
		catch (HttpListenerException e)
		{
			Console.WriteLine("game server not started on " + url + ": " + e.Message);
			return null;
		}
		sRunning = server;
		Task.Run(server.Serve);
		return server;
	}

	void Save()
	{
		if (mDataFile == null) return;
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(mDataFile)));
		File.WriteAllText(mDataFile, JsonSerializer.Serialize(Tuple.Create(mPlayers, mOrders), sJson));
	}

	public void Stop()
	{
		if (sRunning == this) sRunning = null;
		mListener.Close();
	}

	async Task Serve()
	{
		while (mListener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = await mListener.GetContextAsync(); }
			catch (Exception) { return; }
			try
			{
				MemoryStream body = new MemoryStream();
				ctx.Request.InputStream.CopyTo(body);
				byte[] reply;
				if (ctx.Request.HttpMethod == "GET") reply = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "GameServer", "notice.html"));	// the notice board's page
				else lock (this)
				{
					reply = Handle(int.Parse(ctx.Request.Headers["Command-Id"]), Serializer.Deserialize<RequestCommand>(new MemoryStream(body.ToArray())));
					Save();
				}
				ctx.Response.OutputStream.Write(reply, 0, reply.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("game server: " + e.Message);
				ctx.Response.StatusCode = 400;
			}
			ctx.Response.Close();
		}
	}

	byte[] Handle(int command, RequestCommand request)
	{
		DateTime now = mClock(), today = now.Date;
		Header header = request.header ?? new Header();
		Player p = GetPlayer(header.access_key, today);
		if (header.role_id != 0) p.roleId = header.role_id;
		Header replyHeader = new Header { access_key = p.key, role_id = p.roleId, channel = header.channel, reqCode = command };
		UserCommand user = null;
		object reply;
		switch (command)
		{
			case SendPro.mLOGIN_COMMAND_ID:
				if (p.lastDay != today)
				{
					replyHeader.is_new_day = true;
					p.lastDay = today;
					p.totalDays++;
				}
				user = new UserCommand { userInfo = new UserInfo { total_days = p.totalDays } };
				reply = Checks(p, today);
				break;
			case SendPro.mCHECK_COMMAND_ID:
				CheckInfo check = request.requestQueryCheck == null ? null : request.requestQueryCheck.checkInfo;
				if (check != null && check.check_day_num >= 1 && check.check_day_num <= SIGN_DAYS)
				{
					// today's day or a missed one (make-up) is claimed
					string status = DayStatus(p, check.check_day_num, today);
					if (status == "0" || status == "2") p.checks.Add(CycleStart(p, today).AddDays(check.check_day_num - 1));
				}
				reply = Checks(p, today);
				break;
			case SendPro.mUPLOADING_COMMAND_ID:
				if (request.requestUploadUserData != null && request.requestUploadUserData.uploadUserData != null)
				{
					int score = request.requestUploadUserData.uploadUserData.score;
					p.best = Math.Max(p.best, score);
					if (p.week != WeekStart(today)) { p.week = WeekStart(today); p.weekBest = -1; }
					p.weekBest = Math.Max(p.weekBest, score);
				}
				reply = Checks(p, today);
				break;
			case SendPro.mRANK_COMMAND_ID:
				reply = Rank(p, today);
				break;
			case SendPro.mRANK_AWARD_ID:
				RequestAward award = request.requestAward;
				if (award != null)
				{
					SelfRankInfo self = ((ResponseRank)Rank(p, today)).selfRankInfo;
					bool week = award.rank_type == "0";	// "0" week, "1" all-time
					if ((week ? self.myWeekAward : self.mySummaryAward) == award.rank && award.rank > 0)
						p.awards.Add(award.rank_type + WeekStart(today).ToString("yyyyMMdd"));
				}
				reply = Rank(p, today);
				break;
			case SendPro.mQUERY_ID:
				reply = new ResponseLotteryCd { cd_times = EggCd(p, now) };
				break;
			case SendPro.mBREAK_EGG_ID:
				if (EggCd(p, now) == 0) p.eggTime = now;
				reply = new ResponseLotteryCd { cd_times = EggCd(p, now) };
				break;
			case SendPro.m360_PAY_ID:
				if (request.requestBillStatus != null)
				{
					// "0": no such order; orders made here stay unpaid ("-1")
					string billNo = request.requestBillStatus.billNo ?? "";
					reply = new ResponseBillStatus { status = mOrders.ContainsKey(billNo) ? mOrders[billNo] : "0" };
				}
				else
				{
					string billNo = now.ToString("yyyyMMddHHmmss") + (mOrders.Count + 1).ToString("D4");
					mOrders[billNo] = "-1";
					reply = new ResponseQihooBillNo { qihooBillNo = billNo };
				}
				break;
			default:
				throw new ArgumentException("unknown command " + command);
		}
		return Encode(new ResponseCommand { header = replyHeader, userCommand = user, data = Encode(reply) });
	}

	static byte[] Encode(object message)
	{
		MemoryStream stream = new MemoryStream();
		Serializer.NonGeneric.Serialize(stream, message);
		return stream.ToArray();
	}

	Player GetPlayer(string key, DateTime today)
	{
		// a first login (no key) gets a new key; a key the server doesn't know yet is taken as it is
		if (string.IsNullOrEmpty(key)) key = Guid.NewGuid().ToString("N");
		Player p;
		if (!mPlayers.TryGetValue(key, out p))
		{
			p = new Player { key = key, name = "玩家" + (mPlayers.Count + 1), firstDay = today, lastDay = DateTime.MinValue };
			mPlayers[key] = p;
		}
		return p;
	}

	static DateTime WeekStart(DateTime day) { return day.AddDays(-(((int)day.DayOfWeek + 6) % 7)); }

	static DateTime CycleStart(Player p, DateTime today)
	{
		return p.firstDay.AddDays((today - p.firstDay).Days / SIGN_DAYS * SIGN_DAYS);
	}

	// "0" claimable today, "1" claimed, "2" missed (can be made up), "3" still to come
	static string DayStatus(Player p, int day, DateTime today)
	{
		DateTime date = CycleStart(p, today).AddDays(day - 1);
		return p.checks.Contains(date) ? "1" : date < today ? "2" : date == today ? "0" : "3";
	}

	static ResponseQueryCheck Checks(Player p, DateTime today)
	{
		ResponseQueryCheck reply = new ResponseQueryCheck();
		for (int day = 1; day <= SIGN_DAYS; day++)
			reply.checkComand.checkInfo.Add(new CheckInfo { check_day_num = day, check_day_status = DayStatus(p, day, today) });
		return reply;
	}

	static long EggCd(Player p, DateTime now)
	{
		return Math.Max(0, EGG_CD - (long)(now - p.eggTime).TotalSeconds);
	}

	object Rank(Player self, DateTime today)
	{
		DateTime week = WeekStart(today);
		List<Player> weekList = mPlayers.Values.Where(p => p.week == week && p.weekBest >= 0)
			.OrderByDescending(p => p.weekBest).ThenBy(p => p.key, StringComparer.Ordinal).ToList();
		List<Player> allList = mPlayers.Values.Where(p => p.best >= 0)
			.OrderByDescending(p => p.best).ThenBy(p => p.key, StringComparer.Ordinal).ToList();
		ResponseRank reply = new ResponseRank();
		for (int i = 0; i < weekList.Count && i < LIST_SIZE; i++)
			reply.responseWeekRank.rankInfo.Add(new RankInfo { useid = weekList[i].key, name = weekList[i].name, role_id = weekList[i].roleId, score = weekList[i].weekBest, rank = i + 1 });
		for (int i = 0; i < allList.Count && i < LIST_SIZE; i++)
			reply.responseSumaryRank.rankInfo.Add(new RankInfo { useid = allList[i].key, name = allList[i].name, role_id = allList[i].roleId, score = allList[i].best, rank = i + 1 });
		int weekRank = weekList.IndexOf(self) + 1, allRank = allList.IndexOf(self) + 1;
		string weekKey = week.ToString("yyyyMMdd");
		reply.selfRankInfo = new SelfRankInfo
		{
			userid = self.key, name = self.name, role_id = self.roleId,
			week_best_score = weekRank > 0 ? self.weekBest : 0, week_rank = weekRank > 0 ? weekRank : -1,
			summary_best_score = Math.Max(0, self.best), summary_rank = allRank > 0 ? allRank : -1,
			myWeekAward = weekRank > 0 && weekRank <= AWARD_RANKS && !self.awards.Contains("0" + weekKey) ? weekRank : -1,
			mySummaryAward = allRank > 0 && allRank <= AWARD_RANKS && !self.awards.Contains("1" + weekKey) ? allRank : -1,
		};
		return reply;
	}
}
