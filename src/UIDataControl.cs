using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton holding the read-only game tables decoded from the Json/ resources. mPlayerInfoTable
/// is the exception: PlayerInfoData also uses it as the merge target and writes it back out.
/// </summary>
public class UIDataControl{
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
	static private UIDataControl mUIDataControl = null;
	static private object _lock = new object();
	~UIDataControl() {
	}
	
	/// <summary>
	/// Creates the instance under the lock and checks again inside it, so concurrent first calls
	/// still produce a single instance.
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
			if(mUIDataControl == null){  
				MHDebug.LogError ("UIDataControl getInstance Error");
			}
			return mUIDataControl;  
		}  
	}
	//--------------------------------------------------------------------------------------
	public void init(){
		string arg1 = "json_player_info";
		mPlayerInfoTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg1)) as Hashtable;
		
		string arg2 = "json_basic_info";
		mBasicInfoTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg2)) as Hashtable;
		
		string arg3 = "json_character_info";
		mCharacterInfoTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg3)) as Hashtable;
		
		string arg4 = "json_game_prop";
		mGamePropTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg4)) as Hashtable;
		
		string arg5 = "json_initial_prop";
		mInitialPropTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg5)) as Hashtable;
		
		string arg6 = "json_weapon";
		mWeaponTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg6)) as Hashtable;
		
		string arg7 = "json_retroactive";
		mRetroactiveTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg7)) as Hashtable;
		
		string arg8 = "json_store_prop_cmcc";
		// Reads the same resource as mStoreInfoCMCCTable below. The two decodes produce separate
		// tables, so a change to one is not seen through the other.
		mStoreInfoNormalTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg8)) as Hashtable;
		
		//货品
		string arg9 = "json_game_produce_goods";
		mGameProduceGoodsTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg9)) as Hashtable;
		
		//签到
		string arg10 = "json_sign_in_1";
		// The sign-in, task, kit and run-party resources are JSON arrays, hence the ArrayList
		// fields. Each task set is also loaded as a keyed "_hash" table for lookups.
		mSignIn1Array = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg10)) as ArrayList;
		
		string arg11 = "json_sign_in_2";
		mSignIn2Array = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/"+arg11)) as ArrayList;
		
		string arg12 = "json_store_prop_cmcc";
		mStoreInfoCMCCTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg12)) as Hashtable;
		
		string arg13 = "json_turnover_activity";
		mTurnoverActivityTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg13)) as Hashtable;
		
		string arg14 = "json_achieve_task";
		mAchieveTaskArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg14)) as ArrayList;
		
		string arg15 = "json_achieve_task_hash";
		mAchieveTaskTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg15)) as Hashtable;
		
		string arg16 = "json_integral_task";
		mIntegralTaskArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg16)) as ArrayList;
		
		string arg17 = "json_integral_task_hash";
		mIntegralTaskTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg17)) as Hashtable;
		
		string arg18 = "json_everyday_task";
		mEverydayTaskArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg18)) as ArrayList;
		
		string arg19 = "json_everyday_task_hash";
		mEverydayTaskTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg19)) as Hashtable;
		
		string arg20 = "json_night_sky_kit";
		mNightSkyKitArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg20)) as ArrayList;

		string arg21 = "json_luck_turntable";
		mLuckTurntableTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg21)) as Hashtable;

		string arg22 = "json_wing_skill";
		mWingSkillTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg22)) as Hashtable;

		string arg23 = "json_obstacle";
		mObstacleTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg23)) as Hashtable;

		string arg24 = "json_grade";
		mGradeTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg24)) as Hashtable;

		string arg25 = "json_ranklist";
		mRankListTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg25)) as Hashtable;

		string arg26 = "json_run_party_hash";
		mRunPartyTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg26)) as Hashtable;
		
		string arg27 = "json_run_party";
		mRunPartyArray = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg27)) as ArrayList;
		
		string arg28 = "json_run_party_award";
		mRunPartyAwardTable = MHTool.jsonDecode(MHResourceCache.getInstance.readToString("Json/" + arg28)) as Hashtable;
	}
}
