/*
 * Pause menu shown during play. It bounces its content in whenever it is enabled, and init fills
 * the task rows from the player's everydayTask list. continueGame closes the menu and resumes the
 * game. exitGame starts a cutscene naming initExitGame, which resets the camera, player, time
 * scale and music, then closes the cutscene naming showLoginView, which swaps this menu for the
 * login view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MHUIPauseGameView : MHGameObject
{
	public GameObject mContentObj;
	public List<GameObject> mTaskList = new List<GameObject>();


	void Start()
	{
	}

	void Update ()
	{
		// The Android back key resumes the game instead of leaving it.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			continueGame();
		}
	}

	void OnEnable()
	{
		MHAnimate.scaleTo(mContentObj, null, string.Empty, new Vector3(0.8f, 0.8f, 1), new Vector3(1, 1, 1), 0.5f, UITweener.Method.BounceIn);
	}

	public void init()
	{
		if(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask != null)
		{
			// Needs at least as many entries in mTaskList as there are tasks. An isFinish of "0"
			// shows the doing mark; any other value shows the finished mark.
			for(int i=0, imax=PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask.Count; i<imax; i++)
			{
				UIInfo.PlayerInfoEveryDayTaskNode _taskNode = new UIInfo.PlayerInfoEveryDayTaskNode(PlayerInfoData.getInstance.mPlayerInfoNode.everydayTask[i] as Hashtable);
				mTaskList[i].transform.Find("Content").GetComponent<UILabel>().text = _taskNode.Name;
				if(_taskNode.isFinish.Equals("0"))
				{
					mTaskList[i].transform.Find("State/Sprite (finish)").gameObject.SetActive(false);
					mTaskList[i].transform.Find("State/Sprite (doing)").gameObject.SetActive(true);
				}
				else
				{
					mTaskList[i].transform.Find("State/Sprite (finish)").gameObject.SetActive(true);
					mTaskList[i].transform.Find("State/Sprite (doing)").gameObject.SetActive(false);
				}
			}
		}
	}

	public void exitGame()
	{
        MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "initExitGame");
		MHUIManager.mSharedInstance.showInGameView(false);
		if(mContentObj != null)
		{
			NGUITools.SetActive(mContentObj, false);
		}
		
		// The first-charge dialog can appear only when the tutorial index is above 7 and the
		// stored flag is 1. The flag is then reset to 0 so it triggers once, and the dialog opens
		// only if buyFirstCharge is "0".
		int index = PlayerPrefs.GetInt("bll_tutorial_index", -1);
		if(index > 7)
		{
			int isShowFirstChargeDialog = PlayerPrefs.GetInt("shouchongdalibao", -1);
			if(isShowFirstChargeDialog == 1)
			{
				PlayerPrefs.SetInt("shouchongdalibao", 0);
				if(PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge.Equals("0"))
				{
					MHUIManager.mSharedInstance.showFirstChargeDialog(true);
				}
			}
		}
	}

	public void initExitGame()
	{
		GameController.SharedInstance.MoveCameraToTemple();
		GameController.SharedInstance.Player.Reset();
		// Restores normal time so the menus animate after the pause.
		Time.timeScale = 1.0f;
		
		MHUIManager.mSharedInstance.showCutscenesView(false, this.gameObject, "showLoginView");
		// Ends the "GamePlayTime" Umeng analytics event.
		Umeng.Analytics.EventEnd("GamePlayTime");
		
		if(AudioManager.SharedInstance != null)
		{
			if(AudioManager.SharedInstance.IsGameMusicPlaying())
			{
				AudioManager.SharedInstance.StopGameMusic();
			}
			// Stops the in-game music if it is playing, then starts the launch music.
			AudioManager.SharedInstance.StartLaunchMusic();
		}
	}

	public void showLoginView()
	{
		MHUIManager.mSharedInstance.showPauseGameView(false);
		MHUIManager.mSharedInstance.showLoginView(true);
	}

	public void continueGame()
	{
		MHUIManager.mSharedInstance.showPauseGameView(false);
		UIManagerOz.SharedInstance.Unpause();
	}

}
