/*
 * Checks the profile's save file and the data tables the screens read, without loading a scene.
 * The file holds a JSON object whose "data" is the profile encoded as a JSON string and whose
 * "hash" is encryptJsonContent of that string. SavedData unwraps that string and WriteSave builds
 * the object, optionally with a given hash. Load reruns table init and readPlayerInfo, so each
 * call reflects the file as it is at that moment. Same compares decoded trees by structure and by
 * string value, so key order does not matter.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

/// <summary>The profile's save, tamper check and version merge, and the data tables against the nodes the screens build.</summary>
public class ProfileTests : GameTest
{
	static PlayerInfoData Load()
	{
		// init runs before the read because the profile's defaults come from the tables, as the
		// merge test shows.
		UIDataControl.getInstance.init();
		PlayerInfoData.getInstance.readPlayerInfo();
		return PlayerInfoData.getInstance;
	}

	/// <summary>
	/// Decodes twice: first the outer object, then its "data" string, which is JSON in its own
	/// right.
	/// </summary>
	static Hashtable SavedData() { return (Hashtable)MHTool.jsonDecode((MHTool.jsonDecode(File.ReadAllText(MHConstant.mPLAYER_INFO_DATAT_PATH)) as Hashtable)["data"].ToString()); }

	/// <summary>
	/// A given hash can be kept over changed data; with null the hash is computed from the same
	/// encoded string, so the file passes the check.
	/// </summary>
	static void WriteSave(Hashtable data, string hash = null)
	{
		string str = MHTool.jsonEncode(data);
		MHTool.saveFileWithPath(MHConstant.mPLAYER_INFO_DATAT_PATH, MHTool.jsonEncode(new Hashtable { { "hash", hash ?? MHTool.encryptJsonContent(str) }, { "data", str } }));
	}

	/// <summary>
	/// Tables must have equal counts and equal values key by key, lists equal items in order, and
	/// anything else equal ToString text. So "120" and 120 match, and two nulls match.
	/// </summary>
	static bool Same(object a, object b)
	{
		if (a is Hashtable ta)
		{
			if (!(b is Hashtable tb) || ta.Count != tb.Count) return false;
			foreach (DictionaryEntry e in ta) if (!Same(e.Value, tb[e.Key])) return false;
			return true;
		}
		if (a is ArrayList la)
		{
			if (!(b is ArrayList lb) || la.Count != lb.Count) return false;
			for (int i = 0; i < la.Count; i++) if (!Same(la[i], lb[i])) return false;
			return true;
		}
		return a?.ToString() == b?.ToString();
	}

	[Fact]
	public void NewProfileSavesAndReadsBackEqual()
	{
		PlayerInfoData p = Load();
		Assert.False(File.Exists(MHConstant.mPLAYER_INFO_DATAT_PATH));
		p.mPlayerInfoNode.gold = "120";
		(p.mPlayerInfoNode.characterInfo["5001"] as Hashtable)["isHad"] = "1";
		// The name mixes a quote, a backslash, a slash, a newline and a non-ASCII character, so
		// the round trip exercises the encoder's escaping.
		p.mPlayerInfoNode.everydayTask.Add(new Hashtable { { "Id", "6007" }, { "Name", "a\"b\\c/\n\u4e2d" }, { "isFinish", "0" }, { "Goal", "0" } });
		p.savePlayerInfo();
		Hashtable saved = SavedData();

		p = Load();
		Assert.Equal("120", p.mPlayerInfoNode.gold);
		// Index 3 holds the added task, as the defaults already hold three daily tasks.
		Assert.Equal("a\"b\\c/\n\u4e2d", (p.mPlayerInfoNode.everydayTask[3] as Hashtable)["Name"]);
		// Saving again after a reload must give the same tree, so neither the read nor the write
		// loses or changes anything.
		p.savePlayerInfo();
		Assert.True(Same(saved, SavedData()));
	}

	[Fact]
	public void HandChangedSaveGivesDefaults()
	{
		PlayerInfoData p = Load();
		p.mPlayerInfoNode.gold = "120";
		p.savePlayerInfo();
		Hashtable file = (Hashtable)MHTool.jsonDecode(File.ReadAllText(MHConstant.mPLAYER_INFO_DATAT_PATH));
		Hashtable data = SavedData();
		// Gold changes while the old hash stays, so the check fails and Load falls back to the
		// default gold, "0".
		data["gold"] = "99999";
		WriteSave(data, file["hash"].ToString());
		Assert.Equal("0", Load().mPlayerInfoNode.gold);

		// A cut-off file that is not valid JSON also gives the defaults rather than an exception.
		MHTool.saveFileWithPath(MHConstant.mPLAYER_INFO_DATAT_PATH, "{\"hash\":");
		Assert.Equal("0", Load().mPlayerInfoNode.gold);
	}

	[Fact]
	public void OtherVersionIsMergedIntoDefaultsAndSaved()
	{
		UIDataControl.getInstance.init();
		Hashtable old = UIDataControl.getInstance.mPlayerInfoTable;
		// "100" differs from the tables' "101", which sends Load down the merge path.
		old["version"] = "100";
		old["gold"] = "120";
		// Keys missing from the old save come back from the defaults, such as wing 1104 and store
		// 4008. A key the defaults lack, "unknown", is dropped.
		old.Remove("wings");
		old["unknown"] = "x";
		(old["store"] as Hashtable).Remove("4008");
		((old["store"] as Hashtable)["4003"] as Hashtable)["Level"] = "2";
		(old["everydayTask"] as ArrayList).Add(new Hashtable { { "Id", "6099" } });
		// No hash is passed, so a matching one is computed and only the version differs.
		WriteSave(old);

		PlayerInfoData p = Load();
		// After the merge the version is the default's, while gold and store 4003's level keep the
		// old values.
		Assert.Equal("101", p.mPlayerInfoNode.version);
		Assert.Equal("120", p.mPlayerInfoNode.gold);
		Assert.Equal("2", (p.mPlayerInfoNode.store["4003"] as Hashtable)["Level"].ToString());
		Hashtable saved = SavedData();
		Assert.Equal("101", saved["version"].ToString());
		Assert.Equal("120", saved["gold"].ToString());
		Assert.Null(saved["unknown"]);
		Assert.NotNull((saved["wings"] as Hashtable)["1104"]);
		Assert.NotNull((saved["store"] as Hashtable)["4008"]);
		// The extra task 6099 is not kept: the list is back to the defaults' three entries.
		Assert.Equal(3, (saved["everydayTask"] as ArrayList).Count);
	}

	[Fact]
	public void EveryTableDecodesIntoItsNodes()
	{
		UIDataControl d = UIDataControl.getInstance;
		d.init();
		// The profile node is built straight from the default table so its entries can be checked
		// against the other tables.
		UIInfo.PlayerInfoNode player = new UIInfo.PlayerInfoNode(d.mPlayerInfoTable);
		Assert.Equal("101", player.version);
		Assert.Equal("5000", player.characterID);
		Assert.Equal("1", (player.characterInfo["5000"] as Hashtable)["isHad"]);
		Assert.Equal("0", (player.characterInfo["5000"] as Hashtable)["weaponLv"]);
		foreach (Hashtable t in new[] { d.mGamePropTable, d.mRetroactiveTable, d.mGameProduceGoodsTable, d.mStoreInfoCMCCTable, d.mAchieveTaskTable, d.mObstacleTable, d.mRunPartyTable })
			Assert.NotNull(t);
		Assert.NotNull(d.mAchieveTaskArray); Assert.NotNull(d.mIntegralTaskArray); Assert.NotNull(d.mEverydayTaskArray);

		// Rows "0001" to "0005". Each Parse throws if a field is not a number, which fails the
		// test, so the parse calls act as the assertions.
		for (int i = 1; i <= 5; i++)
		{
			UIInfo.BasicInfoNode b = new UIInfo.BasicInfoNode(d.mBasicInfoTable["000" + i] as Hashtable);
			float.Parse(b.PropChance); float.Parse(b.GoldChance); float.Parse(b.AngelPiece); float.Parse(b.DevilPiece); float.Parse(b.GoldMP);
			int.Parse(b.GoldScore); int.Parse(b.MeterScore);
		}
		// Each owned character needs a character row with a price, a weapon, and weapon levels 0
		// to 5.
		foreach (DictionaryEntry e in player.characterInfo)
		{
			new UIInfo.HadCharacterInfoNode(e.Value as Hashtable);
			UIInfo.CharacterInfoNode c = new UIInfo.CharacterInfoNode(d.mCharacterInfoTable[e.Key] as Hashtable);
			int.Parse(new UIInfo.CharacterPriceNode(c.Price).Price);
			new UIInfo.WeaponNode(d.mWeaponTable[c.WeaponID] as Hashtable);
			for (int lv = 0; lv <= 5; lv++)
				int.Parse(new UIInfo.WeaponInfoNode((d.mWeaponTable[c.WeaponID] as Hashtable)["Level" + lv] as Hashtable).PriceGold);
		}
		// Each initial prop must also have an entry in the profile's prop table.
		foreach (DictionaryEntry e in d.mInitialPropTable)
		{
			UIInfo.InitialPropNode n = new UIInfo.InitialPropNode(e.Value as Hashtable);
			new UIInfo.PlayerPropNode(player.prop[n.Id] as Hashtable);
			int.Parse(n.Money);
		}
		ArrayList gold = d.mStoreInfoNormalTable["GoldStore"] as ArrayList;
		Assert.True(gold.Count >= 6);
		foreach (Hashtable g in gold) { UIInfo.GoldStoreItemNode n = new UIInfo.GoldStoreItemNode(g); int.Parse(n.Number); int.Parse(n.CardTime); }
		bool has4003 = false;
		foreach (Hashtable s in d.mStoreInfoNormalTable["PropStore"] as ArrayList)
		{
			UIInfo.PropStoreNode n = new UIInfo.PropStoreNode(s);
			new UIInfo.PlayerInfoStoreProp(player.store[n.Id] as Hashtable);
			has4003 |= n.Id == "4003";
			// When EffectType is "-1" the effect list is not checked. Otherwise the list has one
			// entry per price, and each entry parses as a float.
			if (n.EffectType != "-1") { Assert.Equal(n.EffectTrue.Count, n.Price.Count); foreach (object v in n.EffectTrue) float.Parse(v.ToString()); }
			// A startgame prop maps to an initial prop whose effect list is longer than its own.
			if (n.Place == "startgame") Assert.True(new UIInfo.InitialPropNode(d.mInitialPropTable[n.IDmapping] as Hashtable).EffectTrue.Count > n.EffectTrue.Count);
		}
		Assert.True(has4003);
		foreach (ArrayList sign in new[] { d.mSignIn1Array, d.mSignIn2Array })
		{
			Assert.Equal(7, sign.Count);
			foreach (Hashtable s in sign) int.Parse(new UIInfo.SignIn1Node(s).Item["Number"].ToString());
		}
		int chance = 0;
		// The Chance values of rows 7020 to 7024 must add up to exactly 101.
		for (int i = 7020; i <= 7024; i++) chance += int.Parse(new UIInfo.TurnoverNode(d.mTurnoverActivityTable[i.ToString()] as Hashtable).Chance);
		Assert.Equal(101, chance);
		Assert.True((d.mTurnoverActivityTable["jindan"] as ArrayList).Count >= 5 && (d.mTurnoverActivityTable["zuanshi"] as ArrayList).Count >= 6);
		foreach (string k in new[] { "jindan", "zuanshi" })
			foreach (Hashtable egg in d.mTurnoverActivityTable[k] as ArrayList) int.Parse(new UIInfo.EggFrenzyNode(egg).Number);
		ArrayList playerTasks = player.integralTask["Task"] as ArrayList;
		foreach (DictionaryEntry e in d.mIntegralTaskTable)
		{
			UIInfo.TaskScoreNode n = new UIInfo.TaskScoreNode(e.Value as Hashtable);
			// Each integral task row has as many tasks as the profile's integral task list.
			Assert.Equal(playerTasks.Count, n.Task.Count);
			foreach (Hashtable t in n.Task) int.Parse(new UIInfo.TaskItemNode(t).Number);
			foreach (Hashtable a in n.Award) int.Parse(new UIInfo.TaskScoreAwardNode(a).Number);
		}
		Assert.NotNull(d.mIntegralTaskTable[new UIInfo.playerInfoIntegralTaskNode(player.integralTask).Id]);
		foreach (Hashtable t in player.everydayTask)
		{
			UIInfo.EverydayTaskNode n = new UIInfo.EverydayTaskNode(d.mEverydayTaskTable[new UIInfo.PlayerInfoEveryDayTaskNode(t).Id] as Hashtable);
			Assert.True(float.Parse(n.Task["Number"].ToString()) > 0);
			int.Parse(n.Award["Number"].ToString());
		}
		foreach (DictionaryEntry e in player.achieveTask)
			new UIInfo.TaskAchievementNode(d.mAchieveTaskTable[new UIInfo.playerInfoAchieveTaskNode(e.Value as Hashtable).Id] as Hashtable);
		// The fourth kit entry must be 1104, the wing the run tests bind.
		Assert.True(d.mNightSkyKitArray.Count >= 4);
		foreach (Hashtable k in d.mNightSkyKitArray)
		{
			UIInfo.NightSkyKitNode n = new UIInfo.NightSkyKitNode(k);
			new UIInfo.PlayerWingsNode(player.wings[n.Id] as Hashtable);
			int.Parse(n.Number);
			foreach (object id in n.Effect) new UIInfo.WingSkillNode(d.mWingSkillTable[id.ToString()] as Hashtable);
		}
		Assert.Equal("1104", new UIInfo.NightSkyKitNode(d.mNightSkyKitArray[3] as Hashtable).Id);
		foreach (DictionaryEntry e in d.mWingSkillTable)
		{
			UIInfo.WingSkillNode n = new UIInfo.WingSkillNode(e.Value as Hashtable);
			float.Parse(n.Chance); float.Parse(n.Number); float.Parse(n.Time);
		}
		for (int i = 1201; i <= 1208; i++) int.Parse(new UIInfo.LuckTurntableNode(d.mLuckTurntableTable[i.ToString()] as Hashtable).Number);
		Assert.NotNull(d.mGradeTable["1501"]);
		foreach (DictionaryEntry e in d.mGradeTable)
		{
			UIInfo.GradeNode n = new UIInfo.GradeNode(e.Value as Hashtable);
			float.Parse(new UIInfo.GradeAwardNode(n.Award[0] as Hashtable).Number);
			int.Parse(new UIInfo.GradeAwardNode(n.Award[1] as Hashtable).Number);
			// Each grade's TaskID must name a row of the integral task table.
			Assert.NotNull(d.mIntegralTaskTable[n.TaskID]);
		}
		for (int i = 1401; i <= 1406; i++) new UIInfo.RankAwardNode(d.mRankListTable[i.ToString()] as Hashtable);
		Assert.Equal(5, d.mRunPartyArray.Count);
		foreach (Hashtable r in d.mRunPartyArray)
		{
			UIInfo.TaskRunNode n = new UIInfo.TaskRunNode(r);
			new UIInfo.TaskItemNode(n.Task);
			foreach (Hashtable a in n.Award) int.Parse(new UIInfo.TaskScoreAwardNode(a).Number);
			// Each run party row has an activity entry in the profile whose Limit parses as a
			// float.
			float.Parse(new UIInfo.PlayerInfoRunActivityNode(player.activity[n.Id] as Hashtable).Limit);
		}
		foreach (DictionaryEntry e in d.mRunPartyAwardTable)
		{
			UIInfo.RunPartyAwardNode n = new UIInfo.RunPartyAwardNode(e.Value as Hashtable);
			// Each run party award names an activity entry the profile holds.
			Assert.NotNull(player.activity[n.AwardId]);
			new UIInfo.PlayerInfoRunPartyAwardNode(player.runPartyAward[n.Id] as Hashtable);
			foreach (Hashtable a in n.Award) int.Parse(new UIInfo.TaskScoreAwardNode(a).Number);
		}
	}
}
