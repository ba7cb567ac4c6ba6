/*
 * Drives the game's login, check-in and retry requests against the server started by the base
 * class and asserts on the state the replies leave behind. The server's clock reads the test's
 * mNow field, so moving mNow changes what the next reply reports. Login can run any number of
 * times after LoadMainScene.
 */
using System;
using com.cysato.game.balala3d.protoc;
using UnityEngine;
using Xunit;

/// <summary>The game's requests to the server stand-in, started on a free port with a clock of the test's own.</summary>
public class NetTests : LobbyTest
{
	Header Login()
	{
		// The header is cleared first so the wait ends only on this request's reply, not on one
		// left from an earlier login.
		GameController.SharedInstance.mHeader = null;
		MHUIManager.mSharedInstance.sendToUserCommand();
		WaitFor(() => GameController.SharedInstance.mHeader != null);
		return (Header)GameController.SharedInstance.mHeader;
	}

	[Fact]
	public void FirstLoginGetsAKeyTheNextLoginSendsBackAndANewDayOnlyOnce()
	{
		LoadMainScene();
		string key = PlayerPrefs.GetString("only_user_id", string.Empty);
		Assert.NotEqual(string.Empty, key);
		Assert.True(TaskFactory.getInstance.mIsANewDay);
		Header again = Login();
		Assert.Equal(key, again.access_key);
		Assert.False(again.is_new_day);
		// One day later, the next login is the first of a new day and total_days reaches 2.
		mNow = mNow.AddDays(1);
		Assert.True(Login().is_new_day);
		Assert.Equal(2, GameController.SharedInstance.mUserCommand.userInfo.total_days);
	}

	[Fact]
	public void ACheckInShowsAsClaimedInTheNextReply()
	{
		LoadMainScene();
		Assert.Equal("0", MHUIManager.mSharedInstance.mCheckInfo[0].check_day_status);
		MHUISignView sign = MHUIManager.mSharedInstance.mSignView;
		sign.initView();
		sign.mSignItems[0].collect();
		WaitFor(() => MHUIManager.mSharedInstance.mCheckInfo[0].check_day_status == "1");
		Assert.Equal("3", MHUIManager.mSharedInstance.mCheckInfo[1].check_day_status);
	}

	[Fact]
	public void ARequestToAServerThatIsNotUpOpensTheErrorViewAndItsRetryReachesTheReceiver()
	{
		// The server is not started yet, so the login fails and the error view keeps its request
		// for the retry.
		Application.LoadLevel("MainScene");
		MHUINetWorkErrorView view = MHUIManager.mSharedInstance.mNetWorkErrorView;
		WaitFor(() => view.mHttpRequest != null && view.gameObject.activeSelf);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("only_user_id", string.Empty));
		StartServer();
		view.sendEvent();
		WaitFor(() => PlayerPrefs.GetString("only_user_id", string.Empty) != string.Empty);
		Assert.False(view.gameObject.activeSelf);
	}
}
