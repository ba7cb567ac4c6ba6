/*
 * Controls the rank screen: it requests rank data from the server and switches between three
 * panels, the player's own rank, the weekly list and the summary list. initView shows the own-rank
 * panel with whatever mMyRankInfo holds, displays gold and sends the request. receiveFromRank
 * stores both lists and a new MyRankInfo, then shows the own-rank panel again. The weekly and
 * summary switches pass the stored lists, so they show server data only after a response has
 * arrived. The back action, which the Android Escape key also triggers, hides this view and shows
 * the login view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.cysato.game.balala3d.protoc;

public class MHUIRankListView : MHGameObject
{
	public MHUIRankListWeekView mRankListWeekView;
	
	public MHUIRankListMyView mRankListMyView;
	
	public MHUIRankListTotalView mRankListTotalView;
	
	public GameObject mWeekRankObj;
	
	public UICheckbox mDefalutCheckWeekBox;
	
	public UILabel mGoldNumLab;
	
	public List<com.cysato.game.balala3d.protoc.RankInfo> mSumaryRankInfoList;
	
	public List<com.cysato.game.balala3d.protoc.RankInfo> mWeekRankInfoList;
	
	public UIInfo.MyRankInfo mMyRankInfo;
	
	private MHUISwfLoad mSwfLoad = null;
	
	private void Start()
	{
		// The null check stops a second loader child from being added if mSwfLoad is already set.
		if (mSwfLoad == null)
		{
			mSwfLoad = MHWidget.addChild<MHUISwfLoad>(gameObject);
			mSwfLoad.name = "starblink";
			mSwfLoad.transform.localPosition = new Vector3(48, 507, -10);
			mSwfLoad.loadStartblink();
		}
	}
	
	private void Update()
	{
		// In Unity, Escape on Android is the hardware back key.
		if (Application.platform == RuntimePlatform.Android
		&& Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}
	
	private void OnEnable()
	{
		// The weekly checkbox is ticked again each time the view is enabled.
		mDefalutCheckWeekBox.isChecked = true;
	}
	
	private void OnDisable()
	{
		
	}
	
	public void initView()
	{
		// This runs before the request, so the first display uses the mMyRankInfo held before any
		// response; receiveFromRank refreshes the panel later.
		checkMyView();
		mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
		sendToRank();
	}
	
	#region 周 总次切换
	public void checkWeekView()
	{
		NGUITools.SetActive(mRankListMyView.gameObject, false);
		NGUITools.SetActive(mRankListTotalView.gameObject, false);
		NGUITools.SetActive(mWeekRankObj, true);
		// The weekly view receives the stored list and resizes its row pool to match it.
		mRankListWeekView.init(mWeekRankInfoList);
	}
	
	public void checkMyView()
	{
		NGUITools.SetActive(mRankListTotalView.gameObject, false);
		NGUITools.SetActive(mWeekRankObj, false);
		NGUITools.SetActive(mRankListMyView.gameObject, true);
		mRankListMyView.mMyRankInfo = mMyRankInfo;
		mRankListMyView.init();
	}
	
	public void checkTotalView()
	{
		NGUITools.SetActive(mWeekRankObj, false);
		NGUITools.SetActive(mRankListMyView.gameObject, false);
		NGUITools.SetActive(mRankListTotalView.gameObject, true);
		mRankListTotalView.init(mSumaryRankInfoList);
	}
	#endregion
	
	#region 返回按钮
	public void back()
	{
		MHUIManager.mSharedInstance.showRankListView(false);
		MHUIManager.mSharedInstance.showLoginView(true);
	}
	#endregion
	
	#region 协议交互
	public void sendToRank()
	{
		// The stored only_user_id value is sent as the access key, or an empty string if none is
		// stored.
		string tempAccessKey = PlayerPrefs.GetString("only_user_id", string.Empty);
		RequestCommand tempSendData = new RequestCommand();
		// role_id comes from int.Parse on the character ID, so a non-integer ID throws here before
		// anything is sent.
		Header tempHeader = new Header{access_key = tempAccessKey, reqCode = SendPro.mRANK_COMMAND_ID, role_id = int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.characterID), channel = MHConstant.mUMENG_APP_CHANNEL};
		tempSendData.header = tempHeader;
		// The header is encoded to bytes, then decoded back, and both the bytes and the decoded
		// object are given to the HTTP request.
		byte[] tempEncode = MHTool.protobufEncode<RequestCommand>(tempSendData);
		RequestCommand tempDecode = MHTool.protobufDecode<RequestCommand>(tempEncode);
		// sendToRank is passed as the send callback and receiveFromRank as the receive callback,
		// tagged with the rank command id.
		GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseRank>(tempEncode, this, new HttpRequest.SendEvent(sendToRank), new HttpRequest.ReceiveEvent(receiveFromRank), MHConstant.mSERVER_URL, SendPro.mRANK_COMMAND_ID, true, tempDecode));
		// A loading indicator is registered under the rank command id, and receiveFromRank removes
		// it under the same key.
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.mRANK_COMMAND_ID, new Vector3(0f, 0f, 0f));
	}
	
	public void receiveFromRank(System.Object _object)
	{
		// The object must be a ResponseRank; the lines below read its two lists and selfRankInfo
		// without null checks.
		ResponseRank tempData = _object as ResponseRank;
		
		mSumaryRankInfoList = tempData.responseSumaryRank.rankInfo;
		mWeekRankInfoList = tempData.responseWeekRank.rankInfo;
		
		// These key names are the ones the own-rank panel reads through mMyRankInfo, such as
		// role_id, week_rank and myWeekAward.
		Hashtable tempRankItem = new Hashtable();
		tempRankItem.Add("name", tempData.selfRankInfo.name);
		tempRankItem.Add("role_id", tempData.selfRankInfo.role_id);
		tempRankItem.Add("summary_best_score", tempData.selfRankInfo.summary_best_score);
		tempRankItem.Add("summary_rank", tempData.selfRankInfo.summary_rank);
		tempRankItem.Add("userid", tempData.selfRankInfo.userid);
		tempRankItem.Add("week_best_score", tempData.selfRankInfo.week_best_score);
		tempRankItem.Add("week_rank", tempData.selfRankInfo.week_rank);
		tempRankItem.Add("mySummaryAward", tempData.selfRankInfo.mySummaryAward);
		tempRankItem.Add("myWeekAward", tempData.selfRankInfo.myWeekAward);
		mMyRankInfo = new UIInfo.MyRankInfo(tempRankItem);
		
		checkMyView();
		
		// The loading indicator is removed only after the panel has been rebuilt from the
		// response.
		RotateLoadingControl.getInstance.removeWithKey(SendPro.mRANK_COMMAND_ID);
	}
	#endregion
}
