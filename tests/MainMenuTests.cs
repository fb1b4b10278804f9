/*
 * Tests of the main menu, each run on a fresh server through the headless host. Every test builds
 * a level 24 player with Start, drives the scene with text commands ("click", "call", "type",
 * "toggle"), then reads results back either by path through Get or straight from the player record
 * the server holds. Run returns a message such as "X is not clickable" when a press is refused,
 * which is how several tests prove that a claim was blocked. Most tests check a balance as a sum
 * on the 180 gems Start grants.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	static string Run(string line) { return TestGame.Run(line); }
	static string Get(string path) { return TestGame.Get(path); }
	static GUIManager Gui { get { return GUIManager.instance; } }

	/// <summary>
	/// xUnit builds a new instance per test, so this resets the server for every test; passing null
	/// adds no player, leaving that to Start.
	/// </summary>
	public MainMenuTests() { TestGame.NewServer(null); }

	// A player of level 24 (tutorial done, 180 gems) with the given user data ("Key=value"), started.
	static PlayFabPlayer Start(params string[] data)
	{
		// Set applies values in order and each write replaces the last, so data passed by a test
		// overrides these defaults, for example "Level=130" over "Level=24".
		PlayFabPlayer p = TestGame.Set(TestGame.Server.AddPlayer("dev-A"), new[] { "Level=24", "Exp=1200", "IsTutorialDone=1", "PlayerCards_Deck=5;12;13;19;", "GE=180" }.Concat(data).ToArray());
		p.DisplayName = "Ada";
		TestGame.Start("dev-A");
		return p;
	}

	[Fact]
	public void SignUpButtonOfTheReadyDayPaysOnceAndMovesTheTrack()
	{
		PlayFabPlayer p = Start("Signup_Day=5");
		Run("click SignUpButton_6.Button");
		// 180 + 20 = 200, so the day-6 reward is 20 gems.
		Assert.Equal(200, p.VirtualCurrency["GE"]);
		Assert.Equal("6", Get("GUIManager.SignUp_Day_Text"));
		Assert.Equal("ALREADY_COLLECTED", Get("SignUpButton_6.State"));
		// The next day's button stays locked after a claim, so only one day can be taken per
		// sign-up.
		Assert.Equal("SignUpButton_7.Button is not clickable", Run("click SignUpButton_7.Button"));
		// Calling the handler directly gets past the locked button, yet the balance and the day
		// counter stay put, so the handler itself refuses a day that is not ready.
		Run("call SignUpButton_7 ButtonSignUpClicked");
		Assert.Equal(200, p.VirtualCurrency["GE"]);
		Assert.Equal("6", Get("PlayerManager.Signup_Day"));
	}

	[Fact]
	public void SignUpTrackStartsOverAfterItsLastDay()
	{
		Start("Signup_Day=27");
		Run("click SignUpButton_28.Button");
		// The last day's reward is a card, which brings the collection to five.
		Assert.Equal(5, PlayerManager.instance.PlayerCards_All.Count);
		// After day 28 the counter wraps to 0 and day 1 shows as ready, though its button is not
		// yet interactable.
		Assert.Equal("0", Get("PlayerManager.Signup_Day"));
		Assert.Equal("READY_TO_BE_COLLECTED", Get("SignUpButton_1.State"));
		Assert.Equal("False", Get("SignUpButton_1.Button.interactable"));
	}

	[Fact]
	public void DailyTaskClaimsOnlyAtItsExactMaximum()
	{
		Start("DailyTaskProgress_DrawCards=5", "DailyTaskProgress_CollectTribute=7");
		Run("click MM_DailyQuests");
		Assert.Equal("DailyTask_CollectTribute.Claim_Button is not clickable", Run("click DailyTask_CollectTribute.Claim_Button"));
		// Progress of 7 against a maximum of 5 still blocks the claim, so a claim needs progress
		// equal to the maximum, not above it.
		Assert.Equal("7/5", Get("DailyTask_CollectTribute.Progress_Text"));
		Run("click DailyTask_DrawCards.Claim_Button");
		// One claim adds 50 exp (1200 to 1250) and 2 ticket shards, closes the task and resets its
		// progress to 0.
		Assert.Equal("1250 2 False 0", string.Join(" ", new[] { "Exp", "TicketShards", "DailyTaskAvailable_DrawCard", "DailyTaskProgress_DrawCards" }.Select(f => Get("PlayerManager." + f))));
		Assert.Equal("True", Get("DailyTask_DrawCards.TaskDone_Image.activeSelf"));
	}

	[Fact]
	public void GemTasksPayTheirGemsOnce()
	{
		// Start gives no CrusadeReached value of its own; it is set here with the gem spend
		// progress of 140.
		PlayFabPlayer p = Start("GemReward_Progress_GEM_SPEND=140", "CrusadeReached=8");
		Run("click MM_GemRewards");
		Assert.Equal("140/500", Get("GemRewardsTask_SPEND_GEMS_500.Progress_Text"));
		// 140 of 500 is short, so the larger spend task stays locked while the 100 task can pay.
		Assert.Equal("GemRewardsTask_SPEND_GEMS_500.Claim_Button is not clickable", Run("click GemRewardsTask_SPEND_GEMS_500.Claim_Button"));
		Run("click GemRewardsTask_SPEND_GEMS_100.Claim_Button");
		Run("click GemRewardsTask_LOGIN_REWARD.Claim_Button");
		// The two claims together bring 180 to 210, and the check that follows shows the spend
		// reward cannot be taken twice.
		Assert.Equal(210, p.VirtualCurrency["GE"]);
		Assert.Equal("GemRewardsTask_SPEND_GEMS_100.Claim_Button is not clickable", Run("click GemRewardsTask_SPEND_GEMS_100.Claim_Button"));
		// Without a Card Lord status the login reward places no heirloom bid.
		Assert.DoesNotContain(TestGame.Server.CloudScriptCalls, c => c.FunctionName == "BidForHeirloom");
	}

	[Fact]
	public void LoginRewardOfACardLordStaysTenPlusTwentyAndBidsForTheHeirloom()
	{
		// A recent gems purchase date together with paragon level 2 makes this player a Card Lord.
		PlayFabPlayer p = Start("LastGemsPurchaseDate=700000000000000000", "ParagonLevel=2");
		Assert.Equal("30 22", Get("GUIManager.LoginReward_GemAmount_Text") + " " + Get("GUIManager.HeirloomDailyReward_Text"));
		for (int day = 1; day <= 2; day++)
		{
			// Availability is re-armed by hand each loop to stand in for a new day, then the tasks
			// panel is refreshed so the button takes the flag.
			PlayerManager.instance.GemReward_Available_LOGIN_REWARD = true;
			Run("call GUIManager UpdateGemRewardsTasks");
			Run("click GemRewardsTask_LOGIN_REWARD.Claim_Button");
			// Each claim adds 30, giving 210 and then 240: the Card Lord amount does not drop on
			// later days.
			Assert.Equal(180 + 30 * day, p.VirtualCurrency["GE"]);
		}
		// The bid sent to the cloud script matches the 22 shown in the heirloom text.
		Assert.Contains("\"BidAmount\":22", TestGame.Server.CloudScriptCalls.Last(c => c.FunctionName == "BidForHeirloom").FunctionParameter);
	}

	[Fact]
	public void CodeRewardGrantsTheCouponsItemsOnce()
	{
		// The coupon exists only on the server; redeeming asks the server which items it grants.
		TestGame.Server.Coupons["SPRING"] = new System.Collections.Generic.List<string> { "Gems_4000", "Dust_50000", "Card_Legendary", "Heirlooms_1000" };
		PlayFabPlayer p = Start();
		for (int i = 0; i < 2; i++)
		{
			Run("type CodeRedeemerPanel.Code_Input SPRING");
			Run("click Redeem_Button");
		}
		// 180 + 4000 gems; the second pass through the loop added nothing.
		Assert.Equal(4180, p.VirtualCurrency["GE"]);
		Assert.Equal(51000, p.VirtualCurrency["DU"]);
		Assert.Equal(Card.RARITY.LEGENDARY, CardManager.instance.GetRarityByCardID((CardManager.ALL_CARDS)PlayerManager.instance.PlayerCards_All.Last()));
		// One coupon item maps to no reward type; it is logged and skipped while the others are
		// still granted.
		Assert.Contains("Warning: Unknown RewardType: -1. No reward applied.", EngineLoop.Log);
		// The second redemption of the same code gets "not found", so a coupon pays out once.
		Assert.Equal("Coupon code not found", Gui.Effects_Flow.FsmVariables.FindFsmString("Message").Value);
	}

	[Fact]
	public void ParagonRisesAtLevel130WithEnoughMythicalCards()
	{
		Start("Level=130", "PlayerCards_All=5;12;13;19;185;185;185;181;");
		Run("click GUIManager.ParagonButton");
		// The paragon press raises the level to 1 and disables the button until the card
		// requirement is met again.
		Assert.Equal("1", Get("PlayerManager.ParagonLevel"));
		Assert.Equal("False", Get("GUIManager.ParagonButton.interactable"));
		Run("call GUIManager RefreshEvolveButton");
		// After a paragon the requirement rises, here to six cards.
		Assert.Equal("6 Mythical or Primal cards needed to Paragon.", Get("GUIManager.ParagonButtonMythicalNeed_Text"));
		Assert.Equal("True", Get("GUIManager.ParagonButtonMythicalNeed_Text.gameObject.activeSelf"));
	}

	[Fact]
	public void ParagonStopsForTavernEventsAndGifts()
	{
		PlayFabPlayer p = Start("Level=130", "ParagonLevel=12");
		// Adds a record to the player's friends shared group so that a tavern event is pending
		// when the friend list opens.
		TestGame.Server.SharedGroups[p.PlayFabId + "_FriendsShared"].Data["F1;4;"] = new SharedGroupDataRecord { Value = "Bob;30;" };
		// At paragon level 12 the need text asks for primal cards as well as mythical ones.
		Assert.Equal("3 Primal and 5 Mythical cards needed.", Get("GUIManager.ParagonButtonMythicalNeed_Text"));
		Run("call FriendsManager OpenFriendListPanel");
		Run("call GUIManager ParagonLevelClicked");
		// The paragon attempt is turned away with a tavern message.
		Assert.Contains("Tavern", Gui.Effects_Flow.FsmVariables.FindFsmString("Message").Value);
		// Clears the pending flag so the next attempt gets past the tavern check and reaches the
		// gift check.
		FriendsManager.instance.AnyBuddycoinsWaitingForClaim = false;
		TestGame.Server.GrantItem(p, "Gems_4000");
		PlayfabManager.instance.GetUserGifts();
		// Lets the gift request finish before the second paragon attempt.
		EngineLoop.Settle();
		Run("call GUIManager ParagonLevelClicked");
		Assert.Equal("True", Get("GUIManager.InventoryNotEmptyErrorParagon.activeSelf"));
		// Both blocks leave the paragon level unchanged.
		Assert.Equal("12", Get("PlayerManager.ParagonLevel"));
	}

	[Fact]
	public void LevelGatesOpenAtTheirLevels()
	{
		Start();
		// At level 24 evolve and arena are open, primal chamber and paragon are closed, and only
		// the primal chamber's need text shows.
		Assert.Equal("True True False False False True", string.Join(" ", new[] { "EvolveButton.interactable", "ArenaButton.interactable", "PrimalChamberButton.interactable",
			"ParagonButton.interactable", "EvolveButtonNeed_Text.gameObject.activeSelf", "PrimaChamberButtonNeed_Text.gameObject.activeSelf" }.Select(f => Get("GUIManager." + f))));
		// Guild creation and the guild button stay closed at level 24.
		Assert.Equal("False False", Get("GuildManager.CreateGuild_Button.interactable") + " " + Get("GuildManager.GuildButtonOnMM.interactable"));
	}

	[Fact]
	public void LabelsShowSaleReferralOffersAndProgress()
	{
		TestGame.Server.TitleData["BonusGems"] = "1.5";
		Start("FriendReferralReached=3", "OneTimeInapps=0;1;0;0;0;1;", "AlreadyMadePurchase=1", "DailyTaskProgress_DrawCards=5");
		// A BonusGems value of 1.5 shows as +50 on the sale label, and three referrals show as
		// +15.
		Assert.Equal("+50 +14000 +15 +165", string.Join(" ", new[] { "Sale_Text_1", "Sale_Text_6_OT", "Referral_Text_1", "Referral_Text_2_OT" }.Select(f => Get("GUIManager." + f))));
		// The second and last one-time offers, marked 1 in OneTimeInapps, have their buttons
		// hidden.
		Assert.Equal(new[] { true, false, true, true, true, false }, Gui.OneTimeInappButtons.Select(b => b.activeSelf));
		Assert.Equal(0.5f, Gui.ProgressExpProfile_Image.fillAmount);
		Assert.Equal("False True True True", string.Join(" ", new[] { "GemBonus_Text", "SaleBanner", "DailyRewards_Important_GO", "SignUp_Important_GO" }.Select(f => Get("GUIManager." + f + ".activeSelf"))));
	}

	[Fact]
	public void MuteTogglesKeepAudioAndPrefTogetherAndStartRestoresThem()
	{
		Start();
		Run("toggle GUIManager.AudioMute_Login_Toggle on");
		// One toggle pauses the audio, sets the other toggle and stores the preference as 1, all
		// together.
		Assert.True(AudioListener.pause && Gui.AudioMute_Profile_Toggle.isOn && PlayerPrefs.GetInt("Audio_MUTED") == 1);
		Run("toggle GUIManager.AudioMute_Profile_Toggle off");
		Assert.False(AudioListener.pause || Gui.AudioMute_Login_Toggle.isOn || PlayerPrefs.GetInt("Audio_MUTED") == 1);
		PlayerPrefs.SetInt("Audio_MUTED", 1);
		// Running Start again reads the stored preference back into the audio and the toggle.
		Run("call GUIManager Start");
		Assert.True(AudioListener.pause && Gui.AudioMute_Login_Toggle.isOn);
	}

	[Fact]
	public void NameChangeSendsTheTypedNameAndIgnoresAnEmptyOne()
	{
		PlayFabPlayer p = Start();
		// With the input empty the press leaves the name as it was.
		Run("click ChangePlayerName_Button");
		Assert.Equal("Ada", p.DisplayName);
		Run("type ChangePlayerName_Input Zed");
		Run("click ChangePlayerName_Button");
		// A typed name is written to the display name, to the Name user data and to PlayerManager.
		Assert.Equal("Zed Zed Zed", p.DisplayName + " " + p.Data["Name"].Value + " " + Get("PlayerManager.Name"));
	}

	[Fact]
	public void NewsShowsAfterTheTutorial()
	{
		Start();
		Assert.Equal("Welcome True", Get("GUIManager.News_Title_Text") + " " + Get("GUIManager.News_UI.activeSelf"));
		// A restart with the tutorial unfinished keeps the news panel hidden.
		Start("IsTutorialDone=0");
		Assert.Equal("False", Get("GUIManager.News_UI.activeSelf"));
	}

	[Fact]
	public void HallOfFameListsParagonLevelsAndOpensAPlayersProfile()
	{
		int level = 0;
		// Adds players with paragon levels 0, 3, 6 and 9 in turn; the one with no name is listed
		// by its id.
		foreach (string name in new[] { "Brom", null, "Cyd", "Dag" })
		{
			PlayFabPlayer other = TestGame.Server.AddPlayer();
			other.DisplayName = name;
			other.Statistics["ParagonLevel"] = 3 * level++;
		}
		PlayFabPlayer p = Start("ParagonLevel=4");
		Run("click MM_HallOfFame");
		var rows = Gui.UI_HallOfFame_Content.GetComponentsInChildren<HallOfFame_Entry>();
		// Rows run in descending paragon order with the started player placed among them; the
		// level 0 player is not listed.
		Assert.Equal(new[] { "Dag 9", "Cyd 6", "Ada 4", "00000002 3" }, rows.Select(r => r.Name.text + " " + r.Valor.text));
		Assert.Equal(new[] { false, false, false, true }, rows.Select(r => r.Rank.gameObject.activeSelf));
		// Pressing a row opens that player's deck info, and doing so does not change the started
		// player's own statistic.
		rows[1].ButtonClicked();
		Assert.Equal("True Cyd", Get("PlayerDeckInfo.activeSelf") + " " + Get("PlayerDeckInfo.PlayerName_Text"));
		Assert.Equal(4, p.Statistics["ParagonLevel"]);
	}
}
