/*
 * Runs the third tutorial panel. Showing its first step freezes the game and sets the use-prop
 * view's buy-gold dialog flag. unPause undoes both and closes every tutorial panel.
 */
using UnityEngine;

public class Tutorial_3 : MonoBehaviour
{
	public GameObject mStep1 = null;
	public GameObject mStep2 = null;
	public GameObject mStep3 = null;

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

                // Time scale 0 halts time-based motion while this step is shown; it stays frozen
                // until unPause sets it back to 1.
                GameController.SharedInstance.IsPaused = true;
                Time.timeScale = 0;

                MHUIManager.mSharedInstance.mUsePropView.mIsShowBuyGoldDialog = true;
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

    public void unPause()
    {
        GameController.SharedInstance.IsPaused = false;
        Time.timeScale = 1;

        MHUIManager.mSharedInstance.mUsePropView.mIsShowBuyGoldDialog = false;

        // Closes every panel through the shared TutorialView, not only this one.
        MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
    }

}
