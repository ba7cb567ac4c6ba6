/*
 * Exercises the lobby of a loaded MainScene and the dialogs over it: badges and button animation,
 * settings, sign board, notice, first charge pack, task tabs, tutorial steps, and the gold and
 * reward tips. Tests act through view methods, SendMessage or Type, and move time with Engine.Step
 * or Wait. They check labels, sprite names, active flags, PlayerPrefs and the node Saved returns.
 * Several stop the server and load the scene again to see what the first load left behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>The lobby and the screens over it, through MainScene as the start loads it.</summary>
public class LobbyJobsTests : LobbyTest
{
	[Fact]
	public void TheLobbySlidesInWithItsBadgesAnimatesItsButtonsInTurnAndBackExits()
	{
		Environment.SetEnvironmentVariable("GAME_APP_CHANNEL", "7");
		// The channel is set only while the scene loads and is cleared in finally, so later tests
		// start without it; with channel 7 the double-coin badge is expected.
		try { LoadMainScene(); } finally { Environment.SetEnvironmentVariable("GAME_APP_CHANNEL", null); }
		MHUILoginView lobby = mUI.mLoginView;
		Assert.Equal(new Vector3(-45, 330, 0), lobby.mLogo.transform.localPosition);
		Assert.False(lobby.mTipsObj.activeSelf);
		Assert.True(lobby.mDoubelCoinObj.activeSelf);
		lobby.viewMoreGames();
		Assert.Equal(1, UnityPlayer.currentActivity.mMoreGamesShown);
		Assert.True(lobby.mMoreGameBtn.activeSelf);

		// 6003: run 3 times
		TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "10", 3);
		PlayerInfoData.getInstance.mPlayerInfoNode.gradeLv = "2";
		// Showing the lobby again picks up the finished task and the new grade: the tips badge
		// appears, and grade 2 gives sprite grade_2.
		mUI.showLoginView(true);
		Assert.True(lobby.mTipsObj.activeSelf);
		Assert.Equal("grade_2", lobby.mGradeSp.spriteName);

		// one button bounces each 5 s, 0 to 3 in turn
		List<int> order = new List<int>();
		for (int f = 0; f < 1000 && order.Count < 6; f++)
		{
			Engine.Step(Program.FrameTime);
			int i = lobby.mBtnAni.FindIndex(b => b.transform.localScale.x < 1f);
			if (i >= 0) { order.Add(i); Wait(1f); }
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, order);

		Input.PressKey(KeyCode.Escape);
		Engine.Step(Program.FrameTime);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void SettingsSaveTheMusicAndSoundSwitchesAndSetTheVolumes()
	{
		LoadMainScene();
		Open("showSetting");
		MHUISettingView view = mUI.mSettingView;
		Assert.Equal("open_btn", view.mMusicOnOrOffSp.spriteName);
		view.isOpenMusic();
		view.isOpenSound();
		Assert.Equal(0f, AudioManager.SharedInstance.mMusicPlayVolume);
		Assert.Equal(0f, AudioManager.SharedInstance.SoundVolume);
		view.back();
		Assert.False(view.gameObject.activeSelf);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);

		// Loading again checks that the choices were kept: music volume stays 0, the sound sprite
		// shows off, and turning music on stores the string true beside sound's false.
		LoadMainScene();
		Assert.Equal(0f, AudioManager.SharedInstance.mMusicPlayVolume);
		Open("showSetting");
		Assert.Equal("close_btn", mUI.mSettingView.mSoundOnOrOffSp.spriteName);
		mUI.mSettingView.isOpenMusic();
		Assert.Equal("true", PlayerPrefs.GetString("music_state", ""));
		Assert.Equal("false", PlayerPrefs.GetString("sound_state", ""));
	}

	/// <summary>
	/// Day 2 sends signed, the make-up path, and other days send collect. The wait ends only when
	/// mCheckInfo refers to a different list than before, so the reply must assign a new list
	/// rather than change the old one.
	/// </summary>
	void Claim(int day)
	{
		List<com.cysato.game.balala3d.protoc.CheckInfo> before = mUI.mCheckInfo;
		mUI.mSignView.mSignItems[day - 1].SendMessage(day == 2 ? "signed" : "collect");
		WaitFor(() => mUI.mCheckInfo != before);
	}

	[Fact]
	public void TheSignBoardClaimsTodayMakesUpAMissedDayWithACardAndSellsCards()
	{
		LoadMainScene();
		MHUISignView sign = mUI.mSignView;
		Assert.True(sign.gameObject.activeSelf);
		Assert.Equal("x300", sign.mSignItems[0].mNumberLab.text);
		Claim(1);
		Assert.Equal("300", Saved().gold);
		Assert.False(sign.gameObject.activeSelf);

		// Two days later, after a stop and reload, day 2 is one missed day.
		mNow = mNow.AddDays(2);
		mServer.Stop();
		LoadMainScene();
		sign = mUI.mSignView;
		Assert.Equal("1天", sign.mCanBuqianDaysLable.text);
		sign.mSignItems[1].signed();
		Assert.True(mUI.mRetroactiveCardDialog.activeSelf);
		// A card costs 500: the 300 from day 1 is not enough and brings up the tip, while at 500
		// the purchase leaves 0 gold and one card.
		Type("send mSignView buySignCard Buy1Btn");
		Assert.Equal("金币不足！是否前往商城购买？", mUI.mGameTipsView.mContentLab.text);
		mUI.mGameTipsView.closeDialog();
		PlayerInfoData.getInstance.mPlayerInfoNode.gold = "500";
		Type("send mSignView buySignCard Buy1Btn");
		Assert.Equal("1张", sign.mSurplusBuqianCardsLable.text);
		Assert.Equal("0", Saved().gold);
		mUI.showRetroactiveCardDialog(false);
		// Making up day 2 spends the card, gives the item check type 1 and grants one fragment;
		// the board stays open until back.
		Claim(2);
		Assert.Equal("1", sign.mSignItems[1].mCheckType);
		Assert.Equal("0", Saved().signCardCount);
		Assert.Equal("1", PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment);
		Assert.True(sign.gameObject.activeSelf);
		Wait(1f);
		sign.back();
		Assert.False(sign.gameObject.activeSelf);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
	}

	[Fact]
	public void WithNothingToClaimTheLobbyOpensTheNoticeBoard()
	{
		MHConstant.mANDROID_NOTICE_URL = MHConstant.mSERVER_URL + "notice.html";
		LoadMainScene();
		Assert.False(mUI.mNoticeView.gameObject.activeSelf);
		Claim(1);
		mServer.Stop();
		// With day 1 already claimed, the reload has nothing to claim and opens the notice instead
		// of the sign board.
		LoadMainScene();
		MHUINoticeView notice = mUI.mNoticeView;
		Assert.True(notice.mUniWebView.mIsShowing);
		Assert.Equal(MHConstant.mANDROID_NOTICE_URL, notice.mUniWebView.url);
		notice.closeNotice();
		Assert.False(notice.gameObject.activeSelf);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
	}

	[Fact]
	public void TheFirstChargePackGrantsItsGiftsOnlyOnceTheAndroidPaymentIsPaid()
	{
		LoadMainScene();
		UnityPlayerActivity android = UnityPlayer.currentActivity;
		android.mPending.Clear();
		Open("showFirstCharge");
		mUI.mFirstChargeDialog.buyFirstCharge();
		Wait(1f);
		Assert.Equal("0", Saved().gold);
		Assert.True(mUI.mLoginView.mFirstChargeBtn.activeSelf);
		android.markPaid();
		UIInfo.PlayerInfoNode node = Saved();
		Assert.Equal("10888", node.gold);
		Assert.Equal("2", node.signCardCount);
		Assert.Equal("2", node.resurrectionCoin);
		Assert.Equal("8", node.youleFragment);
		// Only the sum of angel and devil wings is checked: three in all.
		Assert.Equal(3, int.Parse(node.angelWings) + int.Parse(node.devilWings));
		Assert.Equal("1", node.buyFirstCharge);
		Assert.False(mUI.mLoginView.mFirstChargeBtn.activeSelf);
		Assert.False(mUI.mFirstChargeDialog.gameObject.activeSelf);
	}

	static string Row(TaskTableView list, string id) { return list.transform.Find(id).GetComponent<UILabel>().text; }

	[Fact]
	public void TheTaskTabsShowTheTasksAndAFinishedIntegralTaskGivesItsGradeAndAwards()
	{
		LoadMainScene();
		// Runs the rest under a culture with a decimal comma, so the game's number formatting and
		// parsing are tried under it; the end sets the invariant culture back.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");	// a decimal comma
		TaskControl tasks = TaskControl.getInstance;
		tasks.updateTask(TaskInfo.Category.Day, "10", 3);
		// integral task 1: a run of 3000, 2000 gold, 3 boosts
		tasks.updateTask(TaskInfo.Category.Score, "17", 3000);
		tasks.updateTask(TaskInfo.Category.Score, "1", 2000);
		tasks.updateTask(TaskInfo.Category.Score, "8", 3);
		Open("showTask");
		MHUITaskView view = mUI.mTaskView;
		Assert.Equal("跑3局 3/3", Row(view.everydayTableView, "6003"));
		Assert.Equal("finish", view.everydayTableView.transform.Find("6003/State").GetComponent<UISprite>().spriteName);
		view.ShowAhieveTaskView();
		Assert.Equal("冲过500个障碍 0/500", Row(view.achieveTableView, "6101"));

		// With integral task 1 done, opening its tab raises the grade to 1, which gives 1000 gold
		// and a 5% settlement bonus.
		view.ShowIntegralTaskView();
		MHUIGradeDialog grade = mUI.mGradeDialog;
		Assert.True(grade.gameObject.activeSelf);
		Assert.Equal("x1000", grade.mAwardLab2.text);
		Assert.Equal("结算+5%", grade.mAwardLab1.text);
		Assert.Equal("1000", view.mGoldNum.text);
		Assert.Equal("1", Saved().gradeLv);
		grade.closeDialog();
		Assert.False(grade.gameObject.activeSelf);
		// Task 1's own awards add 500 gold on top of the grade's 1000, a sign card and a
		// resurrection coin, and the integral task moves on to 2.
		view.mMHUIScoreTaskView.giveAward();
		UIInfo.PlayerInfoNode node = Saved();
		Assert.Equal("1500", node.gold);
		Assert.Equal("1", node.signCardCount);
		Assert.Equal("1", node.resurrectionCoin);
		Assert.Equal("2", node.integralTask["Id"]);
		Assert.Equal("单局跑1000米", view.mMHUIScoreTaskView.mScoreTaskItems[0].mIntroLab.text);
		Assert.False(grade.gameObject.activeSelf);

		view.back();
		Assert.False(view.gameObject.activeSelf);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
		Assert.Equal("grade_1", mUI.mLoginView.mGradeSp.spriteName);
		// A run worth 1000 gold saves 2550: 1500 plus 1000 plus the grade's 5% of 1000, which is
		// 50.
		mUI.mSettlementView.initView(0, 1000, 10, 0);
		Assert.Equal("2550", Saved().gold);
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
	}

	[Fact]
	public void TheLobbyLeadsTutorialSteps7To11()
	{
		// The saved index starts the tutorial at step 7, and the sign board is expected to stay
		// closed.
		PlayerPrefs.SetInt("bll_tutorial_index", 7);
		LoadMainScene();
		TutorialView tutorial = mUI.mTutorialView;
		Assert.True(tutorial.mTutorial_1.mStep2.activeInHierarchy);
		Assert.False(mUI.mSignView.gameObject.activeSelf);
		// the first run's gift
		PlayerInfoData.getInstance.mPlayerInfoNode.gold = "5000";
		tutorial.mTutorial_1.step2();
		Assert.True(mUI.mShopView.mPropView.gameObject.activeInHierarchy);
		Assert.True(tutorial.mTutorial_1.mStep3.activeInHierarchy);
		Assert.Equal(8, PlayerPrefs.GetInt("bll_tutorial_index", -1));
		// Step 3 buys store item 4006 to level 1 with the 5000 gold just given, leaving 0.
		tutorial.mTutorial_1.step3();
		Assert.False(tutorial.mTutorial_1.gameObject.activeSelf);
		UIInfo.PlayerInfoNode node = Saved();
		Assert.Equal("0", node.gold);
		Assert.Equal("1", (node.store["4006"] as Hashtable)["Level"].ToString());
		mUI.mShopView.back();
		Wait(3f);
		Assert.True(tutorial.mTutorial_2.mStep1.activeInHierarchy);

		PlayerPrefs.SetInt("bll_tutorial_index", 10);
		(PlayerInfoData.getInstance.mPlayerInfoNode.wings["1104"] as Hashtable)["Have"] = "1";
		mUI.showLoginView(true);
		Assert.True(tutorial.mTutorial_4.mStep2.activeInHierarchy);

		PlayerPrefs.SetInt("bll_tutorial_index", 11);
		Open("showTask");
		Assert.True(mUI.mTaskView.mMHUIScoreTaskView.gameObject.activeSelf);
		mUI.mGradeDialog.closeDialog();
		// At index 11, closing the grade dialog over the task view opens tutorial 5 and moves the
		// index to 12.
		Assert.True(tutorial.mTutorial_5.mStep1.activeInHierarchy);
		Assert.Equal(12, PlayerPrefs.GetInt("bll_tutorial_index", -1));
		Assert.Equal("1", Saved().gradeLv);
	}

	[Fact]
	public void TheGoldTipLeadsToTheShopAndBackAndTheRewardTipFadesAway()
	{
		LoadMainScene();
		MHUISignView sign = mUI.mSignView;
		// The object's name selects the ten-card purchase; without enough gold it opens the gold
		// tip.
		GameObject buy10 = new GameObject("Buy10Btn");
		sign.buySignCard(buy10);
		MHUIGameTipsView tips = mUI.mGameTipsView;
		Assert.True(tips.gameObject.activeSelf);
		tips.goToStore();
		Assert.False(tips.gameObject.activeSelf);
		Assert.False(sign.gameObject.activeSelf);
		Assert.True(mUI.mShopView.gameObject.activeSelf);
		mUI.mShopView.back();
		Wait(3f);
		Assert.True(sign.gameObject.activeSelf);

		PlayerInfoData.getInstance.mPlayerInfoNode.gold = "4500";
		// At 4500 gold ten cards are bought; the reward tip's background has an x scale of 270,
		// and the tip is gone 2.5 s later.
		sign.buySignCard(buy10);
		Assert.Equal("10", Saved().signCardCount);
		MHUIRewardsTips reward = mUI.mRewardsTips;
		Assert.Equal("[00ff00]购买成功！", reward.mTipsLab.text);
		Assert.Equal(270f, reward.mBgSp.transform.localScale.x);
		Wait(2.5f);
		Assert.False(reward.gameObject.activeSelf);
	}
}
