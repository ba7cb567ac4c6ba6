/*
 * Shows one wing entry at a time from UIDataControl's mNightSkyKitArray, chosen by mCurrentIndex,
 * next to the player's own record for that wing from PlayerInfoData's wings table. refresh
 * rebuilds the whole display from those two records: the buttons, the bound-character icon, the
 * fragment counts, the 3D wing model and the skill slots. The arrows move the index with
 * wrap-around, and exchange spends fragments to mark the wing as owned. Confirming the equip
 * dialog binds the wing to the current character and swaps the idle player's wing model. init must
 * run before the click handlers, because refresh is what fills mNightSkyKitNode and
 * mPlayerWingsNode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MHUINightSkyKitView : MHGameObject
{
	public UIInfo.NightSkyKitNode mNightSkyKitNode;
	public UIInfo.PlayerWingsNode mPlayerWingsNode;
	public UISprite mIconSp;
	public UILabel mNeedFragmentLab;
	public UILabel mCurrentFragmentLab;
	public UISprite mWingNameSp;
	public GameObject mExchangeBtn;
	public GameObject mEquipBtn;
	public UILabel mGoldNumLab;
	public GameObject mRemindEquipDialog;
	public UISprite mCurrentPlayerIconSp;
	public List<GameObject> mSkillList = new List<GameObject>();
	public MHUINightSkyKitChangeIcon mChangeIcon;
	[HideInInspector]
	public int mCurrentIndex = 0;

	/// <summary>
	/// Created once, in Start, as a child named "starblink"; the null check keeps a second Start
	/// call from adding another one.
	/// </summary>
	private MHUISwfLoad mSwfLoad;

	public GameObject mWingRoot;

	void Start()
	{
		if(mSwfLoad == null)
		{
			mSwfLoad =  MHWidget.addChild<MHUISwfLoad>(gameObject);
			mSwfLoad.name = "starblink";
			mSwfLoad.transform.localPosition = new Vector3(48, 507, -10);
			mSwfLoad.loadStartblink();
		}
	}

	void Update ()
	{
		// On Android the Escape key is the hardware back button, so it closes this view the same
		// way the back control does.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}



	public void init()
	{
		// -1 is the default when no tutorial index is stored. At step 10, if wing "1104" is owned,
		// the tutorial moves to 11 and the view opens on entry 3. The code expects wings to
		// contain "1104".
		int index = PlayerPrefs.GetInt("bll_tutorial_index", -1);
		if(index == 10)
		{
			if((PlayerInfoData.getInstance.mPlayerInfoNode.wings["1104"] as Hashtable)["Have"].ToString().Equals("1"))
			{
				PlayerPrefs.SetInt("bll_tutorial_index", 11);
				mCurrentIndex = 3;
				MHUIManager.mSharedInstance.mTutorialView.init(Tutorial.TutorialStep.Step10, Tutorial.TutorialItemStep.ItemStep2);
			}
		}

		// refresh runs first so the nodes exist, then the equip dialog and icon picker are closed
		// so the view always opens without them.
		refresh();
		showRemindEquipDialog(false);
		clickCloseChangeIcon();

		mGoldNumLab.text = PlayerInfoData.getInstance.mPlayerInfoNode.gold;
	}

	public void refresh()
	{
		// Both nodes are rebuilt on each call; the wing's Id from the kit entry is the key into
		// the player's wings table.
		mNightSkyKitNode = new UIInfo.NightSkyKitNode(UIDataControl.getInstance.mNightSkyKitArray[mCurrentIndex] as Hashtable);
		mPlayerWingsNode = new UIInfo.PlayerWingsNode(PlayerInfoData.getInstance.mPlayerInfoNode.wings[mNightSkyKitNode.Id] as Hashtable);

		// Not owned ("0") shows only Exchange. Owned and bound to another character, or to none,
		// shows Equip. Owned and already bound to the current character shows neither button.
		if(mPlayerWingsNode.Have.Equals("0"))
		{
			NGUITools.SetActive(mExchangeBtn, true);
			NGUITools.SetActive(mEquipBtn, false);
		}
		else
		{
			NGUITools.SetActive(mExchangeBtn, false);
			if(!PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals(mPlayerWingsNode.BindingId))
			{
				NGUITools.SetActive(mEquipBtn, true);
			}
			else
			{
				NGUITools.SetActive(mEquipBtn, false);
			}

		}

		// A BindingId of "0" means unbound (clickConfirmRemindEquipDialog writes "0" to unbind),
		// so an empty frame is shown. Ids with no branch here keep whatever sprite was set before.
		if(mPlayerWingsNode.BindingId.Equals("0"))
		{
			mIconSp.spriteName = "icon_frame";
		}
		else if(mPlayerWingsNode.BindingId.Equals("5000"))
		{
			mIconSp.spriteName = "meiqi_icon";
		}
		else if(mPlayerWingsNode.BindingId.Equals("5001"))
		{
			mIconSp.spriteName = "meixue_icon";
		}
		else if(mPlayerWingsNode.BindingId.Equals("5002"))
		{
			mIconSp.spriteName = "beibei_icon";
		}
		else if(mPlayerWingsNode.BindingId.Equals("5003"))
		{
			mIconSp.spriteName = "xiaolan_icon";
		}
		else if(mPlayerWingsNode.BindingId.Equals("5004"))
		{
			mIconSp.spriteName = "youle_icon";
		}

		mIconSp.MakePixelPerfect ();

		// The current count comes from angelWings or devilWings, depending on DuihuanType. For
		// example, 30 owned against a Number of 50 gives "当前： 30 / 50".
		mNeedFragmentLab.text = mNightSkyKitNode.Number + "个" + mNightSkyKitNode.DuihuanType;
		if(mNightSkyKitNode.DuihuanType.Equals("天使碎片"))
		{
			mCurrentFragmentLab.text = "当前： " + PlayerInfoData.getInstance.mPlayerInfoNode.angelWings + " / " + mNightSkyKitNode.Number;
		}
		else
		{
			mCurrentFragmentLab.text = "当前： " + PlayerInfoData.getInstance.mPlayerInfoNode.devilWings + " / " + mNightSkyKitNode.Number;
		}


		mWingNameSp.spriteName = mNightSkyKitNode.sourceName;
		mWingNameSp.MakePixelPerfect ();

		if(mWingRoot)
		{
			// Unity's Destroy is deferred to the end of the frame, so childCount and GetChild(i)
			// stay stable while this loop runs.
			for(int i=0; i<mWingRoot.transform.childCount; i++)
			{
				Destroy(mWingRoot.transform.GetChild(i).gameObject);
			}

			GameObject _instance = MHWidget.Instantiate(MHConstant.mWINGS_PREFAB_PATH + mNightSkyKitNode.sourceName);
			MHWidget.addChildWithPrefab(mWingRoot, _instance);

			// Scale and position tweaks are picked by the Name field. Wings not listed keep the
			// prefab's own transform.
			if(mNightSkyKitNode.Name.Equals("小天使之翼") || mNightSkyKitNode.Name.Equals("小恶魔之翼"))
			{
				_instance.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
			if(mNightSkyKitNode.Name.Equals("大天使之翼") || mNightSkyKitNode.Name.Equals("吸血鬼之翼"))
			{
				_instance.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			}
			if(mNightSkyKitNode.Name.Equals("神圣之翼") || mNightSkyKitNode.Name.Equals("死神之翼"))
			{
				_instance.transform.localPosition = new Vector3(0, -0.25f, 0);
			}
			// GetComponentsInChildren also returns mWingRoot itself and the old children that are
			// still awaiting destruction, so all of them are moved to layer 8.
			Transform[] childTransforms = mWingRoot.transform.GetComponentsInChildren<Transform>();
			foreach(Transform _t in childTransforms)
			{
				_t.gameObject.layer = 8;
			}
		}

		// Every slot is hidden first, then one slot is shown for each Effect entry. mSkillList
		// must have at least as many slots as Effect has entries.
		for(int i=0, imax=mSkillList.Count; i<imax; i++)
		{
			NGUITools.SetActive(mSkillList[i], false);
		}

		for(int i=0, imax=mNightSkyKitNode.Effect.Count; i<imax; i++)
		{
			NGUITools.SetActive(mSkillList[i], true);
			string _key = mNightSkyKitNode.Effect[i].ToString();
			// Each Effect entry is a key into mWingSkillTable.
			UIInfo.WingSkillNode _wingSkillNode = new UIInfo.WingSkillNode(UIDataControl.getInstance.mWingSkillTable[_key] as Hashtable);
			mSkillList[i].transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = _wingSkillNode.DisplayName;
			UISprite _skillBoxSp = mSkillList[i].transform.FindChild("Sprite (skill_frame)").gameObject.GetComponent<UISprite>();
			// SkillType values "1" to "7" choose the frame sprite; any other value leaves the
			// slot's previous sprite.
			switch(_wingSkillNode.SkillType)
			{
			case "1":
				_skillBoxSp.spriteName = "more_mp";
				break;
			case "2":
				_skillBoxSp.spriteName = "small_poof";
				break;
			case "3":
				_skillBoxSp.spriteName = "undead";
				break;
			case "4":
				_skillBoxSp.spriteName = "more_score";
				break;
			case "5":
				_skillBoxSp.spriteName = "small_vacuum";
				break;
			case "6":
				_skillBoxSp.spriteName = "death_boost";
				break;
			case "7":
				_skillBoxSp.spriteName = "fly_boost";
				break;
			}
			_skillBoxSp.MakePixelPerfect();
		}
	}

	public void clickArrow(GameObject _obj)
	{
		// Wrap-around example with 6 entries: Left at 0 gives 5, and Right at 5 gives 0. Other
		// object names leave the index unchanged but still refresh.
		if(_obj.name.Equals("LeftArrowBtn"))
		{
			mCurrentIndex--;
			if(mCurrentIndex < 0)
			{
				mCurrentIndex = UIDataControl.getInstance.mNightSkyKitArray.Count - 1;
			}
		}
		else if(_obj.name.Equals("RightArrowBtn"))
		{
			mCurrentIndex++;
			if(mCurrentIndex > UIDataControl.getInstance.mNightSkyKitArray.Count - 1)
			{
				mCurrentIndex = 0;
			}
		}
		refresh();
	}

	public void back()
	{
		MHUIManager.mSharedInstance.showNightSkyKitView(false);
		MHUIManager.mSharedInstance.showLoginView(true);
	}

	public void showShopView()
	{
		// openShopView is passed by name as a string, so renaming that method means changing this
		// call too.
		MHUIManager.mSharedInstance.showCutscenesView(true, this.gameObject, "openShopView");
	}

	public void openShopView()
	{
		// Hides this view, opens the shop on its gold page, then closes the cutscene that
		// showShopView opened.
		MHUIManager.mSharedInstance.showNightSkyKitView(false);
		MHUIManager.mSharedInstance.showShopView(true);
		MHUIManager.mSharedInstance.mShopView.showGoldView();
		MHUIManager.mSharedInstance.mShopView.InitShowGold();
		MHUIManager.mSharedInstance.showCutscenesView(false, null, string.Empty);
	}

	public void exchange()
	{
		if(mNightSkyKitNode.DuihuanType.Equals("天使碎片"))
		{
			// Fragment counts are stored as strings and parsed on each use; int.Parse throws on
			// text that is not numeric.
			if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) >= int.Parse(mNightSkyKitNode.Number))
			{
				// Example: angelWings "120" and Number "100" store "20" and set Have to "1". The
				// data is saved before refresh, so the buttons switch from Exchange to Equip.
				PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.angelWings) - int.Parse(mNightSkyKitNode.Number));
				(PlayerInfoData.getInstance.mPlayerInfoNode.wings[mNightSkyKitNode.Id] as Hashtable)["Have"] = "1";
				PlayerInfoData.getInstance.savePlayerInfo();
				refresh();
				showRemindEquipDialog(true);
				Umeng.GA.Buy(mNightSkyKitNode.Name, 1, int.Parse(mNightSkyKitNode.Number));
			}
			else
			{
				MHUIManager.mSharedInstance.showGameTipsView(true);
				MHUIManager.mSharedInstance.mGameTipsView.init("天使碎片不足！是否前往商城购买碎片？");
			}
		}
		else
		{
			if(int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) >= int.Parse(mNightSkyKitNode.Number))
			{
				PlayerInfoData.getInstance.mPlayerInfoNode.devilWings = "" + (int.Parse(PlayerInfoData.getInstance.mPlayerInfoNode.devilWings) - int.Parse(mNightSkyKitNode.Number));
				(PlayerInfoData.getInstance.mPlayerInfoNode.wings[mNightSkyKitNode.Id] as Hashtable)["Have"] = "1";
				PlayerInfoData.getInstance.savePlayerInfo();
				refresh();
				showRemindEquipDialog(true);
				Umeng.GA.Buy(mNightSkyKitNode.Name, 1, int.Parse(mNightSkyKitNode.Number));
			}
			else
			{
				MHUIManager.mSharedInstance.showGameTipsView(true);
				MHUIManager.mSharedInstance.mGameTipsView.init("恶魔碎片不足！是否前往商城购买碎片？");
			}
		}
	}

	public void showRemindEquipDialog(bool _isShow)
	{
		if(mRemindEquipDialog != null)
		{
			NGUITools.SetActive(mRemindEquipDialog, _isShow);
			if(_isShow)
			{
				// The dialog bounces from 0.8 to full scale over 0.5 seconds.
				MHAnimate.scaleTo(mRemindEquipDialog, null, string.Empty, new Vector3(0.8f, 0.8f, 1), new Vector3(1, 1, 1), 0.5f, UITweener.Method.BounceIn);
			}
			// The portrait is set even when the dialog is being hidden; character ids with no
			// branch keep the previous sprite.
			if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5000"))
			{
				mCurrentPlayerIconSp.spriteName = "select_meiqi";
			}
			else if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5001"))
			{
				mCurrentPlayerIconSp.spriteName = "select_meixue";
			}
			else if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5002"))
			{
				mCurrentPlayerIconSp.spriteName = "select_beibei";
			}
			else if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5003"))
			{
				mCurrentPlayerIconSp.spriteName = "select_xiaolan";
			}
			else if(PlayerInfoData.getInstance.mPlayerInfoNode.characterID.Equals("5004"))
			{
				mCurrentPlayerIconSp.spriteName = "select_youle";
			}
		}
	}

	public void clickCloseRemindEquipDialog()
	{
		showRemindEquipDialog(false);
	}

	public void clickConfirmRemindEquipDialog()
	{
		// Keeps one wing per character: any wing already bound to the current character is reset
		// to "0" before the shown wing is bound.
		foreach(DictionaryEntry _de in PlayerInfoData.getInstance.mPlayerInfoNode.wings)
		{
			UIInfo.PlayerWingsNode _playerWingsNode = new UIInfo.PlayerWingsNode(_de.Value as Hashtable);
			if(_playerWingsNode.BindingId.Equals(PlayerInfoData.getInstance.mPlayerInfoNode.characterID))
			{
				(PlayerInfoData.getInstance.mPlayerInfoNode.wings[_de.Key.ToString()] as Hashtable)["BindingId"] = "0";
			}
		}
		(PlayerInfoData.getInstance.mPlayerInfoNode.wings[mNightSkyKitNode.Id] as Hashtable)["BindingId"] = PlayerInfoData.getInstance.mPlayerInfoNode.characterID;
		PlayerInfoData.getInstance.savePlayerInfo();

		showRemindEquipDialog(false);
		refresh();

		// If an idle player model exists, its wing children are cleared and the prefab of the
		// entry whose Id matches the shown wing is attached.
		if(GamePlayer.SharedInstance.mIdlePlayer != null)
		{
			for(int i=0; i<GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.childCount; i++)
			{
				GameObject _wingChild = GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform.GetChild(i).gameObject;
				Destroy(_wingChild);
			}
			for(int i=0; i<UIDataControl.getInstance.mNightSkyKitArray.Count; i++)
			{
				UIInfo.NightSkyKitNode _nightSkyKitNode = new UIInfo.NightSkyKitNode(UIDataControl.getInstance.mNightSkyKitArray[i] as Hashtable);
				if(_nightSkyKitNode.Id.Equals(mNightSkyKitNode.Id))
				{
					GameObject _wingInstance = MHWidget.Instantiate(MHConstant.mWINGS_PREFAB_PATH + _nightSkyKitNode.sourceName);
					MHWidget.addChildWithPrefab(GamePlayer.SharedInstance.mIdlePlayer.mWingRoot, _wingInstance);
				}
			}
		}
	}

	public void clickCloseChangeIcon()
	{
		if(mChangeIcon != null)
		{
			NGUITools.SetActive(mChangeIcon.gameObject, false);
		}
	}

	public void clickOpenChangeIcon()
	{
		// An unowned wing opens a tip instead. Otherwise mPlayerWingsNode is handed to the picker
		// before its init runs.
		if(mPlayerWingsNode.Have.Equals("0"))
		{
			MHUIManager.mSharedInstance.showGameTipsView(true);
			MHUIManager.mSharedInstance.mGameTipsView.init("该翅膀未兑换不可装备！是否前往商城购买碎片？");
		}
		else
		{
			if(mChangeIcon != null)
			{
				NGUITools.SetActive(mChangeIcon.gameObject, true);
				mChangeIcon.mPlayerWingsNode = mPlayerWingsNode;
				mChangeIcon.init();
			}
		}
	}

}
