/*
 * Holds the five tutorial panels and shows the one that matches a tutorial step, passing the item
 * step on to that panel's own init. closeTutorial hides them all.
 */
using UnityEngine;
 
public class TutorialView : MHGameObject
{
	public Tutorial_1 mTutorial_1;
	public Tutorial_2 mTutorial_2;
	public Tutorial_3 mTutorial_3;
	public Tutorial_4 mTutorial_4;
	public Tutorial_5 mTutorial_5;

    /// <summary>
    /// Steps Step7 to Step11 map to mTutorial_1 to mTutorial_5. Any other step, or an unassigned
    /// panel, does nothing. Panels already shown are not hidden here; closeTutorial does that.
    /// </summary>
    public void init(Tutorial.TutorialStep _tutorialStep, Tutorial.TutorialItemStep _tutorialItemStep)
    {
        switch (_tutorialStep)
        {
            case Tutorial.TutorialStep.Step7:
                if (mTutorial_1 != null)
                {
                    NGUITools.SetActive(mTutorial_1.gameObject, true);
                    mTutorial_1.init(_tutorialItemStep);
                }
                break;

            case Tutorial.TutorialStep.Step8:
                if (mTutorial_2 != null)
                {
                    NGUITools.SetActive(mTutorial_2.gameObject, true);
                    mTutorial_2.init(_tutorialItemStep);
                }
                break;

            case Tutorial.TutorialStep.Step9:
                if (mTutorial_3 != null)
                {
                    NGUITools.SetActive(mTutorial_3.gameObject, true);
                    mTutorial_3.init(_tutorialItemStep);
                }
                break;

            case Tutorial.TutorialStep.Step10:
                if (mTutorial_4 != null)
                {
                    NGUITools.SetActive(mTutorial_4.gameObject, true);
                    mTutorial_4.init(_tutorialItemStep);
                }
                break;

            case Tutorial.TutorialStep.Step11:
                if (mTutorial_5 != null)
                {
                    NGUITools.SetActive(mTutorial_5.gameObject, true);
                    mTutorial_5.init(_tutorialItemStep);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Hides every assigned panel whatever step is active; Tutorial_3.unPause calls it to end its
    /// tutorial.
    /// </summary>
    public void closeTutorial()
    {
        if (mTutorial_1 != null)
        {
            NGUITools.SetActive(mTutorial_1.gameObject, false);
        }

        if (mTutorial_2 != null)
        {
            NGUITools.SetActive(mTutorial_2.gameObject, false);
        }

        if (mTutorial_3 != null)
        {
            NGUITools.SetActive(mTutorial_3.gameObject, false);
        }

        if (mTutorial_4 != null)
        {
            NGUITools.SetActive(mTutorial_4.gameObject, false);
        }

        if (mTutorial_5 != null)
        {
            NGUITools.SetActive(mTutorial_5.gameObject, false);
        }
    }
}
