using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;
using BrivaVia;

/// <summary>
/// The player's state. The currencies live on the server: gold, gems and meat are the
/// CurrencyManager's Gold, Gems and Food, dust, tickets and buddy coins this object's own Currency
/// components. A currency property reads the local amount and its setter changes only the local
/// amount; Add*/Sub* go to the server and the local amount then follows the returned balance, so a
/// local "-=" before a Sub* is not a second charge.
/// </summary>
public class PlayerManager : MonoBehaviour, IPlayFabLoginParticipantInventory
{
    private static PlayerManager _instance;
    public static PlayerManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerManager>();
            }
            return _instance;
        }
    }

    // PROFILE
    public string Name = string.Empty;
    public int Level = 1;
    public int EXP_PER_LEVEL = 100;
    public int ParagonLevel;
    public float ParagonCardMultiplier = 0.05f;
    public int CrusadeReached;
    public int MaxMapLevel_reached = 1;
    public bool IsTutorialDone;
    public bool IsCardLordStatusActive;
    public long LastGemsPurchaseDate;
    public bool AlreadyMadePurchase;
    public bool Already5GemsDraw;
    public float BonusGems = 1f;
    public string BonusGemsDesc = string.Empty;
    public List<int> OneTimeInapps = new List<int> { 0, 0, 0, 0, 0, 0 };

    private int exp;
    /// <summary>
    /// Experience past ExpMax raises Level (as often as it covers) and shows the new-level reward.
    /// </summary>
    public int Exp
    {
        get { return exp; }
        set
        {
            exp = value;
            while (exp >= ExpMax)
            {
                exp -= ExpMax;
                Level++;
                GUIManager.instance.ShowNewLevelReward();
            }
        }
    }
    public int ExpMax { get { return Level * EXP_PER_LEVEL; } }

    // CURRENCIES ("DU", "TI", "BC", set in the scene)
    public Currency Dust_Currency;
    public Currency Ticket_Currency;
    public Currency BuddyCoins_Currency;

    public int Gold { get { return Lantelin.Currency.Gold.Amount; } set { Lantelin.Currency.Gold._SetAmount(value); } }
    public int Diamonds { get { return Lantelin.Currency.Gems.Amount; } set { Lantelin.Currency.Gems._SetAmount(value); } }
    public int Meat { get { return Lantelin.Currency.Food.Amount; } set { Lantelin.Currency.Food._SetAmount(value); } }
    public int Dust { get { return Dust_Currency.Amount; } set { Dust_Currency._SetAmount(value); } }
    public int Ticket { get { return Ticket_Currency.Amount; } set { Ticket_Currency._SetAmount(value); } }
    public int BuddyCoins { get { return BuddyCoins_Currency.Amount; } set { BuddyCoins_Currency._SetAmount(value); } }

    public int TicketShards;
    public bool BuddyCoinsAlreadySent;
    public int FriendReferralReached;
    public int Shards_Rare, Shards_Epic, Shards_Legendary, Shards_Mythical, Shards_Primal;

    // CARDS (loaded with the player; a new one gets PlayfabManager.NEW_PLAYER_DECK)
    public List<int> PlayerCards_All = new List<int>();
    public List<int> PlayerCards_Deck = new List<int>();
    public List<int> EnemyCards_Deck = new List<int>();
    public int MAX_DECK_SIZE = 8;

    // HEIRLOOM
    public int HeirloomBidAmount;
    public int HeirloomCardID;
    public Dictionary<int, string> Heirloom_CardID_DisplayName = new Dictionary<int, string>();
    public Dictionary<int, string> Heirloom_CardID_PatronID = new Dictionary<int, string>();

    // DAILY TASKS
    public int MAX_DAILY_PROGRESS_COLLECT_TRIBUTE = 5;
    public int MAX_DAILY_PROGRESS_DRAW_CARDS = 5;
    public int MAX_DAILY_PROGRESS_UPGRADE_CREATURE = 3;
    public bool DailyTaskAvailable_CollectTribute = true;
    public bool DailyTaskAvailable_DrawCard = true;
    public bool DailyTaskAvailable_Upgrade = true;
    public int DailyTaskProgress_CollectTribute;
    public int DailyTaskProgress_DrawCards;
    public int DailyTaskProgress_UpgradeCreature;

    public int Signup_Day;
    public bool IsCollectable_Singup_Day = true;
    public bool IsDungeonForFree = true;
    public bool FreeSpinAvailable = true;
    public int SPIN_PRICE = 50;

    // GEM TASKS
    public int GemReward_Progress_DUNGEON_WIN;
    public int GemReward_Progress_GEM_SPEND;
    public bool GemReward_Available_LOGIN_REWARD = true;
    public bool GemReward_Available_GEM_SPEND_100 = true, GemReward_Available_GEM_SPEND_500 = true, GemReward_Available_GEM_SPEND_1000 = true,
        GemReward_Available_GEM_SPEND_5000 = true, GemReward_Available_GEM_SPEND_20000 = true;
    public bool GemReward_Available_REACH_LEVEL_5 = true, GemReward_Available_REACH_LEVEL_10 = true, GemReward_Available_REACH_LEVEL_15 = true,
        GemReward_Available_REACH_LEVEL_20 = true, GemReward_Available_REACH_LEVEL_25 = true, GemReward_Available_REACH_LEVEL_30 = true;
    public bool GemReward_Available_REACH_LEVEL_MAP_5 = true, GemReward_Available_REACH_LEVEL_MAP_10 = true, GemReward_Available_REACH_LEVEL_MAP_20 = true,
        GemReward_Available_REACH_LEVEL_MAP_40 = true, GemReward_Available_REACH_LEVEL_MAP_60 = true;
    public bool GemReward_Available_DUNGEON_WIN_1 = true, GemReward_Available_DUNGEON_WIN_10 = true, GemReward_Available_DUNGEON_WIN_30 = true,
        GemReward_Available_DUNGEON_WIN_100 = true;

    /// <summary>
    /// The CurrencyManager, an earlier participant, has taken gold, gems and meat from the same answer.
    /// </summary>
    public void InventoryReceived(GetUserInventoryResult result)
    {
        foreach (Currency currency in new[] { Dust_Currency, Ticket_Currency, BuddyCoins_Currency })
        {
            int amount;
            if (result.VirtualCurrency.TryGetValue(currency.virtualCurrencyName, out amount))
                currency._SetAmount(amount);
        }
        BalancesReceived = true;
        PlayfabManager.instance.LoadPlayerWhenBalancesAreIn();
    }
    public bool BalancesReceived;

    public void AddGold(int amount) { Lantelin.Currency.Gold.AddCurrency(amount); }
    public void SubGold(int amount) { Lantelin.Currency.Gold.SubtractCurrency(amount); }
    public void AddGems(int amount) { Lantelin.Currency.Gems.AddCurrency(amount); }
    public void SubGems(int amount)
    {
        Lantelin.Currency.Gems.SubtractCurrency(amount, spent => { if (spent) GemReward_Progress_GEM_SPEND += amount; });
    }
    public void AddMeat(int amount) { Lantelin.Currency.Food.AddCurrency(amount); }
    public void SubMeat(int amount) { Lantelin.Currency.Food.SubtractCurrency(amount); }
    public void AddDust(int amount) { Dust_Currency.AddCurrency(amount); }
    public void SubDust(int amount) { Dust_Currency.SubtractCurrency(amount); }
    public void AddTicket(int amount) { Ticket_Currency.AddCurrency(amount); }
    public void SubTicket(int amount) { Ticket_Currency.SubtractCurrency(amount); }
    public void AddBuddyCoins(int amount) { BuddyCoins_Currency.AddCurrency(amount); }
    public void SubBuddyCoins(int amount) { BuddyCoins_Currency.SubtractCurrency(amount); }

    public void AddRareShards(int amount) { Shards_Rare += amount; }
    public void AddEpicShards(int amount) { Shards_Epic += amount; }
    public void AddLegendaryShards(int amount) { Shards_Legendary += amount; }
    public void AddMythicalShards(int amount) { Shards_Mythical += amount; }
    public void AddPrimalShards(int amount) { Shards_Primal += amount; }

    /// <summary>
    /// A six-sided die: true when it shows one of the first n faces (n of 6).
    /// </summary>
    public bool RollDice(int n)
    {
        return Random.Range(0, 6) < n;
    }

    /// <summary>
    /// The card goes into the deck only where the deck has room; the caller has already added it
    /// to PlayerCards_All.
    /// </summary>
    public void AddCardToPlayerDeck(CardManager.ALL_CARDS card_ID)
    {
        if (PlayerCards_Deck.Count < MAX_DECK_SIZE)
            PlayerCards_Deck.Add((int)card_ID);
    }

    /// <summary>
    /// Fills one free deck place with a random owned copy that is not in the deck yet.
    /// </summary>
    public void AddRandomCardToPlayerDeckFromHisCards(bool alsoSaveImmediately)
    {
        List<int> notInDeck = GetAllCardsExceptSpecified(PlayerCards_Deck);
        if (PlayerCards_Deck.Count < MAX_DECK_SIZE && notInDeck.Count > 0)
            PlayerCards_Deck.Add(notInDeck[Random.Range(0, notInDeck.Count)]);
        if (alsoSaveImmediately)
            PlayfabManager.instance.SaveCards();
    }

    /// <summary>
    /// The whole collection less one copy per listed id: [5,5,5,7] except [5,5] gives [5,7].
    /// </summary>
    public List<int> GetAllCardsExceptSpecified(List<int> except)
    {
        List<int> cards = new List<int>(PlayerCards_All);
        foreach (int id in except)
            cards.Remove(id);
        return cards;
    }
}
