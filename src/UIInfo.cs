/*
 * Turns rows of loosely typed game data, held as Hashtable or Dictionary<string, object>, into
 * plain value-type records that UI code can read by field. Every table constructor copies each
 * scalar entry by calling ToString on it and keeps each nested entry as a Hashtable or ArrayList
 * reference obtained with as, so callers that need numbers parse the strings themselves. Three
 * records (GoldStoreItemNode, PlayerInfoNode and WeaponInfoNode) keep some values only in a
 * private string passed through MH3DES.DESEncode with the MHConstant key and IV. A public property
 * of matching name runs DESDecode on each read and DESEncode on each write. The structs share no
 * state and can be built in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves only as a container for the nested structs and declares no fields or methods of its own,
/// so other code names the records as UIInfo.BasicInfoNode, UIInfo.PlayerInfoNode and so on.
/// </summary>
public class UIInfo
{
    #region Basic
    /// <summary>
    /// 加载信息
    /// </summary>
    public struct BasicInfoNode
    {
        /// <summary>
        /// Every field is the ToString form of the source cell, so a numeric cell such as 5 arrives
        /// as "5" and must be parsed before any arithmetic or comparison by size.
        /// </summary>
        public string Speed;
        public string GoldScore;
        public string EnemyChance;
        public string Name;
        public string PropChance;
        public string MeterScore;
        public string GoldChance;
        public string Id;
        public string DevilPiece;
        public string AngelPiece;
        public string GoldMP;

        /// <summary>
        /// Reads eleven fixed keys. Hashtable returns null for a missing key, and calling ToString
        /// on that null throws NullReferenceException, so a row lacking any one key aborts the
        /// whole construction instead of leaving one field empty. Keys are compared with the
        /// default string equality, which is case-sensitive, so "speed" does not match "Speed".
        /// </summary>
        public BasicInfoNode(Hashtable table)
        {
            this.Speed = table["Speed"].ToString();
            this.GoldScore = table["GoldScore"].ToString();
            this.EnemyChance = table["EnemyChance"].ToString();
            this.Name = table["Name"].ToString();
            this.PropChance = table["PropChance"].ToString();
            this.MeterScore = table["MeterScore"].ToString();
            this.GoldChance = table["GoldChance"].ToString();
            this.Id = table["Id"].ToString();
            this.DevilPiece = table["DevilPiece"].ToString();
            this.AngelPiece = table["AngelPiece"].ToString();
            this.GoldMP = table["GoldMP"].ToString();
        }

        /// <summary>
        /// Stores the eleven given strings as they are, with no lookup, parsing or null check; a
        /// null argument stays null in the field, and later code that calls methods on it will fail
        /// there rather than here.
        /// </summary>
        public BasicInfoNode(string Speed,string GoldScore,string EnemyChance,string Name,string PropChance,string MeterScore
            , string GoldChance, string Id, string DevilPiece, string AngelPiece, string GoldMP)
        {
            this.Speed = Speed;
            this.GoldScore = GoldScore;
            this.EnemyChance = EnemyChance;
            this.Name = Name;
            this.PropChance = PropChance;
            this.MeterScore = MeterScore;
            this.GoldChance = GoldChance;
            this.Id = Id;
            this.DevilPiece = DevilPiece;
            this.AngelPiece = AngelPiece;
            this.GoldMP = GoldMP;
        }
    }

    /// <summary>
    /// 角色基础信息
    /// </summary>
    public struct CharacterInfoNode
    {
        public string Id;
        public string Name;
        public string NormalSkill;
        public string ChangeSkill;
        /// <summary>
        /// Holds the nested Price table itself, not a copy, so edits made through this field show
        /// up in the source data. Copies of the struct also share this one table.
        /// </summary>
        public Hashtable Price;
        public string MP;
        public string WeaponID;
        public string NormalID;
        public string ChangeID;
        public string CD;
		
        /// <summary>
        /// Scalar keys must all be present, as in the other table constructors. Price is read with
        /// as Hashtable, which yields null without throwing when the key is missing or holds some
        /// other type, so callers must test Price for null before indexing it.
        /// </summary>
        public CharacterInfoNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
            this.NormalSkill = table["NormalSkill"].ToString();
            this.ChangeSkill = table["ChangeSkill"].ToString();

            // If the Price cell is, for example, an ArrayList instead of a table, this line leaves
            // Price null and no error is reported anywhere.
            this.Price = table["Price"] as Hashtable;

            this.MP = table["MP"].ToString();
            this.WeaponID = table["WeaponID"].ToString();
            this.NormalID = table["NormalID"].ToString();
            this.ChangeID = table["ChangeID"].ToString();
            this.CD = table["CD"].ToString();
        }
        /// <summary>
        /// Takes all ten values directly; Price is stored by reference, so the caller and this
        /// record share the same table afterwards.
        /// </summary>
        public CharacterInfoNode(string Id, string Name,string NormalSkill, string ChangeSkill, Hashtable Price, string MP, string WeaponID, string NormalID, string ChangeID, string CD)
        {
            this.Id = Id;
            this.Name = Name;
            this.NormalSkill = NormalSkill;
            this.ChangeSkill = ChangeSkill;
            this.Price = Price;

            this.MP = MP;
            this.WeaponID = WeaponID;
            this.NormalID = NormalID;
            this.ChangeID = ChangeID;
            this.CD = CD;
        }
    }

    /// <summary>
    /// 签到1信息
    /// </summary>
    public struct SignIn1Node
    {
        /// <summary>
        /// Item is kept by reference as a Hashtable; SignIn2Node has the same three fields but
        /// expects Item to be an ArrayList. Passing a row of one shape to the other record's
        /// constructor leaves Item null with no error.
        /// </summary>
        public Hashtable Item;
        public string Id;
        public string Name;

        /// <summary>
        /// Id and Name must be present or ToString throws; Item may be absent and then stays null.
        /// </summary>
        public SignIn1Node(Hashtable table)
        {
            this.Item = table["Item"] as Hashtable;
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }
        public SignIn1Node(Hashtable Item, string Id, string Name)
        {
            this.Item = Item;
            this.Id = Id;
            this.Name = Name;
        }
    }

    /// <summary>
    /// 签到2信息
    /// </summary>
    public struct SignIn2Node
    {
        /// <summary>
        /// Item here must be an ArrayList in the source row; a table-shaped Item yields null
        /// through as.
        /// </summary>
        public ArrayList Item;
        public string Id;
        public string Name;

        /// <summary>
        /// Like SignIn1Node's table constructor, except for the list cast on Item.
        /// </summary>
        public SignIn2Node(Hashtable table)
        {
            this.Item = table["Item"] as ArrayList;
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }
        public SignIn2Node(ArrayList Item, string Id, string Name)
        {
            this.Item = Item;
            this.Id = Id;
            this.Name = Name;
        }
    }
    /// <summary>
    /// 商城_金币_道具道具数据
    /// </summary>
    public struct GoldStoreItemNode
    {
        /// <summary>
        /// Only the table constructor exists for this record, so every value passes through the
        /// encoding of Number at construction time.
        /// </summary>
        public string CardTime;
        public string Gift;
        public string Id;
        public string Name;
        /// <summary>
        /// Holds only the encoded form of the Number cell. No field keeps the plain value, so every
        /// read goes through the Number property and pays for one decode call.
        /// </summary>
        private string _p_number;   //金币道具购买加密
        public string PriceRMB;

        /// <summary>
        /// Each scalar key, including Number, must be present or ToString throws before the record
        /// exists.
        /// </summary>
        public GoldStoreItemNode(Hashtable table)
        {
            CardTime = table["CardTime"].ToString();
            Gift = table["Gift"].ToString();
            Id = table["Id"].ToString();
            Name = table["Name"].ToString();
            // The cell is first turned into text and then encoded, so a cell holding the integer
            // 30 is stored as the encoding of the string "30", and the Number getter later returns
            // "30", not a number.
            _p_number = MH3DES.DESEncode(table["Number"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            PriceRMB = table["PriceRMB"].ToString();
        }

        /// <summary>
        /// The getter decodes and the setter encodes with the same MHConstant key and IV used in
        /// the constructor, so a value set here reads back the same way as one loaded from the
        /// table. Because the record is a struct, setting Number on a copy, such as an element
        /// taken out of a collection, changes only that copy.
        /// </summary>
        public string Number
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_number, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_number = enc;
            }
        }  
    }
    /// <summary>
    /// 商城_道具道具数据
    /// </summary>
    public struct PropStoreNode
    {
        /// <summary>
        /// Unlike GoldStoreItemNode, this record keeps its Number as plain text with no encoding.
        /// </summary>
        public string BuyType;
        public string EffectType;
        public string EffectName;
        /// <summary>
        /// EffectTrue and Price are lists shared by reference with the source data and are null
        /// when their cells are missing or are not ArrayList values.
        /// </summary>
        public ArrayList EffectTrue;
        public string Id;
        public string IDmapping;
        public string Name;
        public string Number;
        public string Place;
        public ArrayList Price;
        /// <summary>
        /// Requires BuyType, EffectType, EffectName, Id, IDmapping, Name, Number and Place; only
        /// the two list keys may be missing without an exception.
        /// </summary>
        public PropStoreNode(Hashtable table)
        {
            BuyType = table["BuyType"].ToString();
            EffectType = table["EffectType"].ToString();
            EffectName = table["EffectName"].ToString();
            EffectTrue = table["EffectTrue"] as ArrayList;
            Id = table["Id"].ToString();
            IDmapping = table["IDmapping"].ToString();
            Name = table["Name"].ToString();
            Number = table["Number"].ToString();
            Place = table["Place"].ToString();
            Price = table["Price"] as ArrayList;
        }
        /// <summary>
        /// Stores the ten arguments as given; the two lists are kept by reference, so later edits
        /// to them through the caller remain visible here.
        /// </summary>
        public PropStoreNode(string BuyType, string EffectType, string EffectName, ArrayList EffectTrue, string Id, string IDmapping, string Name, string Number, string Place, ArrayList Price)
        {
            this.BuyType = BuyType;
            this.EffectType = EffectType;
            this.EffectName = EffectName;
            this.EffectTrue = EffectTrue;
            this.Id = Id;
            this.IDmapping = IDmapping;
            this.Name = Name;
            this.Number = Number;
            this.Place = Place;
            this.Price = Price;
        }
    }
    /// <summary>
    /// 玩家信息
    /// </summary>
    public struct PlayerInfoNode
    {
        /// <summary>
        /// Has no constructor that takes plain values, so every instance comes from a Dictionary or
        /// a Hashtable row and its seven protected counters start out encoded.
        /// </summary>
        public string version;
        public string characterID;
        private string _p_gold;  //金币加密
        public string highScores;
        public string farthestDistance;
        public string timestamp;
        public string signDay;
        /// <summary>
        /// Like _p_gold, these private fields hold only encoded text. The public properties gold,
        /// signCardCount, resurrectionCoin, luckDrawCount, angelWings, devilWings and youleFragment
        /// are the only way this struct exposes their plain values.
        /// </summary>
        private string _p_signCardCount;   
        private string _p_resurrectionCoin; 
        private string _p_luckDrawCount;    
        public string todayRunTimes;
        public string todayHadGold;
        public string todayHadScore;
        public string todayMeter;
        public string todayUseProp;
        public string todayUseCharacterSkillUnDeath;
        public string todayUseWingSkillUnDeath;
        public string doubleCoin;
        private string _p_angelWings;
        private string _p_devilWings;
        /// <summary>
        /// getgold is a separate plain string read from its own key; nothing in this struct links
        /// it to the encoded gold value.
        /// </summary>
        public string getgold;
        private string _p_youleFragment; 
        public string changeCount;
        public string slideCount;
        public string useGoldNumber;
        public string obstacles;
        public string doubleCoinOnce;
        public string gradeLv;
        public string gradeGoldAdd;
        public string superBoost;
        public string buyFirstCharge;
        public string runPartyDis;
        public string runPartyObstacles;
        public string runPartyUseProp;
        /// <summary>
        /// The nested collections are shared by reference with the source row. everydayTask is the
        /// only one read as an ArrayList; the other eight are read as Hashtable and are null when
        /// their entries have another type.
        /// </summary>
        public Hashtable characterInfo;
        public ArrayList everydayTask;
        public Hashtable achieveTask;
        public Hashtable integralTask;
        public Hashtable activity;
        public Hashtable store;
        public Hashtable prop;
        public Hashtable wings;
        public Hashtable runPartyAward;

        /// <summary>
        /// Fills the record from a Dictionary&lt;string, object&gt;. Unlike Hashtable, the
        /// Dictionary indexer throws KeyNotFoundException for a missing key, so with this overload
        /// even the nested collections read with as must be present, although a present entry of
        /// the wrong type still gives null.
        /// </summary>
        public PlayerInfoNode(Dictionary<string, object> table)
        {
            version = table["version"].ToString();
            characterID = table["characterID"].ToString();
            // The seven protected values are converted to text first and encoded second, so a gold
            // cell of 1500 is stored as the encoding of "1500" and the plain number is never kept
            // in a field.
            _p_gold = MH3DES.DESEncode(table["gold"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            highScores = table["highScores"].ToString();
            farthestDistance = table["farthestDistance"].ToString();
            timestamp = table["timestamp"].ToString();
            signDay = table["signDay"].ToString();
            _p_signCardCount = MH3DES.DESEncode(table["signCardCount"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            _p_resurrectionCoin = MH3DES.DESEncode(table["resurrectionCoin"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            _p_luckDrawCount = MH3DES.DESEncode(table["luckDrawCount"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            todayRunTimes = table["todayRunTimes"].ToString();
            todayHadGold = table["todayHadGold"].ToString();
            todayHadScore = table["todayHadScore"].ToString();
            todayMeter = table["todayMeter"].ToString();
            todayUseProp = table["todayUseProp"].ToString();
            todayUseCharacterSkillUnDeath = table["todayUseCharacterSkillUnDeath"].ToString();
            todayUseWingSkillUnDeath = table["todayUseWingSkillUnDeath"].ToString();
            doubleCoin = table["doubleCoin"].ToString();
            _p_angelWings = MH3DES.DESEncode(table["angelWings"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR); 
            _p_devilWings = MH3DES.DESEncode(table["devilWings"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            getgold = table["getgold"].ToString();
            _p_youleFragment = MH3DES.DESEncode(table["youleFragment"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            changeCount = table["changeCount"].ToString();
            slideCount = table["slideCount"].ToString();
            useGoldNumber = table["useGoldNumber"].ToString();
            obstacles = table["obstacles"].ToString();
            doubleCoinOnce = table["doubleCoinOnce"].ToString();
            gradeLv = table["gradeLv"].ToString();
            gradeGoldAdd = table["gradeGoldAdd"].ToString();
            superBoost = table["superBoost"].ToString();
            buyFirstCharge = table["buyFirstCharge"].ToString();
            runPartyDis = table["runPartyDis"].ToString();
            runPartyObstacles = table["runPartyObstacles"].ToString();
            runPartyUseProp = table["runPartyUseProp"].ToString();

            // With the Dictionary overload these lookups throw when a key is absent; the as cast
            // only tolerates a wrong value type, not a missing key.
            characterInfo = table["characterInfo"] as Hashtable;
            everydayTask = table["everydayTask"] as ArrayList;
            achieveTask = table["achieveTask"] as Hashtable;
            integralTask = table["integralTask"] as Hashtable;
            activity = table["activity"] as Hashtable;
            store = table["store"] as Hashtable;
            prop = table["prop"] as Hashtable;
            wings = table["wings"] as Hashtable;
            runPartyAward = table["runPartyAward"] as Hashtable;
        }

        /// <summary>
        /// Performs the same assignments as the Dictionary overload. With a Hashtable a missing
        /// scalar key still throws, through ToString on null, but a missing nested key only leaves
        /// that collection null. The two bodies are kept in step by hand, so a key added to one
        /// overload has to be added to the other or the two sources produce different records.
        /// </summary>
        public PlayerInfoNode(Hashtable table)
        {
            version = table["version"].ToString();
            characterID = table["characterID"].ToString();
            _p_gold = MH3DES.DESEncode(table["gold"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            highScores = table["highScores"].ToString();
            farthestDistance = table["farthestDistance"].ToString();
            timestamp = table["timestamp"].ToString();
            signDay = table["signDay"].ToString();
            _p_signCardCount = MH3DES.DESEncode(table["signCardCount"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            _p_resurrectionCoin = MH3DES.DESEncode(table["resurrectionCoin"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            _p_luckDrawCount = MH3DES.DESEncode(table["luckDrawCount"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            todayRunTimes = table["todayRunTimes"].ToString();
            todayHadGold = table["todayHadGold"].ToString();
            todayHadScore = table["todayHadScore"].ToString();
            todayMeter = table["todayMeter"].ToString();
            todayUseProp = table["todayUseProp"].ToString();
            todayUseCharacterSkillUnDeath = table["todayUseCharacterSkillUnDeath"].ToString();
            todayUseWingSkillUnDeath = table["todayUseWingSkillUnDeath"].ToString();
            doubleCoin = table["doubleCoin"].ToString();
            _p_angelWings = MH3DES.DESEncode(table["angelWings"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            _p_devilWings = MH3DES.DESEncode(table["devilWings"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            getgold = table["getgold"].ToString();
            _p_youleFragment = MH3DES.DESEncode(table["youleFragment"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            changeCount = table["changeCount"].ToString();
            slideCount = table["slideCount"].ToString();
            useGoldNumber = table["useGoldNumber"].ToString();
            obstacles = table["obstacles"].ToString();
            doubleCoinOnce = table["doubleCoinOnce"].ToString();
            gradeLv = table["gradeLv"].ToString();
            gradeGoldAdd = table["gradeGoldAdd"].ToString();
            superBoost = table["superBoost"].ToString();
            buyFirstCharge = table["buyFirstCharge"].ToString();
            runPartyDis = table["runPartyDis"].ToString();
            runPartyObstacles = table["runPartyObstacles"].ToString();
            runPartyUseProp = table["runPartyUseProp"].ToString();

            // Here an absent key gives null rather than an exception, so code that reads these
            // collections later has to handle null from a Hashtable source even where a Dictionary
            // source would have thrown earlier.
            characterInfo = table["characterInfo"] as Hashtable;
            everydayTask = table["everydayTask"] as ArrayList;
            achieveTask = table["achieveTask"] as Hashtable;
            integralTask = table["integralTask"] as Hashtable;
            activity = table["activity"] as Hashtable;
            store = table["store"] as Hashtable;
            prop = table["prop"] as Hashtable;
            wings = table["wings"] as Hashtable;
            runPartyAward = table["runPartyAward"] as Hashtable;
        }

        /// <summary>
        /// Decodes the private field on each read and encodes on each write with the shared key and
        /// IV. To add to gold a caller must read, parse, add and set: reading "100", adding 20 and
        /// setting "120" replaces the stored text with a fresh encoding of "120".
        /// </summary>
        public string gold
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_gold, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_gold = enc;
            }
        }
        /// <summary>
        /// Follows the same decode-on-read, encode-on-write pattern as gold over its own private
        /// field; because the struct is a value type, setting this on a copy leaves the original
        /// record unchanged.
        /// </summary>
        public string signCardCount
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_signCardCount, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_signCardCount = enc;
            }
        }
        /// <summary>
        /// Each access performs one decode or one encode call, so code that reads this value in a
        /// tight loop repeats the work every time; reading it once into a local avoids that.
        /// </summary>
        public string resurrectionCoin
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_resurrectionCoin, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_resurrectionCoin = enc;
            }
        }
        public string luckDrawCount
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_luckDrawCount, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_luckDrawCount = enc;
            }
        }
        /// <summary>
        /// angelWings and devilWings are two separate encoded counters. BasicInfoNode's AngelPiece
        /// and DevilPiece are plain strings, and nothing in this struct ties them together.
        /// </summary>
        public string angelWings
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_angelWings, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_angelWings = enc;
            }
        }
        public string devilWings
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_devilWings, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_devilWings = enc;
            }
        }
        /// <summary>
        /// Same pattern as the other protected counters; a value written here is only readable in
        /// plain form through this getter.
        /// </summary>
        public string youleFragment
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_youleFragment, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_youleFragment = enc;
            }
        }
    }
    /// <summary>
    /// 玩家信息-每日任务列表
    /// </summary>
    public struct PlayerInfoEveryDayTaskNode
    {
        public string Id;
        public string Name;
        /// <summary>
        /// isFinish is kept as text, not bool, so any test on it either compares strings or parses
        /// them first.
        /// </summary>
        public string isFinish;
        public string Goal;

        /// <summary>
        /// Id, Name, isFinish and Goal must all be present; a missing key makes ToString throw on
        /// null.
        /// </summary>
        public PlayerInfoEveryDayTaskNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
            isFinish = table["isFinish"].ToString();
            this.Goal = table["Goal"].ToString();
        }
        public PlayerInfoEveryDayTaskNode(string Id, string Name, string isFinish,string Goal)
        {
            this.Id = Id;
            this.Name = Name;
            this.isFinish = isFinish;
            this.Goal = Goal;
        }
    }
    /// <summary>
    /// 玩家信息-成就任务列表
    /// </summary>
    public struct playerInfoAchieveTaskNode
    {
        public string Id;
        public string isFinish;
        public string Goal;

        /// <summary>
        /// Reads the same keys as PlayerInfoEveryDayTaskNode except Name, with the same rule that
        /// each key must exist.
        /// </summary>
        public playerInfoAchieveTaskNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            isFinish = table["isFinish"].ToString();
            this.Goal = table["Goal"].ToString();
        }
        public playerInfoAchieveTaskNode(string Id, string isFinish,string Goal)
        {
            this.Id = Id;
            this.isFinish = isFinish;
            this.Goal = Goal;
        }
    }
    /// <summary>
    /// 玩家信息-积分任务列表
    /// </summary>
    public struct playerInfoIntegralTaskNode
    {
        public string Id;
        /// <summary>
        /// Task is shared by reference with the source row and is null when the cell is absent or
        /// not an ArrayList.
        /// </summary>
        public ArrayList Task;

        public playerInfoIntegralTaskNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.Task = table["Task"] as ArrayList;
        }
        public playerInfoIntegralTaskNode(string Id, ArrayList Task)
        {
            this.Id = Id;
            this.Task = Task;
        }
    }
    /// <summary>
    /// 玩家信息-冲刺活动列表
    /// </summary>
    public struct PlayerInfoRunActivityNode
    {
        public string Id;
        public string isFinish;
        public string Goal;
        /// <summary>
        /// Limit is stored as text alongside Goal; any comparison between them needs both parsed
        /// first, since string order puts "10" before "9".
        /// </summary>
        public string Limit;

        /// <summary>
        /// All four keys are read with ToString, so none of them may be missing from the row.
        /// </summary>
        public PlayerInfoRunActivityNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.isFinish = table["isFinish"].ToString();
            this.Goal = table["Goal"].ToString();
            this.Limit = table["Limit"].ToString();
        }
        public PlayerInfoRunActivityNode(string Id, string isFinish,string Goal,string Limit)
        {
            this.Id = Id;
            this.isFinish = isFinish;
            this.Goal = Goal;
            this.Limit = Limit;
        }
    }
    /// <summary>
    /// 玩家信息-奔跑派对奖励列表
    /// </summary>
    public struct PlayerInfoRunPartyAwardNode
    {
        public string Id;
        public string isFinish;
        /// <summary>
        /// AwardId is plain text. RunPartyAwardNode has a field with the same name; nothing in
        /// these structs joins the two records.
        /// </summary>
        public string AwardId;

        public PlayerInfoRunPartyAwardNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.isFinish = table["isFinish"].ToString();
            this.AwardId = table["AwardId"].ToString();
        }
        public PlayerInfoRunPartyAwardNode(string Id, string isFinish, string AwardId)
        {
            this.Id = Id;
            this.isFinish = isFinish;
            this.AwardId = AwardId;
        }
    }
    #endregion

    #region Equip
    /// <summary>
    /// 奔跑派对奖励数据结构
    /// </summary>
    public struct RunPartyAwardNode
    {
        /// <summary>
        /// Award is a shared list reference and is null when the Award cell is missing or is not an
        /// ArrayList.
        /// </summary>
        public ArrayList Award;
        public string Id;
        public string AwardId;

        /// <summary>
        /// Id and AwardId must be present; only Award may be absent without an exception.
        /// </summary>
        public RunPartyAwardNode(Hashtable table)
        {
            this.Award = table["Award"] as ArrayList;
            this.Id = table["Id"].ToString();
            this.AwardId = table["AwardId"].ToString();
        }

        public RunPartyAwardNode(ArrayList Award, string Id, string AwardId)
        {
            this.Award = Award;
            this.Id = Id;
            this.AwardId = AwardId;
        }
    }
    #endregion

    #region Character
    /// <summary>
    /// 角色 - 初始角色信息
    /// </summary>
    public struct HadCharacterInfoNode
    {
        /// <summary>
        /// isHad and weaponLv are text as read, so a level of 3 is held as "3" and any numeric
        /// comparison must parse it first.
        /// </summary>
        public string isHad;
        public string weaponLv;

        public HadCharacterInfoNode(Hashtable table)
        {
            this.isHad = table["isHad"].ToString();
            this.weaponLv = table["weaponLv"].ToString();
        }

        public HadCharacterInfoNode(string isHad,string weaponLv)
        {
            this.isHad = isHad;
            this.weaponLv = weaponLv;
        }
    }

    /// <summary>
    /// 角色 - 角色价格
    /// </summary>
    public struct CharacterPriceNode
    {
        /// <summary>
        /// Type, Price and PriceTC are three independent strings from their own keys; this record
        /// does no conversion between the two prices.
        /// </summary>
        public string Type;
        public string Price;
        public string PriceTC;

        /// <summary>
        /// All three keys are required, since each value is read through ToString.
        /// </summary>
        public CharacterPriceNode(Hashtable table)
        {
            this.Type = table["Type"].ToString();
            this.Price = table["Price"].ToString();
            this.PriceTC = table["PriceTC"].ToString();
        }

        public CharacterPriceNode(string Type,string Price,string PriceTC)
        {
            this.Type = Type;
            this.Price = Price;
            this.PriceTC = PriceTC;
        }
    }
    #endregion

    #region Weapon
    /// <summary>
    /// 武器 - 道具共有信息
    /// </summary>
    public struct WeaponInfoNode
    {
        /// <summary>
        /// Only the PriceGold entry is encoded; Attack, PowerEffect and the other weapon values
        /// stay as plain text.
        /// </summary>
        private string _p_priceGold; 
        public string Attack;
        public string PowerEffect;
        public string EnemyScore;
        public string PowerName;
        public string EnemyMP;
        public string AmmoMP;
        public string Cd;
        /// <summary>
        /// The only constructor for this record. It needs all eight keys, PriceGold included, and
        /// encodes PriceGold's text before storing it, so no plain copy of the gold price exists in
        /// the record.
        /// </summary>
        public WeaponInfoNode(Hashtable table)
        {
            this._p_priceGold = MH3DES.DESEncode(table["PriceGold"].ToString(), MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
            this.Attack = table["Attack"].ToString();
            this.PowerEffect = table["PowerEffect"].ToString();
            this.EnemyScore = table["EnemyScore"].ToString();
            this.PowerName = table["PowerName"].ToString();
            this.EnemyMP = table["EnemyMP"].ToString();
            this.AmmoMP = table["AmmoMP"].ToString();
            this.Cd = table["Cd"].ToString();
        }

        /// <summary>
        /// Decodes on every read and re-encodes on every write with the same key and IV used by the
        /// constructor; setting it on a copy of the struct leaves the original unchanged.
        /// </summary>
        public string PriceGold
        {
            get
            {
                string dec = MH3DES.DESDecode(_p_priceGold, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                return dec;
            }
            set
            {
                string enc = MH3DES.DESEncode(value, MHConstant.mENCODE_KEY_STR, MHConstant.mENCODE_IV_STR);
                _p_priceGold = enc;
            }
        }  
    }

    /// <summary>
    /// 武器 - 道具链接
    /// </summary>
    public struct WeaponNode
    {
        /// <summary>
        /// Exactly six level tables, Level0 through Level5, are read. A level key beyond Level5 in
        /// the source row is ignored, and a missing or non-table level leaves its field null.
        /// </summary>
        public Hashtable Level0;
        public Hashtable Level1;
        public Hashtable Level2;
        public Hashtable Level3;
        public Hashtable Level4;
        public Hashtable Level5;

        public string Id;
        public string Name;
        /// <summary>
        /// The six level lookups never throw with a Hashtable source, but Id and Name must be
        /// present or ToString throws.
        /// </summary>
        public WeaponNode(Hashtable table)
        {
            this.Level0 = table["Level0"] as Hashtable;
            this.Level1 = table["Level1"] as Hashtable;
            this.Level2 = table["Level2"] as Hashtable;
            this.Level3 = table["Level3"] as Hashtable;
            this.Level4 = table["Level4"] as Hashtable;
            this.Level5 = table["Level5"] as Hashtable;

            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }

        /// <summary>
        /// Stores the six level tables by reference along with Id and Name; null levels are
        /// accepted and kept as null.
        /// </summary>
        public WeaponNode(Hashtable Level0, Hashtable Level1, Hashtable Level2, Hashtable Level3, Hashtable Level4, Hashtable Level5, string Id, string Name)
        {
            this.Level0 = Level0;
            this.Level1 = Level1;
            this.Level2 = Level2;
            this.Level3 = Level3;
            this.Level4 = Level4;
            this.Level5 = Level5;
            this.Id = Id;
            this.Name = Name;
        }
    }
    #endregion

    #region Achieve
    /// <summary>
    /// 冲刺活动列表
    /// </summary>
    public struct RunActivityNode
    {
        /// <summary>
        /// Item is a list shared with the source row and may be null when the cell is absent or not
        /// an ArrayList.
        /// </summary>
        public ArrayList Item;
        public string Id;
        public string Name;

        /// <summary>
        /// Id and Name are required keys; only Item may be missing without an exception.
        /// </summary>
        public RunActivityNode(Hashtable table)
        {
            this.Item = table["Item"] as ArrayList;
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }
        public RunActivityNode(ArrayList Item, string Id, string Name)
        {
            this.Item = Item;
            this.Id = Id;
            this.Name = Name;
        }
    }
    #endregion

    #region Task
    /// <summary>
    /// 成就任务列表
    /// </summary>
    public struct AchieveNode
    {
        /// <summary>
        /// Every field here, Award included, is plain text, unlike EverydayTaskNode and
        /// IntegralTaskNode, whose Award holds a nested collection.
        /// </summary>
        public string Award;
        public string Id;
        public string Intro;
        public string Name;
        public string Number;

        /// <summary>
        /// All five keys must exist in the row, because each one is read through ToString.
        /// </summary>
        public AchieveNode(Hashtable table)
        {
            this.Award = table["Award"].ToString();
            this.Id = table["Id"].ToString();
            this.Intro = table["Intro"].ToString();
            this.Name = table["Name"].ToString();
            this.Number = table["Number"].ToString();
        }

        public AchieveNode(string Award, string Id, string Intro,string Name,string Number)
        {
            this.Award = Award;
            this.Id = Id;
            this.Intro = Intro;
            this.Name = Name;
            this.Number = Number;
        }
    }

    /// <summary>
    /// 每日任务列表
    /// </summary>
    public struct EverydayTaskNode
    {
        /// <summary>
        /// Has the same three fields and collection types as TaskDayNode. Award and Task are shared
        /// tables that are null when missing or not of type Hashtable.
        /// </summary>
        public Hashtable Award;
        public string Id;
        public Hashtable Task;

        public EverydayTaskNode(Hashtable table)
        {
            this.Award = table["Award"] as Hashtable;
            this.Id = table["Id"].ToString();
            this.Task = table["Task"] as Hashtable;
        }

        public EverydayTaskNode(Hashtable Award, string Id, Hashtable Task)
        {
            this.Award = Award;
            this.Id = Id;
            this.Task = Task;
        }
    }
    /// <summary>
    /// 积分任务列表
    /// </summary>
    public struct IntegralTaskNode
    {
        /// <summary>
        /// Award and Task are lists and Score is text. TaskScoreNode has the same lists but no
        /// Score.
        /// </summary>
        public ArrayList Award;
        public string Id;
        public ArrayList Task;
        public string Score;

        /// <summary>
        /// Id and Score must be present; the two list cells may be absent and then stay null.
        /// </summary>
        public IntegralTaskNode(Hashtable table)
        {
            this.Award = table["Award"] as ArrayList;
            this.Id = table["Id"].ToString();
            this.Task = table["Task"] as ArrayList;
            this.Score = table["Score"].ToString();
        }
        public IntegralTaskNode(ArrayList Award, string Id, ArrayList Task,string Score)
        {
            this.Award = Award;
            this.Id = Id;
            this.Task = Task;
            this.Score = Score;
        }
    }
    #endregion

    #region Store
    /// <summary>
    /// 商城 - 所有商品消耗
    /// </summary>
    public struct TurnoverNode
    {
        /// <summary>
        /// All four values are text as read, so a Chance of 25 is held as "25" and must be parsed
        /// before it takes part in any weighting.
        /// </summary>
        public string Chance;
        public string Number;
        public string Type;
        public string Id;

        /// <summary>
        /// Requires all four keys; a missing one throws through ToString on null.
        /// </summary>
        public TurnoverNode(Hashtable table)
        {
            this.Chance = table["Chance"].ToString();
            this.Number = table["Number"].ToString();
            this.Type = table["Type"].ToString();
            this.Id = table["Id"].ToString();
        }

        public TurnoverNode(string Chance, string Number, string Type, string Id)
        {
            this.Chance = Chance;
            this.Number = Number;
            this.Type = Type;
            this.Id = Id;
        }
    }

    /// <summary>
    /// 玩家信息 - 商店道具
    /// </summary>
    public struct PlayerInfoStoreProp
    {
        /// <summary>
        /// CanBuy and Level are kept as text; any flag or level test needs a parse or an exact
        /// string match.
        /// </summary>
        public string CanBuy;
        public string Level;
        public string Id;
        public PlayerInfoStoreProp(Hashtable table)
        {
            this.CanBuy = table["CanBuy"].ToString();
            this.Level = table["Level"].ToString();
            this.Id = table["Id"].ToString();
        }

        public PlayerInfoStoreProp(string CanBuy, string Level, string Id)
        {
            this.CanBuy = CanBuy;
            this.Level = Level;
            this.Id = Id;
        }
    }
    #endregion

    #region Tasking
    /// <summary>
    /// 玩家任务 - 跑跑任务
    /// </summary>
    public struct TaskRunNode
    {
        /// <summary>
        /// Mixes shapes: Task must be a Hashtable and Award an ArrayList. A row with those shapes
        /// swapped yields null for both fields and no error.
        /// </summary>
        public Hashtable Task;
        public ArrayList Award;
        public string Id;

        /// <summary>
        /// Only Id is required; the two collection cells may be missing without an exception.
        /// </summary>
        public TaskRunNode(Hashtable table)
        {
            this.Task = table["Task"] as Hashtable;
            this.Award = table["Award"] as ArrayList;
            this.Id = table["Id"].ToString();
        }

        public TaskRunNode(Hashtable Task, ArrayList Award, string Id)
        {
            this.Task = Task;
            this.Award = Award;
            this.Id = Id;
        }

    }

    /// <summary>
    /// 玩家任务 - 跑跑每日任务
    /// </summary>
    public struct TaskDayNode
    {
        /// <summary>
        /// Same fields, types and behaviour as EverydayTaskNode; data read through one constructor
        /// can be read through the other.
        /// </summary>
        public Hashtable Award;
        public string Id;
        public Hashtable Task;

        public TaskDayNode(Hashtable table)
        {
            this.Award = table["Award"] as Hashtable;
            this.Id = table["Id"].ToString();
            this.Task = table["Task"] as Hashtable;
        }

        public TaskDayNode(Hashtable Award, string Id, Hashtable Task)
        {
            this.Award = Award;
            this.Id = Id;
            this.Task = Task;
        }

    }
    /// <summary>
    /// 玩家任务 - 跑跑积分任务
    /// </summary>
    public struct TaskScoreNode
    {
        /// <summary>
        /// Award and Task are lists shared with the source row; this record has no Score, unlike
        /// IntegralTaskNode.
        /// </summary>
        public ArrayList Award;
        public string Id;
        public ArrayList Task;
        public TaskScoreNode(Hashtable table)
        {
            this.Award = table["Award"] as ArrayList;
            this.Id = table["Id"].ToString();
            this.Task = table["Task"] as ArrayList;
        }
        public TaskScoreNode(ArrayList Award, string Id, ArrayList Task)
        {
            this.Award = Award;
            this.Id = Id;
            this.Task = Task;
        }
    }

    /// <summary>
    /// 玩家任务 - 跑跑成就任务
    /// </summary>
    public struct TaskAchievementNode
    {
        /// <summary>
        /// Award and Task are tables shared by reference; Id and Name are the only required keys.
        /// </summary>
        public Hashtable Award;
        public string Id;
        public Hashtable Task;
        public string Name;

        public TaskAchievementNode(Hashtable table)
        {
            this.Award = table["Award"] as Hashtable;
            this.Id = table["Id"].ToString();
            this.Task = table["Task"] as Hashtable;
            this.Name = table["Name"].ToString();
        }

        public TaskAchievementNode(Hashtable Award, string Id, Hashtable Task, string Name)
        {
            this.Award = Award;
            this.Id = Id;
            this.Task = Task;
            this.Name = Name;  
        }
    }

    /// <summary>
    /// 玩家任务 - 任务共有数据结构
    /// </summary>
    public struct TaskItemNode
    {
        /// <summary>
        /// Name, Number and Type are all plain text read directly from the row, with no parsing or
        /// defaults applied.
        /// </summary>
        public string Name;
        public string Number;
        public string Type;

        /// <summary>
        /// All three keys must exist, since each one is read through ToString.
        /// </summary>
        public TaskItemNode(Hashtable table)
        {
            this.Name = table["Name"].ToString();
            this.Number = table["Number"].ToString();
            this.Type = table["Type"].ToString();
        }
        public TaskItemNode(string Name, string Number,string Type)
        {
            this.Name = Name;
            this.Number = Number;
            this.Type = Type;
        }
    }
    /// <summary>
    /// 玩家任务 - 玩家的积分任务数据结构
    /// </summary>
    public struct PlayerInfoTaskScoreNode
    {
        /// <summary>
        /// isFinish and Goal are both text; a caller checking progress must parse Goal and compare
        /// it with its own counter.
        /// </summary>
        public string isFinish;
        public string Goal;
        public PlayerInfoTaskScoreNode(Hashtable table)
        {
            this.isFinish = table["isFinish"].ToString();
            this.Goal = table["Goal"].ToString();
        }
        public PlayerInfoTaskScoreNode(string isFinish, string Goal)
        {
            this.isFinish = isFinish;
            this.Goal = Goal;
        }
    }

    /// <summary>
    /// 玩家任务 - 积分任务阶段奖励
    /// </summary>
    public struct TaskScoreAwardNode
    {
        /// <summary>
        /// Has the same two fields as GradeAwardNode; both are text read straight from the row.
        /// </summary>
        public string Number;
        public string Type;

        public TaskScoreAwardNode(Hashtable table)
        {
            this.Number = table["Number"].ToString();
            this.Type = table["Type"].ToString();
        }

        public TaskScoreAwardNode(string Number, string Type)
        {
            this.Number = Number;
            this.Type = Type;
        }
    }
    /// <summary>
    /// 玩家任务 - 玩家的解锁道具数据结构
    /// </summary>
    public struct InitialPropNode
    {
        /// <summary>
        /// Holds both a single Effect string and an EffectTrue list. Only EffectTrue may be missing
        /// from the row; all the other keys are required.
        /// </summary>
        public string Number;
        public string Level;
        public string Name;
        public ArrayList EffectTrue;
        public string Effect;
        public string Id;
        public string Money;
        /// <summary>
        /// Number, Level, Name, Effect, Id and Money go through ToString, so any of them missing
        /// throws; EffectTrue comes through as and is null when absent.
        /// </summary>
        public InitialPropNode(Hashtable table)
        {
            this.Number = table["Number"].ToString();
            this.Level = table["Level"].ToString();
            this.Name = table["Name"].ToString();
            this.EffectTrue = table["EffectTrue"] as ArrayList;
            this.Effect = table["Effect"].ToString();
            this.Id = table["Id"].ToString();
            this.Money = table["Money"].ToString();
        }
        public InitialPropNode(string Number, string Level, string Name, ArrayList EffectTrue, string Effect, string Id, string Money)
        {
            this.Number = Number;
            this.Level = Level;
            this.Name = Name;
            this.EffectTrue = EffectTrue;
            this.Effect = Effect;
            this.Id = Id;
            this.Money = Money;
        }
    }

    /// <summary>
    /// 玩家任务 - 玩家的可用道具数据结构
    /// </summary>
    public struct PlayerPropNode
    {
        /// <summary>
        /// Number, Level and Id are plain text; the record keeps no encoded form, unlike the
        /// protected counters in PlayerInfoNode.
        /// </summary>
        public string Number;
        public string Level;
        public string Id;
        public PlayerPropNode(Hashtable table)
        {
            this.Number = table["Number"].ToString();
            this.Level = table["Level"].ToString();
            this.Id = table["Id"].ToString();
        }
        public PlayerPropNode(string Number, string Level, string Id)
        {
            this.Number = Number;
            this.Level = Level;
            this.Id = Id;
        }
    }
    #endregion

    #region Egg
    /// <summary>
    /// 砸蛋 - 砸蛋道具数据
    /// </summary>
    public struct EggFrenzyNode
    {
        /// <summary>
        /// Every field, including Item, is plain text read directly from the row.
        /// </summary>
        public string Chance;
        public string Id;
        public string Item;
        public string Number;
        public string Type;

        /// <summary>
        /// All five keys must be present, since each one is read through ToString.
        /// </summary>
        public EggFrenzyNode(Hashtable table)
        {
            this.Chance = table["Chance"].ToString();
            this.Id = table["Id"].ToString();
            this.Item = table["Item"].ToString();
            this.Number = table["Number"].ToString();
            this.Type = table["Type"].ToString();
        }
        public EggFrenzyNode(string Chance, string Id, string Item, string Number, string Type)
        {
            this.Chance = Chance;
            this.Id = Id;
            this.Item = Item;
            this.Number = Number;
            this.Type = Type;
        }
    }

    /// <summary>
    /// 爱心 - 兑换道具信息 
    /// </summary>
    public struct NightSkyKitNode
    {
        /// <summary>
        /// Effect is a shared list and may be null. The other five fields, including sourceName
        /// with its lower-case key, must match the source keys exactly, because Hashtable string
        /// keys compare case-sensitively.
        /// </summary>
        public string DuihuanType;
        public ArrayList Effect;
        public string Id;
        public string Name;
        public string sourceName;
        public string Number;

        public NightSkyKitNode(Hashtable table)
        {
            this.DuihuanType = table["DuihuanType"].ToString();
            this.Effect = table["Effect"] as ArrayList;
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
            this.sourceName = table["sourceName"].ToString();
            this.Number = table["Number"].ToString();
        }

        public NightSkyKitNode(string DuihuanType, ArrayList Effect, string Id, string Name,string sourceName, string Number)
        {
            this.DuihuanType = DuihuanType;
            this.Effect = Effect;
            this.Id = Id;
            this.Name = Name;
            this.sourceName = sourceName;
            this.Number = Number;
        }
    }
    #endregion

    #region Wings
    /// <summary>
    /// 翅膀 - 翅膀技能数据结构
    /// </summary>
    public struct WingSkillNode
    {
        /// <summary>
        /// All eight fields are text. Values such as Chance and Time need parsing before use, and a
        /// Chance of 10 is held as "10".
        /// </summary>
        public string Chance;
        public string Number;
        public string SkillType;
        public string DisplayName;
        public string Id;
        public string Time;
        public string ComponentName;
        public string SkillSprite;

        /// <summary>
        /// Requires all eight keys; the first one missing throws before any later field is read.
        /// </summary>
        public WingSkillNode(Hashtable table)
        {
            this.Chance = table["Chance"].ToString();
            this.Number = table["Number"].ToString();
            this.SkillType = table["SkillType"].ToString();
            this.DisplayName = table["DisplayName"].ToString();
            this.Id = table["Id"].ToString();
            this.Time = table["Time"].ToString();
            this.ComponentName = table["ComponentName"].ToString();
            this.SkillSprite = table["SkillSprite"].ToString();
        }
        public WingSkillNode(string Chance, string Number, string SkillType, string DisplayName, 
            string Id, string Time, string ComponentName, string SkillSprite)
        {
            this.Chance = Chance;
            this.Number = Number;
            this.SkillType = SkillType;
            this.DisplayName = DisplayName;
            this.Id = Id;
            this.Time = Time;
            this.ComponentName = ComponentName;
            this.SkillSprite = SkillSprite;          
        }
    }

    /// <summary>
    /// 翅膀 - 玩家的能力变动数据结构
    /// </summary>
    public struct PlayerWingsNode
    {
        public string Id;
        public string Have;
        public string BindingId;
        /// <summary>
        /// Id, Have and BindingId must all be present; Have stays text, so a test on it compares
        /// strings or parses first.
        /// </summary>
        public PlayerWingsNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.Have = table["Have"].ToString();
            this.BindingId = table["BindingId"].ToString();
        }
        public PlayerWingsNode(string Id, string Have, string BindingId)
        {
            this.Id = Id;
            this.Have = Have;
            this.BindingId = BindingId;
        }
    }
    #endregion

    #region LuckTurntable
    /// <summary>
    /// 幸运转盘 - 道具数据结构
    /// </summary>
    public struct LuckTurntableNode
    {
        /// <summary>
        /// Its fields match EggFrenzyNode's, with Name in place of Item; all are plain text.
        /// </summary>
        public string Chance;
        public string Id;
        public string Name;
        public string Number;
        public string Type;

        /// <summary>
        /// Each of the five keys must exist, since each is read through ToString.
        /// </summary>
        public LuckTurntableNode(Hashtable table)
        {
            this.Chance = table["Chance"].ToString();
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
            this.Number = table["Number"].ToString();
            this.Type = table["Type"].ToString();
        }
        public LuckTurntableNode(string Chance, string Id, string Name, string Number, string Type)
        {
            this.Chance = Chance;
            this.Id = Id;
            this.Name = Name;
            this.Number = Number;
            this.Type = Type;

        }
    }
    #endregion

    #region GameProp
    /// <summary>
    /// 游戏道具 - 数据结构
    /// </summary>
    public struct GamePropNode
    {
        public string Chance;
        /// <summary>
        /// Time is a list rather than a single value and may be null when its cell is missing or
        /// not an ArrayList.
        /// </summary>
        public ArrayList Time;
        public string Effect;
        public string Id;
        public string Name;

        /// <summary>
        /// Chance, Effect, Id and Name are required; Time alone may be absent without an exception.
        /// </summary>
        public GamePropNode(Hashtable table)
        {
            this.Chance = table["Chance"].ToString();
            this.Time = table["Time"] as ArrayList;
            this.Effect = table["Effect"].ToString();
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }
        public GamePropNode(string Chance, ArrayList Time, string Effect, string Id, string Name)
        {
            this.Chance = Chance;
            this.Time = Time;
            this.Effect = Effect;
            this.Id = Id;
            this.Name = Name;
        }
    }
    #endregion

    #region Obstacle
    /// <summary>
    /// 障碍物 - 障碍物数据结构
    /// </summary>
    public struct ObstacleNode
    {
        /// <summary>
        /// AttackLevel is text, so ordering obstacles by it requires parsing, since string order
        /// puts "10" before "2".
        /// </summary>
        public string Id;
        public string AttackLevel;
        public string Name;

        public ObstacleNode(Hashtable table)
        {
            this.Id = table["Id"].ToString();
            this.AttackLevel = table["AttackLevel"].ToString();
            this.Name = table["Name"].ToString();
        }
        public ObstacleNode(string Id, string AttackLevel, string Name)
        {
            this.Id = Id;
            this.AttackLevel = AttackLevel;
            this.Name = Name;
        }
    }
    #endregion

    #region Grade

    /// <summary>
    /// 贵族系统 - 贵族数据结构
    /// </summary>
    public struct GradeNode
    {
        /// <summary>
        /// Award is a shared list that may be null; TaskID, Id and Name are required text fields.
        /// </summary>
        public ArrayList Award;
        public string TaskID;
        public string Id;
        public string Name;
        public GradeNode(Hashtable table)
        {
            this.Award = table["Award"] as ArrayList;
            this.TaskID  = table["TaskID"].ToString();
            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }

        public GradeNode(ArrayList Award, string TaskID, string Id, string Name)
        {
            this.Award = Award;
            this.TaskID = TaskID;
            this.Id = Id;
            this.Name = Name;
        }
    }

    /// <summary>
    /// 贵族系统 - 奖励道具数据结构
    /// </summary>
    public struct GradeAwardNode
    {
        /// <summary>
        /// Number and Type are both plain text, matching the field layout of TaskScoreAwardNode.
        /// </summary>
        public string Number;
        public string Type;
        public GradeAwardNode(Hashtable table)
        {
            this.Number = table["Number"].ToString();
            this.Type = table["Type"].ToString();        
        }
        public GradeAwardNode(string Number,string Type)
        {
            this.Number = Number;
            this.Type = Type;
        }
    }
    #endregion

    #region Rank
    /// <summary>
    /// 新版排行榜 - 列表数据结构
    /// </summary>
    public struct RankNode
    {
        /// <summary>
        /// Has only a table constructor, so every instance comes from a row that contains all five
        /// keys exactly as spelled here.
        /// </summary>
        public string useid;
        public string name;
        public string role_id;
        public string score;
        public string rank;

        /// <summary>
        /// The rank and score values arrive as text; sorting by score must parse them, since string
        /// order puts "900" after "1000".
        /// </summary>
        public RankNode(Hashtable table)
        {
            this.useid = table["useid"].ToString();
            this.name = table["name"].ToString();
            this.role_id = table["role_id"].ToString();
            this.score = table["score"].ToString();
            this.rank = table["rank"].ToString();
        }
    }
    /// <summary>
    /// 新版排行榜 - 自身信息数据结构
    /// </summary>
    public struct MyRankInfo
    {
        /// <summary>
        /// Has only a table constructor. The weekly and summary scores, ranks and awards are
        /// separate text fields read from separate keys.
        /// </summary>
        public string userid;
        public string name;
        public string role_id;
        public string summary_best_score;
        public string summary_rank;
        public string week_best_score;
        public string week_rank;
        public string myWeekAward;
        public string mySummaryAward;

        /// <summary>
        /// All nine keys must be present, because each value is read through ToString on the
        /// looked-up entry.
        /// </summary>
        public MyRankInfo(Hashtable table)
        {
            this.userid = table["userid"].ToString();
            this.name = table["name"].ToString();
            this.role_id = table["role_id"].ToString();
            this.summary_best_score = table["summary_best_score"].ToString();
            this.summary_rank = table["summary_rank"].ToString();
            this.week_best_score = table["week_best_score"].ToString();
            this.week_rank = table["week_rank"].ToString();
            this.myWeekAward = table["myWeekAward"].ToString();
            this.mySummaryAward = table["mySummaryAward"].ToString();
        }
    }
    /// <summary>
    /// 新版排行榜 - 奖励道具数据结构
    /// </summary>
    public struct RankAwardNode
    {
        /// <summary>
        /// Number and AwardType are text read straight from the row; Id and Name identify the award
        /// item.
        /// </summary>
        public string Number;
        public string AwardType;

        public string Id;
        public string Name;

        /// <summary>
        /// Requires all four keys; a missing one throws through ToString on null.
        /// </summary>
        public RankAwardNode(Hashtable table)
        {
            this.Number = table["Number"].ToString();
            this.AwardType = table["AwardType"].ToString();

            this.Id = table["Id"].ToString();
            this.Name = table["Name"].ToString();
        }

        public RankAwardNode(string Number, string AwardType, string Id, string Name)
        {
            this.Number = Number;
            this.AwardType = AwardType;
            this.Id = Id;
            this.Name = Name;
        }
    }
    #endregion
}
