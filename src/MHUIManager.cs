/*
 * Acts as the scene-wide hub for the lobby and in-game UI. Awake publishes the instance through
 * mSharedInstance, and Start loads UI and player data, applies channel-specific audio settings,
 * starts Umeng analytics and sends the login command. Most show methods toggle one panel with
 * NGUITools.SetActive. Full-screen panels also disable the main game camera while they are up and
 * re-enable it on hide. Two request/response pairs talk to the server through GameController's
 * HTTP queue: the user command fills mCheckInfo and the daily state, and the order check walks
 * m360OrderTable one pending order at a time, stored in PlayerPrefs under "360_order".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.cysato.game.balala3d.protoc;

/**************
 * 主UIManager
**************/
public class MHUIManager : MHGameObject
{
	/// <summary>
	/// Set in Awake and null before then; the network error view and the wing icon items reach this
	/// manager and its views through it.
	/// </summary>
	public static MHUIManager mSharedInstance;
	/// <summary>
	/// View references are assigned in the Inspector; each show method checks the reference of the
	/// panel it toggles and does nothing when that reference is unset.
	/// </summary>
	public MHUILoginView mLoginView;
	public MHUISettingView mSettingView;
	public MHUISettlementView mSettlementView;
	public MHUIChooseView mChooseView;
	public MHUIIntensifyView mIntensifyView;
	public MHUIShopView mShopView;
	public MHUISignView mSignView;
	public MHUIInGameView mInGameView;
	public MHUITaskView mTaskView;
	public GameDialog mGameDialog;
	/// <summary>
	/// These two dialogs are plain GameObjects, so they are toggled directly rather than through a
	/// component's gameObject.
	/// </summary>
	public GameObject mRetroactiveCardDialog;
	public GameObject mJumpTaskDialog;
	public MHUIActivityView mActivityView;
	public MHUIPauseGameView mPauseGameView;
	public MHUIUsePropView mUsePropView;
	public MHUIBuyGoldDialog mBuyGoldDialog;
	public MHUIReviveView mReviveView;
	public MHUIBuyReviveView mBuyReviveView;
	public MHUINightSkyKitView mNightSkyKitView;
	public MHUILuckTurnTableView mLuckTurnTableView;
	public MHUIGameTipsView mGameTipsView;
	public MHUICutscenesView mCutscenesView;
	public MHUIRankListView mRankListView;
	public MHUIGradeDialog mGradeDialog;
	public MHUIRewardsTips mRewardsTips;
	public MHUILuckdrawDialog mLuckdrawDialog;
	public MHUIEggFrenzyShow mEggFrenzyShow;
	public MHUIFirstChargeDialog mFirstChargeDialog;
	public MHUINetWorkErrorView mNetWorkErrorView;
	public MHUIRunPartyView mRunPartyView;
	
	public UICamera mUICamera;
	public GameObject mLightEffectObj;
	
	public TutorialView mTutorialView;
	public MHUINoticeView mNoticeView;
	
	[HideInInspector]
	public UISelectState mUISelectState;
	[HideInInspector]
	public Hashtable m360OrderTable = new Hashtable ();
	/// <summary>
	/// Order currently being checked: sendToCheck360Order sends it as billNo, and
	/// receiveFromCheck360Order removes it from m360OrderTable.
	/// </summary>
	public string mOrder = string.Empty;
	public enum UISelectState
	{
		LoginView,
		SettingView,
		SettlementView,
		ChooseView,
		IntensifyView,
		ShopView,
		SignView,
		TaskView,
		ActivityView,
		InGameView,
		UsePropView,
		NightSkyKitView,
		LuckTurnTableView,
		EggFrenzyView,
		RankListView,
		FirstCharge,
		RunPartyView,
	}
	/// <summary>
	/// Replaced as a whole by the check info list of each user command response.
	/// </summary>
	public List< CheckInfo > mCheckInfo = new List<CheckInfo> ();
	
	void Awake ()
	{
		// Assigned in Awake so the instance exists before any Start runs, including this class's
		// own Start, whose order-check handler reads the table through mSharedInstance.
		mSharedInstance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		// UI data and the saved player info are loaded first, because sendToUserCommand below
		// parses mPlayerInfoNode.characterID as the role id.
		UIDataControl.getInstance.init ();
		PlayerInfoData.getInstance.readPlayerInfo ();
		// 大厅的待机角色穿上所绑定的翅膀
		GamePlayer.SharedInstance.Reset ();
		// The channel string comes from the Android side and is reused for analytics and for the
		// channel field of each request header built here.
		MHConstant.mUMENG_APP_CHANNEL = UnityCallAndroid.getInstance ().getAppChannel ();
		// Only on channel "5" do the music and sound volumes follow the platform's music setting:
		// both become 1 or both 0, and the matching "true" or "false" strings are saved in
		// PlayerPrefs.
		if ( MHConstant.mUMENG_APP_CHANNEL.Equals ( "5" ) ) {
			if ( UnityCallAndroid.getInstance ().isMusicEnabled () ) {
				AudioManager.SharedInstance.MusicVolume = 1f;
				AudioManager.SharedInstance.UpdateMusicVolume ();
				AudioManager.SharedInstance.SoundVolume = 1f;
				AudioManager.SharedInstance.UpdateCharacterSoundVolume ();
				PlayerPrefs.SetString ( "music_state", "true" );
				PlayerPrefs.SetString ( "sound_state", "true" );
				PlayerPrefs.Save ();
			} else {
				AudioManager.SharedInstance.MusicVolume = 0f;
				AudioManager.SharedInstance.UpdateMusicVolume ();
				AudioManager.SharedInstance.SoundVolume = 0f;
				AudioManager.SharedInstance.UpdateCharacterSoundVolume ();
				PlayerPrefs.SetString ( "music_state", "false" );
				PlayerPrefs.SetString ( "sound_state", "false" );
				PlayerPrefs.Save ();
			}
		}
		
		Umeng.Analytics.StartWithAppKeyAndChannelId ( MHConstant.mUMENG_APP_KEY, MHConstant.mUMENG_APP_CHANNEL );
		// On channel "10", orders saved by an earlier session are checked with the server; when
		// nothing is stored, the default "{}" is decoded.
		if ( MHConstant.mUMENG_APP_CHANNEL.Equals ( "10" ) ) {
			string orderTable = PlayerPrefs.GetString ( "360_order", "{}" );
			m360OrderTable = MHJson.jsonDecode ( orderTable ) as Hashtable;
			if ( m360OrderTable.Count > 0 ) {
				// A Hashtable has no defined order, so this takes whichever key comes first; the
				// remaining keys are checked one by one from receiveFromCheck360Order.
				foreach ( DictionaryEntry de in m360OrderTable ) {
					mOrder = de.Key.ToString ();
					break;
				}
				if ( !mOrder.Equals(string.Empty) ) {
					sendToCheck360Order ();
				}
			}
		}
		
		// Sent on every start, whatever the channel.
		sendToUserCommand ();
	}
	
	/// <summary>
	/// When showing, the failed request is handed to the dialog so that the dialog can call that
	/// request's sendEvent; when hiding, the request argument is ignored.
	/// </summary>
	public void showNetWorkErrorView ( bool _isShow, HttpRequest _httpRequest )
	{
		if ( ( mNetWorkErrorView != null ) ) {
			NGUITools.SetActive ( mNetWorkErrorView.gameObject, _isShow );
			if ( _isShow ) {
				mNetWorkErrorView.init ( _httpRequest );
			}
		}
	}
	
	public void showNoticeView ( bool _isShow )
	{
		if ( mNoticeView != null ) {
			NGUITools.SetActive ( mNoticeView.gameObject, _isShow );
			if ( _isShow ) {
				mNoticeView.init ();
			}
		}
	}
	
	// 显示登录界面
	public void showLoginView ( bool _isShow )
	{
		if ( mLoginView != null ) {
			NGUITools.SetActive ( mLoginView.gameObject, _isShow );
			if ( _isShow ) {
				// On show, the intro animation runs without delay and the login tips are
				// refreshed.
				mLoginView.noDelayIntroAnimation ();
				mLoginView.updateTips ();
			}
		}
	}
	
	// 显示结算界面
	public void showSettlementView ()
	{
		if ( mSettlementView != null ) {
			NGUITools.SetActive ( mSettlementView.gameObject, true );
			// Passes the in-game view's mTotalScore, mCoinTotal, mMeter and mObstacle, so
			// mInGameView must be assigned whenever this is called.
			mSettlementView.initView ( mInGameView.mTotalScore, mInGameView.mCoinTotal, mInGameView.mMeter, mInGameView.mObstacle );
		}
	}
	
	public void closeSettlementView ()
	{
		if ( mSettlementView != null ) {
			NGUITools.SetActive ( mSettlementView.gameObject, false );
		}
	}
	
	// 显示宝宝选择界面
	public void showChooseView ( bool _isShow )
	{
		if ( mChooseView != null ) {
			NGUITools.SetActive ( mChooseView.gameObject, _isShow );
			if ( _isShow ) {
				// The choose camera follows the panel's visibility and the main game camera does
				// the opposite, so only one of them renders while the panel is toggled.
				NGUITools.SetActive ( GamePlayer.SharedInstance.mChooseCamera, true );
			} else {
				NGUITools.SetActive ( GamePlayer.SharedInstance.mChooseCamera, false );
			}
					
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	// 显示设置界面
	public void showSettingView ( bool _isShow )
	{
		if ( mSettingView != null ) {
			NGUITools.SetActive ( mSettingView.gameObject, _isShow );
		}
	}
	
	// 签到界面
	public void showSignView ( bool _isShow )
	{
		if ( mSignView != null ) {
			NGUITools.SetActive ( mSignView.gameObject, _isShow );
		}
	}
	
	// 商店界面
	public void showShopView ( bool _isShow )
	{
		if ( mShopView != null ) {
			NGUITools.SetActive ( mShopView.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	// 显示强化界面
	public void showIntensifyView ( bool _isShow )
	{
		if ( mIntensifyView != null ) {
			NGUITools.SetActive ( mIntensifyView.gameObject, _isShow );
		}
	}
	
	// 显示游戏中界面
	public void showInGameView ( bool _isShow )
	{
		if ( mInGameView != null ) {
			NGUITools.SetActive ( mInGameView.gameObject, _isShow );
		}
	}
	
	// 显示任务界面
	public void showTaskView ( bool _isShow )
	{
		if ( mTaskView != null ) {
			NGUITools.SetActive ( mTaskView.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示游戏弹框
	public void showGameDialog ( bool _isShow )
	{
		if ( mGameDialog != null ) {
			NGUITools.SetActive ( mGameDialog.gameObject, _isShow );
		}
	}
	
	//显示任务补签卡弹框
	public void showRetroactiveCardDialog ( bool _isShow )
	{
		if ( mRetroactiveCardDialog != null ) {
			NGUITools.SetActive ( mRetroactiveCardDialog, _isShow );
		}
	}
	
	//快速跳转界面
	public void ShowJumpTaskDialog ( bool _isShow )
	{
		if ( mJumpTaskDialog != null ) {
			NGUITools.SetActive ( mJumpTaskDialog, _isShow );
		}
	}
	
	//显示活动界面
	public void showActivityView ( bool _isShow )
	{
		if ( mActivityView != null ) {
			NGUITools.SetActive ( mActivityView.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {	
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示公会非诚勿扰界面
	public void showRunPartyView ( bool _isShow )
	{
		if ( mRunPartyView != null ) {
			NGUITools.SetActive ( mRunPartyView.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
				// init runs only on show, after the panel has been activated.
				mRunPartyView.init ();
			} else {	
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示聚宝盆界面
	public void showEggFrenzyView ( bool _isShow )
	{
		// Opens the activity view and calls showTurnoverActivity on both show and hide.
		if ( mActivityView != null ) {
			NGUITools.SetActive ( mActivityView.gameObject, _isShow );
			mActivityView.showTurnoverActivity ();
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {	
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示夜幕套装界面
	public void showNightSkyKitView ( bool _isShow )
	{
		if ( mNightSkyKitView != null ) {
			NGUITools.SetActive ( mNightSkyKitView.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {	
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示游戏暂停界面
	public void showPauseGameView ( bool _isShow )
	{
		if ( mPauseGameView != null ) {
			NGUITools.SetActive ( mPauseGameView.gameObject, _isShow );
		}
	}
	
	//显示使用道具界面
	public void showUsePropView ( bool _isShow )
	{
		if ( mUsePropView != null ) {
			NGUITools.SetActive ( mUsePropView.gameObject, _isShow );
		}
	}
	
	//显示购买金币弹窗界面
	public void showBuyGoldDialog ( bool _isShow )
	{
		if ( mBuyGoldDialog != null ) {
			NGUITools.SetActive ( mBuyGoldDialog.gameObject, _isShow );
		}
	}
	
	//显示复活界面
	public void showReviveView ( bool _isShow )
	{
		if ( mReviveView != null ) {
			NGUITools.SetActive ( mReviveView.gameObject, _isShow );
		}
	}
	
	//显示购买复活次数界面
	public void showBuyReviveView ( bool _isShow )
	{
		if ( mBuyReviveView != null ) {
			NGUITools.SetActive ( mBuyReviveView.gameObject, _isShow );
		}
	}
	
	//显示幸运大转盘界面
	public void showLuckTurnTableView ( bool _isShow )
	{
		if ( mLuckTurnTableView != null ) {
			NGUITools.SetActive ( mLuckTurnTableView.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示排行榜界面
	public void showRankListView ( bool _isShow )
	{
		if ( mRankListView != null ) {
			NGUITools.SetActive ( mRankListView.gameObject, _isShow );
			if ( _isShow ) {
				// Same pairing as the choose view: the rank camera is active exactly while the
				// rank list is shown, with the main camera off.
				NGUITools.SetActive ( GamePlayer.SharedInstance.mRankCamera, true );
			} else {
				NGUITools.SetActive ( GamePlayer.SharedInstance.mRankCamera, false );
			}
			
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示游戏提示界面
	public void showGameTipsView ( bool _isShow )
	{
		if ( mGameTipsView != null ) {
			NGUITools.SetActive ( mGameTipsView.gameObject, _isShow );
			// The scale-in runs on every call, from 0.8 to full size over 0.5 seconds with
			// BounceIn easing.
			MHAnimate.scaleTo ( mGameTipsView.gameObject, null, string.Empty, new Vector3 ( 0.8f, 0.8f, 1f ), new Vector3 ( 1f, 1f, 1f ), 0.5f, UITweener.Method.BounceIn );
		}
	}
	
	//显示战绩界面
	public void showGradeDialog ( bool _isShow )
	{
		if ( mGradeDialog != null ) {
			NGUITools.SetActive ( mGradeDialog.gameObject, _isShow );
			MHAnimate.scaleTo ( mGradeDialog.gameObject, null, string.Empty, new Vector3 ( 0.8f, 0.8f, 1f ), new Vector3 ( 1f, 1f, 1f ), 0.5f, UITweener.Method.BounceIn );
		}
	}
	
	public void showCutscenesView ( bool _ishow, GameObject _obj, string _function )
	{
		if ( mCutscenesView != null ) {
			// Showing activates the panel before starting the animation. Hiding only calls
			// closoCutscenesAnim with the same object and function name; deactivation is left to
			// closeCutscenesView.
			if ( _ishow ) {
				NGUITools.SetActive ( mCutscenesView.gameObject, _ishow );
				mCutscenesView.showCutscenesAnim ( _obj, _function );
			} else {
				mCutscenesView.closoCutscenesAnim ( _obj, _function );
			}
		}
	}
	
	public void closeCutscenesView ()
	{
		if ( mCutscenesView != null ) {
			NGUITools.SetActive ( mCutscenesView.gameObject, false );
		}
	}
	
	//显示奖励提示界面
	public void showRewardsTips ( string _tips, bool _isShow, float _bgLength )
	{
		if ( mRewardsTips != null ) {
			NGUITools.SetActive ( mRewardsTips.gameObject, _isShow );
			// init receives the text and background length on every call, after the active state
			// is set.
			mRewardsTips.init ( _tips, _bgLength );
		}
	}
	
	//显示抽奖界面
	public void showLuckdrawDialog ( bool _isShow )
	{
		if ( mLuckdrawDialog != null ) {
			NGUITools.SetActive ( mLuckdrawDialog.gameObject, _isShow );
		}
	}
	
	//显示扭蛋机结果界面
	public void showEggFrenzyShow ( bool _isShow )
	{
		if ( mEggFrenzyShow != null ) {
			NGUITools.SetActive ( mEggFrenzyShow.gameObject, _isShow );
			if ( _isShow ) {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = false;
			} else {
				UIManagerOz.SharedInstance.MainGameCamera.enabled = true;
			}
		}
	}
	
	//显示首冲大礼包界面
	public void showFirstChargeDialog ( bool _isShow )
	{
		if ( mFirstChargeDialog != null ) {
			NGUITools.SetActive ( mFirstChargeDialog.gameObject, _isShow );
		}
	}
	
	public void sendToUserCommand ()
	{
		// The access key saved from the last response is sent back; on first run the stored
		// default is empty.
		string only_user_id = PlayerPrefs.GetString ( "only_user_id", string.Empty );
		RequestCommand request_command = new RequestCommand ();
		// int.Parse throws when the stored characterID is not a whole number.
		Header header = new Header () {
			access_key = only_user_id,
			role_id = int.Parse ( PlayerInfoData.getInstance.mPlayerInfoNode.characterID ),
			channel = MHConstant.mUMENG_APP_CHANNEL,
		};
		
		request_command.header = header;
		
		// The request is encoded to bytes and decoded straight back, and both forms go to the HTTP
		// request.
		byte[] data = MHTool.protobufEncode< RequestCommand > ( request_command );
		RequestCommand decodedCommand = MHTool.protobufDecode< RequestCommand > ( data );
		
		// Queues the request with this method and receiveFromUserCommand as callbacks, the server
		// URL and the login command id.
		GameController.SharedInstance.addHttpRequest (
			new HttpRequestPro< RequestCommand, ResponseQueryCheck > ( 
				data,
				this,
				sendToUserCommand,
				receiveFromUserCommand,
				MHConstant.mSERVER_URL, 
				SendPro.mLOGIN_COMMAND_ID, 
				false, 
				decodedCommand
			)
		);
	}
	
	public void receiveFromUserCommand ( object _object )
	{
		ResponseQueryCheck response = _object as ResponseQueryCheck;
		
		mCheckInfo = response.checkComand.checkInfo;
		
		// The header is read from GameController rather than from the response; its access key is
		// saved for the next sendToUserCommand.
		Header header = GameController.SharedInstance.mHeader as Header;
		TaskFactory.getInstance.mIsANewDay = header.is_new_day;
		PlayerPrefs.SetString ( "only_user_id", header.access_key );
		
		// On a new day, the double-coin marker is shown, doubleCoinOnce becomes "2" and
		// "shouchongdalibao" is set to 1. Otherwise, the marker is shown only while doubleCoinOnce
		// is still "2".
		if ( TaskFactory.getInstance.mIsANewDay ) {
			NGUITools.SetActive ( mLoginView.mDoubelCoinObj, true );
			PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoinOnce = "2";
			PlayerPrefs.SetInt ( "shouchongdalibao", 1 );
		} else {
			if ( PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoinOnce.Equals ( "2" ) ) {
				NGUITools.SetActive ( mLoginView.mDoubelCoinObj, true );
			} else {
				NGUITools.SetActive ( mLoginView.mDoubelCoinObj, false );
			}
		}
				
		// Tasks are initialised before the updates below, which pass the user's total_days as
		// progress to the achievement and score entries.
		TaskControl.getInstance.init ();
		TaskControl.getInstance.updateTask ( TaskInfo.Category.Activity, "43", 1 );
		TaskControl.getInstance.updateTask ( TaskInfo.Category.Achievement, "49", GameController.SharedInstance.mUserCommand.userInfo.total_days );
		TaskControl.getInstance.updateTask ( TaskInfo.Category.Score, "43", GameController.SharedInstance.mUserCommand.userInfo.total_days );
		
		// Login tips are refreshed after the task updates.
		mLoginView.updateTips ();
	}
	
	public void sendToCheck360Order ()
	{
		string only_user_id = PlayerPrefs.GetString ( "only_user_id", string.Empty );
		RequestCommand request_command = new RequestCommand ();
		// Unlike the user command header, this one sets no role_id, and reqCode carries the pay
		// id.
		Header header = new Header () {
			access_key = only_user_id, 
			reqCode = SendPro.m360_PAY_ID,
			channel = MHConstant.mUMENG_APP_CHANNEL,
		};
		// billNo is the current mOrder, so mOrder must be set before this is called.
		RequestBillStatus mHttpGetBillStatus = new RequestBillStatus () {
			billNo = mOrder
		};
				
		request_command.header = header;
		request_command.requestBillStatus = mHttpGetBillStatus;
		
		byte[] data = MHTool.protobufEncode< RequestCommand > ( request_command );
		RequestCommand decodedPerson = MHTool.protobufDecode< RequestCommand > ( data );
		
		// Queued with this method and receiveFromCheck360Order as callbacks and the flag true,
		// where the user command passes false.
		GameController.SharedInstance.addHttpRequest (
			new HttpRequestPro< RequestCommand, ResponseBillStatus > ( 
				data,
				this,
				sendToCheck360Order,
				receiveFromCheck360Order,
				MHConstant.mSERVER_URL, 
				SendPro.m360_PAY_ID, 
				true, 
				decodedPerson
			)
		);
	}
	
	public void receiveFromCheck360Order ( object _object )
	{
		ResponseBillStatus response = _object as ResponseBillStatus;
		switch ( response.status ) {
		// Status "1": the entry's value is handed to MHStoreList.give360Order, the order is
		// removed and the table is saved, then the next remaining key is checked. With three
		// stored orders that all return "1", three requests go out in turn and the saved table
		// ends as "{}".
		case "1":
			MHStoreList.give360Order ( mSharedInstance.m360OrderTable [ mOrder ].ToString () );
			mSharedInstance.m360OrderTable.Remove ( mOrder );
			string orderTable = MHJson.jsonEncode ( mSharedInstance.m360OrderTable );
			PlayerPrefs.SetString ( "360_order", orderTable );
			if ( mSharedInstance.m360OrderTable.Count > 0 ) {
				foreach ( DictionaryEntry de in mSharedInstance.m360OrderTable ) {
					mOrder = de.Key.ToString ();
					break;
				}
				if ( !mOrder.Equals(string.Empty) ) {
					sendToCheck360Order ();
				}
			}
			break;
		// Status "0" keeps the order in the table and in mOrder, and no further request is sent in
		// this run.
		case "0":
			break;
		// Statuses "-1" and "-2" drop the order from the in-memory table and clear mOrder, without
		// writing PlayerPrefs or checking the next order.
		case "-1":
			mSharedInstance.m360OrderTable.Remove ( mOrder );
			mOrder = string.Empty;
			break;
		case "-2":
			mSharedInstance.m360OrderTable.Remove ( mOrder );
			mOrder = string.Empty;
			break;
		default:
			break;
		}
	}
}
