/*
 * Holds the game's configuration tables and the default player table, each decoded from a JSON
 * resource read through MHResourceCache. A lazily created singleton exposes them, and init must
 * run before any field is read, since every field is null until then. PlayerInfoData both reads
 * mPlayerInfoTable as defaults and writes merged and saved player values into it, so that table
 * changes at run time. A resource whose JSON shape doesn't match a field's type leaves that field
 * null because of the as-cast.
 */
using UnityEngine;
using System.Collections;

public class UIDataControl{
	/// <summary>
	/// Default player state from json_player_info. PlayerInfoData merges saved values into this
	/// same instance, and savePlayerInfo overwrites its keys before writing.
	/// </summary>
	public Hashtable mPlayerInfoTable;
	public Hashtable mBasicInfoTable;
	public Hashtable mCharacterInfoTable;
	public Hashtable mGamePropTable;
	public Hashtable mInitialPropTable;
	public Hashtable mWeaponTable;
	public Hashtable mRetroactiveTable;
	public Hashtable mStoreInfoNormalTable;
	public Hashtable mGameProduceGoodsTable;
	public ArrayList mSignIn1Array;
	public ArrayList mSignIn2Array;
	public Hashtable mStoreInfoCMCCTable;
	public Hashtable mTurnoverActivityTable;
	public ArrayList mAchieveTaskArray;
	public Hashtable mAchieveTaskTable;
	public ArrayList mIntegralTaskArray;
	public Hashtable mIntegralTaskTable;
	public ArrayList mEverydayTaskArray;
	public Hashtable mEverydayTaskTable;
	public ArrayList mNightSkyKitArray;
	public Hashtable mLuckTurntableTable;
	public Hashtable mWingSkillTable;
	public Hashtable mObstacleTable;
	public Hashtable mGradeTable;
	public Hashtable mRankListTable;
	public Hashtable mRunPartyTable;
	public ArrayList mRunPartyArray;
	public Hashtable mRunPartyAwardTable;
	//--------------------------------------------------------------------------------------
	private UIDataControl() { 
	}
	/// <summary>
	/// The single shared instance, created on first access through getInstance.
	/// </summary>
	static private UIDataControl mUIDataControl = null;
	static private object _lock = new object();
	~UIDataControl() {
	}
	
	/// <summary>
	/// Rechecks null inside the lock, because two threads can both pass the unlocked check in
	/// getInstance before either assigns the field.
	/// </summary>
	static private void syncInit(){  
		lock (_lock){  
			if (mUIDataControl == null){  
				mUIDataControl = new UIDataControl();
			}  
		}  
	}
	//--------------------------------------------------------------------------------------
	static public UIDataControl getInstance{
		get{  
			if(mUIDataControl == null){  
				syncInit();
			}
			// Logs if the instance is still null after syncInit; the value is returned either way.
			if(mUIDataControl == null){  
				MHDebug.LogError ("UIDataControl getInstance Error");
			}
			return mUIDataControl;  
		}  
	}
	//--------------------------------------------------------------------------------------
	public void init(){
		// Loaded first. PlayerInfoData.readPlayerInfo and savePlayerInfo both use this field, so
		// init has to be called before either of them.
		mPlayerInfoTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_player_info")) as Hashtable;
		
		mBasicInfoTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_basic_info")) as Hashtable;
		
		mCharacterInfoTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_character_info")) as Hashtable;
		
		mGamePropTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_game_prop")) as Hashtable;
		
		mInitialPropTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_initial_prop")) as Hashtable;
		
		mWeaponTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_weapon")) as Hashtable;
		
		mRetroactiveTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_retroactive")) as Hashtable;
		
		// This and mStoreInfoCMCCTable below both come from json_store_prop_cmcc, each through its
		// own decode call.
		mStoreInfoNormalTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_store_prop_cmcc")) as Hashtable;
		
		//货品
		mGameProduceGoodsTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_game_produce_goods")) as Hashtable;
		
		//签到
		// The sign-in, task, kit and run-party resources are JSON arrays, hence the ArrayList
		// fields. Each task set is also loaded as a keyed "_hash" table for lookups.
		mSignIn1Array = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_sign_in_1")) as ArrayList;
		
		mSignIn2Array = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_sign_in_2")) as ArrayList;
		
		mStoreInfoCMCCTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_store_prop_cmcc")) as Hashtable;
		
		mTurnoverActivityTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_turnover_activity")) as Hashtable;
		
		// Each task set is held twice, as the array here and as the keyed table from the matching
		// _hash resource.
		mAchieveTaskArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_achieve_task")) as ArrayList;
		
		mAchieveTaskTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_achieve_task_hash")) as Hashtable;
		
		mIntegralTaskArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_integral_task")) as ArrayList;
		
		mIntegralTaskTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_integral_task_hash")) as Hashtable;
		
		mEverydayTaskArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_everyday_task")) as ArrayList;
		
		mEverydayTaskTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_everyday_task_hash")) as Hashtable;
		
		mNightSkyKitArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_night_sky_kit")) as ArrayList;

		mLuckTurntableTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_luck_turntable")) as Hashtable;

		mWingSkillTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_wing_skill")) as Hashtable;

		mObstacleTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_obstacle")) as Hashtable;

		mGradeTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_grade")) as Hashtable;

		mRankListTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_ranklist")) as Hashtable;

		// Run-party data follows the same pattern as the tasks: a keyed table from the _hash
		// resource and an array from the plain one.
		mRunPartyTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_run_party_hash")) as Hashtable;
		
		mRunPartyArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_run_party")) as ArrayList;
		
		mRunPartyAwardTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/json_run_party_award")) as Hashtable;
	}
}
