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
}
