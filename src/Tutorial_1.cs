/*
 * Runs the first tutorial panel, which has three steps. The first step grants starting gold and
 * one prop. The second takes the player from the login screen to the shop's prop page. The third
 * levels up a store entry for 5000 gold and hides the panel. step1, step2 and step3 each move on
 * from one step, and exitGame leaves a running game through two cutscene callbacks, initExitGame
 * then showLoginView, both called by name.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_1 : MHGameObject
{
    public GameObject mStep1 = null;
    public GameObject mStep2 = null;
    public GameObject mStep3 = null;

    /// <summary>
    /// Hides all three steps first, so only the one chosen by the item step stays visible.
    /// </summary>
    public void init(Tutorial.TutorialItemStep _tutorialItemStep)
    {
        if (mStep1 != null)
        {
            NGUITools.SetActive(mStep1, false);
        }

        if (mStep2 != null)
        {
            NGUITools.SetActive(mStep2, false);
        }

        if (mStep3 != null)
        {
            NGUITools.SetActive(mStep3, false);
        }

        switch (_tutorialItemStep)
        {
            case Tutorial.TutorialItemStep.ItemStep0:
                if (mStep1 != null)
                {
                    NGUITools.SetActive(mStep1, true);

                    // Each call with ItemStep0 bounces the panel in from 0.8 scale, adds 5000 gold
                    // and one of prop 1000, then saves. Repeating this step repeats the grant.
                    MHAnimate.scaleTo(mStep1, null, "", new Vector3(0.8f, 0.8f, 1), new Vector3(1, 1, 1), 0.5f, UITweener.Method.BounceIn);

                    // 赠送金币
                    PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + 5000);

                    // 免费火球
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"] = (int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"].ToString()) + 1).ToString();
                    PlayerInfoData.getInstance.savePlayerInfo();
                }
                break;

            case Tutorial.TutorialItemStep.ItemStep1:
                if (mStep2 != null)
                {
                    NGUITools.SetActive(mStep2, true);
                }
                break;

            case Tutorial.TutorialItemStep.ItemStep2:
                if (mStep3 != null)
                {
                    NGUITools.SetActive(mStep3, true);
                }
                break;

            default:
                break;
        }

    }

    public void step1()
    {
        exitGame();
    }

    /// <summary>
    /// Moves to the shop's prop view with gold and props refreshed, shows step 3, and stores 8
    /// under the tutorial index key in PlayerPrefs.
    /// </summary>
    public void step2()
    {
        if (mStep2 != null)
        {
            NGUITools.SetActive(mStep2, false);
        }

        MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.ShopView;
        MHUIManager.mSharedInstance.showLoginView(false);
        MHUIManager.mSharedInstance.showShopView(true);
        MHUIManager.mSharedInstance.mShopView.showPropView();
        MHUIManager.mSharedInstance.mShopView.InitShowGold();

        MHUIManager.mSharedInstance.mShopView.mPropView.updateView();

        if (mStep3 != null)
        {
            NGUITools.SetActive(mStep3, true);
        }

        // 教程步骤
        UnityEngine.PlayerPrefs.SetInt("bll_tutorial_index", 8);
    }

    public void step3()
    {
        propLvUpBtn();
    }

    /// <summary>
    /// Takes 5000 gold only when the player has at least that much, but sets store item 4006 to
    /// level 1 either way. For example, gold 4000 stays 4000 and the level is still set.
    /// </summary>
    public void propLvUpBtn()
    {
        if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) >= 5000)
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - 5000);
        }
        MHUIManager.mSharedInstance.mShopView.mGoldNum.text = (PlayerInfoData.getInstance.mPlayerInfoNode.gold);


        (PlayerInfoData.getInstance.mPlayerInfoNode.store["4006"] as Hashtable)["Level"] = 1;
        PlayerInfoData.getInstance.savePlayerInfo();

        // 关闭教程引导
        NGUITools.SetActive(MHUIManager.mSharedInstance.mTutorialView.mTutorial_1.gameObject, false);

        // Refreshes the prop view so the new level shows before the success tip.
        MHUIManager.mSharedInstance.mShopView.mPropView.updateView();

        // rewards msg
        MHUIManager.mSharedInstance.showRewardsTips("[00ff00]升级成功！", true, 200);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, "", new Vector3(0, -10, -20), new Vector3(0, 10, -20), 2);
        // The tip floats up over 2 seconds and fades, and the fades call back destory on this
        // object by name to hide it.
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 3);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 2);
    }

    public void destory()
    {
        MHUIManager.mSharedInstance.showRewardsTips("", false, 320);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void exitGame()
    {
        // Starts a cutscene that calls initExitGame on this object by name, while the in-game view
        // and step 1 are hidden.
        MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "initExitGame");

        MHUIManager.mSharedInstance.showInGameView(false);

		if (mStep1 != null)
		{
			NGUITools.SetActive(mStep1, false);
		}
    }

    /// <summary>
    /// Resets the run while the cutscene covers the screen. It pauses the UI, stops effects, clears
    /// the dead flag, resets the player, and returns the sky box and camera. It also restores time
    /// scale 1. Then it closes the cutscene with showLoginView as the callback and swaps the game
    /// music for launch music.
    /// </summary>
    public void initExitGame()
    {
        UIManagerOz.SharedInstance.Pause();
        AudioManager.SharedInstance.StopFX(true);
        GamePlayer.SharedInstance.IsDead = false;
        GameController.SharedInstance.OzSkyBox.transform.position = Vector3.zero;
        GameController.SharedInstance.MoveCameraToTemple();
        GameController.SharedInstance.Player.Reset();
        Time.timeScale = 1;

        MHUIManager.mSharedInstance.showCutscenesView(false, gameObject, "showLoginView");

        if (AudioManager.SharedInstance != null && AudioManager.SharedInstance.IsGameMusicPlaying())
        {
            AudioManager.SharedInstance.StopGameMusic();
        }
        AudioManager.SharedInstance.StartLaunchMusic();
    }

    /// <summary>
    /// Final cutscene callback: swaps the pause view for the login view.
    /// </summary>
    public void showLoginView()
    {
        MHUIManager.mSharedInstance.showPauseGameView(false);
        MHUIManager.mSharedInstance.showLoginView(true);
    }
}
