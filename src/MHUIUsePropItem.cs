/*
 * Drives one prop button on the pre-run screen. initItem reads the player's saved record for the
 * prop and shows either the count owned or the gold price. onBtnClick then does one of three
 * things: spends an owned prop, buys one with gold, or opens the buy-gold dialog when gold is
 * short. Both spending paths raise the daily use counters and their tasks, save the player info
 * and close the prop view. They then apply the prop's effect to the running game and show a fading
 * tip. initItem must run after mInitialPropNode is set and before any click.
 */
using UnityEngine;
using System.Collections;

public class MHUIUsePropItem : MHGameObject {

	public UIInfo.InitialPropNode mInitialPropNode;
	
	private UIInfo.PlayerPropNode mPlayerPropNode;
	
	public UISprite mPropNameSp;
	
	public UISprite mPropIconSp;
	
	public UISprite mGetSp;
	
	public UILabel mCostOrLessLab;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void initItem(){
		// mPlayerPropNode is a snapshot built from the player's prop table, keyed by prop id.
		// onBtnClick reads its Number and Level, so those hold whatever this call saw. An id other
		// than 1000, 1001 or 1002 leaves the name sprite unchanged.
		mPlayerPropNode = new UIInfo.PlayerPropNode(PlayerInfoData.getInstance.mPlayerInfoNode.prop[mInitialPropNode.Id] as Hashtable);
		
		if(mInitialPropNode.Id.Equals("1000")){
			mPropNameSp.spriteName = "shoot";
		}else if(mInitialPropNode.Id.Equals("1001")){
			mPropNameSp.spriteName = "double_coin";
		}else if(mInitialPropNode.Id.Equals("1002")){
			mPropNameSp.spriteName = "pman";
		}	
		mPropNameSp.MakePixelPerfect();
		if(int.Parse(mPlayerPropNode.Number) > 0){
			mGetSp.spriteName = "remain_label";
			mCostOrLessLab.text = mPlayerPropNode.Number;			
		}else{
			mGetSp.spriteName = "gold_label";
			mCostOrLessLab.text = mInitialPropNode.Money;	
		}		
		mGetSp.MakePixelPerfect();
	}
	
	public void onBtnClick(){

		// Owned props are used before any gold is spent, so a count of 1 uses the prop even when
		// gold would cover the price.
		if(int.Parse(mPlayerPropNode.Number) > 0){
			
			PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp) + 1);
			TaskControl.getInstance.updateTask(TaskInfo.Category.Day,"47",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp));
			//任务
			TaskControl.getInstance.updateTask(TaskInfo.Category.Score,"37",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp));
			
			if(!((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.activity["7012"])["isFinish"].ToString().Equals("0")
				&& ((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.activity["7013"])["isFinish"].ToString().Equals("0")){//判断活动是否开启
				PlayerInfoData.getInstance.mPlayerInfoNode.runPartyUseProp = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyUseProp) + 1);
				TaskControl.getInstance.updateTask(TaskInfo.Category.Activity,"37",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyUseProp));		
			}	
						
			(PlayerInfoData.getInstance.mPlayerInfoNode.prop[mInitialPropNode.Id] as Hashtable)["Number"] = (int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop[mInitialPropNode.Id] as Hashtable)["Number"].ToString()) - 1).ToString();
			// The count was lowered in the shared prop table, not in mPlayerPropNode, whose Number
			// keeps its old value until initItem runs again. This save persists the new count
			// along with the raised counters.
			PlayerInfoData.getInstance.savePlayerInfo();
			MHUIManager.mSharedInstance.showUsePropView(false);
			string propName = string.Empty;
			if(mInitialPropNode.Id.Equals("1000")){
				// The boost length is looked up in EffectTrue at the prop's level and parsed with
				// the invariant culture. A value such as "3.5" therefore reads the same under any
				// device locale.
				float useTime = float.Parse(mInitialPropNode.EffectTrue[int.Parse(mPlayerPropNode.Level)].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				//时间
				GamePlayer.SharedInstance.StartBoost(useTime);
				//任务  
				PlayerInfoData.getInstance.mPlayerInfoNode.superBoost = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.superBoost) + 1);
				TaskControl.getInstance.updateTask(TaskInfo.Category.Score,"8",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.superBoost));
				
				propName = "超级冲刺";
			}else if(mInitialPropNode.Id.Equals("1001")){
				// Sets the in-game coin multiplier to 2; a second use keeps it at 2 rather than
				// stacking.
				MHUIManager.mSharedInstance.mInGameView.mDoubleCoin = 2;
				propName = "双倍金币";
			}else if(mInitialPropNode.Id.Equals("1002")){
				// Raises the MP cap by 10 percent of its current value, so 100 becomes 110. Each
				// further use multiplies again, giving 121.
				GamePlayer.SharedInstance.mMPSystem.mMaxMP = GamePlayer.SharedInstance.mMPSystem.mMaxMP * 1.1f;
				MHUIManager.mSharedInstance.mInGameView.mUseBar = 1;
				MHUIManager.mSharedInstance.mInGameView.setBar();
				GamePlayer.SharedInstance.mIsUsePowerProp = true;
				propName = "魔力药水,魔力值上限增加";
			}
			MHUIManager.mSharedInstance.showRewardsTips("[00ff00]成功使用" + propName ,true,450f);	
			MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty,new Vector3(0f,-10f,-20f),new Vector3(0f,10f,-20f),2f);
			MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory",new Color(1,1,1,1f),new Color(1,1,1,0f),3f);
			MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory",new Color(1,1,1,1f),new Color(1,1,1,0f),2f);
			
			//Umeng Use
			Umeng.GA.Use(mInitialPropNode.Name,1);
		}else if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) >= int.Parse(mInitialPropNode.Money)){
			PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - int.Parse(mInitialPropNode.Money));
			PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp) + 1);
			TaskControl.getInstance.updateTask(TaskInfo.Category.Day,"47",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp));							
			//任务
			TaskControl.getInstance.updateTask(TaskInfo.Category.Score,"37",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayUseProp));
			
			if(!((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.activity["7012"])["isFinish"].ToString().Equals("0")
				&& ((Hashtable)PlayerInfoData.getInstance.mPlayerInfoNode.activity["7013"])["isFinish"].ToString().Equals("0")){//判断活动是否开启
				
				PlayerInfoData.getInstance.mPlayerInfoNode.runPartyUseProp = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyUseProp) + 1);
				TaskControl.getInstance.updateTask(TaskInfo.Category.Activity,"37",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyUseProp));		
			}	
			PlayerInfoData.getInstance.savePlayerInfo();
			MHUIManager.mSharedInstance.showUsePropView(false);
			string propName = string.Empty;
			if(mInitialPropNode.Id.Equals("1000")){
				float useTime = float.Parse(mInitialPropNode.EffectTrue[int.Parse(mPlayerPropNode.Level)].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				//时间
				GamePlayer.SharedInstance.StartBoost(useTime);
				//任务   超级冲刺
				PlayerInfoData.getInstance.mPlayerInfoNode.superBoost = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.superBoost) + 1);
				TaskControl.getInstance.updateTask(TaskInfo.Category.Score,"8",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.superBoost));
				
				propName = "超级冲刺，无敌冲刺一段距离";
			}else if(mInitialPropNode.Id.Equals("1001")){
				MHUIManager.mSharedInstance.mInGameView.mDoubleCoin = 2;
				propName = "双倍金币，本局获得金币翻倍";
			}else if(mInitialPropNode.Id.Equals("1002")){
				GamePlayer.SharedInstance.mMPSystem.mMaxMP = GamePlayer.SharedInstance.mMPSystem.mMaxMP * 1.1f;
				MHUIManager.mSharedInstance.mInGameView.mUseBar = 1;
				MHUIManager.mSharedInstance.mInGameView.setBar();
				GamePlayer.SharedInstance.mIsUsePowerProp = true;
				propName = "魔力药水,魔力值上限增加";
			}
			MHUIManager.mSharedInstance.showRewardsTips("[00ff00]成功使用" + propName ,true,450f);	
			MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty,new Vector3(0f,-10f,-20f),new Vector3(0f,10f,-20f),2f);
			MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory",new Color(1,1,1,1f),new Color(1,1,1,0f),3f);
			MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory",new Color(1,1,1,1f),new Color(1,1,1,0f),2f);
			
			PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber) + int.Parse(mInitialPropNode.Money));
			// Cumulative gold spent is reported to Score task "2": with 300 already spent and a
			// price of 200, the task receives 500.
			TaskControl.getInstance.updateTask(TaskInfo.Category.Score,"2",int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber));
			//Umeng Buy
			Umeng.GA.Buy(mInitialPropNode.Name,1,double.Parse(mInitialPropNode.Money));
			
		}else{
			//弹出购买窗口  金币不足
			UIManagerOz.SharedInstance.Pause();
			AudioManager.SharedInstance.StopFX(true);//关掉背景音乐
			AudioManager.SharedInstance.StopStumbleProof();
			MHUIManager.mSharedInstance.mUsePropView.showBuyGoldDialog(true);				
		}
	}
	
	public void destory(){
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty,false,320f);
	}
}
