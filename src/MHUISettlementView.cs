/*
 * End-of-run results screen. initView takes the run's score, coins, distance and obstacle count,
 * shows them, and feeds them into the daily, activity, score-task and achievement counters through
 * TaskControl. It then updates records and gold, saves, and uploads the score. The score is drawn
 * as one sprite per digit, kept in mSpriteList, and both exits (replaying through OnPlayClicked or
 * leaving through back) destroy those sprites first. back works in two steps through cutscene
 * callbacks: initLoginView resets the scene and audio, then showLoginView swaps this screen for
 * the login view.
 */
using UnityEngine;
using System.Collections;

public class MHUISettlementView : MHGameObject {

    /// <summary>
    /// 得分
    /// </summary>
    public GameObject mTotalScore;
    public UILabel mColdLab;
    public UILabel mMeterLab;
    public UILabel mObstacleLab;
    public UISprite mCharacterSp;
    public GameObject mContentObj;

    /// <summary>
    /// Digit sprites made by showTotalScore. They stay in the scene until OnPlayClicked or
    /// initLoginView destroys them.
    /// </summary>
    private System.Collections.Generic.List<UISprite> mSpriteList = new System.Collections.Generic.List<UISprite>();

    /// <summary>
    /// Score of the last run, stored by initView just before sendToUploadingScore reads it.
    /// </summary>
    private int mScore;

   
    void OnEnable()
    {
        // The content grows from 80% to full size over half a second each time the screen is
        // enabled. The play-time analytics event is also ended here, and initLoginView ends it
        // again.
        MHAnimate.scaleTo(mContentObj, null, string.Empty, new Vector3(0.8f, 0.8f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.5f, UITweener.Method.BounceIn);

        Umeng.Analytics.EventEnd("GamePlayTime");
    }

    public void initView(int _score, int _coin, int _meter, int _obstacle)
    {
        //停止音效播放
        if (MHUIManager.mSharedInstance.mInGameView.mMPBarEffect != null)
        {
            MHUIManager.mSharedInstance.mInGameView.mMPBarEffect.stop();
            MHUIManager.mSharedInstance.mInGameView.mSpeedLineEffect.stop();
        }

        // Coins are scaled by the grade bonus, parsed with the invariant culture so a decimal
        // point works under any device locale, then truncated: 150 coins with "0.25" give 187.
        // This scaled value is what is shown, counted toward tasks and added to gold.
        _coin = (int)(_coin * (1.0f + float.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gradeGoldAdd, System.Globalization.CultureInfo.InvariantCulture)));
        showTotalScore(_score);
        refreshCharacter();
        mColdLab.text = "" + _coin;
        mMeterLab.text = "" + _meter;
        mObstacleLab.text = "" + _obstacle;

        //活动
        PlayerInfoData.getInstance.mPlayerInfoNode.todayRunTimes = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayRunTimes) + 1);
        // Counters in the player record are strings, so each is parsed, increased and stored back
        // before its new total is passed to TaskControl.updateTask.
        TaskControl.getInstance.updateTask(TaskInfo.Category.Activity, "10", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayRunTimes));
        PlayerInfoData.getInstance.mPlayerInfoNode.todayMeter = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayMeter) + _meter);
#region 跑酷狂欢(全程竞速)
        // Run distance counts toward activity "13" only while activity "7013" is in a state other
        // than "0" and "7014" is still "0". The obstacle block below applies the same test to
        // "7011" and "7012".
        if (!((PlayerInfoData.getInstance.mPlayerInfoNode.activity["7013"] as Hashtable)["isFinish"].ToString().Equals("0")) &&
            ((PlayerInfoData.getInstance.mPlayerInfoNode.activity["7014"] as Hashtable)["isFinish"].ToString().Equals("0")))
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.runPartyDis = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyDis) + _meter);
            TaskControl.getInstance.updateTask(TaskInfo.Category.Activity, "13", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyDis));
        }
#endregion
        //每日
        TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "10", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayRunTimes));
        PlayerInfoData.getInstance.mPlayerInfoNode.todayHadGold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayHadGold) + _coin);
        TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "1", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.todayHadGold));
        //每日每日约跑
        if (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.highScores) < _score)
        {
            // This compares against the previous best, so it must stay above the highScores update
            // further down; after that update the test could never pass.
            TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "48", 1);
        }
        //积分任务
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "17", _score);
        // getgold is a running total, while tasks "19" and "34" below receive only this run's
        // coins.
        PlayerInfoData.getInstance.mPlayerInfoNode.getgold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.getgold) + _coin);
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "1", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.getgold));
        //积分任务--单局金币总量
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "19", _coin);
        //积分任务--单局金币
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "34", _coin);
        //积分任务--单局最大里程
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "26", _meter);
        //积分任务--跑完冲过的障碍物单场次
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "22", _obstacle);
        // obstacles becomes the all-time total including this run, and both score task "3" and
        // achievement "3" read it after this update.
        PlayerInfoData.getInstance.mPlayerInfoNode.obstacles = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.obstacles) + _obstacle);
        TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "3", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.obstacles));
#region 跑酷新星
        if (!((PlayerInfoData.getInstance.mPlayerInfoNode.activity["7011"] as Hashtable)["isFinish"].ToString().Equals("0")) &&
            ((PlayerInfoData.getInstance.mPlayerInfoNode.activity["7012"] as Hashtable)["isFinish"].ToString().Equals("0")))
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.runPartyObstacles = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyObstacles) + _obstacle);
            TaskControl.getInstance.updateTask(TaskInfo.Category.Activity, "3", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.runPartyObstacles));
        }
#endregion
        //成就
        TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "3", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.obstacles));
        TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "17", _score);
        //最高得分
        if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.highScores) < _score)
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.highScores = "" + _score;
        }
        //历史最远里程
        if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.farthestDistance) < _meter)
        {
            PlayerInfoData.getInstance.mPlayerInfoNode.farthestDistance = "" + _meter;
        }
        PlayerInfoData.getInstance.mPlayerInfoNode.doubleCoinOnce = "1";
        // Gold is credited after every task update, and a single save covers all the changes
        // above.
        PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) + _coin);
        PlayerInfoData.getInstance.savePlayerInfo();

        mScore = _score;
        sendToUploadingScore();

        // A stored tutorial index of 10 together with "Have" still "0" on wing "1104" starts
        // tutorial step 10.
        int state = PlayerPrefs.GetInt("bll_tutorial_index", -1);

        //第一次获得奶油投手色子显示
        if (state == 10 && (PlayerInfoData.getInstance.mPlayerInfoNode.wings["1104"] as Hashtable)["Have"].ToString().Equals("0"))
        {
            MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step10, Tutorial.TutorialItemStep.ItemStep0);
        }
    }

    /// <summary>
    /// 根据当前人物显示不同图片
    /// </summary>
    public void refreshCharacter()
    {
        switch (PlayerInfoData.getInstance.mPlayerInfoNode.characterID)
        {
            case "5000":
                mCharacterSp.spriteName = "settlement_meiqi";
                break;
            case "5001":
                mCharacterSp.spriteName = "settlement_meixue";
                break;
            case "5002":
                mCharacterSp.spriteName = "settlement_beibei";
                break;
            case "5003":
                mCharacterSp.spriteName = "settlement_lanxiao";
                break;
            case "5004":
                mCharacterSp.spriteName = "settlement_youle";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示总分
    /// </summary>
    /// <param name="_score"></param>
    public void showTotalScore(int _score)
    {
        string str = _score.ToString();
        char[] elements = str.ToCharArray();
        int len = str.Length;
        for (int i = 0; i < len; ++i)
        {
            // Each digit becomes its own sprite from the settlement atlas, 50 units apart and
            // centred on x 0. Three digits sit at -50, 0 and 50, and four at -75, -25, 25 and 75.
            UISprite sp = MHSprite.spriteWithTexture(mTotalScore, "UI_Atlas_Prefabs/mh_settlement_ui", "" + elements[i]);
            sp.name = "" + i;
            sp.transform.localPosition = new Vector3(-(len - 1) * 50 / 2 + i * 50, 0, 0);
            mSpriteList.Add(sp);
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnPlayClicked()
    {
        int spriteCount = mSpriteList.Count;
        for (int i = 0; i < spriteCount; ++ i)
        {
            // Without this cleanup, the next settlement would draw its digits on top of these.
            Destroy(mSpriteList[i].gameObject);
        }
        mSpriteList.Clear();
        MHUIManager.mSharedInstance.mInGameView.resetView();
        MHUIManager.mSharedInstance.closeSettlementView();
        GameController.SharedInstance.OnPlayClickedUI();
        MHUIManager.mSharedInstance.showUsePropView(true);
        MHUIManager.mSharedInstance.mUsePropView.initView();
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void back()
    {
        // The cutscene gets this object and the method name initLoginView as its next step, and
        // the content is hidden right away.
        MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "initLoginView");
        MHUIManager.mSharedInstance.showInGameView(false);
        if (mContentObj != null)
        {
            NGUITools.SetActive(mContentObj, false);
        }
    }

    public void initLoginView()
    {
        int spriteCount = mSpriteList.Count;
        for (int i = 0; i < spriteCount; ++i)
        {
            Destroy(mSpriteList[i].gameObject);
        }
        mSpriteList.Clear();
        // Resets the scene for the menu. The run is paused, effects are stopped, the dead flag is
        // cleared, the skybox and camera are moved back, the player is reset, and time scale
        // returns to 1.
        UIManagerOz.SharedInstance.Pause();
        AudioManager.SharedInstance.StopFX(true);
        GamePlayer.SharedInstance.IsDead = false;
        GameController.SharedInstance.OzSkyBox.transform.position = Vector3.zero;
        GameController.SharedInstance.MoveCameraToTemple();
        GameController.SharedInstance.Player.Reset();
        UnityEngine.Time.timeScale = 1.0f;
        // Closing the cutscene names showLoginView on this object as the final step.
        MHUIManager.mSharedInstance.showCutscenesView(false, this.gameObject, "showLoginView");
        if(AudioManager.SharedInstance != null)
        {
            if(AudioManager.SharedInstance.IsGameMusicPlaying())
            {
                AudioManager.SharedInstance.StopGameMusic();
            }
        }
        AudioManager.SharedInstance.StartLaunchMusic();

        Umeng.Analytics.EventEnd("GamePlayTime");

        //未点击领取首充大礼
        int state = PlayerPrefs.GetInt("bll_tutorial_index", -1);
        // Past tutorial index 7, a shouchongdalibao flag of 1 is first cleared to 0. The
        // first-charge dialog is therefore offered at most once per setting of the flag, and only
        // while buyFirstCharge is "0".
        if(state > 7)
        {
            int firstState = PlayerPrefs.GetInt("shouchongdalibao", -1);
            if (firstState == 1)
            {
                PlayerPrefs.SetInt("shouchongdalibao", 0);
                if (PlayerInfoData.getInstance.mPlayerInfoNode.buyFirstCharge.Equals("0"))
                {
                    MHUIManager.mSharedInstance.showFirstChargeDialog(true);
                }
            }
        }

    }

    public void showLoginView()
    {
        MHUIManager.mSharedInstance.closeSettlementView();
        MHUIManager.mSharedInstance.showLoginView(true);
    }

    /*SEND-RECEIVE*/
    public void sendToUploadingScore()
    {
        // The header carries the stored access key (empty when none is stored), the current
        // character id as role id, and the channel constant. The body carries only mScore.
        string strAccessKey = PlayerPrefs.GetString("only_user_id", string.Empty);
        com.cysato.game.balala3d.protoc.RequestCommand pro = new com.cysato.game.balala3d.protoc.RequestCommand();
        com.cysato.game.balala3d.protoc.Header header = new com.cysato.game.balala3d.protoc.Header
        {
            access_key = strAccessKey,
            role_id = int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.characterID),
            channel = MHConstant.mUMENG_APP_CHANNEL
        };
        com.cysato.game.balala3d.protoc.RequestUploadUserData requestUploadUserData = new com.cysato.game.balala3d.protoc.RequestUploadUserData
        {
            uploadUserData = new com.cysato.game.balala3d.protoc.UploadUserData
            {
                score = mScore
            }
        };
        pro.header = header;
        pro.requestUploadUserData = requestUploadUserData;
        // The message is encoded to bytes, then decoded back into a separate copy. The bytes are
        // sent as the payload, and the copy goes with the request as its parameters.
        byte[] bytes = MHTool.protobufEncode(pro);
        com.cysato.game.balala3d.protoc.RequestCommand parameters = MHTool.protobufDecode<com.cysato.game.balala3d.protoc.RequestCommand>(bytes);
        // The request names this method as its send event and receiveFromUploadingScore as its
        // receive event.
        GameController.SharedInstance.addHttpRequest(new HttpRequestPro<com.cysato.game.balala3d.protoc.RequestCommand, com.cysato.game.balala3d.protoc.ResponseQueryCheck>(
            bytes,
            this,
            new HttpRequest.SendEvent(sendToUploadingScore),
            new HttpRequest.ReceiveEvent(receiveFromUploadingScore),
            MHConstant.mSERVER_URL,
            SendPro.mUPLOADING_COMMAND_ID,
            false,
            parameters));
    }

    public void receiveFromUploadingScore(System.Object _object)
    {
        
    }
}
