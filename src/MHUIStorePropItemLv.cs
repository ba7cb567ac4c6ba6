/*
 * Drives one shop row for a levelled prop. init reads the player's level for mPropStoreNode.Id,
 * fills the icons and labels, and redraws one star per possible level, and propLvUpBtn raises that
 * level by one. The maximum level is the number of EffectTrue entries, EffectTrue[n-1] is the
 * effect at level n, and Price[n] is the cost of going from level n to n+1. propLvUpBtn writes the
 * new level into the store Hashtable, saves, and reruns init, which rebuilds mPlayerInfoStoreProp
 * from that table. So mPropStoreNode must be set and init run before the button is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MHUIStorePropItemLv : MHGameObject {
    public UILabel mLvUpPriceLab;   //显示要升级的价格
    public UISprite mPropIconSp;    //显示道具图片
    public UILabel mPropName;       //显示道具名称
    public UILabel mLvALab;         //显示道具等级
    public UILabel mLvBLab;         //显示道具下一级的等级
    public Transform mStarList;     //显示道具星级列表
    public UILabel mPropContentLab; //显示道具内容
    public UILabel mLvAContentLab;  //显示道具当前等级属性
    public UILabel mLvBContentLab;  //显示道具下一等级属性
    public UISprite mArrowSp;       //显示升级箭头
    public UISprite mGoldIcon;       //显示金币图标
    
    public UIInfo.PropStoreNode mPropStoreNode;      //显示道具商店节点
    private UIInfo.PlayerInfoStoreProp mPlayerInfoStoreProp;     //显示玩家道具节点
    
    /// <summary>
    /// Star sprites made by the last init. They are destroyed and rebuilt on each call so stars
    /// never pile up.
    /// </summary>
    private List<UISprite> mSpList = new List<UISprite>();
    private UILabel mTipsLab = null;                 //显示提示信息（版本未开启）
    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        // Snapshot of the store record. propLvUpBtn reads Level from it, so it is only current
        // after init has run.
        this.mPlayerInfoStoreProp = new UIInfo.PlayerInfoStoreProp(PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable);
        if(this.mPropStoreNode.Name.Equals("双倍金币"))
        {
            this.mPropIconSp.spriteName = "double_coin";
        }
        else if(this.mPropStoreNode.Name.Equals("复活币"))
        {
            this.mPropIconSp.spriteName = "revive";
        }
        else if(this.mPropStoreNode.Name.Equals("额外积分"))
        {
            this.mPropIconSp.spriteName = "double_score";
        }
        else if(this.mPropStoreNode.Name.Equals("超级冲刺"))
        {
            this.mPropIconSp.spriteName = "super_speed";
        }
        else if(this.mPropStoreNode.Name.Equals("道具增强"))
        {
            this.mPropIconSp.spriteName = "prop_up";
        }
        else if(this.mPropStoreNode.Name.Equals("超级变身"))
        {
            this.mPropIconSp.spriteName = "super_tra";
        }
        
        this.mPropIconSp.MakePixelPerfect();                    //根据图片大小修改sprite大小
        this.mPropName.text = this.mPropStoreNode.Name; //设置道具名称
        this.mPropContentLab.text = this.mPropStoreNode.EffectName; //设置道具名说明
        
        int _iLv = int.Parse(this.mPlayerInfoStoreProp.Level);      //道具当前等级
        // For example, five EffectTrue entries give levels 0 to 5, with 5 as full.
        int _iMaxLv = this.mPropStoreNode.EffectTrue.Count;         //道具最大等级

        // At full level there is no next price or effect, so only the current effect is shown and
        // the arrow and gold icon are hidden.
        if(_iLv == _iMaxLv)
        {
            this.mLvUpPriceLab.text = "已满级";
            this.mGoldIcon.enabled = false;
            this.mLvALab.text = "Lv" + _iLv;
            this.mLvBLab.text = "满级";
            float _fPercent = 0;
            // Effects below 1 are shown as percentages, e.g. "0.25" shows "25%", while values of 1
            // or more are shown as written. Parsing is culture-invariant, so a dot decimal reads
            // the same on every device locale.
            if(float.Parse(this.mPropStoreNode.EffectTrue[_iLv -1].ToString(), System.Globalization.CultureInfo.InvariantCulture) < 1)
            {
                _fPercent = float.Parse(this.mPropStoreNode.EffectTrue[_iLv -1].ToString(), System.Globalization.CultureInfo.InvariantCulture)* 100;
                this.mLvAContentLab.text = _fPercent + "%";
            }
            else
            {
                this.mLvAContentLab.text = this.mPropStoreNode.EffectTrue[_iLv -1].ToString();
            }
            this.mLvBContentLab.text = string.Empty;
            this.mArrowSp.enabled = false;
        }
        else
        {
            if(this.mPropStoreNode.BuyType.Equals("RMB"))
            {
                // Price[_iLv] is the cost of the next level, e.g. level 2 shows Price[2] beside
                // "Lv2" and "Lv3".
                this.mLvUpPriceLab.text = this.mPropStoreNode.Price[_iLv].ToString() + "元";
                this.mGoldIcon.enabled = false;
            }
            else if(this.mPropStoreNode.BuyType.Equals("GOLD"))
            {
                this.mLvUpPriceLab.text = this.mPropStoreNode.Price[_iLv].ToString();
                this.mGoldIcon.enabled = true;
            }
            
            this.mLvALab.text = "Lv" + _iLv;
            this.mLvBLab.text = "Lv" + (_iLv + 1);
            
            // At level 0 there is no current effect entry, so the left label shows "0", or "200"
            // for id 4004, and the right label shows EffectTrue[0].
            if(_iLv == 0)
            {
                this.mLvAContentLab.text = "0";
                if(this.mPropStoreNode.Id.Equals("4004"))           //如果为不使用云的时候
                {
                    this.mLvAContentLab.text = "200";
                }
                float _fPercent = 0;
                if(float.Parse(this.mPropStoreNode.EffectTrue[_iLv].ToString(), System.Globalization.CultureInfo.InvariantCulture) < 1)
                {
                    _fPercent = float.Parse(this.mPropStoreNode.EffectTrue[_iLv].ToString(), System.Globalization.CultureInfo.InvariantCulture)* 100;
                    this.mLvBContentLab.text = _fPercent + "%";
                }
                else
                {
                    this.mLvBContentLab.text = this.mPropStoreNode.EffectTrue[_iLv].ToString();
                }
                this.mArrowSp.enabled = true;
            }
            else
            {
                // Past level 0, the current effect is EffectTrue[_iLv - 1] and the next is
                // EffectTrue[_iLv].
                float _fPercent = 0;
                if(float.Parse(this.mPropStoreNode.EffectTrue[_iLv -1 ].ToString(), System.Globalization.CultureInfo.InvariantCulture) < 1)
                {
                    _fPercent = float.Parse(this.mPropStoreNode.EffectTrue[_iLv -1 ].ToString(), System.Globalization.CultureInfo.InvariantCulture)* 100;
                    this.mLvAContentLab.text = _fPercent + "%";
                }
                else
                {
                    this.mLvAContentLab.text = this.mPropStoreNode.EffectTrue[_iLv -1 ].ToString();
                }
                
                float _fNextPercent = 0;
                if(float.Parse(this.mPropStoreNode.EffectTrue[_iLv].ToString(), System.Globalization.CultureInfo.InvariantCulture) < 1)
                {
                    _fNextPercent = float.Parse(this.mPropStoreNode.EffectTrue[_iLv].ToString(), System.Globalization.CultureInfo.InvariantCulture)* 100;
                    this.mLvBContentLab.text = _fNextPercent + "%";
                }
                else
                {
                    this.mLvBContentLab.text = this.mPropStoreNode.EffectTrue[_iLv].ToString();
                }
                this.mArrowSp.enabled = true;
            }
        }
        
        // The count is taken once before the old stars are destroyed, then the list is cleared for
        // the new set.
        for(int _i = this.mSpList.Count, _j = 0; _j < _i; ++_j)       //清空玩家星星列表
        {
            GameObject.Destroy(this.mSpList[_j].gameObject);       //删除玩家星级表的星星
            this.mSpList[_j] = null;
        }
        this.mSpList.Clear();
        // One slot per possible level: the first _iLv are filled stars and the rest are background
        // stars, spaced 45 apart from -135. For example, level 2 of 5 puts filled stars at -135
        // and -90 and empty ones at -45, 0 and 45.
        for(int _i = 0; _i < _iMaxLv; ++_i)       //显示玩家拥有的星星
        {
            if(_iLv > _i)
            {
                UISprite _pSp = MHSprite.spriteWithTexture(this.mStarList.gameObject, MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_shop_ui", "star");
                _pSp.depth = 5;
                _pSp.name = "star" + _i;
                _pSp.transform.localPosition = new Vector3(-135 + _i * 45, 0, 0);
                this.mSpList.Add(_pSp);
            }
            else
            {
                UISprite _pSp = MHSprite.spriteWithTexture(this.mStarList.gameObject, MHConstant.mUI_ATLAS_PREFAB_PATH + "mh_shop_ui", "star_bg");
                _pSp.depth = 5;
                _pSp.name = "star_bg" + _i;
                _pSp.transform.localPosition = new Vector3(-135 + _i * 45, 0, 0);
                this.mSpList.Add(_pSp);
            }
        }
    }
    /// <summary>
    /// 升级的时候按钮调用的
    /// </summary>
    public void propLvUpBtn()
    {
        int _iLv = int.Parse(this.mPlayerInfoStoreProp.Level);
        int _iMaxLv = this.mPropStoreNode.EffectTrue.Count;
        // A fully upgraded prop does nothing when tapped.
        if(_iLv == _iMaxLv)
        {
            return;
        }
        // RMB upgrades report a cash payment with the level price, then raise the level directly
        // in this method.
        if(this.mPropStoreNode.BuyType.Equals("RMB"))
        {
            double _pValue = double.Parse(mPropStoreNode.Price[_iLv].ToString());//充值出去的现金总额
            int _iChannelId = int.Parse(MHConstant.mUMENG_APP_CHANNEL);   //充值渠道 
            string _pItemId = this.mPropStoreNode.Name;  //道具ID
            int _iItemNum = int.Parse(this.mPropStoreNode.Number);      //此次发放的道具的数量
            double _pPrice = 1;       //道具单价
            Umeng.GA.Pay(_pValue, _iChannelId, _pItemId, _iItemNum, _pPrice);
            (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable)["Level"] = _iLv + 1;
            
            // In-game props also copy the new level, as a string, into the player's prop table
            // under IDmapping, so both tables hold the same level.
            if(this.mPropStoreNode.Place.Equals("startgame"))//如果是局内道具就同时给玩家道具加1级
            {
                (PlayerInfoData.getInstance.mPlayerInfoNode.prop[this.mPropStoreNode.IDmapping]as Hashtable)["Level"] = 
                    (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable)["Level"].ToString();
            }
        }
        else if(this.mPropStoreNode.BuyType.Equals("GOLD"))
        {
            // Too little gold opens the tips view and leaves gold and level untouched.
            if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) < int.Parse(this.mPropStoreNode.Price[_iLv].ToString()))
            {
                MHUIManager.mSharedInstance.showGameTipsView(true);
                MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
                return;
            }
            string _pItemId = this.mPropStoreNode.Name;  //道具ID
            int _iItemNum = int.Parse(this.mPropStoreNode.Number);      //此次发放的道具的数量
            double _pPrice = double.Parse(mPropStoreNode.Price[_iLv].ToString());                   //道具单价
            Umeng.GA.Buy(_pItemId, _iItemNum, _pPrice);
            
            // For example, 1000 gold and a Price[2] of 300 leave "700", which is shown at once in
            // the shop view.
            PlayerInfoData.getInstance.mPlayerInfoNode.gold = "" +  (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - int.Parse(this.mPropStoreNode.Price[_iLv].ToString()));
            MHUIManager.mSharedInstance.mShopView.mGoldNum.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
            
            (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable)["Level"] = _iLv + 1;
            
            if(this.mPropStoreNode.Place.Equals("startgame"))//如果是局内道具就同时给玩家道具加1级
            {
                (PlayerInfoData.getInstance.mPlayerInfoNode.prop[this.mPropStoreNode.IDmapping] as Hashtable)["Level"] = 
                    (PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable)["Level"].ToString();
            }
            
            PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber) + int.Parse(mPropStoreNode.Price[_iLv].ToString()));//累计记录玩家花的金币总数
            
            // The running total of gold spent, not this price, feeds the score task.
            TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "2", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber));
        }
        // Reads back the level just written. Reaching the maximum, e.g. going from 4 to 5 of 5,
        // counts toward achievement 41.
        if(int.Parse((PlayerInfoData.getInstance.mPlayerInfoNode.store[this.mPropStoreNode.Id] as Hashtable)["Level"].ToString()) == _iMaxLv)//成就完成
        {
            TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "41", 1);              //升级道具
        }
        
        // Both day tasks get a count of 1 on every completed upgrade.
        TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "2", 1);       //购买道具商品已完成
        TaskControl.getInstance.updateTask(TaskInfo.Category.Day, "39", 1);       //购买道具商品已完成
        // Saving before init means the refreshed labels and stars come from the stored state.
        PlayerInfoData.getInstance.savePlayerInfo();
        this.init();
        // Shows the success tip and fades it out, and destory, named in the fade calls, hides it
        // afterwards.
        MHUIManager.mSharedInstance.showRewardsTips("[00ff00]升级成功！",true,200);
        MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject,null, string.Empty,new Vector3(0,-10,-20),new Vector3(0,10,-20),2);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),3);
        MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject,this.gameObject,"destory",new Color(1,1,1,1),new Color(1,1,1,0),2);
    }
    /// <summary>
    /// 移除提示信息
    /// </summary>
    public void destory()
    {
        // Called by name when the tip fade ends, and hides the rewards tip.
        MHUIManager.mSharedInstance.showRewardsTips(string.Empty,false,320);
    }
}
