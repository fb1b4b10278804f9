/*
 * Tests the heirloom auction screen: the day's card and bid buttons, confirming and refusing bids,
 * the patron list and items granted on the server. Player sets up a paragon 4 player along with
 * the title data and patron groups the screen reads, both keyed by card ID. A bid opens a prompt.
 * Only after OK does the game check gems, whether the card is still current and whether the server
 * answers, and then it calls the BidForHeirloom cloud script. Messages shown to the player are
 * read from the effects state machine.
 */
using System;
using System.Linq;
using PlayFab;
using UnityEngine;
using Xunit;
using static TestGame;

public class HeirloomTests
{
	// A paragon 4 player with these gems; today's card 21; patrons: Bram (cards 9, 13), Cleo (41), Dora (33).
	static PlayFabPlayer Player(int gems)
	{
		// HeirloomBidAmount 3600 is the running total that accepted bids add to.
		var p = Set(NewServer("dev-A"), "GE=" + gems, "Name=Anna", "ParagonLevel=4", "Level=131", "IsTutorialDone=1", "HeirloomBidAmount=3600");
		Server.TitleData["Heirloom_CardID"] = "21";
		Patrons(("9", "B1", "Bram"), ("13", "B1", "Bram"), ("41", "C1", "Cleo"), ("33", "D1", "Dora"));
		return p;
	}

	static void Patrons(params (string card, string id, string name)[] patrons)
	{
		// Both groups use card IDs as keys; one maps to the patron's PlayFab ID, the other to the
		// display name.
		Group("Heirloom_CardIDPlayfabID_SharedGroup", "", patrons.Select(c => c.card + "=" + c.id).ToArray());
		Group("Heirloom_CardIDDisplayName_SharedGroup", "", patrons.Select(c => c.card + "=" + c.name).ToArray());
	}

	static HeirloomPanel Panel { get { return GUIManager.instance.HeirloomWindow; } }
	static string Message { get { return GUIManager.instance.Effects_Flow.FsmVariables.FindFsmString("Message").Value; } }
	static TimeSpan TimeLeft { get { return TimeSpan.Parse(Panel.CardReseetTimeLeft_Text.text); } }

	[Fact]
	public void HeirloomScreenShowsCardScaledBidsAffordableButtonsAndTicksToServerMidnight()
	{
		Player(600);
		// Moves the server clock to 21:30 today, so 2 h 30 min remain until server midnight.
		Server.ClockShift = DateTime.UtcNow.Date.AddHours(21.5) - DateTime.UtcNow;
		Start("dev-A");
		Run("call HeirloomPanel ShowHeirloom_Clicked");
		Assert.Equal(CardManager.ALL_CARDS.WARRIOR_LVL_0, Panel.HeirloomCard.Card_ID);
		// Base bids 50, 250 and 1000 show as 180, 900 and 3,600 for this player, each 3.6 times
		// the base, with thousands separators.
		Assert.Equal(new[] { "180", "900", "3,600" }, new[] { Panel.Bid_50_Text.text, Panel.Bid_250_Text.text, Panel.Bid_1000_Text.text });
		// With 600 gems the two smaller bids are affordable and the largest is not.
		Assert.Equal(new[] { true, true, false }, new[] { Panel.Bid_50_Button, Panel.Bid_250_Button, Panel.Bid_1000_Button }.Select(b => b.interactable));
		Assert.Equal("3,600", Panel.HeirloomBidAmount_Text.text);
		TimeSpan shown = TimeLeft;
		// The label must be within 15 seconds below 2:30:00.
		Assert.InRange(shown, new TimeSpan(2, 29, 45), new TimeSpan(2, 30, 0));
		Run("wait 2.5");
		Assert.InRange((shown - TimeLeft).TotalSeconds, 1, 3);
		shown = TimeLeft;
		Run("call HeirloomPanel BackToMMClicked");
		// Leaving the screen stops the countdown, so the shown time does not change.
		Run("wait 2");
		Assert.Equal(shown, TimeLeft);
	}

	[Fact]
	public void BidConfirmedTakesGemsAndSendsParagonScaledBid()
	{
		var p = Player(1200);
		Start("dev-A");
		Run("call HeirloomPanel ShowHeirloom_Clicked");
		Run("click HeirloomPanel.Bid_250_Button");
		Assert.Contains("900 Heirloom</color> bid for <color=\"lightblue\">500 Gems", GUIManager.instance.PromptPanelWindow.Body_Text.text);
		Run("call PromptPanel OkClicked");
		// The 250 bid costs 500 gems, and 1200 - 500 leaves 700 in both the game and the server
		// balance.
		Assert.Equal(700, PlayerManager.instance.Diamonds);
		Assert.Equal(700, p.VirtualCurrency["GE"]);
		// The scaled 900 is added to 3600 to give 4500, and the same 900 is sent to the cloud
		// script.
		Assert.Equal(4500, PlayerManager.instance.HeirloomBidAmount);
		Assert.Equal("4,500", Panel.HeirloomBidAmount_Text.text);
		var call = Server.CloudScriptCalls.Single();
		Assert.Equal(("BidForHeirloom", "{\"CardID\":21,\"BidAmount\":900,\"DisplayName\":\"Anna\"}"), (call.FunctionName, call.FunctionParameter));
		Assert.False(PlayfabManager.instance.SavingScreen.activeSelf);
	}

	[Fact]
	public void BidRefusedWithoutGemsOnStaleCardOrLostServerAndDailyGiftBidIsFree()
	{
		var p = Player(600);
		Start("dev-A");
		Run("call PlayerManager SubGems 200");
		// With 400 gems the bid opens no prompt.
		Run("call HeirloomPanel BidForHeirloomCard_Clicked 2");
		Assert.False(GUIManager.instance.PromptPanelWindow.gameObject.activeSelf);

		Run("call PlayerManager AddGems 100");
		Run("call HeirloomPanel BidForHeirloomCard_Clicked 2");
		// Gems are checked again on OK, so dropping to 499 after the prompt opened stops the call.
		Run("call PlayerManager SubGems 1");
		Run("call PromptPanel OkClicked");
		Assert.Empty(Server.CloudScriptCalls);

		Run("call PlayerManager AddGems 1");
		// The server's card is now 25, so OK reloads the card and patron maps and shows the
		// old-data message instead of bidding; gems and total stay at 500 and 3600.
		Server.TitleData["Heirloom_CardID"] = "25";
		Patrons(("25", "C1", "Cleo"));
		Run("call HeirloomPanel BidForHeirloomCard_Clicked 2");
		Run("call PromptPanel OkClicked");
		Assert.Equal("Bidding failed...old data...refreshing...", Message);
		Assert.Equal(CardManager.ALL_CARDS.PALADIN_LVL_0, Panel.HeirloomCard.Card_ID);
		Assert.Equal("Cleo", PlayerManager.instance.Heirloom_CardID_DisplayName.Single(c => c.Key == 25).Value);
		Assert.Equal("C1", PlayerManager.instance.Heirloom_CardID_PatronID.Single().Value);
		Assert.Equal((500, 3600), (p.VirtualCurrency["GE"], PlayerManager.instance.HeirloomBidAmount));
		Assert.Empty(Server.CloudScriptCalls);

		// With no session the server read fails, and the saving screen must be hidden again
		// afterwards.
		Server.Session = null;
		Run("call HeirloomPanel BidForHeirloomCard_Clicked 2");
		Run("call PromptPanel OkClicked");
		Assert.Equal("Cannot retrieve data from server!", Message);
		Assert.False(PlayfabManager.instance.SavingScreen.activeSelf);
		Server.Session = p.PlayFabId;

		// Called directly with false, the 300 bid takes no gems and adds 300 to the total, now for
		// card 25.
		Run("call PlayfabManager StartCloud_BidForHeirloom 300 false");
		Assert.Equal((500, 3900), (p.VirtualCurrency["GE"], PlayerManager.instance.HeirloomBidAmount));
		Assert.Equal("{\"CardID\":25,\"BidAmount\":300,\"DisplayName\":\"Anna\"}", Server.CloudScriptCalls.Single().FunctionParameter);
	}

	[Fact]
	public void PatronListRanksPatronsByCardPowerAndGoesBack()
	{
		Player(0);
		Start("dev-A");
		// Filling twice before the list settles still gives three rows, one per patron.
		Run("call HeirloomPanel FillPatronList");
		Run("call HeirloomPanel FillPatronList");
		Run("wait 0.1");
		var rows = Panel.PatronList_GO.transform.Cast<Transform>().Select(t => t.GetComponent<Patron_Entry>()).ToList();
		// Rows rank by card power, highest first, and Bram's two cards together make 160.
		Assert.Equal(new[] { "Cleo 1 192", "Bram 2 160", "Dora 3 32" }, rows.Select(r => r.PatronName_Text.text + " " + r.Rank_Text.text + " " + r.GetCardPower()));
		Assert.Equal(new[] { true, true, false }, rows[1].Cards.Take(3).Select(c => c.gameObject.activeSelf));
		// Each card in a row carries its patron's name.
		Assert.Equal("Bram", rows[1].Cards[1].PatronName);
		Assert.True(Panel.PatronList_Screen_GO.activeSelf && !Panel.Heirloom_Screen_GO.activeSelf);
		Run("call HeirloomPanel BackFromPatronsButtonClicked");
		Run("wait 0.1");
		// Going back removes the rows and switches back to the heirloom screen.
		Assert.Equal(0, Panel.PatronList_GO.transform.childCount);
		Assert.True(!Panel.PatronList_Screen_GO.activeSelf && Panel.Heirloom_Screen_GO.activeSelf);
	}

	[Fact]
	public void ItemGrantedOnServerReachesInventoryAndBadgeThenLeavesWithIt()
	{
		var p = Player(0);
		Start("dev-A");
		Assert.False(GUIManager.instance.Inventory_Important_GO.activeSelf);
		// The cloud script's grant, done on the server as it would; its answer makes the game read the inventory.
		Server.GrantItem(p, "Gems_Small");
		// The cloud script call sends player and item as JSON; its answer makes the game read the
		// inventory again, which then shows the item and lights the badge.
		Run("call PlayfabManager GiveItemToPlayer Gems_Small " + p.PlayFabId);
		var call = Server.CloudScriptCalls.Single();
		Assert.Equal(("GrantItemToPlayer", "{\"playerId\":\"" + p.PlayFabId + "\",\"itemID\":\"Gems_Small\"}"), (call.FunctionName, call.FunctionParameter));
		Assert.Equal("Gems_Small", InventoryManager.instance.ItemList.Single().ItemId);
		Assert.True(GUIManager.instance.Inventory_Important_GO.activeSelf);
		p.Inventory.Clear();
		// Reading the emptied inventory again clears the list and turns the badge off.
		Run("call PlayfabManager GetUserGifts");
		Assert.Empty(InventoryManager.instance.ItemList);
		Assert.False(GUIManager.instance.Inventory_Important_GO.activeSelf);
	}
}
