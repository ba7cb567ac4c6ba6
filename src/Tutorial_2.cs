/*
 * Shows one of three step panels for the second tutorial: init hides all three, then shows the one
 * chosen by the item step, with no other effect.
 */
using UnityEngine;

public class Tutorial_2 : MHGameObject
{
    public GameObject mStep1 = null;
    public GameObject mStep2 = null;
    public GameObject mStep3 = null;

    /// <summary>
    /// An item step other than ItemStep0 to ItemStep2, or an unassigned panel, leaves all three
    /// hidden.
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
}
