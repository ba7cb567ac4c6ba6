/*
 * Runs the sign-in screen: it slides its middle panel in on every enable, fetches each day's check
 * status from the server, and lays out the day items from a local reward table. initView copies
 * the manager's mCheckInfo and one reward row into each MHUISignItem by index, then counts the
 * make-up days and shows the player's cards and gold. mIsDoAnimate stays set for the length of the
 * slide and blocks closing, the card dialog and purchases until doAnimateEnd clears it. Cards
 * bought here are paid for in gold and saved at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.cysato.game.balala3d.protoc;

/// <summary>
/// 
/// 签到界面
/// 
/// </summary>
public class MHUISignView : MHGameObject
{
    [HideInInspector]
    public bool mIsShowSignIn2 = false;

    public UILabel mCanBuqianDaysLable;
    public UILabel mSurplusBuqianCardsLable;
    public UILabel mGoldNumLab;
    public GameObject mMiddlePanelObj;
    public List<MHUISignItem> mSignItems = new List<MHUISignItem>();

    /// <summary>
    /// True while the slide-in runs; back, the dialog methods and buySignCard all return early
    /// while it is set.
    /// </summary>
    private bool mIsDoAnimate = false;

    public GameObject mItemsObj;
    public GameObject mNetWorkObj;

    private MHUISwfLoad mSwfLoad = null;

    //----Star---
    void Start()
    {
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

    }

    void OnEnable()
    {
        // The slide restarts on every enable because back leaves the panel parked at y=960.
        doMiddlePanelAnimate();
    }

    void OnDisable()
    {
    }

    public void initView()
    {
     
     int canBuqian = 0;
        // An empty check list means there is no server data yet, so the network object is shown in
        // place of the day items.
        if (MHUIManager.mSharedInstance.mCheckInfo.Count > 0)
        {
            NGUITools.SetActive(mNetWorkObj, false);
            NGUITools.SetActive(mItemsObj, true);
            ArrayList arrayNode = null;
            // Owning character 5004, which is unlocked by collecting 15 fragments, switches the
            // rewards to the second table.
            if ((PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5004"] as Hashtable)["isHad"].ToString().Equals("0"))
            {
                arrayNode = UIDataControl.getInstance.mSignIn1Array;
            }
            else
            {
                arrayNode = UIDataControl.getInstance.mSignIn2Array;
            }
            // The reward table and mCheckInfo are both indexed by item position, so each needs at
            // least as many entries as mSignItems.
            for (int i = mSignItems.Count, k = 0; k < i; k++)
            {
                mSignItems[k].mSignInNode = new UIInfo.SignIn1Node(arrayNode[k] as Hashtable);
                mSignItems[k].mCheckType = MHUIManager.mSharedInstance.mCheckInfo[k].check_day_status;
                mSignItems[k].mDay = k + 1;

                mSignItems[k].initView();
                // Status "2" days can be made up; with statuses 1,2,0,2 the label reads "2天".
                if (mSignItems[k].mCheckType.Equals("2"))
                {
                    ++canBuqian;
                }
            }
        }
        else
        {
            NGUITools.SetActive(mItemsObj, false);
            NGUITools.SetActive(mNetWorkObj, true);
        }
        // The labels are written even without check data, in which case the make-up count stays 0.
        mCanBuqianDaysLable.text = canBuqian + "天";
        mSurplusBuqianCardsLable.text = PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount + "张";
        mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
    }

    /// <summary>
    /// 中间框动画;
    /// </summary>
    void doMiddlePanelAnimate()
    {
        if (!mIsDoAnimate)
        {
            mIsDoAnimate = true;
            // Slides the panel from y=960 down to y=0 in half a second and calls doAnimateEnd at
            // the end to clear the flag.
            MHAnimate.moveTo(mMiddlePanelObj, this.gameObject, "doAnimateEnd",
                             new Vector3(0.0f, 960.0f, -3), new Vector3(0.0f, 0.0f, -3), 0.5f);
        }
    }

    /// <summary>
    /// 中间框动画结束;
    /// </summary>
    public void doAnimateEnd()
    {
        mIsDoAnimate = false;
    }

    /// <summary>
    /// 返回点击;
    /// </summary>
    public void back()
    {
        if(mIsDoAnimate)
        {
            return;
        }
        MHUIManager.mSharedInstance.showSignView(false);
        // Parks the panel back at its start height so the next slide-in begins from the top.
        mMiddlePanelObj.transform.localPosition = new Vector3(0.0f, 960.0f, -3);
    }

    /// <summary>
    /// 显示补签卡.
    /// </summary>
    public void showRetroactiveCardDialog()
    {
        if(mIsDoAnimate)
        {
            return;
        }
        MHUIManager.mSharedInstance.showRetroactiveCardDialog(true);
    }

    /// <summary>
    /// 关闭补签卡;
    /// </summary>
    public void closeRetroactiveCardDialog()
    {
        if(mIsDoAnimate)
        {
            return;
        }
        MHUIManager.mSharedInstance.showRetroactiveCardDialog(false);
    }

    /// <summary>
    /// 购买补签卡;
    /// </summary> 
    public void buySignCard(GameObject _obj)
    {
        if(mIsDoAnimate)
        {
            return;
        }
        // The clicked button's name picks the bundle: Buy1Btn gives 1 card for 500 gold, and
        // Buy10Btn gives 10 cards for 4500.
        switch (_obj.name)
        {
            case "Buy1Btn":
                //检查金币是否足够;
                if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) < 500)
                {
                    // With too little gold, the tip dialog opens and the method returns before any
                    // data changes.
                    MHUIManager.mSharedInstance.showGameTipsView(true);
                    MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
                    return;
                }
                //扣除金币;
                PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - 500);
                PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + 1);
                // Gold and cards change together and are saved at once; a player with 1200 gold
                // who buys one card is left with 700.
                PlayerInfoData.getInstance.savePlayerInfo();

                mSurplusBuqianCardsLable.text = PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount + "张";
                Umeng.GA.Buy("补签卡",1,500);
                break;
            case "Buy10Btn":
                //检查金币是否足够;
                if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) < 4500)
                {
                    MHUIManager.mSharedInstance.showGameTipsView(true);
                    MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
                    return;
                }
                //扣除金币;
                PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - 4500);
                PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + 10);
                PlayerInfoData.getInstance.savePlayerInfo();

                mSurplusBuqianCardsLable.text = PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount + "张";
                Umeng.GA.Buy("补签卡",10,4500);
                break;
            default:
                break;
        }
        // The shared tail updates the gold label and shows the same rising, fading tip used for a
        // claimed reward.
        mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;

        //购买补签卡成功;
        MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！", true, 270.0f);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0f, -10f, -20f), new Vector3(0f, 10f, -20f), 1f);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, this.gameObject, "destory", new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 2f);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, this.gameObject, "destory", new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 2f);
    }

    /// <summary>
    /// 漂亮的消失;
    /// </summary>
    public void destory()
    {
        MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 270.0f);
    }

    /// <summary>
    /// 显示商店界面返回 领取补签卡;
    /// </summary>
    public void showShopView()
    {

    }

    /// <summary>
    /// 获得签到信息;
    /// </summary>
    public void sendToUserCommand()
    {
        string only_user_id = PlayerPrefs.GetString("only_user_id", string.Empty);

        @RequestCommand _sendObject = new @RequestCommand();
        @Header _header = new @Header();
        _header.access_key = only_user_id;
        _header.channel = MHConstant.mUMENG_APP_CHANNEL;

        // Only the header is sent, with no check info, under the login command id; the reply has
        // the same type as a claim reply.
        _sendObject.header = _header;

        byte[] _data = MHTool.protobufEncode<RequestCommand>(_sendObject);
        RequestCommand _decodedObject = MHTool.protobufDecode<RequestCommand>(_data);
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<@RequestCommand, @ResponseQueryCheck>
        (_data, this, new HttpRequest.SendEvent(sendToUserCommand), new HttpRequest.ReceiveEvent(receiveFromUserCommand), MHConstant.mSERVER_URL, SendPro.mLOGIN_COMMAND_ID, false, _decodedObject));

        //添加菊花
        RotateLoadingControl.getInstance.addWithKey(this.gameObject, SendPro.mLOGIN_COMMAND_ID, new Vector3(0, 0, -20));
    }

    /// <summary>
    /// 签到信息返回;
    /// </summary>
    public void receiveFromUserCommand(object _object)
    {
        @ResponseQueryCheck _receiveObject = _object as @ResponseQueryCheck;
        // The server's list replaces the manager's mCheckInfo, which the day items and the claim
        // logic read.
        MHUIManager.mSharedInstance.mCheckInfo = _receiveObject.checkComand.checkInfo;

        @Header _head = GameController.SharedInstance.mHeader as @Header;

        PlayerPrefs.SetString("only_user_id", _head.access_key);

        // Redraws the items from the new data before the loading indicator is removed.
        initView();
        //移除菊花
        RotateLoadingControl.getInstance.removeWithKey(SendPro.mLOGIN_COMMAND_ID);
    }
}
