/*
 * Logs the player in through Lantelin's login, loads his saved state from PlayFab user data into
 * PlayerManager, MapManager, GUIManager and FriendsManager, and writes it back in separate groups
 * of keys. Loading needs two answers: UserDataReceived keeps the user data and
 * PlayerManager.InventoryReceived marks the balances, and whichever arrives second makes
 * LoadPlayerWhenBalancesAreIn call LoadPlayer. Most requests share OnPlayFabError, and
 * SaveUserData shows SavingScreen until its callback or that handler hides it. The playerLoaded
 * flag gates the pause and quit save and the direct display of news. Friend events are records in
 * per-player shared groups, written by key and read back by FriendsManager.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using BrivaVia;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The start and the player's save: logs in through Lantelin's login as a title and user participant,
/// loads the player from user data, saves it back, and the friend, heirloom and gift calls.
/// </summary>
public partial class PlayfabManager
{
    /// <summary>
    /// Lazy lookup: the first access that finds an object in the scene caches it; while none is
    /// found, FindObjectOfType runs again on every access and null is returned.
    /// </summary>
    static PlayfabManager _instance;
    public static PlayfabManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayfabManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Used to name this player's friends events group and in the ban messages.
    /// </summary>
    public string PlayfabID;
    /// <summary>
    /// Shown while a request is pending; the request's callback or OnPlayFabError hides it again.
    /// </summary>
    public GameObject SavingScreen;
    public string PhotonAuthToken;
    public TitleNewsItem News;

    /// <summary>
    /// Same "id;" form that LoadIDs reads. LoadPlayer uses it as a new player's deck and, through
    /// the collection's fallback to the deck, as his whole collection.
    /// </summary>
    public const string NEW_PLAYER_DECK = "5;12;13;19";
    /// <summary>
    /// False until LoadPlayer has run. Before that PlayerManager still holds its defaults, so
    /// SavePlayer would write them over the saved player; GetTitleNewsCallback also waits on it.
    /// </summary>
    bool playerLoaded;

    void Start()
    {
        // As title and user participant this object receives the login's title data and user data
        // through TitleDataReceived and UserDataReceived.
        Lantelin.Account.Login.AddLoginParticipantTitle(this);
        Lantelin.Account.Login.AddLoginParticipantUser(this);
        // The pack buttons follow the balances they are bought with.
        foreach (Currency currency in new[] { Lantelin.Currency.Gold, Lantelin.Currency.Gems, PlayerManager.instance.Ticket_Currency })
            currency.CurrencyChanged += GUIManager.instance.RefreshAvailabilityOfPackButtons;
        // LoginSuccess only logs the status flags and reacts to a soft ban.
        Lantelin.Account.Login.OnLoginSuccessEvent += LoginSuccess;
        Lantelin.Account.Login.OnLoginFailEvent += (message) => Debug.Log(message);
        // The message is ignored; the banned window is given this player's PlayFab id instead.
        Lantelin.Account.Login.OnAccountBannedEvent += (message) => GUIManager.instance.ShowBannedMessage(PlayfabID);
        Lantelin.Account.Login.Login();
        // After Login, whose first step registers the CurrencyManager: the player's balances are all in when he hears them.
        Lantelin.Account.Login.AddLoginParticipantInventory(PlayerManager.instance);
    }

    /// <summary>
    /// Only SOFT_BANNED changes anything; the version and single-login flags are logged and nothing
    /// else.
    /// </summary>
    void LoginSuccess(LOGIN_STAUS status)
    {
        Debug.Log("Login done - version ok: " + status.VERSION_OK + ", single login: " + status.MULTIPLE_LOGIN_DETECTION_OK + ", soft banned: " + status.SOFT_BANNED);
        if (status.SOFT_BANNED)
        {
            GUIManager.instance.ShowAtuoBannedMessage(PlayfabID);
        }
    }

    /// <summary>
    /// Shared failure handler: it hides SavingScreen so a failed request does not leave it up. An
    /// AccountBanned error shows the same banned window as the login's ban event.
    /// </summary>
    public void OnPlayFabError(PlayFabError error)
    {
        SavingScreen.SetActive(false);
        Debug.Log("PlayFab error: " + error.Error + " ErrorMessage: " + error.ErrorMessage + " HttpCode: " + error.HttpCode);
        if (error.Error == PlayFabErrorCode.AccountBanned)
        {
            GUIManager.instance.ShowBannedMessage(PlayfabID);
        }
    }

    // ---------------- Title data ----------------

    public List<string> GetTitleDataKeys()
    {
        // The login asks the title data for these keys; TitleDataReceived reads the same three
        // names.
        return new List<string>() { "BonusGems", "BonusGemsDesc", "Heirloom_CardID" };
    }

    /// <summary>
    /// Each key is optional, and a missing one keeps PlayerManager's default, such as BonusGems 1.
    /// Parsing throws on a value that is not a number.
    /// </summary>
    public void TitleDataReceived(GetTitleDataResult result)
    {
        string value;
        if (result.Data.TryGetValue("BonusGems", out value))
        {
            // InvariantCulture reads "1.5" as one and a half even where the device's culture uses
            // a decimal comma.
            PlayerManager.instance.BonusGems = float.Parse(value, CultureInfo.InvariantCulture);
        }
        if (result.Data.TryGetValue("BonusGemsDesc", out value))
        {
            PlayerManager.instance.BonusGemsDesc = value;
        }
        if (result.Data.TryGetValue("Heirloom_CardID", out value))
        {
            PlayerManager.instance.HeirloomCardID = int.Parse(value);
        }
        // One news item is asked for. The patrons are fetched at the same time, independently of
        // the news answer.
        PlayFabClientAPI.GetTitleNews(new GetTitleNewsRequest { Count = 1 }, GetTitleNewsCallback, OnPlayFabError);
        GetPatrons();
    }

    /// <summary>
    /// Only the item is stored when the player is not loaded yet; LoadPlayer shows it at its end,
    /// so the news appears whichever answer comes first.
    /// </summary>
    private void GetTitleNewsCallback(GetTitleNewsResult result)
    {
        if (result.News.Count > 0)
        {
            News = result.News[0];
            if (playerLoaded)
            {
                GUIManager.instance.ShowNews();
            }
        }
    }

    // ---------------- The player ----------------

    /// <summary>
    /// PlayerManager's fields kept in user data, each under its own name, saved together on pause and quit.
    /// A flag is kept as "1"/"0", a list as "id;id;".
    /// </summary>
    static Dictionary<string, string> SavedPlayer()
    {
        // One key per field, all written in a single request. Currencies, cards, map, wheel,
        // bazaar and souvenirs are not here: they have their own saves or live on the server. Each
        // key must match the name LoadSavedPlayer reads, or the value is saved but never restored.
        PlayerManager p = PlayerManager.instance;
        return new Dictionary<string, string>()
        {
            {"Name", p.Name},
            {"Level", p.Level.ToString()},
            {"Exp", p.Exp.ToString()},
            {"ParagonLevel", p.ParagonLevel.ToString()},
            {"CrusadeReached", p.CrusadeReached.ToString()},
            {"MaxMapLevel_reached", p.MaxMapLevel_reached.ToString()},
            {"IsTutorialDone", Flag(p.IsTutorialDone)},
            {"LastGemsPurchaseDate", p.LastGemsPurchaseDate.ToString()},
            {"AlreadyMadePurchase", Flag(p.AlreadyMadePurchase)},
            {"Already5GemsDraw", Flag(p.Already5GemsDraw)},
            {"OneTimeInapps", IDs(p.OneTimeInapps)},
            {"TicketShards", p.TicketShards.ToString()},
            {"Shards_Rare", p.Shards_Rare.ToString()},
            {"Shards_Epic", p.Shards_Epic.ToString()},
            {"Shards_Legendary", p.Shards_Legendary.ToString()},
            {"Shards_Mythical", p.Shards_Mythical.ToString()},
            {"Shards_Primal", p.Shards_Primal.ToString()},
            {"BuddyCoinsAlreadySent", Flag(p.BuddyCoinsAlreadySent)},
            {"FriendReferralReached", p.FriendReferralReached.ToString()},
            {"HeirloomBidAmount", p.HeirloomBidAmount.ToString()},
            {"DailyTaskAvailable_CollectTribute", Flag(p.DailyTaskAvailable_CollectTribute)},
            {"DailyTaskAvailable_DrawCard", Flag(p.DailyTaskAvailable_DrawCard)},
            {"DailyTaskAvailable_Upgrade", Flag(p.DailyTaskAvailable_Upgrade)},
            {"DailyTaskProgress_CollectTribute", p.DailyTaskProgress_CollectTribute.ToString()},
            {"DailyTaskProgress_DrawCards", p.DailyTaskProgress_DrawCards.ToString()},
            {"DailyTaskProgress_UpgradeCreature", p.DailyTaskProgress_UpgradeCreature.ToString()},
            {"Signup_Day", p.Signup_Day.ToString()},
            {"IsCollectable_Singup_Day", Flag(p.IsCollectable_Singup_Day)},
            {"IsDungeonForFree", Flag(p.IsDungeonForFree)},
            {"FreeSpinAvailable", Flag(p.FreeSpinAvailable)},
            {"GemReward_Progress_DUNGEON_WIN", p.GemReward_Progress_DUNGEON_WIN.ToString()},
            {"GemReward_Progress_GEM_SPEND", p.GemReward_Progress_GEM_SPEND.ToString()},
            {"GemReward_Available_REACH_LEVEL_MAP_5", Flag(p.GemReward_Available_REACH_LEVEL_MAP_5)},
            {"GemReward_Available_REACH_LEVEL_MAP_10", Flag(p.GemReward_Available_REACH_LEVEL_MAP_10)},
            {"GemReward_Available_REACH_LEVEL_MAP_20", Flag(p.GemReward_Available_REACH_LEVEL_MAP_20)},
            {"GemReward_Available_REACH_LEVEL_MAP_40", Flag(p.GemReward_Available_REACH_LEVEL_MAP_40)},
            {"GemReward_Available_REACH_LEVEL_MAP_60", Flag(p.GemReward_Available_REACH_LEVEL_MAP_60)},
            {"GemReward_Available_REACH_LEVEL_5", Flag(p.GemReward_Available_REACH_LEVEL_5)},
            {"GemReward_Available_REACH_LEVEL_10", Flag(p.GemReward_Available_REACH_LEVEL_10)},
            {"GemReward_Available_REACH_LEVEL_15", Flag(p.GemReward_Available_REACH_LEVEL_15)},
            {"GemReward_Available_REACH_LEVEL_20", Flag(p.GemReward_Available_REACH_LEVEL_20)},
            {"GemReward_Available_REACH_LEVEL_25", Flag(p.GemReward_Available_REACH_LEVEL_25)},
            {"GemReward_Available_REACH_LEVEL_30", Flag(p.GemReward_Available_REACH_LEVEL_30)},
            {"GemReward_Available_LOGIN_REWARD", Flag(p.GemReward_Available_LOGIN_REWARD)},
            {"GemReward_Available_GEM_SPEND_100", Flag(p.GemReward_Available_GEM_SPEND_100)},
            {"GemReward_Available_GEM_SPEND_500", Flag(p.GemReward_Available_GEM_SPEND_500)},
            {"GemReward_Available_GEM_SPEND_1000", Flag(p.GemReward_Available_GEM_SPEND_1000)},
            {"GemReward_Available_GEM_SPEND_5000", Flag(p.GemReward_Available_GEM_SPEND_5000)},
            {"GemReward_Available_GEM_SPEND_20000", Flag(p.GemReward_Available_GEM_SPEND_20000)},
            {"GemReward_Available_DUNGEON_WIN_1", Flag(p.GemReward_Available_DUNGEON_WIN_1)},
            {"GemReward_Available_DUNGEON_WIN_10", Flag(p.GemReward_Available_DUNGEON_WIN_10)},
            {"GemReward_Available_DUNGEON_WIN_30", Flag(p.GemReward_Available_DUNGEON_WIN_30)},
            {"GemReward_Available_DUNGEON_WIN_100", Flag(p.GemReward_Available_DUNGEON_WIN_100)},
        };
    }

    /// <summary>
    /// The saved fields back from user data; a field not saved yet keeps PlayerManager's default
    /// (Level before Exp: experience past ExpMax raises the level).
    /// </summary>
    static void LoadSavedPlayer(GetUserDataResult result)
    {
        PlayerManager p = PlayerManager.instance;
        p.Name = Get(result, "Name", p.Name);
        // Level must be in place first. Saved Level 3 and Exp 250: ExpMax is 300 and 250 stays.
        // Loading Exp first at the default Level 1 would give 250 >= 100, so exp 150 and Level 2,
        // then stop at ExpMax 200, show a level reward and leave exp at 150 once Level is set to
        // 3.
        p.Level = LoadInt(result, "Level", p.Level);
        p.Exp = LoadInt(result, "Exp", p.Exp);
        p.ParagonLevel = LoadInt(result, "ParagonLevel", p.ParagonLevel);
        p.CrusadeReached = LoadInt(result, "CrusadeReached", p.CrusadeReached);
        p.MaxMapLevel_reached = LoadInt(result, "MaxMapLevel_reached", p.MaxMapLevel_reached);
        p.IsTutorialDone = LoadFlag(result, "IsTutorialDone", p.IsTutorialDone);
        // Stored as DateTime ticks; LoadPlayer turns them into a moment with new DateTime(ticks).
        // The default 0 restores as 0.
        p.LastGemsPurchaseDate = long.Parse(Get(result, "LastGemsPurchaseDate", p.LastGemsPurchaseDate.ToString()));
        p.AlreadyMadePurchase = LoadFlag(result, "AlreadyMadePurchase", p.AlreadyMadePurchase);
        p.Already5GemsDraw = LoadFlag(result, "Already5GemsDraw", p.Already5GemsDraw);
        // Filled in place into the existing list. The fallback is the current list written out, so
        // a missing key leaves its six zeros.
        LoadIDs(p.OneTimeInapps, Get(result, "OneTimeInapps", IDs(p.OneTimeInapps)));
        p.TicketShards = LoadInt(result, "TicketShards", p.TicketShards);
        p.Shards_Rare = LoadInt(result, "Shards_Rare", p.Shards_Rare);
        p.Shards_Epic = LoadInt(result, "Shards_Epic", p.Shards_Epic);
        p.Shards_Legendary = LoadInt(result, "Shards_Legendary", p.Shards_Legendary);
        p.Shards_Mythical = LoadInt(result, "Shards_Mythical", p.Shards_Mythical);
        p.Shards_Primal = LoadInt(result, "Shards_Primal", p.Shards_Primal);
        p.BuddyCoinsAlreadySent = LoadFlag(result, "BuddyCoinsAlreadySent", p.BuddyCoinsAlreadySent);
        p.FriendReferralReached = LoadInt(result, "FriendReferralReached", p.FriendReferralReached);
        p.HeirloomBidAmount = LoadInt(result, "HeirloomBidAmount", p.HeirloomBidAmount);
        p.DailyTaskAvailable_CollectTribute = LoadFlag(result, "DailyTaskAvailable_CollectTribute", p.DailyTaskAvailable_CollectTribute);
        p.DailyTaskAvailable_DrawCard = LoadFlag(result, "DailyTaskAvailable_DrawCard", p.DailyTaskAvailable_DrawCard);
        p.DailyTaskAvailable_Upgrade = LoadFlag(result, "DailyTaskAvailable_Upgrade", p.DailyTaskAvailable_Upgrade);
        p.DailyTaskProgress_CollectTribute = LoadInt(result, "DailyTaskProgress_CollectTribute", p.DailyTaskProgress_CollectTribute);
        p.DailyTaskProgress_DrawCards = LoadInt(result, "DailyTaskProgress_DrawCards", p.DailyTaskProgress_DrawCards);
        p.DailyTaskProgress_UpgradeCreature = LoadInt(result, "DailyTaskProgress_UpgradeCreature", p.DailyTaskProgress_UpgradeCreature);
        p.Signup_Day = LoadInt(result, "Signup_Day", p.Signup_Day);
        p.IsCollectable_Singup_Day = LoadFlag(result, "IsCollectable_Singup_Day", p.IsCollectable_Singup_Day);
        p.IsDungeonForFree = LoadFlag(result, "IsDungeonForFree", p.IsDungeonForFree);
        p.FreeSpinAvailable = LoadFlag(result, "FreeSpinAvailable", p.FreeSpinAvailable);
        p.GemReward_Progress_DUNGEON_WIN = LoadInt(result, "GemReward_Progress_DUNGEON_WIN", p.GemReward_Progress_DUNGEON_WIN);
        p.GemReward_Progress_GEM_SPEND = LoadInt(result, "GemReward_Progress_GEM_SPEND", p.GemReward_Progress_GEM_SPEND);
        p.GemReward_Available_REACH_LEVEL_MAP_5 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_MAP_5", p.GemReward_Available_REACH_LEVEL_MAP_5);
        p.GemReward_Available_REACH_LEVEL_MAP_10 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_MAP_10", p.GemReward_Available_REACH_LEVEL_MAP_10);
        p.GemReward_Available_REACH_LEVEL_MAP_20 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_MAP_20", p.GemReward_Available_REACH_LEVEL_MAP_20);
        p.GemReward_Available_REACH_LEVEL_MAP_40 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_MAP_40", p.GemReward_Available_REACH_LEVEL_MAP_40);
        p.GemReward_Available_REACH_LEVEL_MAP_60 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_MAP_60", p.GemReward_Available_REACH_LEVEL_MAP_60);
        p.GemReward_Available_REACH_LEVEL_5 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_5", p.GemReward_Available_REACH_LEVEL_5);
        p.GemReward_Available_REACH_LEVEL_10 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_10", p.GemReward_Available_REACH_LEVEL_10);
        p.GemReward_Available_REACH_LEVEL_15 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_15", p.GemReward_Available_REACH_LEVEL_15);
        p.GemReward_Available_REACH_LEVEL_20 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_20", p.GemReward_Available_REACH_LEVEL_20);
        p.GemReward_Available_REACH_LEVEL_25 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_25", p.GemReward_Available_REACH_LEVEL_25);
        p.GemReward_Available_REACH_LEVEL_30 = LoadFlag(result, "GemReward_Available_REACH_LEVEL_30", p.GemReward_Available_REACH_LEVEL_30);
        p.GemReward_Available_LOGIN_REWARD = LoadFlag(result, "GemReward_Available_LOGIN_REWARD", p.GemReward_Available_LOGIN_REWARD);
        p.GemReward_Available_GEM_SPEND_100 = LoadFlag(result, "GemReward_Available_GEM_SPEND_100", p.GemReward_Available_GEM_SPEND_100);
        p.GemReward_Available_GEM_SPEND_500 = LoadFlag(result, "GemReward_Available_GEM_SPEND_500", p.GemReward_Available_GEM_SPEND_500);
        p.GemReward_Available_GEM_SPEND_1000 = LoadFlag(result, "GemReward_Available_GEM_SPEND_1000", p.GemReward_Available_GEM_SPEND_1000);
        p.GemReward_Available_GEM_SPEND_5000 = LoadFlag(result, "GemReward_Available_GEM_SPEND_5000", p.GemReward_Available_GEM_SPEND_5000);
        p.GemReward_Available_GEM_SPEND_20000 = LoadFlag(result, "GemReward_Available_GEM_SPEND_20000", p.GemReward_Available_GEM_SPEND_20000);
        p.GemReward_Available_DUNGEON_WIN_1 = LoadFlag(result, "GemReward_Available_DUNGEON_WIN_1", p.GemReward_Available_DUNGEON_WIN_1);
        p.GemReward_Available_DUNGEON_WIN_10 = LoadFlag(result, "GemReward_Available_DUNGEON_WIN_10", p.GemReward_Available_DUNGEON_WIN_10);
        p.GemReward_Available_DUNGEON_WIN_30 = LoadFlag(result, "GemReward_Available_DUNGEON_WIN_30", p.GemReward_Available_DUNGEON_WIN_30);
        p.GemReward_Available_DUNGEON_WIN_100 = LoadFlag(result, "GemReward_Available_DUNGEON_WIN_100", p.GemReward_Available_DUNGEON_WIN_100);
    }

    /// <summary>
    /// The form every saved flag takes; LoadFlag reads it back.
    /// </summary>
    static string Flag(bool value)
    {
        return value ? "1" : "0";
    }

    /// <summary>
    /// Only "1" reads as true: a stored "0" or any other text gives false.
    /// </summary>
    static bool LoadFlag(GetUserDataResult result, string key, bool current)
    {
        return Get(result, key, Flag(current)) == "1";
    }

    /// <summary>
    /// int.Parse throws on text that is not a number, which would stop LoadSavedPlayer partway
    /// through its fields.
    /// </summary>
    static int LoadInt(GetUserDataResult result, string key, int current)
    {
        return int.Parse(Get(result, key, current.ToString()));
    }

    /// <summary>
    /// "id;id;" as the deck is kept.
    /// </summary>
    static string IDs(List<int> list)
    {
        // Every id is followed by ";": [5, 12] gives "5;12;", and an empty list gives an empty
        // string.
        string ids = string.Empty;
        foreach (int id in list)
        {
            ids += id + ";";
        }
        return ids;
    }

    /// <summary>
    /// The list is cleared and refilled rather than replaced, so any reference to it sees the
    /// loaded ids. PF_List splits the text and each item goes through int.Parse.
    /// </summary>
    public static void LoadIDs(List<int> list, string ids)
    {
        PF_List items = new PF_List();
        items.Items_string = ids;
        list.Clear();
        list.AddRange(items.GetItems_List().ConvertAll(int.Parse));
    }

    /// <summary>
    /// A key absent from the answer gives the fallback, which is how unsaved fields keep their
    /// defaults.
    /// </summary>
    static string Get(GetUserDataResult result, string key, string fallback)
    {
        UserDataRecord record;
        return result.Data.TryGetValue(key, out record) ? record.Value : fallback;
    }

    /// <summary>
    /// Holds the user data until the balances are in as well; LoadPlayer clears it again.
    /// </summary>
    GetUserDataResult userData;

    /// <summary>
    /// The player loads once both his user data and his balances (PlayerManager.InventoryReceived) are in.
    /// </summary>
    public void UserDataReceived(GetUserDataResult result)
    {
        // If the balances are already in this loads the player now; otherwise
        // PlayerManager.InventoryReceived calls LoadPlayerWhenBalancesAreIn later.
        userData = result;
        LoadPlayerWhenBalancesAreIn();
    }

    public void LoadPlayerWhenBalancesAreIn()
    {
        // Called from both answers, so the second one to arrive triggers the load and the first
        // returns without effect.
        if (userData != null && PlayerManager.instance.BalancesReceived)
            LoadPlayer(userData);
    }

    /// <summary>
    /// Loads the player (a new one keeps PlayerManager's defaults and gets the starting deck), the map,
    /// the wheel, the bazaar and the souvenirs, then refreshes the main menu.
    /// </summary>
    void LoadPlayer(GetUserDataResult result)
    {
        // Cleared first so a later LoadPlayerWhenBalancesAreIn finds no data and cannot load the
        // same answer twice.
        userData = null;
        PlayerManager player = PlayerManager.instance;
        // Decided before loading: only the absence of a saved deck marks a new player.
        bool newPlayer = !result.Data.ContainsKey("PlayerCards_Deck");
        LoadSavedPlayer(result);
        string deck = Get(result, "PlayerCards_Deck", NEW_PLAYER_DECK);
        LoadIDs(player.PlayerCards_Deck, deck);
        // Without a saved collection the deck string is used, so a new player owns exactly his
        // starting deck.
        LoadIDs(player.PlayerCards_All, Get(result, "PlayerCards_All", deck));
        // The stored ticks are compared as the moment the status ends: positive time left means
        // active. The default 0 is the year 1, so a new player is inactive, and an inactive status
        // leaves the texts as they are.
        TimeSpan cardLordLeft = new DateTime(player.LastGemsPurchaseDate) - Lantelin.ServerTime.GetSoftServerTime();
        player.IsCardLordStatusActive = cardLordLeft.Ticks > 0;
        if (player.IsCardLordStatusActive)
        {
            GUIManager.instance.CardLordStatus_Text.text = "Active";
            GUIManager.instance.CardLordStatus_Text.color = Color.green;
            GUIManager.instance.CardLordStatus_DaysLeft_Text.gameObject.SetActive(true);
            // The days are rounded up: 2.3 days left shows "3 Days Left".
            GUIManager.instance.CardLordStatus_DaysLeft_Text.text = Math.Ceiling(cardLordLeft.TotalDays) + " Days Left";
        }

        // An unsaved map loads from empty strings; MapManager's two Loadup methods parse what was
        // set here.
        MapManager.instance.DiffReached_string = Get(result, "DiffReached", string.Empty);
        MapManager.instance.ChestsOpene_string = Get(result, "ChestsOpened", string.Empty);
        MapManager.instance.LoadupDiffReachedFromString();
        MapManager.instance.LoadupChestsOpenedReachedFromString();

        GUIManager gui = GUIManager.instance;
        gui.SpinPrizeIDs_string = Get(result, "SpinPrizeIDs", string.Empty);
        gui.LoadupSpinIDsListFromString();
        // With fewer than twelve saved wheel prizes, a new set is rolled before the buttons are
        // spawned.
        if (gui.SpinAwards_ID.Count < 12)
        {
            gui.RefreshNewSpinAwards();
        }
        gui.SpawnSpinAwardButtons();

        // Both bazaar keys must be present. Otherwise a new bazaar is rolled and saved at once, so
        // the next load finds it.
        if (result.Data.ContainsKey("BazarPrizeIDs") && result.Data.ContainsKey("BazarPrize_IsSouldOut"))
        {
            gui.BazarPrizeIDs_string = result.Data["BazarPrizeIDs"].Value;
            gui.BazarPrize_IsSouldOut_string = result.Data["BazarPrize_IsSouldOut"].Value;
            gui.LoadPrizeIDsFieldsFromStrings();
        }
        else
        {
            gui.RefreshNewBazaarButtons();
            SaveBazaarRewards();
        }
        gui.SpawnBazaarButtons();

        PF_List souvenirs = FriendsManager.instance.SouveniersAvailable;
        souvenirs.Items_string = Get(result, "SouveniersAvailable", string.Empty);
        // Pads the souvenir list with "0" until there is one entry per souvenir button, so each
        // SetupButton has its entry.
        while (souvenirs.GetItems_List().Count < FriendsManager.instance.SouvenirButtons.Count)
        {
            souvenirs.GetItems_List().Add("0");
        }
        foreach (SouvenirButton souvenir in FriendsManager.instance.SouvenirButtons)
        {
            souvenir.SetupButton();
        }

        // A new player's starting deck and collection are written at once; other fields wait for
        // SavePlayer.
        if (newPlayer)
        {
            SaveCards();
        }
        // From here on, pause and quit save the player and news arrives straight to the screen.
        playerLoaded = true;
        // The player's own events group must exist before friends can write to it.
        CreateFriendsSharedGroup();
        GetUserGifts();
        // The friends and the tavern's events: the profile's add-friend button and the paragon check read them.
        GetFriendList();
        GetFriendsEventsSharedData();

        // The menus are refreshed only now, when player, map, wheel, bazaar and souvenirs are
        // loaded.
        gui.RefreshSignupButtons();
        gui.RefreshImportant();
        gui.RefreshEvolveButton();
        gui.RefreshGemBonusText();
        gui.SetupBonusGems();
        gui.RefreshOneTimeInappsDisplay();
        gui.UpdateProfileExpProgress();
        gui.RefreshAvailabilityOfPackButtons();
        MapManager.instance.RefreshMap();
        if (News != null)
        {
            gui.ShowNews();
        }
        // The tutorial starts last, after every panel it may show is set up.
        TutorialManager.instance.LaunchTutorial();
    }

    /// <summary>
    /// Only the given keys are written; others stay as stored. The screen stays up until
    /// SaveUserDataCallback or OnPlayFabError.
    /// </summary>
    void SaveUserData(Dictionary<string, string> data, UserDataPermission permission)
    {
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data, Permission = permission }, SaveUserDataCallback, OnPlayFabError);
    }

    private void SaveUserDataCallback(UpdateUserDataResult result)
    {
        SavingScreen.SetActive(false);
    }

    /// <summary>
    /// Public, as another player's deck is read for a fight (Admin.GetOponentDeck).
    /// </summary>
    public void SaveCards()
    {
        // Both lists are written in the "id;id;" form that LoadIDs reads back at login.
        SaveUserData(new Dictionary<string, string>()
        {
            {"PlayerCards_Deck", IDs(PlayerManager.instance.PlayerCards_Deck)},
            {"PlayerCards_All", IDs(PlayerManager.instance.PlayerCards_All)},
        }, UserDataPermission.Public);
    }

    public void SaveBazaarRewards()
    {
        // Saves the two strings GUIManager keeps; LoadPlayer restores the bazaar only when both
        // are present.
        SaveUserData(new Dictionary<string, string>()
        {
            {"BazarPrizeIDs", GUIManager.instance.BazarPrizeIDs_string},
            {"BazarPrize_IsSouldOut", GUIManager.instance.BazarPrize_IsSouldOut_string},
        }, UserDataPermission.Private);
    }

    public void SaveDiffReached()
    {
        // The same two keys LoadPlayer reads into MapManager's strings.
        SaveUserData(new Dictionary<string, string>()
        {
            {"DiffReached", MapManager.instance.DiffReached_string},
            {"ChestsOpened", MapManager.instance.ChestsOpene_string},
        }, UserDataPermission.Private);
    }

    public void SaveSouveniersAvailable()
    {
        SaveUserData(new Dictionary<string, string>() { {"SouveniersAvailable", FriendsManager.instance.SouveniersAvailable.Items_string} }, UserDataPermission.Private);
    }

    public void SaveSpinPrizes()
    {
        SaveUserData(new Dictionary<string, string>() { {"SpinPrizeIDs", GUIManager.instance.SpinPrizeIDs_string} }, UserDataPermission.Private);
    }

    /// <summary>
    /// The fields callers change directly have no save of their own: they are saved when the game is left.
    /// </summary>
    void SavePlayer()
    {
        // A no-op until LoadPlayer has run: before that PlayerManager still holds its defaults.
        if (playerLoaded)
        {
            SaveUserData(SavedPlayer(), UserDataPermission.Private);
            // No callback is passed for the statistic, so its success needs no handling here.
            SaveParagonLevel(null);
        }
    }

    /// <summary>
    /// The paragon level is also the player statistic "ParagonLevel", the hall of fame's leaderboard.
    /// </summary>
    void SaveParagonLevel(Action<UpdatePlayerStatisticsResult> saved)
    {
        // A single statistic entry set to the current paragon level.
        var request = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate>() { new StatisticUpdate { StatisticName = "ParagonLevel", Value = PlayerManager.instance.ParagonLevel } }
        };
        PlayFabClientAPI.UpdatePlayerStatistics(request, saved, OnPlayFabError);
    }

    /// <summary>
    /// The main menu's hall-of-fame button: my paragon level is saved first, so the list shows it.
    /// </summary>
    public void GetParagonLeaderBoard()
    {
        SavingScreen.SetActive(true);
        // The leaderboard is requested only inside the statistic update's success callback, so the
        // list is read after my level is written. Its first 100 entries are asked for. An error in
        // either request reaches OnPlayFabError, which hides the screen.
        SaveParagonLevel((saved) => PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = "ParagonLevel", MaxResultsCount = 100 }, (result) =>
        {
            SavingScreen.SetActive(false);
            GUIManager.instance.FillParagonLeaderBoard(result);
        }, OnPlayFabError));
    }

    /// <summary>
    /// Only the move to the background saves; resuming (paused false) does nothing.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SavePlayer();
        }
    }

    void OnApplicationQuit()
    {
        SavePlayer();
    }

    public void UpdateUserTitleName(string name)
    {
        SavingScreen.SetActive(true);
        // The display name is changed on the server first; the local name follows only on success.
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = name }, UpdateUserTitleNameCallback, OnPlayFabError);
    }

    private void UpdateUserTitleNameCallback(UpdateUserTitleDisplayNameResult result)
    {
        SavingScreen.SetActive(false);
        PlayerManager.instance.Name = result.DisplayName;
        // Writes the name into user data too and shows the saving screen again until this request
        // ends.
        SaveUserData(new Dictionary<string, string>() { {"Name", result.DisplayName} }, UserDataPermission.Private);
    }

    // ---------------- Gifts, heirloom, guild ----------------

    public void GetUserGifts()
    {
        // Reads the whole inventory; no keys or filters are passed.
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), GetUserGiftsCallback, OnPlayFabError);
    }

    private void GetUserGiftsCallback(GetUserInventoryResult result)
    {
        // The list is replaced, not merged. The marker shows whenever any item is held.
        InventoryManager.instance.ItemList = result.Inventory;
        GUIManager.instance.Inventory_Important_GO.SetActive(InventoryManager.instance.ItemList.Count > 0);
    }

    public void GetCardIDFromTitleData(Action<GetTitleDataResult> onSuccess, Action<PlayFabError> onError)
    {
        SavingScreen.SetActive(true);
        // Shows the saving screen but does not hide it: the caller's onSuccess and onError must do
        // that.
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest { Keys = new List<string>() { "Heirloom_CardID" } }, onSuccess, onError);
    }

    /// <summary>
    /// The bid itself is kept by the server's cloud script; the panel's bid costs its gems, the daily gift's is free.
    /// </summary>
    public void StartCloud_BidForHeirloom(int amount, bool payWithGems)
    {
        if (payWithGems)
        {
            // The gems taken are the window's GemsToTakeAmount, not amount; SubGems also counts
            // them toward the gem-spend reward.
            PlayerManager.instance.SubGems(GUIManager.instance.HeirloomWindow.GemsToTakeAmount);
        }
        // The local total rises before the server answers. "#,##0" groups thousands, so 12500
        // shows as 12,500 under a culture that groups with commas.
        PlayerManager.instance.HeirloomBidAmount += amount;
        GUIManager.instance.HeirloomWindow.HeirloomBidAmount_Text.text = PlayerManager.instance.HeirloomBidAmount.ToString("#,##0");
        var request = new ExecuteCloudScriptRequest
        {
            FunctionName = "BidForHeirloom",
            FunctionParameter = new { CardID = PlayerManager.instance.HeirloomCardID, BidAmount = amount, DisplayName = PlayerManager.instance.Name }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.ExecuteCloudScript(request, StartCloud_BidForHeirloomCallback, OnPlayFabError);
    }

    private void StartCloud_BidForHeirloomCallback(ExecuteCloudScriptResult result)
    {
        SavingScreen.SetActive(false);
        // Reloads the patrons so the panel shows whoever holds each card after this bid.
        GetPatrons();
    }

    /// <summary>
    /// Each heirloom card's patron: card id -> PlayFab id and card id -> display name.
    /// </summary>
    public void GetPatrons()
    {
        // The two groups are fetched separately, and each answer fills its own dictionary whenever
        // it arrives.
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = "Heirloom_CardIDPlayfabID_SharedGroup" },
            (result) => FillPatrons(result, PlayerManager.instance.Heirloom_CardID_PatronID), OnPlayFabError);
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = "Heirloom_CardIDDisplayName_SharedGroup" },
            (result) => FillPatrons(result, PlayerManager.instance.Heirloom_CardID_DisplayName), OnPlayFabError);
    }

    static void FillPatrons(GetSharedGroupDataResult result, Dictionary<int, string> patrons)
    {
        // Cleared first, so a card missing from the group loses its old patron. The key "17" with
        // value "X" gives entry 17 -> "X"; a key that is not a number throws.
        patrons.Clear();
        foreach (var record in result.Data)
        {
            patrons[int.Parse(record.Key)] = record.Value.Value;
        }
    }

    /// <summary>
    /// Takes the member chosen by the guildmaster out of the guild's shared group (server side, as Admin does).
    /// </summary>
    public void RemoveGuildMemberSharedGroup()
    {
        // Sends the selected member and my guild's group to the server script.
        var request = new ExecuteCloudScriptRequest
        {
            FunctionName = "RemoveGuildMemberFromGuildSharedGroup",
            FunctionParameter = new { PlayerID = GuildManager.instance.GuildMember_Selected_PlayerID, GuildGroupID = GuildManager.instance.MyGuildGroupID }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.ExecuteCloudScript(request, RemoveGuildMemberSharedGroupCallback, OnPlayFabError);
    }

    private void RemoveGuildMemberSharedGroupCallback(ExecuteCloudScriptResult result)
    {
        SavingScreen.SetActive(false);
        GuildManager.instance.LoadGuildScreen();
    }

    // ---------------- Friends ----------------
    // A player's events are the shared group "<PlayFabId>_FriendsShared": key "<senderId>;<type>;", value "<senderName>;<amount>;".

    void CreateFriendsSharedGroup()
    {
        // Success needs nothing. The group already existing is the usual case after the first
        // login, so only other errors reach OnPlayFabError.
        PlayFabClientAPI.CreateSharedGroup(new CreateSharedGroupRequest { SharedGroupId = PlayfabID + "_FriendsShared" }, (result) => { }, (error) =>
        {
            if (error.Error != PlayFabErrorCode.SharedGroupIdAlreadyExists)
            {
                OnPlayFabError(error);
            }
        });
    }

    string MyName
    {
        // An empty or null name is sent to friends as "NoName".
        get { return string.IsNullOrEmpty(PlayerManager.instance.Name) ? "NoName" : PlayerManager.instance.Name; }
    }

    /// <summary>
    /// One record in a player's events group, mine or a friend's.
    /// </summary>
    void WriteFriendEvent(string ownerID, string key, string value)
    {
        // Writes a single key and leaves the group's other records alone.
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = ownerID + "_FriendsShared",
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>() { {key, value} }
        };
        PlayFabClientAPI.UpdateSharedGroupData(request, (result) => { }, OnPlayFabError);
    }

    /// <summary>
    /// An event of mine in the friend's group, with no amount.
    /// </summary>
    void TellFriend(string friendID, FriendEventEntry.EVENT_TYPE type)
    {
        // With my id and type 2, the key is "<myId>;2;" and the value "<myName>;0;".
        WriteFriendEvent(friendID, PlayfabID + ";" + (int)type + ";", MyName + ";0;");
    }

    public void GetFriendList()
    {
        // FriendsManager fills its list from the answer.
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest(), (result) => FriendsManager.instance.FillFriendList(result), OnPlayFabError);
    }

    public void GetFriendsEventsSharedData()
    {
        // Reads every event others have written into my group.
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = PlayfabID + "_FriendsShared" },
            (result) => FriendsManager.instance.ProcessEventsInFriendsSharedGroup(result), OnPlayFabError);
    }

    public void SendFriendRequest(string friendID)
    {
        TellFriend(friendID, FriendEventEntry.EVENT_TYPE.INVITATION_REQUEST);
    }

    public void AcceptFriendRequest(string friendID)
    {
        TellFriend(friendID, FriendEventEntry.EVENT_TYPE.INVITATION_ACCEPTED);
    }

    public void RejectFriendRequest(string friendID)
    {
        TellFriend(friendID, FriendEventEntry.EVENT_TYPE.INVITATION_REJECTED);
    }

    public void RemoveFromFriendList(string friendID)
    {
        // The list is reloaded after the removal succeeds.
        PlayFabClientAPI.RemoveFriend(new RemoveFriendRequest { FriendPlayFabId = friendID }, (result) => GetFriendList(), OnPlayFabError);
    }

    public void DeleteEvent(string friendID, FriendEventEntry.EVENT_TYPE eventType)
    {
        // The key is the one the friend wrote in my group; a null value removes it from the group.
        WriteFriendEvent(PlayfabID, friendID + ";" + (int)eventType + ";", null);
    }

    /// <summary>
    /// Keeps my running total of the buddy coins claimed from that friend.
    /// </summary>
    public void ClaimBuddyCoins(string friendID, int claimedTotal)
    {
        string name;
        // Without a known name the record is written under "Unknown".
        if (!FriendsManager.instance.BuddyCoinsPlayerName.TryGetValue(friendID, out name))
        {
            name = "Unknown";
        }
        // The stored value is the total claimed so far, not this claim: a claimedTotal of 30 gives
        // "<name>;30;".
        WriteFriendEvent(PlayfabID, friendID + ";" + (int)FriendEventEntry.EVENT_TYPE.BUDDY_COINS_CLAIMED + ";", name + ";" + claimedTotal + ";");
    }

    /// <summary>
    /// Adds my gift to the running total of buddy coins the friend has received from me.
    /// </summary>
    public void GetBuddyCoinsRecieved(string friendID, string myID)
    {
        // myID builds the key in the friend's group, while the value carries MyName.
        string key = myID + ";" + (int)FriendEventEntry.EVENT_TYPE.BUDDY_COINS_RECIEVED + ";";
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = friendID + "_FriendsShared", Keys = new List<string>() { key } }, (result) =>
        {
            int total = FriendsManager.instance.GetBuddyCoinAmountISentToOthers();
            if (result.Data.ContainsKey(key))
            {
                PF_List record = new PF_List();
                record.Items_string = result.Data[key].Value;
                // The amount is the record's second field: with "<name>;20;" stored and a getter
                // result of 5, the record becomes "<myName>;25;".
                total += int.Parse(record.GetItems_List()[1]);
            }
            WriteFriendEvent(friendID, key, MyName + ";" + total + ";");
        }, OnPlayFabError);
    }
}
