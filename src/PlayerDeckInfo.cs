/*
 * Shows the deck of a chosen player and offers a buddy coin gift and a friendship invitation.
 * PlayerSelected stores the player, sets both buttons, hides the old deck, opens the window and
 * asks PlayFab for that player's "PlayerCards_Deck" data. The answer arrives later in
 * DeckReceived, which fills DeckIDs and redraws the cards through ShowDeck. The click handlers
 * check the button conditions again before calling FriendsManager.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile window of a player picked from a list (friends, guild, chat, hall of fame): the player's
/// public deck, a buddy coin gift and a friendship invitation.
/// </summary>
public class PlayerDeckInfo : MonoBehaviour
{
    public Button SendBuddyCoins;
    public Button AddFriend_Button;
    public Text PlayerName_Text;
    public string PlayerID;
    public string PlayerName;
    public bool FromGuild;
    public List<int> DeckIDs = new List<int>();
    public List<Card> DeckCards = new List<Card>();

    bool IsMe
    {
        get { return PlayerID == PlayfabManager.instance.PlayfabID; }
    }

    public void PlayerSelected(string playerID, string playerName, bool fromGuild)
    {
        PlayerID = playerID;
        PlayerName = playerName;
        FromGuild = fromGuild;
        PlayerName_Text.text = playerName;
        // Both buttons are off for the player's own profile, and each is also off once its action
        // is already done.
        SendBuddyCoins.interactable = !IsMe && !PlayerManager.instance.BuddyCoinsAlreadySent;
        AddFriend_Button.interactable = !IsMe && !FriendsManager.instance.IsPlayerFriend(playerID);
        // Clearing the ids before ShowDeck hides every card place, so the previous player's deck
        // is not shown while the request is pending.
        DeckIDs.Clear();
        ShowDeck();
        gameObject.SetActive(true);
        PlayFabClientAPI.GetUserData(new GetUserDataRequest { PlayFabId = playerID, Keys = new List<string>() { "PlayerCards_Deck" } }, DeckReceived, PlayfabManager.instance.OnPlayFabError);
    }

    /// <summary>
    /// A player who never saved a deck plays the starting one, as Admin.GetOponentDeck reads it.
    /// </summary>
    void DeckReceived(GetUserDataResult result)
    {
        UserDataRecord deck;
        PlayfabManager.LoadIDs(DeckIDs, result.Data.TryGetValue("PlayerCards_Deck", out deck) ? deck.Value : PlayfabManager.NEW_PLAYER_DECK);
        ShowDeck();
    }

    void ShowDeck()
    {
        for (int i = 0; i < DeckCards.Count; i++)
        {
            // Places past the deck's length are hidden; with 8 places and 5 ids, places 5 to 7 are
            // hidden.
            bool used = i < DeckIDs.Count;
            DeckCards[i].MyGO.SetActive(used);
            if (used)
            {
                DeckCards[i].OwnerPlayfaID = PlayerID;
                DeckCards[i].Card_ID_by_INT = DeckIDs[i];
            }
        }
    }

    public void SendBuddyCoinsClicked()
    {
        // These conditions are read again here because they may have changed after PlayerSelected
        // set the button.
        if (!IsMe && !PlayerManager.instance.BuddyCoinsAlreadySent)
        {
            FriendsManager.instance.SendBuddyCoinsGift(PlayerID);
        }
    }

    public void AddFriendClicked()
    {
        if (!IsMe && !FriendsManager.instance.IsPlayerFriend(PlayerID))
        {
            FriendsManager.instance.SendFriendshipRequestWindow.Open(PlayerID, PlayerName);
        }
    }
}
