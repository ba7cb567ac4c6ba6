/*
 * Runs the first-charge purchase dialog. The dialog pops in with a bounce and pulses its buy
 * button on a timer while it is visible. A purchase is routed by the channel string: "0" grants
 * the pack directly, "10" fetches a bill number from the server, starts the native 360 payment and
 * later checks the bill's status, and other channels call the native Android pay. Every successful
 * path ends in the same reward grant, which edits the shared player record, saves it, shows a tip,
 * hides the login view's first-charge button and closes the dialog. mOrder carries the bill number
 * between the 360 steps, so receiveFrom360Order must run before sendToCheck360Order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUIFirstChargeDialog : MHGameObject {

	public GameObject mMiddlePanel;

	public MHButtonAnimate mBuyBtnAni;

	/// <summary>
	/// Created in OnEnable and cleared in OnDisable; the null check there keeps a second enable
	/// without a disable from registering a second task.
	/// </summary>
	private TimerTask mTimerTask = null;

	/// <summary>
	/// Bill number from the server, set in receiveFrom360Order and used both as the key in the
	/// pending-order table and in the status request; empty until then.
	/// </summary>
	private string mOrder = string.Empty;



	/// <summary>
	/// On Android the hardware back key arrives as KeyCode.Escape, so this gives back-to-close
	/// there; on other platforms the key is ignored here.
	/// </summary>
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android) {
			
			if (Input.GetKeyDown(KeyCode.Escape)) {			
				
				close();
				
				return;		
			}
		}
	}

	void OnEnable()
	{
		// Scales the middle panel from 0.8 to full size over half a second each time the dialog is
		// shown.
		MHAnimate.scaleTo(mMiddlePanel, null, string.Empty, new Vector3(0.8f,0.8f,1), new Vector3(1f, 1f, 1), 0.5f, UITweener.Method.BounceIn);

		if (mTimerTask == null) {

			// The task calls updateBtnAni, so the buy button animation keeps restarting for as
			// long as the dialog stays enabled.
			mTimerTask = new TimerTask(gameObject, updateBtnAni, 2f, -1, null);
			
			TimerController.getInstance.addTimerTask(mTimerTask);
		}
	}

	void OnDisable()
	{
		if (mTimerTask != null) {
			
			// Removing the task on disable stops the timer from animating a hidden button;
			// resetting the field lets the next OnEnable register a fresh one.
			TimerController.getInstance.removeTimerTask(mTimerTask);
			
			mTimerTask = null;
		}
	}

	public void updateBtnAni(object _obj)
	{
		if(mBuyBtnAni != null)
		{
			mBuyBtnAni.begin();
		}
	}

	public void buyFirstCharge()
	{
		// Only "0" and "10" are special-cased; every other channel value uses the generic Android
		// pay.
		if (MHConstant.mUMENG_APP_CHANNEL.Equals("0")) {

			editorPaySuccess();

		} else if (MHConstant.mUMENG_APP_CHANNEL.Equals("10")) {

			sendTo360Order();

		}else {
			
			int itemType = (int)MHStoreList.checkItemTypes("4");
			
			// The object name and "androidPaySuccess" are passed so the native side can report
			// back to that method on this object, so neither may be renamed on its own.
			UnityCallAndroid.getInstance().pay(itemType.ToString(), gameObject.name, "androidPaySuccess");
		}
	}

	/// <summary>
	/// Grants the pack with no payment and no analytics; apart from the missing Umeng report it
	/// matches androidPaySuccess step for step, so any reward change must be made in both.
	/// </summary>
	public void editorPaySuccess()
	{
		// If character "5004" is already owned, the fragments are replaced by 800 extra gold: 1000
		// gold becomes 1000 + 10000 + 888 + 800 = 12688.
		if (((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5004"])["isHad"].ToString().Equals("1"))
		{
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + 10000 + 888  + 800);
		}
		else
		{
			// Otherwise gold rises by 10888 and 8 fragments are added, and reaching 15 unlocks the
			// character: 7 fragments become 15 and set isHad, while 6 become 14 and do not.
			// int.Parse throws if a stored count is empty or not numeric.
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + 10000 + 888 );

			PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment) + 8);

			if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment) >= 15) {

				((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5004"])["isHad"] = "1";
			}
		}
		
		PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + 2);

		// The int overload of Random.Range excludes 100 and yields 0 to 99, so values below 50 are
		// exactly half and each wing type gets +3 with even odds.
		int randomValue = Random.Range(0, 100);
		
		if (randomValue < 50) {
			PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + 3);
		}
		else {
			PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + 3);
		}

		PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + 2);

		// Set before saving so the saved record marks the pack as bought.
		PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge = "1";

		PlayerInfoData.getInstance.savePlayerInfo ();
		
		MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！", true, 200f);

		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0f, -10f, -20f), new Vector3(0f, 10f, -20f), 2f);
		
		// Both fades name destory on this object as their finish target; the label fade lasts 3
		// seconds and the background fade 2.
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0f), 3f);
		
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0f), 2f);

		if (PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge.Equals("1")) {
			
			NGUITools.SetActive(MHUIManager.mSharedInstance.mLoginView.mFirstChargeBtn, false);
		}
		else {
			
			NGUITools.SetActive(MHUIManager.mSharedInstance.mLoginView.mFirstChargeBtn, true);
		}

		close();
	}

	/// <summary>
	/// Hides the rewards tip again; its name is the string passed to the fades, so the method and
	/// those strings must change together.
	/// </summary>
	public void destory()
	{
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 320f);
	}

	/// <summary>
	/// Reports a payment of 6 to Umeng, then grants the same rewards as editorPaySuccess. It is
	/// reached from the native Android pay and from a 360 bill-status reply of "1". The currency
	/// amount is the channel parsed as an integer, so a non-numeric channel throws here.
	/// </summary>
	public void androidPaySuccess()
	{
		double price = 6;
		int curreyAmount = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
		string itemName = "首充大礼包";
		int itemNumber = 1;
		double paySource = 6;
		
		Umeng.GA.Pay(price, curreyAmount, itemName, itemNumber, paySource);

		if (((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5004"])["isHad"].ToString().Equals("1"))
		{
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + 10000 + 888  + 800);
		}
		else
		{
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + 10000 + 888 );

			PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment) + 8);

			if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment) >= 15) {

				((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5004"])["isHad"] = "1";
			}
		}
		
		PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + 2);
		
		int randomValue = Random.Range(0, 100);
		
		if (randomValue < 50) {
			PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + 3);
		}
		else {
			PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + 3);
		}
		
		PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + 2);
		
		PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge = "1";
		
		PlayerInfoData.getInstance.savePlayerInfo ();
		
		MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！", true, 200f);
		
		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0f, -10f, -20f), new Vector3(0f, 10f, -20f), 2f);
		
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0f), 3f);
		
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0f), 2f);
		
		if (PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge.Equals("1")) {
			
			NGUITools.SetActive(MHUIManager.mSharedInstance.mLoginView.mFirstChargeBtn, false);
		}
		else {
			
			NGUITools.SetActive(MHUIManager.mSharedInstance.mLoginView.mFirstChargeBtn, true);
		}
		
		close();
	}
	
	public void iphonePaySuccess()
	{

		
	}

	/// <summary>
	/// Visibility is left to the UI manager; the back key and both reward paths end here.
	/// </summary>
	public void close() {

		MHUIManager.mSharedInstance.showFirstChargeDialog(false);
		
	}

	/// <summary>
	/// Requests a 360 bill number. The header carries the stored access key, the 360 pay request
	/// code and the channel, and receiveFrom360Order is registered as the reply handler. A loading
	/// spinner is keyed by the same request code so the reply can remove it.
	/// </summary>
	public void sendTo360Order()
	{
		string access_key = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		com.cysato.game.balala3d.protoc.RequestCommand reqCommand = new com.cysato.game.balala3d.protoc.RequestCommand();
		
		com.cysato.game.balala3d.protoc.Header header = new com.cysato.game.balala3d.protoc.Header() {access_key = access_key, reqCode = SendPro.m360_PAY_ID, channel = MHConstant.mUMENG_APP_CHANNEL};
		
		reqCommand.header = header;
		
		byte[] bytes = MHTool.protobufEncode(reqCommand);

		com.cysato.game.balala3d.protoc.RequestCommand res = MHTool.protobufDecode<com.cysato.game.balala3d.protoc.RequestCommand>(bytes);

		GameController.SharedInstance.addHttpRequest(new HttpRequestPro<com.cysato.game.balala3d.protoc.RequestCommand, com.cysato.game.balala3d.protoc.ResponseQihooBillNo>(bytes, this, sendTo360Order, receiveFrom360Order, MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, res));
		
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0f, 0f, -20f));
	}
	
	public void receiveFrom360Order(object _object)
	{
		// Keeps the bill number for the later status check and saves the access key from the
		// controller's current header. It then removes the spinner and starts the native 360
		// payment for item type "4" at price "6", passing the stored user id as both id arguments.
		com.cysato.game.balala3d.protoc.ResponseQihooBillNo order = _object as com.cysato.game.balala3d.protoc.ResponseQihooBillNo;
		
		mOrder = order.qihooBillNo;

		com.cysato.game.balala3d.protoc.Header header = GameController.SharedInstance.mHeader as com.cysato.game.balala3d.protoc.Header;
		
		PlayerPrefs.SetString ("only_user_id", header.access_key);
		
		RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
		
		string userID = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		int itemType = (int)MHStoreList.checkItemTypes("4");
		
		UnityCallAndroid.getInstance().do360Pay("首充大礼包", itemType.ToString(), "6", userID, userID, mOrder);
	}
	
	public void sendToCheck360Order()
	{		
		// Records the bill under "4" in the manager's pending-order table before the server is
		// asked; the bill stays there until a status "1" reply removes it. Umeng is notified here,
		// before the server confirms the payment.
		MHUIManager.mSharedInstance.m360OrderTable[mOrder] = "4";
		
		double price = 6;
		int curreyAmount = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
		string itemName = "首充大礼包";
		int itemNumber = 1;
		double paySource = 6;
		
		Umeng.GA.Pay(price, curreyAmount, itemName, itemNumber, paySource);
		
		string access_key = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		com.cysato.game.balala3d.protoc.RequestCommand reqCommand = new com.cysato.game.balala3d.protoc.RequestCommand();
		
		com.cysato.game.balala3d.protoc.Header header = new com.cysato.game.balala3d.protoc.Header() {access_key = access_key, reqCode = SendPro.m360_PAY_ID, channel = MHConstant.mUMENG_APP_CHANNEL};
		
		// Unlike the bill-number request, this one carries mOrder so the server can report that
		// bill's status.
		com.cysato.game.balala3d.protoc.RequestBillStatus orderInfo = new com.cysato.game.balala3d.protoc.RequestBillStatus() {billNo = mOrder};
		
		reqCommand.header = header;
		
		reqCommand.requestBillStatus = orderInfo;
		
		byte[] bytes = MHTool.protobufEncode(reqCommand);

		com.cysato.game.balala3d.protoc.RequestCommand res = MHTool.protobufDecode<com.cysato.game.balala3d.protoc.RequestCommand>(bytes);

		GameController.SharedInstance.addHttpRequest(new HttpRequestPro<com.cysato.game.balala3d.protoc.RequestCommand, com.cysato.game.balala3d.protoc.ResponseBillStatus>(bytes, this, sendToCheck360Order, receiveFromCheck360Order, MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, res));
		
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0f, 0f, -20f));
	}
	
	public void receiveFromCheck360Order(object _object)
	{		
		com.cysato.game.balala3d.protoc.ResponseBillStatus currentOrder = _object as com.cysato.game.balala3d.protoc.ResponseBillStatus;
		
		// Only "1" acts: the bill leaves the pending table, the table is saved as JSON under
		// "360_order", and the rewards are granted. "0", "-1", "-2" and any other status leave the
		// order pending and grant nothing.
		switch (currentOrder.status)
		{
		case "1":
			
			MHUIManager.mSharedInstance.m360OrderTable.Remove(mOrder);
			
			string str360Order = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);
			
			PlayerPrefs.SetString("360_order", str360Order);
			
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
		
		// The spinner is removed whatever the status, after any reward grant.
		RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
	}

}
