/*
 * Settings screen with two on/off switches, music and sound. Their states are stored in
 * PlayerPrefs as the strings "true" and "false" under music_state and sound_state. OnEnable reads
 * both, defaulting to on, and each toggle flips its flag, saves it at once and calls initView,
 * which redraws the switches and pushes the volumes to AudioManager.
 */
using UnityEngine;

public class MHUISettingView : MHGameObject {

    /*Music button config*/
    public UISprite mMusicOnOrOffSp;
    public UISprite mMusicBallSp;

    /*Sound button config*/
    public UISprite mSoundOnOrOffSp;
    public UISprite mSoundBallSp;

    /// <summary>
    /// Runtime copies of the stored states, overwritten from PlayerPrefs each time the view is
    /// enabled.
    /// </summary>
    public bool mIsMusicOpen = true;
    public bool mIsSoundOpen = true;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The Android back key closes the view just as the back button does.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            back();
        }	
	}

    void OnEnable()
    {
        // bool.Parse accepts only true or false text; the toggles write only those values, and the
        // default is "true".
        mIsMusicOpen = bool.Parse(PlayerPrefs.GetString("music_state", "true"));
        mIsSoundOpen = bool.Parse(PlayerPrefs.GetString("sound_state", "true"));
        initView();
    }

    void OnDisable()
    {
    }
    public void isOpenMusic()
    {
        if (mIsMusicOpen)
        {
            mIsMusicOpen = false;
            PlayerPrefs.SetString("music_state", "false");
            // PlayerPrefs.Save writes the choice to disk immediately rather than waiting for a
            // normal quit.
            PlayerPrefs.Save();
        }
        else
        {
            mIsMusicOpen = true;
            PlayerPrefs.SetString("music_state", "true");
            PlayerPrefs.Save();
        }
        initView();
    }

    public void isOpenSound()
    {
        if (mIsSoundOpen)
        {
            mIsSoundOpen = false;
            PlayerPrefs.SetString("sound_state", "false");
            PlayerPrefs.Save();
        }
        else
        {
            mIsSoundOpen = true;
            PlayerPrefs.SetString("sound_state", "true");
            PlayerPrefs.Save();
        }
        initView();
    }

    /// <summary>
    /// 初始化视图
    /// </summary>
    public void initView()
    {
        // Each sprite is null-checked on its own, so volumes are applied even when a sprite is
        // unassigned. On shows open_btn with the knob at x 80, and off shows close_btn with the
        // knob at x -15.
        if (mIsMusicOpen)
        {
            if (mMusicOnOrOffSp != null)
            {
                mMusicOnOrOffSp.spriteName = "open_btn";
                mMusicOnOrOffSp.MakePixelPerfect();
            }
            if (mMusicBallSp != null)
            {
                mMusicBallSp.transform.localPosition = new Vector3(80, 0, 0);
            }
            // Music changes reach playing audio through the two Update calls. The sound branch
            // below only sets SoundVolume.
            AudioManager.SharedInstance.MusicVolume = 1.0f;
            AudioManager.SharedInstance.UpdateMusicVolume();
            AudioManager.SharedInstance.UpdateCharacterSoundVolume();
        }
        else
        {
            if (mMusicOnOrOffSp != null)
            {
                mMusicOnOrOffSp.spriteName = "close_btn";
                mMusicOnOrOffSp.MakePixelPerfect();
            }
            if (mMusicBallSp != null)
            {
                mMusicBallSp.transform.localPosition = new Vector3(-15, 0, 0);
            }
            AudioManager.SharedInstance.MusicVolume = 0.0f;
            AudioManager.SharedInstance.UpdateMusicVolume();
            AudioManager.SharedInstance.UpdateCharacterSoundVolume();
        }

        if (mIsSoundOpen)
        {
            if (mSoundOnOrOffSp != null)
            {
                mSoundOnOrOffSp.spriteName = "open_btn";
                mSoundOnOrOffSp.MakePixelPerfect();
            }
            if (mSoundBallSp != null)
            {
                mSoundBallSp.transform.localPosition = new Vector3(80, 0, 0);
            }
            AudioManager.SharedInstance.SoundVolume = 1.0f;
        }
        else
        {
            if (mSoundOnOrOffSp != null)
            {
                mSoundOnOrOffSp.spriteName = "close_btn";
                mSoundOnOrOffSp.MakePixelPerfect();
            }
            if (mSoundBallSp != null)
            {
                mSoundBallSp.transform.localPosition = new Vector3(-15, 0, 0);
            }
            AudioManager.SharedInstance.SoundVolume = 0.0f;
            
        }
    }

    public void back()
    {
        MHUIManager.mSharedInstance.showSettingView(false);
    }
}
