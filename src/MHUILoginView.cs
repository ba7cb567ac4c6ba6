/*
 * Runs the game's main-menu screen. Start waits one second and then animates its widgets into
 * place. It fills in the score, grade and button visibility from PlayerInfoData and decides
 * whether to resume a tutorial step, open the sign-in view or show the notice view. Each
 * navigation handler stores its target in MHUIManager.mUISelectState and calls showExitIntro,
 * which plays the reverse animation. When the bottom tween finishes it calls endExit, which reads
 * that state and either switches views directly or starts a cutscene that names one of the open…
 * methods. While the component is enabled, a timer task keeps starting the button animations in
 * mBtnAni in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MHUILoginView : MHGameObject
{
	public GameObject mLogo;
	public GameObject mBottom;
	public GameObject mStartGameObj;
	public GameObject mSignObj;
	public GameObject mSettingObj;
	public GameObject mNightSkyKitBtn;
	public GameObject mFirstChargeBtn;
	/// <summary>
	/// Set by showExitIntro and cleared only in endExit. Between those calls, further navigation
	/// clicks only close the tutorial and return, so one burst of clicks starts a single exit.
	/// </summary>
	private bool mIsExiting = false;
	
	public GameObject mTotalScoreObj;
	public GameObject mTotalScoreFrameObj;
	public GameObject mTotalScoreSp;
	public GameObject mTotalScoreLab;
	public GameObject mGradeObj;
	public UISprite mGradeSp;
	public UISprite mScoreBgSp;
	public UILabel mScoreLab;
	public GameObject mDoubelCoinObj;
	private bool mIsFirstDayDouble = false;
	public GameObject mTipsObj;
	public GameObject mTipsObj2;
	/// <summary>
	/// updateBtnAni cycles through indexes 0 to 3 here, so the list needs at least four entries.
	/// </summary>
	public List<MHButtonAnimate> mBtnAni = new List<MHButtonAnimate>();
	private TimerTask mTimerTask;
	/// <summary>
	/// Index of the next button animation to start. updateBtnAni keeps it between 0 and 4.
	/// </summary>
	private int mAniIndex = 0;
    public GameObject ChooseButton;
    public GameObject TaskButton;
    public GameObject ActivityButton;
    public GameObject ShopButton;
    public GameObject RankBtn;
    /// <summary>
    /// The five SWF loaders are created once in Start. The null checks keep Start from adding a
    /// second child to a button that already has one.
    /// </summary>
    private MHUISwfLoad mSwfChooseLoad = null;
    private MHUISwfLoad mSwfActivityLoad = null;
    private MHUISwfLoad mSwfRankLoad = null;
    private MHUISwfLoad mSwfShopLoad = null;
    private MHUISwfLoad mSwfTaskLoad = null;
    public GameObject mNightBtn;
    public GameObject mMoreGameBtn;
	
	/// <summary>
	/// The intro coroutine starts first. Its one-second wait then runs while the scaling and loader
	/// setup below finish in this same frame.
	/// </summary>
	void Start () {
		StartCoroutine(showIntroAnimation());
		
		//UIManager iphonex适配
		mLogo.transform.localScale = new Vector3(mLogo.transform.localScale.x / MHSystem.getWHScale(), mLogo.transform.localScale.y, mLogo.transform.localScale.z);
		// Each x scale is divided by MHSystem.getWHScale() while y and z are kept. For example, an
		// x of 1 with a factor of 1.25 becomes 0.8. Because the current scale is divided, running
		// this code a second time would shrink the widgets again.
		mNightSkyKitBtn.transform.localScale = new Vector3(mNightSkyKitBtn.transform.localScale.x / MHSystem.getWHScale(), mNightSkyKitBtn.transform.localScale.y, mNightSkyKitBtn.transform.localScale.z);
        ChooseButton.transform.localScale = new Vector3(ChooseButton.transform.localScale.x / MHSystem.getWHScale(), ChooseButton.transform.localScale.y, ChooseButton.transform.localScale.z);
        TaskButton.transform.localScale = new Vector3(TaskButton.transform.localScale.x / MHSystem.getWHScale(), TaskButton.transform.localScale.y, TaskButton.transform.localScale.z);
        ActivityButton.transform.localScale = new Vector3(ActivityButton.transform.localScale.x / MHSystem.getWHScale(), ActivityButton.transform.localScale.y, ActivityButton.transform.localScale.z);
        ShopButton.transform.localScale = new Vector3(ShopButton.transform.localScale.x / MHSystem.getWHScale(), ShopButton.transform.localScale.y, ShopButton.transform.localScale.z);
        RankBtn.transform.localScale = new Vector3(RankBtn.transform.localScale.x / MHSystem.getWHScale(), RankBtn.transform.localScale.y, RankBtn.transform.localScale.z);
        
        if (mSwfChooseLoad == null)
        {
            // The loader is parented to its button, so the local position below is an offset from
            // that button.
            mSwfChooseLoad = MHWidget.addChild<MHUISwfLoad>(ChooseButton);
            mSwfChooseLoad.name = "SwfChooseLoad";
            mSwfChooseLoad.transform.localPosition = new Vector3(-30.0f, 22.0f, -5.0f);
            mSwfChooseLoad.loadBtnMoxian();
        }
        if (mSwfActivityLoad == null)
        {
            mSwfActivityLoad = MHWidget.addChild<MHUISwfLoad>(ActivityButton);
            mSwfActivityLoad.name = "SwfActivityLoad";
            mSwfActivityLoad.transform.localPosition = new Vector3(-40.0f, 50.0f, -5.0f);
            mSwfActivityLoad.loadBtnActivity();
        }
        if (mSwfRankLoad == null)
        {
            mSwfRankLoad = MHWidget.addChild<MHUISwfLoad>(RankBtn);
            mSwfRankLoad.name = "SwfRankLoad";
            mSwfRankLoad.transform.localPosition = new Vector3(-35.0f, 70.0f, -5.0f);
            mSwfRankLoad.loadBtnRank();
        }
        if (mSwfShopLoad == null)
        {
            mSwfShopLoad = MHWidget.addChild<MHUISwfLoad>(ShopButton);
            mSwfShopLoad.name = "SwfShopLoad";
            mSwfShopLoad.transform.localPosition = new Vector3(-55.0f, 76.0f, -5.0f);
            mSwfShopLoad.loadBtnShop();
        }
        if (mSwfTaskLoad == null)
        {
            mSwfTaskLoad = MHWidget.addChild<MHUISwfLoad>(TaskButton);
            mSwfTaskLoad.name = "SwfTaskLoad";
            mSwfTaskLoad.transform.localPosition = new Vector3(-30.0f, 63.0f, -5.0f);
            mSwfTaskLoad.loadBtnTask();
        }
	}
	
	/// <summary>
	/// Registers the repeating timer that calls updateBtnAni, passing the arguments 5 and -1 as
	/// given. The null check prevents a second registration while a task is still held.
	/// </summary>
	void OnEnable()
	{
		if (mTimerTask == null)
		{
			mTimerTask = new TimerTask(gameObject, new TimerTask.ReceiveEvent(updateBtnAni), 5, -1, null);
			TimerController.getInstance.addTimerTask(mTimerTask);
		}
	}
	
	/// <summary>
	/// Removes the task from TimerController and clears the field. The cleared field is what lets
	/// the next OnEnable register a new task.
	/// </summary>
	void OnDisable()
	{
		if (mTimerTask != null)
		{
			TimerController.getInstance.removeTimerTask(mTimerTask);
			mTimerTask = null;
		}
	}
	
	void Update()
	{
		// Handles the Android back key. Channel "0" quits the application directly, and any other
		// channel passes the exit to the native side through UnityCallAndroid.onExit.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			if (MHConstant.mUMENG_APP_CHANNEL.Equals("0"))
			{
				Application.Quit();
			}
			else
			{
				UnityCallAndroid.getInstance().onExit();
			}
		}
	}
	
	/// <summary>
	/// Traces from mAniIndex 0 as entries 0, 1, 2 and 3. The fourth call leaves the index at 4, so
	/// the fifth call resets it and starts entry 0 again, leaving the index at 1.
	/// </summary>
	public void updateBtnAni(object _obj)
	{
		if (mAniIndex > 3)
		{
			mAniIndex = 0;
			mBtnAni[mAniIndex++].begin();
		}
		else
		{
			mBtnAni[mAniIndex].begin();
			mAniIndex ++;
		}
	}
	
	/// <summary>
	/// For each list, the badge is shown as soon as one entry has isFinish "1", and the loop stops
	/// there. Otherwise each unfinished entry hides it. An empty list runs no iterations and leaves
	/// the badge in its previous state.
	/// </summary>
	public void updateTips()
	{
		for (int i = 0, max = PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask.Count; i < max; i++)
		{
			UIInfo.PlayerInfoEveryDayTaskNode _node = new UIInfo.PlayerInfoEveryDayTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask[i] as Hashtable);
			if (_node.isFinish.Equals("1"))
			{
				NGUITools.SetActive(mTipsObj, true);
				break;
			}		
			else
			{
				NGUITools.SetActive(mTipsObj, false);
			}
		}
		
		// The result depends only on whether any activity is finished, so the enumeration order of
		// the table does not change it.
		foreach (DictionaryEntry _de in PlayerInfoData.getInstance.mPlayerInfoNode.activity)
        {
            UIInfo.PlayerInfoRunActivityNode _node = new UIInfo.PlayerInfoRunActivityNode(_de.Value as Hashtable);
			
			if (_node.isFinish.Equals("1"))
			{
				NGUITools.SetActive(mTipsObj2, true);
                break;
            }
			else
			{
				NGUITools.SetActive(mTipsObj2, false);
			}
		}
	}
	
	public void OnPlayClicked()
	{
		if (GameCamera.SharedInstance.cameraState != CameraState.gamplay)
        	return; //防止已经进入加载并且摄像机移动中点击
		
		// Only the target is recorded here. The run itself starts later, in endExit's UsePropView
		// case, after the exit animation.
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.UsePropView;
		showExitIntro();
	}
	
	/// <summary>
	/// Settings, first charge and sign-in open at once on top of the menu without the exit
	/// animation, and they leave mIsExiting untouched.
	/// </summary>
	public void showSetting()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.SettingView;
		MHUIManager.mSharedInstance.showSettingView(true);
		// The settings view scales from 0.8 to full size over 0.5 using BounceIn.
		MHAnimate.scaleTo(MHUIManager.mSharedInstance.mSettingView.gameObject, null, string.Empty, new Vector3(0.8f, 0.8f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.5f, UITweener.Method.BounceIn);
	}
	
	public void showFirstCharge()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.FirstCharge;
		MHUIManager.mSharedInstance.showFirstChargeDialog(true);
	}
	
	public void showSign()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.SignView;
		MHUIManager.mSharedInstance.showSignView(true);
		MHUIManager.mSharedInstance.mSignView.initView();
	}

    /// <summary>
    /// This and the handlers below share one pattern. Each records the target state and calls
    /// showExitIntro, and endExit opens the view once the menu has slid away.
    /// </summary>
    public void showChoose()
    {
        MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.ChooseView;
        showExitIntro();
    }
	
	public void showTask()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.TaskView;
		showExitIntro();
		int _game = PlayerPrefs.GetInt("newplayer1",-1);
	}
	
	public void showActivity()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.ActivityView;
		showExitIntro();
	}

    public void showRunPartyView()
    {
        MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.RunPartyView;
        showExitIntro();
    }
	
	public void showShop()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.ShopView;
		showExitIntro();
	}
	
	public void showNightSkyKit()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.NightSkyKitView;
		showExitIntro();
		int _game = PlayerPrefs.GetInt("newplayer3",-1);
	}
	
	public void showLuckTurnTableView()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.LuckTurnTableView;
		showExitIntro();
	}
	
	public void showEggFrenzyView()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.EggFrenzyView;
		showExitIntro();
	}

    public void showRankListView()
    {
        MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.RankListView;
        showExitIntro();
    }
	
	/// <summary>
	/// Shows the same entrance as showIntroAnimation but without the one-second wait and without
	/// the sign-in or notice decision. It also sets the double-coin marker, which the coroutine
	/// does not touch.
	/// </summary>
	public void noDelayIntroAnimation()
	{
		MHAnimate.moveTo(mLogo, null, string.Empty, new Vector3(-45.0f, 570.0f, 0.0f), new Vector3(-45.0f, 330.0f, 0.0f), 0.5f, UITweener.Method.BounceIn);
		// The bottom tween is the only one with a callback. It names endIntro on this object, and
		// both entrance paths end there.
		MHAnimate.moveTo(mBottom, this.gameObject, "endIntro", new Vector3(0.0f, -500.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mStartGameObj, null, string.Empty, new Vector3(650.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mSignObj, null, string.Empty, new Vector3(200.0f, 0.0f, 0.0f), new Vector3(25.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mNightSkyKitBtn, null, string.Empty, new Vector3(-400.0f, 150.0f, 0.0f), new Vector3(-260.0f, 150.0f, 0.0f), 0.5f);
		NGUITools.SetActive(mSettingObj, true);
		MHAnimate.fadeTo(mSettingObj, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		
		NGUITools.SetActive(mTotalScoreObj, true);
		MHAnimate.fadeTo(mTotalScoreFrameObj, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		MHAnimate.fadeTo(mTotalScoreSp, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		MHAnimate.fadeTo(mTotalScoreLab, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		mScoreLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.highScores;
		
		//第一天双倍处理
		if (PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoinOnce.Equals("2"))
		{
			NGUITools.SetActive(mDoubelCoinObj, true);
		}
		else
		{
			NGUITools.SetActive(mDoubelCoinObj, false);
		}
		
		// A gradeLv of "0" hides the grade. Any other value picks the sprite "grade_" plus the
		// level, so level "3" gives "grade_3". MakePixelPerfect then sizes the sprite before it
		// fades in.
		if (PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv.Equals("0"))
		{
			NGUITools.SetActive(mGradeObj, false);
		}
		else
		{
			NGUITools.SetActive(mGradeObj, true);
			mGradeSp.spriteName = "grade_" + PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv;
			mGradeSp.MakePixelPerfect();
			MHAnimate.fadeTo(mGradeSp.gameObject, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
			MHAnimate.fadeTo(mScoreBgSp.gameObject, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		}
		
		// A buyFirstCharge of "1" hides the first-charge button, and any other value shows it.
		if (PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge.Equals("1"))
		{
			NGUITools.SetActive(mFirstChargeBtn, false);
		}
		else 
		{
			NGUITools.SetActive(mFirstChargeBtn, true);
		}
		
		// The more-games button appears only for channel "7". Its handler, viewMoreGames, forwards
		// the request to the native side.
		if (MHConstant.mUMENG_APP_CHANNEL.Equals("7"))
		{
			NGUITools.SetActive(mMoreGameBtn, true);
		}
		else 
		{
			NGUITools.SetActive(mMoreGameBtn, false);
		}
		
		// The tutorial progress is stored in PlayerPrefs under "bll_tutorial_index", and -1 means
		// it is unset. Step 7 takes priority. Otherwise, index 8 starts step 8 only while
		// character "5000" has weaponLv "0". If that weapon has been upgraded, the tutorial closes
		// and the index advances to 9.
		int _tutorial7 = PlayerPrefs.GetInt("bll_tutorial_index", -1);
		if (_tutorial7 == 7)
		{
			MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step7, Tutorial.TutorialItemStep.ItemStep1);
		}
		else 
		{
			// Assumes characterInfo holds "5000" with a "weaponLv" entry. If the key is missing,
			// the as-cast yields null and the indexer throws.
			if ((PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5000"] as Hashtable)["weaponLv"].ToString().Equals("0"))
			{
				int _tutorial = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
				if (_tutorial == 8)
				{
					MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step8, Tutorial.TutorialItemStep.ItemStep0);
				}
			}
			else
			{
				int _tutorial = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
				if (_tutorial == 8)
				{
					MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
					PlayerPrefs.SetInt("bll_tutorial_index", 9);
				}
			}
			
			// The index is read again after the possible write above. Once it has been advanced to
			// 9, the step-10 check cannot pass in the same call.
			int _tutorial10 = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
			// Step 10 needs index 10 and wing "1104" with Have "1". That wing entry must exist, or
			// the lookup throws.
			if (_tutorial10 == 10 && (PlayerInfoData.getInstance.mPlayerInfoNode.wings["1104"] as Hashtable)["Have"].ToString().Equals("1"))
			{
				MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step10, Tutorial.TutorialItemStep.ItemStep1);
			}
		}
	}
	
	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so the one-second delay stretches if the game is
	/// slowed or paused.
	/// </summary>
	public IEnumerator showIntroAnimation()
	{
		yield return new WaitForSeconds(1.0f);
		MHAnimate.moveTo(mLogo, null, string.Empty, new Vector3(-45.0f, 570.0f, 0.0f), new Vector3(-45.0f, 330.0f, 0.0f), 0.5f, UITweener.Method.BounceIn);
		MHAnimate.moveTo(mBottom, this.gameObject, "endIntro", new Vector3(0.0f, -500.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mStartGameObj, null, string.Empty, new Vector3(650.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mSignObj, null, string.Empty, new Vector3(200.0f, 0.0f, 0.0f), new Vector3(25.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mNightSkyKitBtn, null, string.Empty, new Vector3(-400.0f, 150.0f, 0.0f), new Vector3(-260.0f, 150.0f, 0.0f), 0.5f);
		NGUITools.SetActive(mSettingObj, true);
		MHAnimate.fadeTo(mSettingObj, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		
		NGUITools.SetActive(mTotalScoreObj, true);
		MHAnimate.fadeTo(mTotalScoreFrameObj, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		MHAnimate.fadeTo(mTotalScoreSp, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		MHAnimate.fadeTo(mTotalScoreLab, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		mScoreLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.highScores;
		
		if (PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv.Equals("0"))
		{
			NGUITools.SetActive(mGradeObj, false);
		}
		else
		{
			NGUITools.SetActive(mGradeObj, true);
			mGradeSp.spriteName = "grade_" + PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv;
			mGradeSp.MakePixelPerfect();
			MHAnimate.fadeTo(mGradeSp.gameObject, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
			MHAnimate.fadeTo(mScoreBgSp.gameObject, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
		}
		
		if (PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge.Equals("1"))
		{
			NGUITools.SetActive(mFirstChargeBtn, false);
		}
		else 
		{
			NGUITools.SetActive(mFirstChargeBtn, true);
		}
		
		if (MHConstant.mUMENG_APP_CHANNEL.Equals("7"))
		{
			NGUITools.SetActive(mMoreGameBtn, true);
		}
		else 
		{
			NGUITools.SetActive(mMoreGameBtn, false);
		}
		
		// Becomes false whenever a tutorial step is started or step 8 is closed. In that case
		// neither the sign-in view nor the notice view opens in this pass.
		bool _isShowSign = true;
		int _tutorial7 = PlayerPrefs.GetInt("bll_tutorial_index", -1);
		if (_tutorial7 == 7)
		{
			MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step7, Tutorial.TutorialItemStep.ItemStep1);
			_isShowSign = false;
		}
		else 
		{
			if ((PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5000"] as Hashtable)["weaponLv"].ToString().Equals("0"))
			{
				int _tutorial = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
				if (_tutorial == 8)
				{
					MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step8, Tutorial.TutorialItemStep.ItemStep0);
					_isShowSign = false;
				}
			}
			else
			{
				int _tutorial = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
				if (_tutorial == 8)
				{
					MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
					PlayerPrefs.SetInt("bll_tutorial_index", 9);
					_isShowSign = false;
				}
			}
			
			int _tutorial10 = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
			if (_tutorial10 == 10 && (PlayerInfoData.getInstance.mPlayerInfoNode.wings["1104"] as Hashtable)["Have"].ToString().Equals("1"))
			{
				MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step10, Tutorial.TutorialItemStep.ItemStep1);
				_isShowSign = false;
			}
		}
		
		// The sign-in view opens for the first check entry with status "0" or "2", and the notice
		// view then stays closed. If every entry has another status, the notice view opens
		// instead. For example, statuses "1" then "2" first set the flag to true, then open
		// sign-in and reset it to false. An empty list opens the notice view directly.
		bool _isShowUniWeb = false;
		if (_isShowSign)
		{
			if (MHUIManager.mSharedInstance.mCheckInfo.Count > 0)
			{
				int _count = MHUIManager.mSharedInstance.mCheckInfo.Count;
				for (int i = 0; i < _count; i++)
				{
					string _status = MHUIManager.mSharedInstance.mCheckInfo[i].check_day_status;
					if (_status.Equals("0") || _status.Equals("2"))
					{
						showSign();
						_isShowUniWeb = false;
						break;
					}
					else 
					{
						_isShowUniWeb = true;
					}
				}
			}
			else 
			{
				MHUIManager.mSharedInstance.showNoticeView(true);
			}
		}
		
		if (_isShowUniWeb)
		{
			MHUIManager.mSharedInstance.showNoticeView(true);
		}
	}
	
	public void viewMoreGames()
	{
		UnityCallAndroid.getInstance().viewMoreGames();
	}
	
	/// <summary>
	/// Called by name when the bottom entrance tween completes. It does nothing.
	/// </summary>
	public void endIntro()
	{
	}
	
	/// <summary>
	/// The tutorial closes even when an exit is already running, before the guard returns.
	/// </summary>
	public void showExitIntro()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		
		if (mIsExiting)
		{
			return;
		}
		
		mIsExiting = true;
		// Every tween here swaps the entrance's start and end values, moving the widgets back
		// off-screen and fading them to transparent. The double-coin marker, first-charge button
		// and more-games button are not animated.
		MHAnimate.moveTo(mLogo, null, string.Empty, new Vector3(-45.0f, 330.0f, 0.0f), new Vector3(-45.0f, 570.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mBottom, this.gameObject, "endExit", new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, -500.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mStartGameObj, null, string.Empty, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(650.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mSignObj, null, string.Empty, new Vector3(25.0f, 0.0f, 0.0f), new Vector3(200.0f, 0.0f, 0.0f), 0.5f);
		MHAnimate.moveTo(mNightSkyKitBtn, null, string.Empty, new Vector3(-260.0f, 150.0f, 0.0f), new Vector3(-400.0f, 150.0f, 0.0f), 0.5f);
		// mSettingObj stays active after this fade and is only made transparent.
		NGUITools.SetActive(mSettingObj, true);
		MHAnimate.fadeTo(mSettingObj, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
		
		NGUITools.SetActive(mTotalScoreObj, true);
		MHAnimate.fadeTo(mTotalScoreFrameObj, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
		MHAnimate.fadeTo(mTotalScoreSp, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
		MHAnimate.fadeTo(mTotalScoreLab, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
		
		if (PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv.Equals("0"))
		{
			NGUITools.SetActive(mGradeObj, false);
		}
		else
		{
			NGUITools.SetActive(mGradeObj, true);
			mGradeSp.spriteName = "grade_" + PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv;
			mGradeSp.MakePixelPerfect();
			MHAnimate.fadeTo(mGradeSp.gameObject, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
			MHAnimate.fadeTo(mScoreBgSp.gameObject, null, string.Empty, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
		}
	}
	
	/// <summary>
	/// Clears the guard first, so the menu can exit again after it returns. ChooseView and
	/// UsePropView switch screens directly. Several other states go through a cutscene, and states
	/// with empty cases leave the menu in its exited layout.
	/// </summary>
	public void endExit()
	{
		mIsExiting = false;
		switch (MHUIManager.mSharedInstance.mUISelectState)
		{
			case MHUIManager.UISelectState.ActivityView:
			{
				// The cutscene receives this object and a method name that matches one of the
				// open… methods below. Each of those methods ends by hiding the cutscene view.
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openActivityView");
				break;
			}
			case MHUIManager.UISelectState.ChooseView:
			{
				MHUIManager.mSharedInstance.showLoginView(false);
				MHUIManager.mSharedInstance.showChooseView(true);
				MHUIManager.mSharedInstance.mChooseView.initView();
				break;
			}
			case MHUIManager.UISelectState.UsePropView:
			{
				MHUIManager.mSharedInstance.showLoginView(false);
				// Hides the menu and hands control to UIManagerOz.OnPlayClicked, which starts the
				// run chosen in OnPlayClicked.
				UIManagerOz.SharedInstance.OnPlayClicked();
				break;
			}
			case MHUIManager.UISelectState.IntensifyView:
			{
				break;
			}
			case MHUIManager.UISelectState.LoginView:
			{
				break;
			}
			case MHUIManager.UISelectState.SettingView:
			{
				break;
			}
			case MHUIManager.UISelectState.SettlementView:
			{
				break;
			}
			case MHUIManager.UISelectState.ShopView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openShopView");
				break;
			}
			case MHUIManager.UISelectState.SignView:
			{
				break;
			}
			case MHUIManager.UISelectState.TaskView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openTaskView");
				break;
			}
			case MHUIManager.UISelectState.NightSkyKitView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openNightSkyKitView");
				break;
			}
			case MHUIManager.UISelectState.LuckTurnTableView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openLuckTurnTableView");
				break;
			}
			case MHUIManager.UISelectState.EggFrenzyView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openEggFrenzyView");
				break;
			}
			case MHUIManager.UISelectState.RankListView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openRankListView");
				break;
			}
			case MHUIManager.UISelectState.RunPartyView:
			{
				MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openRunPartyView");
				break;
			}
		}
	}
	
	/// <summary>
	/// Every open… method follows the same order: hide the login view, show and set up the target
	/// view, then hide the cutscene last.
	/// </summary>
	public void openEggFrenzyView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showEggFrenzyView(true);
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openActivityView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showActivityView(true);
 		MHUIManager.mSharedInstance.mActivityView.showTurnoverActivity();
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openTaskView()
	{
		
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showTaskView(true);
		int _tutorial = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			
		// A player at tutorial index 11 whose grade is still "0" lands on the integral-task page.
		// Everyone else gets the daily-task page.
		if (_tutorial == 11 && PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv.Equals("0"))
		{
			MHUIManager.mSharedInstance.mTaskView.ShowIntegralTaskView();
		}
		else
		{
			MHUIManager.mSharedInstance.mTaskView.ShowDayTaskView();
		}
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openShopView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showShopView(true);
		// The shop always opens on its gold page. showGoldView is called before InitShowGold.
		MHUIManager.mSharedInstance.mShopView.showGoldView();
		MHUIManager.mSharedInstance.mShopView.InitShowGold();
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openRankListView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showRankListView(true);
		
		// The rank list is set up after its view is shown and before the cutscene is hidden.
		MHUIManager.mSharedInstance.mRankListView.initView();
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openNightSkyKitView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showNightSkyKitView(true);
		// The night-sky view is shown first and then initialised, following the same order as the
		// other open… methods.
		MHUIManager.mSharedInstance.mNightSkyKitView.init();
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openLuckTurnTableView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showLuckTurnTableView(true);
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void openRunPartyView()
	{
		MHUIManager.mSharedInstance.showLoginView(false);
		MHUIManager.mSharedInstance.showRunPartyView(true);
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
}
