/*
 * Buy button for one gold offer inside the buy-gold dialog. The dialog sets mGoldStoreItemNode and
 * calls initItem. buyGold then picks a path by channel: "0" credits at once, "10" goes through a
 * server bill number and do360Pay, and any other value goes to UnityCallAndroid.pay. Crediting
 * adds only gold, saves it, closes the dialog and unpauses the game.
 */
using UnityEngine;
using System.Collections.Generic;
using com.cysato.game.balala3d.protoc;

public class MHUIBuyGoldItem : MHGameObject
{
    /// <summary>
    /// Assigned by MHUIBuyGoldDialog.initDialog before initItem runs. Every other method reads it.
    /// </summary>
    public UIInfo.GoldStoreItemNode mGoldStoreItemNode;
    public UILabel mGoldNumberLab;
    public UILabel mGoldPriceLab;
    /// <summary>
    /// Bill number set by receiveFrom360Order. It keys the pending-order table during the later
    /// status check.
    /// </summary>
    private string mOrder = string.Empty;
	// Use this for initialization
    public void initItem()
    {
        mGoldNumberLab.text = mGoldStoreItemNode.Number;
        mGoldPriceLab.text = mGoldStoreItemNode.PriceRMB+"元";
    }

    public void buyGold()
    {
        if (MHConstant.mUMENG_APP_CHANNEL.Equals("0")) 
        {
            editorPaySuccess();
        } 
        else if (MHConstant.mUMENG_APP_CHANNEL.Equals("10")) 
        {
            sendTo360Order();
        } 
        else 
        {
            // Passes the numeric store type of the item, this object's name, and
            // "androidPaySuccess", the method here that credits the purchase.
            string checkBills = ((int)MHStoreList.checkItemTypes (mGoldStoreItemNode.Id)).ToString ();
            UnityCallAndroid.getInstance().pay(checkBills, this.gameObject.name, "androidPaySuccess");
        }
    }

    public void editorPaySuccess()
    {
        // Gold is stored as a string: "300" plus a Number of "1000" is written back as "1300". No
        // draw count, task or tip is added here.
        PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(mGoldStoreItemNode.Number));
        PlayerInfoData.getInstance.savePlayerInfo();
        // The dialog closes and the game unpauses only after the save.
        MHUIManager.mSharedInstance.mUsePropView.showBuyGoldDialog(false);
		UIManagerOz.SharedInstance.Unpause ();
    }


    public void androidPaySuccess()
    {
        // Umeng is told first, so a non-numeric price, channel or Number throws before any gold is
        // added.
        Umeng.GA.Pay(double.Parse(mGoldStoreItemNode.PriceRMB),System.Int32.Parse(MHConstant.mUMENG_APP_CHANNEL),double.Parse(mGoldStoreItemNode.Number));
        PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(mGoldStoreItemNode.Number));
        PlayerInfoData.getInstance.savePlayerInfo();
        MHUIManager.mSharedInstance.mUsePropView.showBuyGoldDialog(false);
		UIManagerOz.SharedInstance.Unpause ();
    }


    public void iphonePaySuccess()
    {

    }


    //发送订单
    public void sendTo360Order()
    {
        // access_key stays empty until receiveFrom360Order has saved an id.
        string userId = PlayerPrefs.GetString("only_user_id", string.Empty);
        RequestCommand requestCommand = new RequestCommand();
        Header header = new Header()
        {
            access_key = userId,
            reqCode = SendPro.m360_PAY_ID,
            channel = MHConstant.mUMENG_APP_CHANNEL
        };
        requestCommand.header = header;
        //发送请求
        byte[] requestCommandBytes = MHTool.protobufEncode<RequestCommand>(requestCommand);
        RequestCommand requestCommand_local = MHTool.protobufDecode<RequestCommand>(requestCommandBytes);
        // The response is decoded as ResponseQihooBillNo and passed to receiveFrom360Order. The
        // spinner below uses the same request-code key that is used to remove it.
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseQihooBillNo>(requestCommandBytes, this, new HttpRequest.SendEvent(sendTo360Order), new HttpRequest.ReceiveEvent(receiveFrom360Order), MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, requestCommand_local));
        RotateLoadingControl.getInstance.addWithKey(this.gameObject, SendPro.m360_PAY_ID, new Vector3(0, 0, -20));
    }
    public void receiveFrom360Order(System.Object _object)
    {
        // A response of any other type makes the cast yield null, and the next line throws.
        ResponseQihooBillNo responseQihooBillNo = _object as ResponseQihooBillNo;
        mOrder = responseQihooBillNo.qihooBillNo;
        Header header = GameController.SharedInstance.mHeader as Header;
        // The current header's access key is saved, read back, and passed to do360Pay as both user
        // arguments.
        PlayerPrefs.SetString("only_user_id", header.access_key);
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
        string userId = PlayerPrefs.GetString("only_user_id", string.Empty);
        string id = ((int)MHStoreList.checkItemTypes(mGoldStoreItemNode.Id)).ToString();
        UnityCallAndroid.getInstance().do360Pay("金币", id, mGoldStoreItemNode.PriceRMB, userId, userId, mOrder);
    }

    public void sendToCheck360Order()
    {
        // Marks the bill as pending under the item Id before the status request is sent.
        MHUIManager.mSharedInstance.m360OrderTable[mOrder] = mGoldStoreItemNode.Id;
        Umeng.GA.Pay(double.Parse(mGoldStoreItemNode.PriceRMB), System.Int32.Parse(MHConstant.mUMENG_APP_CHANNEL), double.Parse(mGoldStoreItemNode.Number));
        string userId = PlayerPrefs.GetString("only_user_id", string.Empty);
        RequestCommand requestCommand = new RequestCommand();
        Header header = new Header()
        {
            access_key = userId,
            reqCode = SendPro.m360_PAY_ID,
            channel = MHConstant.mUMENG_APP_CHANNEL
        };
        RequestBillStatus requestBillStatus = new RequestBillStatus()
        {
            billNo = mOrder,
        };
        requestCommand.header = header;
        requestCommand.requestBillStatus = requestBillStatus;
        //发送请求
        byte[] requestCommandBytes = MHTool.protobufEncode<RequestCommand>(requestCommand);
        RequestCommand requestCommand_local = MHTool.protobufDecode<RequestCommand>(requestCommandBytes);
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseBillStatus>(requestCommandBytes, this, new HttpRequest.SendEvent(sendToCheck360Order), new HttpRequest.ReceiveEvent(receiveFromCheck360Order), MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, requestCommand_local));
        RotateLoadingControl.getInstance.addWithKey(this.gameObject, SendPro.m360_PAY_ID, new Vector3(0, 0, -20));
    }
    public void receiveFromCheck360Order(System.Object _object)
    {
        ResponseBillStatus responseBillStatus = _object as ResponseBillStatus;
        // Only status "1" removes the bill, saves the table as JSON under "360_order" and credits
        // the gold. Any other status only removes the spinner.
        switch (responseBillStatus.status)
        {
            case "1":
                MHUIManager.mSharedInstance.m360OrderTable.Remove(mOrder);
                string m360_order = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);
                PlayerPrefs.SetString("360_order", m360_order);
                androidPaySuccess();
                break;
            case "0":
                break;
            case "-1":
                break;
            case "-2":
                break;
            default:
                break;
        }
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
    }
}
