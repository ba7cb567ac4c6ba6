/*
 * Keeps music and sound-effect volumes, each either full or off, read from stored true/false
 * strings, and records what would be playing instead of producing any sound. Awake registers the
 * shared instance and loads both volumes, and Start then sets the launch track. Music is one
 * current name in mMusic, replaced by each play call and cleared by passing null. Effects are
 * appended to mPlayedFX and logged, unless sound is muted.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音管理：音乐和音效音量（存于 music_state / sound_state），播放音乐和音效。
/// 这里没有声音设备：记下并打印正在播放的内容。
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager SharedInstance;

	public enum BllEffects
	{
		bll_select_meiqi,
		bll_select_meixue,
		bll_select_beibei,
		bll_select_xiaolan,
		bll_select_youle,
		bll_fireworks1,
		bll_man_boost,
		bll_girl_boost,
		bll_boost,
		bll_get_prop,
	}

	[HideInInspector]
	public float MusicVolume = 1f;
	[HideInInspector]
	public float SoundVolume = 1f;

	// 当前音乐（null 表示没有）及其音量
	[HideInInspector]
	public string mMusic;
	[HideInInspector]
	public float mMusicPlayVolume;
	[HideInInspector]
	public float mCharacterSoundVolume;
	// 播放过的音效，依次记录
	[HideInInspector]
	public List<string> mPlayedFX = new List<string>();
	[HideInInspector]
	public bool mIsStumbleProofPlaying;

	void Awake()
	{
		SharedInstance = this;
		// PlayerPrefs holds each setting as text. bool.Parse accepts only true/false text, and a
		// missing key defaults to on.
		MusicVolume = bool.Parse(PlayerPrefs.GetString("music_state", "true")) ? 1f : 0f;
		SoundVolume = bool.Parse(PlayerPrefs.GetString("sound_state", "true")) ? 1f : 0f;
		UpdateMusicVolume();
		UpdateCharacterSoundVolume();
	}

	void Start()
	{
		StartLaunchMusic();
	}

	public void UpdateMusicVolume()
	{
		// Only copies the 0-or-1 setting, and the volume logged with the next track comes from
		// here, so call this after changing MusicVolume.
		mMusicPlayVolume = MusicVolume;
		Debug.Log("Audio: music volume " + MusicVolume);
	}

	public void UpdateCharacterSoundVolume()
	{
		mCharacterSoundVolume = SoundVolume;
	}

	public void PlayFX(BllEffects _effect)
	{
		PlayFX(_effect, 1f, 1f);
	}

	public void PlayFX(BllEffects _effect, float _volume, float _pitch)
	{
		// A muted sound or a zero volume drops the effect before it is recorded. For example,
		// SoundVolume 0 × 1 = 0 returns here. Pitch is not read.
		if (SoundVolume * _volume <= 0f)
			return;
		mPlayedFX.Add(_effect.ToString());
		Debug.Log("Audio: play " + _effect);
	}

	// 停止音效；_isStopMusic 为 true 时背景音乐也停止
	public void StopFX(bool _isStopMusic)
	{
		StopStumbleProof();
		if (_isStopMusic)
			playMusic(null);
	}

	public void StartLaunchMusic()
	{
		playMusic("launch");
	}

	public void StartGameMusic()
	{
		playMusic("game");
	}

	public void StopGameMusic()
	{
		// Only the game track is stopped; the launch track keeps playing.
		if (IsGameMusicPlaying())
			playMusic(null);
	}

	public bool IsGameMusicPlaying()
	{
		// Comparing from the literal side makes a null mMusic give false rather than throw.
		return "game".Equals(mMusic);
	}

	public void StartStumbleProof()
	{
		mIsStumbleProofPlaying = true;
		Debug.Log("Audio: stumble-proof loop on");
	}

	public void StopStumbleProof()
	{
		mIsStumbleProofPlaying = false;
	}

	private void playMusic(string _music)
	{
		mMusic = _music;
		Debug.Log(_music == null ? "Audio: music stopped" : "Audio: music " + _music + " at volume " + mMusicPlayVolume);
	}
}
