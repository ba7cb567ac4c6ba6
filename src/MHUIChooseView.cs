/*
 * Runs the character selection screen: it slides five tab checkboxes into place, shows the chosen
 * character's art, effect, skill text and ownership state, and lets the player buy, select or
 * upgrade that character. initView reads the saved character ID and calls the matching show
 * method. That method sets the art and then calls refreshView, which reads the static data in
 * UIDataControl and the player's records in PlayerInfoData. refreshView stores
 * mCurrentCharacterID, and every purchase, selection and navigation method acts on that ID, or on
 * "5000" before any refresh. Purchases end in buySuccess, which marks ownership, updates tasks,
 * saves and shows a fading tip. On channel "10" the flow first requests a bill number, and later
 * checks that bill's status before granting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.cysato.game.balala3d.protoc;

/// <summary>
/// UI角色选择界面对象类
/// 初始化ui界面、请求网络数据
/// </summary>
///
public class MHUIChooseView : MHGameObject
{
	public UISprite mCharacterSp;
	public UISprite mNameSp;
	
	public UILabel mNormalStateContentLab;
	public UILabel mChangeStateContentLab;
	
	public GameObject mButtonGroupObj;
	public GameObject mBuyBtnObj;
	public UILabel  mBuyNumLab;
	public UILabel mGoldNumLab;




	public UILabel mYoulePieceLab;
	public UILabel mYouleTipsLab;
	
	/// <summary>
	/// Tabs in character order: initView maps IDs 5000 to 5004 onto indices 0 to 4, and the
	/// slide-in chain indexes up to 4, so at least five entries are required.
	/// </summary>
	public List<UICheckbox> mCheckBoxList = new List<UICheckbox>();     //标签列表
	/// <summary>
	/// ID of the character shown now; refreshView sets it and the buy, play and 360 order methods
	/// read it.
	/// </summary>
	[HideInInspector]public string mCurrentCharacterID = "5000";
	
	private float mMoveY;
	/// <summary>
	/// True when the shown character is also the one saved as in play; playGame uses it to decide
	/// between selecting and starting.
	/// </summary>
	private bool mIsSelect = false;
	
	public UISprite mGoSp;
	
	private MHUISwfLoad mSwfLoad;

	
	public GameObject mQuad;

	/// <summary>
	/// Holds at most one effect instance: each show method destroys the previous one before it
	/// instantiates a new one.
	/// </summary>
	private GameEffectController mCharacterEffect;
	/// <summary>
	/// Bill number from the last 360 order response, used as the key in m360OrderTable and in the
	/// status check.
	/// </summary>
	private string mOrder = string.Empty;
	
	public MHUIChooseView(){}
	
	// Use this for initialization
	void Start ()
	{
		// Guard so the sparkle loader child is only added when none exists yet.
		if(mSwfLoad == null)
		{
			mSwfLoad = MHWidget.addChild<MHUISwfLoad>(gameObject);
			mSwfLoad.name = "starblink";
			mSwfLoad.transform.localPosition = new Vector3(48, 507, -5);
			mSwfLoad.loadStartblink();
		}
		
		
		//按当前宽高比调整 宽度
		mQuad.transform.localScale = new Vector3(mQuad.transform.localScale.x / MHSystem.getWHScale(), mQuad.transform.localScale.y, mQuad.transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update()
	{
		// On Android the hardware back key (Escape) acts like the back button.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}

	void OnEnable()
	{
		if(mCharacterSp != null)
		{
			// Bobs the character sprite between y 10 and y -10 in a 2 s ping-pong loop each time
			// the view is enabled.
			MHAnimate.moveTo(mCharacterSp.gameObject, null, string.Empty, new Vector3(160, 10, 0), new Vector3(160, -10, 0), 2.0f, UITweener.Method.Linear, UITweener.Style.PingPong);
		}

		for(int i = 0, count = mCheckBoxList.Count; i < count; i++)
		{
			// Every tab is reset to x 400 before the chain starts, so each slide begins off to the
			// right on every re-enable.
			mCheckBoxList[i].gameObject.transform.localPosition = new Vector3(400, 0, 0);
		}
		
		moveBtn0();
	}
	
	void OnDisable()
	{
	}
	
	/// <summary>
	/// Tabs land at x -250, -125, 0, 125 and 250, 125 apart, each over 0.1 s; each tween names the
	/// next moveBtn method on this object, and moveBtn4 passes null to end the chain.
	/// </summary>
	public void moveBtn0()
	{
		MHAnimate.moveTo(mCheckBoxList[0].gameObject, gameObject, "moveBtn1", new Vector3(400, 0, 0), new Vector3(-250, 0, 0), 0.1f, UITweener.Method.EaseOut);
	}
	
	public void moveBtn1()
	{
		MHAnimate.moveTo(mCheckBoxList[1].gameObject, gameObject, "moveBtn2", new Vector3(400, 0, 0), new Vector3(-125, 0, 0), 0.1f, UITweener.Method.EaseOut);
	}
	
	public void moveBtn2()
	{
		MHAnimate.moveTo(mCheckBoxList[2].gameObject, gameObject, "moveBtn3", new Vector3(400, 0, 0), new Vector3(0, 0, 0), 0.1f, UITweener.Method.EaseOut);
	}

	public void moveBtn3()
	{
		MHAnimate.moveTo(mCheckBoxList[3].gameObject, gameObject, "moveBtn4", new Vector3(400, 0, 0), new Vector3(125, 0, 0), 0.1f, UITweener.Method.EaseOut);
	}
	
	public void moveBtn4()
	{
		MHAnimate.moveTo(mCheckBoxList[4].gameObject, null, string.Empty, new Vector3(400, 0, 0), new Vector3(250, 0, 0), 0.1f, UITweener.Method.EaseOut);
	}
		
	/// <summary>
	/// 初始化界面信息
	/// </summary>
	public void initView()
	{
		// Any unknown or missing ID falls to the default branch and shows character 5000 with tab
		// 0.
		switch(PlayerInfoData.getInstance.mPlayerInfoNode.characterID)
		{
			case "5000":
			{
				showMeiQi();
				refreshCheckBox(0, true);
				break;
			}
			
			case "5001":
			{
				showMeixue();
				refreshCheckBox(1, true);
				break;
			}
			
			case "5002":
			{
				showBeibei();
				refreshCheckBox(2, true);
				break;
			}
			
			case "5003":
			{
				showXiaolan();
				refreshCheckBox(3, true);
				break;
			}
			
			case "5004":
			{
				showYoule();
				refreshCheckBox(4, true);
				break;
			}
			
			default:
			{
				showMeiQi();
				refreshCheckBox(0, true);
				break;
			}
		}

		// Gold is stored as a string and is shown as it is.
		mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
	}
	
	public void refreshCheckBox(int _id, bool _isCheck)
	{
		// An _id outside the list throws before this null check is reached.
		if(mCheckBoxList[_id] != null)
		{
			mCheckBoxList[_id].startsChecked = _isCheck;
			mCheckBoxList[_id].isChecked = true;
		}
	}
	
	/// <summary>
	/// 更新界面信息
	/// </summary>
	public void refreshView(string _characterID)
	{
		mCurrentCharacterID = _characterID;
		// Static data for the ID supplies the skill texts and the price string parsed below.
		UIInfo.CharacterInfoNode node = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[_characterID] as Hashtable);
		mNormalStateContentLab.text = node.NormalSkill;
		mChangeStateContentLab.text = node.ChangeSkill;
		
		// The player's per-character record, where isHad equal to "1" means owned.
		UIInfo.HadCharacterInfoNode hadNode = new UIInfo.HadCharacterInfoNode(PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[_characterID] as Hashtable);

		// The fragment labels are hidden by default and only re-enabled for price type "0".
		mYoulePieceLab.enabled = false;
		mYouleTipsLab.enabled = false;
		
		if(hadNode.isHad.Equals("1"))
		{
			NGUITools.SetActive(mButtonGroupObj.gameObject, true);
			NGUITools.SetActive(mBuyBtnObj, false);
			// For an owned character, the label shows whether it is the saved in-play character,
			// and mIsSelect follows that.
			if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals(_characterID))
			{
				mGoSp.spriteName = "on_high_lable";
				mGoSp.MakePixelPerfect();
				mIsSelect = true;
			}
			else
			{
				mGoSp.spriteName = "select_label";
				mGoSp.MakePixelPerfect();
				mIsSelect = false;
			}
		}
		else
		{
			// Not owned: the action buttons give way to the buy button, and the character cannot
			// be counted as selected.
			NGUITools.SetActive(mButtonGroupObj.gameObject, false);
			NGUITools.SetActive(mBuyBtnObj, true);
			mIsSelect = false;
			
			UIInfo.CharacterPriceNode priceNode = new UIInfo.CharacterPriceNode(node.Price);
			// Type "0" cannot be bought. It hides the buy button and shows the fragment count out
			// of 15, e.g. 7 fragments gives "…7/15".
			if(priceNode.Type.Equals("0"))
			{
				NGUITools.SetActive(mBuyBtnObj, false);
				
				mYoulePieceLab.enabled = true;
				mYoulePieceLab.text = "游乐碎片：" + PlayerInfoData.getInstance.mPlayerInfoNode.youleFragment + "/15";
				mYouleTipsLab.enabled = true;
			}
			else if(priceNode.Type.Equals("1"))
			{
				// Type "1" shows the price with a currency suffix, and type "2" shows the gold
				// price bare.
				mBuyNumLab.text = priceNode.Price + "元";
			}
			else if(priceNode.Type.Equals("2"))
			{
				mBuyNumLab.text = priceNode.Price;
			}
		}

		// The tutorial step is only shown when character 5000's weaponLv is "0", the saved
		// tutorial index is 8 and 5000 is on screen; every other case closes the tutorial.
		Hashtable table = PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5000"] as Hashtable;
		if(table["weaponLv"].ToString().Equals("0"))
		{
			int tutorialIndex = PlayerPrefs.GetInt("bll_tutorial_index", -1);
			if(tutorialIndex == 8)
			{
				if(mCurrentCharacterID.Equals("5000"))
				{
					MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step8, Tutorial.TutorialItemStep.ItemStep1);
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
		else
		{
			MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		}
	}

	/// <summary>
	/// 购买动画人物
	/// </summary>
	public void buyCharacter()
	{
		// The price is re-read from static data for mCurrentCharacterID, not taken from the label.
		UIInfo.CharacterInfoNode node = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[mCurrentCharacterID] as Hashtable);
		UIInfo.CharacterPriceNode priceNode = new UIInfo.CharacterPriceNode(node.Price);
		
		// Fragment-only characters are ignored here.
		if(priceNode.Type.Equals("0"))
		{
			return;
		}
		else if(priceNode.Type.Equals("2"))
		{
			// int.Parse throws on non-numeric strings. Example: 1200 gold and price 500 leave gold
			// as "700", and useGoldNumber grows by 500.
			if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) >= int.Parse(priceNode.Price))
			{
				PlayerInfoData.getInstance.mPlayerInfoNode.gold = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.gold) - int.Parse(priceNode.Price));
				mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
				
				PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber  = string.Empty + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber) + int.Parse(priceNode.Price));
				// The cumulative gold spent, not this price, is passed to score task "2".
				TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "2", int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.useGoldNumber));
				
				Umeng.GA.Buy(node.Name, 1, double.Parse(priceNode.Price));
				
				buySuccess();
			}
			else
			{
				// Too little gold opens the tips view and deducts nothing.
				MHUIManager.mSharedInstance.showGameTipsView(true);
				MHUIManager.mSharedInstance.mGameTipsView.init("金币不足！是否前往商城购买？");
				return;
			}
		}
		else if(priceNode.Type.Equals("1"))
		{
			// A real-money price is routed by channel: "0" grants at once, "10" starts the 360
			// order flow, and any other channel calls the Android pay bridge.
			if(MHConstant.mUMENG_APP_CHANNEL.Equals("0"))
			{
				editorPaySuccess();
			}
			else if(MHConstant.mUMENG_APP_CHANNEL.Equals("10"))
			{
				sendTo360Order();
			}
			else
			{
				string buyType = ((int)MHStoreList.checkItemTypes(mCurrentCharacterID)).ToString();
				// The bridge receives this object's name and "androidPaySuccess" as the method to
				// call back on success.
				UnityCallAndroid.getInstance().pay(buyType, gameObject.name, "androidPaySuccess");
			}
		}
	}

	public void editorPaySuccess()
	{
		buySuccess();
	}

	public void androidPaySuccess()
	{
		// Looks up the price again, reports the payment to Umeng analytics with the channel
		// number, then grants the character.
		UIInfo.CharacterInfoNode node = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[mCurrentCharacterID] as Hashtable);
		UIInfo.CharacterPriceNode priceNode = new UIInfo.CharacterPriceNode(node.Price);
		Umeng.GA.Pay(double.Parse(priceNode.Price), int.Parse(MHConstant.mUMENG_APP_CHANNEL), node.Name, 1, 0.0);
		
		buySuccess();
	}
	
	public void iphonePaySuccess()
	{
	}
	
	/// <summary>
	/// 获得角色
	/// </summary>
	public void buySuccess()
	{
		// Ownership is written into the shared characterInfo table in place, before the count
		// below, so the new character is included.
		Hashtable table = PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo[mCurrentCharacterID] as Hashtable;
		table["isHad"] = "1";
		
		// Counts all owned characters, e.g. 5000 and 5001 already owned plus the new 5002 gives 3
		// for both task updates.
		int hadNum = 0;
		foreach(DictionaryEntry item in PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo)
		{
			if((item.Value as Hashtable)["isHad"].ToString().Equals("1"))
			{
				hadNum++;
			}
		}
		
		TaskControl.getInstance.updateTask(TaskInfo.Category.Achievement, "4", hadNum);
		TaskControl.getInstance.updateTask(TaskInfo.Category.Score, "4", hadNum);
		
		// The refresh switches the buttons to the owned state before the player data is saved.
		refreshView(mCurrentCharacterID);
		PlayerInfoData.getInstance.savePlayerInfo();
		
		MHUIManager.mSharedInstance.showRewardsTips("[ffff00]购买成功！", true, 250);
		// The tip drifts from y -10 to y 10; its label fades over 3 s and its background over 2 s,
		// and both fades name destory on this object.
		MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0, -10, -20), new Vector3(0, 10, -20), 2.0f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 3.0f);
		MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 2.0f);
	}
	
	/// <summary>
	/// 隐藏提示
	/// </summary>
	public void destory()
	{
		// Hides the rewards tip again.
		MHUIManager.mSharedInstance.showRewardsTips(string.Empty, false, 320);
	}
	
	/// <summary>
	/// 玩游戏
	/// </summary>
	public void playGame()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		
		// A press on an already selected character starts the game; otherwise the press only
		// selects it.
		if(mIsSelect)
		{
			MHUIManager.mSharedInstance.showChooseView(false);
			UIManagerOz.SharedInstance.OnPlayClicked();
		}
		else
		{
			// The new in-play ID is saved before the player is reset, and mIsSelect becomes true
			// so the next press starts the game.
			PlayerInfoData.getInstance.mPlayerInfoNode.characterID = mCurrentCharacterID;
			mGoSp.spriteName = "on_high_lable";
			mGoSp.MakePixelPerfect();
			mIsSelect = true;
			
			PlayerInfoData.getInstance.savePlayerInfo();
			GameController.SharedInstance.Player.Reset();
			
			MHUIManager.mSharedInstance.showRewardsTips("[ffff00]已选择上场！", true, 250);
			MHAnimate.moveTo(MHUIManager.mSharedInstance.mRewardsTips.gameObject, null, string.Empty, new Vector3(0, -10, -20), new Vector3(0, 10, -20), 2.0f);
			MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mTipsLab.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 3.0f);
			MHAnimate.fadeTo(MHUIManager.mSharedInstance.mRewardsTips.mBgSp.gameObject, gameObject, "destory", new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 2.0f);
		}
	}

	/// <summary>
	/// 显示美琦动画
	/// </summary>
	public void showMeiQi()
	{
		// If either sprite is unassigned, the art and effect steps are skipped, but refreshView
		// and the sound still run.
		if(mCharacterSp != null && mNameSp != null)
		{
			mCharacterSp.spriteName = "choose_meiqi";
			mNameSp.spriteName = "meiqi_name";
			mCharacterSp.MakePixelPerfect();
			mNameSp.MakePixelPerfect();
			
			if(mCharacterEffect != null)
			{
				Destroy(mCharacterEffect.gameObject);
				mCharacterEffect = null;
			}
			
			// The effect prefab is parented under the character sprite, played, and placed at
			// (-0.3, -0.2).
			mCharacterEffect = MHWidget.Instantiate(MHConstant.mEFFECT_PREFAB_PATH + "mh_meiqi_eff_ui007").GetComponent<GameEffectController>();
			if(mCharacterEffect != null)
			{
				MHWidget.addChildWithPrefab(mCharacterSp.gameObject, mCharacterEffect.gameObject);
				mCharacterEffect.play();
				mCharacterEffect.transform.localPosition = new Vector3(-0.3f, -0.2f, 0);
			}
		}
		
		refreshView("5000");

		if(AudioManager.SharedInstance != null)
		{
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_select_meiqi, 1, 1);
		}
	}
	
	/// <summary>
	/// 显示美雪动画
	/// </summary>
	public void showMeixue()
	{
		// Same steps as showMeiQi with this character's sprites and effect, ending in
		// refreshView("5001").
		if(mCharacterSp != null && mNameSp != null)
		{
			mCharacterSp.spriteName = "choose_meixue";
			mNameSp.spriteName = "meixue_name";
			mCharacterSp.MakePixelPerfect();
			mNameSp.MakePixelPerfect();
			
			if(mCharacterEffect != null)
			{
				Destroy(mCharacterEffect.gameObject);
				mCharacterEffect = null;
			}
			
			mCharacterEffect = MHWidget.Instantiate(MHConstant.mEFFECT_PREFAB_PATH + "mh_meixue_eff_ui006").GetComponent<GameEffectController>();
			if(mCharacterEffect != null)
			{
				MHWidget.addChildWithPrefab(mCharacterSp.gameObject, mCharacterEffect.gameObject);
				mCharacterEffect.play();
				mCharacterEffect.transform.localPosition = new Vector3(-0.3f, -0.2f, 0);
			}
		}
		
		refreshView("5001");
		
		if(AudioManager.SharedInstance != null)
		{
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_select_meixue, 1, 1);
		}
	}
	
	/// <summary>
	/// 显示贝贝动画
	/// </summary>
	public void showBeibei()
	{
		// Same steps as showMeiQi, ending in refreshView("5002").
		if(mCharacterSp != null && mNameSp != null)
		{
			mCharacterSp.spriteName = "choose_beibei";
			mNameSp.spriteName = "beibei_name";
			mCharacterSp.MakePixelPerfect();
			mNameSp.MakePixelPerfect();
			
			if(mCharacterEffect != null)
			{
				Destroy(mCharacterEffect.gameObject);
				mCharacterEffect = null;
			}
			
			mCharacterEffect = MHWidget.Instantiate(MHConstant.mEFFECT_PREFAB_PATH + "mh_beibei_eff_ui008").GetComponent<GameEffectController>();
			if(mCharacterEffect != null)
			{
				MHWidget.addChildWithPrefab(mCharacterSp.gameObject, mCharacterEffect.gameObject);
				mCharacterEffect.play();
				mCharacterEffect.transform.localPosition = new Vector3(-0.3f, -0.2f, 0);
			}
		}
		
		refreshView("5002");
		
		if(AudioManager.SharedInstance != null)
		{
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_select_beibei, 1, 1);
		}
	}
	
	/// <summary>
	/// 显示小蓝动画
	/// </summary>
	public void showXiaolan()
	{
		// Same steps as showMeiQi, ending in refreshView("5003").
		if(mCharacterSp != null && mNameSp != null)
		{
			mCharacterSp.spriteName = "choose_xiaolan";
			mNameSp.spriteName = "xiaolan_name";
			mCharacterSp.MakePixelPerfect();
			mNameSp.MakePixelPerfect();
			
			if(mCharacterEffect != null)
			{
				Destroy(mCharacterEffect.gameObject);
				mCharacterEffect = null;
			}
			
			mCharacterEffect = MHWidget.Instantiate(MHConstant.mEFFECT_PREFAB_PATH + "mh_xiaolan_eff_ui009").GetComponent<GameEffectController>();
			if(mCharacterEffect != null)
			{
				MHWidget.addChildWithPrefab(mCharacterSp.gameObject, mCharacterEffect.gameObject);
				mCharacterEffect.play();
				mCharacterEffect.transform.localPosition = new Vector3(-0.3f, -0.2f, 0);
			}
		}
		
		refreshView("5003");
		
		if(AudioManager.SharedInstance != null)
		{
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_select_xiaolan, 1, 1);
		}
	}
	
	/// <summary>
	/// 显示游乐动画
	/// </summary>
	public void showYoule()
	{
		// Same steps as showMeiQi, ending in refreshView("5004"), whose price type drives the
		// fragment display.
		if(mCharacterSp != null && mNameSp != null)
		{
			mCharacterSp.spriteName = "choose_youle";
			mNameSp.spriteName = "youle_name";
			mCharacterSp.MakePixelPerfect();
			mNameSp.MakePixelPerfect();
			
			if(mCharacterEffect != null)
			{
				Destroy(mCharacterEffect.gameObject);
				mCharacterEffect = null;
			}
			
			mCharacterEffect = MHWidget.Instantiate(MHConstant.mEFFECT_PREFAB_PATH + "mh_youle_eff_ui010").GetComponent<GameEffectController>();
			if(mCharacterEffect != null)
			{
				MHWidget.addChildWithPrefab(mCharacterSp.gameObject, mCharacterEffect.gameObject);
				mCharacterEffect.play();
				mCharacterEffect.transform.localPosition = new Vector3(-0.3f, -0.2f, 0);
			}
		}
		
		refreshView("5004");
		
		if(AudioManager.SharedInstance != null)
		{
			AudioManager.SharedInstance.PlayFX(AudioManager.BllEffects.bll_select_youle, 1, 1);
		}
	}
		
	/// <summary>
	/// 显示养成界面
	/// </summary>
	public void showIntensifyView()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		
		// The cutscene view is given this object and "openIntensifyView" to call back;
		// openIntensifyView closes the cutscene once the upgrade view is up.
		MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "openIntensifyView");
	}
	
	/// <summary>
	/// 显示养成界面
	/// </summary>
	public void openIntensifyView()
	{
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.IntensifyView;
		MHUIManager.mSharedInstance.showChooseView(false);
		MHUIManager.mSharedInstance.showIntensifyView(true);
		// The upgrade view opens on the character shown here.
		MHUIManager.mSharedInstance.mIntensifyView.initView(mCurrentCharacterID);
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}

	/// <summary>
	/// 返回至登陆界面
	/// </summary>
	public void back()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();
		
		// The UI state is set to ChooseView before the screen is swapped for the login view.
		MHUIManager.mSharedInstance.mUISelectState = MHUIManager.UISelectState.ChooseView;
		MHUIManager.mSharedInstance.showChooseView(false);
		MHUIManager.mSharedInstance.showLoginView(true);
	}
	
	/// <summary>
	/// 显示商城界面
	/// </summary>
	public void showShopView()
	{
		MHUIManager.mSharedInstance.mTutorialView.closeTutorial();

		// Same cutscene callback pattern as showIntensifyView, with openShopView as the target.
		MHUIManager.mSharedInstance.showCutscenesView(true, gameObject, "openShopView");
	}
	
	public void openShopView()
	{
		MHUIManager.mSharedInstance.showChooseView(false);
		MHUIManager.mSharedInstance.showShopView(true);
		MHUIManager.mSharedInstance.mShopView.showGoldView();
		MHUIManager.mSharedInstance.mShopView.InitShowGold();
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}
	
	public void sendTo360Order()
	{
		// The header carries the stored user ID, or an empty string if none is saved, under the
		// 360 pay request code.
		string _userID = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		RequestCommand request = new RequestCommand();
		Header header = new Header
		{
			access_key = _userID,
			reqCode = SendPro.m360_PAY_ID,
			channel = MHConstant.mUMENG_APP_CHANNEL
		};
		
		request.header = header;
		
		byte[] send = MHTool.protobufEncode<RequestCommand>(request);
		// A decoded copy of the same bytes is passed to the request along with the encoded form.
		RequestCommand receive = MHTool.protobufDecode<RequestCommand>(send);
		// This method is passed as the send event and receiveFrom360Order as the receive event; a
		// loading spinner keyed by the request code stays up until the response removes it.
		GameController.SharedInstance.addHttpRequest( new HttpRequestPro<RequestCommand, ResponseQihooBillNo>(
				send, this, new HttpRequest.SendEvent(sendTo360Order), new HttpRequest.ReceiveEvent(receiveFrom360Order),
				MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, receive));
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0, 0, -20));
	}
	
	public void receiveFrom360Order(object _object)
	{
		ResponseQihooBillNo res = _object as ResponseQihooBillNo;
		// The bill number is kept for the payment call and for the later status check.
		mOrder = res.qihooBillNo;
		
		Header _header = GameController.SharedInstance.mHeader as Header;
		// The access key from the game header is stored as the user ID, then read back to pass to
		// the 360 payment as both user fields.
		PlayerPrefs.SetString("only_user_id", _header.access_key);
		
		RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
		
		string _userID = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		UIInfo.CharacterInfoNode node = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[mCurrentCharacterID] as Hashtable);
		UIInfo.CharacterPriceNode priceNode = new UIInfo.CharacterPriceNode(node.Price);
		
		string itemType = ((int)MHStoreList.checkItemTypes(mCurrentCharacterID)).ToString();
		
		// Starts the 360 payment with the item type for this character, its price and the bill
		// number.
		UnityCallAndroid.getInstance().do360Pay("购买角色", itemType, priceNode.Price, _userID, _userID, mOrder);
	}

	public void sendToCheck360Order()
	{
		// Records the pending bill against the character before the check is sent, and reports the
		// payment to analytics at this point.
		MHUIManager.mSharedInstance.m360OrderTable[mOrder] = mCurrentCharacterID;
		
		UIInfo.CharacterInfoNode node = new UIInfo.CharacterInfoNode(UIDataControl.getInstance.mCharacterInfoTable[mCurrentCharacterID] as Hashtable);
		UIInfo.CharacterPriceNode priceNode = new UIInfo.CharacterPriceNode(node.Price);
		Umeng.GA.Pay(double.Parse(priceNode.Price), int.Parse(MHConstant.mUMENG_APP_CHANNEL), node.Name, 1, 0.0);
		
		string _userID = PlayerPrefs.GetString("only_user_id", string.Empty);
		
		RequestCommand request = new RequestCommand();
		Header header = new Header
		{
			access_key = _userID,
			reqCode = SendPro.m360_PAY_ID,
			channel = MHConstant.mUMENG_APP_CHANNEL
		};
		// The status request carries the bill number from the last order response.
		RequestBillStatus _checkBill = new RequestBillStatus
		{
			billNo = mOrder
		}; 
		
		request.header = header;
		request.requestBillStatus = _checkBill;
		
		byte[] send = MHTool.protobufEncode<RequestCommand>(request);
		RequestCommand receive = MHTool.protobufDecode<RequestCommand>(send);
		GameController.SharedInstance.addHttpRequest( new HttpRequestPro<RequestCommand, ResponseBillStatus>(
				send, this, new HttpRequest.SendEvent(sendToCheck360Order), new HttpRequest.ReceiveEvent(receiveFromCheck360Order),
				MHConstant.mSERVER_URL, SendPro.m360_PAY_ID, true, receive));
		RotateLoadingControl.getInstance.addWithKey(gameObject, SendPro.m360_PAY_ID, new Vector3(0, 0, -20));
	}
	
	public void receiveFromCheck360Order(object _object)
	{
		ResponseBillStatus res = _object as ResponseBillStatus;
		// Only status "1" grants the character; any other status leaves the pending entry in
		// m360OrderTable and grants nothing.
		switch(res.status)
		{
		case "1":

			MHUIManager.mSharedInstance.m360OrderTable.Remove(mOrder);
			string json = MHJson.jsonEncode(MHUIManager.mSharedInstance.m360OrderTable);

			// The remaining pending orders are saved as JSON before the grant.
			PlayerPrefs.SetString("360_order", json);
			androidPaySuccess();
			break;
		case "0":
		case "-1":
		case "-2":
		default:
			break;
		}
		
		// The spinner is removed whatever the status.
		RotateLoadingControl.getInstance.removeWithKey(SendPro.m360_PAY_ID);
	}
}
