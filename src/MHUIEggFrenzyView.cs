/*
 * Runs the egg-smash activity screen with an activity tab and a rule tab. A gold egg spends one
 * free-draw count kept as a string in the player data. A jewel egg is free when the server reports
 * a zero cooldown and otherwise costs 8000 gold. Rewards are rolled locally from the activity
 * tables, added to the player's string counters, saved, and then shown through the manager's
 * MHUIEggFrenzyShow. mIsFree, mLastTime and mTimerTask are shared across the server replies, the
 * one-second countdown and the jewel-egg button, and each reply replaces any running countdown.
 */
using UnityEngine;
using System.Collections;
using LWF;

public class MHUIEggFrenzyView : MHGameObject {
	
	//活动页面
	public UICheckbox mActivityBtn;
	//规则页面
	public UICheckbox mRuleBtn;
	public GameObject mActivityObj;
	public GameObject mRuleObj;
	public UILabel mFreeCountLab;
	public UISprite mFreeSp;
	public GameObject mCostObj;
	public UILabel mLessTimeLab;
	
	private bool mIsFree;
	private UIInfo.EggFrenzyNode mEggFrenzyNode;
	
	public GameObject mSwfLoadGoldEgg;
	public GameObject mSwfLoadJewelEgg;
	
	private TimerTask mTimerTask;
	
	/// <summary>
	/// Holds the cooldown in seconds from the last server reply. Countdown lowers it by one on each
	/// tick.
	/// </summary>
	private long mLastTime;
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Stopping the timer here keeps Countdown from running on a hidden view. When the view is
		// shown again, the cooldown is only restored by a new query.
		if(this.mTimerTask != null){
			TimerController.getInstance.removeTimerTask(this.mTimerTask);
			this.mTimerTask = null;
		}
	}

	public void Countdown( object _obj ){
		// The countdown reaches this point one call after mLastTime hits zero. The timer is
		// removed and the server is asked again, so the free state comes from the server and not
		// from the local clock.
		if( mLastTime == 0 ){
			if(this.mTimerTask != null){
				TimerController.getInstance.removeTimerTask(this.mTimerTask);
				this.mTimerTask = null;
			}
			sendToQuery();
			return;
		}
		mLastTime--;
		// The seconds are scaled to milliseconds for remainTime. For example, 90 becomes 90000.
		this.mLessTimeLab.text = MHTool.remainTime(mLastTime * 1000) + "后免费";
	}

	public void init(){
		mFreeCountLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount;
		// Old animations are cleared before new ones are added, so calling init again does not
		// stack duplicate eggs.
		for( int i = 0 ; i < mSwfLoadGoldEgg.transform.childCount ; i++ ){
			GameObject leftEff = mSwfLoadGoldEgg.transform.GetChild(i).gameObject;
			GameObject.Destroy(leftEff);
		}
		
		for( int i = 0 ; i < mSwfLoadJewelEgg.transform.childCount ; i++ ){
			GameObject leftEff = mSwfLoadJewelEgg.transform.GetChild(i).gameObject;
			GameObject.Destroy(leftEff);
		}
		MHUISwfLoad swfLoad = MHWidget.addChild<MHUISwfLoad>(mSwfLoadGoldEgg);
		swfLoad.name = "_goldEgg";
		swfLoad.transform.localPosition = new Vector3(0,0,0);
		swfLoad.loadNormalGoldEgg();
		
		MHUISwfLoad swfLoad1 = MHWidget.addChild<MHUISwfLoad>(mSwfLoadJewelEgg);
		swfLoad1.name = "_jewelEgg";
		swfLoad1.transform.localPosition = new Vector3(0,0,0);
		swfLoad1.loadNormalJewelEgg();
	}

	public void showActivity(){
		if( this.mActivityObj != null && this.mRuleObj != null ){
			NGUITools.SetActive(this.mActivityObj , true);
			NGUITools.SetActive(this.mRuleObj , false);
			mActivityBtn.isChecked = true;
			// The cost panel stays shown until the server reply decides whether the jewel egg is
			// free. The query is sent even when the tab objects are missing.
			mIsFree = false;
			if(this.mIsFree){
				this.mFreeSp.enabled = true;
				NGUITools.SetActive(this.mCostObj , false);
			}else{
				this.mFreeSp.enabled = false;
				NGUITools.SetActive(this.mCostObj , true);
			}
		}
		sendToQuery();
	}
	
	public void showRule(){
		if( this.mActivityObj != null && this.mRuleObj != null ){
			NGUITools.SetActive(this.mActivityObj , false);
			NGUITools.SetActive(this.mRuleObj , true);
			mRuleBtn.isChecked = true;
		}
	}
	
	// 金蛋
	public void goldEggFrenzy(){
		// luckDrawCount is a decimal string. For example, "3" becomes "2" and the label updates.
		// int.Parse throws if the string is not numeric.
		if( int.Parse( PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount ) > 0 ){
			PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount) - 1 ) ;
			mFreeCountLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount;
			giveGoldEggReword();
			Umeng.GA.Use ("金蛋", 1 , 0);
		}else{
			MHUIManager.mSharedInstance.showGameTipsView(true);
			MHUIManager.mSharedInstance.mGameTipsView.init("砸蛋次数不足！商城购买金币，即可获得[ff0000]免费砸蛋[-]次数");
		}
	}
	
	private void giveGoldEggReword(){
		ArrayList _list = UIDataControl.getInstance.mTurnoverActivityTable[ "jindan" ] as ArrayList ;
		// Random.Range on ints excludes the upper bound, so the roll is 0 to 99. The chances are:
		// 0–49 gives entry 0 (50%), 50–64 entry 1 (15%), 65–79 entry 2 (15%), 80–94 entry 3 (15%)
		// and 95–99 entry 4 (5%). The "jindan" table needs at least five entries.
		int _roll = Random.Range(0,100);
		if( _roll < 50 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[0] as Hashtable);
		}else if( _roll >= 50 && _roll < 65 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[1] as Hashtable);
		}else if( _roll >= 65 && _roll < 80 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[2] as Hashtable);
		}else if( _roll >= 80 && _roll < 95 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[3] as Hashtable);
		}else{
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[4] as Hashtable);
		}
		// Only the four listed types change the player data. Any other type is still saved and
		// shown, but grants nothing here.
		switch( mEggFrenzyNode.Type ){
		case "金币":
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(mEggFrenzyNode.Number) );
			MHUIManager.mSharedInstance.mActivityView.mCoinLabel.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
			break;
		case "补签卡":
			PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(mEggFrenzyNode.Number) );
			break;
		case "随机道具":
			// The bonus item is rolled separately: 0–39 gives index 0 (40%), 40–74 index 1 (35%)
			// and 75–99 index 2 (25%). The index is appended to "100" as text, so the key is
			// "1000", "1001" or "1002", and that entry must already exist in prop.
			int _propRoll = Random.Range(0,100);
			int _propIndex = 0;
			if( _propRoll < 40 ){
				_propIndex = 0;
			}else if(_propRoll >= 40 && _propRoll < 75 ){
				_propIndex = 1;
			}else{
				_propIndex = 2;
			}
			string _id = "100" + _propIndex;
			(PlayerInfoData.getInstance.mPlayerInfoNode.prop[_id] as Hashtable)["Number"] =
				"" + ( int.Parse( (PlayerInfoData.getInstance.mPlayerInfoNode.prop[_id] as Hashtable)["Number"].ToString() ) + int.Parse(mEggFrenzyNode.Number) );
			break;
		case "复活币":
			PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin ) + int.Parse(mEggFrenzyNode.Number) );
			break;
		default:
			break;
		}
		// The player data is saved before the result view opens. The 0 passed to init selects the
		// gold-egg opening animation.
		PlayerInfoData.getInstance.savePlayerInfo();
		MHUIManager.mSharedInstance.showEggFrenzyShow(true);
		MHUIManager.mSharedInstance.mEggFrenzyShow.init(0,mEggFrenzyNode);
	}
	
	// 钻石蛋
	public void jewelEggFrenzy(){
		// When the last reply showed no cooldown, the server is asked to confirm the break, and
		// receiveFromCheckQuery grants the reward.
		if( mIsFree ){
			sendToCheckQuery();
		}else{
			if( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) < 8000 ){
				MHUIManager.mSharedInstance.showGameTipsView(true);
				MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
			}else{
				// For example, 10000 gold becomes 2000. useGoldNumber grows by the same 8000, and
				// its new total is passed to the task update.
				PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - 8000 );
				MHUIManager.mSharedInstance.mActivityView.mCoinLabel.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
				
				giveJewelEggReword();
				PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber = "" + ( int.Parse( PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber ) + 8000 );
				TaskControl.getInstance.updateTask(TaskInfo.Category.Score,"2",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber));
				Umeng.GA.Buy ("钻石蛋", 1 , 8000);
			}
		}
	}
	
	private void giveJewelEggReword(){
		ArrayList _list = UIDataControl.getInstance.mTurnoverActivityTable[ "zuanshi" ] as ArrayList ;
		// The chances are: 0–49 gives entry 0 (50%), 50–74 entry 1 (25%), 75–89 entry 2 (15%),
		// 90–93 entry 3 (4%), 94–97 entry 4 (4%) and 98–99 entry 5 (2%). The "zuanshi" table needs
		// at least six entries.
		int _roll = Random.Range(0,100);
		if( _roll < 50 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[0] as Hashtable);
		}else if( _roll >= 50 && _roll < 75 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[1] as Hashtable);
		}else if( _roll >= 75 && _roll < 90 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[2] as Hashtable);
		}else if( _roll >= 90 && _roll < 94 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[3] as Hashtable);
		}else if( _roll >= 94 && _roll < 98 ){
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[4] as Hashtable);
		}else{
			mEggFrenzyNode = new UIInfo.EggFrenzyNode(_list[5] as Hashtable);
		}
		switch( mEggFrenzyNode.Type ){
		case "金币":
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(mEggFrenzyNode.Number) );
			MHUIManager.mSharedInstance.mActivityView.mCoinLabel.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
			break;
		case "复活币":
			PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin ) + int.Parse(mEggFrenzyNode.Number) );
			break;
		case "恶魔碎片":
			PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(mEggFrenzyNode.Number) );
			break;
		case "天使碎片":
			PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + ( int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(mEggFrenzyNode.Number) );
			break;
		default:
			break;
		}
		PlayerInfoData.getInstance.savePlayerInfo();
		MHUIManager.mSharedInstance.showEggFrenzyShow(true);
		// The 1 passed to init selects the jewel-egg opening animation.
		MHUIManager.mSharedInstance.mEggFrenzyShow.init(1,mEggFrenzyNode);
	}
	
	public void sendToQuery(){
		// The stored user id is the access key. If it was never stored, an empty key is sent.
		string _onlyUserId = PlayerPrefs.GetString( "only_user_id" , "" );
		com.cysato.game.balala3d.protoc.RequestCommand _request = new com.cysato.game.balala3d.protoc.RequestCommand();
		com.cysato.game.balala3d.protoc.Header _header = new com.cysato.game.balala3d.protoc.Header(){
			access_key = _onlyUserId,
			reqCode = SendPro.mQUERY_ID,
			channel = MHConstant.mUMENG_APP_CHANNEL
		};
		_request.header = _header;
		
		byte[] _requestData = MHTool.protobufEncode (_request);
		// The encoded bytes are decoded again, and both the bytes and the decoded copy go into the
		// request object with this view's send and receive methods.
		com.cysato.game.balala3d.protoc.RequestCommand _tempRequest = MHTool.protobufDecode < com.cysato.game.balala3d.protoc.RequestCommand > (_requestData);
		
		GameController.SharedInstance.addHttpRequest (new HttpRequestPro<com.cysato.game.balala3d.protoc.RequestCommand, com.cysato.game.balala3d.protoc.ResponseLotteryCd>
	               (_requestData, this, sendToQuery, receiveFromQuery, MHConstant.mSERVER_URL,
		             SendPro.mQUERY_ID, false, _tempRequest));

		// A loading spinner is keyed by the request code, and receiveFromQuery removes it under
		// the same key.
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.mQUERY_ID , new Vector3(0f,0f,0f));
	}
	
	public void receiveFromQuery(object _object){
		// Any running countdown is dropped first, so each reply leaves at most one timer running.
		if(this.mTimerTask != null){
			TimerController.getInstance.removeTimerTask(this.mTimerTask);
			this.mTimerTask = null;
		}
		com.cysato.game.balala3d.protoc.ResponseLotteryCd _response = _object as com.cysato.game.balala3d.protoc.ResponseLotteryCd ;
		// A cooldown of zero marks the jewel egg as free and shows the free sprite. Any other
		// value shows the cost panel and starts a countdown. For example, with 3600, 3600 ticks
		// bring it to zero and the next tick queries again.
		mLastTime = _response.cd_times;
		if( _response.cd_times == 0 ){
			mIsFree = true;
			if(this.mIsFree){
				this.mFreeSp.enabled = true;
				NGUITools.SetActive(this.mCostObj , false);
			}else{
				this.mFreeSp.enabled = false;
				NGUITools.SetActive(this.mCostObj , true);
			}
		}else{
			mIsFree = false;
			if(this.mIsFree){
				this.mFreeSp.enabled = true;
				NGUITools.SetActive(this.mCostObj , false);
			}else{
				this.mFreeSp.enabled = false;
				NGUITools.SetActive(this.mCostObj , true);
			}
			if(this.mTimerTask == null){
				this.mTimerTask = new TimerTask(this.gameObject,
					new TimerTask.ReceiveEvent(this.Countdown),
					1f, -1, null);
				TimerController.getInstance.addTimerTask(this.mTimerTask);
			}
		}
		RotateLoadingControl.getInstance.removeWithKey (SendPro.mQUERY_ID);
	}

	public void sendToCheckQuery(){
		string _onlyUserId = PlayerPrefs.GetString( "only_user_id" , "" );
		com.cysato.game.balala3d.protoc.RequestCommand _request = new com.cysato.game.balala3d.protoc.RequestCommand();
		com.cysato.game.balala3d.protoc.Header _header = new com.cysato.game.balala3d.protoc.Header(){
			access_key = _onlyUserId,
			reqCode = SendPro.mBREAK_EGG_ID,
			channel = MHConstant.mUMENG_APP_CHANNEL
		};
		_request.header = _header;
		
		byte[] _requestData = MHTool.protobufEncode (_request);
		com.cysato.game.balala3d.protoc.RequestCommand _tempRequest = MHTool.protobufDecode < com.cysato.game.balala3d.protoc.RequestCommand > (_requestData);
		
		GameController.SharedInstance.addHttpRequest (new HttpRequestPro<com.cysato.game.balala3d.protoc.RequestCommand, com.cysato.game.balala3d.protoc.ResponseLotteryCd>
	               (_requestData, this, sendToCheckQuery, receiveFromCheckQuery, MHConstant.mSERVER_URL,
		             SendPro.mBREAK_EGG_ID, false, _tempRequest));
		
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.mBREAK_EGG_ID, new Vector3(0f,0f,0f));
	}
	
	/// <summary>
	/// The free or paid state is refreshed the same way as in receiveFromQuery, so the reply
	/// decides what the next tap does.
	/// </summary>
	public void receiveFromCheckQuery(object _object){
		if(this.mTimerTask != null){
			TimerController.getInstance.removeTimerTask(this.mTimerTask);
			this.mTimerTask = null;
		}
		com.cysato.game.balala3d.protoc.ResponseLotteryCd _response = _object as com.cysato.game.balala3d.protoc.ResponseLotteryCd ;
		mLastTime = _response.cd_times;
		if( _response.cd_times == 0 ){
			mIsFree = true;
			if(this.mIsFree){
				this.mFreeSp.enabled = true;
				NGUITools.SetActive(this.mCostObj , false);
			}else{
				this.mFreeSp.enabled = false;
				NGUITools.SetActive(this.mCostObj , true);
			}
		}else{
			mIsFree = false;
			if(this.mIsFree){
				this.mFreeSp.enabled = true;
				NGUITools.SetActive(this.mCostObj , false);
			}else{
				this.mFreeSp.enabled = false;
				NGUITools.SetActive(this.mCostObj , true);
			}
			if(this.mTimerTask == null){
				this.mTimerTask = new TimerTask(this.gameObject,
					new TimerTask.ReceiveEvent(this.Countdown),
					1f, -1, null);
				TimerController.getInstance.addTimerTask(this.mTimerTask);
			}
		}
		// The jewel reward is granted on every reply, whatever cd_times holds, and no gold is
		// deducted on this path.
		giveJewelEggReword();
		RotateLoadingControl.getInstance.removeWithKey (SendPro.mBREAK_EGG_ID);
	}
}
