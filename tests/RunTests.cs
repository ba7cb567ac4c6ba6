using System.Collections;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>A run from the lobby's play button: the HUD, pause, death and a paid revive, wing skills, the first run's tutorial; a confirmed 360 order.</summary>
public class RunTests : GameTest
{
	MHUIManager mUI;

	/// <summary>The UI root with its views hidden, and the run's objects; one frame runs MHUIManager.Start.</summary>
	void BuildScene(int tutorialIndex)
	{
		PlayerPrefs.SetInt("bll_tutorial_index", tutorialIndex);
		Engine.ListSizes["MHUIUsePropView.mPropList"] = 3;
		Engine.ListSizes["MHUIPauseGameView.mTaskList"] = 3;
		Engine.ListSizes["MHUIInGameView.mSkillItems"] = 3;
		Engine.BuildScene(() =>
		{
			GameObject root = Engine.CreateSceneObject("UI Root", typeof(MHUIManager));
			foreach (Transform view in root.transform) view.gameObject.SetActive(false);
			Engine.CreateSceneObject("GameController", typeof(GameController));
			Engine.CreateSceneObject("GamePlayer", typeof(GamePlayer));
			Engine.CreateSceneObject("UIManagerOz", typeof(UIManagerOz));
		});
		mUI = MHUIManager.mSharedInstance;
		Engine.Step(Program.FrameTime);
	}

	void DieOnAnObstacle()
	{
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.transform.position = new Vector3(0, 0, GameController.SharedInstance.DistanceTraveled + 1f);
		obstacle.AddComponent<Obstacle>();
		Wait(1.5f);
	}

	[Fact]
	public void ARunMovesTheHudEachFrameStandsStillWhilePausedAndEndsInTheReviveView()
	{
		BuildScene(12);
		UIManagerOz.SharedInstance.OnPlayClicked();
		MHUIInGameView hud = mUI.mInGameView;
		Assert.True(hud.gameObject.activeSelf);
		Wait(1f);
		int meter = hud.mMeter;
		Assert.InRange(meter, 9, 11);
		Assert.Equal(hud.mTotalScore.ToString(), hud.mMeterLab.text);
		Assert.True(hud.mTotalScore >= meter);

		hud.pauseGame();
		Assert.True(mUI.mPauseGameView.gameObject.activeSelf);
		Wait(1f);
		Assert.Equal(meter, hud.mMeter);
		mUI.mPauseGameView.continueGame();
		Wait(0.5f);
		Assert.True(hud.mMeter > meter);

		DieOnAnObstacle();
		Assert.True(GamePlayer.SharedInstance.IsDead);
		Assert.True(GameController.SharedInstance.IsGameOver);
		Assert.True(mUI.mReviveView.gameObject.activeSelf);
		meter = hud.mMeter;
		Wait(1f);
		Assert.Equal(meter, hud.mMeter);
	}

	[Fact]
	public void APaidReviveRevivesOnlyOnceATestMarksThePaymentPaid()
	{
		BuildScene(12);
		UIManagerOz.SharedInstance.OnPlayClicked();
		Wait(0.5f);
		DieOnAnObstacle();
		UnityPlayerActivity android = UnityPlayer.currentActivity;
		android.mPending.Clear();
		mUI.mReviveView.reviveClick();
		Wait(1f);
		Assert.True(GamePlayer.SharedInstance.IsDead);
		Assert.Single(android.mPending);

		android.markPaid();
		Assert.False(GamePlayer.SharedInstance.IsDead);
		Assert.False(GameController.SharedInstance.IsGameOver);
		float distance = GameController.SharedInstance.DistanceTraveled;
		Wait(0.5f);
		Assert.True(GameController.SharedInstance.DistanceTraveled > distance);
	}

	[Fact]
	public void ACharacterBoundToAWingGetsItsSkillsAtRunStartAndLosesThemAtRunEnd()
	{
		BuildScene(12);
		Hashtable wing = PlayerInfoData.getInstance.mPlayerInfoNode.wings["1104"] as Hashtable;
		wing["Have"] = "1";
		wing["BindingId"] = PlayerInfoData.getInstance.mPlayerInfoNode.characterID;
		UIManagerOz.SharedInstance.OnPlayClicked();
		GamePlayer player = GamePlayer.SharedInstance;
		Assert.NotNull(player.GetComponent<SkillMoreCoinScoreAdd>());
		Assert.NotNull(player.GetComponent<SkillMagnet>());
		Assert.NotNull(player.GetComponent<MeiQiAttackBehaviour>());
		Assert.Equal(2, mUI.mInGameView.mCoinScoreAdd);

		mUI.mInGameView.pauseGame();
		mUI.mPauseGameView.initExitGame();
		Assert.Equal(0, mUI.mInGameView.mCoinScoreAdd);
		Engine.Step(Program.FrameTime);
		Assert.Null(player.GetComponent<SkillBase>());
		Assert.Null(player.GetComponent<AttackBehaviour>());
	}

	[Fact]
	public void ANewPlayersFirstRunShowsTheHintsThenTutorialStep7()
	{
		BuildScene(-1);
		mUI.mTutorialView.gameObject.SetActive(true);
		UIManagerOz.SharedInstance.OnPlayClicked();
		Wait(4f);
		Assert.NotNull(mUI.mInGameView.mTutorialObj.GetComponentInChildren<MHUISwfLoad>());
		Wait(22f);
		Assert.Equal(7, PlayerPrefs.GetInt("bll_tutorial_index", -1));
		Assert.True(GameController.SharedInstance.IsPaused);
		Assert.True(mUI.mTutorialView.mTutorial_1.mStep1.activeInHierarchy);
	}

	[Fact]
	public void AConfirmed360OrderGrantsWhatItBought()
	{
		BuildScene(12);
		UIInfo.PlayerInfoNode before = PlayerInfoData.getInstance.mPlayerInfoNode;
		int gold = int.Parse(before.gold), draws = int.Parse(before.luckDrawCount);
		// 3003: 7000 gold and one draw
		mUI.m360OrderTable["bill1"] = "3003";
		mUI.mOrder = "bill1";
		mUI.receiveFromCheck360Order(new com.cysato.game.balala3d.protoc.ResponseBillStatus { status = "1" });
		PlayerInfoData.getInstance.readPlayerInfo();
		Assert.Equal(gold + 7000, int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold));
		Assert.Equal(draws + 1, int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount));
		Assert.Equal("{}", PlayerPrefs.GetString("360_order", string.Empty));
	}
}
