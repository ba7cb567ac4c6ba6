/*
 * Result popup for the luck draw. It bounces in and fills one reward slot for each drawn id from
 * the turntable table. It plays the effect and the fireworks sound when they are present, and
 * stops the effect on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MHUILuckdrawDialog : MHGameObject
{
    public GameObject mMiddleObj;

    public List<MHUILuckdrawRewardItem> mLuckdrawRewardItem = new List<MHUILuckdrawRewardItem>();

    public GameEffectController mUI_Effect;

    public void init(List<string> _ids)
    {
        MHAnimate.scaleTo(mMiddleObj, null,string.Empty, new Vector3(0.8f, 0.8f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.5f, UITweener.Method.BounceIn);
        // Slot i shows _ids[i], so mLuckdrawRewardItem needs at least as many entries as there are
        // ids. An id missing from the table passes null to the node constructor.
        for (int i = 0; i < _ids.Count; ++i)
        {
            UIInfo.LuckTurntableNode luckTurntableNode = new UIInfo.LuckTurntableNode(UIDataControl.getInstance.mLuckTurntableTable[_ids[i]] as Hashtable);
            mLuckdrawRewardItem[i].init(luckTurntableNode);
        }
        if (mUI_Effect)
        {
            NGUITools.SetActive(mUI_Effect.gameObject, true);
            mUI_Effect.play();
        }
        if (AudioManager.SharedInstance != null)
        {
            AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_fireworks1);
        }
    }

    public void close()
    {
        if (mUI_Effect)
        {
            mUI_Effect.stop();
        }
        MHUIManager.mSharedInstance.showLuckdrawDialog(false);
    }
}
