/*
 * Runs the prop-choice screen shown before a run. On enable, it resets its panels, slides the
 * middle panel in and passes moveTaskContent as that slide's handler, which shows the first
 * unfinished daily task. Meanwhile Update counts down three seconds, and setProgress hides the
 * screen when time runs out. Opening the buy-gold dialog freezes that countdown and resets it to
 * three seconds. initView hands one prop table entry to each item in mPropList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUIUsePropView : MHGameObject {
	
	public List<MHUIUsePropItem> mPropList = new List<MHUIUsePropItem>();
	
	public UISlider mFillSp;
	
	[HideInInspector]
	public bool mIsShowBuyGoldDialog = false;
	
	[HideInInspector]
	public float mTimeSinceCountdownStarted = 3f;
	
	public GameObject mMiddleObj;
	
	public GameObject mTaskContentObj;
	
	public UISprite mAwardSp;
	
	public UILabel mAwardTxtLab;
	
	public UILabel mTaskTxtLab;
	
	public UILabel mTaskPlanLab;
	
	public UIFilledSprite mProgressSp;
	
	void Update () {
		if(mIsShowBuyGoldDialog){
			return;
		}
		// The countdown runs only while no buy-gold dialog is open. Once it reaches zero,
		// setProgress closes the view, and OnEnable restarts it at 3.
		mTimeSinceCountdownStarted -= Realtime.deltaTime;
		setProgress(mTimeSinceCountdownStarted);	
		
	}
	
	void OnEnable(){

		mTaskContentObj.transform.localPosition = new Vector3(0,-100f,6f);
		mTimeSinceCountdownStarted = 3f;
		//任务弹出
		MHAnimate.moveTo(mMiddleObj,gameObject,"moveTaskContent",new Vector3(0,700f,0),new Vector3(0,-10f,0),0.5f,UITweener.Method.EaseInOut);
	}
	
	void OnDisable(){
        mMiddleObj.transform.localPosition = new Vector3(0,700f,0);
		mTaskContentObj.transform.localPosition = new Vector3(0,-100f,6f);
		//任务指引
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
	}
	
	public void moveTaskContent(){
		//显示每日日常任务
		if(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask != null){
			int itemCount = PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask.Count;
			
			for (int i = 0; i < itemCount; i++) {
				UIInfo.PlayerInfoEveryDayTaskNode mPlayerInfoEveryDayTaskNode = new UIInfo.PlayerInfoEveryDayTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask[i] as Hashtable);
				
				if(mPlayerInfoEveryDayTaskNode.isFinish.Equals("0")){
				    UIInfo.EverydayTaskNode mEverydayTaskNode = new UIInfo.EverydayTaskNode(UIDataControl.getInstance.mEverydayTaskTable[mPlayerInfoEveryDayTaskNode.Id] as Hashtable);
				    mTaskTxtLab.text = mPlayerInfoEveryDayTaskNode.Name;
				    mTaskPlanLab.text = mPlayerInfoEveryDayTaskNode.Goal + "/" + mEverydayTaskNode.Task["Number"].ToString();
				    // Progress is goal over target, so 3 of 5 fills 0.6. The break after the slide
				    // shows only the first task whose isFinish is "0". If every task is finished,
				    // the labels keep their old text and the panel does not slide down.
				    mProgressSp.fillAmount = float.Parse(mPlayerInfoEveryDayTaskNode.Goal) / float.Parse(mEverydayTaskNode.Task["Number"].ToString()) ;
				    switch(mEverydayTaskNode.Award["Type"].ToString())
				    {
					   case "Gold":
						  mAwardSp.spriteName = "gold_icon";
						  mAwardSp.MakePixelPerfect();
					    break;
					   case "Fuhuobi":
						  mAwardSp.spriteName = "revive_icon";
						  mAwardSp.MakePixelPerfect();
					    break;
						default:
						  mAwardSp.spriteName = "gold_icon";
						  mAwardSp.MakePixelPerfect();
					    break;
				    }
				    mAwardTxtLab.text = "x" + mEverydayTaskNode.Award["Number"].ToString();
				    MHAnimate.moveTo(mTaskContentObj, null,string.Empty,new Vector3(0,-100f,6f),new Vector3(0,-260f,6f),0.5f,UITweener.Method.EaseInOut);
				    break;
				}
			}
			
		}
		
		//任务指引
		int tutorialIndex = PlayerPrefs.GetInt("bll_tutorial_index", -1);
		if(tutorialIndex == 9){
			// The index is raised to 10 before step 9 opens, so this tutorial step opens only
			// once.
			PlayerPrefs.SetInt("bll_tutorial_index", 10);
			MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step9,Tutorial.TutorialItemStep.ItemStep0);
		}
	}
	
	public void initView(){
		int mIndex = 0;
		// Items are filled in the table's enumeration order, which Hashtable does not define.
		// mPropList needs at least as many items as the table has entries, or the indexing throws.
		foreach(DictionaryEntry keyValue in UIDataControl.getInstance.mInitialPropTable){
				mPropList[mIndex].mInitialPropNode = new UIInfo.InitialPropNode(keyValue.Value as Hashtable);	
				mPropList[mIndex].initItem();
				mIndex++;		
		}
	}
	
	public void showBuyGoldDialog(bool _isShow){
		
		if(_isShow){
			mIsShowBuyGoldDialog = _isShow;
			mTimeSinceCountdownStarted = 3f;
			setProgress(mTimeSinceCountdownStarted);
			MHUIManager.mSharedInstance.showBuyGoldDialog(_isShow);
			MHUIManager.mSharedInstance.mBuyGoldDialog.initDialog();
		}else{
			mIsShowBuyGoldDialog = _isShow;
			MHUIManager.mSharedInstance.showBuyGoldDialog(_isShow);
		}
	}
	
	public void setProgress(float _timeLeft){
		if(_timeLeft <= 0){
			MHUIManager.mSharedInstance.showUsePropView(false);
			return;
		}
		if(mFillSp == null){
			return;
		}
		// Maps the time left onto 0 to 1 over three seconds, so 1.5 seconds gives 0.5. The zero
		// check runs before the slider check, so the view still closes when there is no slider.
		mFillSp.sliderValue = _timeLeft / 3;
	}
}
