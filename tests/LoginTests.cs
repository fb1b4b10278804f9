/*
 * Covers login and the account systems that run after it: account creation, the version, ban and
 * multiple-device gates, currencies, energy refill, time checkers, achievements and the soft ban.
 * Each test makes a new test server with one player and starts the game. It then inspects state
 * through command lines, Get lookups, components and the server's player record. Server calls
 * finish only while the engine loop runs, so tests settle or wait before asserting.
 */
using System;
using System.Globalization;
using BrivaVia;
using Host;
using PlayFab;
using UnityEngine;
using Xunit;
using static TestGame;

public class LoginTests
{
	[Fact]
	public void NewDeviceCreatesAccountPassesEveryGateAndValidatesLater()
	{
		NewServer(null);
		// a device whose decimal separator is a comma reads the server's "1.0" as 1
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Start("fresh-device"); } finally { CultureInfo.CurrentCulture = culture; }
		// A new device creates exactly one account, and that account starts with 1000 gold.
		Assert.Single(Server.Players);
		Assert.Equal("PlayFabLogin.progress = 1", Run("get PlayFabLogin.progress"));
		Assert.Equal("True", Get("PlayFabLogin.loginStatus.VERSION_OK"));
		Assert.Equal("True", Get("PlayFabLogin.loginStatus.MULTIPLE_LOGIN_DETECTION_OK"));
		Assert.Equal("FINE", Get("PlayFabLogin.loginStatus.BEHAVIOUR"));
		Assert.Equal("False", Get("PlayFabLogin.loginStatus.SOFT_BANNED"));
		Assert.Equal("1000", Get("CurrencyManager.Gold.Amount"));
		Run("wait 5");
		// loginValid turns true only after time has passed, here within 5 seconds.
		Assert.Equal("True", Get("PlayFabLogin.loginValid"));
	}

	[Fact]
	public void GatesReportOldVersionSoftBanOtherDeviceAndBan()
	{
		// Soft-ban data and a login on another device, stamped with the server's current time,
		// each trip their gate.
		var p = Set(NewServer(), "SoftBan=True", "LoggedDevice=other-device;" + Server.Now.Ticks);
		// A title version of 2.0 fails this client's version check.
		Server.TitleData["version_Android"] = "2.0";
		Start();
		Assert.Equal("False", Get("PlayFabLogin.loginStatus.VERSION_OK"));
		Assert.Equal("True", Get("PlayFabLogin.loginStatus.SOFT_BANNED"));
		Assert.Equal("False", Get("PlayFabLogin.loginStatus.MULTIPLE_LOGIN_DETECTION_OK"));

		p = NewServer();
		p.Banned = true;
		string banned = null;
		Scene.Build("game");
		// The handler is attached after the scene is built but before the loop runs, so the ban
		// reported during login reaches it.
		Lantelin.Account.Login.OnAccountBannedEvent += m => banned = m;
		EngineLoop.RunFor(2f);
		Assert.NotNull(banned);
		Assert.Equal("True", Get("GUIManager.Banned_UI.activeSelf"));
	}

	[Fact]
	public void CurrencyFollowsServerBalanceCountsStatsAndRefusesOverdraft()
	{
		var p = Set(NewServer(), "GO=500");
		Start();
		Currency gold = Lantelin.Currency.Gold;
		gold.saveAsStatistics = true;
		bool? ok = null, busy = null;
		Action<bool> onBusy = b => busy = b;
		Lantelin.OnIsBusyEvent += onBusy;
		// The busy event is watched around the call, and it ends false once the server reply is
		// in.
		gold.AddCurrency(100, r => ok = r);
		EngineLoop.Settle();
		Lantelin.OnIsBusyEvent -= onBusy;
		Assert.True(ok);
		Assert.False(busy);
		Assert.Equal(600, p.VirtualCurrency["GO"]);
		Assert.Equal(600, gold.Amount);
		// With saveAsStatistics set, the increase is counted in stat_Inc and the new balance goes
		// to the GO_Stat statistic.
		Assert.Equal(100, gold.stat_Inc.Overall);
		Assert.Equal(600, p.Statistics["GO_Stat"]);
		Assert.Equal("600", Get("GoldLabel.text"));

		// Taking more than the 600 held is refused both in the game and on the server.
		gold.SubtractCurrency(1000, r => ok = r);
		EngineLoop.Settle();
		Assert.False(ok);
		Assert.Equal(600, gold.Amount);
		Assert.Equal(600, p.VirtualCurrency["GO"]);
		gold.SubtractCurrency(50, r => ok = r);
		EngineLoop.Settle();
		Assert.Equal(550, gold.Amount);
		Assert.Equal(50, gold.stat_Dec.Overall);

		// a refused statistics update is sent once, not again and again
		Server.Session = null;
		// Removing the session makes the statistics update triggered by this change fail.
		gold._SetAmount(700);
		Run("wait 1");
		Assert.Single(EngineLoop.Log, l => l.Contains("UpdateStatisticsFail"));
	}

	[Fact]
	public void EnergyRefillsOneUnitPerSpanUpToMaximumAndIsKept()
	{
		NewServer();
		Start();
		Energy food = Lantelin.Energy.Food;
		// From 3 of 5 one unit comes every 60 seconds, so after 1.5 s the timer shows 00:58 or
		// 00:59.
		food.CurrentAmount = 3;
		Run("wait 1.5");
		Assert.Equal("3/5", Get("EnergyLabel.text"));
		Assert.Matches("^00:5[89]$", Get("EnergyTimeLabel.text"));
		Run("wait 60");
		Assert.Equal(4, food.CurrentAmount);
		Run("wait 60");
		Assert.Equal(5, food.CurrentAmount);
		Run("wait 60");
		// At the maximum of 5 refilling stops, the timer reads MAX and the amount is saved.
		Assert.Equal(5, food.CurrentAmount);
		Assert.Equal("MAX", Get("EnergyTimeLabel.text"));
		Assert.Equal(5, Lantelin.Saver.Lantelin.Load<int>("Energy.FoodEnergy.currentAmount"));
	}

	[Fact]
	public void DayHourAndGameDayChecksComeAfterTheSavedCheck()
	{
		NewServer();
		// Server time is set to 07:00 tomorrow, so the first day check sees a new day.
		Server.ClockShift = DateTime.UtcNow.Date.AddHours(31) - DateTime.UtcNow;
		Start();
		var day = UnityEngine.Object.FindObjectOfType<NextDayChecker>();
		var hour = UnityEngine.Object.FindObjectOfType<NextHourChecker>();
		var gameDay = UnityEngine.Object.FindObjectOfType<NextGameDayChecker_Hours>();
		Assert.True(day.IsNextDay());
		day.SetCheckAtNow(); hour.SetCheckAtNow(); gameDay.SetCheckAtNow();
		Assert.False(day.IsNextDay());
		Assert.False(hour.IsNextHour());
		Assert.False(gameDay.IsNextGameDay());
		// Saved keys combine class, object name and field; a new copy loads the last check two
		// hours back and reports a new hour.
		Lantelin.Saver.Lantelin.Save<long>(DateTime.Now.AddHours(-2).ToBinary(), "NextTimeChecker.Hour.NextHourChecker.lastCheck");
		Assert.True(UnityEngine.Object.Instantiate(hour).IsNextHour());
		Lantelin.Saver.Lantelin.Save<long>(DateTime.Now.AddHours(5).ToBinary(), "NextGameDayChecker_Hours.Later.nextGameDay");
		// A new object named Later reads its saved game day five hours ahead, about 18000 seconds.
		Assert.InRange(new GameObject("Later").AddComponent<NextGameDayChecker_Hours>().GetSecondToNextGameDay(), 17990, 18000);
		// server time 07:00 plus the start: the next 8-hour game day is about an hour away
		Assert.Matches("^00:59:[45]\\d$", Get("NextGameDayHoursTimeLabel.text"));
	}

	[Fact]
	public void AchievementTierComesFromUserDataAndClaimPaysOnlyWhenComplete()
	{
		var p = Set(NewServer(), "Achievement_GoldCollector_currTier=1");
		Start();
		var achievement = UnityEngine.Object.FindObjectOfType<Achievement_Int>();
		// The tier comes from the user data key Achievement_GoldCollector_currTier.
		Assert.Equal(1, achievement.CurrentTier);
		int gems = p.VirtualCurrency["GE"];
		// Claiming before the goal is met pays nothing.
		achievement.Claim();
		EngineLoop.Settle();
		Assert.Equal(gems, p.VirtualCurrency["GE"]);

		Lantelin.Currency.Gold.AddCurrency(1000);
		EngineLoop.Settle();
		achievement.Claim();
		EngineLoop.Settle();
		// After 1000 more gold, the claim pays 20 gems and saves the claimed flag to user data.
		Assert.Equal(gems + 20, p.VirtualCurrency["GE"]);
		Assert.True(achievement.CurrentTierClaimed);
		Assert.Equal("True", p.Data["Achievement_GoldCollector_currTierClaimed"].Value);
	}

	[Fact]
	public void SoftBanIsSavedAndReportedAtNextLogin()
	{
		var p = NewServer();
		Start();
		// Setting the soft ban writes SoftBan to user data; the next login reads it back and shows
		// the auto-ban panel with the player's ID.
		UnityEngine.Object.FindObjectOfType<SoftBanDetection>().SetSoftBan(true);
		EngineLoop.Settle();
		Assert.Equal("True", p.Data["SoftBan"].Value);
		Start();
		Assert.Equal("True", Get("PlayFabLogin.loginStatus.SOFT_BANNED"));
		Assert.Equal("True " + p.PlayFabId, Get("GUIManager.Banned_Auto_UI.activeSelf") + " " + Get("GUIManager.Banned_Auto_PlayfabID_Text"));
	}
}
