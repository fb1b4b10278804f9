/*
 * Checks the guild screen against a four-player test server: member ranking, volunteers,
 * donations, saved honour and crusade values, kicking and guild chat. A guild lives in a shared
 * group named after its master's ID. Its records are keyed by field and member ID, such as
 * Donate_<id>, and a separate connections group maps players to their guild. Each test rebuilds
 * the server through Start and logs in on one device. It then opens the guild screen by command
 * and reads the ranking rows back as text.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon.Chat;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class GuildTests
{
	/// <summary>
	/// Set by every Start call; D's ID is not kept.
	/// </summary>
	static string A, B, C; // guildmaster, member, volunteer without a guild
	static GuildManager Guild { get { return GuildManager.instance; } }
	static Dictionary<string, SharedGroupDataRecord> Records { get { return TestGame.Server.SharedGroups[A + "_guild"].Data; } }
	static string Run(string line) { return TestGame.Run(line); }

	// A's guild with B; C and D offer to join (D has withdrawn). Logs in on the device ("dev-A", "-B", "-C").
	static void Start(string device)
	{
		var players = new[] { TestGame.NewServer("dev-A"), TestGame.Server.AddPlayer("dev-B"), TestGame.Server.AddPlayer("dev-C"), TestGame.Server.AddPlayer("dev-D") };
		(A, B, C) = (players[0].PlayFabId, players[1].PlayFabId, players[2].PlayFabId);
		string[] names = { "Bori", "Lida", "Vrat", "Draha" };
		for (int i = 0; i < 4; i++)
		{
			// The CrusadeReached statistic runs 4, 3, 2, 1 by index, so B's current value 3 is
			// above the 2 stored in the guild record.
			TestGame.Set(players[i], "Name=" + names[i], "CrusadeReached=" + (4 - i), "ParagonLevel=2").DisplayName = names[i];
			// Only C and D are volunteers, with Volunteer_List 1 and 0; D's 0 is the withdrawn
			// offer.
			if (i > 1) players[i].Statistics["Volunteer_List"] = 3 - i;
		}
		ChatServer.Current = new ChatServer();
		TestGame.Group("GuildConnections_Shared", A, A + "=" + A, B + "=" + A);
		// Ten records in all, guild name and crusade plus four per member, which the kick tests
		// count on.
		TestGame.Group(A + "_guild", A + " " + B, "Guild_Name=Wolves", "Guild_Crusade=5", "Name_" + A + "=Bori", "Donate_" + A + "=100",
			"Honor_" + A + "=30", "CrusadeReached_" + A + "=4", "Name_" + B + "=Lida", "Donate_" + B + "=250", "Honor_" + B + "=7", "CrusadeReached_" + B + "=2");
		TestGame.Start(device);
	}
	static string Rows()
	{
		// Each row reads "name donation honour crusade", and rows are joined by " | " in display
		// order.
		return string.Join(" | ", Guild.GuildMembers_List.Cast<Transform>().Select(t => t.GetComponent<GuildMember_Ranking_Entry>())
			.Select(e => e.Name.text + " " + e.Donate.text + " " + e.Honor.text + " " + e.CrusadeReached.text));
	}
	static T Child<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void MemberSeesHisGuildSortedByDonation()
	{
		Start("dev-B");
		Run("call GuildManager GoToGuildClicked");
		// Lida ranks first with 250 against Bori's 100, and the guild total is 250 + 100 = 350.
		Assert.Equal("Lida 250 7 2 | Bori 100 30 4", Rows());
		Assert.Equal("350", Guild.GuildDonated_Text.text);
		Assert.Equal("Wolves", Guild.GuildName_Text.text);
		Assert.Equal(5, Guild.GuildCrusade);
		// With guild crusade 5, level 4 can be chosen and level 5 cannot.
		Assert.True(Child<CrusadeLevelButton>("CrusadeLevelButton_4").button.interactable);
		Assert.False(Child<CrusadeLevelButton>("CrusadeLevelButton_5").button.interactable);
		Assert.False(Guild.Volunteers_Panel.activeSelf);
	}

	[Fact]
	public void PlayerWithoutGuildSeesOnlyActiveVolunteers()
	{
		Start("dev-C");
		Run("call GuildManager GoToGuildClicked");
		Assert.True(Guild.IsVolunteer);
		Assert.False(Guild.MyGuild_Panel.activeSelf);
		// C has no guild and sees the volunteer list, where D with Volunteer_List 0 is left out.
		Assert.Equal(new[] { "Vrat 1" }, Guild.Volunteers_List.Cast<Transform>().Select(t => t.GetComponent<Guild_Ranking_Entry>()).Select(e => e.Name.text + " " + e.Honor.text));
	}

	[Fact]
	public void DonationAddsToRecordWithNameAndCrusade()
	{
		Start("dev-B");
		Run("call GuildManager GoToGuildClicked");
		// Donating 50 raises B's record from 250 to 300 and overwrites the stored crusade 2 with
		// B's current statistic 3.
		Run("call GuildManager DonateClicked 50");
		Assert.Equal("300", Records["Donate_" + B].Value);
		Assert.Equal("3", Records["CrusadeReached_" + B].Value);
		Assert.Equal("Lida 300 7 3 | Bori 100 30 4", Rows());
	}

	[Fact]
	public void DonationIsCappedAndNeedsARecord()
	{
		Start("dev-B");
		Run("call GuildManager GoToGuildClicked");
		Guild.DonateMaxForOnePlayer = 1000;
		// 250 + 900 = 1150 is capped at the 1000 limit.
		Run("call GuildManager DonateClicked 900");
		Assert.Equal("1000", Records["Donate_" + B].Value);
		Assert.Equal(1000, Guild.MyActualDonationAmountToGuild);
		Records.Remove("Donate_" + B);
		Records.Remove("Name_" + B);
		// Without B's donation and name records, a donation creates neither.
		Run("call GuildManager DonateClicked 10");
		Assert.False(Records.ContainsKey("Donate_" + B) || Records.ContainsKey("Name_" + B));
	}

	[Fact]
	public void HonourCrusadeLeadershipAndDonationResetAreSaved()
	{
		Start("dev-B");
		Run("call GuildManager GoToGuildClicked");
		Assert.Equal(7, Guild.HonorTemp);
		// Honour 7 + 5 is saved as 12, and the crusade save copies B's statistic 3.
		Guild.HonorTemp += 5;
		Run("call PlayfabManager SaveMyHonor x");
		Run("call PlayfabManager SaveMyCrusadeLevelToGuildSharedGroup");
		Run("call PlayfabManager SaveGuildLeadershipOffered 1");
		Assert.Equal("Lida 250 12 3 | Bori 100 30 4", Rows());
		Assert.Equal("1", Records["LeadershipOffered"].Value);
		Guild.Guild_Canvas.SetActive(false);
		// The reset zeroes every donation and shows the hidden guild canvas again; with equal
		// donations Bori now comes before Lida.
		Run("call PlayfabManager ResetGuildDonateAmounts");
		Assert.True(Guild.Guild_Canvas.activeSelf);
		Assert.Equal("Bori 0 30 4 | Lida 0 12 3", Rows());
		Assert.Equal("0", Guild.GuildDonated_Text.text);
	}

	[Fact]
	public void GuildmasterAddsVolunteerAndKicksMember()
	{
		Start("dev-A");
		Run("call GuildManager GoToGuildClicked");
		Run("click Volunteers_Button");
		// Clicking C's volunteer row makes C a group member and adds a row with zero values.
		Run("click Volunteer_" + C);
		Assert.Equal(new[] { A, B, C }, TestGame.Server.SharedGroups[A + "_guild"].Members);
		Assert.Equal("Lida 250 7 2 | Bori 100 30 4 | Vrat 0 0 0", Rows());
		Run("call GuildMember_" + B + " ButtonClicked");
		// Kicking B deletes every record ending in B's ID and calls the cloud script that removes
		// B from the group.
		Run("call GuildManager KickMemberClicked");
		Assert.DoesNotContain(Records.Keys, k => k.EndsWith(B));
		Assert.Contains(TestGame.Server.CloudScriptCalls, c => c.FunctionName == "RemoveGuildMemberFromGuildSharedGroup" && c.FunctionParameter.Contains(B));
		Assert.Equal("Bori 100 30 4 | Vrat 0 0 0", Rows());
	}

	[Fact]
	public void OnlyTheGuildmasterKicksAndNotHimself()
	{
		Start("dev-B");
		Run("call GuildManager GoToGuildClicked");
		Run("call GuildMember_" + A + " ButtonClicked");
		Run("call GuildManager KickMemberClicked");
		// B is not the master, so the kick changes nothing; the master cannot kick himself either,
		// so the count stays at ten and no removal script runs.
		Assert.Equal(10, Records.Count);
		Start("dev-A");
		Run("call GuildManager GoToGuildClicked");
		Run("call GuildMember_" + A + " ButtonClicked");
		Run("call GuildManager KickMemberClicked");
		Assert.Equal(10, Records.Count);
		Assert.DoesNotContain(TestGame.Server.CloudScriptCalls, c => c.FunctionName == "RemoveGuildMemberFromGuildSharedGroup");
	}

	[Fact]
	public void GuildChatShowsStatusAndMembersMessages()
	{
		Start("dev-B");
		Assert.Equal("Lida", Child<ChatStatus_Entry>("ChatStatus_" + B).PlayerName.text);
		// B's own status shows yellow and A shows red until A is given status 6, which turns it
		// green.
		Assert.Equal(Color.yellow, Child<ChatStatus_Entry>("ChatStatus_" + B).Status_Image.color);
		Assert.Equal(Color.red, Child<ChatStatus_Entry>("ChatStatus_" + A).Status_Image.color);
		Run("call ExitGames.Client.Photon.Chat.ChatServer.Current SetStatus " + A + " 6");
		// Published text is "<number>;message", and the row body shows only the part after the
		// separator.
		Run("call ExitGames.Client.Photon.Chat.ChatServer.Current Publish " + A + " " + A + " 13;hi");
		Assert.Equal(Color.green, Child<ChatStatus_Entry>("ChatStatus_" + A).Status_Image.color);
		var entry = Child<Chat_Entry>("Chat_Entry_1");
		Assert.Equal("Bori: hi", entry.PlayerName.text + ": " + entry.Body.text);
		Assert.Equal((Color)new Color32(76, 137, 222, 255), entry.PlayerNameBack_Image.color);
		// Clicking a chat row opens the sender's profile.
		Run("call Chat_Entry_1 ButtonClicked");
		Assert.Equal(A, GUIManager.instance.PlayerDeckInfoWindow.PlayerID);
	}

	[Fact]
	public void OwnMessageCarriesParagonLevelAndOutsidersGetNoChat()
	{
		Start("dev-B");
		Run("type ChatClientPhotonManager.Message_Input on my way");
		Run("call ChatClientPhotonManager SendClicked");
		var entry = Child<Chat_Entry>("Chat_Entry_1");
		// B's own message row shows ParagonLevel 2, and the input box is empty after sending.
		Assert.Equal("Lida 2 on my way", entry.PlayerName.text + " " + entry.ParagonLevel + " " + entry.Body.text);
		Assert.Equal("", ChatClientPhotonManager.instance.Message_Input.text);
		Start("dev-C");
		Assert.False(ChatClientPhotonManager.instance.GuildChat_GO.activeSelf);
		// C has no guild, so guild chat stays hidden and a message published for A's guild creates
		// no row.
		ChatServer.Current.Publish(A, A, "1;secret");
		EngineLoop.Settle();
		Assert.Null(GameObject.Find("Chat_Entry_1"));
	}
}
