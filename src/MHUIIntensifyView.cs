/*
 * Runs the weapon upgrade screen for one character. initView loads that character's weapon level
 * as a string from "0" to "5" into mWeaponLv, and every refresh method reads it: price, skill
 * icons, tips, name sprites and the 3D weapon model. A gold purchase raises the level by one, and
 * a paid purchase sets it straight to 5. Both write the level back into the player data, report
 * task progress, save, and after a 2.5 second effect call a refresh method by name. Leaving the
 * screen goes through the cutscene view, which is given the name of the method to call next.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using com.cysato.game.balala3d.protoc;

public class MHUIIntensifyView : MHGameObject {

    /// <summary>
    /// The four lists are indexed in parallel by skill slot in updateSkillLabel. The loop runs to
    /// mLabelList.Count, so the other three lists need at least as many entries, five for the level
    /// 5 case, which indexes slot 4.
    /// </summary>
    public List<UICheckbox> mCheckboxList = new List<UICheckbox>();
    public List<UILabel> mLabelList = new List<UILabel>();
    public List<UISprite> mStars = new List<UISprite>();
    public List<UISprite> mSkillItems = new List<UISprite>();

    public UISprite mMagicSticksSp;
    public UISprite mNameSp;

    public UILabel mSkillTipsLab;
    public UILabel mSkillNameLab;
    public UILabel mUseGoldLab;
    public UILabel mUseRmbLab;
    public UILabel mGoldNumLab;

    /// <summary>
    /// Row for the next weapon level, filled by updateBuyLevelUpPrice. goldBuyUpgrade reads
    /// PriceGold from it. At level 5 it is not refilled and keeps the previous row.
    /// </summary>
    UIInfo.WeaponInfoNode mWeaponInfoNode;
    public GameObject mButtons;
    /// <summary>
    /// Shown weapon model. It is destroyed before each level change and rebuilt by
    /// updateWeaponModel.
    /// </summary>
    GameObject mWeaponObj = null;
    /// <summary>
    /// Key into the player's characterInfo and into the character table. The value "5000" also
    /// selects the tutorial branches in initView and goldBuyUpgrade.
    /// </summary>
    string mCurrentCharacterID = "5000";
    /// <summary>
    /// Kept as a decimal string. It is compared as text ("0", "5") and parsed with int.Parse
    /// elsewhere, so it must always hold a plain number.
    /// </summary>
    string mWeaponLv = "0";
    public GameObject mWeaponParentObj = null;

    /// <summary>
    /// Bill number from the 360 order reply. It is the key in m360OrderTable and the billNo sent in
    /// the status check.
    /// </summary>
    string mOrder = string.Empty;

    public GameEffectController mUI_Effect = null;

    MHUISwfLoad mSwfLoad = null;

    /// <summary>
    /// Adds the starblink loader as a child at a fixed local position. The null check keeps it to
    /// one instance.
    /// </summary>
    void Start()
    {
        if (mSwfLoad == null)
        {
            mSwfLoad = MHWidget.addChild<MHUISwfLoad>(gameObject);
            mSwfLoad.name = "starblink";
            mSwfLoad.transform.localPosition = new Vector3(48, 507, -5);
            mSwfLoad.loadStartblink();
        }
    }

    /// <summary>
    /// The Escape key press only triggers back() when running on Android.
    /// </summary>
    void Update()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                back();
            }
        }
    }

    /// <summary>
    /// Stores the character first and reads its level before the refresh calls, because each of
    /// them reads mCurrentCharacterID and mWeaponLv.
    /// </summary>
    public void initView(string _characterID)
    {
        mCurrentCharacterID = _characterID;
        mWeaponLv = (PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[mCurrentCharacterID] as Hashtable)["weaponLv"].ToString();
        mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;

        updateBuyLevelUpPrice();
        updateTips(int.Parse(mWeaponLv));
        updateSkillLabel();
        updateNameAndMSSp();
        updateWeaponModel();

        // Tutorial handling for character "5000" only. At level 0 with stored tutorial index 8,
        // the tutorial step is shown. In every other case for "5000" the tutorial is closed.
        if (mCurrentCharacterID.Equals("5000"))
        {
            if ((PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5000"] as Hashtable)["weaponLv"].ToString().Equals("0"))
            {
                int index = UnityEngine.PlayerPrefs.GetInt("bll_tutorial_index", -1);
                if (index == 8)
                {
                    MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step8, Tutorial.TutorialItemStep.ItemStep2);
                    // This overwrites the price text already set by updateBuyLevelUpPrice, so it
                    // must come after that call. The matching branch in goldBuyUpgrade raises the
                    // level without charging gold.
                    mUseGoldLab.text = "免费";
                }
                else
                {
                    MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
                }
            }
            else
            {
                MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
            }
           
        }
    }

    /// <summary>
    /// Picks the weapon and name sprites by character ID and resizes each with MakePixelPerfect. An
    /// unknown ID leaves the sprites unchanged.
    /// </summary>
    public void updateNameAndMSSp()
    {
        switch (mCurrentCharacterID)
        {
            case "5000":
                mMagicSticksSp.spriteName = "xingyi_ms";
                mMagicSticksSp.MakePixelPerfect();
                mNameSp.spriteName = "only_meiqi";
                mNameSp.MakePixelPerfect();
                break;
            case "5001":
                mMagicSticksSp.spriteName = "xingyi_ms";
                mMagicSticksSp.MakePixelPerfect();
                mNameSp.spriteName = "only_meixue";
                mNameSp.MakePixelPerfect();
                break;
            case "5002":
                mMagicSticksSp.spriteName = "xingwu_ms";
                mMagicSticksSp.MakePixelPerfect();
                mNameSp.spriteName = "only_beibei";
                mNameSp.MakePixelPerfect();
                break;
            case "5003":
                mMagicSticksSp.spriteName = "xianyue_ms";
                mMagicSticksSp.MakePixelPerfect();
                mNameSp.spriteName = "only_xiaolan";
                mNameSp.MakePixelPerfect();
                break;
            case "5004":
                mMagicSticksSp.spriteName = "light_sword";
                mMagicSticksSp.MakePixelPerfect();
                mNameSp.spriteName = "only_youle";
                mNameSp.MakePixelPerfect();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Level "0" greys every slot and checks the first box. Level "5" lights every slot and checks
    /// the fifth. Otherwise slots below the level are lit. For example, level "3" lights slots 0 to
    /// 2 with stars, greys slots 3 and 4, and checks box index 2. This method only ever sets
    /// checkboxes to checked.
    /// </summary>
    public void updateSkillLabel()
    {
        int length = mLabelList.Count;
        for (int i = 0; i < length; ++i)
        {
            if (mWeaponLv.Equals("0"))
            {
                mLabelList[i].color = new Color(0.2f, 0.2f, 0.2f);
                mSkillItems[i].spriteName = "skill_gray_" + (i + 1);
                if (i == 0)
                {
                    mCheckboxList[i].startsChecked = true;
                    mCheckboxList[i].isChecked = true;
                }
                mStars[i].enabled = false;
            }
            else if (mWeaponLv.Equals("5"))
            {
                mLabelList[i].color = new Color(0f, 1f, 1f);
                mSkillItems[i].spriteName = "skill_" + (i + 1);
                if (i == 4)
                {
                    mCheckboxList[4].startsChecked = true;
                    mCheckboxList[4].isChecked = true;
                }
                mStars[i].enabled = true;
            }
            else
            {
                // Lit slots use the "skill_" sprite with the 1-based slot number. Greyed slots use
                // "skill_gray_".
                if (i < int.Parse(mWeaponLv))
                {
                    mLabelList[i].color = new Color(0f, 1f, 1f);
                    mStars[i].enabled = true;
                    mSkillItems[i].spriteName = "skill_" + (i + 1);
                }
                else
                {
                    mLabelList[i].color = new Color(0.2f, 0.2f, 0.2f);
                    mStars[i].enabled = false;
                    mSkillItems[i].spriteName = "skill_gray_" + (i + 1);
                }

                if (i == (int.Parse(mWeaponLv) - 1))
                {
                    mCheckboxList[i].startsChecked = true;
                    mCheckboxList[i].isChecked = true;
                }
            }
        }
    }

    /// <summary>
    /// At level "5" there is nothing left to buy, so the buttons are hidden and both price labels
    /// are cleared.
    /// </summary>
    public void updateBuyLevelUpPrice()
    {
        if (mWeaponLv.Equals("5"))
        {
            NGUITools.SetActive(mButtons, false);
            mUseGoldLab.text = string.Empty;
            mUseRmbLab.text = string.Empty;
        }
        else
        {
            // Looks up the row for the next level. For example, mWeaponLv "2" gives the key
            // "Level3". The character row supplies WeaponID, and the weapon table entry for that
            // ID holds one row per level key.
            string weaponLevelKey = "Level" + (int.Parse(mWeaponLv) + 1);
            UIInfo.CharacterInfoNode characterInfoNode = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[mCurrentCharacterID] as Hashtable);
            mWeaponInfoNode = new UIInfo.WeaponInfoNode((UIDataControl.getInstance.mWeaponTable[characterInfoNode.WeaponID] as Hashtable)[weaponLevelKey] as Hashtable);

            NGUITools.SetActive(mButtons, true);
            mUseGoldLab.text = mWeaponInfoNode.PriceGold;
            // The paid price text is fixed, since the paid purchase always goes straight to level
            // 5.
            mUseRmbLab.text = "30元";
        }
    }

    /// <summary>
    /// Replaces the displayed model. The second if always runs, because the first block clears
    /// mWeaponObj.
    /// </summary>
    public void updateWeaponModel()
    {
        if (mWeaponObj != null)
        {
            MonoBehaviour.Destroy(mWeaponObj);
            mWeaponObj = null;
        }

        if (mWeaponObj == null)
        {
            UIInfo.CharacterInfoNode characterInfoNode = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[mCurrentCharacterID] as Hashtable);
            UIInfo.WeaponNode weaponNode = new UIInfo.WeaponNode(UIDataControl.getInstance.mWeaponTable[characterInfoNode.WeaponID] as Hashtable);
            // Prefab suffix is level minus one, floored at zero. Levels "0" and "1" both load
            // suffix "0", and level "3" loads suffix "2".
            string lvString = "0";
            if (!mWeaponLv.Equals("0"))
            {
                lvString = "" + (int.Parse(mWeaponLv) - 1);
            }
            mWeaponObj = MHWidget.Instantiate(MHConstant.mWEAPON_SHOW_PREFAB_PATH + weaponNode.Name + lvString);
            // Parents the model under mWeaponParentObj and hands that object's Camera to
            // MagicBarRotate.
            mWeaponObj.transform.parent = mWeaponParentObj.gameObject.transform;
            mWeaponObj.GetComponent<MagicBarRotate>().camera = mWeaponParentObj.GetComponent<Camera>();
            mWeaponObj.transform.localPosition = new Vector3(0f, -0.2f, 1.53f);
        }
    }

    /// <summary>
    /// Maps the clicked checkbox's object name to a level for the tip text only. Any other name
    /// shows the level 1 text through case 0.
    /// </summary>
    public void onCheckboxClick(GameObject _obj)
    {
        switch (_obj.name)
        {
            case "Checkbox1":
                updateTips(1);
                break;
            case "Checkbox2":
                updateTips(2);
                break;
            case "Checkbox3":
                updateTips(3);
                break;
            case "Checkbox4":
                updateTips(4);
                break;
            case "Checkbox5":
                updateTips(5);
                break;
            default:
                updateTips(0);
                break;
        }
    }

    /// <summary>
    /// Display only. Levels 0 and 1 show the same text, and a value outside 0 to 5 leaves both
    /// labels as they were.
    /// </summary>
    public void updateTips(int _level)
    {
        switch (_level)
        {
            case 0:
                mSkillNameLab.text = "Lv1 超量攻击";
                mSkillTipsLab.text = "减少能量消耗";
                break;
            case 1:
                mSkillNameLab.text = "Lv1 超量攻击";
                mSkillTipsLab.text = "减少能量消耗";
                break;
            case 2:
                mSkillNameLab.text = "Lv2 速射进攻";
                mSkillTipsLab.text = "冷却时间缩短";
                break;
            case 3:
                mSkillNameLab.text = "Lv3 致命打击";
                mSkillTipsLab.text = "减少更多能量消耗";
                break;
            case 4:
                mSkillNameLab.text = "Lv4 能量蓄积";
                mSkillTipsLab.text = "消灭敌人更多MP";
                break;
            case 5:
                mSkillNameLab.text = "Lv5 战斗艺术";
                mSkillTipsLab.text = "消灭敌人更多积分";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 金币购买升级
    /// </summary>
    public void goldBuyUpgrade()
    {
        // Tutorial path. For "5000" at level 0 with tutorial index 8, the upgrade is granted with
        // no gold check or deduction. The tutorial index moves to 9, so this happens once, and the
        // method returns early. Other "5000" cases close the tutorial and fall through to the
        // normal purchase.
        if (mCurrentCharacterID.Equals("5000"))
        {
            if ((PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5000"] as Hashtable)["weaponLv"].ToString().Equals("0"))
            {
                int index = UnityEngine.PlayerPrefs.GetInt("bll_tutorial_index", -1);
                if (index == 8)
                {
                    if (mWeaponObj != null)
                    {
                        MonoBehaviour.Destroy(mWeaponObj);
                        mWeaponObj = null;
                    }
                    MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
                    UnityEngine.PlayerPrefs.SetInt("bll_tutorial_index", 9);

                    mWeaponLv = "" + (int.Parse(mWeaponLv) + 1);
                    (PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[mCurrentCharacterID] as Hashtable)["weaponLv"] = mWeaponLv;
                    TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "40", 1);
                    if (mWeaponLv.Equals("5"))
                    {
                        TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "45", 1);
                    }
                    TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "40", 1);
                    int weaponLv5Num = 0;
                    // Counts owned characters whose weapon is at level "5", including the one just
                    // upgraded, and reports that total.
                    foreach (DictionaryEntry de in PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo)
                    {
                        UIInfo.HadCharacterInfoNode node = new UIInfo.HadCharacterInfoNode(de.Value as Hashtable);
                        if (node.weaponLv.Equals("5"))
                        {
                            ++weaponLv5Num;
                        }
                    }
                    TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "45", weaponLv5Num);
                    TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "40", 1);
                    PlayerInfoData.getInstance.savePlayerInfo();
                    if (mUI_Effect)
                    {
                        NGUITools.SetActive(mUI_Effect.gameObject, true);
                        mUI_Effect.play();
                        CancelInvoke();
                        // CancelInvoke drops any refresh still pending from an earlier purchase,
                        // so quick repeated purchases end with a single refresh. The delayed
                        // refresh is scheduled only inside this block.
                        Invoke("updateGoldBuy", 2.5f);
                    }
                    return;
                }
                else
                {
                    MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
                }
            }
            else
            {
                MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
            }
        }

        // Gold and price are both numeric strings compared as integers. The price comes from the
        // row loaded by the last updateBuyLevelUpPrice.
        if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) < int.Parse(mWeaponInfoNode.PriceGold))
        {
            MHUIManager.mSharedInstance.showGameTipsView(true);
            MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
        }
        else
        {
            // Removes the old model now. The new one appears only when the delayed updateGoldBuy
            // rebuilds it.
            if (mWeaponObj != null)
            {
                MonoBehaviour.Destroy(mWeaponObj);
                mWeaponObj = null;
            }
            
            // Example: gold "500" and price "200" leave "300". useGoldNumber adds the price to a
            // running total, and that total is reported to the task.
            PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - int.Parse(mWeaponInfoNode.PriceGold));
            mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
            PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber) + int.Parse(mWeaponInfoNode.PriceGold));
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "2", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber));

            //友盟统计虚拟币支出
            Umeng.GA.Buy(mCurrentCharacterID + "_" + mWeaponLv, 1, double.Parse(mWeaponInfoNode.PriceGold));

            // Raised after the Umeng report, so the reported item name carries the level before
            // the purchase.
            mWeaponLv = "" + (int.Parse(mWeaponLv) + 1);
            (PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[mCurrentCharacterID] as Hashtable)["weaponLv"] = mWeaponLv;
            TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "40", 1);
            if (mWeaponLv.Equals("5"))
            {
                TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "45", 1);
            }
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "40", 1);
            int weaponLv5Num = 0;
            foreach (DictionaryEntry de in PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo)
            {
                UIInfo.HadCharacterInfoNode node = new UIInfo.HadCharacterInfoNode(de.Value as Hashtable);
                if (node.weaponLv.Equals("5"))
                {
                    ++weaponLv5Num;
                }
            }
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "45", weaponLv5Num);
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "40", 1);
            PlayerInfoData.getInstance.savePlayerInfo();
            if (mUI_Effect)
            {
                NGUITools.SetActive(mUI_Effect.gameObject, true);
                mUI_Effect.play();
                CancelInvoke();
                Invoke("updateGoldBuy", 2.5f);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke. Renaming it breaks the "updateGoldBuy" string in
    /// goldBuyUpgrade. The price is refreshed first so the row for the next level is ready before
    /// another purchase.
    /// </summary>
    public void updateGoldBuy()
    {
        updateBuyLevelUpPrice();
        updateSkillLabel();
        updateTips(int.Parse(mWeaponLv));
        updateWeaponModel();
    }


    /// <summary>
    /// Channel "0" grants level 5 at once. Channel "10" starts the server-side 360 order flow.
    /// Every other channel calls the Android pay bridge with the product code from
    /// MHStoreList.checkItemTypes("3"), and names this object and androidPaySuccess as the callback
    /// target.
    /// </summary>
    public void rmbBuyUpgrade()
    {
        if (MHConstant.mUMENG_APP_CHANNEL.Equals("0"))
        {
            editorPaySuccess();
        }
        else if (MHConstant.mUMENG_APP_CHANNEL.Equals("10"))
        {
            sendTo360Order();
        }
        else
        {
            string targetProduct = ((int)MHStoreList.checkItemTypes("3")).ToString();//计费点
            UnityCallAndroid.getInstance().pay(targetProduct, gameObject.name, "androidPaySuccess");
        }
    }

    public void iphonePaySuccess()
    {
    }

    /// <summary>
    /// Reached from the Android pay callback and from a confirmed 360 order. The channel string is
    /// parsed as an int for the Umeng report, so a non-numeric channel throws before paySuccess
    /// runs.
    /// </summary>
    public void androidPaySuccess()
    {
        //友盟统计充值次数
        int type = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
        int price_number = 1;//必须按充值物品个数填写，不能错误比如10000金币只能填写1不能填10000
        double money = 0f;
        Umeng.GA.Pay(30, type, mCurrentCharacterID + "_武器满级", price_number, money);

        paySuccess();
    }

    public void editorPaySuccess()
    {
        paySuccess();
    }

    /// <summary>
    /// Sets the level straight to "5" whatever it was before, then reports tasks and saves. Unlike
    /// the gold path, no Day task is updated here.
    /// </summary>
    public void paySuccess()
    {
        if (mWeaponObj != null)
        {
            MonoBehaviour.Destroy(mWeaponObj);
            mWeaponObj = null;
        }

        mWeaponLv = "5";
        (PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[mCurrentCharacterID] as Hashtable)["weaponLv"] = mWeaponLv;
        TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "40", 1);
        if (mWeaponLv.Equals("5"))
        {
            TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "45", 1);
        }
        int weaponLv5Num = 0;
        foreach (DictionaryEntry de in PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo)
        {
            UIInfo.HadCharacterInfoNode node = new UIInfo.HadCharacterInfoNode(de.Value as Hashtable);
            if (node.weaponLv.Equals("5"))
            {
                ++weaponLv5Num;
            }
        }
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "45", weaponLv5Num);
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "40", 1);
        PlayerInfoData.getInstance.savePlayerInfo();
        if (mUI_Effect)
        {
            NGUITools.SetActive(mUI_Effect.gameObject, true);
            mUI_Effect.play();
            CancelInvoke();
            Invoke("updateBuyRmb", 2.5f);
        }
    }

    /// <summary>
    /// Called by name through Invoke from paySuccess, so renaming it breaks that string.
    /// </summary>
    public void updateBuyRmb()
    {
        updateBuyLevelUpPrice();
        updateSkillLabel();
        updateTips(int.Parse(mWeaponLv));
        updateWeaponModel();
    }

    /// <summary>
    /// Starts a cutscene that is given this object and the name "openChooseView" to call next, so
    /// that method name must stay stable.
    /// </summary>
    public void back()
    {
        MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "openChooseView");
    }

    /// <summary>
    /// Switches the UI state, hides this view, opens and initialises the choose view, then closes
    /// the cutscene last.
    /// </summary>
    public void openChooseView()
    {
        MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.ChooseView;
        MHUIManager.mSharedInstance.showIntensifyView(false);
        MHUIManager.mSharedInstance.showChooseView(true);
        MHUIManager.mSharedInstance.mChooseView.initView();
        MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
    }

    /// <summary>
    /// Same cutscene handoff as back, ending in openShopView.
    /// </summary>
    public void showShopView()
    {
        MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "openShopView");
    }

    public void openShopView()
    {
        MHUIManager.mSharedInstance.showIntensifyView(false);
        MHUIManager.mSharedInstance.showShopView(true);
        MHUIManager.mSharedInstance.mShopView.showGoldView();
        MHUIManager.mSharedInstance.mShopView.InitShowGold();
        MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
    }

    //360支付
    public void sendTo360Order()
    {
        // Sends the stored user id, empty if none, as the access key.
        string user_id = UnityEngine.PlayerPrefs.GetString("only_user_id", string.Empty);

        RequestCommand send = new RequestCommand();
        Header headerSend = new Header() { access_key = user_id, reqCode = SendPro.m360_PAY_ID, channel = MHConstant.mUMENG_APP_CHANNEL };
        send.header = headerSend;
        
        //发送
        byte[] sendBuf = MHTool.protobufEncode<RequestCommand>(send);
        RequestCommand test = MHTool.protobufDecode<RequestCommand>(sendBuf);
        // Queues the request with sendTo360Order and receiveFrom360Order as its callbacks. The
        // loading indicator keyed by m360_PAY_ID is removed in the reply handler.
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseQihooBillNo>(sendBuf, this, sendTo360Order, receiveFrom360Order, MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, test));
        RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0f, 0f, -20f));
    }

    /// <summary>
    /// Stores the bill number and saves the access key from the shared reply header as the user id.
    /// It then opens 360 payment with that id in both user arguments, amount "30" and the same
    /// product code as the Android path.
    /// </summary>
    public void receiveFrom360Order(object _object)
    {
        ResponseQihooBillNo response = _object as ResponseQihooBillNo;

        mOrder = response.qihooBillNo;

        Header headerRecv = GameController.SharedInstance.mHeader as Header;
        UnityEngine.PlayerPrefs.SetString("only_user_id", headerRecv.access_key);
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);

        string user = UnityEngine.PlayerPrefs.GetString("only_user_id", string.Empty);
        string targetProduct = ((int)MHStoreList.checkItemTypes("3")).ToString();//计费点
        UnityCallAndroid.getInstance().do360Pay("武器满级", targetProduct, "30", user, user, mOrder);
    }

    /// <summary>
    /// Adds the order to m360OrderTable with value "3" before its status is known. The Umeng report
    /// is sent here too, before the status reply.
    /// </summary>
    public void sendToCheck360Order()
    {
        //友盟统计充值次数
        MHUIManager.mSharedInstance.m360OrderTable[mOrder] = "3";
        int type = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
        int price_number = 1;//必须按充值物品个数填写，不能错误比如10000金币只能填写1不能填10000
        double money = 0f;
        Umeng.GA.Pay(30, type, mCurrentCharacterID + "_武器满级", price_number, money);

        //查找订单数据
        string user_id = UnityEngine.PlayerPrefs.GetString("only_user_id", string.Empty);

        RequestCommand send = new RequestCommand();
        Header headerSend = new Header() { access_key = user_id, reqCode = SendPro.m360_PAY_ID, channel = MHConstant.mUMENG_APP_CHANNEL };
        // Asks the server for the status of the bill number saved in mOrder.
        RequestBillStatus detail = new RequestBillStatus() { billNo = mOrder };
        send.header = headerSend;
        send.requestBillStatus = detail;

        byte[] sendBuf = MHTool.protobufEncode<RequestCommand>(send);
        RequestCommand test = MHTool.protobufDecode<RequestCommand>(sendBuf);
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseBillStatus>(sendBuf, this, sendToCheck360Order, receiveFromCheck360Order, MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, test));
        RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0f, 0f, -20f));
    }

    /// <summary>
    /// Only status "1" grants the upgrade. It removes the order from the table, saves the rest as
    /// JSON under "360_order", and goes through androidPaySuccess, which sends its own Umeng report
    /// and calls paySuccess. Other statuses keep the order in the table.
    /// </summary>
    public void receiveFromCheck360Order(object _object)
    {
        ResponseBillStatus response = _object as ResponseBillStatus;
        switch (response.status)
        {
            case "1":
                MHUIManager.mSharedInstance.m360OrderTable.Remove(mOrder);
                string jsonString = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);
                UnityEngine.PlayerPrefs.SetString("360_order", jsonString);

                androidPaySuccess();
                break;
            case "0":
                break;
            case "-1":
                break;
            case "-2":
                break;
            default:
                break;
        }
        // The loading indicator is removed whatever the status.
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
    }
}
