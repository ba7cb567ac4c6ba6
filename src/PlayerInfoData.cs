/*
 * Loads, checks, migrates and saves the player's progress as one JSON file that pairs a data
 * string with a hash of that string. readPlayerInfo reads the file and falls back to
 * UIDataControl's default player table when the file is empty, undecodable or its hash doesn't
 * match. A save whose version isn't "101" is merged into those defaults by updatePlayerInfo,
 * serializableTable and serializableArray, then rebuilt and saved again. savePlayerInfo copies the
 * node's fields back into the shared default table and writes it wrapped by SaveJsonWithEncrypt.
 * UIDataControl.init must have filled mPlayerInfoTable before any of this runs.
 */
using UnityEngine;
using System;
using System.Collections;

public class PlayerInfoData {
	/// <summary>
	/// Live player state, built by readPlayerInfo or updatePlayerInfo. It stays null until one of
	/// them runs, so resetDayPlayerInfo and savePlayerInfo need one of them to have run first.
	/// </summary>
	public UIInfo.PlayerInfoNode mPlayerInfoNode;
	//--------------------------------------------------------------------------------------
	private PlayerInfoData() {
	}
	/// <summary>
	/// The single shared instance, created lazily on first access through getInstance.
	/// </summary>
	static private PlayerInfoData mPlayerInfoData = null;
	/// <summary>
	/// Guards instance creation so concurrent first calls can't construct two instances.
	/// </summary>
	static private object _lock = new object();
	~PlayerInfoData() {
	}
	
	/// <summary>
	/// Rechecks null inside the lock, because two threads can both pass the unlocked check in
	/// getInstance before either assigns the field.
	/// </summary>
	static private void syncInit() {  
		lock (_lock) {  
			if (mPlayerInfoData == null) {  
				mPlayerInfoData = new PlayerInfoData();
			}  
		}  
	}
	//--------------------------------------------------------------------------------------
	static public PlayerInfoData getInstance {
		get {  
			if(mPlayerInfoData == null) {  
				syncInit();
			}
			// Checks again after syncInit and logs if the field is still null; the value is
			// returned either way.
			if(mPlayerInfoData == null) {  
				MHDebug.LogError ("PlayerInfoData getInstance Error");
			}
			return mPlayerInfoData;  
		}  
	}
	//--------------------------------------------------------------------------------------
	public void readPlayerInfo() {
		// An empty string from readFileWithPath counts as "no save yet", and the node is built
		// straight from UIDataControl's default player table.
		string loaclPlayerInfoStr = MHTool.readFileWithPath (MHConstant.mPLAYER_INFO_DATAT_PATH);
		if (loaclPlayerInfoStr.Equals (string.Empty)) {
			mPlayerInfoNode = new UIInfo.PlayerInfoNode (UIDataControl.getInstance.mPlayerInfoTable);
		} else {
			// The file holds a wrapper of the form {"hash": ..., "data": ...} as written by
			// savePlayerInfo, where "data" is itself a JSON string and not a nested object.
			Hashtable playerInfoHT = MHTool.jsonDecode (loaclPlayerInfoStr) as Hashtable;
			// A file that isn't JSON or lacks "data" falls back to the defaults below.
			string dataStr = playerInfoHT == null || playerInfoHT ["data"] == null ? null : playerInfoHT ["data"].ToString ();
			// Convert.ToString turns a missing "hash" entry into an empty string rather than null,
			// so the comparison below still runs and only matches a hash equal to that string.
			string hashStr = dataStr == null ? null : Convert.ToString (playerInfoHT ["hash"]);
			if (dataStr == null) {
				// A file that decoded but has no usable "data" is treated like a tampered one: an
				// error is logged and the defaults are used.
				MHDebug.LogError ("作弊小人，严惩不贷，清空数据！！");
				mPlayerInfoNode = new UIInfo.PlayerInfoNode (UIDataControl.getInstance.mPlayerInfoTable);
			} else {
				// Recomputes the hash over the stored data string the same way SaveJsonWithEncrypt
				// did when writing. Any edit to "data" without a matching "hash" falls into the
				// else branch and resets the player to defaults.
				string tempStr = MHTool.encryptJsonContent (dataStr);
				MHDebug.LogError ("解密："+tempStr);
				MHDebug.LogError ("读取："+dataStr);
				if (tempStr.CompareTo (hashStr) == 0) {
					// The data string goes through MHTool.ConvertUnicodeStringToChinese before
					// decoding. The hash above was checked against the unconverted string, which
					// is the form that was hashed at save time.
					Hashtable tempTable = MHTool.jsonDecode(MHTool.ConvertUnicodeStringToChinese(dataStr)) as Hashtable;
					// A save whose version isn't "101" is migrated. It takes the default table's
					// version and is merged into the defaults, so keys added to the defaults since
					// that save keep their default values. For example, a save with version "100"
					// and no "wings" key ends up with the default wings and its own gold.
					if(!tempTable ["version"].ToString().Equals("101")) {
						tempTable ["version"] = UIDataControl.getInstance.mPlayerInfoTable ["version"];
						updatePlayerInfo(tempTable);
					} else {
						// A current-version save is used as is, with no merge against the
						// defaults, so it isn't written back here.
						mPlayerInfoNode = new UIInfo.PlayerInfoNode (MHTool.jsonDecode (MHTool.ConvertUnicodeStringToChinese(dataStr)) as Hashtable);
					}
				} else {
					MHDebug.LogError ("作弊小人，严惩不贷，清空数据！！");
					mPlayerInfoNode = new UIInfo.PlayerInfoNode (UIDataControl.getInstance.mPlayerInfoTable);
				}
			}
		}
	}
	//--------------------------------------------------------------------------------------
	public void updatePlayerInfo(Hashtable _loaclPlayerInfoTable) {
		// Merges a saved table into UIDataControl's default player table in place. Keys absent
		// from the defaults are dropped, keys whose default is null are left alone, nested tables
		// and lists recurse, and other values overwrite the default. The method ends by saving, so
		// the migrated file replaces the old one.
		foreach (DictionaryEntry dht in _loaclPlayerInfoTable) {
			if(UIDataControl.getInstance.mPlayerInfoTable.ContainsKey(dht.Key.ToString())) {
				// Read by key so the nested branches get the saved object for this key; dht.Value
				// is the same object.
				object savedValue = _loaclPlayerInfoTable[dht.Key];
				// A null default means the saved value for this key is discarded and the key stays
				// null.
				if(UIDataControl.getInstance.mPlayerInfoTable[dht.Key] == null){
					continue;
				}
				if(UIDataControl.getInstance.mPlayerInfoTable[dht.Key] is Hashtable) {
					// The recursion mutates the default's nested table in place, so the merge
					// result is visible through mPlayerInfoTable without reassignment.
					serializableTable(UIDataControl.getInstance.mPlayerInfoTable[dht.Key] as Hashtable,savedValue as Hashtable);
				}else if(UIDataControl.getInstance.mPlayerInfoTable[dht.Key] is ArrayList) {
					serializableArray(UIDataControl.getInstance.mPlayerInfoTable[dht.Key] as ArrayList,savedValue as ArrayList);
				}else {
					// Assigning into the defaults while looping is allowed here because the
					// enumeration runs over the saved table, not the one being written.
					UIDataControl.getInstance.mPlayerInfoTable[dht.Key] = dht.Value;
				}
			}
		}
		// The node is rebuilt from the merged defaults, the same table savePlayerInfo writes back
		// into.
		mPlayerInfoNode = new UIInfo.PlayerInfoNode (UIDataControl.getInstance.mPlayerInfoTable);
		savePlayerInfo ();
	}
	//--------------------------------------------------------------------------------------
	public void serializableTable(Hashtable _table,Hashtable _localTable) {
		// Merges one nested level the same way as updatePlayerInfo, keyed on the saved table. A
		// missing key also reads as null from the Hashtable indexer, so keys found only in the
		// saved data are never added to the defaults.
		foreach(DictionaryEntry dht in _localTable) {
			if(_table[dht.Key] == null){
				continue;
			}
			// The branch is chosen by the default's type, so a scalar default is overwritten even
			// when the saved value is a table.
			if(_table[dht.Key] is Hashtable) {
				serializableTable(_table[dht.Key] as Hashtable,_localTable[dht.Key] as Hashtable);
			}else if(_table[dht.Key] is ArrayList) {
				serializableArray(_table[dht.Key] as ArrayList,_localTable[dht.Key] as ArrayList);
			}else {
				_table[dht.Key] = dht.Value;
			}
		}
	}
	//--------------------------------------------------------------------------------------
	public void serializableArray(ArrayList _list,ArrayList _localList) {
		// Walks the saved list by index and chooses the branch by the saved element's type. Saved
		// elements beyond the default list's length are dropped, as keys missing from the defaults are.
		for(int i = 0,length = Math.Min(_localList.Count,_list.Count);i<length;i++) {
			// A null saved element keeps the default element at that index.
			if(_localList[i] == null){
				continue;
			}
			// Unlike serializableTable, the branch here follows the saved element's type; the
			// matching default element is cast with as.
			if(_localList[i] is Hashtable) {
				serializableTable(_list[i] as Hashtable,_localList[i] as Hashtable);
			}else if(_localList[i] is ArrayList) {
				serializableArray(_list[i] as ArrayList,_localList[i] as ArrayList);
			}else {
				// Example: default [1, 2, 3] and saved [5, null] give length min(2, 3) = 2. Index
				// 0 becomes 5, index 1 is skipped as null, and index 2 keeps 3, so the result is
				// [5, 2, 3].
				_list[i] = _localList[i];
			}
		}
	}
	//--------------------------------------------------------------------------------------
	public void resetAllPlayerInfo() {
		PlayerPrefs.SetString ("PlayerInfo", string.Empty);
	}

	public void resetDayPlayerInfo() {
		// Zeroes the per-day and run-party counters as the string "0" on the in-memory node only.
		// Nothing reaches disk until savePlayerInfo runs. Because the class is a singleton,
		// getInstance is this same object.
		getInstance.mPlayerInfoNode.todayHadGold = "0";
		getInstance.mPlayerInfoNode.todayHadScore = "0";
		getInstance.mPlayerInfoNode.todayMeter = "0";
		getInstance.mPlayerInfoNode.todayRunTimes = "0";
		getInstance.mPlayerInfoNode.todayUseProp = "0";
		getInstance.mPlayerInfoNode.todayUseCharacterSkillUnDeath = "0";
		getInstance.mPlayerInfoNode.todayUseWingSkillUnDeath = "0";
		getInstance.mPlayerInfoNode.runPartyDis = "0";
		getInstance.mPlayerInfoNode.runPartyObstacles = "0";
		getInstance.mPlayerInfoNode.runPartyUseProp = "0";
	}
	//--------------------------------------------------------------------------------------
	public void savePlayerInfo() {
		// Copies each node field into UIDataControl's default player table under the same key,
		// replacing an existing entry or adding a missing one, then writes the whole table. Since
		// that table is shared, later readers of mPlayerInfoTable see the saved values too.
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("version")) {
			UIDataControl.getInstance.mPlayerInfoTable ["version"] = mPlayerInfoNode.version;
		} else {
			UIDataControl.getInstance.mPlayerInfoTable.Add ("version", mPlayerInfoNode.version);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("characterID")) {
			UIDataControl.getInstance.mPlayerInfoTable["characterID"] = mPlayerInfoNode.characterID;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("characterID",mPlayerInfoNode.characterID);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("gold")) {
			UIDataControl.getInstance.mPlayerInfoTable["gold"] = mPlayerInfoNode.gold;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("gold",mPlayerInfoNode.gold);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("highScores")) {
			UIDataControl.getInstance.mPlayerInfoTable["highScores"] = mPlayerInfoNode.highScores;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("highScores",mPlayerInfoNode.highScores);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("farthestDistance")) {
			UIDataControl.getInstance.mPlayerInfoTable["farthestDistance"] = mPlayerInfoNode.farthestDistance;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("farthestDistance",mPlayerInfoNode.farthestDistance);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("timestamp")) {
			UIDataControl.getInstance.mPlayerInfoTable["timestamp"] = mPlayerInfoNode.timestamp;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("timestamp",mPlayerInfoNode.timestamp);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("signDay")) {
			UIDataControl.getInstance.mPlayerInfoTable["signDay"] = mPlayerInfoNode.signDay;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("signDay",mPlayerInfoNode.signDay);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("signCardCount")) {
			UIDataControl.getInstance.mPlayerInfoTable["signCardCount"] = mPlayerInfoNode.signCardCount;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("signCardCount",mPlayerInfoNode.signCardCount);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("resurrectionCoin")) {
			UIDataControl.getInstance.mPlayerInfoTable["resurrectionCoin"] = mPlayerInfoNode.resurrectionCoin;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("resurrectionCoin",mPlayerInfoNode.resurrectionCoin);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("luckDrawCount")) {
			UIDataControl.getInstance.mPlayerInfoTable["luckDrawCount"] = mPlayerInfoNode.luckDrawCount;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("luckDrawCount",mPlayerInfoNode.luckDrawCount);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayRunTimes")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayRunTimes"] = mPlayerInfoNode.todayRunTimes;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayRunTimes",mPlayerInfoNode.todayRunTimes);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayHadGold")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayHadGold"] = mPlayerInfoNode.todayHadGold;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayHadGold",mPlayerInfoNode.todayHadGold);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayHadScore")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayHadScore"] = mPlayerInfoNode.todayHadScore;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayHadScore",mPlayerInfoNode.todayHadScore);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayMeter")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayMeter"] = mPlayerInfoNode.todayMeter;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayMeter",mPlayerInfoNode.todayMeter);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayUseProp")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayUseProp"] = mPlayerInfoNode.todayUseProp;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayUseProp",mPlayerInfoNode.todayUseProp);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayUseCharacterSkillUnDeath")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayUseCharacterSkillUnDeath"] = mPlayerInfoNode.todayUseCharacterSkillUnDeath;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayUseCharacterSkillUnDeath",mPlayerInfoNode.todayUseCharacterSkillUnDeath);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("todayUseWingSkillUnDeath")) {
			UIDataControl.getInstance.mPlayerInfoTable["todayUseWingSkillUnDeath"] = mPlayerInfoNode.todayUseWingSkillUnDeath;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("todayUseWingSkillUnDeath",mPlayerInfoNode.todayUseWingSkillUnDeath);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("doubleCoin")) {
			UIDataControl.getInstance.mPlayerInfoTable["doubleCoin"] = mPlayerInfoNode.doubleCoin;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("doubleCoin",mPlayerInfoNode.doubleCoin);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("angelWings")) {
			UIDataControl.getInstance.mPlayerInfoTable["angelWings"] = mPlayerInfoNode.angelWings;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("angelWings",mPlayerInfoNode.angelWings);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("devilWings")) {
			UIDataControl.getInstance.mPlayerInfoTable["devilWings"] = mPlayerInfoNode.devilWings;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("devilWings",mPlayerInfoNode.devilWings);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("getgold")) {
			UIDataControl.getInstance.mPlayerInfoTable["getgold"] = mPlayerInfoNode.getgold;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("getgold",mPlayerInfoNode.getgold);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("youleFragment")) {
			UIDataControl.getInstance.mPlayerInfoTable["youleFragment"] = mPlayerInfoNode.youleFragment;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("youleFragment",mPlayerInfoNode.youleFragment);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("changeCount")) {
			UIDataControl.getInstance.mPlayerInfoTable["changeCount"] = mPlayerInfoNode.changeCount;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("changeCount",mPlayerInfoNode.changeCount);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("slideCount")) {
			UIDataControl.getInstance.mPlayerInfoTable["slideCount"] = mPlayerInfoNode.slideCount;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("slideCount",mPlayerInfoNode.slideCount);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("useGoldNumber")) {
			UIDataControl.getInstance.mPlayerInfoTable["useGoldNumber"] = mPlayerInfoNode.useGoldNumber;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("useGoldNumber",mPlayerInfoNode.useGoldNumber);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("obstacles")) {
			UIDataControl.getInstance.mPlayerInfoTable["obstacles"] = mPlayerInfoNode.obstacles;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("obstacles",mPlayerInfoNode.obstacles);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("doubleCoinOnce")) {
			UIDataControl.getInstance.mPlayerInfoTable["doubleCoinOnce"] = mPlayerInfoNode.doubleCoinOnce;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("doubleCoinOnce",mPlayerInfoNode.doubleCoinOnce);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("gradeLv")) {
			UIDataControl.getInstance.mPlayerInfoTable["gradeLv"] = mPlayerInfoNode.gradeLv;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("gradeLv",mPlayerInfoNode.gradeLv);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("gradeGoldAdd")) {
			UIDataControl.getInstance.mPlayerInfoTable["gradeGoldAdd"] = mPlayerInfoNode.gradeGoldAdd;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("gradeGoldAdd",mPlayerInfoNode.gradeGoldAdd);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("superBoost")) {
			UIDataControl.getInstance.mPlayerInfoTable["superBoost"] = mPlayerInfoNode.superBoost;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("superBoost",mPlayerInfoNode.superBoost);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("buyFirstCharge")) {
			UIDataControl.getInstance.mPlayerInfoTable["buyFirstCharge"] = mPlayerInfoNode.buyFirstCharge;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("buyFirstCharge",mPlayerInfoNode.buyFirstCharge);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("runPartyDis")) {
			UIDataControl.getInstance.mPlayerInfoTable["runPartyDis"] = mPlayerInfoNode.runPartyDis;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("runPartyDis",mPlayerInfoNode.runPartyDis);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("runPartyObstacles")) {
			UIDataControl.getInstance.mPlayerInfoTable["runPartyObstacles"] = mPlayerInfoNode.runPartyObstacles;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("runPartyObstacles",mPlayerInfoNode.runPartyObstacles);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("runPartyUseProp")) {
			UIDataControl.getInstance.mPlayerInfoTable["runPartyUseProp"] = mPlayerInfoNode.runPartyUseProp;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("runPartyUseProp",mPlayerInfoNode.runPartyUseProp);
		}


		// These entries take whatever objects the node holds for its nested data, and jsonEncode
		// serializes them along with the scalar counters above.
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("characterInfo")) {
			UIDataControl.getInstance.mPlayerInfoTable["characterInfo"] = mPlayerInfoNode.characterInfo;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("characterInfo",mPlayerInfoNode.characterInfo);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("everydayTask")) {
			UIDataControl.getInstance.mPlayerInfoTable["everydayTask"] = mPlayerInfoNode.everydayTask;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("everydayTask",mPlayerInfoNode.everydayTask);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("achieveTask")) {
			UIDataControl.getInstance.mPlayerInfoTable["achieveTask"] = mPlayerInfoNode.achieveTask;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("achieveTask",mPlayerInfoNode.achieveTask);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("integralTask")) {
			UIDataControl.getInstance.mPlayerInfoTable["integralTask"] = mPlayerInfoNode.integralTask;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("integralTask",mPlayerInfoNode.integralTask);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("activity")) {
			UIDataControl.getInstance.mPlayerInfoTable["activity"] = mPlayerInfoNode.activity;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("activity",mPlayerInfoNode.activity);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("store")) {
			UIDataControl.getInstance.mPlayerInfoTable["store"] = mPlayerInfoNode.store;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("store",mPlayerInfoNode.store);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("prop")) {
			UIDataControl.getInstance.mPlayerInfoTable["prop"] = mPlayerInfoNode.prop;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("prop",mPlayerInfoNode.prop);
		}

		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("wings")) {
			UIDataControl.getInstance.mPlayerInfoTable["wings"] = mPlayerInfoNode.wings;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("wings",mPlayerInfoNode.wings);
		}
		
		if (UIDataControl.getInstance.mPlayerInfoTable.ContainsKey ("runPartyAward")) {
			UIDataControl.getInstance.mPlayerInfoTable["runPartyAward"] = mPlayerInfoNode.runPartyAward;
		}else{
			UIDataControl.getInstance.mPlayerInfoTable.Add("runPartyAward",mPlayerInfoNode.runPartyAward);
		}
		
		// The table is encoded twice. SaveJsonWithEncrypt encodes it to a string and hashes that
		// string, then the {hash, data} wrapper is encoded again, so on disk "data" is a JSON
		// string inside JSON, which is what readPlayerInfo expects.
		string jsonStr = MHTool.jsonEncode(SaveJsonWithEncrypt (UIDataControl.getInstance.mPlayerInfoTable));
		
		MHTool.saveFileWithPath (MHConstant.mPLAYER_INFO_DATAT_PATH, jsonStr); 
	}
	//--------------------------------------------------------------------------------------
	private Hashtable SaveJsonWithEncrypt(object obj) {
		// The hash covers exactly the string stored under "data". readPlayerInfo recomputes
		// encryptJsonContent over that same string after decoding the wrapper, so a change to
		// either the encoding or the hash on one side only makes every existing save fail its
		// check and reset to defaults.
		string str = MHTool.jsonEncode (obj);
		string hashStr = MHTool.encryptJsonContent (str);
		Hashtable hash = new Hashtable();
		hash.Add ("hash", hashStr);
		hash.Add ("data", str);
		return hash;
	}
	//--------------------------------------------------------------------------------------
}
