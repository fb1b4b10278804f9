/*
 * Purchase and interstitial ad tests. Pay marks the next store purchase as paid and registers its
 * receipt with the server, so validation succeeds; tests that skip either half show what happens
 * when the store declines or the server does not know the receipt. Card Lord status is checked
 * across restarts by moving the server clock forward.
 */
using System;
using System.Linq;
using ChartboostSDK;
using PlayFab;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
	static string Get(string path) { return TestGame.Get(path); }

	/// <summary>
	/// Each call resets the server with one player on device "dev-P"; a fresh player holds 20 gems.
	/// </summary>
	static PlayFabPlayer Player(params string[] data) { return TestGame.Set(TestGame.NewServer("dev-P"), data); }

	// A paid pack i (1-based button), with the receipt the store hands over known to the server.
	static string Pay(int button)
	{
		// The receipt must be known to the server before the click, since validation runs during
		// the purchase.
		string receipt = StandInStore.MarkNextPurchasePaid("gems_" + button);
		TestGame.Server.PaidReceipts[receipt] = "gems_" + button;
		TestGame.Run("call GUIManager BuyGemsClicked " + button);
		return receipt;
	}

	[Fact]
	public void BuyGemsAsksTheStoreWhichDeclines()
	{
		var p = Player();
		TestGame.Start("dev-P");
		// No purchase was marked paid, so the store declines and nothing changes.
		TestGame.Run("call GUIManager BuyGemsClicked 1");
		Assert.Equal("gems_1", StandInStore.Purchases.Last());
		Assert.Equal(20, p.VirtualCurrency["GE"]);
		Assert.Equal("20", Get("PlayerManager.Diamonds"));
		Assert.Equal("False", Get("PlayerManager.AlreadyMadePurchase"));
		Assert.Equal("0", Get("PlayerManager.OneTimeInapps.0"));
		Assert.Equal("False", Get("PlayerManager.IsCardLordStatusActive"));
		// A declined purchase never reaches receipt validation.
		Assert.Empty(TestGame.Server.ValidatedReceipts);
	}

	[Fact]
	public void PaidPackGrantsBonusesOnceValidatesAndCardLordOutlastsRestartUntilItsDate()
	{
		var p = Player("FriendReferralReached=2");
		TestGame.Server.TitleData["BonusGems"] = "1.5";
		TestGame.Start("dev-P");
		string receipt = Pay(2);
		// 550 doubled by the unused one-time offer: 1100 + 50 % sale + 10 % for two referrals
		Assert.Equal(20 + 1760, p.VirtualCurrency["GE"]);
		Assert.Equal("1", Get("PlayerManager.OneTimeInapps.1"));
		Assert.Equal("False", Get("OneTimeInapp_2.activeSelf"));
		Assert.Equal("True", Get("PlayerManager.AlreadyMadePurchase"));
		Assert.Equal(receipt, TestGame.Server.ValidatedReceipts.Single().Receipt);
		Assert.Equal("True", Get("PlayerManager.IsCardLordStatusActive"));
		Assert.Equal("Active", Get("GUIManager.CardLordStatus_Text"));
		Assert.Equal("30 Days Left", Get("GUIManager.CardLordStatus_DaysLeft_Text"));
		Assert.Equal("gems_2", Get("InventoryManager.ItemList.0.ItemId"));
		Pay(2);
		// The second buy adds 880, half of the first, because the one-time offer is already used.
		Assert.Equal(20 + 1760 + 880, p.VirtualCurrency["GE"]);

		// Quitting then shifting the server clock stands in for days passing between sessions.
		EngineLoop.Quit();
		TestGame.Server.ClockShift = TimeSpan.FromDays(10.5);
		TestGame.Start("dev-P");
		Assert.Equal("True", Get("PlayerManager.IsCardLordStatusActive"));
		Assert.Equal("Active", Get("GUIManager.CardLordStatus_Text"));
		// 10.5 days into a 30 day status shows 20 days left, so partial days are dropped.
		Assert.Equal("20 Days Left", Get("GUIManager.CardLordStatus_DaysLeft_Text"));
		Assert.Equal("1", Get("PlayerManager.OneTimeInapps.1"));
		TestGame.Server.ClockShift = TimeSpan.FromDays(31);
		TestGame.Start("dev-P");
		// After 31 days the status has ended and its label is empty.
		Assert.Equal("False", Get("PlayerManager.IsCardLordStatusActive"));
		Assert.Equal("", Get("GUIManager.CardLordStatus_Text"));
	}

	[Fact]
	public void ReceiptTheServerDoesNotKnowStartsNoCardLordStatus()
	{
		var p = Player();
		TestGame.Start("dev-P");
		StandInStore.MarkNextPurchasePaid("gems_1");
		TestGame.Run("call GUIManager BuyGemsClicked 1");
		// The pack's 200 gems are granted even though the server rejects the receipt.
		Assert.Equal(20 + 200, p.VirtualCurrency["GE"]);
		Assert.Empty(TestGame.Server.ValidatedReceipts);
		Assert.Equal("False", Get("PlayerManager.IsCardLordStatusActive"));
		Assert.Contains(EngineLoop.Log, l => l.Contains("InvalidReceipt"));
	}

	[Fact]
	public void InterstitialShowsPastTutorialToNonPayersAboveLevel10AndEscapeGoesToIt()
	{
		Player("IsTutorialDone=1", "Level=11");
		TestGame.Start("dev-P");
		CBExternal.Calls.Clear();
		TestGame.Run("call ChartboostAdManager CacheAd");
		TestGame.Run("call ChartboostAdManager ShowAd");
		Assert.Equal(new[] { "cacheInterstitial Default", "showInterstitial Default" }, CBExternal.Calls);
		// Escape is passed to the ad SDK's back handler; with no ad on screen the press falls
		// through and quits.
		Input.Press(KeyCode.Escape);
		EngineLoop.Frame();
		Assert.Equal("onBackPressed", CBExternal.Calls.Last());
		Assert.True(EngineLoop.QuitRequested); // no ad on screen took the press
	}

	[Theory]
	[InlineData("IsTutorialDone=1", "Level=10")]
	[InlineData("IsTutorialDone=0", "Level=11")]
	[InlineData("IsTutorialDone=1", "AlreadyMadePurchase=1", "Level=11")]
	public void NoInterstitialAtLevel10DuringTutorialOrForPayers(params string[] data)
	{
		// Each case breaks one condition: a level of only 10, an unfinished tutorial, or an
		// earlier purchase.
		Player(data);
		TestGame.Start("dev-P");
		CBExternal.Calls.Clear();
		TestGame.Run("call ChartboostAdManager ShowAd");
		Assert.Empty(CBExternal.Calls);
	}
}
