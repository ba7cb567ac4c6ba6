/*
 * Shows a tip with the given text and offers a jump to the store. goToStore always closes the tip
 * first. It then reads the manager's current selection state to close the screen underneath and
 * open the shop, usually on its gold page.
 */
using UnityEngine;

public class MHUIGameTipsView : MHGameObject {

	public UILabel mContentLab;

	// Use this for initialization
	void Start () 
	{

		
	}
	
	// Update is called once per frame
	void Update () 
	{

	
	}

	/// <summary>
	/// If no label is assigned, the text is simply not shown.
	/// </summary>
	public void init(string _text)
	{
		if (mContentLab != null) {
		
			mContentLab.text = _text;
		}
	}

	public void closeDialog() 
	{

		MHUIManager.mSharedInstance.showGameTipsView(false);
		
	}

	public void goToStore()
	{		

		MHUIManager.mSharedInstance.showGameTipsView(false);

		// The cases differ mainly in which view gets closed. NightSkyKitView opens the prop page
		// instead of the gold page, and ShopView only switches pages because the shop is already
		// open. SignView also closes the login view and the retroactive card dialog. UsePropView,
		// LoginView, SettingView, SettlementView, LuckTurnTableView and any state without a case
		// only close the tip.
		switch (MHUIManager.mSharedInstance.mUISelectState)
		{
		case MHUIManager.UISelectState.ActivityView:
			
			MHUIManager.mSharedInstance.showActivityView(false);
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showGoldView();

			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
			
		case MHUIManager.UISelectState.ChooseView:
			
			MHUIManager.mSharedInstance.showChooseView(false);
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showGoldView();

			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
			
		case MHUIManager.UISelectState.UsePropView:

			break;
			
		case MHUIManager.UISelectState.IntensifyView:

			MHUIManager.mSharedInstance.showIntensifyView(false);
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showGoldView();

			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
			
		case MHUIManager.UISelectState.LoginView:
			
			break;
			
		case MHUIManager.UISelectState.SettingView:
			
			break;
			
		case MHUIManager.UISelectState.SettlementView:
			
			break;
			
		case MHUIManager.UISelectState.ShopView:

			MHUIManager.mSharedInstance.mShopView.showGoldView();

			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
			
		case MHUIManager.UISelectState.SignView:

			MHUIManager.mSharedInstance.showLoginView(false);

			MHUIManager.mSharedInstance.showSignView(false);

			MHUIManager.mSharedInstance.showRetroactiveCardDialog(false);
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showGoldView();

			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
			
		case MHUIManager.UISelectState.TaskView:

			MHUIManager.mSharedInstance.showTaskView(false);			
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showGoldView();
			
			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;

		case MHUIManager.UISelectState.NightSkyKitView:

			MHUIManager.mSharedInstance.showNightSkyKitView(false);
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showPropView();

			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
			
		case MHUIManager.UISelectState.LuckTurnTableView:
			
			break;
			
		case MHUIManager.UISelectState.EggFrenzyView:

			// EggFrenzyView closes the activity view, the same as ActivityView does.
			MHUIManager.mSharedInstance.showActivityView(false);
			
			MHUIManager.mSharedInstance.showShopView(true);

			MHUIManager.mSharedInstance.mShopView.showGoldView();
			
			MHUIManager.mSharedInstance.mShopView.InitShowGold();
			
			break;
		}
	}
}
