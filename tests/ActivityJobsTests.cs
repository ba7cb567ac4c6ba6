/*
 * Runs three lobby activities on a freshly loaded MainScene: egg smash, run party and rank list.
 * Each test opens a screen by name and calls its view methods or sends it messages. It waits for
 * server replies with WaitFor, checks labels and the node Saved returns, and ends by backing out
 * to the lobby view. Prizes are read back from the prize label, so the sums hold whatever prize is
 * shown.
 */
using UnityEngine;
using Xunit;

/// <summary>The lobby's activities on MainScene: egg smash, run party, rank list.</summary>
public class ActivityJobsTests : LobbyTest
{
	/// <summary>
	/// Gives the number after the first 'x' when the label starts with the given type, else 0; for
	/// example, a label of that type ending in x500 gives 500.
	/// </summary>
	static int Prize(string label, string type) { return label.StartsWith(type) ? int.Parse(label.Substring(label.IndexOf('x') + 1)) : 0; }

	[Fact]
	public void EggSmashSpendsADrawAndTheFreeDiamondEggFollowsTheServersCooldown()
	{
		LoadMainScene();
		PlayerInfoData.getInstance.mPlayerInfoNode.gold = "8000";
		PlayerInfoData.getInstance.mPlayerInfoNode.luckDrawCount = "1";
		Open("showActivity");
		MHUIEggFrenzyView egg = mUI.mActivityView.mEggFrenzyView;
		Assert.Equal("8000", mUI.mActivityView.mCoinLabel.text);
		Assert.Equal("1", egg.mFreeCountLab.text);
		WaitFor(() => egg.mFreeSp.enabled);

		// The gold egg uses the one draw, so the saved draw count falls from 1 to 0.
		egg.goldEggFrenzy();
		UILabel prize = mUI.mEggFrenzyShow.mContentLab;
		int gold = 8000 + Prize(prize.text, "金币");
		Assert.Equal("0", Saved().luckDrawCount);
		// The first diamond egg is expected to cost nothing, since gold stays at 8000 plus prizes,
		// and to start the cooldown that shows the cost object.
		egg.jewelEggFrenzy();
		WaitFor(() => egg.mCostObj.activeSelf);
		gold += Prize(prize.text, "金币");
		Assert.Equal(gold.ToString(), Saved().gold);
		Wait(1.5f);
		Assert.EndsWith("后免费", egg.mLessTimeLab.text);

		// A second diamond egg during the cooldown costs 8000: the saved gold must equal the three
		// prizes alone, for example 0 when none of them is gold.
		egg.jewelEggFrenzy();
		Assert.Equal((gold - 8000 + Prize(prize.text, "金币")).ToString(), Saved().gold);
		mUI.mActivityView.back();
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
		Assert.False(mUI.mActivityView.gameObject.activeSelf);
	}

	[Fact]
	public void RunPartyShowsTheLoginStageClaimableAndItsAwardAndChestAreClaimedOnce()
	{
		LoadMainScene();
		Open("showRunPartyView");
		MHUIRunPartyView party = mUI.mRunPartyView;
		MHUIRunPartyItem login = party.mItems[0];
		Assert.Equal("0", party.mGoldNumLab.text);
		Assert.Contains("点击领取奖励", login.mTitleLab.text);
		Assert.Contains("跑3局：[-][d9d919]0[-][00ffff]/3", party.mItems[1].mContentLab.text);
		Assert.True(party.mBox1.activeSelf);
		Assert.False(party.mBox2.activeSelf);

		login.getAward();
		login.getAward();
		Assert.Equal("500", party.mGoldNumLab.text);
		Assert.Equal("500", Saved().gold);
		Type("send mRunPartyView getBoxAward Box1");
		Type("send mRunPartyView getBoxAward Box1");
		UIInfo.PlayerInfoNode me = Saved();
		int props = 0;
		// Sums the counts of ids 1000 to 1002, so the chest's one prop is found under any of them,
		// and the second send must not add another.
		foreach (string id in new[] { "1000", "1001", "1002" }) props += int.Parse((me.prop[id] as System.Collections.Hashtable)["Number"].ToString());
		Assert.Equal(1, props);
		Assert.Equal("已经领取该奖励", party.mBoxTipsLab.text);
		party.back();
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
		Assert.False(party.gameObject.activeSelf);
	}

	[Fact]
	public void RankListShowsTheServersRanksAndTheWeekAwardIsClaimedOnce()
	{
		LoadMainScene();
		mUI.mSettlementView.initView(1234, 0, 10, 0);
		Open("showRankListView");
		MHUIRankListView rank = mUI.mRankListView;
		MHUIRankListMyView my = rank.mRankListMyView;
		WaitFor(() => my.mNameLab.text != "");
		Assert.Equal("1234", my.mWeekScoreLab.text);
		Assert.Equal("恭喜您，您本周排行第1名！", my.mWeekRankLab.text);
		Assert.Equal("x5", my.mAwardItem1.mAwardNumberLab.text);
		Assert.Equal("x10000", my.mAwardItem2.mAwardNumberLab.text);
		rank.checkWeekView();
		rank.checkTotalView();
		Assert.Single(rank.mRankListTotalView.mRankListItems);
		Assert.False(rank.mRankListWeekView.gameObject.activeInHierarchy);

		my.mAwardItem1.getAward();
		my.mAwardItem1.getAward();
		WaitFor(() => !my.mAwardItem1.gameObject.activeSelf);
		Assert.True(my.mAwardItem2.gameObject.activeSelf);

		// another player's better run: the reloaded lists show it in the rows already there
		string me = PlayerPrefs.GetString("only_user_id", "");
		// Posts the 5000 run under another user id, then puts the player's own id back before the
		// ranks are asked for again.
		PlayerPrefs.SetString("only_user_id", "other");
		mUI.mSettlementView.initView(5000, 0, 10, 0);
		PlayerPrefs.SetString("only_user_id", me);
		rank.sendToRank();
		WaitFor(() => rank.mSumaryRankInfoList.Count == 2);
		Assert.Equal("5", Saved().resurrectionCoin);
		rank.checkWeekView();
		Assert.Equal("5000", rank.mRankListWeekView.mRankListItems[0].mScoreLab.text);
		rank.checkTotalView();
		Assert.Equal("5000", rank.mRankListTotalView.mRankListItems[0].mScoreLab.text);
		rank.back();
		Assert.True(mUI.mLoginView.gameObject.activeSelf);
		Assert.False(rank.gameObject.activeSelf);
	}
}
