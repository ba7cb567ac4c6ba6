/*
 * Drives a lucky-draw wheel screen made of a ring of blinking light sprites and a wheel that spins
 * onto randomly chosen rewards, plus the purchase flow that pays for each draw. A purchase sets
 * mPayId and then, depending on MHConstant.mUMENG_APP_CHANNEL, grants the draw at once, goes
 * through Android pay, or goes through the 360 order, payment and bill-status check. Every
 * successful path ends in startTurn for one draw or draw6Rewards for six. Those methods pick
 * reward ids and raise mIsRun or mIs6Run. FixedUpdate then rotates the wheel each physics step
 * and, at the end angle, calls getReword or give6Reward, which add items to PlayerInfoData and
 * save. While either flag is set, purchases, back and shop navigation are ignored.
 */
using com.cysato.game.balala3d.protoc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Umeng;

public class MHUILuckTurnTableView : MHGameObject
{
    /// <summary>
    /// Wheel transform that FixedUpdate rotates around z; refreshView and the end of a six-draw
    /// reset it to zero.
    /// </summary>
    public GameObject mTurnTableObj;

    /// <summary>
    /// Shows the player's gold string; it is refreshed on enable and whenever a gold reward is
    /// added.
    /// </summary>
    public UILabel mGoldLab;

    /// <summary>
    /// Light sprites built once by initView, one per mLightCount; each index is also used into
    /// mColorIndexs.
    /// </summary>
    private List<UISprite> mLights = new List<UISprite>();

    /// <summary>
    /// Stop offset for a single draw, in degrees beyond the base turn of mDefaultRunTimes * -360;
    /// startTurn always sets it negative.
    /// </summary>
    private float mNeedRunAngle;

    /// <summary>
    /// True while a single draw spins; FixedUpdate clears it just before calling getReword.
    /// </summary>
    private bool mIsRun;

    /// <summary>
    /// True while the six-draw spin runs; FixedUpdate clears it after give6Reward.
    /// </summary>
    private bool mIs6Run;

    /// <summary>
    /// Spin speed in degrees per second. Both draws start at 270, and a single draw slows by 3 per
    /// physics step down to 60.
    /// </summary>
    private float mRunSpeed = 20;

    private float mDefaultSpeedUpAngle = 360;

    private float mDefaultSpeedDownAngle = 180;

    /// <summary>
    /// Multiplier for the stop angles: with 2, a single draw's base is -720 degrees and a six-draw
    /// ends at 2 * -480 = -960.
    /// </summary>
    private float mDefaultRunTimes = 2;

    /// <summary>
    /// Accumulated wheel angle in degrees. It is kept unwrapped past -360 so the stop tests can
    /// compare it against multi-turn totals.
    /// </summary>
    private float mEulerAngles;

    public GameObject mLightObj;

    /// <summary>
    /// Distance of each light from mLightObj's origin, in local units.
    /// </summary>
    public float mRadius = 280f;

    /// <summary>
    /// Must stay at or below the 32 entries of mColorIndexs, which the blink loops index once per
    /// light.
    /// </summary>
    public int mLightCount = 32;

    /// <summary>
    /// Sprite names in the light atlas, indexed 0 to 3 by mColorIndexs.
    /// </summary>
    private string[] mColors = new string[] { "bule", "yellow", "red", "orange" };

    /// <summary>
    /// Current colour index for each light. Each blink tick advances every entry by one and wraps 3
    /// back to 0, so neighbouring lights keep their offset while the colours shift.
    /// </summary>
    private int[] mColorIndexs = new int[] { 0, 3, 2, 1, 0, 3, 2, 1, 0, 3, 2, 1, 0, 3, 2, 1, 0, 3, 2, 1, 0, 3, 2, 1, 0, 3, 2, 1, 0, 3, 2, 1 };

    /// <summary>
    /// Seconds since the last blink tick, shared by the idle branch and both spinning branches;
    /// startTurn and draw6Rewards zero it.
    /// </summary>
    private float mTimeDelta = 0;

    /// <summary>
    /// Table key of the single-draw reward that startTurn chooses and getReword reads.
    /// </summary>
    private string mRewardId = "1201";

    public GameObject mOutTable;

    /// <summary>
    /// "1" selects one draw and "2" six; androidPaySuccess, editorPaySuccess and the 360 methods
    /// treat any value other than "1" as the six-draw case.
    /// </summary>
    private string mPayId = "1";

    /// <summary>
    /// The six reward ids from draw6Rewards, held until the spin ends and give6Reward grants them.
    /// </summary>
    private List<string> mIds;
    /// <summary>
    /// Bill number returned by the 360 order request; sendToCheck360Order checks its status and
    /// uses it as the key in m360OrderTable.
    /// </summary>
    private string       mOrder = string.Empty;

    /// <summary>
    /// Star-blink animation child, created once in Start.
    /// </summary>
    private MHUISwfLoad mSwfLoad;

    /// <summary>
    /// 初始化界面
    /// </summary>
    void Start()
    {
        // Unity calls Start only once per component, so this child is not recreated and the y
        // scale below is not compounded when the view is re-enabled.
        if (mSwfLoad == null)
        {
            mSwfLoad = MHWidget.addChild<MHUISwfLoad>(gameObject);
            mSwfLoad.name = "starblink";
            mSwfLoad.transform.localPosition = new Vector3(48.0f, 507, -10);
            mSwfLoad.loadStartblink();
        }
        // Stretches the outer frame's height by the factor from MHSystem.getWHScale and keeps x
        // and z unchanged.
        mOutTable.transform.localScale = new Vector3(mOutTable.transform.localScale.x, mOutTable.transform.localScale.y * MHSystem.getWHScale(), mOutTable.transform.localScale.z);
    }

    // Update is called once per frame
    void Update()
    {
        // The Android back key acts like the back button, so it is ignored while a spin runs.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                back();
            }
        }
    }

    void FixedUpdate()
    {
        // Idle branch: with no spin active, the lights step colour every 0.5 s. Inside
        // FixedUpdate, Time.deltaTime returns the fixed timestep, so mTimeDelta grows by that
        // amount on each call.
        if(!mIs6Run&&!mIsRun)
        { 
            mTimeDelta += Time.deltaTime;
            if (mTimeDelta >= 0.5f)
            {
                mTimeDelta = 0;
                for (int i = 0; i < mLights.Count; i++)
                {
                    mColorIndexs[i]++;
                    if (mColorIndexs[i] > 3)
                    {
                        mColorIndexs[i] = 0;
                    }
                    mLights[i].spriteName = mColors[mColorIndexs[i]];
                    mLights[i].MakePixelPerfect();
                }
            }
        }

        // Six-draw branch: the lights step every 0.1 s and the wheel turns at a constant mRunSpeed
        // with no deceleration.
        if(mIs6Run)
        {
            mTimeDelta += Time.deltaTime;
            if (mTimeDelta >= 0.1f)
            {
                mTimeDelta = 0;
                for (int i = 0; i < mLights.Count; i++)
                {
                    mColorIndexs[i]++;
                    if (mColorIndexs[i] > 3)
                    {
                        mColorIndexs[i] = 0;
                    }
                    mLights[i].spriteName = mColors[mColorIndexs[i]];
                    mLights[i].MakePixelPerfect();
                }
            }

            // localRotation is rebuilt each step from the unwrapped total, so the angle can run
            // past -360 without a jump.
            mEulerAngles -= mRunSpeed * Time.deltaTime;
            mTurnTableObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, mEulerAngles));
        
            // The spin ends at -960 degrees, which takes about 3.6 s at 270 degrees per second.
            // give6Reward runs before the flag clears, and the wheel is then reset to zero.
            if (mEulerAngles <= mDefaultRunTimes * -480)
            {
                give6Reward(this.mIds);
                mIs6Run = false;
                mTurnTableObj.transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
        // Single-draw branch: it blinks at the same rate, runs at full speed until a deceleration
        // point, then slows and stops at mDefaultRunTimes * -360 + mNeedRunAngle.
        if (mIsRun)
        {
            mTimeDelta += Time.deltaTime;
            if (mTimeDelta >= 0.1f)
            {
                mTimeDelta = 0;
                for (int i = 0; i < mLights.Count; i++)
                {
                    mColorIndexs[i]++;
                    if (mColorIndexs[i] > 3)
                    {
                        mColorIndexs[i] = 0;
                    }
                    mLights[i].spriteName = mColors[mColorIndexs[i]];
                    mLights[i].MakePixelPerfect();
                }
            }

            mEulerAngles -= mRunSpeed * Time.deltaTime;
            mTurnTableObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, mEulerAngles));
            // Targets of -180 or lower (-202.5 to -337.5) start slowing at -720 degrees. Smaller
            // targets start 180 degrees earlier, at -540. Either way the braking stretch is
            // between 202.5 and 337.5 degrees.
            if (mNeedRunAngle <= -180)
            {
                if (mEulerAngles <= mDefaultRunTimes * -360)
                {
                    // Speed drops by 3 per physics step. From 270 it reaches the floor of 60 after
                    // 70 steps, and the wheel then creeps at 60 degrees per second.
                    mRunSpeed -= 3.0f;
                    if (mRunSpeed <= 60)
                    {
                        mRunSpeed = 60;
                    }
                    // This is the stop test mEulerAngles + 720 <= mNeedRunAngle. Example: a target
                    // of -202.5 stops once the total reaches -922.5, and the crossing step may
                    // overshoot by one step's rotation.
                    if (mEulerAngles - mDefaultRunTimes * -360 <= mNeedRunAngle)
                    {
                        mIsRun = false;
                        getReword();
                    }
                }
            }
            else if (mEulerAngles <= mDefaultRunTimes * -360 + 180)
            {
                // Example: a target of -22.5 starts slowing at -540 and stops once the total
                // reaches -742.5.
                mRunSpeed -= 3.0f;
                if (mRunSpeed <= 60)
                {
                    mRunSpeed = 60;
                }
                if (mEulerAngles - mDefaultRunTimes * -360 <= mNeedRunAngle)
                {
                    mIsRun = false;
                    getReword();
                }
            }
        }
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void initView()
    {
        // On re-enable the sprites already exist, so only their colours are reset to the i % 4
        // pattern and no duplicate lights are created.
        if (mLights.Count > 0)
        {
            for (int i = 0; i < mLights.Count; i++)
            {
                int colorIndex = i % 4;
                mLights[i].spriteName = mColors[colorIndex];
                mLights[i].MakePixelPerfect();
            }
            return;
        }
        // Spaces the lights evenly on a circle of mRadius with an angle step of 2π / mLightCount,
        // taking x from sin and y from cos. Light 0 sits at the top at (0, 280), and the ring runs
        // clockwise. With 32 lights each step is 11.25 degrees, so light 8 lands at (280, 0).
        for (int i = 0; i < mLightCount; i++)
        { 
            UISprite light = MHSprite.spriteWithTexture(mLightObj, MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_luck_turntable_ui", "bule");
            light.name = "light_" + i;
            light.depth = 3;
            light.transform.localPosition = new Vector3(mRadius*Mathf.Sin(Mathf.PI * 2 / mLightCount * i), mRadius * Mathf.Cos(Mathf.PI * 2 / mLightCount * i), 0);
			mLights.Add(light);
        }
        // The starting colours follow i % 4, which is a different sequence from mColorIndexs. From
        // the first blink tick on, the sprites take their names from mColorIndexs.
        for (int i = 0; i < mLights.Count; i++)
        {
            int colorIndex = i % 4;
            mLights[i].spriteName = mColors[colorIndex];
            mLights[i].MakePixelPerfect();
        }
    }

    /// <summary>
    /// 界面显示时调用
    /// </summary>
    void OnEnable()
    {
        // Order on enable: build or reset the lights, zero the wheel, then show the current gold.
        initView();
        refreshView();
        mGoldLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
    }

    /// <summary>
    /// 刷新摇奖机
    /// </summary>
    public void refreshView()
    {
        // Zeroes the wheel before each single draw and whenever the view is enabled; the draw
        // methods zero mEulerAngles separately.
        mTurnTableObj.transform.eulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 开始转动
    /// </summary>
    public void startTurn()
    {
        // Guards only against a running single draw; the buy methods check both flags before a
        // payment can lead here.
        if (mIsRun)
        {
            return;
        }
        // The light effect stays stopped during the spin, and getReword restarts it.
        if (mUI_Effect)
        {
            mUI_Effect.stop();
        }
        refreshView();
        // Random.Range with ints returns 0 to 99, so ids 1201 through 1208 get weights of 30, 15,
        // 10, 15, 4, 3, 3 and 20 percent. Each target is an odd multiple of -22.5, and the targets
        // are spaced 45 degrees apart. Example: 50 selects 1203, which stops at -720 - 112.5 =
        // -832.5 degrees.
        int number = UnityEngine.Random.Range(0, 100);
        if (number < 30)
        {
            mNeedRunAngle = -22.5f;
            mRewardId = "1201";
        }
        else if (number >= 30 && number < 45)
        {
            mNeedRunAngle = -337.5f;
            mRewardId = "1202";
        }
        else if (number >= 45 && number < 55)
        {
            mNeedRunAngle = -112.5f;
            mRewardId = "1203";
        }
        else if (number >= 55 && number < 70)
        {
            mNeedRunAngle = -157.5f;
            mRewardId = "1204";
        }
        else if (number >= 70 && number < 74)
        {
            mNeedRunAngle = -292.5f;
            mRewardId = "1205";
        }
        else if (number >= 74 && number < 77)
        {
            mNeedRunAngle = -202.5f;
            mRewardId = "1206";
        }
        else if (number >= 77 && number < 80)
        {
            mNeedRunAngle = -247.5f;
            mRewardId = "1207";
        }
        else
        {
            mNeedRunAngle = -67.5f;
            mRewardId = "1208";
        }
        // Sets fresh spin state: full speed, angle from zero and a restarted blink timer. Raising
        // mIsRun last starts FixedUpdate's single-draw branch.
        mRunSpeed = 270;
        mEulerAngles = 0;
        mTimeDelta = 0;
        mIsRun = true;
    }

    /// <summary>
    /// Picks six reward ids and starts a fixed-length spin; nothing is granted until FixedUpdate
    /// reaches -960 degrees.
    /// </summary>
    public void draw6Rewards()
    {
        List<string> ids = new List<string>();
        // The five ordinary draws use the single-draw weights, except that 74 to 99 all map to
        // 1208 (26 percent), so 1206 and 1207 never appear among them.
        for(int i=0;i<5;i++)
        {
            int number = UnityEngine.Random.Range(0, 100);
            if (number < 30)
            {
                ids.Add("1201");
            }
            else if (number >= 30 && number < 45)
            {
                ids.Add("1202");
            }
            else if (number >= 45 && number < 55)
            {
                ids.Add("1203");
            }
            else if (number >= 55 && number < 70)
            {
                ids.Add("1204");
            }
            else if (number >= 70 && number < 74)
            {
                ids.Add("1205");
            }
            else
            {
                ids.Add("1208");
            }
        }
        // The sixth entry is always 1206 or 1207, split evenly.
        int number6 = UnityEngine.Random.Range(0, 100);
        if (number6 < 50)
        {
            ids.Add("1206");
        }
        else
        {
            ids.Add("1207");
        }
        this.mIds = ids;
        
        mRunSpeed = 270;
        mEulerAngles = 0;
        mTimeDelta = 0;
        mIs6Run = true;
        //摇奖时特效暂停
        if (mUI_Effect)
        {
            mUI_Effect.stop();
        }
    }

    /// <summary>
    /// Grants every id in _ids, counting duplicates separately, then saves once and opens the draw
    /// dialog with the same list. Each id must exist in mLuckTurntableTable. Counts are stored as
    /// strings: int.Parse reads them, they are summed and written back, so a non-numeric value
    /// throws before the save.
    /// </summary>
    public void give6Reward(List<string> _ids)
    {
        int count = _ids.Count;
        for(int i=0;i<count;i++)
        {
            UIInfo.LuckTurntableNode luckTurntableNode = new UIInfo.LuckTurntableNode(UIDataControl.getInstance.mLuckTurntableTable[_ids[i]] as Hashtable);
            // The Type string selects which PlayerInfoData field grows. An unrecognised type adds
            // nothing, but its id still appears in the dialog.
            switch (luckTurntableNode.Type)
            {
                case "补签卡":
                    PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(luckTurntableNode.Number));
                    break;
                case "金币":
                    PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(luckTurntableNode.Number));
                    mGoldLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
                    break;
                case "随机起始道具":
                    // Integer Range(0, 3) yields 0, 1 or 2 with equal odds, choosing prop "1000",
                    // "1001" or "1002". The chosen entry must be a Hashtable with a "Number" key.
                    int index = UnityEngine.Random.Range(0, 3);
                    if (index == 0)
                    {
                        int yaoShui = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"].ToString());
                        (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"] = "" + (yaoShui + int.Parse(luckTurntableNode.Number));
                    }
                    else if (index == 1)
                    {
                        int luoPan = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"].ToString());
                        (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"] = "" + (luoPan + int.Parse(luckTurntableNode.Number));  
                    }
                    else
                    {
                        int yaoSha = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"].ToString());
                        (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"] = "" + (yaoSha + int.Parse(luckTurntableNode.Number));   
                    }
                    break;
                case "复活币":
                    PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(luckTurntableNode.Number));
                    break;

                case "天使碎片":
                    PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(luckTurntableNode.Number));
                    break;
                case "恶魔碎片":
                    PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(luckTurntableNode.Number));
                    break;
                default:
                    break;
            }
        }
        // Player data is written once per six-draw, after all six rewards are applied.
        PlayerInfoData.getInstance.savePlayerInfo();
        MHUIManager.mSharedInstance.showLuckdrawDialog(true);
        MHUIManager.mSharedInstance.mLuckdrawDialog.init(_ids);
    }

    /// <summary>
    /// 随机获得奖励
    /// 补签卡_金币_药水_罗盘_咬杀
    /// </summary>
    public void getReword()
    {
        // Applies the single reward chosen by startTurn using the same type rules as give6Reward,
        // then saves and shows a floating tip.
        UIInfo.LuckTurntableNode luckTurntableNode = new UIInfo.LuckTurntableNode(UIDataControl.getInstance.mLuckTurntableTable[mRewardId] as Hashtable);
        switch (luckTurntableNode.Type)
        {
            case "补签卡":
                PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.signCardCount) + int.Parse(luckTurntableNode.Number));
                break;
            case "金币":
                PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + int.Parse(luckTurntableNode.Number));
                mGoldLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
                break;
            case "随机起始道具":
                int index = UnityEngine.Random.Range(0, 3);
                if (index == 0)
                {
                    int yaoShui = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"].ToString());
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1000"] as Hashtable)["Number"] = "" + (yaoShui + int.Parse(luckTurntableNode.Number));
                }
                else if (index == 1)
                {
                    int luoPan = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"].ToString());
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1001"] as Hashtable)["Number"] = "" + (luoPan + int.Parse(luckTurntableNode.Number));   
                }
                else
                {
                    int yaoSha = int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"].ToString());
                    (PlayerInfoData.getInstance.mPlayerInfoNode.prop["1002"] as Hashtable)["Number"] = "" + (yaoSha + int.Parse(luckTurntableNode.Number));   
                }
                break;
            case "复活币":
                PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.resurrectionCoin) + int.Parse(luckTurntableNode.Number));
                break;
            case "天使碎片":
                PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) + int.Parse(luckTurntableNode.Number));
                break;
            case "恶魔碎片":
                PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) + int.Parse(luckTurntableNode.Number));
                break;
            default:
                break;
        }
        PlayerInfoData.getInstance.savePlayerInfo();
        // The tip text uses NGUI [RRGGBB] colour markup. The tip moves from y -10 to 10 over 2 s,
        // while the label fades over 3 s and the background over 2 s.
        MHUIManager.mSharedInstance.showRewardsTips("[FFFF00]恭喜获得[00ff00]" + luckTurntableNode.Type + "*" + luckTurntableNode.Number + "[FFFF00]!", true, 320.0f);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0, -10, -20), new Vector3(0, 10, -20), 2f);

        // Both fades name "destory" on this object, which is the method below that hides the tip.
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 3);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 2);
        // Restores the light effect that startTurn stopped; give6Reward does not restart it.
        if (mUI_Effect)
        {
            NGUITools.SetActive(mUI_Effect.gameObject, true);
            mUI_Effect.play();
        }
        
        if (AudioManager.SharedInstance != null)
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_fireworks1, 1f, 1f);
    }
    /// <summary>
    /// Hides the reward tip; the fades above reference it by name.
    /// </summary>
    public void destory()
    {
        MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 320.0f);
    }
    /// <summary>
    /// 购买2人民币次数
    /// </summary>
    public void buy2RMBCount()
    {
        // Purchase entry for one draw, refused during any spin. It then routes by channel: "0"
        // grants at once, "10" starts the 360 order flow, and any other channel calls the Android
        // pay bridge.
        if (mIsRun)
        {
            return;
        }
        if (mIs6Run)
        {
            return;
        }
        mPayId = "1";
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
            // The product id is the value from MHStoreList.checkItemTypes cast to int. The object
            // name and "androidPaySuccess" are passed as strings, so that string must stay equal
            // to the method name below.
            string productId = ((int)MHStoreList.checkItemTypes(mPayId)).ToString();
            UnityCallAndroid.getInstance().pay(productId, gameObject.name, "androidPaySuccess");
        }
    }

    /// <summary>
    /// 购买10人民币次数
    /// </summary>
    public void buy6RMBCount()
    {
        // Same routing as buy2RMBCount but with mPayId "2", which every success path turns into
        // draw6Rewards.
        if (mIsRun)
        {
            return;
        }
        if (mIs6Run)
        {
            return;
        }
        mPayId = "2";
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
            string productId = ((int)MHStoreList.checkItemTypes(mPayId)).ToString();
            UnityCallAndroid.getInstance().pay(productId, gameObject.name, "androidPaySuccess");
        }
    }

    public void iphonePaySuccess()
    {

    }

    /// <summary>
    /// Reached by name after Android payment and from receiveFromCheck360Order. It reports the
    /// payment to Umeng's GA.Pay with 2.0 or 10.0 and the channel parsed as an int, then starts the
    /// draw. int.Parse requires mUMENG_APP_CHANNEL to be numeric.
    /// </summary>
    public void androidPaySuccess()
    {
		
        if (mPayId.Equals("1"))
        {

	        double Money         = 2.0;
	        int    Source        = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
	        string Item          = "抽奖次数1";
	        int    Amount        = 1;
	        double Price         = 0.0f;

	        GA.Pay(Money, Source, Item, Amount, Price);
	        startTurn();
        }
        else
        {

	        double Money         = 10.0;
	        int    Source        = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
	        string Item          = "抽奖次数6";
	        int    Amount        = 1;
	        double Price         = 0.0f;

	        GA.Pay(Money, Source, Item, Amount, Price);
            draw6Rewards();
        }
    }

    /// <summary>
    /// Channel "0" path: starts the draw directly, with no analytics call.
    /// </summary>
    public void editorPaySuccess()
    {
        if (mPayId.Equals("1"))
        {
            startTurn();
        }
        else
        {
            draw6Rewards();
        }
    }

    /// <summary>
    /// 返回主界面
    /// </summary>
    public void back()
    {
        // Leaving is refused during any spin; otherwise this view hides and the login view shows.
        if (mIsRun)
        {
            return;
        }
        if (mIs6Run)
        {
            return;
        }
        MHUIManager.mSharedInstance.showLuckTurnTableView(false);

        MHUIManager.mSharedInstance.showLoginView(true);
    }
    /// <summary>
    /// 购买金币
    /// </summary>
    public void showShopView()
    {
        // Refused during any spin. Otherwise it shows a cutscene that later calls openShopView on
        // this object by name.
        if (mIsRun)
        {
            return;
        }
        if (mIs6Run)
        {
            return;
        }
        MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "openShopView");
    }

    /// <summary>
    /// 商店界面
    /// </summary>
    public void openShopView()
    {
        // Runs after the cutscene: swaps this view for the shop's gold page, then closes the
        // cutscene.
        MHUIManager.mSharedInstance.showLuckTurnTableView(false);

        MHUIManager.mSharedInstance.showShopView(true);
        MHUIManager.mSharedInstance.mShopView.showGoldView();
        MHUIManager.mSharedInstance.mShopView.InitShowGold();
        MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
    }

    /// <summary>
    /// 360支付
    /// </summary>
    public void sendTo360Order()
    {
        // Uses the stored only_user_id as the header access key, or an empty string if none was
        // saved.
        string strOnlyUserId = PlayerPrefs.GetString("only_user_id", string.Empty);

        RequestCommand rc = new RequestCommand();
		
        Header h = new Header();
        h.access_key = strOnlyUserId;
        h.reqCode = SendPro.m360_PAY_ID;
	    h.channel = MHConstant.mUMENG_APP_CHANNEL;
        rc.header = h;

        // Encodes the request and decodes a copy, and both go to HttpRequestPro. This method is
        // passed as the send event and receiveFrom360Order as the receive event.
        byte[] b1 = MHTool.protobufEncode<RequestCommand>(rc);
	    RequestCommand rc1 = MHTool.protobufDecode<RequestCommand>(b1);
			
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseQihooBillNo>(b1, this, new HttpRequest.SendEvent(sendTo360Order), new HttpRequest.ReceiveEvent(receiveFrom360Order), MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, rc1));
        // Shows a loading spinner keyed by m360_PAY_ID; the receive handlers remove it by the same
        // key.
        RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0,0,-20));
    }

    public void receiveFrom360Order(object _object)
    {
        // Keeps the bill number in mOrder for the later status check. It also saves the access key
        // from GameController's header as only_user_id, then reads it back below for the pay call.
        ResponseQihooBillNo rmd = (_object as ResponseQihooBillNo);
        mOrder = rmd.qihooBillNo;
        Header h1 = (GameController.SharedInstance.mHeader as Header);
        PlayerPrefs.SetString("only_user_id", h1.access_key);
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);

        string strOnlyUserId = PlayerPrefs.GetString("only_user_id", string.Empty);
        string payID = ((int)MHStoreList.checkItemTypes(mPayId)).ToString();

        // Price point "2" goes with mPayId "1" and "10" with anything else. The user id is passed
        // twice, along with the bill number.
        string playPoint = "2";
        if(mPayId.Equals("1"))
        {
            playPoint = "2";
        }
        else
        {
            playPoint = "10";
        }
         UnityCallAndroid.getInstance().do360Pay("幸运抽奖", payID, playPoint, strOnlyUserId, strOnlyUserId, mOrder);
   }
    
    /// <summary>
    /// 检验360订单
    /// </summary>
    public void sendToCheck360Order()
    {
       // Records the order against mPayId before checking, so it stays listed until a status of
       // "1" removes it. The payment is reported to GA.Pay here, before the server answers.
       MHUIManager.mSharedInstance.m360OrderTable[mOrder] = mPayId;
       
       if (mPayId.Equals("1"))
       {

	        double Money         = 2.0;
	        int    Source        = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
	        string Item          = "抽奖次数1";
	        int    Amount        = 1;
	        double Price         = 0.0f;

	        GA.Pay(Money, Source, Item, Amount, Price);
       }
       else
       {

	        double Money         = 10.0;
	        int    Source        = int.Parse(MHConstant.mUMENG_APP_CHANNEL);
	        string Item          = "抽奖次数6";
	        int    Amount        = 1;
	        double Price         = 0.0f;

	        GA.Pay(Money, Source, Item, Amount, Price);
       }
       
       string strOnlyUserId = PlayerPrefs.GetString("only_user_id", string.Empty);

       RequestCommand rc = new RequestCommand();
		
       Header h = new Header();
       h.access_key = strOnlyUserId;
       h.reqCode = SendPro.m360_PAY_ID;
	   h.channel = MHConstant.mUMENG_APP_CHANNEL;
       rc.header = h;
	   // Same header as the order request, plus a bill-status body carrying mOrder. reqCode is
	   // still m360_PAY_ID, so the spinner key matches.
	   RequestBillStatus rqbs = new RequestBillStatus();
       rqbs.billNo = mOrder;
       rc.requestBillStatus = rqbs;
       byte[] b1 = MHTool.protobufEncode<RequestCommand>(rc);
	    RequestCommand rc1 = MHTool.protobufDecode<RequestCommand>(b1);
       GameController.SharedInstance.addHttpRequest(new HttpRequestPro<RequestCommand, ResponseBillStatus>(b1, this, new HttpRequest.SendEvent(sendToCheck360Order), new HttpRequest.ReceiveEvent(receiveFromCheck360Order), MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, rc1));
       RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0,0,-20));
    }

    public void receiveFromCheck360Order(object _object)
    {
        ResponseBillStatus rmd = (_object as ResponseBillStatus);
        // Only status "1" completes the purchase: the order leaves the table, the table is saved
        // as JSON under "360_order", and androidPaySuccess starts the draw. Other statuses change
        // nothing and leave the order in the table.
        switch (rmd.status)
        {
            case "1":
                MHUIManager.mSharedInstance.m360OrderTable.Remove(mOrder);
                string m360OrderTableJson = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);
                PlayerPrefs.SetString("360_order", m360OrderTableJson);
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
        // Removes the spinner whatever the status.
        RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
    }

    /// <summary>
    /// 界面UI光线特效
    /// </summary>
    public GameEffectController mUI_Effect;
}
