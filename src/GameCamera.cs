/*
 * Holds a camera state that other code checks before play starts. startMove sets it to moving for
 * a given time, and LateUpdate counts that time down and then sets it back to gamplay.
 */
using UnityEngine;

public enum CameraState
{
	gamplay,	// 停稳，可以开始游戏
	moving,		// 正在移动（回到神殿或进入跑道）
}

/// <summary>
/// 游戏摄像机：移动时不能开始游戏
/// </summary>
public class GameCamera : MonoBehaviour
{
	public static GameCamera SharedInstance;

	[HideInInspector]
	public CameraState cameraState = CameraState.gamplay;
	private float mMoveTimeLeft;

	void Awake()
	{
		SharedInstance = this;
	}

	// 摄像机移动 _time 秒
	public void startMove(float _time)
	{
		cameraState = CameraState.moving;
		mMoveTimeLeft = _time;
	}

	void LateUpdate()
	{
		if (cameraState == CameraState.moving)
		{
			mMoveTimeLeft -= Time.deltaTime;
			if (mMoveTimeLeft <= 0f)
				cameraState = CameraState.gamplay;
		}
	}
}
