/*
 * Activity menu screen. It refreshes the gold label each time it is enabled and adds a starblink
 * effect once. Escape on Android returns to the login view. It opens the egg-frenzy view directly,
 * or the shop through a cutscene.
 */
using UnityEngine;

public class MHUIActivityView : MHGameObject
{
	public MHUIEggFrenzyView mEggFrenzyView;
	
	public UILabel mCoinLabel;
	private MHUISwfLoad mSwfLoad;
	
	// Use this for initialization
	void Start ()
	{
		if (mSwfLoad == null) {
			mSwfLoad = MHWidget.addChild<MHUISwfLoad> (this.gameObject);
			mSwfLoad.name = "starblink";
			mSwfLoad.transform.localPosition = new Vector3 (48, 507, -10);
			mSwfLoad.loadStartblink ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape is checked only when running on Android.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
			back ();
		}
	}
	
	void OnEnable ()
	{
		initView ();
	}
	
	void OnDisable ()
	{

	}
	
	public void initView ()
	{
		mCoinLabel.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
	}
	
	public void back ()
	{
		MHUIManager.mSharedInstance.showActivityView (false);
		MHUIManager.mSharedInstance.showLoginView (true);
	}
	
	public void showTurnoverActivity ()
	{
		if (mEggFrenzyView != null) {
			// The UI state is switched before the egg-frenzy view is activated and initialised.
			MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.EggFrenzyView;
			NGUITools.SetActive (mEggFrenzyView.gameObject, true);
			mEggFrenzyView.showActivity ();
			mEggFrenzyView.init ();
		}
	}
	
	
	public void showShopView ()
	{
		// The cutscene calls openShopView on this object by name. That method closes this view,
		// opens the shop on its gold page, and then hides the cutscene.
		MHUIManager.mSharedInstance.showCutscenesView (true, this.gameObject, "openShopView");
	}
	
	public void openShopView ()
	{
		MHUIManager.mSharedInstance.showActivityView (false);
		MHUIManager.mSharedInstance.showShopView (true);
		MHUIManager.mSharedInstance.mShopView.showGoldView ();
		MHUIManager.mSharedInstance.mShopView.InitShowGold ();
		MHUIManager.mSharedInstance.showCutscenesView (false, null, string.Empty);
	}
}
