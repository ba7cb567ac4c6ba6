/*
 * Shows one prize slot of the rank list and claims it from the server. init picks the prize row
 * from the shared rank-list table by list type and rank, then draws its icon and count. getAward
 * sends the claim and queues receiveFromAward as the reply handler. receiveFromAward replaces the
 * rank list view's mMyRankInfo with the reply's data. When the offer it held has gone, it calls
 * giveAward, which credits the player's saved totals and plays the reward tip. init must run
 * first, because the other methods read the mRankAwardNode, mRankType and mRank that it sets.
 */
using UnityEngine;
using System.Collections;

public class MHUIRankListAwardItem : MHGameObject {
	
	public UISprite mAwardIconSp;
	
	public UILabel mAwardNumberLab;
	
	public UIInfo.RankAwardNode mRankAwardNode;
	
	/// <summary>
	/// Both are kept for the claim request: getAward sends mRankType as a string and parses mRank
	/// as an int, so a non-numeric rank throws there.
	/// </summary>
	private int mRankType = 1;
	
	private string mRank = "3";
	
	/// <summary>
	/// 初始化排行榜礼品详细信息
	/// </summary>
	public void init(int _type,string _rank){
		mRankType = _type;
		mRank = _rank;
		//1为累计排行榜，0为周排行榜
		if(_type == 1){//累计排行榜
			// Only ranks "1" and "2" get their own row, and every other rank string takes the
			// third key. So type 1 with rank "2" reads "1402", and type 0 with rank "7" reads
			// "1406". Any type other than 1 uses the weekly keys.
			if(_rank.Equals("1")){
				mRankAwardNode = new UIInfo.RankAwardNode(UIDataControl.getInstance.mRankListTable["1401"] as Hashtable);	
			}else if(_rank.Equals("2")){
				mRankAwardNode = new UIInfo.RankAwardNode(UIDataControl.getInstance.mRankListTable["1402"] as Hashtable);	
			}else{
				mRankAwardNode = new UIInfo.RankAwardNode(UIDataControl.getInstance.mRankListTable["1403"] as Hashtable);
			}
		}else{//周排行榜
			if(_rank.Equals("1")){
				mRankAwardNode = new UIInfo.RankAwardNode(UIDataControl.getInstance.mRankListTable["1404"] as Hashtable);
			}else if(_rank.Equals("2")){
				mRankAwardNode = new UIInfo.RankAwardNode(UIDataControl.getInstance.mRankListTable["1405"] as Hashtable);	
			}else{
				mRankAwardNode = new UIInfo.RankAwardNode(UIDataControl.getInstance.mRankListTable["1406"] as Hashtable);
			}
		}
		
		// An award type other than GOLD or FUHUOBI still shows the gold icon.
		if(mRankAwardNode.AwardType.Equals("GOLD")){
			mAwardIconSp.spriteName = "gold_icon";
		}else if(mRankAwardNode.AwardType.Equals("FUHUOBI")){
			mAwardIconSp.spriteName = "revive_icon";
		}else{
			mAwardIconSp.spriteName = "gold_icon";
		}
		
		mAwardNumberLab.text = "x" + mRankAwardNode.Number;
	}
	
	/// <summary>
	/// 领取排行榜奖励
	/// </summary>
	public void giveAward(){
		// Credits by award type. Any other type leaves award empty and changes no total, yet the
		// save and the tip below still run. Totals are stored as strings, so each is parsed,
		// summed and written back: gold "120" plus Number "50" becomes "170".
		string award = string.Empty;
		if(mRankAwardNode.AwardType.Equals("GOLD")){
			award = "金币x" + mRankAwardNode.Number;
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(mRankAwardNode.Number));
		}else if(mRankAwardNode.AwardType.Equals("FUHUOBI")){
			award = "复活币x" + mRankAwardNode.Number;
			PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(mRankAwardNode.Number));
		}
		
		PlayerInfoData.getInstance.savePlayerInfo();
		
		// Only the gold label is refreshed here, even when revive coins were credited.
		MHUIManager.mSharedInstance.mRankListView.mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
		
		MHUIManager.mSharedInstance.showRewardsTips("[FFFF00]领取[00ff00]" + award + "[FFFF00]!" ,true,320f);	
		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty,new Vector3(0f,-10f,-20f),new Vector3(0f,10f,-20f),2f);
		// Each fade is handed this object and the name destory; destory hides the tip again.
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory",new Color(1,1,1,1f),new Color(1,1,1,0f),3f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory",new Color(1,1,1,1f),new Color(1,1,1,0f),2f);
	}
	
	public void destory(){
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty,false,320f);
	}
	
	/// <summary>
	/// 请求领取排行榜奖励
	/// </summary>
	public void getAward(){
		string access_key = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		//消息头
		com.cysato.game.balala3d.protoc.Header header = new com.cysato.game.balala3d.protoc.Header{
			access_key = access_key,
			reqCode = SendPro.mRANK_AWARD_ID,
			role_id = int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.characterID),
			channel = MHConstant.mUMENG_APP_CHANNEL
		};
		
		//消息体
		com.cysato.game.balala3d.protoc.RequestAward mRequestAward = new com.cysato.game.balala3d.protoc.RequestAward{
			rank_type = string.Empty + mRankType,
			rank = int.Parse(mRank)
		};
		
		com.cysato.game.balala3d.protoc.RequestCommand mRequestCommand = new com.cysato.game.balala3d.protoc.RequestCommand{
			header = header,
			requestAward = mRequestAward
		};
		
		byte[] sentData = MHTool.protobufEncode<com.cysato.game.balala3d.protoc.RequestCommand>(mRequestCommand);
		// The encoded bytes are decoded straight back into a message object. Both the bytes and
		// that object go to the queued request, with getAward as the send handler and
		// receiveFromAward as the reply handler.
		com.cysato.game.balala3d.protoc.RequestCommand mMessage = MHTool.protobufDecode<com.cysato.game.balala3d.protoc.RequestCommand>(sentData);
		GameController.SharedInstance.addHttpRequest(new HttpRequestPro<com.cysato.game.balala3d.protoc.RequestCommand,com.cysato.game.balala3d.protoc.ResponseRank>(sentData,this,
				new HttpRequest.SendEvent(getAward),new HttpRequest.ReceiveEvent(receiveFromAward),
				MHConstant.mSERVER_URL,SendPro.mRANK_AWARD_ID,false,mMessage));
		// The spinner is keyed by the same request code, so receiveFromAward can remove it on both
		// of its exit paths.
		RotateLoadingControl.getInstance.addWithKey(MHUIManager.mSharedInstance.mRankListView.gameObject,SendPro.mRANK_AWARD_ID,new Vector3(0f,0f,0f));
	}
	
	/// <summary>
	/// The prize is granted only when the reply holds the player's rank info and no longer offers
	/// the award that the view offered: a refused claim, or one claimed already, grants nothing.
	/// </summary>
	public void receiveFromAward(object _object){
		com.cysato.game.balala3d.protoc.ResponseRank mResponseRank = _object as com.cysato.game.balala3d.protoc.ResponseRank;
		if(mResponseRank == null || mResponseRank.selfRankInfo == null || mResponseRank.selfRankInfo.userid == null || mResponseRank.selfRankInfo.name == null){
			RotateLoadingControl.getInstance.removeWithKey(SendPro.mRANK_AWARD_ID);
			return;
		}
		// The old info must be read before the line that replaces it, because the grant check
		// compares the old offer with the new one.
		UIInfo.MyRankInfo shown = MHUIManager.mSharedInstance.mRankListView.mMyRankInfo;
		Hashtable selfInfo = new Hashtable();
		selfInfo.Add("name",mResponseRank.selfRankInfo.name);
		selfInfo.Add("role_id",mResponseRank.selfRankInfo.role_id);
		selfInfo.Add("summary_best_score",mResponseRank.selfRankInfo.summary_best_score);
		selfInfo.Add("summary_rank",mResponseRank.selfRankInfo.summary_rank);
		selfInfo.Add("userid",mResponseRank.selfRankInfo.userid);
		selfInfo.Add("week_best_score",mResponseRank.selfRankInfo.week_best_score);
		selfInfo.Add("week_rank",mResponseRank.selfRankInfo.week_rank);
		selfInfo.Add("mySummaryAward",mResponseRank.selfRankInfo.mySummaryAward);
		selfInfo.Add("myWeekAward",mResponseRank.selfRankInfo.myWeekAward);
		MHUIManager.mSharedInstance.mRankListView.mMyRankInfo = new UIInfo.MyRankInfo(selfInfo);	
		//领取奖励
		if(mRank.Equals(mRankType == 0 ? shown.myWeekAward : shown.mySummaryAward) && !mRank.Equals("" + (mRankType == 0 ? mResponseRank.selfRankInfo.myWeekAward : mResponseRank.selfRankInfo.mySummaryAward))){
			giveAward();
		}
		MHUIManager.mSharedInstance.mRankListView.checkMyView();
		RotateLoadingControl.getInstance.removeWithKey(SendPro.mRANK_AWARD_ID);
	}
	
}
