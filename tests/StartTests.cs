/*
 * Tests the startup path: the splash scene gives way to the login scene within 2.5 seconds, then
 * the loading request moves a progress bar that must never go backwards and ends full at 100% once
 * the main scene loads. A second test checks that the intro movie plays on the first of two
 * launches only.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashReachesMainSceneThroughTheSceneTable()
	{
		Program.Start();
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Wait(2.5f);
		Assert.Equal("LoginScene", Application.loadedLevelName);
		GameObject first = GameObject.Find("MHFirstScreenView");
		first.SendMessage("startLoadingGame");
		UIFilledSprite bar = first.GetComponent<MHFirstScreenView>().mProgressSp;
		float last = 0f;
		// Stepping one frame at a time lets each fill value be compared with the one before it.
		while (Application.loadedLevelName == "LoginScene")
		{
			Assert.True(bar.fillAmount >= last);
			last = bar.fillAmount;
			Engine.Step(Program.FrameTime);
		}
		Assert.Equal(1f, bar.fillAmount);
		Assert.Equal("100%", first.GetComponent<MHFirstScreenView>().mPlanLab.text);
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void IntroMoviePlaysOnTheFirstLaunchOnly()
	{
		iPhoneUtils.PlayedMovies.Clear();
		for (int launch = 0; launch < 2; launch++)
		{
			Program.Start();
			Wait(2.5f);
			Assert.Equal("LoginScene", Application.loadedLevelName);
		}
		Assert.Single(iPhoneUtils.PlayedMovies);
	}
}
