// The host's scene table: each scene's root objects and components, and the list sizes its screens index.
// Nothing else of a scene is written: the engine stand-in fills the rest with placeholders.
using System;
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
		Engine.ListSizes["MHUISignView.mSignItems"] = 7;	// the server's sign-in board has 7 days
	}

	static void LoginScene()
	{
		MHFirstScreenView view = Engine.CreateSceneObject("MHFirstScreenView", typeof(MHFirstScreenView)).GetComponent<MHFirstScreenView>();
		view.mClickEnterSp.spriteName = "click_enter";
		view.mProgressBar.SetActive(false);
		view.mPlanLab.text = "0%";
		view.mProgressSp.fillAmount = 0f;
	}

	static void MainScene()
	{
		Engine.CreateSceneObject("UI Root");
	}
}
