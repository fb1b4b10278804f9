/*
 * Tests of the economy screens on the dev-A account. Start writes state onto a fresh server player
 * with the tutorial marked done, keeps that player in p, and starts the game. Bal and Data then
 * read the server's view, and PlayerManager the client's. Reward and message texts are read from
 * string variables of the Effects_Flow FSM, and the events each flow received are compared in
 * order. Prices are checked through balance changes across runs of purchases, including purchases
 * the balance no longer covers.
 */
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ALL = CardManager.ALL_CARDS;

public class EconomyTests
{
	/// <summary>
	/// Set by each Start, so Data and Bal read whichever player the last Start made.
	/// </summary>
	static PlayFabPlayer p;

	// Starts a player past the tutorial: "GE=100" sets a balance, "Level=24" a user data value.
	static void Start(params string[] state)
	{
		// Append puts IsTutorialDone=1 after the given entries.
		p = TestGame.Set(TestGame.NewServer("dev-A"), state.Append("IsTutorialDone=1").ToArray());
		TestGame.Start("dev-A");
	}
	static void Run(params string[] lines) { foreach (string l in lines) TestGame.Run(l); }
	static string Data(string key) { return p.Data[key].Value; }
	static int Bal(string code) { return p.VirtualCurrency[code]; }
	static GUIManager Gui { get { return GUIManager.instance; } }
	static PlayerManager Player { get { return PlayerManager.instance; } }
	static string Effect(string name) { return Gui.Effects_Flow.FsmVariables.FindFsmString(name).Value; }

	[Fact]
	public void RewardQueueShowsOneEntryPerCallThenNoneLeft()
	{
		Start();
		Gui.AddEffect(5, 0, 0, 0, 12500, 40, 0, 0, ALL.WARRIOR_LVL_0);
		Gui.AddShardEffect(0, 0, 0, 0, 2);
		Gui.ShowRewards();
		// The first ShowRewards takes the first queued effect. Amounts come out formatted, 12500
		// as "12,500", and a zero shard amount as "".
		Assert.Equal(("5", "12,500", "40", "", ALL.WARRIOR_LVL_0), (Effect("GemsAmount"), Effect("GoldAmount"), Effect("ExpAmount"), Effect("PrimalShardAmount"), Gui.Card_Obtained.Card_ID));
		Gui.ShowRewards();
		Assert.Equal("2", Effect("PrimalShardAmount"));
		// The third call finds the queue empty and sends NoRewardsLeft instead.
		Gui.ShowRewards();
		Gui.ShowMessage("Hi");
		Assert.Equal(new[] { "ShowRewards", "ShowRewards", "NoRewardsLeft", "ShowMessage" }, Gui.Effects_Flow.Events);
		Assert.Equal("Hi", Effect("Message"));
	}

	[Fact]
	public void MeatAndDustAreBoughtWithGems()
	{
		Start("GE=600", "FO=7", "DU=0");
		Run("call GUIManager BuyMeatClicked", "call GUIManager BuyDustClicked");
		// Meat is 40 gems for 60 and dust is 500 gems for 10000, so 600 - 40 - 500 = 60.
		Assert.Equal((60, 67, 10000), (Bal("GE"), Bal("FO"), Bal("DU")));
		Assert.Equal((60, 67), (Player.Diamonds, Player.Meat));
		Assert.Equal(new[] { "60", "10,000" }, new[] { Effect("MeatAmount"), Effect("DustAmount") });
		Run("call GUIManager BuyDustClicked", "call GUIManager BuyMeatClicked", "call GUIManager BuyMeatClicked");
		// With 60 gems the dust purchase fails, one meat purchase leaves 20, and the last meat
		// purchase fails, so only one more effect is added.
		Assert.Equal((20, 127), (Bal("GE"), Bal("FO")));
		Assert.Equal(3, Gui.Effects_Flow.Events.Count);
	}

	[Fact]
	public void SixTicketShardsMakeATicket()
	{
		Start("TicketShards=13", "TI=0");
		// Each exchange takes 6 shards for a ticket: 13 becomes 7, then 1, for 2 tickets. With 1
		// left the button is off, and calling the handler directly changes nothing.
		Run("click ExchangeShards_Button", "click ExchangeShards_Button");
		Assert.Equal((1, 2), (Player.TicketShards, Bal("TI")));
		Assert.False(Gui.ExchangeShards_Button.interactable);
		Run("call GUIManager ExchangeTicketShardsButtonClicked");
		Assert.Equal((1, 2), (Player.TicketShards, Bal("TI")));
		Run("quit");
		// Quitting saves the remaining shard count.
		Assert.Equal("1", Data("TicketShards"));
	}

	[Fact]
	public void PackButtonsFollowTheBalancesFromTheStart()
	{
		Start("TI=4", "GO=2250", "GE=134", "TicketShards=6");
		Button[] packs = { Gui.Buy_Ticket1x, Gui.Buy_Ticket5x, Gui.Buy_Gold1x, Gui.Buy_Gold5x, Gui.Buy_Diamond1x, Gui.Buy_Diamond5x, Gui.ExchangeShards_Button };
		// With 4 tickets the five-ticket pack is off, and 134 gems fall short of Diamond5x, which
		// costs 135 below. After one gold pack, the gold left no longer covers the five-pack.
		Assert.Equal(new[] { true, false, true, true, true, false, true }, packs.Select(b => b.interactable));
		Run("click Buy_Gold1x");
		Assert.Equal(new[] { true, false, true, false, true, false, true }, packs.Select(b => b.interactable));
	}

	[Fact]
	public void FirstFiveGemPackGivesItsSpreadAndSavesOnce()
	{
		Start("GE=135", "PlayerCards_Deck=5;12;13;19;", "PlayerCards_All=5;12;13;19;");
		Run("click Buy_Diamond5x");
		var flow = CardManager.instance.FSM_CardFlow.FsmVariables;
		ALL[] drawn = Enumerable.Range(1, 5).Select(i => (ALL)flow.FindFsmInt("Card_" + i + "_ID").Value).ToArray();
		// The first five-gem pack gives this fixed rarity order and sets Already5GemsDraw.
		Assert.Equal(new[] { Card.RARITY.RARE, Card.RARITY.LEGENDARY, Card.RARITY.EPIC, Card.RARITY.RARE, Card.RARITY.UNCOMMON },
			drawn.Select(CardManager.instance.GetRarityByCardID));
		Assert.Equal(0, Bal("GE"));
		// Drawn cards are appended to the collection in draw order, and the deck grows from 4 to
		// 8.
		Assert.Equal("5;12;13;19;" + string.Concat(drawn.Select(c => (int)c + ";")), Data("PlayerCards_All"));
		Assert.Equal(8, Player.PlayerCards_Deck.Count);
		Assert.Equal(5, Player.DailyTaskProgress_DrawCards);
		Assert.True(Player.Already5GemsDraw);
	}

	[Fact]
	public void EachPackChargesItsPriceOnceAndShortBalancesDrawNothing()
	{
		Start("TI=6", "GO=2750", "GE=165");
		foreach (string pack in new[] { "Ticket_1", "Ticket_5", "Gold_1", "Gold_5", "Gem_1", "Gem_5", "Ticket_1", "Gold_1", "Gem_1" })
			Run("call CardManager Draw_" + pack);
		// Each price is taken once from 6 tickets, 2750 gold and 165 gems, leaving all three at 0,
		// so the last three draws find no balance. The 18 cards drawn plus the collection's other
		// 4 make 22.
		Assert.Equal((0, 0, 0), (Bal("TI"), Bal("GO"), Bal("GE")));
		Assert.Equal((22, 18), (Player.PlayerCards_All.Count, Player.DailyTaskProgress_DrawCards));
	}

	[Fact]
	public void LevelUpTakesDustAndRaisesTheCardInCollectionAndDeck()
	{
		Start("DU=100", "PlayerCards_Deck=12;5;", "PlayerCards_All=5;5;12;");
		// Opens the info of BLACK_TIGER_LVL_0 on the train screen, whose DustUpgradeCost is shown
		// on the button.
		Run("click MM_Train", "click Train_BLACK_TIGER_LVL_0.CardInfoHelper_button");
		int cost = CardManager.instance.CardWhichInfoIsCurrentlyDisplayed.DustUpgradeCost;
		Assert.Equal(cost.ToString(), CardManager.instance.LevelUP_Button_Cost.text);
		Run("click LevelUP_Button");
		Assert.Equal(100 - cost, Bal("DU"));
		// Only the first 5 in the collection turns into 6 and the second stays, while the deck's 5
		// turns into 6 as well.
		Assert.Equal(("6;5;12;", "12;6;"), (Data("PlayerCards_All"), Data("PlayerCards_Deck")));
		Assert.Equal(ALL.BLACK_TIGER_LVL_1, CardManager.instance.Info_Card.Card_ID);
		Assert.Equal(1, Player.DailyTaskProgress_UpgradeCreature);
		// The button is then disabled, and calling the handler directly leaves dust and the
		// collection as they were. MAGE_LVL_3's info shows no level-up button.
		Assert.False(CardManager.instance.LevelUP_Button.GetComponent<Button>().interactable);
		Run("call CardManager LevelUPClicked", "click Train_MAGE_LVL_3.CardInfoHelper_button");
		Assert.Equal((100 - cost, 6), (Bal("DU"), Player.PlayerCards_All[0]));
		Assert.False(CardManager.instance.LevelUP_Button.activeSelf);
	}

	/// <summary>
	/// One 5, four 24s and one 76.
	/// </summary>
	const string Warriors = "PlayerCards_All=5;24;24;24;24;76;";
	static void SelectEvolvable()
	{
		// Picks the first card named "Card(Clone)", then refills the evolve list and waits 0.04
		// before the next pick.
		Run("call Card(Clone) SelectButtonClicked", "call GUIManager FillAllCards_EvolveScreen", "wait 0.04");
	}

	[Fact]
	public void FourLevelThreeEpicsEvolveForGems()
	{
		Start("Level=24", "GE=300", Warriors, "PlayerCards_Deck=24;24;");
		Run("click EvolveButton");
		// The evolve list shows five entries here.
		Assert.Equal(5, Gui.UI_CardMarker_Evolve.transform.childCount);
		for (int i = 0; i < 4; i++) SelectEvolvable();
		// Four picks evolve for 250 gems (300 to 50). The four 24s give way to one 89, appended
		// and obtained as MINOTAUR_LVL_0.
		Run("call GUIManager EvolveCardsForGems 0");
		Assert.Equal("EvolutionSuccessful", Gui.Evolution_Flow.Events.Last());
		Assert.Equal(50, Bal("GE"));
		Assert.Equal("5;76;89;", Data("PlayerCards_All"));
		Assert.Equal(ALL.MINOTAUR_LVL_0, Gui.Card_Obtained.Card_ID);
	}

	[Fact]
	public void EvolutionCancelsOtherCardsAndKeepsAFailedOne()
	{
		Start("Level=24", "GO=1000000", Warriors);
		Run("click EvolveButton");
		// Picking ICE_LVL_3 after a warrior cancels the evolution, and three more warriors are
		// then picked.
		Gui.CardSelectedToBeAddedToEvolution(ALL.WARRIOR_LVL_3);
		Gui.CardSelectedToBeAddedToEvolution(ALL.ICE_LVL_3);
		Assert.Equal("EvolutionCanceled", Gui.Evolution_Flow.Events.Last());
		for (int i = 0; i < 3; i++) Gui.CardSelectedToBeAddedToEvolution(ALL.WARRIOR_LVL_3);
		int seed = 0;
		// Finds the first seed whose first Random.Range(0, 100) is above 50 and seeds Unity's
		// Random with it again, which makes this evolution fail.
		do Random.InitState(++seed); while (Random.Range(0, 100) <= 50);
		Random.InitState(seed);
		Gui.EvolveCardsForGold(0);
		Assert.Equal("EvolutionFailed", Gui.Evolution_Flow.Events.Last());
		// A failed evolution still takes the 500000 gold and keeps all four warriors.
		Assert.Equal(500000, Bal("GO"));
		Assert.Equal(4, Player.PlayerCards_All.Count(c => c == 24));
	}

	[Fact]
	public void WheelSpinsFreeThenForGemsAndPaysTheStoppedSlot()
	{
		// slots 1 and 5 saved with a crusade-12 prize this session lacks show the pool's fifth prize
		Start("GE=60", "DU=0", "FreeSpinAvailable=1", "SpinPrizeIDs=12;2;2;2;12;2;2;2;2;2;2;2;");
		Assert.Equal(new[] { 4, 2, 2, 2, 4 }, Gui.SpinAwards.Take(5).Select(s => s.Reward_ID));
		// The first spin is free and the second costs 50 gems (60 to 10).
		Run("click SpinButton", "click SpinButton");
		Assert.Equal(new[] { "StartWheel", "StartWheel" }, Gui.SpinFSM.Events);
		Assert.Equal(10, Bal("GE"));
		// Slot 3 holds prize 2, which pays 500 dust, and paying re-rolls the twelve saved prizes.
		Run("call GUIManager AwardPrize 3");
		Assert.Equal(500, Bal("DU"));
		Assert.Equal(12, Data("SpinPrizeIDs").Split(';').Count(s => s != ""));
		Assert.NotEqual("12;2;2;2;12;2;2;2;2;2;2;2;", Data("SpinPrizeIDs"));
		// With 10 gems a further spin is refused and sends no event.
		Run("call GUIManager SpinButtonClicked");
		Assert.Equal(2, Gui.SpinFSM.Events.Count);
	}

	[Fact]
	public void BazaarSellsEachSlotOnceAndAsksFirstWhereItPrompts()
	{
		Start("GO=3000", "GE=500", "CrusadeReached=3", "BazarPrizeIDs=1;8;8;0;0;0;0;0;", "BazarPrize_IsSouldOut=00000000");
		// From crusade 3 on, the extra bazaar slots are shown.
		Assert.True(Gui.Bazaar_Extra2_GO.activeSelf);
		// The number in each button name is the prize id, and BazarPrize_IsSouldOut keeps one
		// character per slot. Buying slot 1's meat spends the 3000 gold and sets its flag, while
		// the second click and the ticket click buy nothing.
		Run("call BazaarButton_1_MEAT(Clone) ButtonBazaarClicked", "call BazaarButton_1_MEAT(Clone) ButtonBazaarClicked", "call BazaarButton_0_TICKET(Clone) ButtonBazaarClicked");
		Assert.Equal((0, 80, 0), (Bal("GO"), Bal("FO"), Bal("TI")));
		Assert.Equal("10000000", Data("BazarPrize_IsSouldOut"));
		Run("call BazaarButton_8_SHARD_PRIMAL(Clone) ButtonBazaarClicked");
		// The primal shard slot asks first. Gems are untouched until OkClicked, which takes the
		// 500 and sets the second flag.
		Assert.True(Gui.BazaarPrompt.gameObject.activeSelf);
		Assert.Equal(500, Bal("GE"));
		Run("call BazaarPromptWindow OkClicked", "quit");
		Assert.Equal((0, "1", "11000000"), (Bal("GE"), Data("Shards_Primal"), Data("BazarPrize_IsSouldOut")));
	}

	[Fact]
	public void BazaarBeforeCrusadeThreeHidesTheExtraSlotsAndNewPlayersGetEightOffers()
	{
		Start("CrusadeReached=2");
		Assert.False(Gui.Bazaar_Extra1_GO.activeSelf || Gui.Bazaar_Extra2_GO.activeSelf);
		// Without saved bazaar data, a player gets eight prize ids, none sold out.
		Assert.Equal((8, "00000000"), (Data("BazarPrizeIDs").Split(';').Count(s => s != ""), Data("BazarPrize_IsSouldOut")));
	}

	[Fact]
	public void SouvenirsAreBoughtWithBuddyCoinsOnce()
	{
		Start("BC=149", "DU=0", "SouveniersAvailable=0;0;0;1;0;");
		Run("call FriendsManager OpenFriendListPanel", "click SouvenirButton_1.Button", "click SouvenirButton_1.Button", "click SouvenirButton_5.Button");
		// Souvenir 1 costs 20 buddy coins for 5000 dust and is then marked "1", so the second
		// click buys nothing; souvenir 5 buys nothing either.
		Assert.Equal((129, 5000), (Bal("BC"), Bal("DU")));
		Assert.Equal("1;0;0;1;0;", Data("SouveniersAvailable"));
		// The "1" saved in the fourth place marks that souvenir sold out from the start.
		Assert.True(FriendsManager.instance.SouvenirButtons[3].SoldOut);
	}
}
