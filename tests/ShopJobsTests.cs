using System.Collections;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>The lobby's shop screens: characters, weapon upgrade, gold packs, props, wings, the lucky wheel.</summary>
public class ShopJobsTests : LobbyTest
{
	static UIInfo.PlayerInfoNode Saved { get { PlayerInfoData.getInstance.readPlayerInfo(); return PlayerInfoData.getInstance.mPlayerInfoNode; } }
	static UnityPlayerActivity Android { get { return UnityPlayer.currentActivity; } }

	static void SetGold(int gold)
	{
		PlayerInfoData.getInstance.mPlayerInfoNode.gold = gold.ToString();
		PlayerInfoData.getInstance.savePlayerInfo();
	}

	void AssertBackInLobby(MonoBehaviour view)
	{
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

		choose.showMeixue();
		Assert.Equal("20000", choose.mBuyNumLab.text);
		choose.buyCharacter();
		Assert.Equal("5000", Saved.gold);
		Assert.Equal("1", (Saved.characterInfo["5001"] as Hashtable)["isHad"]);

		choose.showXiaolan();
		Assert.Equal("6元", choose.mBuyNumLab.text);
		Android.mPending.Clear();
		choose.buyCharacter();
		Wait(1f);
		Assert.Equal("0", (Saved.characterInfo["5003"] as Hashtable)["isHad"]);
		Android.markPaid();
		Assert.Equal("1", (Saved.characterInfo["5003"] as Hashtable)["isHad"]);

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

		weapon.goldBuyUpgrade();
		Assert.Equal("500", Saved.gold);
		Assert.Equal("1", (Saved.characterInfo["5000"] as Hashtable)["weaponLv"]);
		Wait(3f);
		Assert.Equal("2000", weapon.mUseGoldLab.text);
		Assert.True(weapon.mStars[0].enabled);

		Android.mPending.Clear();
		weapon.rmbBuyUpgrade();
		Wait(1f);
		Assert.Equal("1", (Saved.characterInfo["5000"] as Hashtable)["weaponLv"]);
		Android.markPaid();
		Assert.Equal("5", (Saved.characterInfo["5000"] as Hashtable)["weaponLv"]);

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
		for (int i = 0; i < packs.Count; i++)
		{
			GoldConfigurationShow item = shop.mGoldItems[i].GetComponent<GoldConfigurationShow>();
			Assert.Equal((packs[i] as Hashtable)["Number"], item.label_Up.text);
			Assert.Equal((packs[i] as Hashtable)["PriceRMB"] + "元", item.label_Down.text);
		}

		Android.mPending.Clear();
		shop.mGoldItems[2].GetComponent<GoldConfigurationShow>().buyGold();	// 3003: 7000 gold and one draw
		Wait(1f);
		Assert.Equal("100", Saved.gold);
		Android.markPaid();
		Assert.Equal("7100", Saved.gold);
		Assert.Equal("1", Saved.luckDrawCount);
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
		Transform grid = mUI.mShopView.mPropView.mGrid;
		MHUIStorePropItem[] items = grid.GetComponentsInChildren<MHUIStorePropItem>();	// 4001, 4002, 4007, 4008
		MHUIStorePropItemLv[] lvs = grid.GetComponentsInChildren<MHUIStorePropItemLv>();	// 4003 to 4006
		Assert.Equal(4, items.Length);
		Assert.Equal(4, lvs.Length);
		Assert.Equal("复活币*5", items[1].mPropNameLab.text);
		Assert.Equal("2元", items[1].mPropPriceLab.text);

		Android.mPending.Clear();
		items[1].propLvUpBtn();
		Wait(1f);
		Assert.Equal("0", Saved.resurrectionCoin);
		Android.markPaid();
		Assert.Equal("5", Saved.resurrectionCoin);

		items[2].propLvUpBtn();
		Assert.Equal("5", Saved.angelWings);
		Assert.Equal("1000", Saved.gold);

		Assert.Equal("1000", lvs[0].mLvUpPriceLab.text);
		lvs[0].propLvUpBtn();
		Assert.Equal("0", Saved.gold);
		Assert.Equal("1", (Saved.store["4003"] as Hashtable)["Level"].ToString());
		Assert.Equal("Lv1", lvs[0].mLvALab.text);
		Assert.Equal("2000", lvs[0].mLvUpPriceLab.text);
	}
}
