/*
 * Dialog for buying revive coins. It bounces in from 0.8 scale, adds 1 or 5 coins depending on the
 * clicked button's name, reports the sale, saves, and hands control back to the revive view.
 */
using UnityEngine;

public class MHUIBuyReviveView : MHGameObject
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable()
	{
		MHAnimate.scaleTo(this.gameObject,null,string.Empty, new Vector3(0.8f,0.8f,1f), new Vector3(1f,1f,1f), 0.5f, UITweener.Method.BounceIn);
	}

	public void buyRevive(GameObject _obj)
	{
		double price = 2;
		int channel = int.Parse (MHConstant.mUMENG_APP_CHANNEL);
		string item = "复活币";
		int count = 1;
		double currencyAmount = 2;

		// Any other button name adds no coins but still reports price 2 and count 1, then
		// continues the revive. currencyAmount stays 2 in every case.
		if (_obj.name.Equals ("Buy1Btn"))
		{
			price = 2;
			count = 1;
			PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + 1);

		}
		else if (_obj.name.Equals ("Buy5Btn"))
		{
			price = 10;
			count = 5;
			PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + 5);

		}
		Umeng.GA.Pay(price,channel,item,count,currencyAmount);
		PlayerInfoData.getInstance.savePlayerInfo ();
		MHUIManager.mSharedInstance.showBuyReviveView (false);
		MHUIManager.mSharedInstance.mReviveView.reviveClick ();
	}
	public void closeView()
	{
		MHUIManager.mSharedInstance.showBuyReviveView (false);
		MHUIManager.mSharedInstance.mReviveView.initView ();
	}
}
