// The host's scene table: each scene's root objects and components, and the list sizes its screens index.
// Nothing else of a scene is written: the engine stand-in fills the rest with placeholders.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>Gives the engine the scene table and the list sizes.</summary>
	public static void Register()
	{
		Engine.Scenes["SplashScene"] = () => Engine.CreateSceneObject("MHUISplashView", typeof(MHUISplashView));
		Engine.Scenes["MovieScene"] = () => Engine.CreateSceneObject("MHMoviePlayer", typeof(MHMoviePlayer));
		Engine.Scenes["LoginScene"] = LoginScene;
		Engine.Scenes["MainScene"] = MainScene;
		// The lists the screens index, as many entries as the data tables and the server give them.
		Engine.ListSizes["MHUISignView.mSignItems"] = 7;	// the server's sign-in board has 7 days
		Engine.ListSizes["MHUIUsePropView.mPropList"] = 3;
		Engine.ListSizes["MHUIPauseGameView.mTaskList"] = 3;
		Engine.ListSizes["MHUIInGameView.mSkillItems"] = 3;
		Engine.ListSizes["MHUILoginView.mBtnAni"] = 4;	// the four buttons that bounce in turn
		Engine.ListSizes["MHUIChooseView.mCheckBoxList"] = 5;	// the five characters
		Engine.ListSizes["MHUINightSkyKitChangeIcon.mList"] = 5;
		Engine.ListSizes["MHUIIntensifyView.mCheckboxList"] = 5;	// the weapon's five levels
		Engine.ListSizes["MHUIIntensifyView.mLabelList"] = 5;
		Engine.ListSizes["MHUIIntensifyView.mStars"] = 5;
		Engine.ListSizes["MHUIIntensifyView.mSkillItems"] = 5;
		Engine.ListSizes["MHUIShopView.mGoldItems"] = 6;	// GoldStore's rows
		Engine.ListSizes["MHUIBuyGoldDialog.mItems"] = 2;
		Engine.ListSizes["MHUINightSkyKitView.mSkillList"] = 3;	// the most effects a wing has
		Engine.ListSizes["MHUILuckdrawDialog.mLuckdrawRewardItem"] = 6;	// six draws
		Engine.ListSizes["MHUIRunPartyView.mItems"] = 5;	// json_run_party's rows
		Engine.ListSizes["MHUIScoreTaskView.mScoreTaskItems"] = 3;
		Engine.ListSizes["MHUIScoreTaskView.mScoreAwardItems"] = 3;
	}

	static void LoginScene()
	{
		MHFirstScreenView view = Engine.CreateSceneObject("MHFirstScreenView", typeof(MHFirstScreenView)).GetComponent<MHFirstScreenView>();
		view.mClickEnterSp.spriteName = "click_enter";
		view.mProgressBar.SetActive(false);
		view.mPlanLab.text = "0%";
		view.mProgressSp.fillAmount = 0f;
	}

	/// <summary>The UI root with MHUIManager and its views, the lobby the only one shown; the game's objects.</summary>
	static void MainScene()
	{
		Engine.CreateSceneObject("TimerController", typeof(TimerController));
		Engine.CreateSceneObject("RotateLoadingControl", typeof(RotateLoadingControl));
		GameObject root = Engine.CreateSceneObject("UI Root", typeof(MHUIManager));
		MHUIManager ui = root.GetComponent<MHUIManager>();
		foreach (Transform child in root.transform)
			child.gameObject.SetActive(child == ui.mLoginView.transform || child == ui.mUICamera.transform || child == ui.mTutorialView.transform);
		// the tutorial's holder stays shown, its overlays hidden until a step shows one
		foreach (Transform overlay in ui.mTutorialView.transform) overlay.gameObject.SetActive(false);
		// the rank lists' scroll views lay out their own grids
		ui.mRankListView.mRankListWeekView.mCenterScrollView.mGrid = ui.mRankListView.mRankListWeekView.mGrid;
		ui.mRankListView.mRankListTotalView.mCenterScrollView.mGrid = ui.mRankListView.mRankListTotalView.mGrid;
		// what a screen shows or hides as one stands under its holder
		Under(ui.mRankListView.mWeekRankObj, ui.mRankListView.mRankListWeekView);
		Under(ui.mSignView.mItemsObj, ui.mSignView.mSignItems.ToArray());
		Under(ui.mTaskView.mDayGridObj, ui.mTaskView.everydayTableView);
		Under(ui.mTaskView.mDayTaskTableList, ui.mTaskView.mDayGridObj.transform, ui.mTaskView.mNetWorkErrorObj.transform);
		Under(ui.mTaskView.mAchieveTaskTableList, ui.mTaskView.achieveTableView);
		Under(ui.mShopView.mGoldView, ui.mShopView.mGoldItems.Select(item => item.transform).ToArray());
		Under(ui.mRunPartyView.mBoxTips, ui.mRunPartyView.mBoxTipsLab);
		Under(ui.mReviveView.mTopPanel, ui.mReviveView.mTaskNameLab, ui.mReviveView.mPlanTxtLab, ui.mReviveView.mProgressSp, ui.mReviveView.mAwardNumberSp, ui.mReviveView.mAwardNumberLab);
		Under(ui.mEggFrenzyShow.mRewardObj, ui.mEggFrenzyShow.mItemSp, ui.mEggFrenzyShow.mContentLab);
		// the buttons whose handlers tell them apart by name
		Buttons(ui.mSignView.mMiddlePanelObj, "Buy1Btn", "Buy10Btn");
		Buttons(ui.mNightSkyKitView.gameObject, "LeftArrowBtn", "RightArrowBtn");
		for (int i = 0; i < ui.mIntensifyView.mCheckboxList.Count; i++) ui.mIntensifyView.mCheckboxList[i].gameObject.name = "Checkbox" + (i + 1);
		MHUIRunPartyView party = ui.mRunPartyView;
		foreach (GameObject box in new[] { party.mBox1, party.mBox2, party.mBox3, party.mBlackBox1, party.mBlackBox2, party.mBlackBox3 }) box.name = box.name.Substring(1);
		Engine.CreateSceneObject("GameController", typeof(GameController));
		GamePlayer player = Engine.CreateSceneObject("GamePlayer", typeof(GamePlayer)).GetComponent<GamePlayer>();
		// the choose and rank screens' cameras are off until their screens show them
		player.mChooseCamera.SetActive(false);
		player.mRankCamera.SetActive(false);
		Engine.CreateSceneObject("UIManagerOz", typeof(UIManagerOz));
		Engine.CreateSceneObject("AudioManager", typeof(AudioManager));
		Engine.CreateSceneObject("GameCamera", typeof(GameCamera));
	}

	static void Under(GameObject holder, params Component[] parts)
	{
		foreach (Component part in parts) part.transform.parent = holder.transform;
	}

	static void Buttons(GameObject screen, params string[] names)
	{
		foreach (string name in names) Engine.CreateSceneObject(name).transform.parent = screen.transform;
	}
}
