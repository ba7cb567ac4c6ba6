/*
 * Drives the shop screen, which switches between a gold-pack panel and a prop panel and then
 * returns to whichever screen opened it. Leaving takes two steps. back, or the Android back key,
 * starts the shared cutscene with doBack as its callback. doBack reads the manager's
 * mUISelectState to pick the next screen and then hides the cutscene. The gold label is refreshed
 * from player data each time the object is enabled, and the star-blink effect is built once in
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 
/// 商城界面
/// 
/// </summary>
public class MHUIShopView : MHGameObject
{

    public GameObject mGoldView = null;
    public UICheckbox mGoldBtn = null;
    public UICheckbox mPropBtn = null;
    public UILabel mGoldNum = null; //金币个数;
    public UICheckbox mCheckbox; // 第一个Checkbox;
    public UICheckbox mCheckBox2; // 第二个Checkbox;
    public MHUIStorePropView mPropView = null;
    public List<GameObject> mGoldItems = new List<GameObject>();
    public GameObject mTipsObj = null;

    private MHUISwfLoad mSwfLoad = null;

    //----Star------
    void Start()
    {
        // The null check keeps the star-blink child from being added twice; it sits at local
        // position (48, 507, -5) above the panels.
        if (mSwfLoad == null)
        {
            mSwfLoad = MHWidget.addChild<MHUISwfLoad>(this.gameObject);
            mSwfLoad.name = "starblink";
            mSwfLoad.transform.localPosition = new Vector3(48f, 507f, -5f);

            mSwfLoad.loadStartblink();
        }
    }

    void Update()
    {
        // Android reports its hardware back button as KeyCode.Escape, so the key leaves the shop
        // the same way the on-screen back button does.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            back();
        }
    }

    void OnEnable()
    {
        // Refreshed on every enable because gold can change while the shop is hidden, for example
        // when sign-in rewards are collected.
        mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;

        if (mTipsObj != null)
        {
            // Bobs the tips object between y=7 and y=-7 over one second, back and forth in
            // ping-pong style.
            MHAnimate.moveTo(mTipsObj, null, string.Empty, new Vector3(0, 7, 0), new Vector3(0, -7, 0), 1, UITweener.Method.Linear, UITweener.Style.PingPong);
        }
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// 显示金币界面
    /// </summary>
    public void InitShowGold()
    {
        // Each row of the GoldStore ArrayList becomes one GoldStoreItemNode, and row i fills
        // mGoldItems[i], so the list must hold at least as many slots as the table has rows or the
        // index throws.
        ArrayList sinfoArray = UIDataControl.getInstance.mStoreInfoNormalTable["GoldStore"] as ArrayList;
        for (int i = 0, length = sinfoArray.Count; i < length; i++)
        {
            UIInfo.GoldStoreItemNode node = new UIInfo.GoldStoreItemNode(sinfoArray[i] as Hashtable);
            mGoldItems[i].GetComponent<GoldConfigurationShow>().InitShowItems(node);
        }
    }

    /// <summary>
    /// 显示金币界面
    /// </summary>
    public void showGoldView()
    {
        // The panels are swapped only when both references are set, but the first checkbox is
        // checked either way.
        if (mGoldView != null && mPropView != null)
        {
            NGUITools.SetActive(mPropView.gameObject, false);
            NGUITools.SetActive(mGoldView, true);
        }

        mCheckbox.isChecked = true;
    }

    /// <summary>
    /// 显示道具界面
    /// </summary>
    public void showPropView()
    {
        // Unlike showGoldView this has no null check, and initView runs on every switch so the
        // prop panel is rebuilt from current data.
        NGUITools.SetActive(mGoldView, false);
        NGUITools.SetActive(mPropView.gameObject, true);
        //判断更新道具;
        mPropView.initView();

        mCheckBox2.isChecked = true;
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void back()
    {
        // The cutscene view calls doBack on this object, so the screen change happens behind the
        // transition.
        MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "doBack");
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void doBack()
    {
        // mUISelectState records which screen opened the shop; each active case hides the shop,
        // then shows and initializes that screen.
        switch (MHUIManager.mSharedInstance.mUISelectState)
        {
            case MHUIManager.UISelectState.ActivityView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showActivityView(true);
                MHUIManager.mSharedInstance.mActivityView.showTurnoverActivity();
                break;
            case MHUIManager.UISelectState.ChooseView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showChooseView(true);
                MHUIManager.mSharedInstance.mChooseView.initView();
                break;
            // UsePropView, SettingView and SettlementView change nothing, so the shop stays
            // visible and only the cutscene below is hidden.
            case MHUIManager.UISelectState.UsePropView:
                //道具界面;
                break;
            case MHUIManager.UISelectState.IntensifyView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showIntensifyView(true);
                // The intensify screen is reopened for the character currently selected in the
                // choose view.
                MHUIManager.mSharedInstance.mIntensifyView.initView(MHUIManager.mSharedInstance.mChooseView.mCurrentCharacterID);
                break;
            case MHUIManager.UISelectState.LoginView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showLoginView(true);
                break;
            case MHUIManager.UISelectState.SettingView:
                //设置界面;
                break;
            case MHUIManager.UISelectState.SettlementView:
                break;
            case MHUIManager.UISelectState.ShopView:
                // When the shop itself is recorded as the origin, the state is reset to LoginView,
                // the same as the default case.
                MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.LoginView;
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showLoginView(true);
                break;
            // The sign view is shown over the login view, so both are turned on before the sign
            // items are rebuilt.
            case MHUIManager.UISelectState.SignView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showLoginView(true);
                MHUIManager.mSharedInstance.showSignView(true);
                MHUIManager.mSharedInstance.mSignView.initView();
                break;
            case MHUIManager.UISelectState.TaskView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showTaskView(true);
                MHUIManager.mSharedInstance.mTaskView.ShowIntegralTaskView();
                break;
            case MHUIManager.UISelectState.NightSkyKitView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showNightSkyKitView(true);
                MHUIManager.mSharedInstance.mNightSkyKitView.init();
                break;
            case MHUIManager.UISelectState.LuckTurnTableView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showLuckTurnTableView(true);
                break;
            case MHUIManager.UISelectState.EggFrenzyView:
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showEggFrenzyView(true);
                break;
            default:
                MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.LoginView;
                MHUIManager.mSharedInstance.showShopView(false);
                MHUIManager.mSharedInstance.showLoginView(true);
                break;
        }

        // Runs after every case, including the empty ones, so the cutscene started by back does
        // not stay up.
        MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
    }
}
