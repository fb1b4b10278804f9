/*
 * Runs the tavern friend system end to end against the test server: invitations, cancellations,
 * buddy coin gifts and claims, referrals and opening profiles. Each player owns a shared group
 * named after its PlayFab ID, and that group's records are friend events. Each record is keyed
 * "senderId;eventType;" and holds "senderName;amount;". Helpers write and read these records
 * directly to set up and check state. Tests log in on a device and open the tavern to build event
 * rows. They then press row buttons and settle the engine loop, so server replies land before the
 * asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon.Chat;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;
using T = FriendEventEntry.EVENT_TYPE;

public class FriendsTests
{
	/// <summary>
	/// Reassigned by TwoPlayers at the start of each test that uses them.
	/// </summary>
	static PlayFabPlayer A, B;

	// A (device dev-A, 80 meat and the given values) and B (dev-B, with a deck) as they would have
	// played: named, tutorial done, each with its event group.
	static void TwoPlayers(params string[] a)
	{
		TestGame.NewServer(null);
		// Extra values come after FO=80, so a given FO replaces it, as the 49-meat test relies on.
		A = Named("dev-A", "Aldric", a.Prepend("FO=80").ToArray());
		B = Named("dev-B", "Brena", "PlayerCards_Deck=21;33;40;");
	}
	static PlayFabPlayer Named(string device, string name, params string[] data)
	{
		// The name is set both as Name data and on the account, and the player is the only member
		// of its own event group.
		PlayFabPlayer p = TestGame.Set(TestGame.Server.AddPlayer(device), data.Append("Name=" + name).Append("IsTutorialDone=1").ToArray());
		p.DisplayName = name;
		TestGame.Group(p.PlayFabId + "_FriendsShared", p.PlayFabId);
		return p;
	}
	static Dictionary<string, SharedGroupDataRecord> Events(PlayFabPlayer p) { return TestGame.Server.SharedGroups[p.PlayFabId + "_FriendsShared"].Data; }
	static void Event(PlayFabPlayer owner, PlayFabPlayer from, T type, int amount = 0)
	{
		// A second event of the same sender and type overwrites the first, because the key holds
		// only those two parts.
		Events(owner)[from.PlayFabId + ";" + (int)type + ";"] = new SharedGroupDataRecord { Value = from.DisplayName + ";" + amount + ";" };
	}
	static string Value(PlayFabPlayer owner, PlayFabPlayer from, T type)
	{
		return Events(owner).TryGetValue(from.PlayFabId + ";" + (int)type + ";", out var r) ? r.Value : null;
	}

	// Starts on the device and opens the tavern; the event rows it shows.
	static FriendEventEntry[] Tavern(string device)
	{
		TestGame.Start(device);
		return Reopen();
	}
	static FriendEventEntry[] Reopen()
	{
		TestGame.Run("call FriendsManager OpenFriendListPanel");
		// Rows are read from the children of the events list once the panel has been opened by
		// command.
		return FriendsManager.instance.FriendEventsList_GO.GetComponentsInChildren<FriendEventEntry>();
	}
	static string[] FriendNames() { return FriendsManager.instance.FriendList_GO.GetComponentsInChildren<FriendEntry>().Select(f => f.DisplayName).ToArray(); }
	/// <summary>
	/// Button handlers start server calls, and settling lets their callbacks finish before the test
	/// asserts.
	/// </summary>
	static void Do(Action click) { click(); EngineLoop.Settle(); }
	static PlayerDeckInfo Profile(PlayFabPlayer p)
	{
		// Returns the single shared profile window, so a reference kept from an earlier call still
		// sees later changes, as the Card Lord test relies on.
		TestGame.Run("call PlayerDeckInfo PlayerSelected " + p.PlayFabId + " " + p.DisplayName + " false");
		return GUIManager.instance.PlayerDeckInfoWindow;
	}
	static int Meat { get { return A.VirtualCurrency["FO"]; } }

	[Fact]
	public void TavernListsFriendsEventsAndOneClaimRow()
	{
		TwoPlayers();
		// A player with no Name data is listed as NoName.
		PlayFabPlayer c = TestGame.Server.AddPlayer();
		A.Friends.AddRange(new[] { B.PlayFabId, c.PlayFabId });
		Event(A, B, T.INVITATION_REQUEST);
		Event(A, B, T.BUDDY_COINS_RECIEVED, 30);
		Event(A, B, T.BUDDY_COINS_CLAIMED, 25);
		var rows = Tavern("dev-A");
		Assert.Equal(new[] { "Brena", "NoName" }, FriendNames());
		// The received and claimed pair becomes one BUDDY_COINS_TO_BE_CLAIMED row worth 30 - 25 =
		// 5, and the unclaimed coins light the important badge.
		Assert.Equal(new[] { T.INVITATION_REQUEST, T.BUDDY_COINS_TO_BE_CLAIMED }, rows.Select(r => r.EventType));
		Assert.Equal("<color=\"white\">Brena</color> sent you 5 Buddy Coins!", rows[1].Message_Text.text);
		Assert.True(FriendsManager.instance.AnyBuddycoinsWaitingForClaim);
		Assert.True(FriendsManager.instance.FriendsImportantBadge_GO.activeSelf);
	}

	[Fact]
	public void InvitationAcceptedMakesFriendsOnBothSides()
	{
		TwoPlayers();
		TestGame.Start("dev-A");
		Profile(B);
		// Adding a friend goes through a confirmation panel, and only Send writes the request into
		// B's group.
		TestGame.Run("click PlayerDeckInfo.AddFriend_Button");
		TestGame.Run("click Send_Button");
		Assert.Equal("Aldric;0;", Value(B, A, T.INVITATION_REQUEST));

		var rows = Tavern("dev-B");
		Assert.Equal("<color=\"white\">Aldric</color> sent you friendship invitation", rows.Single().Message_Text.text);
		// Accepting makes A B's friend, clears B's events and leaves an INVITATION_ACCEPTED note
		// for A; A's friend list changes only when A confirms that note.
		Do(rows[0].OkButtonClicked);
		Assert.Equal(new[] { A.PlayFabId }, B.Friends);
		Assert.Equal(new[] { "Aldric" }, FriendNames());
		Assert.Empty(Events(B));
		Assert.Equal("Brena;0;", Value(A, B, T.INVITATION_ACCEPTED));

		rows = Tavern("dev-A");
		Do(rows.Single().OkButtonClicked);
		Assert.Equal(new[] { B.PlayFabId }, A.Friends);
		Assert.Empty(Events(A));
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void RejectedAndCanceledRowsOnlyTellOrRemove()
	{
		TwoPlayers();
		Event(B, A, T.INVITATION_REQUEST);
		// Cancelling removes the request without making friends and tells A through an
		// INVITATION_REJECTED event.
		Do(Tavern("dev-B").Single().CancelButtonClicked);
		Assert.Empty(Events(B));
		Assert.Empty(B.Friends);
		Assert.Equal("Brena;0;", Value(A, B, T.INVITATION_REJECTED));

		A.Friends.Add(B.PlayFabId);
		Event(A, B, T.FRIENDSHIP_CANCELED);
		var rows = Tavern("dev-A");
		Assert.Equal(new[] { T.INVITATION_REJECTED, T.FRIENDSHIP_CANCELED }, rows.Select(r => r.EventType));
		// OK on the rejected note only removes the note, while OK on the canceled note also drops
		// B from A's friends.
		Do(rows[0].OkButtonClicked);
		Assert.Equal(new[] { B.PlayFabId }, A.Friends);
		Do(rows[1].OkButtonClicked);
		Assert.Empty(A.Friends);
		Assert.Empty(FriendNames());
		Assert.Empty(Events(A));
	}

	[Fact]
	public void GiftTakesMeatAndAddsToFriendsTotal()
	{
		TwoPlayers();
		// B already holds 10 coins received from A, so the gift adds to that total.
		Event(B, A, T.BUDDY_COINS_RECIEVED, 10);
		TestGame.Start("dev-A");
		Profile(B);
		// The seed makes the click's random outcome repeatable; here the gift takes 50 meat (80 to
		// 30), gives A 2 BC and raises B's received total from 10 to 15.
		UnityEngine.Random.InitState(0);
		TestGame.Run("click PlayerDeckInfo.SendBuddyCoins");
		Assert.Equal(30, Meat);
		Assert.Equal(2, A.VirtualCurrency["BC"]);
		Assert.Equal("Aldric;15;", Value(B, A, T.BUDDY_COINS_RECIEVED));
		// After one gift the button locks and the sent flag is set, and no video ad panel opens
		// with this seed.
		Assert.False(GUIManager.instance.PlayerDeckInfoWindow.SendBuddyCoins.interactable);
		Assert.True(PlayerManager.instance.BuddyCoinsAlreadySent);
		Assert.False(GUIManager.instance.VideoAdPanel.gameObject.activeSelf);
	}

	[Fact]
	public void GiftUnderItsMeatPriceDoesNothing()
	{
		// 49 is one below the 50 meat the gift costs above, so nothing is spent, sent or flagged.
		TwoPlayers("FO=49");
		TestGame.Start("dev-A");
		Profile(B);
		TestGame.Run("click PlayerDeckInfo.SendBuddyCoins");
		Assert.Equal(49, Meat);
		Assert.Equal(0, A.VirtualCurrency["BC"]);
		Assert.Empty(Events(B));
		Assert.False(PlayerManager.instance.BuddyCoinsAlreadySent);
	}

	[Fact]
	public void CardLordGiftWithAdOfferIsSentOnceAndNeverToOneself()
	{
		// A gems purchase date ten days ahead plus seed 14 gives the larger gift of 30 coins and
		// an ad offer that hides the profile while it is open.
		TwoPlayers("LastGemsPurchaseDate=" + DateTime.UtcNow.AddDays(10).Ticks);
		TestGame.Start("dev-A");
		PlayerDeckInfo profile = Profile(B);
		UnityEngine.Random.InitState(14);
		TestGame.Run("click PlayerDeckInfo.SendBuddyCoins");
		Assert.Equal("Aldric;30;", Value(B, A, T.BUDDY_COINS_RECIEVED));
		Assert.Equal(30, Meat);
		Assert.False(profile.gameObject.activeSelf);
		// Accepting the ad offer gives back the 50 meat and shows the profile again.
		TestGame.Run("call VideoAdPanel OkClicked");
		Assert.Equal(80, Meat);
		Assert.True(profile.gameObject.activeSelf);

		// A second send is refused: meat and the recorded 30 stay the same, and the button is
		// still locked when the profile is reopened.
		TestGame.Run("call PlayerDeckInfo SendBuddyCoinsClicked");
		Assert.False(Profile(B).SendBuddyCoins.interactable);
		Assert.Equal(80, Meat);
		Assert.Equal("Aldric;30;", Value(B, A, T.BUDDY_COINS_RECIEVED));
		// On a player's own profile both the gift and friend buttons are disabled.
		Profile(A);
		Assert.False(profile.SendBuddyCoins.interactable || profile.AddFriend_Button.interactable);
	}

	[Fact]
	public void ClaimRowPaysReceivedMinusClaimed()
	{
		TwoPlayers();
		Event(B, A, T.BUDDY_COINS_RECIEVED, 15);
		Event(B, A, T.BUDDY_COINS_CLAIMED, 5);
		var row = Tavern("dev-B").Single();
		// The row amount is received minus claimed: 15 - 5 = 10.
		Assert.Equal(10, row.Amount);
		Do(row.OkButtonClicked);
		Assert.Equal(10, B.VirtualCurrency["BC"]);
		// Claiming raises the claimed record to the received total, so a reopened tavern has
		// nothing left to claim.
		Assert.Equal("Aldric;15;", Value(B, A, T.BUDDY_COINS_CLAIMED));
		// The claimed amount reaches the effects state machine as text for display.
		Assert.Equal("10", GUIManager.instance.Effects_Flow.FsmVariables.FindFsmString("BuddyCoinsAmount").Value);
		Assert.Empty(Reopen());
		Assert.False(FriendsManager.instance.AnyBuddycoinsWaitingForClaim);
	}

	[Fact]
	public void ReferralRaisesCountAndPaysTheRewardReached()
	{
		// Both referral tests start with the same gems; at five the balance stays 20, so moving
		// the count from 1 to 2 here pays 20 gems and marks the first two rewards reached.
		TwoPlayers("FriendReferralReached=1");
		Event(A, B, T.REFERRAL_AWARDED);
		Do(Tavern("dev-A").Single().OkButtonClicked);
		Assert.Equal(2, PlayerManager.instance.FriendReferralReached);
		Assert.Equal(40, A.VirtualCurrency["GE"]);
		Assert.Equal(new[] { true, true, false, false, false }, FriendsManager.instance.ReferalRewards.Select(r => r.Reached_GO.activeSelf));
		Assert.Empty(Events(A));
	}

	[Fact]
	public void ReferralAtFiveOnlyDeletesTheEvent()
	{
		// At five the count and the gems stay as they are, and only the event row is deleted.
		TwoPlayers("FriendReferralReached=5");
		Event(A, B, T.REFERRAL_AWARDED);
		Do(Tavern("dev-A").Single().OkButtonClicked);
		Assert.Equal(5, PlayerManager.instance.FriendReferralReached);
		Assert.Equal(20, A.VirtualCurrency["GE"]);
		Assert.Empty(Events(A));
	}

	[Fact]
	public void ListRowsOpenTheProfileOfTheirPlayer()
	{
		// B is A's friend, in A's guild, speaks in its chat and is in the hall of fame.
		TwoPlayers();
		string a = A.PlayFabId, b = B.PlayFabId;
		A.Friends.Add(b);
		B.Statistics["ParagonLevel"] = 1;
		// The connections group maps both players to A's guild, and the guild group holds B's name
		// and donation records.
		TestGame.Group("GuildConnections_Shared", "", a + "=" + a, b + "=" + a);
		TestGame.Group(a + "_guild", a + " " + b, "Name_" + b + "=Brena", "Donate_" + b + "=0");
		ChatServer.Current = new ChatServer();
		Tavern("dev-A");
		ChatServer.Current.Publish(b, a, "0;hi");
		TestGame.Run("call GuildManager GoToGuildClicked");
		TestGame.Run("click MM_HallOfFame");
		PlayerDeckInfo profile = GUIManager.instance.PlayerDeckInfoWindow;
		// Each pair names a row object to click and whether the profile should be flagged as
		// opened from the guild; only the guild member row sets that flag.
		foreach (var (row, guild) in new[] { ("FriendEntry(Clone)", false), ("Chat_Entry_1", false), ("GuildMember_" + b, true), ("HallOfFame_Entry(Clone)", false) })
		{
			// Hiding the window and clearing its ID and name first makes each row fill them in
			// again by itself.
			profile.gameObject.SetActive(false);
			profile.PlayerID = profile.PlayerName_Text.text = null;
			TestGame.Run("call " + row + " ButtonClicked");
			Assert.True(profile.gameObject.activeSelf);
			Assert.Equal((B.PlayFabId, "Brena", guild), (profile.PlayerID, profile.PlayerName_Text.text, profile.FromGuild));
			Assert.Equal(new[] { 21, 33, 40 }, profile.DeckIDs);
			// B's deck 21;33;40 fills three slots, and the fourth stays hidden.
			Assert.Equal(new[] { true, true, true, false }, profile.DeckCards.Take(4).Select(d => d.gameObject.activeSelf));
			Assert.Equal(CardManager.ALL_CARDS.WARRIOR_LVL_0, profile.DeckCards[0].Card_ID);
		}
	}

	[Fact]
	public void InviteOnlyToNonFriendsAndCancelSendsNothing()
	{
		TwoPlayers();
		PlayFabPlayer c = Named(null, "Cedric");
		A.Friends.Add(B.PlayFabId);
		Tavern("dev-A");
		// B is already a friend, so the button is disabled, and calling its handler directly opens
		// no request window either.
		Assert.False(Profile(B).AddFriend_Button.interactable);
		TestGame.Run("call PlayerDeckInfo AddFriendClicked");
		Assert.False(FriendsManager.instance.SendFriendshipRequestWindow.gameObject.activeSelf);
		// Cedric has no saved deck, and his profile shows the IDs 5, 12, 13 and 19.
		Assert.Equal(new[] { 5, 12, 13, 19 }, Profile(c).DeckIDs);
		TestGame.Run("click PlayerDeckInfo.AddFriend_Button");
		Assert.Equal("SendFriendshipRequestPanel.Message_Text = Send friendship invitation to <color=\"white\">Cedric</color>?", TestGame.Run("get SendFriendshipRequestPanel.Message_Text"));
		TestGame.Run("click Cancel_Button");
		Assert.False(FriendsManager.instance.SendFriendshipRequestWindow.gameObject.activeSelf);
		// Cancel writes nothing to either player's group.
		Assert.Empty(Events(B).Concat(Events(c)));
	}

	[Fact]
	public void TestNotificationGoesToThePlayerThroughCloudScript()
	{
		TwoPlayers();
		TestGame.Start("dev-A");
		// The test notification goes through the SendPushNotification cloud script to the caller's
		// own ID, and that ID also appears in the JSON parameters.
		TestGame.Run("call FriendsManager SendButtonClicked");
		CloudScriptCall call = TestGame.Server.CloudScriptCalls.Last();
		Assert.Equal(("SendPushNotification", A.PlayFabId), (call.FunctionName, call.PlayFabId));
		Assert.Contains("\"PlayFabId\":\"" + A.PlayFabId + "\"", call.FunctionParameter);
	}
}
