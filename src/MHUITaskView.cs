/*
 * Runs the task screen. It switches between daily, score and achievement panels, shows the gold
 * count whenever it is enabled, and leaves for the main or shop view through MHUIManager. Start
 * adds one MHUISwfLoad child and plays startblink on it. sendToUserCommand builds a protobuf
 * request with the stored access key, queues it with GameController and shows a spinner.
 * receiveFromUserCommand stores the returned key, initialises and updates tasks, shows the daily
 * panel and removes the spinner under the same command id. The achievement panel is built on its
 * first showing and only refreshed afterwards.
 */
using UnityEngine;
using com.cysato.game.balala3d.protoc;
using System;

public class MHUITaskView : MHGameObject
{
    public GameObject mDayTaskTableList;
    public GameObject mAchieveTaskTableList;
    public UISprite mTitleSp;
    public EverydayTableView everydayTableView;
    public AchieveTableView achieveTableView;
    public MHUIScoreTaskView mMHUIScoreTaskView;
    public UICheckbox mCheckbox;    //日常任务
    public UICheckbox mCheckbox2;   //积分任务
    public UILabel mGoldNum;
    public GameObject mNetWorkErrorObj;
    public GameObject mDayGridObj;
    public GameObject mDayBtnLight;
    public GameObject mScroeBtnLight;
    public GameObject mAchBtnLight;
    private MHUISwfLoad mSwfLoad;
    /// <summary>
    /// True until the achievement panel has been built once; ShowAhieveTaskView then switches to
    /// updateItem.
    /// </summary>
    private bool isHasAchieveTaskItem = true;

    private void Start()
    {
        // The null check means this component adds at most one MHUISwfLoad child.
        if (mSwfLoad == null)
        {
            mSwfLoad = MHWidget.addChild<MHUISwfLoad>(this.gameObject);
            mSwfLoad.name = "starblink";
            // A fixed local offset, with z of -5, places the animation relative to this view.
            mSwfLoad.transform.localPosition = new Vector3(48, 507, -5);
            mSwfLoad.loadStartblink();
        }
    }

    void Update()
    {
        // Escape handling runs only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // An open jump-task dialog takes the Escape first, so one press closes it and a
                // second press calls back.
                if (MHUIManager.mSharedInstance.mJumpTaskDialog.active)
                {
                    MHUIManager.mSharedInstance.ShowJumpTaskDialog(false);
                }
                else
                {
                    back();
                } 
            }
        }
    }

    void OnEnable()
    {
        // Refreshes the shown gold each time the view is enabled, using the stored string as is.
        mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
    }

    void OnDisable()
    {
       
    }

    public void ShowDayTaskView()
    {
        // Panel switching is skipped when any of the three panel references is unset, but the
        // checkbox and content updates below still run.
        if (mDayTaskTableList != null && mMHUIScoreTaskView != null && mAchieveTaskTableList != null)
        {
            NGUITools.SetActive(mDayTaskTableList, true);
            NGUITools.SetActive(mMHUIScoreTaskView.gameObject, false);
            NGUITools.SetActive(mAchieveTaskTableList, false);
            NGUITools.SetActive(mDayBtnLight, true);
            NGUITools.SetActive(mScroeBtnLight, false);
            NGUITools.SetActive(mAchBtnLight, false);
            mTitleSp.spriteName = "day_lable";
            mTitleSp.MakePixelPerfect();
        }
        mCheckbox.isChecked = true;
		
		
		// The daily grid shows only when tasks exist; with an empty list, mNetWorkErrorObj is
		// shown instead.
		if (TaskControl.getInstance.mCurrentDayTasks.Count > 0)
		{
            NGUITools.SetActive(mNetWorkErrorObj, false);
            NGUITools.SetActive(mDayGridObj, true);
            this.everydayTableView.InitShowItems();
		}
		else
		{
            NGUITools.SetActive(mDayGridObj, false);
            NGUITools.SetActive(mNetWorkErrorObj, true);
		}
    }

    public void ShowIntegralTaskView()
    {
        if (mDayTaskTableList != null && mMHUIScoreTaskView != null && mAchieveTaskTableList != null)
        {
            NGUITools.SetActive(mDayTaskTableList, false);
            NGUITools.SetActive(mMHUIScoreTaskView.gameObject, true);
            NGUITools.SetActive(mAchieveTaskTableList, false);
            NGUITools.SetActive(mDayBtnLight, false);
            NGUITools.SetActive(mScroeBtnLight, true);
            NGUITools.SetActive(mAchBtnLight, false);
            mTitleSp.spriteName = "integral_lable";
            mTitleSp.MakePixelPerfect();
            // The score view refreshes every time its panel is shown.
            mMHUIScoreTaskView.updateView();
        }
        mCheckbox2.isChecked = true;
    }

    public void ShowAhieveTaskView()
    {
        if (mDayTaskTableList != null && mMHUIScoreTaskView != null && mAchieveTaskTableList != null)
        {
            NGUITools.SetActive(mDayTaskTableList, false);
            NGUITools.SetActive(mMHUIScoreTaskView.gameObject, false);
            NGUITools.SetActive(mAchieveTaskTableList, true);
            NGUITools.SetActive(mDayBtnLight, false);
            NGUITools.SetActive(mScroeBtnLight, false);
            NGUITools.SetActive(mAchBtnLight, true);
            mTitleSp.spriteName = "achieve_lable";
            mTitleSp.MakePixelPerfect();
        }
        // The first showing builds the items; later showings only refresh them.
        if (isHasAchieveTaskItem)
        {
            achieveTableView.InitShowItems();
            isHasAchieveTaskItem = false;
        }
        else
        {
            achieveTableView.updateItem();
        }
    }

    /// <summary>
    /// 返回主界面
    /// </summary>
    public void back()
    {
        MHUIManager.mSharedInstance.showTaskView(false);
        MHUIManager.mSharedInstance.showLoginView(true);
    }

    /// <summary>
    /// 显示商城界面
    /// </summary>
    public void showShopView()
    {
        // Passes this object and the name of openShopView, which ends by hiding the cutscene view.
        MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openShopView");
    }

    public void openShopView()
    {
        // Order: the task view is hidden, the shop is shown, its gold view is selected and filled,
        // and then the cutscene is dismissed.
        MHUIManager.mSharedInstance.showTaskView(false);
        MHUIManager.mSharedInstance.showShopView(true);
        MHUIManager.mSharedInstance.mShopView.showGoldView();
        MHUIManager.mSharedInstance.mShopView.InitShowGold();

        MHUIManager.mSharedInstance.showCutscenesView(false, null, "");
    }

    /// <summary>
    /// 发送查询请求
    /// </summary>
    public void sendToUserCommand()
    {
        // Defaults to an empty key when none has been stored; receiveFromUserCommand stores the
        // server's key under this same name.
        string mStrAccessKey = PlayerPrefs.GetString("only_user_id", "");

        RequestCommand mRequestCommand = new RequestCommand();
        Header mHeader = new Header(){ access_key = mStrAccessKey, channel = MHConstant.mUMENG_APP_CHANNEL };
        mRequestCommand.header = mHeader;

        byte[] mBytes = MHTool.protobufEncode<RequestCommand>(mRequestCommand);
        // The request is encoded and then decoded back, and both the bytes and the decoded copy go
        // into the HttpRequestPro.
        RequestCommand decodedCommand = MHTool.protobufDecode<RequestCommand>(mBytes);

        // sendToUserCommand and receiveFromUserCommand go in as the request's callbacks, and
        // SendPro.mLOGIN_COMMAND_ID as its command id, which also keys the spinner below.
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseQueryCheck>(mBytes, this, sendToUserCommand, receiveFromUserCommand, MHConstant.mSERVER_URL, SendPro.mLOGIN_COMMAND_ID, false, decodedCommand));

        //显示转菊花
        RotateLoadingControl.getInstance.addWithKey(this.gameObject, SendPro.mLOGIN_COMMAND_ID, new UnityEngine.Vector3(0, 0, -20));
    }

    public void receiveFromUserCommand(System.Object _object)
    {
        // If the stored header is not a Header, the cast yields null and the next line throws.
        Header mHeader = GameController.SharedInstance.mHeader as Header;

        TaskFactory.getInstance.mIsANewDay = mHeader.is_new_day;
        PlayerPrefs.SetString("only_user_id", mHeader.access_key);

        // Task state is initialised before the three updates, so they apply to it.
        TaskControl.getInstance.init();
        TaskControl.getInstance.updateTask(TaskInfo.Category.Activity, "43", 1);
        // Achievement "49" and score "43" both receive total_days as their value, while activity
        // "43" receives 1.
        TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "49", GameController.SharedInstance.mUserCommand.userInfo.total_days);
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "43", GameController.SharedInstance.mUserCommand.userInfo.total_days);
        // The daily panel is shown after the updates, so it reflects them.
        ShowDayTaskView();
        
        //隐藏转菊花
        RotateLoadingControl.getInstance.removeWithKey(SendPro.mLOGIN_COMMAND_ID);
    }
}
