/*
 * Tracks whether an effect is playing, as one flag set by play and cleared by stop.
 */
using UnityEngine;

/// <summary>
/// 特效的播放和停止
/// </summary>
public class GameEffectController : MonoBehaviour
{
	public bool mIsPlaying = false;

	public void play()
	{
		mIsPlaying = true;
	}

	public void stop()
	{
		mIsPlaying = false;
	}
}
