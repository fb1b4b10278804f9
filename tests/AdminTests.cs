/*
 * Tests of the admin desk scene, driven through TestGame's text commands against a fake PlayFab
 * server. Each test first builds a server with NewServer and adds players or shared groups. It
 * then calls Start, which opens "admin-desk" and types field values into Admin, before Admin's
 * handlers are called by name. Results are read back from the rendered rows and card slots, or
 * from the server's recorded CloudScript calls, which Calls flattens to one "name parameters" line
 * each so that whole sequences compare as text.
 */
using System.Linq;
using System.Text.Json;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class AdminTests
{
	static string Run(string line) { return TestGame.Run(line); }
	/// <summary>
	/// Looked up in the loaded scene on each read, so it only finds the Admin once Start has run.
	/// </summary>
	static Admin A { get { return Object.FindObjectOfType<Admin>(); } }
	/// <summary>
	/// Each recorded call becomes its function name, a space and its parameter JSON. The expected
	/// strings below are compared with carriage returns stripped.
	/// </summary>
	static string Calls() { return string.Join("\n", TestGame.Server.CloudScriptCalls.Select(c => c.FunctionName + " " + c.FunctionParameter)); }
	static void Start(params string[] typed)
	{
		// Each entry "Field value" becomes "type Admin.Field value", typed after the scene is up
		// and in the given order.
		TestGame.Start("admin-desk", "admin");
		foreach (string t in typed) Run("type Admin." + t);
	}
	/// <summary>
	/// Adds a player to the current server under the display name, with one statistic set only when
	/// stat is given.
	/// </summary>
	static PlayFabPlayer Player(string name, string stat = null, int value = 0)
	{
		PlayFabPlayer p = TestGame.Server.AddPlayer();
		p.DisplayName = name;
		if (stat != null) p.Statistics[stat] = value;
		return p;
	}
	static string[] Rows()
	{
		// One string per row under UI_Marker: the rank, name and third column, joined by spaces.
		return Enumerable.Range(0, A.UI_Marker.childCount).Select(i => A.UI_Marker.GetChild(i).GetComponent<Admin_RankEntry>())
			.Select(e => e.Rank.text + " " + e.Name.text + " " + e.ValorGems.text).ToArray();
	}
	/// <summary>
	/// Gives a card id per opponent slot, or -1 where the slot's object is inactive, so a
	/// three-card deck gives its ids and then five -1.
	/// </summary>
	static int[] Shown() { return A.OponentCards_UI.Select(c => c.MyGO.activeSelf ? c.Card_ID_by_INT : -1).ToArray(); }

	/// <summary>
	/// Gold of exactly 100000000 passes, while one more marks the login CHEATER and sets SoftBan to
	/// the bool's text, "True" or "False".
	/// </summary>
	[Theory]
	[InlineData(100000000, false)]
	[InlineData(100000001, true)]
	public void LoginWithBalancesPastTheLimitsSoftBansTheCheater(int gold, bool cheater)
	{
		PlayFabPlayer me = TestGame.Set(TestGame.NewServer("admin-desk"), "GO=" + gold);
		Start();
		Assert.Equal(cheater ? "CHEATER" : "FINE", TestGame.Get("Lantelin.Account.Login.loginStatus.BEHAVIOUR"));
		Assert.Equal(cheater.ToString(), me.Data["SoftBan"].Value);
	}

	[Fact]
	public void LeaderboardsRankFromTheirStartAndReplaceTheRows()
	{
		TestGame.NewServer("admin-desk");
		Player("Ada", "Arena_ValorArena_Session_10", 70);
		Player("Bob", "Arena_ValorArena_Session_10", 50);
		Player("Cyril", "Guild_Crusade", 9).Statistics["Arena_ValorArena_Session_10"] = 10;
		// With FromPosition_Input at 1 the valor rows leave out Ada, the top score, and are
		// numbered 2 and 3. The guild crusade board that follows shows its only entry as 1, and
		// its rows take the place of the valor rows.
		Start("FromPosition_Input 1");
		Run("call Admin LoadValorLeaderboard");
		Assert.Equal(new[] { "2 Bob 50", "3 Cyril 10" }, Rows());
		Run("call Admin LoadGuildCrusadeLeaderboard");
		Assert.Equal(new[] { "1 Cyril 9" }, Rows());
	}

	[Fact]
	public void ChosenRowShowsThatPlayersPublicDeck()
	{
		TestGame.NewServer("admin-desk");
		PlayFabPlayer b = TestGame.Set(Player("Borek", "Player_Gems", 340), "PlayerCards_Deck=31;44;2;");
		Start();
		Run("call Admin LoadGemLeaderboard");
		// Clicks the single row made by the gem board, named as an instantiated copy; this fills
		// the ID and name fields and loads that player's deck.
		Run("call Admin_RankEntry(Clone) ChooseClicked");
		Assert.Equal(b.PlayFabId + " Borek", A.playfabID_Input.text + " " + A.PlayerName.text);
		Assert.Equal(new[] { 31, 44, 2, -1, -1, -1, -1, -1 }, Shown());
		Assert.Equal("Essence", A.OponentCards_UI[0].Name_txt.text);
	}

	[Fact]
	public void UnreadableDeckShowsTheStarterDeckAndHidesTheRest()
	{
		TestGame.NewServer("admin-desk");
		PlayFabPlayer full = TestGame.Set(Player("Ada"), "PlayerCards_Deck=1;2;3;4;5;6;7;8"), hidden = TestGame.Set(Player("Bob"), "PlayerCards_Deck=31;44");
		// A Private deck can't be read from the desk, so the slots show the starter deck 5, 12,
		// 13, 19 and hide the other four.
		hidden.Data["PlayerCards_Deck"].Permission = UserDataPermission.Private;
		Start("playfabID_Input " + full.PlayFabId);
		Run("call Admin GetOponentDeck");
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Shown());
		Run("type Admin.playfabID_Input " + hidden.PlayFabId);
		Run("call Admin GetOponentDeck");
		Assert.Equal(new[] { 5, 12, 13, 19, -1, -1, -1, -1 }, Shown());
	}

	[Fact]
	public void ShowGuildListsMembersByDonation()
	{
		TestGame.NewServer("admin-desk");
		// The second argument is the space-separated member list and the rest are group data.
		// Donations of 120 and 950 make the total 1070, a member with no Name_ key gets the fixed
		// placeholder name, and a missing honor shows as 0.
		SharedGroup g = TestGame.Group("GM_guild", "GM M2", "Guild_Name=Iron Wolves", "Guild_Message=Raid", "Guild_Crusade=14",
			"Name_GM=Borek", "CrusadeReached_GM=14", "Donate_GM=120", "Honor_GM=600", "CrusadeReached_M2=9", "Donate_M2=950");
		Start("Guild_Input GM_guild");
		Run("call Admin ShowGuildClicked");
		Assert.Equal("Iron Wolves Raid 14 1070", string.Join(" ", A.GuildName.text, A.GuildMessage.text, A.CrusadeNumber.text, A.GuildDonated.text));
		// rows is a lazy query, so the later Assert.Equal enumerates it again and sees the rows
		// rebuilt by the second click.
		var rows = A.UI_Marker.Cast<Transform>().Select(t => t.GetComponent<GuildMember_Ranking_Entry>())
			.Select(e => string.Join(" ", e.PlayerID, e.Name.text, e.CrusadeReached.text, e.Donate.text, e.Honor.text));
		Assert.Equal(new[] { "M2 IDIOT BEZE JMENA- KICK! 9 950 0", "GM Borek 14 120 600" }, rows);
		// M3 is not in the member list, yet once its Donate_ key exists it gets a row below GM and
		// its 5 raises the total to 1075. Its null Honor shows as 0.
		g.Data["Donate_M3"] = new SharedGroupDataRecord { Value = "5" };
		g.Data["Honor_M3"] = new SharedGroupDataRecord { Value = null };
		Run("call Admin ShowGuildClicked");
		Assert.Equal(new[] { "M2 IDIOT BEZE JMENA- KICK! 9 950 0", "GM Borek 14 120 600", "M3 IDIOT BEZE JMENA- KICK! 0 5 0" }, rows);
		Assert.Equal("1075", A.GuildDonated.text);
	}

	[Fact]
	public void GuildButtonsSendTheTypedValues()
	{
		TestGame.NewServer("admin-desk");
		Start("Guild_Input GM_guild", "playfabID_Input P7", "CrusadeLevel_Input 15", "RemovePlayerFromGuild_PlayerID P7");
		// Calls each handler in this order. The expected text shows CrusadeLevel_Input's 15 sent
		// for the guild name, leadership, donate, honor and key fields, and a fixed welcome text
		// for the message. The friends group is named from playfabID_Input, and CreateGuild sends
		// no CloudScript call but makes a group named 15_guild.
		foreach (string m in "SaveGuildNameClicked SaveGuildMessageClicked SaveCrusadeLevelClicked SaveOfferedLeadershipClicked SavePlayerDonateClicked SavePlayerHonorClicked DeleteKeyClicked RemoveKeyFromFriendsSharedGroup CreateGuild".Split(' '))
			Run("call Admin " + m);
		Assert.Equal(@"SaveGuildName {""GuildName"":""15"",""GuildGroupID"":""GM_guild""}
SaveGuildMessage {""MessageText"":""Welcome everyone!Have fun!"",""GuildGroupID"":""GM_guild""}
SaveCrusadeLevel {""GuildCrusade"":""15"",""GuildGroupID"":""GM_guild""}
SaveOfferedLeadership {""IsOffered"":""15"",""GuildGroupID"":""GM_guild""}
SavePlayerGuildDonate {""For_Donate"":""Donate_P7"",""GuildGroupID"":""GM_guild"",""Total_Honor"":""15""}
SavePlayerGuildHonor {""For_Honor"":""Honor_P7"",""GuildGroupID"":""GM_guild"",""New_Honor"":""15""}
RemoveKeyFromSharedGroup {""GroupID"":""GM_guild"",""KeyToRemove"":""15""}
RemoveKeyFromSharedGroup {""GroupID"":""P7_FriendsShared"",""KeyToRemove"":""15""}", Calls().Replace("\r", ""));
		Assert.True(TestGame.Server.SharedGroups.ContainsKey("15_guild"));
	}

	[Fact]
	public void AddingAndRemovingAMemberChainsTheirCalls()
	{
		TestGame.NewServer("admin-desk");
		// Types the master id, player id, display name and crusade level; the guild group is the
		// master id with "_guild" added.
		Start("RemovePlayerFromGuild_GuildID GM", "RemovePlayerFromGuild_PlayerID P7", "DisplayName Dusan", "Crusade 7");
		// Adding sends three chained calls and removing sends three more, each in the order shown
		// below.
		Run("call Admin AddPlayerToGuildClicked");
		Run("call Admin RemovePlayerFrmGuildClicked");
		Assert.Equal(@"AddPlayerToGuildConnection {""PlayerID"":""P7"",""MasterID"":""GM""}
AddGuildMemberToGuild {""PlayerID"":""P7"",""GuildGroupID"":""GM_guild""}
AddPlayerRecordsToGuild {""For_Name"":""Name_P7"",""For_CrusadeReached"":""CrusadeReached_P7"",""For_Donate"":""Donate_P7"",""GuildGroupID"":""GM_guild"",""Player_Name"":""Dusan"",""Player_Crusade"":""7""}
RemovePlayerRecordsFromGuildSharedGroup {""For_Name"":""Name_P7"",""For_CrusadeReached"":""CrusadeReached_P7"",""For_Donate"":""Donate_P7"",""For_Honor"":""Honor_P7"",""GuildGroupID"":""GM_guild""}
RemoveGuildMemberFromGuildSharedGroup {""PlayerID"":""P7"",""GuildGroupID"":""GM_guild""}
RemovePlayerFromGuildConnection {""PlayerID"":""P7""}", Calls().Replace("\r", ""));
	}

	[Fact]
	public void DeletingAGuildRemovesOnlyItsConnections()
	{
		TestGame.NewServer("admin-desk");
		// The connections group maps each player to a guild master. Only P1 and GM point at GM, so
		// only their keys are removed, P2 stays, and the guild group is deleted last.
		TestGame.Group("GuildConnections_Shared", "GM", "P1=GM", "P2=X", "GM=GM");
		Start("RemovePlayerFromGuild_GuildID GM");
		Run("call Admin DeleteGuild");
		Assert.Equal(@"RemoveKeyFromSharedGroup {""GroupID"":""GuildConnections_Shared"",""KeyToRemove"":""P1""}
RemoveKeyFromSharedGroup {""GroupID"":""GuildConnections_Shared"",""KeyToRemove"":""GM""}
DeleteSharedGroup {""GroupID"":""GM_guild""}", Calls().Replace("\r", ""));
	}

	[Fact]
	public void HonourResetClearsThePositiveRecordsOfTheTypedGuild()
	{
		TestGame.NewServer("admin-desk");
		string a = Player("Ada", "Guild_Honor", 90).PlayFabId;
		// Only positive honor records are cleared: Honor_a1 at 5 is listed, while Honor_a2 at 0
		// and the null Honor_b2 are not. Each guild's cleanup is followed by a reset of its
		// master's honor.
		TestGame.Group(a + "_guild", a, "Honor_a1=5", "Honor_a2=0");
		TestGame.Group("GB_guild", "GB", "Honor_b1=3").Data["Honor_b2"] = new SharedGroupDataRecord { Value = null };
		Start("Guild_Input GB_guild");
		// This call finds Ada's guild through her Guild_Honor statistic; the next one works on the
		// GB_guild typed into Guild_Input.
		Run("call Admin DeleteHonorPointFromEveryGuild");
		Run("call Admin GetGuildMembersHonorRecords");
		Assert.Equal(@"RemoveGuildHonorRecords {""For_Name"":""" + a + @"_guild"",""DataToDelete_1"":""Honor_a1""}
ResetGuildmasterHonor {""PlayerID"":""" + a + @"""}
RemoveGuildHonorRecords {""For_Name"":""GB_guild"",""DataToDelete_1"":""Honor_b1""}
ResetGuildmasterHonor {""PlayerID"":""GB""}", Calls().Replace("\r", ""));
	}

	[Fact]
	public void RewardsGoByGuildPlaceAndArenaValor()
	{
		TestGame.NewServer("admin-desk");
		// G1 and G2 hold the top two Guild_Honor scores, so their guilds' members get first- and
		// second-place rewards, and V, alone on the valor board, gets the arena prize.
		string g1 = Player("G1", "Guild_Honor", 900).PlayFabId, g2 = Player("G2", "Guild_Honor", 450).PlayFabId;
		string v = Player("V", "Arena_ValorArena_Session_10", 30).PlayFabId;
		TestGame.Group(g1 + "_guild", "m1");
		TestGame.Group(g2 + "_guild", "m2 m3");
		Start();
		Run("call Admin AwardMonthlyGuildWarsRewards");
		// Only m1's first-place grant is recorded at this point. The second-place grants for m2
		// and m3 show up after the wait, ahead of the arena prize.
		Assert.Equal(@"Grant3ItemsToPlayer {""ForPlayer"":""m1"",""For_Item1"":""Gems_4000"",""For_Item2"":""Dust_50000"",""For_Item3"":""Gold_1000000""}", Calls());
		TestGame.Server.CloudScriptCalls.Clear();
		Run("wait 10");
		Run("call Admin AwardForArenaValor");
		Assert.Equal(new[] { "m2 Gems_3000", "m3 Gems_3000", v + " Card_Legendary" }, TestGame.Server.CloudScriptCalls.Select(c => JsonDocument.Parse(c.FunctionParameter).RootElement)
			.Select(j => j.GetProperty("ForPlayer").GetString() + " " + j.GetProperty("For_Item1").GetString()));
	}

	[Fact]
	public void BanReportsTheTypedPlayer()
	{
		TestGame.NewServer("admin-desk");
		string e = Player("Ema").PlayFabId;
		Start("playfabID_Input " + e);
		Run("call Admin BanPlayer");
		// Single fails unless exactly one report was filed.
		PlayerReport r = TestGame.Server.Reports.Single();
		Assert.Equal(e + " Je to cheater", r.ReporteeId + " " + r.Comment);
		Assert.Contains("Player Reported", EngineLoop.Log);
	}

	[Fact]
	public void TransferMovesTheTypedAccount()
	{
		TestGame.NewServer("admin-desk");
		Start("Transfer_From A1", "Transfer_To B2");
		Run("call Admin TransferAccountClicked");
		Assert.Equal(@"TransferAccount {""from"":""A1"",""to"":""B2""}", Calls());
		Assert.Contains("Transfer Succesfull!", EngineLoop.Log);
		// With no session the server call fails and the handler logs the failure text.
		TestGame.Server.Session = null;
		Run("call Admin TransferAccountClicked");
		Assert.Contains("Transfer FAILED!", EngineLoop.Log);
	}
}
