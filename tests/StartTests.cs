/*
 * Start-up tests on a fresh device: the server begins empty and starting the scene signs in and
 * creates the player. The first test draws a card, saves the server to a file, reloads it and
 * starts again on the same device, checking that the draw and its gold cost were stored on the
 * server. The second shows that a draw with too little gold changes nothing.
 */
using System.IO;
using PlayFab;
using Xunit;
using static TestGame;

public class StartTests
{
	[Fact]
	public void NewDeviceStartsAtTheMainMenuAndADrawIsKeptAfterARestart()
	{
		NewServer(null);
		Start("new-phone");
		PlayFabPlayer p = Assert.Single(Server.Players).Value;
		Assert.Equal("[5, 12, 13, 19]", Get("PlayerManager.PlayerCards_Deck"));
		Assert.Equal("1", Get("PlayerManager.Level"));
		Assert.Equal("False", Get("GUIManager.EvolveButton.interactable"));
		Assert.Equal("True", Get("GUIManager.EvolveButtonNeed_Text.gameObject.activeSelf"));
		Assert.Equal("False", Get("GUIManager.BazaarButton.interactable"));
		// The spin award and bazaar prize tables are read straight from the host, with 12 and 8
		// entries.
		Assert.Equal(12, ((System.Collections.IList)Host.Commands.Resolve("GUIManager.SpinAwards_ID")).Count);
		Assert.Equal(8, ((System.Collections.IList)Host.Commands.Resolve("GUIManager.BazaarPrize_ID")).Count);
		Assert.Equal("5;12;13;19;", p.Data["PlayerCards_Deck"].Value);

		int gold = p.VirtualCurrency["GO"];
		Run("call CardManager Draw_Gold_1");
		Assert.Equal(5, ((System.Collections.IList)Host.Commands.Resolve("PlayerManager.PlayerCards_All")).Count);
		// The drawn card is the fifth entry, after the four starting deck cards.
		string drawn = Get("PlayerManager.PlayerCards_All.4");
		Run("quit");
		string file = Path.GetTempFileName();
		Server.Save(file);
		PlayFabServer.Load(file);
		Start("new-phone");
		// The restart on the same device passes the multiple-login check.
		Assert.Equal("True", Get("PlayFabLogin.loginStatus.MULTIPLE_LOGIN_DETECTION_OK"));
		Assert.Equal(drawn, Get("PlayerManager.PlayerCards_All.4"));
		// A one-card gold draw costs 500, both locally and on the reloaded server.
		Assert.Equal((gold - 500).ToString(), Get("PlayerManager.Gold"));
		Assert.Equal(gold - 500, Server.Players[p.PlayFabId].VirtualCurrency["GO"]);
	}

	[Fact]
	public void DrawWithoutEnoughGoldDrawsAndSpendsNothing()
	{
		// 100 gold is below the draw cost.
		NewServer("poor-phone").VirtualCurrency["GO"] = 100;
		Start("poor-phone");
		Run("call CardManager Draw_Gold_1");
		Assert.Equal("[5, 12, 13, 19]", Get("PlayerManager.PlayerCards_All"));
		Assert.Equal("100", Get("PlayerManager.Gold"));
		Assert.Equal(100, Server.Me().VirtualCurrency["GO"]);
	}
}
