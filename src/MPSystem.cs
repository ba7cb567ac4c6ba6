/*
 * Keeps the magic points within 0 to mMaxMP and sends each change to the in-game view's bar.
 */
using UnityEngine;

/// <summary>
/// 魔力：吃金币和打掉障碍时增加，显示在魔力条上，满时闪烁
/// </summary>
public class MPSystem
{
	public float mMaxMP = 100f;
	public float mMP;

	public void addMP(float _mp)
	{
		bool _wasFull = mMP >= mMaxMP;
		mMP = Mathf.Clamp(mMP + _mp, 0f, mMaxMP);
		MHUIInGameView _inGameView = GameController.SharedInstance.mInGameView;
		_inGameView.setProgress(mMP / mMaxMP);
		// Only crossing into full starts the blink; for example, 95 plus 10 clamps to 100 and
		// blinks once, and a later add at 100 starts nothing new.
		if (mMP >= mMaxMP && !_wasFull)
		{
			_inGameView.doMPBlink();
			if (_inGameView.mMPBarEffect != null)
				_inGameView.mMPBarEffect.play();
		}
		else if (mMP < mMaxMP && _wasFull)
		{
			_inGameView.disableBlink();
		}
	}
}
