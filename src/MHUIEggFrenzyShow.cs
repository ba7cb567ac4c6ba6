/*
 * Shows the result of one egg smash. init picks the reward icon and text and starts the gold-egg
 * or jewel-egg opening animation under mSwfObj. When the animation raises its end-of-frame event,
 * the animation is removed and the hidden reward panel, particle effect and sound are revealed.
 * close hides the view through the UI manager and stops the effect.
 */
using UnityEngine;
using LWF;

public class MHUIEggFrenzyShow : MHGameObject {
	
	public GameObject mRewardObj;
	public UISprite mItemSp;
	public UILabel mContentLab;
	public GameObject mSwfObj;
	public GameEffectController mUI_Effect;
	
	public void init( int _type , UIInfo.EggFrenzyNode _eggFrenzyNode ){
		NGUITools.SetActive(mRewardObj , false);
		// The reward type string chooses the sprite. An unmatched type leaves whatever sprite was
		// set before, and MakePixelPerfect then resizes to it.
		switch( _eggFrenzyNode.Type ){
		case "金币":
			mItemSp.spriteName = "8888gold";
			break;
		case "补签卡":
			mItemSp.spriteName = "buqian3";
			break;
		case "随机道具":
			mItemSp.spriteName = "random_prop";
			break;
		case "复活币":
			mItemSp.spriteName = "revive";
			break;
		case "恶魔碎片":
			mItemSp.spriteName = "devil_chip";
			break;
		case "天使碎片":
			mItemSp.spriteName = "angel_chip";
			break;
		default:
			break;
		}
		
		mItemSp.MakePixelPerfect();
		mContentLab.text = _eggFrenzyNode.Type + "x" + _eggFrenzyNode.Number;
		// Type 0 plays the gold-egg opening and any other value plays the jewel-egg one. Both
		// report back to LoadCallBack once the animation object exists.
		if( _type == 0 ){
			MHUISwfLoad swfLoad = MHWidget.addChild<MHUISwfLoad>(mSwfObj);
			swfLoad.name = "_goldEgg";
			swfLoad.transform.localPosition = new Vector3(0,0,0);
			swfLoad.loadOpenGoldEgg(LoadCallBack);
		}else{
			MHUISwfLoad swfLoad = MHWidget.addChild<MHUISwfLoad>(mSwfObj);
			swfLoad.name = "_jewelEgg";
			swfLoad.transform.localPosition = new Vector3(0,0,0);
			swfLoad.loadOpenJewelEgg(LoadCallBack);
		}
	}

	private void LoadCallBack( LWFObject _lwfobject ){
		_lwfobject.AddEventHandler("EndOfFrame", this.EndOfFrame, (System.Action<int>)null);
	}
	
	private void EndOfFrame(LWF.Movie movie, LWF.Button button)
	{
		// Destroy is deferred by Unity until the end of the frame, so childCount stays steady and
		// the loop reaches every child.
		for( int i = 0 ; i < mSwfObj.transform.childCount ; i++ ){
			GameObject leftEff = mSwfObj.transform.GetChild(i).gameObject;
			GameObject.Destroy(leftEff);
		}
		
		NGUITools.SetActive(mRewardObj , true);
		if(mUI_Effect)
		{
			NGUITools.SetActive(mUI_Effect.gameObject,true);
			mUI_Effect.play();
		}
		if(AudioManager.SharedInstance != null){
			AudioManager.SharedInstance.PlayFX(
					AudioManager.BllEffects.bll_fireworks1, 1.0f, 1.0f);
		}
	}
	
	public void close(){
		MHUIManager.mSharedInstance.showEggFrenzyShow(false);
		if(mUI_Effect)
		{
			mUI_Effect.stop();
		}
	}
}
