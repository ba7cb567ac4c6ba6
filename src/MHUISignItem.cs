/*
 * Represents one day cell of the sign-in grid: it shows the day's reward and the button that
 * matches the day's status, and it claims that reward through the server. MHUISignView fills
 * mSignInNode, mCheckType and mDay, then calls initView. Clicking collect, or signed when the
 * player holds a make-up card, sends the check request. The reply replaces the manager's check
 * list, deducts a card for a make-up day, credits the reward and saves it, redraws the whole sign
 * view, and closes the view once no day remains in status "0" or "2".
 */
using UnityEngine;
using System.Collections;
using com.cysato.game.balala3d.protoc;

public class MHUISignItem : MHGameObject
{
    public GameObject mCollectButton;
    public GameObject mSignedButton;
    public UISprite mTickSp;
    public UISprite mItemSp;
    public UILabel mNumberLab;
    public UIInfo.SignIn1Node mSignInNode;
    /// <summary>
    /// Day status string from the server; initView handles "0" to "3", and sendToCheckCommand sends
    /// it back unchanged.
    /// </summary>
    public string mCheckType;
    /// <summary>
    /// Day number starting at 1, set by the sign view as index plus one and sent as check_day_num.
    /// </summary>
    public int mDay;

    /// <summary>
    /// Prompt animation created for a status "0" day and destroyed once the claim succeeds.
    /// </summary>
    private MHUISwfLoad mSwfLoad = null;

    public void initView()
    {
        string type = mSignInNode.Item["Type"].ToString();
        string number = mSignInNode.Item["Number"].ToString();

        mNumberLab.text = "x" + number;

        if (type.Equals("1"))
        {
            // Gold rewards pick a sprite by amount: up to 500 gets small_gold, 501 to 800 gets
            // bag_gold, and above 800 gets big_bag_gold, so a reward of 600 lands in the middle
            // band.
            if (int.Parse(number) <= 500)
            {
                mItemSp.spriteName = "small_gold";
            }
            else if (int.Parse(number) > 500 && int.Parse(number) <= 800)
            {
                mItemSp.spriteName = "bag_gold";
            }
            else if (int.Parse(number) > 800)
            {
                mItemSp.spriteName = "big_bag_gold";
            }
        }
        else if (type.Equals("2"))
        {
            mItemSp.spriteName = "frame_icon";
        }
        else if (type.Equals("3"))
        {
            mItemSp.spriteName = "prop_icon";
        }
        else if (type.Equals("4"))
        {
            mItemSp.spriteName = "car_icon";
        }
        else if (type.Equals("5"))
        {
            mItemSp.spriteName = "revive_icon";
        }

        // Runs after the sprite name changes so the widget takes the native size of the new image.
        mItemSp.MakePixelPerfect();

        // Status "0" shows the collect button with its prompt animation, "1" shows only the tick,
        // "2" shows the make-up button, and "3" hides all three; any other value leaves the
        // widgets as they were.
        switch (mCheckType)
        {
            case "0":
                NGUITools.SetActive(mCollectButton, true);
                NGUITools.SetActive(mSignedButton, false);
                mTickSp.enabled = false;
                //播放提示按钮动作;

                if (mSwfLoad == null)
                {
                    mSwfLoad = MHWidget.addChild<MHUISwfLoad>(this.gameObject);
                    mSwfLoad.name = "qiandao";
                    mSwfLoad.transform.localPosition = new Vector3(-85f, 83f, -20f);

                    mSwfLoad.loadQiandao();
                }
                break;
            case "1":
                NGUITools.SetActive(mCollectButton, false);
                NGUITools.SetActive(mSignedButton, false);
                mTickSp.enabled = true;
                break;
            case "2":
                NGUITools.SetActive(mCollectButton, false);
                NGUITools.SetActive(mSignedButton, true);
                mTickSp.enabled = false;
                break;
            case "3":
                NGUITools.SetActive(mCollectButton, false);
                NGUITools.SetActive(mSignedButton, false);
                mTickSp.enabled = false;
                break;

            default:
                break;
        }
    }

    //领取
    public void collect()
    {
        //领取;
        sendToCheckCommand();
    }

    //补签
    public void signed()
    {
        // A make-up claim needs at least one card; without one, the card dialog opens instead of
        // sending the request.
        if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) > 0)
        {
            sendToCheckCommand();
        }
        else
        {
            MHUIManager.mSharedInstance.mSignView.showRetroactiveCardDialog();
        }
    }

    //发放奖励;
    public void giveReward()
    {
        // Type and Number come from the day's reward entry; each listed type parses Number as an
        // int, so a non-numeric value throws before the player data is saved.
        string type = mSignInNode.Item["Type"].ToString();
        string number = mSignInNode.Item["Number"].ToString();

        string rewardStr = string.Empty;
        ////直接修改玩家数据;
        switch (type)
        {
            case "1": //金币
                rewardStr = "金币*" + number;
                // Player counters are stored as strings, so each credit parses, adds and writes
                // the sum back as text; 300 gold plus a 200 reward stores "500".
                PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(number));
                break;
            case "2": //游乐碎片;
                rewardStr = "游乐碎片*" + number;
                // Once fragments reach 15, character 5004 is marked as owned, and
                // MHUISignView.initView then switches to the second sign-in table.
                PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment) + int.Parse(number));

                //解锁游乐碎片角色;
                if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment) >= 15)
                {
                    (PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5004"] as Hashtable)["isHad"] = "1";
                }
                break;
            case "3": // 道具;
                // Unity's int Random.Range excludes the upper bound, so idx is 0, 1 or 2, and each
                // of props 1000, 1001 and 1002 is equally likely to receive the amount.
                int idx = Random.Range(0, 3);
                if (idx == 0)
                {
                    int mSpeedNum = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"].ToString());
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"] = string.Empty + (mSpeedNum + int.Parse(number));
                    rewardStr = "超级冲刺*" + number;
                }
                else if (idx == 1)
                {
                    int mDoubleCoinNum = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"].ToString());
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"] = string.Empty + (mDoubleCoinNum + int.Parse(number));
                    rewardStr = "双倍金币*" + number;
                }
                else
                {
                    int mMagicPotionNum = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"].ToString());
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"] = string.Empty + (mMagicPotionNum + int.Parse(number));
                    rewardStr = "魔力药水*" + number;
                }
                break;
            case "4": //补签卡;
                rewardStr = "补签卡*" + number;
                PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(number));

                break;
            case "5": //复活币;
                rewardStr = "复活币*" + number;
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(number));
                break;

            default:
                break;
        }

        // This single save covers both the reward and the card deducted in
        // receiveFromCheckCommand, which runs just before this method.
        PlayerInfoData.getInstance.savePlayerInfo();
        //友盟统计
        Umeng.GA.Bonus(mSignInNode.Name, 1, 0, Umeng.GA.BonusSource.玩家赠送);

        //奖励提醒;
        MHUIManager.mSharedInstance.showRewardsTips("[FFFF00]领取[00ff00]" + rewardStr + "[FFFF00]!", true, 270.0f);

        // The tip rises from y=-10 to y=10 over one second, while its label and background fade
        // from opaque to clear over two seconds; the fades call destory on this item when done.
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0f, -10f, -20f), new Vector3(0f, 10f, -20f), 1f);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, this.gameObject, "destory", new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 2f);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, this.gameObject, "destory", new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 2f);
    }

    public void destory()
    {
        // Hides the rewards tip once the fade has finished.
        MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 270.0f);
    }

    /// <summary>
    /// 请求领取签到命令;
    /// </summary>
    public void sendToCheckCommand()
    {
        // The stored access key goes into the header and defaults to empty when nothing is stored.
        string only_user_id = PlayerPrefs.GetString("only_user_id", string.Empty);

        @RequestCommand _sendObject = new @RequestCommand();
        @Header _header = new @Header();
        _header.access_key = only_user_id;
        _header.channel = MHConstant.mUMENG_APP_CHANNEL;
        @RequestQueryCheck _requestCheckCmd = new RequestQueryCheck();
        CheckInfo _checkInfo = new CheckInfo();
        _checkInfo.check_day_num = mDay;
        _checkInfo.check_day_status = mCheckType;
        _requestCheckCmd.checkInfo = _checkInfo;

        _sendObject.header = _header;
        _sendObject.requestQueryCheck = _requestCheckCmd;

        // The request carries both the encoded bytes and a decoded copy of them, and this method
        // itself is passed as the send delegate.
        byte[] _data = MHTool.protobufEncode<RequestCommand>(_sendObject);
        RequestCommand _head = MHTool.protobufDecode<RequestCommand>(_data);
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<@RequestCommand, @ResponseQueryCheck>
        (_data, this, new HttpRequest.SendEvent(sendToCheckCommand), new HttpRequest.ReceiveEvent(receiveFromCheckCommand), MHConstant.mSERVER_URL, SendPro.mCHECK_COMMAND_ID, false, _head));

        //添加菊花
        RotateLoadingControl.getInstance.addWithKey(transform.parent.gameObject, SendPro.mCHECK_COMMAND_ID, new Vector3(0, 0, 0));
    }

    /// <summary>
    /// 领取签到命令返回;
    /// </summary>
    public void receiveFromCheckCommand(object _object)
    {
        // The previous check list is cleared and replaced by the server's list, which
        // MHUISignView.initView reads by day index.
        @ResponseQueryCheck _receiveObject = _object as @ResponseQueryCheck;
        MHUIManager.mSharedInstance.mCheckInfo.Clear();
        MHUIManager.mSharedInstance.mCheckInfo = _receiveObject.checkComand.checkInfo;

        @Header _head = GameController.SharedInstance.mHeader as @Header;

        // Keeps the access key from the latest response header for the next request.
        PlayerPrefs.SetString("only_user_id", _head.access_key);

        // A make-up claim spends one card; it is deducted here and saved by giveReward.
        if (mCheckType.Equals("2"))
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) - 1);
        }

        // The reward is credited before the view is redrawn, so the gold and card labels show the
        // new totals; the loading indicator is removed afterwards.
        giveReward();
        MHUIManager.mSharedInstance.mSignView.initView();
        //移除菊花
        RotateLoadingControl.getInstance.removeWithKey(SendPro.mCHECK_COMMAND_ID);

        // The prompt animation is removed after the redraw, so the claimed day no longer shows it.
        if (mSwfLoad != null)
        {
            Destroy(mSwfLoad.gameObject);
            mSwfLoad = null;
        }

        // isHad ends true only when the list is non-empty and no day is "0" or "2"; statuses 1,1,3
        // give true, 1,2,1 give false, and an empty list gives false.
        bool isHad = false;
        if (MHUIManager.mSharedInstance.mCheckInfo.Count > 0)
        {
            for (int i = MHUIManager.mSharedInstance.mCheckInfo.Count, j = 0; j < i; j++)
            {
                string _checkType = MHUIManager.mSharedInstance.mCheckInfo[j].check_day_status;
                if (_checkType.Equals("0") || _checkType.Equals("2"))
                {
                    isHad = false;
                    break;
                }
                isHad = true;
            }
        }

        if (isHad)
        {
            // With nothing left to collect or make up, the sign view closes itself.
            MHUIManager.mSharedInstance.mSignView.back();
        }
    }
}
