/*
 * Drives the in-game heads-up display and keeps the running score. `resetView` clears every
 * counter and reloads the first tuning row. After that, gameplay code calls `setScore` per
 * distance step, `setCoinScore` per coin and `setObstacle` per defeated enemy. `setScore` also
 * switches tuning rows at fixed distances, pushes spawn spacing into `BonusItemProtoData` and
 * reports task progress. `mUseBar` picks which of two MP bar sets `setBar`, `setProgress` and
 * `doMPBlink` use. The remaining methods show and hide overlays: countdown, prop tips, skill
 * items, the blood frame, the distance title and the side buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MHUIInGameView : MHGameObject
{
    public GameEffectController mSpeedLineEffect;

    public UIFilledSprite mMPSlider;
    public UIFilledSprite mMPSlider2;
    public UILabel mMeterLab;
    public UILabel mGoldLab;

    [HideInInspector]
    public int mMeterScore;
    [HideInInspector]
    public int mCoinScore;
    [HideInInspector]
    public int mDoubleCoin = 1;
    [HideInInspector]
    public int mInGameScoreDouble = 1;

    /// <summary>
    /// The backing field stores the value XORed with 1314, and the getter XORs again to recover it.
    /// A fresh backing field of 0 therefore reads as 1314 until a value is assigned; `resetView`
    /// assigns 0 to this and the other two masked properties.
    /// </summary>
    [HideInInspector]
    public int mTotalScore
    {
        get { return _p_totalScore ^ 1314; }
        set { _p_totalScore = value ^ 1314; }
    }
    private int _p_totalScore;

    /// <summary>
    /// Accumulated distance, masked the same way as `mTotalScore`. `setScore` tests it for tier
    /// thresholds and multiples of 250.
    /// </summary>
    [HideInInspector]
    public int mMeter
    {
        get { return _p_meter ^ 1314; }
        set { _p_meter = value ^ 1314; }
    }
    private int _p_meter;

    [HideInInspector]
    public int mCoin
    {
        get { return _p_coin ^ 1314; }
        set { _p_coin = value ^ 1314; }
    }
    private int _p_coin;

    [HideInInspector]
    public int mObstacle;

    public UISprite mCountdownSp;

    /// <summary>
    /// Bonus per coin from the store item "4003", derived in `resetView` from the player's level
    /// for that item.
    /// </summary>
    [HideInInspector]
    public int mCoinScoreAdd;
    [HideInInspector]
    public int mCoinTotal;

    public UILabel mTitleMeterLab;
    public UISlicedSprite mTitleMeterBgSp;

    public GameObject mTitleObj;

    /// <summary>
    /// Current tuning row from the basic info table. It starts at "0001" in `resetView` and is
    /// replaced in `setScore` as distance grows.
    /// </summary>
    private UIInfo.BasicInfoNode mBasicInfoNode;
    /// <summary>
    /// Counter reset to 0 by every `setCoinScore` call and grown in `setScore` only at multiples of
    /// 250.
    /// </summary>
    private int mNotEatGoldMeter;

    [HideInInspector]
    public int mNotUseReviveMeter;

    public Camera myCamera;

    public GameObject mPropTips;
    public UISprite mPropSp;
    public UILabel mPropNameLab;

    /// <summary>
    /// Extra MP added on top of the tuning row's `GoldMP` for each coin.
    /// </summary>
    [HideInInspector]
    public float mMPAdd;
    public UISprite mMPBlinkSp;
    public UISprite mMPBlinkSp2;

    /// <summary>
    /// Enemy score accumulated by `setObstacle`; `setScore` folds it into `mTotalScore` on its next
    /// call.
    /// </summary>
    [HideInInspector]
    public int mEnemyScoreAdd;
    public UILabel mAddScoreLab;

    public GameObject mLeftObj;
    public GameObject mRightObj;

    public UISprite mBloodFrameSp;
    private bool mIshowBlood;

    private TweenAlpha mTweenAlpha;

    public GameEffectController mMPBarEffect;

    public GameObject mTutorialObj;

    public List<GameObject> mSkillItems = new List<GameObject>();

    public GameObject mMPBar1;
    public GameObject mMPBar2;
    /// <summary>
    /// 0 selects `mMPBar2`, `mMPSlider2` and `mMPBlinkSp2`; any other value selects the first set.
    /// </summary>
    [HideInInspector]
    public int mUseBar;

    public GameObject mSkillContent;
    public UISprite mSkillName;

    void OnEnable()
    {
        // Each time the view is enabled, the side buttons slide back in.
        moveBtnToCenter();
    }

    void OnDisable()
    {
        // Parks the title at its resting height so `showTitle` can drop it again on the next run.
        mTitleObj.transform.localPosition = new Vector3(0, 565, 0);
    }

    public void moveBtnToCenter()
    {
        // Snaps each button to its offset first, so the slide always starts from the same place
        // even if an earlier tween left it elsewhere. The left button starts 120 units left and
        // the right one 220 units right.
        if (mLeftObj != null)
        {
            mLeftObj.transform.localPosition = new Vector3(-120, 0, 0);
            MHAnimate.moveTo(mLeftObj, null, "", new Vector3(-120, 0, 0), new Vector3(0, 0, 0), 0.5f);
        }

        if (mRightObj != null)
        {
            mRightObj.transform.localPosition = new Vector3(220, 0, 0);
            MHAnimate.moveTo(mRightObj, null, "", new Vector3(220, 0, 0), new Vector3(0, 0, 0), 0.5f);
        }
    }

    public void moveBtnToSide()
    {
        // Reverse of `moveBtnToCenter`, sliding back to the same offsets without snapping first.
        if (mLeftObj != null)
        {
            MHAnimate.moveTo(mLeftObj, null, "", new Vector3(0, 0, 0), new Vector3(-120, 0, 0), 0.5f);
        }

        if (mRightObj != null)
        {
            MHAnimate.moveTo(mRightObj, null, "", new Vector3(0, 0, 0), new Vector3(220, 0, 0), 0.5f);
        }
    }

    public void showSkillContent(String _spName)
    {
        NGUITools.SetActive(mSkillContent, true);
        mSkillName.spriteName = _spName;
    }

    public void disableSkillContent()
    {
        NGUITools.SetActive(mSkillContent, false);
    }

    public void setBar()
    {
        // Only one MP bar is active at a time.
        if (mUseBar == 0)
        {
            NGUITools.SetActive(mMPBar1, false);
            NGUITools.SetActive(mMPBar2, true);
        }
        else
        {
            NGUITools.SetActive(mMPBar1, true);
            NGUITools.SetActive(mMPBar2, false);
        }
    }

    public void setCountDown(int _number)
    {
        // Only 0 to 3 have sprites; the sprite name is the digit itself. For example, 2 shows
        // sprite "2", while 4 or -1 hide the sprite.
        if (_number < 0 || _number >= 4)
        {
            mCountdownSp.enabled = false;
            return;
        }

        mCountdownSp.enabled = true;
        mCountdownSp.spriteName = _number.ToString();
        mCountdownSp.MakePixelPerfect();
    }

    public void showBloodFrame()
    {
        if (mBloodFrameSp != null)
        {
            // The early return keeps a second call from starting another ping-pong tween while one
            // is already running.
            if(mBloodFrameSp.enabled)
            {
                return;
            }

            mBloodFrameSp.enabled = true;
            mTweenAlpha = MHAnimate.blink(mBloodFrameSp.gameObject, null, "", 0, 1, 0.5f, UITweener.Method.Linear, UITweener.Style.PingPong);
        }
    }

    public void disableBloodFrame()
    {
        if (mBloodFrameSp != null)
        {
            // Destroying the tween component stops the pulsing before the sprite is hidden.
            if (mTweenAlpha != null)
            {
                UnityEngine.Object.Destroy(mTweenAlpha);
            }
            mBloodFrameSp.enabled = false;
        }
    }

    public void resetView()
    {
        if (mMPSlider != null)
        {
            this.mMPSlider.fillAmount = 0.0f;
        }

        if (this.mMPSlider2 != null)
        {
            this.mMPSlider2.fillAmount = 0.0f;
        }

        if (mMeterLab != null)
        {
            this.mMeterLab.text = "" + 0;
        }

        if (mGoldLab != null)
        {
            this.mGoldLab.text = "" + 0;
        }

        mCountdownSp.enabled = false;

        // Clears the shared normalized distance on `GameController` together with the local
        // counters.
        GameController.SharedInstance.mMeterNor = 0f;

        mInGameScoreDouble = 1;

        mMeterScore = 0;
        mCoinScore = 0;
        mTotalScore = 0;

        mMeter = 0;
        mCoin = 0;
        mObstacle = 0;

        mDoubleCoin = 1;
        mCoinTotal = 0;

        mNotEatGoldMeter = 0;
        mNotUseReviveMeter = 0;

        // Every run starts on the first tuning row; `setScore` switches rows later.
        mBasicInfoNode = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable["0001"] as Hashtable);

        mCoinScoreAdd = 0;
        mEnemyScoreAdd = 0;
        mMPAdd = 0;


        // Reads the player's level for store prop "4003". Level "0" gives no bonus. Level n adds
        // `EffectTrue[n-1]` from each store entry whose `Id` is "4003", so level "2" reads
        // `EffectTrue[1]`. Matching entries add up.
        UIInfo.PlayerInfoStoreProp playerInfoStoreProp = new UIInfo.PlayerInfoStoreProp(PlayerInfoData.getInstance.mPlayerInfoNode.store["4003"] as Hashtable);
        ArrayList storeInfoNormalPropArray = UIDataControl.getInstance.mStoreInfoNormalTable["PropStore"] as ArrayList;
        for (int i = 0, count = storeInfoNormalPropArray.Count; i < count; i++)
        {
            UIInfo.PropStoreNode node = new UIInfo.PropStoreNode(storeInfoNormalPropArray[i] as Hashtable);

            if (node.Id.Equals("4003"))
            {
                if (playerInfoStoreProp.Level.Equals("0"))
                {
                    mCoinScoreAdd = 0;
                }
                else
                {
                    mCoinScoreAdd = mCoinScoreAdd + int.Parse(node.EffectTrue[int.Parse(playerInfoStoreProp.Level) - 1].ToString());
                }
            }
        }

        //隐藏角色头顶道具提示框
        showPropTips(false);
        disableSkillItems();
        mMPBlinkSp.enabled = false;
        mMPBlinkSp2.enabled = false;
        mAddScoreLab.enabled = false;

        disableBloodFrame();

        mTitleObj.transform.localPosition = new Vector3(0, 565, 0);

        if (mSpeedLineEffect)
        {
            mSpeedLineEffect.stop();
        }

        if (mTutorialObj != null)
        {
            // `Destroy` takes effect at the end of the frame, so `childCount` and the indices stay
            // stable while the loop runs, and every child is removed.
            for (int i = 0; i < mTutorialObj.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(mTutorialObj.transform.GetChild(i).gameObject);
            }
        }

        NGUITools.SetActive(mSkillContent, false);

        // Runs last so the bar choice reflects the current `mUseBar`.
        setBar();
    }

    public void showPropTips(Boolean _isShow)
    {
        if (mPropTips != null)
        {
            NGUITools.SetActive(mPropTips, _isShow);
        }
    }


    public void disableSkillItems()
    {
        // Each skill item must have children named "Sprite (skill_1)" and "Label"; only their
        // renderers are turned off, not the objects.
        for (int i = 0, count = mSkillItems.Count; i < count; i++)
        {
            mSkillItems[i].transform.FindChild("Sprite (skill_1)").GetComponent<UISprite>().enabled = false;
            mSkillItems[i].transform.FindChild("Label").GetComponent<UILabel>().enabled = false;
        }
    }

    public void enableSKillItem(int _index, Boolean _isNeedBlink)
    {
        mSkillItems[_index].transform.FindChild("Sprite (skill_1)").GetComponent<UISprite>().enabled = true;
        mSkillItems[_index].transform.FindChild("Label").GetComponent<UILabel>().enabled = true;

        if (_isNeedBlink)
        {
            // Pulses the whole item's alpha between 1 and 0 over one second.
            MHAnimate.blink(mSkillItems[_index].gameObject, null, "", 1, 0, 1, UITweener.Method.Linear, UITweener.Style.PingPong);
        }
    }

    public void disableSKillItem(int _index)
    {
        mSkillItems[_index].transform.FindChild("Sprite (skill_1)").GetComponent<UISprite>().enabled = false;
        mSkillItems[_index].transform.FindChild("Label").GetComponent<UILabel>().enabled = false;
    }

    public void doMPBlink()
    {
        // Blinks whichever highlight belongs to the active bar, pulsing alpha between 1 and 0.3.
        if (mUseBar == 0)
        {
            mMPBlinkSp2.enabled = true;
            MHAnimate.blink(mMPBlinkSp2.gameObject, null, "", 1f, 0.3f, 0.5f, UITweener.Method.Linear, UITweener.Style.PingPong);
        }
        else
        {
            mMPBlinkSp.enabled = true;
            MHAnimate.blink(mMPBlinkSp.gameObject, null, "", 1f, 0.3f, 0.5f, UITweener.Method.Linear, UITweener.Style.PingPong);
        }
    }

    public void disableBlink()
    {
        mMPBlinkSp.enabled = false;
        mMPBlinkSp2.enabled = false;
    }

    public void setPropTipsContent(BonusItem.BonusItemType _bonusItemType)
    {
        this.showPropTips(true);

        // Picks the icon sprite and display name for each listed bonus type. Any other type falls
        // through with no default branch and keeps the previous icon and text.
        switch (_bonusItemType)
        {
            case BonusItem.BonusItemType.Boost:
                this.mPropSp.spriteName = "boost";
                this.mPropNameLab.text = "冲刺药剂";
                break;

            case BonusItem.BonusItemType.DrugBundle:
                this.mPropSp.spriteName = "magic";
                this.mPropNameLab.text = "魔法药水";
                break;

            case BonusItem.BonusItemType.MegaCoin:
                this.mPropSp.spriteName = "gold_bag";
                this.mPropNameLab.text = "大金币袋";
                break;

            case BonusItem.BonusItemType.ScoreBonus:
                this.mPropSp.spriteName = "double_score";
                this.mPropNameLab.text = "积分翻倍";
                break;

            case BonusItem.BonusItemType.Poof:
                this.mPropSp.spriteName = "shield";
                this.mPropNameLab.text = "护盾";
                break;

            case BonusItem.BonusItemType.Vacuum:
                this.mPropSp.spriteName = "vacuum";
                this.mPropNameLab.text = "磁石";
                break;

            case BonusItem.BonusItemType.AngelWingPiece:
                this.mPropSp.spriteName = "angel_piece";
                this.mPropNameLab.text = "天使碎片";
                break;

            case BonusItem.BonusItemType.DevilWingPiece:
                this.mPropSp.spriteName = "devil_piece";
                this.mPropNameLab.text = "恶魔碎片";
                break;
        }

        this.mPropSp.MakePixelPerfect();

        // Bounces the tip from half size to full size over one second and names `disablePropTips`
        // on this object as the callback. That callback waits one more second, then hides the tip.
        MHAnimate.scaleTo(mPropTips, this.gameObject, "disablePropTips", new Vector3(0.5f, 0.5f, 1), new Vector3(1, 1, 1), 1f, UITweener.Method.BounceIn);
    }

    public void disablePropTips()
    {
        StartCoroutine(this.onDisablePropTips());
    }

    private IEnumerator onDisablePropTips()
    {
        yield return new WaitForSeconds(1.0f);
        this.showPropTips(false);
    }

    public void setProgress(float _value)
    {
        // `_value` is written straight to `fillAmount`, which uses the 0 to 1 range.
        if (mUseBar == 0)
        {
            if (this.mMPSlider2 != null)
            {
                this.mMPSlider2.fillAmount = _value;
            }
        }
        else
        {
            if (this.mMPSlider != null)
            {
                this.mMPSlider.fillAmount = _value;
            }
        }
    }

    public void setCoinCount(int _value)
    {
        if (this.mGoldLab != null)
        {
            // `mCoinTotal` only changes when the label exists.
            this.mCoinTotal = _value;
            this.mGoldLab.text = "" + _value;
        }
    }

    public void setCoinScore(int _coin)
    {
        // Each call adds the row's `GoldMP` plus `mMPAdd`, whatever `_coin` is. `GoldMP` is parsed
        // with invariant culture, so "0.5" reads the same on every locale.
        GamePlayer.SharedInstance.addMP(float.Parse(mBasicInfoNode.GoldMP, System.Globalization.CultureInfo.InvariantCulture) + mMPAdd);

        // Worked example: 1 coin, `GoldScore` 5, `mCoinScoreAdd` 2 and multiplier 1 add 7. This
        // does not refresh `mTotalScore`, which waits for the next `setScore`.
        mCoinScore = mCoinScore + _coin * (int.Parse(mBasicInfoNode.GoldScore) + mCoinScoreAdd) * this.mInGameScoreDouble;

        mNotEatGoldMeter = 0;
    }

    public void setScore(int _value)
    {
        int incNum = 10;

        this.mMeter += _value;

        // The checks use equality, so a row only switches when the running distance lands exactly
        // on 1, 1000, 2000, 8000 or 15000. A step that jumps past a threshold keeps the older row.
        if (this.mMeter == 1)
        {
            mBasicInfoNode = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable["0001"] as Hashtable);
        }
        else if (this.mMeter == 1000)
        {
            mBasicInfoNode = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable["0002"] as Hashtable);
        }
        else if (this.mMeter == 2000)
        {
            mBasicInfoNode = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable["0003"] as Hashtable);
        }
        else if (this.mMeter == 8000)
        {
            mBasicInfoNode = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable["0004"] as Hashtable);
        }
        else if (this.mMeter == 15000)
        {
            mBasicInfoNode = new UIInfo.BasicInfoNode(UIDataControl.getInstance.mBasicInfoTable["0005"] as Hashtable);
        }

        // The spacing is 1000 / (1000 * chance), which reduces to 1 / chance. For example, a
        // `PropChance` of "0.002" gives 500. These four values are recomputed on every call from
        // the current row.
        BonusItemProtoData.SharedInstance.MinDistanceBetweenBonusItems = 1000 / (1000 * float.Parse(mBasicInfoNode.PropChance, System.Globalization.CultureInfo.InvariantCulture));

        BonusItemProtoData.SharedInstance.MinDistanceBetweenCoinRuns = 1000 / (1000 * float.Parse(mBasicInfoNode.GoldChance, System.Globalization.CultureInfo.InvariantCulture));

        BonusItemProtoData.SharedInstance.mMinDistanceBetweenAngelWingPiece = 1000 / (1000 * float.Parse(mBasicInfoNode.AngelPiece, System.Globalization.CultureInfo.InvariantCulture));

        BonusItemProtoData.SharedInstance.mMinDistanceBetweenDevilWingPiece = 1000 / (1000 * float.Parse(mBasicInfoNode.DevilPiece, System.Globalization.CultureInfo.InvariantCulture));

        incNum = Int32.Parse(mBasicInfoNode.MeterScore);
        // Worked example: `_value` 1, `MeterScore` 10 and multiplier 2 add 20.
        mMeterScore = mMeterScore + _value * incNum * this.mInGameScoreDouble;

        mTotalScore = mMeterScore + mCoinScore + mEnemyScoreAdd;

        this.mMeterLab.text = "" + mTotalScore;

        // At every positive multiple of 250, this triggers the title animation and task updates.
        // The two counters grow by this call's `_value` only.
        if (this.mMeter > 0 && (mMeter % 250) == 0)
        {
            StartCoroutine(showTitle());

            //每次跑250米，未吃到金币里程累计
            mNotEatGoldMeter = mNotEatGoldMeter + _value;
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "30", mNotEatGoldMeter);
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "35", mTotalScore);

            mNotUseReviveMeter = mNotUseReviveMeter + _value;
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "29", mNotUseReviveMeter);

            // The speed lines start only when the distance is exactly 500.
            if (mMeter == 500 && mSpeedLineEffect)
            {
                NGUITools.SetActive(mSpeedLineEffect.gameObject, true);
                this.mSpeedLineEffect.play();
            }
        }
    }

    public void setObstacle(int _value)
    {
        this.mObstacle += _value;
        // Score and MP come from the player's current weapon, once per call, whatever `_value` is.
        this.mEnemyScoreAdd += GamePlayer.SharedInstance.mWeapon.mEnemyScoreAdd;
        GamePlayer.SharedInstance.addMP(GamePlayer.SharedInstance.mWeapon.mEnemyMPAdd);
    }

    public void EmitCoin()
    {

    }

    public void pauseGame()
    {
        // Ignored while dying, dead or already paused, so the pause view is never opened twice.
        if (GamePlayer.SharedInstance.Dying || GamePlayer.SharedInstance.IsDead || GameController.SharedInstance.IsPaused)
            return;

        UIManagerOz.SharedInstance.Pause();

        MHUIManager.mSharedInstance.showPauseGameView(true);
        MHUIManager.mSharedInstance.mPauseGameView.init();

        // Player data is saved each time a pause actually happens.
        PlayerInfoData.getInstance.savePlayerInfo();
    }

    public IEnumerator showTitle()
    {
        mTitleMeterLab.text = "" + mMeter;
        // Drops the title from 565 to 460 with a bounce, holds it for two seconds, then raises it
        // back.
        MHAnimate.moveTo(mTitleObj, null, "", new Vector3(0, 565, 0), new Vector3(0, 460, 0), 0.5f, UITweener.Method.BounceIn);

        yield return new WaitForSeconds(2f);

        MHAnimate.moveTo(mTitleObj, null, "", new Vector3(0, 460, 0), new Vector3(0, 565, 0), 0.3f);
    }
}
