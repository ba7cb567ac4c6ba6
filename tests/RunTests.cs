/*
 * Plays runs in MainScene from the lobby's play button. Time passes only through Wait and stepped
 * frames, so the durations below are engine time. The constructor sets the tutorial index to 12,
 * so only the test that deletes that key sees the first-run tutorial. Paid orders go to
 * UnityPlayer.currentActivity, wait in mPending and are granted only when markPaid is called.
 * DieOnAnObstacle places an obstacle one unit ahead of the distance traveled and waits for the
 * collision.
 */
using System.Collections;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>A run from the lobby's play button on MainScene: the prop picker and its buy-gold popup, the HUD with wing skills
/// and the attack, pause, death, revive, the settlement; the first run's tutorial; a confirmed 360 order.</summary>
public class RunTests : LobbyTest
{
	static UnityPlayerActivity Android { get { return UnityPlayer.currentActivity; } }
	static PlayerInfoData Profile { get { return PlayerInfoData.getInstance; } }

	public RunTests() { PlayerPrefs.SetInt("bll_tutorial_index", 12); }

	/// <summary>The lobby's play button; by default the picker's 3 s countdown runs out.</summary>
	void Play(float seconds = 4f)
	{
		// Clearing the pending payments keeps Assert.Single and markPaid about orders made in this
		// run only.
		Android.mPending.Clear();
		mUI.mLoginView.OnPlayClicked();
		Wait(seconds);
	}

	void DieOnAnObstacle()
	{
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.transform.position = new Vector3(0, 0, GameController.SharedInstance.DistanceTraveled + 1f);
		obstacle.AddComponent<Obstacle>();
		// 1.5 s lets the collision and the death play out before the caller asserts.
		Wait(1.5f);
	}

	[Fact]
	public void ThePlayButtonOpensThePropPickerWhoseBuyGoldPopupGrantsGoldOncePaid()
	{
		LoadMainScene();
		// 1.5 s ends before the picker's countdown, so the picker is still open.
		Play(1.5f);
		MHUIUsePropView picker = mUI.mUsePropView;
		Assert.True(picker.gameObject.activeSelf);
		Assert.Equal("收集500金币", picker.mTaskTxtLab.text);
		MHUIUsePropItem slot = picker.mPropList.Find(p => p.mInitialPropNode.Id == "1001");
		Assert.Equal("double_coin", slot.mPropNameSp.spriteName);
		Assert.Equal("300", slot.mCostOrLessLab.text);

		// With 0 gold, tapping the 300-gold prop opens the buy-gold dialog and pauses the game.
		slot.onBtnClick();
		Assert.True(GameController.SharedInstance.IsPaused);
		MHUIBuyGoldItem pack = mUI.mBuyGoldDialog.mItems[0];
		Assert.Equal("4500", pack.mGoldNumberLab.text);
		pack.buyGold();
		// The purchase is only queued: 4 s later the picker is still open and the gold is
		// unchanged.
		Wait(4f);
		Assert.True(picker.gameObject.activeSelf);
		Assert.Equal("0", Saved().gold);
		// markPaid completes the queued order, which grants 4500 gold and unpauses the game.
		Android.markPaid();
		Assert.Equal("4500", Saved().gold);
		Assert.False(GameController.SharedInstance.IsPaused);
		slot.onBtnClick();
		Assert.False(picker.gameObject.activeSelf);
		// The second tap buys the prop: 4500 − 300 = 4200 gold, and the double-coin factor becomes
		// 2.
		Assert.Equal(2, mUI.mInGameView.mDoubleCoin);
		Assert.Equal("4200", Saved().gold);
	}

	[Fact]
	public void ARunMovesTheHudStandsStillWhilePausedAndEndsInTheReviveView()
	{
		LoadMainScene();
		Play();
		MHUIInGameView hud = mUI.mInGameView;
		Assert.False(mUI.mUsePropView.gameObject.activeSelf);
		Assert.True(hud.mMeter > 30);
		Assert.Equal(hud.mTotalScore.ToString(), hud.mMeterLab.text);

		hud.pauseGame();
		Assert.Equal("跑3局", mUI.mPauseGameView.mTaskList[1].transform.Find("Content").GetComponent<UILabel>().text);
		// While paused, a second of stepped time leaves the meter where it was.
		int meter = hud.mMeter;
		Wait(1f);
		Assert.Equal(meter, hud.mMeter);
		// Escape closes the pause view, and the meter moves on from where it stopped.
		Input.PressKey(KeyCode.Escape);
		Wait(0.5f);
		Assert.False(mUI.mPauseGameView.gameObject.activeSelf);
		Assert.True(hud.mMeter > meter);

		DieOnAnObstacle();
		Assert.True(GameController.SharedInstance.IsGameOver);
		Assert.True(mUI.mReviveView.gameObject.activeSelf);
		// The meter also stands still while the revive view is open.
		meter = hud.mMeter;
		Wait(1f);
		Assert.Equal(meter, hud.mMeter);
	}

	[Fact]
	public void ACoinRevivesAndAPaidReviveRevivesOnlyOnceATestMarksItPaid()
	{
		LoadMainScene();
		// With one coin, the first revive uses it and leaves "0".
		Profile.mPlayerInfoNode.resurrectionCoin = "1";
		Play();
		DieOnAnObstacle();
		MHUIReviveView revive = mUI.mReviveView;
		Assert.Equal("1", revive.mReviveCoinNumberLab.text);
		revive.reviveClick();
		Assert.False(GamePlayer.SharedInstance.IsDead);
		Assert.Equal("0", Profile.mPlayerInfoNode.resurrectionCoin);

		DieOnAnObstacle();
		// With no coins left, the paid button shows. An unpaid order keeps the player dead without
		// moving on to the settlement, even after 7 s.
		Assert.True(revive.mReviveCostRmbBtn.activeSelf);
		revive.reviveClick();
		Wait(7f);
		Assert.True(GamePlayer.SharedInstance.IsDead);
		Assert.False(mUI.mSettlementView.gameObject.activeSelf);
		Assert.Single(Android.mPending);
		// Payment revives the player and the run goes on moving.
		Android.markPaid();
		Assert.False(GamePlayer.SharedInstance.IsDead);
		Assert.False(GameController.SharedInstance.IsGameOver);
		float distance = GameController.SharedInstance.DistanceTraveled;
		Wait(0.5f);
		Assert.True(GameController.SharedInstance.DistanceTraveled > distance);
	}

	[Fact]
	public void TheSettlementShowsTheRunUploadsItsScoreAndReplaysOrGoesBackToTheLobby()
	{
		LoadMainScene();
		Play();
		DieOnAnObstacle();
		MHUIInGameView hud = mUI.mInGameView;
		int score = hud.mTotalScore;
		// 6.5 s lets the revive view run out into the settlement.
		Wait(6.5f);
		MHUISettlementView end = mUI.mSettlementView;
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal(hud.mMeter.ToString(), end.mMeterLab.text);
		string digits = "";
		// The score is drawn as digit sprites, so their names read in child order spell the score.
		foreach (Transform digit in end.mTotalScore.transform) digits += digit.GetComponent<UISprite>().spriteName;
		Assert.Equal(score.ToString(), digits);
		Assert.Equal(score.ToString(), Saved().highScores);
		Assert.Equal("1", ((Hashtable)Profile.mPlayerInfoNode.activity["7011"])["Goal"]);
		// The rank reply shows the uploaded best score once the settlement has sent it.
		mUI.mRankListView.sendToRank();
		WaitFor(() => mUI.mRankListView.mMyRankInfo.summary_best_score == score.ToString());

		end.OnPlayClicked();
		// Replaying resets the meter to 0 and reopens the prop picker.
		Assert.Equal(0, hud.mMeter);
		Assert.True(mUI.mUsePropView.gameObject.activeSelf);
		Wait(4f);
		Assert.True(hud.mMeter > 30);
		// A second run has a single attack component, not one from each run.
		Assert.Single(GamePlayer.SharedInstance.GetComponents<AttackBehaviour>());
		DieOnAnObstacle();
		Wait(6.5f);
		end.back();
		Wait(3f);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
		Assert.False(end.gameObject.activeSelf);
		Assert.False(hud.gameObject.activeSelf);
	}

	[Fact]
	public void ARunLeftAloneDiesAtTheFirstObstacleItsWeaponCantBreakAndTheSettlementUploadsTheScore()
	{
		LoadMainScene();
		Play();
		GameController game = GameController.SharedInstance;
		// The run is left alone for up to 100 s of stepped time until it ends by itself.
		for (int i = 0; i < 100 && !game.IsGameOver; i++) Wait(1f);
		// The killer is an unbroken obstacle at or behind the player. Its positive attack level is
		// above the default weapon level of "0".
		Obstacle killer = game.mObstacles.Find(o => !o.mIsBroken && o.getTransform.position.z <= game.DistanceTraveled);
		Assert.True(killer.mAttackLevel > 0);
		Assert.True(mUI.mReviveView.gameObject.activeSelf);
		int score = mUI.mInGameView.mTotalScore;
		Wait(6.5f);
		Assert.True(mUI.mSettlementView.gameObject.activeSelf);
		mUI.mRankListView.sendToRank();
		WaitFor(() => mUI.mRankListView.mMyRankInfo.summary_best_score == score.ToString());
	}

	[Fact]
	public void AMovePassesTheNearestObstacleInSight()
	{
		LoadMainScene();
		Play();
		GameController game = GameController.SharedInstance;
		WaitFor(() => game.mObstacles.Count > 0);
		Obstacle obstacle = game.mObstacles[0];
		// One move, then 5 s: the player is past the obstacle, alive, and has broken none.
		Input.PressKey(KeyCode.UpArrow);
		Wait(5f);
		Assert.True(game.DistanceTraveled > obstacle.getTransform.position.z);
		Assert.False(GamePlayer.SharedInstance.Dying || game.IsGameOver);
		Assert.Equal(0, mUI.mInGameView.mObstacle);
	}

	[Fact]
	public void TheAttackBreaksOnlyAnObstacleWhoseAttackLevelTheWeaponLevelReaches()
	{
		LoadMainScene();
		(Profile.mPlayerInfoNode.characterInfo["5000"] as Hashtable)["weaponLv"] = "2";
		Play();
		for (int level = 2; level <= 3; level++)
		{
			GameObject obstacle = new GameObject("Obstacle");
			obstacle.transform.position = new Vector3(0, 0, GameController.SharedInstance.DistanceTraveled + 20f - 5 * level);
			obstacle.AddComponent<Obstacle>().mAttackLevel = level;
			Wait(level - 1);
		}
		Assert.Equal(1, mUI.mInGameView.mObstacle);
		Assert.True(GamePlayer.SharedInstance.IsDead);
	}

	[Fact]
	public void AWingBoundCharacterRunsWithItsSkillsAndAttackAndLosesThemOnQuitting()
	{
		LoadMainScene();
		// Binding wing 1104 to the current character gives the run its skill components, a
		// coin-score factor of 2, and an attack.
		Hashtable wing = Profile.mPlayerInfoNode.wings["1104"] as Hashtable;
		wing["Have"] = "1";
		wing["BindingId"] = Profile.mPlayerInfoNode.characterID;
		Play();
		GamePlayer player = GamePlayer.SharedInstance;
		Assert.NotNull(player.GetComponent<SkillMoreCoinScoreAdd>());
		Assert.NotNull(player.GetComponent<SkillMagnet>());
		Assert.Equal(2, mUI.mInGameView.mCoinScoreAdd);
		int broken = mUI.mInGameView.mObstacle;
		GameObject obstacle = new GameObject("Obstacle");
		// The obstacle is 15 ahead; one second later it is broken and the player has not died.
		obstacle.transform.position = new Vector3(0, 0, GameController.SharedInstance.DistanceTraveled + 15f);
		obstacle.AddComponent<Obstacle>();
		Wait(1f);
		Assert.Equal(broken + 1, mUI.mInGameView.mObstacle);
		Assert.False(player.Dying || player.IsDead);

		// Quitting from the pause view returns to the lobby and removes the skills, the attack and
		// the coin-score factor.
		mUI.mInGameView.pauseGame();
		mUI.mPauseGameView.exitGame();
		Wait(3f);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
		Assert.Equal(0, mUI.mInGameView.mCoinScoreAdd);
		Assert.Null(player.GetComponent<SkillBase>());
		Assert.Null(player.GetComponent<AttackBehaviour>());
	}

	[Fact]
	public void AfterARestartTheLobbysModelWearsTheWingBoundToTheChosenCharacter()
	{
		LoadMainScene();
		(Profile.mPlayerInfoNode.wings["1104"] as Hashtable)["BindingId"] = "5000";
		Profile.savePlayerInfo();
		Application.LoadLevel("MainScene");
		Wait(1f);
		Assert.Equal(1, GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.childCount);
	}

	[Fact]
	public void ANewPlayersFirstRunShowsTheHintsThenTutorialStep7()
	{
		// With the tutorial index gone, the first run shows the hints. After 22 s the index is 7,
		// the gold is 5000, and the game is paused on step 1.
		PlayerPrefs.DeleteKey("bll_tutorial_index");
		LoadMainScene();
		Play();
		Assert.NotNull(mUI.mInGameView.mTutorialObj.GetComponentInChildren<MHUISwfLoad>());
		Wait(22f);
		Assert.Equal(7, PlayerPrefs.GetInt("bll_tutorial_index", -1));
		Assert.Equal("5000", Saved().gold);
		Assert.True(GameController.SharedInstance.IsPaused);
		Assert.True(mUI.mTutorialView.mTutorial_1.mStep1.activeInHierarchy);
	}

	[Fact]
	public void AConfirmed360OrderGrantsWhatItBought()
	{
		LoadMainScene();
		// Gold and draws are read first so that only this order's gain is asserted.
		int gold = int.Parse(Profile.mPlayerInfoNode.gold), draws = int.Parse(Profile.mPlayerInfoNode.luckDrawCount);
		// 3003: 7000 gold and one draw
		mUI.m360OrderTable["bill1"] = "3003";
		mUI.mOrder = "bill1";
		// Status "1" confirms the current order "bill1". Its goods are granted and the stored
		// order list is left empty.
		mUI.receiveFromCheck360Order(new com.cysato.game.balala3d.protoc.ResponseBillStatus { status = "1" });
		Assert.Equal(gold + 7000, int.Parse(Saved().gold));
		Assert.Equal(draws + 1, int.Parse(Profile.mPlayerInfoNode.luckDrawCount));
		Assert.Equal("{}", PlayerPrefs.GetString("360_order", string.Empty));
	}
}
