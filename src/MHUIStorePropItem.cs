/*
 * Drives one shop row for a buyable prop. init fills the icon, name, description and price labels
 * from the public mPropStoreNode and the player's store record, and propLvUpBtn starts a purchase.
 * A purchase takes one of four paths: it spends gold at once (id 4007), grants straight away
 * (channel "0", through editorPaySuccess), goes through the 360 order and status-check flow
 * (channel "10"), or hands off to the Android pay plugin, which calls androidPaySuccess back. Each
 * grant path edits PlayerInfoData, saves it, reruns init so the row shows the new state, and shows
 * the shared rewards tip, which fades out into destory. mPropStoreNode must be assigned before
 * init, and init must run before any button, because init builds mPlayerInfoStoreProp.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using com.cysato.game.balala3d.protoc;

public class MHUIStorePropItem : MHGameObject
{
    public UISprite mPropIconSp;        //显示道具图片
    public UILabel mPropNameLab;        //显示道具名称
    public UILabel mPropContentLab;     //显示道具内容
    public UILabel mPropPriceLab;       //显示道具价格
    
    /// <summary>
    /// Assigned from outside before init. Its Id keys the player's store table, and its Price list
    /// is indexed by the player's level.
    /// </summary>
    public UIInfo.PropStoreNode mPropStoreNode;      //商城道具节点
    /// <summary>
    /// Snapshot built from the player's store Hashtable on each init. CanBuy "0" marks an item
    /// already bought, and Level picks the Price entry.
    /// </summary>
    private UIInfo.PlayerInfoStoreProp mPlayerInfoStoreProp;     //玩家商城道具节点
    private UILabel mTipsLab = null;                 //显示提示信息（版本未开启）
    /// <summary>
    /// Bill number returned by the order request. It is empty until receiveFrom360Order fills it,
    /// and it is then reused as the table key and billNo when checking status.
    /// </summary>
    private string mOrder = string.Empty;           //360订单生成的txt
    
    public void init()
    {
        // Rebuilt on every call, so running init after a grant picks up changes written into the
        // store Hashtable, such as CanBuy set to "0".
        this.mPlayerInfoStoreProp = new UIInfo.PlayerInfoStoreProp(PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable);
        // Chooses the atlas sprite by display name. A name outside this chain keeps whatever
        // sprite the prefab already had.
        if(this.mPropStoreNode.Name.Equals("双倍金币"))
        {
            this.mPropIconSp.spriteName = "double_coin";
        }
        else if(this.mPropStoreNode.Name.Equals("复活币"))
        {
            this.mPropIconSp.spriteName = "revive";
        }
        else if(this.mPropStoreNode.Name.Equals("额外积分"))
        {
            this.mPropIconSp.spriteName = "double_score";
        }
        else if(this.mPropStoreNode.Name.Equals("超级冲刺"))
        {
            this.mPropIconSp.spriteName = "super_speed";
        }
        else if(this.mPropStoreNode.Name.Equals("道具增强"))
        {
            this.mPropIconSp.spriteName = "prop_up";
        }
        else if(this.mPropStoreNode.Name.Equals("超级变身"))
        {
            this.mPropIconSp.spriteName = "super_tra";
        }
        else if(this.mPropStoreNode.Name.Equals("天使碎片"))
        {
            this.mPropIconSp.spriteName = "angel_piece";
        }
        else if(this.mPropStoreNode.Name.Equals("恶魔碎片"))
        {
            this.mPropIconSp.spriteName = "devil_piece";
        }
        this.mPropIconSp.MakePixelPerfect();                   //根据图片大小修改sprite大小
        // These three ids show the bundle count with the name, e.g. Number "5" gives the name
        // followed by "*5". Other ids show the name alone.
        if(this.mPropStoreNode.Id.Equals("4002")||this.mPropStoreNode.Id.Equals("4007")||
            this.mPropStoreNode.Id.Equals("4008"))
        {
            this.mPropNameLab.text = this.mPropStoreNode.Name + "*" + this.mPropStoreNode.Number;//设置道具名称
        }
        else
        {
            this.mPropNameLab.text = this.mPropStoreNode.Name;//设置道具名称

        }
        this.mPropContentLab.text = this.mPropStoreNode.EffectName; //设置道具说明
        // A bought item shows the purchased text instead of a price. propLvUpBtn also returns
        // early on the same CanBuy value.
        if(this.mPlayerInfoStoreProp.CanBuy.Equals("0"))
        {
            this.mPropPriceLab.text = "已购买";
        }
        else
        {
            // The price comes from Price at the player's Level, e.g. Level "1" reads Price[1]. RMB
            // prices get the yuan suffix, gold prices stay bare, and any other BuyType leaves the
            // label as it was.
            if(this.mPropStoreNode.BuyType.Equals("RMB"))
            {
                this.mPropPriceLab.text = this.mPropStoreNode.Price[int.Parse(this.mPlayerInfoStoreProp.Level)].ToString() + "元";
            }
            else if(this.mPropStoreNode.BuyType.Equals("GOLD"))
            {
                this.mPropPriceLab.text = this.mPropStoreNode.Price[int.Parse(this.mPlayerInfoStoreProp.Level)].ToString();
            }
        }
        
    }
    /// <summary>
    /// 购买类道具的时候按钮调用的
    /// </summary>
    public void propLvUpBtn()
    {
        // Nothing happens for an item already bought, so taps after a one-time purchase do
        // nothing.
        if(this.mPlayerInfoStoreProp.CanBuy.Equals("0"))
        {
            return;
        }
        // Id 4007 is paid with gold on the spot, whatever the channel, and at Price[0] rather than
        // the level price.
        if(this.mPlayerInfoStoreProp.Id.Equals("4007"))
        {
            // With too little gold the shared tips view opens and nothing is charged.
            if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) < int.Parse(this.mPropStoreNode.Price[0].ToString()))
            {
                MHUIManager.mSharedInstance.showGameTipsView(true);
                MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
                return;
            }
            string id = this.mPropStoreNode.Name;
            int amount = int.Parse(this.mPropStoreNode.Number);
            double proce = double.Parse(this.mPropStoreNode.Price[0].ToString());
            // Reports the gold spend to Umeng analytics with the item name, count and price.
            Umeng.GA.Buy(id, amount, proce);
            // Gold is kept as a string, so it is parsed, reduced and written back. For example,
            // 500 gold and a price of 200 leave "300", which is also pushed to the shop view's
            // gold label.
            PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - int.Parse(this.mPropStoreNode.Price[0].ToString()));
            MHUIManager.mSharedInstance.mShopView.mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
            PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(this.mPropStoreNode.Number));//购买是个人物品就直接加到玩家身上
            
            // Adds the price to the running total of gold spent and passes that total to the score
            // task, while the day task gets a count of 1.
            PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber) + int.Parse(mPropStoreNode.Price[0].ToString()));
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "2", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber));
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "2", 1);//购买道具商品已完成
            
            // Shows the success tip, slides it up, and fades its label and background. Each fade
            // names this object and destory as the follow-up, and destory hides the tip again.
            MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！",true,200);
            MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject,null, string.Empty,new Vector3(0,-10,-20),new Vector3(0,10,-20),2);
            MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),3);
            MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),2);
            return;
        }
        // Channel "0" grants immediately, with no payment step.
        if(MHConstant.mUMENG_APP_CHANNEL.Equals("0"))//如果是编辑器情况
        {
            
            editorPaySuccess();
        }
        else if(MHConstant.mUMENG_APP_CHANNEL.Equals("10"))//如果是360情况
        {
            // Channel "10" first asks the game server for an order number, and the grant waits for
            // the later status check.
            sendTo360Order();
        }
        else
        {
            // Maps the store id to the plugin's product type and passes it as an integer string.
            // It also passes this object's name and the callback method name, so the plugin can
            // call androidPaySuccess on this row once payment succeeds.
            string productId = ((Int32)MHStoreList.checkItemTypes(this.mPropStoreNode.Id)).ToString();      //向插件传入商品Id
            UnityCallAndroid.getInstance().pay(productId, this.gameObject.name, "androidPaySuccess");  //调用跳转支付界面的方法
        }
    }

    /// <summary>
    /// 购买成功之后调用的方法
    /// </summary>
    public void editorPaySuccess()
    {
        // Both branches grant the same way. Unlike androidPaySuccess, this method reports nothing
        // to analytics.
        if(this.mPropStoreNode.BuyType.Equals("RMB"))//如果是要rmb的就记录数据
        {
            // Id 4001 is a one-time purchase: its store record gets CanBuy "0" so init shows it as
            // bought, and the doubleCoin value becomes "2".
            if(this.mPlayerInfoStoreProp.Id.Equals("4001"))
            {
                (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPlayerInfoStoreProp.Id] as Hashtable)["CanBuy"] = "0";//购买后不显示
                PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoin = "2";        //将双倍金币道具的倍数改为2
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4007"))
            {
                // Ids 4007 and 4008 add Number to angel or devil wings, e.g. 3 wings plus Number
                // "10" gives "13".
                PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(this.mPropStoreNode.Number));
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4008"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(this.mPropStoreNode.Number));
            }
            else
            {
                // Any other id falls through to adding Number to resurrection coins.
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(this.mPropStoreNode.Number));//购买是个人物品就直接加到玩家身上
            }
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "2", 1);//购买道具商品已完成
        }
        else
        {
            if(this.mPlayerInfoStoreProp.Id.Equals("4001"))
            {
                (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPlayerInfoStoreProp.Id] as Hashtable)["CanBuy"] = "0";//购买后不显示
                PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoin = "2";        //将双倍金币道具的倍数改为2
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4007"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(mPropStoreNode.Number));
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4008"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(mPropStoreNode.Number));
            }
            else
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(mPropStoreNode.Number));//购买是个人物品就直接加到玩家身上
            }
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "2", 1);//购买道具商品已完成
        }    
        // Persists the changed player data, then rebuilds the row from it so the labels match.
        PlayerInfoData.getInstance.savePlayerInfo();
        init();
        MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！",true,200);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject,null, string.Empty,new Vector3(0,-10,-20),new Vector3(0,10,-20),2);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),3);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),2);
    }
    /// <summary>
    /// 移除提示信息
    /// </summary>
    public void destory()
    {
        // Called by name when the tip fade ends, and hides the rewards tip.
        MHUIManager.mSharedInstance.showRewardsTips(string.Empty,false,320);
    }

    /// <summary>
    /// 购买成功会插件传过来进行方法回调
    /// </summary>
    public void androidPaySuccess()
    {
        // RMB purchases report a cash payment with the level price as the total and a unit price
        // of 1. Gold purchases report a buy at Price[0]. The grant that follows is the same in
        // both branches and matches editorPaySuccess.
        if(this.mPropStoreNode.BuyType.Equals("RMB"))//如果是要rmb的就记录数据
        {
            double _pValue = double.Parse(mPropStoreNode.Price[int.Parse(this.mPlayerInfoStoreProp.Level)].ToString());//充值出去的现金总额
            int _iChannelId = int.Parse(MHConstant.mUMENG_APP_CHANNEL);   //充值渠道 
            string _pItemId = this.mPropStoreNode.Name;  //道具ID
            int _iItemNum = int.Parse(this.mPropStoreNode.Number);      //此次发放的道具的数量
            double _pPrice = 1;       //道具单价
            Umeng.GA.Pay(_pValue, _iChannelId, _pItemId, _iItemNum, _pPrice);
            if(this.mPlayerInfoStoreProp.Id.Equals("4001"))
            {
                (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPlayerInfoStoreProp.Id] as Hashtable)["CanBuy"] = "0";//购买后不显示
                PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoin = "2";        //将双倍金币道具的倍数改为2
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4007"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(this.mPropStoreNode.Number));
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4008"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(this.mPropStoreNode.Number));
            }
            else
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(this.mPropStoreNode.Number));//购买是个人物品就直接加到玩家身上
            }
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "2", 1);//购买道具商品已完成
        }
        else
        {
            string _pItemId = this.mPropStoreNode.Name;  //道具ID
            int _iItemNum = int.Parse(this.mPropStoreNode.Number);      //此次发放的道具的数量
            double _pPrice = double.Parse(mPropStoreNode.Price[0].ToString());                   //道具单价
            Umeng.GA.Buy(_pItemId, _iItemNum, _pPrice);
            if(this.mPlayerInfoStoreProp.Id.Equals("4001"))
            {
                (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPlayerInfoStoreProp.Id] as Hashtable)["CanBuy"] = "0";//购买后不显示
                PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoin = "2";        //将双倍金币道具的倍数改为2
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4007"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(this.mPropStoreNode.Number));
            }
            else if(this.mPlayerInfoStoreProp.Id.Equals("4008"))
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(this.mPropStoreNode.Number));
            }
            else
            {
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(this.mPropStoreNode.Number));//购买是个人物品就直接加到玩家身上
            }
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "2", 1);//购买道具商品已完成
        }    
        PlayerInfoData.getInstance.savePlayerInfo();
        // Refreshing after the save shows the bought state for one-time items.
        this.init();
        MHUIManager.mSharedInstance.showRewardsTips("[00ff00]购买成功！",true,200);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject,null, string.Empty,new Vector3(0,-10,-20),new Vector3(0,10,-20),2);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),3);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),2);
    }
    /// <summary>
    /// 苹果支付完成的调用方法
    /// </summary>
    public void iphonePaySuccess()
    {
        
    }
    
    #region 360充值代码
    /// <summary>
    /// 请求发送生成360服务器订单
    /// </summary>
    public void sendTo360Order()
    {
        
        // Reuses the stored user id as the access key. It stays empty if no id has been saved yet.
        string wUUID = PlayerPrefs.GetString("only_user_id", string.Empty);
        
        RequestCommand wRequestCommand = new RequestCommand();
        //消息头赋值
        Header wHeader = new Header()
        {
            access_key = wUUID,
            reqCode = SendPro.m360_PAY_ID,
            channel = MHConstant.mUMENG_APP_CHANNEL
        };
        
        wRequestCommand.header = wHeader;
        
        // The request is encoded to protobuf bytes for the body, and also decoded back into a
        // separate copy that travels with it.
        byte[] wPostData = MHTool.protobufEncode<RequestCommand>(wRequestCommand);
        RequestCommand wReq = MHTool.protobufDecode<RequestCommand>(wPostData);
        // Queues the request with this method as the send event and receiveFrom360Order as the
        // receive event, typed to expect a ResponseQihooBillNo.
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseQihooBillNo>(wPostData, this, new HttpRequest.SendEvent(this.sendTo360Order), new HttpRequest.ReceiveEvent(this.receiveFrom360Order), MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, wReq));
        // A loading spinner is keyed by the pay request code, and the receive handler removes it
        // by the same key.
        RotateLoadingControl.getInstance.addWithKey(this.gameObject, SendPro.m360_PAY_ID, new Vector3(0, 0, -20));
    }
    /// <summary>
    /// 接受360服务器返回的订单号
    /// </summary>
    public void receiveFrom360Order(System.Object _object)
    {
        ResponseQihooBillNo wResponseQihooBillNo = _object as ResponseQihooBillNo;
        // Keeps the bill number for the later status check and the pay call below.
        this.mOrder = wResponseQihooBillNo.qihooBillNo;
        
        Header wHeader = GameController.SharedInstance.mHeader as Header;
        // Saves the access key from the game controller's current header as the user id, then
        // reads it back to pass as both user arguments of the pay call.
        PlayerPrefs.SetString("only_user_id", wHeader.access_key);
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
        string wUserID = PlayerPrefs.GetString("only_user_id", string.Empty);
        string wProductId = ((Int32)MHStoreList.checkItemTypes(this.mPropStoreNode.Id)).ToString();   
        // Opens the channel's pay screen with the prop name, product type, level price and bill
        // number.
        UnityCallAndroid.getInstance().do360Pay(this.mPropStoreNode.Name, wProductId, this.mPropStoreNode.Price[int.Parse(this.mPlayerInfoStoreProp.Level)].ToString(),wUserID, wUserID, this.mOrder);
    }
    
    /// <summary>
    /// 请求发送360服务器查询订单状态
    /// </summary>
    public void sendToCheck360Order()
    {
        // Records bill number to store id in the shared order table before asking for status. Only
        // a status of "1" removes the entry.
        MHUIManager.mSharedInstance.m360OrderTable[this.mOrder] = this.mPropStoreNode.Id;//将订单信息记入账单池
        
        // Payment is reported to analytics here, before the status is known.
        double _pValue = double.Parse(mPropStoreNode.Price[int.Parse(this.mPlayerInfoStoreProp.Level)].ToString());//充值出去的现金总额
        int _iChannelId = int.Parse(MHConstant.mUMENG_APP_CHANNEL);   //充值渠道 
        string _pItemId = this.mPropStoreNode.Name;  //道具ID
        int _iItemNum = int.Parse(this.mPropStoreNode.Number);      //此次发放的道具的数量
        double _pPrice = 1;       //道具单价
        Umeng.GA.Pay(_pValue, _iChannelId, _pItemId, _iItemNum, _pPrice);
        
        string wUUID = PlayerPrefs.GetString("only_user_id", string.Empty);
        
        RequestCommand wRequestCommand = new RequestCommand();
        //消息头赋值
        Header wHeader = new Header()
        {
            access_key = wUUID,
            reqCode = SendPro.m360_PAY_ID,
            channel = MHConstant.mUMENG_APP_CHANNEL
        };
        
        // Unlike the order request, this one carries the bill number to look up.
        RequestBillStatus wRequestBillStatus = new RequestBillStatus()
        {
            billNo = this.mOrder
        };

        wRequestCommand.header = wHeader;
        wRequestCommand.requestBillStatus = wRequestBillStatus;
        
        byte[] wPostData = MHTool.protobufEncode<RequestCommand>(wRequestCommand);
        RequestCommand wReq = MHTool.protobufDecode<RequestCommand>(wPostData);
        // Queued the same way as in sendTo360Order, but it expects a ResponseBillStatus and routes
        // to receiveFromCheck360Order.
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseBillStatus>(wPostData, this, new HttpRequest.SendEvent(this.sendToCheck360Order), new HttpRequest.ReceiveEvent(this.receiveFromCheck360Order), MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, wReq));
        RotateLoadingControl.getInstance.addWithKey(this.gameObject, SendPro.m360_PAY_ID, new Vector3(0, 0, -20));
    }
    /// <summary>
    /// 接受360服务器返回的订单状态
    /// </summary>
    public void receiveFromCheck360Order(System.Object _object)
    {
        ResponseBillStatus wResponseBillStatus = _object as ResponseBillStatus;
        // Only status "1" grants the item. Every other status leaves the entry in the order table
        // and grants nothing.
        switch(wResponseBillStatus.status)
        {
        case "1":
            MHUIManager.mSharedInstance.m360OrderTable.Remove(this.mOrder);                      //将已经完成的订单从账单池删除                   
            // The table, now without the finished bill, is stored as JSON under "360_order", so
            // the saved list matches what is still pending.
            string wString = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);   //将账单重新Json化
            PlayerPrefs.SetString("360_order", wString);
            
            // androidPaySuccess performs the grant, save, refresh and tip, the same as when the
            // plugin reports success.
            this.androidPaySuccess();
            break;
        case "0":                //订单不存在
            break;
        case "-1":           //订单未支付
            break;
        case "-2":            //订单支付失败
            break;
        default:
            break;
        }
        // The spinner is removed whatever the status.
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
    }
    #endregion
}
