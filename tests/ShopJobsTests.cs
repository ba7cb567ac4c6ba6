/*
 * Opens each shop screen from the lobby through Open, then drives its buttons and checks labels,
 * the saved profile and the way back. SetGold writes gold to both the profile in memory and the
 * file, so each screen's gold label starts from a known value. Paid orders wait in the activity's
 * mPending list until markPaid, so tests clear the list first and check that nothing changes
 * before paying. Rewards sums every field a wheel prize can raise, so a draw can be checked
 * without knowing which prize came up.
 */
using System.Collections;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>The lobby's shop screens: characters, weapon upgrade, gold packs, props, wings, the lucky wheel.</summary>
public class ShopJobsTests : LobbyTest
{
	static UnityPlayerActivity Android { get { return UnityPlayer.currentActivity; } }

	static void SetGold(int gold)
	{
		PlayerInfoData.getInstance.mPlayerInfoNode.gold = gold.ToString();
		PlayerInfoData.getInstance.savePlayerInfo();
	}

	/// <summary>All that a wheel reward can add to, each by the reward's Number.</summary>
	static int Rewards()
	{
		UIInfo.PlayerInfoNode p = Saved();
		// Each wheel prize adds its Number to one of these fields, so the sum rises by exactly
		// what was won.
		int sum = int.Parse(p.signCardCount) + int.Parse(p.gold) + int.Parse(p.resurrectionCoin) + int.Parse(p.angelWings) + int.Parse(p.devilWings);
		foreach (DictionaryEntry e in p.prop) sum += int.Parse((e.Value as Hashtable)["Number"].ToString());
		return sum;
	}

	void AssertBackInLobby(MonoBehaviour view)
	{
		// 3 s lets the closing cutscene finish before the views are checked.
		Wait(3f);
		Assert.False(view.gameObject.activeSelf);
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
	}

	[Fact]
	public void ACharacterIsBoughtWithGoldOrOnlyOncePaidAndBackReturnsToTheLobby()
	{
		LoadMainScene();
		SetGold(25000);
		Open("showChoose");
		MHUIChooseView choose = mUI.mChooseView;
		Assert.True(choose.gameObject.activeSelf);
		Assert.False(mUI.mLoginView.gameObject.activeSelf);
		Assert.Equal("25000", choose.mGoldNumLab.text);
		Assert.Equal("攻击冷却缩短", choose.mNormalStateContentLab.text);

		// 25000 − 20000 leaves 5000 gold, and character 5001 is marked as owned.
		choose.showMeixue();
		Assert.Equal("20000", choose.mBuyNumLab.text);
		choose.buyCharacter();
		Assert.Equal("5000", Saved().gold);
		Assert.Equal("1", (Saved().characterInfo["5001"] as Hashtable)["isHad"]);

		// playGame makes 5001 the current character.
		choose.playGame();
		Assert.Equal("5001", Saved().characterID);
		Assert.Equal("on_high_lable", choose.mGoSp.spriteName);

		choose.showXiaolan();
		// Character 5003 is sold for money, so it stays unowned until the order is paid.
		Assert.Equal("6元", choose.mBuyNumLab.text);
		Android.mPending.Clear();
		choose.buyCharacter();
		Wait(1f);
		Assert.Equal("0", (Saved().characterInfo["5003"] as Hashtable)["isHad"]);
		Android.markPaid();
		Assert.Equal("1", (Saved().characterInfo["5003"] as Hashtable)["isHad"]);

		choose.back();
		AssertBackInLobby(choose);
	}

	[Fact]
	public void AWeaponGoesUpALevelForGoldAndToTheMaxOnlyOncePaidAndBackReturnsToChoose()
	{
		LoadMainScene();
		SetGold(1500);
		Open("showChoose");
		mUI.mChooseView.showIntensifyView();
		Wait(3f);
		MHUIIntensifyView weapon = mUI.mIntensifyView;
		Assert.True(weapon.gameObject.activeSelf);
		Assert.Equal("1500", weapon.mGoldNumLab.text);
		Assert.Equal("1000", weapon.mUseGoldLab.text);

		// 1500 − 1000 leaves 500 gold. The weapon reaches level 1, the next level costs 2000, and
		// the first star lights.
		weapon.goldBuyUpgrade();
		Assert.Equal("500", Saved().gold);
		Assert.Equal("1", (Saved().characterInfo["5000"] as Hashtable)["weaponLv"]);
		Wait(3f);
		Assert.Equal("2000", weapon.mUseGoldLab.text);
		Assert.True(weapon.mStars[0].enabled);

		Android.mPending.Clear();
		// The paid upgrade does nothing until markPaid, then sets the weapon straight to level 5.
		weapon.rmbBuyUpgrade();
		Wait(1f);
		Assert.Equal("1", (Saved().characterInfo["5000"] as Hashtable)["weaponLv"]);
		Android.markPaid();
		Assert.Equal("5", (Saved().characterInfo["5000"] as Hashtable)["weaponLv"]);

		weapon.back();
		Wait(3f);
		Assert.False(weapon.gameObject.activeSelf);
		Assert.True(mUI.mChooseView.gameObject.activeSelf);
	}

	[Fact]
	public void TheShopShowsTheGoldPacksAndAPackGrantsItsGoldOnlyOncePaid()
	{
		LoadMainScene();
		SetGold(100);
		Open("showShop");
		MHUIShopView shop = mUI.mShopView;
		Assert.True(shop.gameObject.activeSelf);
		Assert.Equal("100", shop.mGoldNum.text);
		ArrayList packs = UIDataControl.getInstance.mStoreInfoNormalTable["GoldStore"] as ArrayList;
		// Each pack's labels show its table row's Number, and its PriceRMB followed by the
		// currency sign.
		for (int i = 0; i < packs.Count; i++)
		{
			GoldConfigurationShow item = shop.mGoldItems[i].GetComponent<GoldConfigurationShow>();
			Assert.Equal((packs[i] as Hashtable)["Number"], item.label_Up.text);
			Assert.Equal((packs[i] as Hashtable)["PriceRMB"] + "元", item.label_Down.text);
		}

		Android.mPending.Clear();
		shop.mGoldItems[2].GetComponent<GoldConfigurationShow>().buyGold();	// 3003: 7000 gold and one draw
		Wait(1f);
		// The pack is unpaid, so gold stays 100. Payment then gives 100 + 7000 = 7100, and the
		// shop's label updates too.
		Assert.Equal("100", Saved().gold);
		Android.markPaid();
		Assert.Equal("7100", Saved().gold);
		Assert.Equal("1", Saved().luckDrawCount);
		Assert.Equal("7100", shop.mGoldNum.text);

		shop.back();
		AssertBackInLobby(shop);
	}

	[Fact]
	public void ThePropShopSellsForGoldOrOnlyOncePaidAndUpgradesAPropForGold()
	{
		LoadMainScene();
		SetGold(6000);
		Open("showShop");
		mUI.mShopView.showPropView();
		mUI.mShopView.showGoldView();	// the prop page's rows go with it
		mUI.mShopView.showPropView();
		// One frame is stepped so the reopened prop page has built its rows before the grid is
		// searched.
		Engine.Step(Program.FrameTime);
		Transform grid = mUI.mShopView.mPropView.mGrid;
		MHUIStorePropItem[] items = grid.GetComponentsInChildren<MHUIStorePropItem>();	// 4001, 4002, 4007, 4008
		MHUIStorePropItemLv[] lvs = grid.GetComponentsInChildren<MHUIStorePropItemLv>();	// 4003 to 4006
		Assert.Equal(4, items.Length);
		Assert.Equal(4, lvs.Length);
		Assert.Equal("复活币*5", items[1].mPropNameLab.text);
		Assert.Equal("2元", items[1].mPropPriceLab.text);

		Android.mPending.Clear();
		// Item 1 is sold for money: resurrection coins stay 0 until payment, then become 5.
		items[1].propLvUpBtn();
		Wait(1f);
		Assert.Equal("0", Saved().resurrectionCoin);
		Android.markPaid();
		Assert.Equal("5", Saved().resurrectionCoin);

		// Item 2 is sold for gold: 6000 becomes 1000 and five angel pieces are added.
		items[2].propLvUpBtn();
		Assert.Equal("5", Saved().angelWings);
		Assert.Equal("1000", Saved().gold);

		Assert.Equal("1000", lvs[0].mLvUpPriceLab.text);
		// Prop 4003's upgrade spends the last 1000 gold. The prop reaches Lv1 and shows the next
		// price, 2000.
		lvs[0].propLvUpBtn();
		Assert.Equal("0", Saved().gold);
		Assert.Equal("1", (Saved().store["4003"] as Hashtable)["Level"].ToString());
		Assert.Equal("Lv1", lvs[0].mLvALab.text);
		Assert.Equal("2000", lvs[0].mLvUpPriceLab.text);
	}

	[Fact]
	public void AWingIsExchangedForPiecesEquippedAndBoundToAnotherCharacter()
	{
		LoadMainScene();
		// 25 pieces against a cost of 20 leaves 5 after the exchange.
		PlayerInfoData.getInstance.mPlayerInfoNode.angelWings = "25";
		(PlayerInfoData.getInstance.mPlayerInfoNode.characterInfo["5001"] as Hashtable)["isHad"] = "1";
		SetGold(300);
		Open("showNightSkyKit");
		MHUINightSkyKitView kit = mUI.mNightSkyKitView;
		Assert.True(kit.gameObject.activeSelf);
		Assert.Equal("300", kit.mGoldNumLab.text);
		Assert.Equal("20个天使碎片", kit.mNeedFragmentLab.text);	// 1101
		Assert.Equal("当前： 25 / 20", kit.mCurrentFragmentLab.text);
		// The command line sends the arrow handler by name, as a tap on that arrow would.
		Type("send mNightSkyKitView clickArrow RightArrowBtn");
		Assert.Equal("20个恶魔碎片", kit.mNeedFragmentLab.text);
		Type("send mNightSkyKitView clickArrow LeftArrowBtn");

		kit.exchange();
		Assert.Equal("5", Saved().angelWings);
		Assert.Equal("1", (Saved().wings["1101"] as Hashtable)["Have"]);
		Assert.True(kit.mRemindEquipDialog.activeSelf);
		// Confirming binds the new wing to the current character, 5000, and the lobby model wears
		// it.
		kit.clickConfirmRemindEquipDialog();
		Assert.Equal("5000", (Saved().wings["1101"] as Hashtable)["BindingId"]);
		Transform wingRoot = GamePlayer.SharedInstance.mIdlePlayer.mWingRoot.transform;
		Assert.Equal(1, wingRoot.childCount);

		kit.clickOpenChangeIcon();
		MHUINightSkyKitChangeIcon picker = kit.mChangeIcon;
		// Only the first two icons show, and the current binding, 5000, is the one selected.
		MHUINightSkyKitIconItem meiqi = picker.mList.Find(i => i.mCharacterId == "5000"), meixue = picker.mList.Find(i => i.mCharacterId == "5001");
		Assert.True(meiqi.mIsSelect);
		Assert.False(meixue.mIsSelect);
		Assert.False(picker.mList[2].gameObject.activeSelf);
		// Rebinding to 5001 closes the picker. After a frame the current model's wing is gone.
		meixue.onClickSelect();
		Assert.Equal("5001", (Saved().wings["1101"] as Hashtable)["BindingId"]);
		Assert.False(picker.gameObject.activeSelf);
		Assert.Equal("meixue_icon", kit.mIconSp.spriteName);
		Engine.Step(Program.FrameTime);
		Assert.Equal(0, wingRoot.childCount);

		kit.back();
		AssertBackInLobby(kit);
	}

	[Fact]
	public void TheWheelSpinsOnceOrDrawsSixOnlyOncePaidAndSavesWhatItShows()
	{
		LoadMainScene();
		SetGold(50);
		Open("showLuckTurnTableView");
		MHUILuckTurnTableView wheel = mUI.mLuckTurnTableView;
		Assert.True(wheel.gameObject.activeSelf);
		Assert.Equal("50", wheel.mGoldLab.text);
		Assert.Equal(32, wheel.mLightObj.transform.childCount);

		int before = Rewards();
		Android.mPending.Clear();
		wheel.buy2RMBCount();
		// The command line turns both handlers down as "not a tap", so a prize cannot be triggered
		// without paying.
		Assert.Contains("not a tap", Type("send mLuckTurnTableView androidPaySuccess"));
		Assert.Contains("not a tap", Type("send mLuckTurnTableView getReword"));
		Wait(8f);
		Assert.Equal(before, Rewards());
		Android.markPaid();
		// Polls in 0.05 s steps, up to 400 times (20 s), until the tip appears.
		for (int i = 0; i < 400 && mUI.mRewardsTips.mTipsLab.text == string.Empty; i++) Wait(0.05f);
		string tip = mUI.mRewardsTips.mTipsLab.text;
		Assert.Contains("恭喜获得", tip);
		// The won amount sits between '*' and '['. For example, a tip reading "…*500[…" raises
		// Rewards by 500.
		Assert.Equal(before + int.Parse(tip.Split('*')[1].Split('[')[0]), Rewards());

		before = Rewards();
		wheel.buy6RMBCount();
		Wait(8f);
		// The six-draw dialog opens only after payment. Each item's amount follows its '*', and
		// together they account for the whole rise.
		Assert.False(mUI.mLuckdrawDialog.gameObject.activeSelf);
		Android.markPaid();
		Wait(8f);
		Assert.True(mUI.mLuckdrawDialog.gameObject.activeSelf);
		int won = 0;
		foreach (MHUILuckdrawRewardItem item in mUI.mLuckdrawDialog.mLuckdrawRewardItem) won += int.Parse(item.mLabel.text.Split('*')[1]);
		Assert.Equal(before + won, Rewards());
		Assert.Contains("*5", mUI.mLuckdrawDialog.mLuckdrawRewardItem[5].mLabel.text);	// an angel's or a devil's pieces

		mUI.mLuckdrawDialog.close();
		wheel.back();
		AssertBackInLobby(wheel);
	}

	[Fact]
	public void On360AGoldPackIsOrderedThroughTheServerAndGrantedWhenACheckFindsItPaid()
	{
		// Channel "10" is set only while the scene loads and cleared in finally, so other tests
		// keep the default channel.
		System.Environment.SetEnvironmentVariable("GAME_APP_CHANNEL", "10");
		try { LoadMainScene(); } finally { System.Environment.SetEnvironmentVariable("GAME_APP_CHANNEL", null); }
		Open("showShop");
		GoldConfigurationShow pack = mUI.mShopView.mGoldItems[2].GetComponent<GoldConfigurationShow>();	// 3003: 7000 gold
		Android.mPending.Clear();
		pack.buyGold();
		WaitFor(() => Android.mPending.Count == 1);
		// The order goes through the server, which issues the bill number that is later marked
		// paid.
		string bill = Android.mPending[0].billNo;
		// the Android side checks the order after the 360 payment screen, before and after it is paid
		pack.sendToCheck360Order();
		// RotateLoading going away marks the handled reply. The bill is unpaid, so the gold stays
		// 0.
		WaitFor(() => GameObject.Find("RotateLoading") == null);
		Assert.Equal("0", Saved().gold);
		mServer.markPaid(bill);
		// Once the server has the bill as paid, the next check grants 7000 gold and empties the
		// stored order list.
		pack.sendToCheck360Order();
		WaitFor(() => GameObject.Find("RotateLoading") == null);
		Assert.Equal("7000", Saved().gold);
		Assert.Equal("{}", PlayerPrefs.GetString("360_order", string.Empty));
	}
}
