/*
 * Runs a revive prompt whose six-second countdown drains a slider; when the countdown runs out,
 * the view closes and the settlement screen opens. initView resets the countdown and picks the
 * coin button or the paid button from the player's resurrection coin count. It also shows the
 * first unfinished daily task with its progress and award. reviveClick either spends one coin and
 * revives at once, or pauses the countdown and starts a payment that ends in one of the
 * pay-success methods. For channel "10", a bill number is fetched from the server, stored in
 * mOrder, handed to the Android payment and later checked by sendToCheck360Order, and only status
 * "1" grants the revive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common.HttpPro;
using Common.Share;
using com.cyvovel.sox;
using com.cysato.game.balala3d.protoc;

public class MHUIReviveView : MHGameObject {
	/// <summary>
	/// While true, Update stops the countdown; reviveClick sets it and only initView clears it.
	/// </summary>
	[HideInInspector]
	public bool mIsShowBuyReviveDialog = false;
	
	/// <summary>
	/// Seconds left in the countdown; it starts at 6, which must match the divisor in setProgress
	/// so the slider runs from full to empty.
	/// </summary>
	[HideInInspector]
	public float mTimeSinceCountdownStarted = 6;
	public UISlider mFillSp;
	public UILabel mReviveCoinNumberLab;
	public GameObject mReviveCostBtn;
	public GameObject mReviveCostRmbBtn;
	
	public UISprite mAwardNumberSp;
	public UILabel mAwardNumberLab;
	public UILabel mPlanTxtLab;
	public UIFilledSprite mProgressSp;
	public UILabel mTaskNameLab;
	public UILabel mTaskDoingLab;
	
	public GameObject mCloseBtn;
	public GameObject mTopPanel;
	
	public GameObject mContentObj;
	/// <summary>
	/// Bill number from receiveFrom360Order, reused by sendToCheck360Order as the request's bill
	/// number and as the key in the shared order table.
	/// </summary>
	private string mOrder = string.Empty;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Pausing here keeps the view open during a purchase instead of letting it close to
		// settlement.
		if (mIsShowBuyReviveDialog) {
			return;
		}
		
		// With 0.02 seconds per frame, 6 seconds reaches zero after about 300 frames, and
		// setProgress then closes the view.
		mTimeSinceCountdownStarted -= Realtime.deltaTime;
		setProgress(mTimeSinceCountdownStarted);
	}
	
	void OnEnable () {
		// Hides any leftover rewards tip, then slides the panel up from 560 units below to its
		// rest position over half a second.
		destory();
		MHAnimate.moveTo(mContentObj,null,string.Empty,
			new Vector3(0,-560,0),
			new Vector3(0,0,0),
			0.5f);	
	}
	
	void OnDisable() {
		// Puts the panel back at its off-screen start so the next OnEnable slides it in from the
		// same place.
		mContentObj.transform.localPosition = new Vector3(0,-560,0);
	}
	
	/// <summary>
	/// Call this each time the view is shown, since the countdown, the pause flag and the button
	/// choice are reset only here.
	/// </summary>
	public void initView() {
		if (MHUIManager.mSharedInstance.mInGameView.mMPBarEffect != null) {
			MHUIManager.mSharedInstance.mInGameView.mMPBarEffect.stop();
			MHUIManager.mSharedInstance.mInGameView.mSpeedLineEffect.stop();
		}
		mTimeSinceCountdownStarted = 6;
		mIsShowBuyReviveDialog = false;
		mReviveCoinNumberLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin;
		// The coin count is kept as a string, so only the exact text "0" shows the paid button and
		// any other text shows the coin button.
		if (PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin.Equals("0")) {
			NGUITools.SetActive(mReviveCostBtn,false);
			NGUITools.SetActive(mReviveCostRmbBtn,true);
		} else {
			NGUITools.SetActive(mReviveCostBtn,true);
			NGUITools.SetActive(mReviveCostRmbBtn,false);
		}
		MHUIManager.mSharedInstance.mInGameView.mNotUseReviveMeter = 0;
		// By default the task panel is hidden and the close button sits low; both change only when
		// an unfinished daily task is found.
		NGUITools.SetActive(mTopPanel,false);
		mCloseBtn.transform.localPosition = new Vector3(274,-145,0);
		if (PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask != null) {
			int count = PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask.Count;
			for (int i=0; i<count; i++) {
				UIInfo.PlayerInfoEveryDayTaskNode playerInfoEveryDayTaskNode = new UIInfo.PlayerInfoEveryDayTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask[i] as Hashtable);
				
				// The first task whose isFinish is "0" fills the panel, and the break below
				// ignores all later tasks.
				if (playerInfoEveryDayTaskNode.isFinish.Equals("0")) {
					
					NGUITools.SetActive(mTopPanel,true);
					mCloseBtn.transform.localPosition = new Vector3(274,59,0);
					
					UIInfo.EverydayTaskNode everyTaskNode = new UIInfo.EverydayTaskNode(UIDataControl.getInstance.mEverydayTaskTable[playerInfoEveryDayTaskNode.Id] as Hashtable);
					
					mTaskNameLab.text = playerInfoEveryDayTaskNode.Name;
					mPlanTxtLab.text = playerInfoEveryDayTaskNode.Goal + "/" + everyTaskNode.Task["Number"].ToString();
					
					// The fill is progress over target; for example, Goal "3" with Number "5"
					// gives 0.6 and the label "3/5".
					mProgressSp.fillAmount = float.Parse(playerInfoEveryDayTaskNode.Goal) / float.Parse(everyTaskNode.Task["Number"].ToString());
					
					// Award types other than the two listed fall back to the gold icon.
					switch (everyTaskNode.Award["Type"].ToString()) {
					case "Gold":
						mAwardNumberSp.spriteName = "gold_icon";
						mAwardNumberSp.MakePixelPerfect();
						break;
					case "Fuhuobi":
						mAwardNumberSp.spriteName = "revive_icon";
						mAwardNumberSp.MakePixelPerfect();
						break;
					default:
						mAwardNumberSp.spriteName = "gold_icon";
						mAwardNumberSp.MakePixelPerfect();
						break;
					}
					
					mAwardNumberLab.text = "x" + everyTaskNode.Award["Number"].ToString();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Closes the view once time is zero or below; otherwise the slider shows time over six, so 1.5
	/// seconds left gives 0.25.
	/// </summary>
	public void setProgress(float _timeLeft) {
		if (_timeLeft <= 0) {
			closeView();
			return;
		}
		// The close check comes before this null check, so the view still closes even when no
		// slider is set.
		if (mFillSp == null) {
			return;
		}
		mFillSp.sliderValue = _timeLeft / 6;
	}
	
	public void closeView() {
		// Clears the revive count before hiding this view and opening settlement.
		GameController.SharedInstance.mReviveCount = 0;
		MHUIManager.mSharedInstance.showReviveView(false);
		MHUIManager.mSharedInstance.showSettlementView();
	}
	
	public void reviveClick() {
		// With one or more coins, one is spent and written back as a string, so "3" becomes "2".
		if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) >= 1) {
			mIsShowBuyReviveDialog = true;
			PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) - 1);
			MHUIManager.mSharedInstance.showReviveView(false);
			
			// Resurrect and clearing the game-over flags happen only if a safe spot is found; the
			// view is hidden either way.
			if(GamePlayer.SharedInstance.MovePlayerToNextSafeSpot()) {
	            GamePlayer.SharedInstance.Resurrect();
				GameController.SharedInstance.IsHandlingEndGame = false;
				GameController.SharedInstance.IsGameOver = false;
			}
			
			Umeng.GA.Use("复活币",1,0.0f);
			
		} else {
			// Without coins, the countdown stays paused and the slider is set back to full.
			mIsShowBuyReviveDialog = true;
			mTimeSinceCountdownStarted = 6;
			setProgress(mTimeSinceCountdownStarted);
			// Channel "0" grants the revive directly, channel "10" goes through the server bill
			// flow, and other channels call Android pay with this object's name and
			// "androidPaySuccess" as the callback.
			if (MHConstant.mUMENG_APP_CHANNEL.Equals("0")) {
				editorPaySuccess();
			} else if (MHConstant.mUMENG_APP_CHANNEL.Equals("10")) {
				sendTo360Order();
			} else {
				string itemType = ((int)MHStoreList.checkItemTypes("0")).ToString();
				UnityCallAndroid.getInstance().pay(itemType,gameObject.name,"androidPaySuccess");
			}
			
		}
		
	}
	
	public void iphonePaySuccess() {
	}
	
	/// <summary>
	/// Reports the payment to analytics with the channel parsed as an int, so the channel string
	/// must be numeric; it then hides the view and revives as the coin path does.
	/// </summary>
	public void androidPaySuccess() {
		Umeng.GA.Pay(2.0d,int.Parse(MHConstant.mUMENG_APP_CHANNEL),"复活",1,0.0f);
		
		MHUIManager.mSharedInstance.showReviveView(false);
		
		if(GamePlayer.SharedInstance.MovePlayerToNextSafeSpot()) {
            GamePlayer.SharedInstance.Resurrect();
			GameController.SharedInstance.IsHandlingEndGame = false;
			GameController.SharedInstance.IsGameOver = false;
		}
	}
	
	/// <summary>
	/// Runs the same revive steps as androidPaySuccess but sends no payment report.
	/// </summary>
	public void editorPaySuccess() {	
        MHUIManager.mSharedInstance.showReviveView(false);
		
		if(GamePlayer.SharedInstance.MovePlayerToNextSafeSpot()) {
            GamePlayer.SharedInstance.Resurrect();
			GameController.SharedInstance.IsHandlingEndGame = false;
			GameController.SharedInstance.IsGameOver = false;
		}
	}
	
	/// <summary>
	/// Slides the success tip up 20 units over two seconds and fades its label and background; each
	/// fade calls destory on this object when done.
	/// </summary>
	public void showBuyTips() {
		MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！",true,250f);
		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject,null,string.Empty,
			new Vector3(0,-10,-20),
			new Vector3(0,10,-20),
			2f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject,gameObject,"destory",
			new Color(1,1,1,1),
			new Color(1,1,1,0),
			3f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject,gameObject,"destory",
			new Color(1,1,1,1),
			new Color(1,1,1,0),
			2f);
	}
	
	/// <summary>
	/// Hides the shared rewards tip by showing it with empty text; it is also the callback for the
	/// tip fades.
	/// </summary>
	public void destory() {
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty,false,320f);
	}
    public void sendTo360Order()
    {
        // The saved user id serves as the access key for the request.
        string stringContext = PlayerPrefs.GetString("only_user_id", string.Empty);
        RequestCommand reqPro = new RequestCommand();
        Header header = new Header
        {
            access_key = stringContext,
            reqCode = SendPro.m360_PAY_ID,
            channel = MHConstant.mUMENG_APP_CHANNEL,
        };
        reqPro.header =header;
        // The request is encoded to protobuf bytes; the bytes and a decoded copy go to
        // addHttpRequest along with this method and the response handler.
        byte[] bufferObj = MHTool.protobufEncode<RequestCommand>(reqPro);
        RequestCommand reqProc = MHTool.protobufDecode<RequestCommand>(bufferObj);

        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseQihooBillNo>(bufferObj, this, sendTo360Order, receiveFrom360Order, MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, reqProc));
        // The loading spinner is keyed by the pay request code and removed in receiveFrom360Order.
        RotateLoadingControl.getInstance.addWithKey(base.gameObject, SendPro.m360_PAY_ID, new Vector3(0F, 0F, -20F));
    }

    public void receiveFrom360Order(object _object)
    {
        ResponseQihooBillNo resQihooBillProc = _object as ResponseQihooBillNo;
        mOrder = resQihooBillProc.qihooBillNo;
        
        // Saves the access key from the shared header as the user id, then reads it back for the
        // payment call.
        Header header = GameController.SharedInstance.mHeader as Header;
        PlayerPrefs.SetString("only_user_id", header.access_key);


        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
        string stringContext = PlayerPrefs.GetString("only_user_id", string.Empty);
        string itemType = ((int)MHStoreList.checkItemTypes("0")).ToString();
        
        // Starts the Android payment with the item type derived from "0" and the bill number just
        // stored in mOrder.
        UnityCallAndroid.getInstance().do360Pay("复活", itemType, "2",stringContext,stringContext,mOrder);

    }
    
    public void sendToCheck360Order()
    {
        // Marks the bill with "0" in the shared order table before asking the server for its
        // status.
        MHUIManager.mSharedInstance.m360OrderTable[mOrder] = "0";
        Umeng.GA.Pay(2.0d, int.Parse(MHConstant.mUMENG_APP_CHANNEL), "复活", 1, 0.0f);
        
        string stringContext = PlayerPrefs.GetString("only_user_id", string.Empty);
        RequestCommand reqPro = new RequestCommand();
        Header header = new Header
        {
            access_key = stringContext,
            reqCode = SendPro.m360_PAY_ID,
            channel = MHConstant.mUMENG_APP_CHANNEL,
        };
        // The status request carries the bill number from mOrder.
        RequestBillStatus reqBillStatus = new RequestBillStatus 
        {
            billNo = mOrder
        };

        reqPro.header = header;
        reqPro.requestBillStatus = reqBillStatus;
        byte[] bufferObj = MHTool.protobufEncode<RequestCommand>(reqPro);
        RequestCommand reqProc = MHTool.protobufDecode<RequestCommand>(bufferObj);

        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseBillStatus>(bufferObj, this, sendToCheck360Order, receiveFromCheck360Order, MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, reqProc));
        RotateLoadingControl.getInstance.addWithKey(base.gameObject, SendPro.m360_PAY_ID, new Vector3(0F, 0F, -20F));

    }

    public void receiveFromCheck360Order(object _object)
    {
        ResponseBillStatus resProc = _object as ResponseBillStatus;
        // Only status "1" removes the bill from the table, saves the remaining table as JSON under
        // "360_order" and grants the revive; other statuses leave the table untouched.
        switch (resProc.status)
        {
            case "1":
                MHUIManager.mSharedInstance.m360OrderTable.Remove(mOrder);
                string msg = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);
                PlayerPrefs.SetString("360_order", msg);

                androidPaySuccess();
                break;
            case "0":
                break;
            case "-1":
                break;
            case "-2":
                break;
            default:
                break;
        }
        // The spinner is removed whatever the status is.
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
    }					
}
