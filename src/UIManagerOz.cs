/*
 * A scene component that sets itself as SharedInstance on Awake and forwards pause and play
 * actions to GameController and MHUIManager.
 */
using UnityEngine;

/// <summary>
/// 跑酷的界面控制：主摄像机，暂停和继续，从大厅开始一局
/// </summary>
public class UIManagerOz : MonoBehaviour
{
	public static UIManagerOz SharedInstance;

	public Camera MainGameCamera;

	void Awake()
	{
		SharedInstance = this;
	}

	public void Pause()
	{
		GameController.SharedInstance.IsPaused = true;
		// Setting timeScale to 0 makes Time.deltaTime 0, which also stalls TimerController tasks.
		Time.timeScale = 0f;
	}

	public void Unpause()
	{
		GameController.SharedInstance.IsPaused = false;
		Time.timeScale = 1f;
	}

	// 从大厅开始：显示游戏界面并清零，开跑，弹出开局道具
	public void OnPlayClicked()
	{
		MHUIManager.mSharedInstance.showInGameView(true);
		MHUIManager.mSharedInstance.mInGameView.resetView();
		GameController.SharedInstance.OnPlayClickedUI();
		MHUIManager.mSharedInstance.showUsePropView(true);
		MHUIManager.mSharedInstance.mUsePropView.initView();
	}
}
