/*
 * Loads MainScene in the background while a fill sprite and a percent label show progress, and
 * holds scene activation until the bar reads 100.
 */
using UnityEngine;
using System.Collections;

public class MHFirstScreenView : MonoBehaviour
{
    public UIFilledSprite mProgressSp;
    public UILabel mPlanLab;

    /// <summary>
    /// 当前进度条的值
    /// </summary>
    private float mDisplayProgress = 0f;
    /// <summary>
    /// 指定目标的进度百分比值
    /// </summary>
    private int mToProgress = 0;
    public GameObject mProgressBar;
    public UISprite mClickEnterSp;
    private bool mIsStartLoading = false;
    public GameObject mMiddle;


    public void startLoadingGame()
    {
        // The flag makes repeated taps start only one loading coroutine.
        if (mIsStartLoading)
           return;
        mClickEnterSp.enabled = false;
        NGUITools.SetActive(mProgressBar,true);
        mIsStartLoading = true;
        StartCoroutine("startLoading");
    }
    IEnumerator startLoading()
    {
        AsyncOperation op = Application.LoadLevelAsync("MainScene");
        op.allowSceneActivation = false;
        // With activation held back, Unity stops progress at 0.9, so the loop ends there. For
        // example, a progress of 0.45 is shown as 45 with a fill of 0.45.
        while (op.progress < 0.9f)
        {
            setLoadingPercentage((int)(op.progress * 100));
            yield return new WaitForEndOfFrame();
        }
        // Shows 99, waits one frame, shows 100, and only then lets the scene switch.
        setLoadingPercentage(99);
        yield return new WaitForEndOfFrame();
        setLoadingPercentage(100);
        op.allowSceneActivation = true;
    }

     void setLoadingPercentage( float _displayProgress)
     {
        mProgressSp.fillAmount = _displayProgress / 100f;
        mPlanLab.text = "" + _displayProgress + "%";
    }
}
