using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using BrivaVia;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The start and the player's save: logs in through Lantelin's login as a title and user participant,
/// loads the player from user data, saves it back, and the friend, heirloom and gift calls.
/// </summary>
public partial class PlayfabManager
{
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

    public string PlayfabID;
    public GameObject SavingScreen;
    public string PhotonAuthToken;
    public TitleNewsItem News;

    const string NEW_PLAYER_DECK = "5;12;13;19";
    bool playerLoaded;

    void Start()
    {
        Lantelin.Account.Login.AddLoginParticipantTitle(this);
        Lantelin.Account.Login.AddLoginParticipantUser(this);
        // The pack buttons follow the balances they are bought with.
        foreach (Currency currency in new[] { Lantelin.Currency.Gold, Lantelin.Currency.Gems, PlayerManager.instance.Ticket_Currency })
            currency.CurrencyChanged += GUIManager.instance.RefreshAvailabilityOfPackButtons;
        Lantelin.Account.Login.OnLoginSuccessEvent += LoginSuccess;
        Lantelin.Account.Login.OnLoginFailEvent += (message) => Debug.Log(message);
        Lantelin.Account.Login.OnAccountBannedEvent += (message) => GUIManager.instance.ShowBannedMessage(PlayfabID);
        Lantelin.Account.Login.Login();
    }

    void LoginSuccess(LOGIN_STAUS status)
    {
        Debug.Log("Login done - version ok: " + status.VERSION_OK + ", single login: " + status.MULTIPLE_LOGIN_DETECTION_OK + ", soft banned: " + status.SOFT_BANNED);
        if (status.SOFT_BANNED)
        {
            GUIManager.instance.ShowAtuoBannedMessage(PlayfabID);
        }
    }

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
        return new List<string>() { "BonusGems", "BonusGemsDesc", "Heirloom_CardID" };
    }

    public void TitleDataReceived(GetTitleDataResult result)
    {
        string value;
        if (result.Data.TryGetValue("BonusGems", out value))
        {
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
        PlayFabClientAPI.GetTitleNews(new GetTitleNewsRequest { Count = 1 }, GetTitleNewsCallback, OnPlayFabError);
        GetPatrons();
    }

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
    /// </summary>
    class Saved
    {
        public string Key;
        public Func<PlayerManager, string> Get;
        public Action<PlayerManager, string> Set;
    }

    static Saved I(string key, Func<PlayerManager, int> get, Action<PlayerManager, int> set)
    {
        return new Saved { Key = key, Get = p => get(p).ToString(CultureInfo.InvariantCulture), Set = (p, v) => set(p, int.Parse(v, CultureInfo.InvariantCulture)) };
    }

    static Saved B(string key, Func<PlayerManager, bool> get, Action<PlayerManager, bool> set)
    {
        return new Saved { Key = key, Get = p => get(p) ? "1" : "0", Set = (p, v) => set(p, v == "1") };
    }

    static readonly List<Saved> SavedFields = new List<Saved>()
    {
        new Saved { Key = "Name", Get = p => p.Name, Set = (p, v) => p.Name = v },
        I("Level", p => p.Level, (p, v) => p.Level = v),
        I("Exp", p => p.Exp, (p, v) => p.Exp = v),
        I("ParagonLevel", p => p.ParagonLevel, (p, v) => p.ParagonLevel = v),
        I("CrusadeReached", p => p.CrusadeReached, (p, v) => p.CrusadeReached = v),
        I("MaxMapLevel_reached", p => p.MaxMapLevel_reached, (p, v) => p.MaxMapLevel_reached = v),
        B("IsTutorialDone", p => p.IsTutorialDone, (p, v) => p.IsTutorialDone = v),
        new Saved { Key = "LastGemsPurchaseDate", Get = p => ((long)p.LastGemsPurchaseDate).ToString(CultureInfo.InvariantCulture), Set = (p, v) => p.LastGemsPurchaseDate = long.Parse(v, CultureInfo.InvariantCulture) },
        B("AlreadyMadePurchase", p => p.AlreadyMadePurchase, (p, v) => p.AlreadyMadePurchase = v),
        B("Already5GemsDraw", p => p.Already5GemsDraw, (p, v) => p.Already5GemsDraw = v),
        new Saved { Key = "OneTimeInapps", Get = p => IDs(p.OneTimeInapps), Set = (p, v) => LoadIDs(p.OneTimeInapps, v) },
        I("TicketShards", p => p.TicketShards, (p, v) => p.TicketShards = v),
        I("Shards_Rare", p => p.Shards_Rare, (p, v) => p.Shards_Rare = v),
        I("Shards_Epic", p => p.Shards_Epic, (p, v) => p.Shards_Epic = v),
        I("Shards_Legendary", p => p.Shards_Legendary, (p, v) => p.Shards_Legendary = v),
        I("Shards_Mythical", p => p.Shards_Mythical, (p, v) => p.Shards_Mythical = v),
        I("Shards_Primal", p => p.Shards_Primal, (p, v) => p.Shards_Primal = v),
        B("BuddyCoinsAlreadySent", p => p.BuddyCoinsAlreadySent, (p, v) => p.BuddyCoinsAlreadySent = v),
        I("FriendReferralReached", p => p.FriendReferralReached, (p, v) => p.FriendReferralReached = v),
        I("HeirloomBidAmount", p => p.HeirloomBidAmount, (p, v) => p.HeirloomBidAmount = v),
        B("DailyTaskAvailable_CollectTribute", p => p.DailyTaskAvailable_CollectTribute, (p, v) => p.DailyTaskAvailable_CollectTribute = v),
        B("DailyTaskAvailable_DrawCard", p => p.DailyTaskAvailable_DrawCard, (p, v) => p.DailyTaskAvailable_DrawCard = v),
        B("DailyTaskAvailable_Upgrade", p => p.DailyTaskAvailable_Upgrade, (p, v) => p.DailyTaskAvailable_Upgrade = v),
        I("DailyTaskProgress_CollectTribute", p => p.DailyTaskProgress_CollectTribute, (p, v) => p.DailyTaskProgress_CollectTribute = v),
        I("DailyTaskProgress_DrawCards", p => p.DailyTaskProgress_DrawCards, (p, v) => p.DailyTaskProgress_DrawCards = v),
        I("DailyTaskProgress_UpgradeCreature", p => p.DailyTaskProgress_UpgradeCreature, (p, v) => p.DailyTaskProgress_UpgradeCreature = v),
        I("Signup_Day", p => p.Signup_Day, (p, v) => p.Signup_Day = v),
        B("IsCollectable_Singup_Day", p => p.IsCollectable_Singup_Day, (p, v) => p.IsCollectable_Singup_Day = v),
        B("IsDungeonForFree", p => p.IsDungeonForFree, (p, v) => p.IsDungeonForFree = v),
        B("FreeSpinAvailable", p => p.FreeSpinAvailable, (p, v) => p.FreeSpinAvailable = v),
        I("GemReward_Progress_DUNGEON_WIN", p => p.GemReward_Progress_DUNGEON_WIN, (p, v) => p.GemReward_Progress_DUNGEON_WIN = v),
        I("GemReward_Progress_GEM_SPEND", p => p.GemReward_Progress_GEM_SPEND, (p, v) => p.GemReward_Progress_GEM_SPEND = v),
        B("GemReward_Available_REACH_LEVEL_MAP_5", p => p.GemReward_Available_REACH_LEVEL_MAP_5, (p, v) => p.GemReward_Available_REACH_LEVEL_MAP_5 = v),
        B("GemReward_Available_REACH_LEVEL_MAP_10", p => p.GemReward_Available_REACH_LEVEL_MAP_10, (p, v) => p.GemReward_Available_REACH_LEVEL_MAP_10 = v),
        B("GemReward_Available_REACH_LEVEL_MAP_20", p => p.GemReward_Available_REACH_LEVEL_MAP_20, (p, v) => p.GemReward_Available_REACH_LEVEL_MAP_20 = v),
        B("GemReward_Available_REACH_LEVEL_MAP_40", p => p.GemReward_Available_REACH_LEVEL_MAP_40, (p, v) => p.GemReward_Available_REACH_LEVEL_MAP_40 = v),
        B("GemReward_Available_REACH_LEVEL_MAP_60", p => p.GemReward_Available_REACH_LEVEL_MAP_60, (p, v) => p.GemReward_Available_REACH_LEVEL_MAP_60 = v),
        B("GemReward_Available_REACH_LEVEL_5", p => p.GemReward_Available_REACH_LEVEL_5, (p, v) => p.GemReward_Available_REACH_LEVEL_5 = v),
        B("GemReward_Available_REACH_LEVEL_10", p => p.GemReward_Available_REACH_LEVEL_10, (p, v) => p.GemReward_Available_REACH_LEVEL_10 = v),
        B("GemReward_Available_REACH_LEVEL_15", p => p.GemReward_Available_REACH_LEVEL_15, (p, v) => p.GemReward_Available_REACH_LEVEL_15 = v),
        B("GemReward_Available_REACH_LEVEL_20", p => p.GemReward_Available_REACH_LEVEL_20, (p, v) => p.GemReward_Available_REACH_LEVEL_20 = v),
        B("GemReward_Available_REACH_LEVEL_25", p => p.GemReward_Available_REACH_LEVEL_25, (p, v) => p.GemReward_Available_REACH_LEVEL_25 = v),
        B("GemReward_Available_REACH_LEVEL_30", p => p.GemReward_Available_REACH_LEVEL_30, (p, v) => p.GemReward_Available_REACH_LEVEL_30 = v),
        B("GemReward_Available_LOGIN_REWARD", p => p.GemReward_Available_LOGIN_REWARD, (p, v) => p.GemReward_Available_LOGIN_REWARD = v),
        B("GemReward_Available_GEM_SPEND_100", p => p.GemReward_Available_GEM_SPEND_100, (p, v) => p.GemReward_Available_GEM_SPEND_100 = v),
        B("GemReward_Available_GEM_SPEND_500", p => p.GemReward_Available_GEM_SPEND_500, (p, v) => p.GemReward_Available_GEM_SPEND_500 = v),
        B("GemReward_Available_GEM_SPEND_1000", p => p.GemReward_Available_GEM_SPEND_1000, (p, v) => p.GemReward_Available_GEM_SPEND_1000 = v),
        B("GemReward_Available_GEM_SPEND_5000", p => p.GemReward_Available_GEM_SPEND_5000, (p, v) => p.GemReward_Available_GEM_SPEND_5000 = v),
        B("GemReward_Available_GEM_SPEND_20000", p => p.GemReward_Available_GEM_SPEND_20000, (p, v) => p.GemReward_Available_GEM_SPEND_20000 = v),
        B("GemReward_Available_DUNGEON_WIN_1", p => p.GemReward_Available_DUNGEON_WIN_1, (p, v) => p.GemReward_Available_DUNGEON_WIN_1 = v),
        B("GemReward_Available_DUNGEON_WIN_10", p => p.GemReward_Available_DUNGEON_WIN_10, (p, v) => p.GemReward_Available_DUNGEON_WIN_10 = v),
        B("GemReward_Available_DUNGEON_WIN_30", p => p.GemReward_Available_DUNGEON_WIN_30, (p, v) => p.GemReward_Available_DUNGEON_WIN_30 = v),
        B("GemReward_Available_DUNGEON_WIN_100", p => p.GemReward_Available_DUNGEON_WIN_100, (p, v) => p.GemReward_Available_DUNGEON_WIN_100 = v),
    };

    /// <summary>
    /// "id;id;" as the deck is kept.
    /// </summary>
    static string IDs(List<int> list)
    {
        return string.Concat(list.Select(id => id.ToString(CultureInfo.InvariantCulture) + ";"));
    }

    static void LoadIDs(List<int> list, string ids)
    {
        list.Clear();
        foreach (string id in ids.Split(';'))
        {
            if (id != string.Empty)
            {
                list.Add(int.Parse(id, CultureInfo.InvariantCulture));
            }
        }
    }

    static string Get(GetUserDataResult result, string key, string fallback)
    {
        UserDataRecord record;
        return result.Data.TryGetValue(key, out record) ? record.Value : fallback;
    }

    GetUserDataResult userData;

    /// <summary>
    /// The player loads once both his user data and his balances (PlayerManager.InventoryReceived) are in.
    /// </summary>
    public void UserDataReceived(GetUserDataResult result)
    {
        userData = result;
        LoadPlayerWhenBalancesAreIn();
    }

    public void LoadPlayerWhenBalancesAreIn()
    {
        if (userData != null && PlayerManager.instance.BalancesReceived)
            LoadPlayer(userData);
    }

    /// <summary>
    /// Loads the player (a new one keeps PlayerManager's defaults and gets the starting deck), the map,
    /// the wheel, the bazaar and the souvenirs, then refreshes the main menu.
    /// </summary>
    void LoadPlayer(GetUserDataResult result)
    {
        userData = null;
        PlayerManager player = PlayerManager.instance;
        bool newPlayer = !result.Data.ContainsKey("PlayerCards_Deck");
        foreach (Saved field in SavedFields)
        {
            if (result.Data.ContainsKey(field.Key))
            {
                field.Set(player, result.Data[field.Key].Value);
            }
        }
        string deck = Get(result, "PlayerCards_Deck", NEW_PLAYER_DECK);
        LoadIDs(player.PlayerCards_Deck, deck);
        LoadIDs(player.PlayerCards_All, Get(result, "PlayerCards_All", deck));
        TimeSpan cardLordLeft = new DateTime(player.LastGemsPurchaseDate) - Lantelin.ServerTime.GetSoftServerTime();
        player.IsCardLordStatusActive = cardLordLeft.Ticks > 0;
        if (player.IsCardLordStatusActive)
        {
            GUIManager.instance.CardLordStatus_Text.text = "Active";
            GUIManager.instance.CardLordStatus_Text.color = Color.green;
            GUIManager.instance.CardLordStatus_DaysLeft_Text.gameObject.SetActive(true);
            GUIManager.instance.CardLordStatus_DaysLeft_Text.text = Math.Ceiling(cardLordLeft.TotalDays) + " Days Left";
        }

        MapManager.instance.DiffReached_string = Get(result, "DiffReached", string.Empty);
        MapManager.instance.ChestsOpene_string = Get(result, "ChestsOpened", string.Empty);
        MapManager.instance.LoadupDiffReachedFromString();
        MapManager.instance.LoadupChestsOpenedReachedFromString();

        GUIManager gui = GUIManager.instance;
        gui.SpinPrizeIDs_string = Get(result, "SpinPrizeIDs", string.Empty);
        gui.LoadupSpinIDsListFromString();
        if (gui.SpinAwards_ID.Count < 12)
        {
            gui.RefreshNewSpinAwards();
        }
        gui.SpawnSpinAwardButtons();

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
        while (souvenirs.GetItems_List().Count < FriendsManager.instance.SouvenirButtons.Count)
        {
            souvenirs.GetItems_List().Add("0");
        }
        foreach (SouvenirButton souvenir in FriendsManager.instance.SouvenirButtons)
        {
            souvenir.SetupButton();
        }

        if (newPlayer)
        {
            SaveCards();
        }
        playerLoaded = true;
        CreateFriendsSharedGroup();
        GetUserGifts();
        // The friends and the tavern's events: the profile's add-friend button and the paragon check read them.
        GetFriendList();
        GetFriendsEventsSharedData();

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
        TutorialManager.instance.LaunchTutorial();
    }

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
        SaveUserData(new Dictionary<string, string>()
        {
            {"PlayerCards_Deck", IDs(PlayerManager.instance.PlayerCards_Deck)},
            {"PlayerCards_All", IDs(PlayerManager.instance.PlayerCards_All)},
        }, UserDataPermission.Public);
    }

    public void SaveBazaarRewards()
    {
        SaveUserData(new Dictionary<string, string>()
        {
            {"BazarPrizeIDs", GUIManager.instance.BazarPrizeIDs_string},
            {"BazarPrize_IsSouldOut", GUIManager.instance.BazarPrize_IsSouldOut_string},
        }, UserDataPermission.Private);
    }

    public void SaveDiffReached()
    {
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
        if (playerLoaded)
        {
            SaveUserData(SavedFields.ToDictionary(field => field.Key, field => field.Get(PlayerManager.instance)), UserDataPermission.Private);
            SaveParagonLevel(null);
        }
    }

    /// <summary>
    /// The paragon level is also the player statistic "ParagonLevel", the hall of fame's leaderboard.
    /// </summary>
    void SaveParagonLevel(Action<UpdatePlayerStatisticsResult> saved)
    {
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
        SaveParagonLevel((saved) => PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = "ParagonLevel", MaxResultsCount = 100 }, (result) =>
        {
            SavingScreen.SetActive(false);
            GUIManager.instance.FillParagonLeaderBoard(result);
        }, OnPlayFabError));
    }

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
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = name }, UpdateUserTitleNameCallback, OnPlayFabError);
    }

    private void UpdateUserTitleNameCallback(UpdateUserTitleDisplayNameResult result)
    {
        SavingScreen.SetActive(false);
        PlayerManager.instance.Name = result.DisplayName;
        SaveUserData(new Dictionary<string, string>() { {"Name", result.DisplayName} }, UserDataPermission.Private);
    }

    // ---------------- Gifts, heirloom, guild ----------------

    public void GetUserGifts()
    {
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), GetUserGiftsCallback, OnPlayFabError);
    }

    private void GetUserGiftsCallback(GetUserInventoryResult result)
    {
        InventoryManager.instance.ItemList = result.Inventory;
        GUIManager.instance.Inventory_Important_GO.SetActive(InventoryManager.instance.ItemList.Count > 0);
    }

    public void GetCardIDFromTitleData(Action<GetTitleDataResult> onSuccess, Action<PlayFabError> onError)
    {
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest { Keys = new List<string>() { "Heirloom_CardID" } }, onSuccess, onError);
    }

    /// <summary>
    /// The bid itself is kept by the server's cloud script; the panel's bid costs its gems, the daily gift's is free.
    /// </summary>
    public void StartCloud_BidForHeirloom(int amount, bool payWithGems)
    {
        if (payWithGems)
        {
            PlayerManager.instance.SubGems(GUIManager.instance.HeirloomWindow.GemsToTakeAmount);
        }
        PlayerManager.instance.HeirloomBidAmount += amount;
        GUIManager.instance.HeirloomWindow.HeirloomBidAmount_Text.text = PlayerManager.instance.HeirloomBidAmount.ToString("#,##0");
        var request = new ExecuteCloudScriptRequest
        {
            FunctionName = "BidForHeirloom",
            FunctionParameter = new { CardID = (int)PlayerManager.instance.HeirloomCardID, BidAmount = amount, DisplayName = PlayerManager.instance.Name }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.ExecuteCloudScript(request, StartCloud_BidForHeirloomCallback, OnPlayFabError);
    }

    private void StartCloud_BidForHeirloomCallback(ExecuteCloudScriptResult result)
    {
        SavingScreen.SetActive(false);
        GetPatrons();
    }

    /// <summary>
    /// Each heirloom card's patron: card id -> PlayFab id and card id -> display name.
    /// </summary>
    public void GetPatrons()
    {
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = "Heirloom_CardIDPlayfabID_SharedGroup" },
            (result) => FillPatrons(result, PlayerManager.instance.Heirloom_CardID_PatronID), OnPlayFabError);
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = "Heirloom_CardIDDisplayName_SharedGroup" },
            (result) => FillPatrons(result, PlayerManager.instance.Heirloom_CardID_DisplayName), OnPlayFabError);
    }

    static void FillPatrons(GetSharedGroupDataResult result, Dictionary<int, string> patrons)
    {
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
        get { return string.IsNullOrEmpty(PlayerManager.instance.Name) ? "NoName" : PlayerManager.instance.Name; }
    }

    /// <summary>
    /// Another player's group is written by the server's cloud script "SaveFriendEvent"; the same record is
    /// also written directly, which takes on a server that lets a client write any group (the PlayFab stand-in).
    /// </summary>
    void WriteFriendEvent(string ownerID, string key, string value)
    {
        if (ownerID != PlayfabID)
        {
            var script = new ExecuteCloudScriptRequest { FunctionName = "SaveFriendEvent", FunctionParameter = new { GroupID = ownerID + "_FriendsShared", Key = key, Value = value } };
            PlayFabClientAPI.ExecuteCloudScript(script, (result) => { }, OnPlayFabError);
        }
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = ownerID + "_FriendsShared",
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>() { {key, value} }
        };
        PlayFabClientAPI.UpdateSharedGroupData(request, (result) => { }, OnPlayFabError);
    }

    public void GetFriendList()
    {
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest(), (result) => FriendsManager.instance.FillFriendList(result), OnPlayFabError);
    }

    public void GetFriendsEventsSharedData()
    {
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = PlayfabID + "_FriendsShared" },
            (result) => FriendsManager.instance.ProcessEventsInFriendsSharedGroup(result), OnPlayFabError);
    }

    public void SendFriendRequest(string friendID)
    {
        WriteFriendEvent(friendID, PlayfabID + ";" + (int)FriendEventEntry.EVENT_TYPE.INVITATION_REQUEST + ";", MyName + ";0;");
    }

    public void AcceptFriendRequest(string friendID)
    {
        WriteFriendEvent(friendID, PlayfabID + ";" + (int)FriendEventEntry.EVENT_TYPE.INVITATION_ACCEPTED + ";", MyName + ";0;");
    }

    public void RejectFriendRequest(string friendID)
    {
        WriteFriendEvent(friendID, PlayfabID + ";" + (int)FriendEventEntry.EVENT_TYPE.INVITATION_REJECTED + ";", MyName + ";0;");
    }

    public void RemoveFromFriendList(string friendID)
    {
        PlayFabClientAPI.RemoveFriend(new RemoveFriendRequest { FriendPlayFabId = friendID }, (result) => GetFriendList(), OnPlayFabError);
    }

    public void DeleteEvent(string friendID, FriendEventEntry.EVENT_TYPE eventType)
    {
        WriteFriendEvent(PlayfabID, friendID + ";" + (int)eventType + ";", null);
    }

    /// <summary>
    /// Keeps my running total of the buddy coins claimed from that friend.
    /// </summary>
    public void ClaimBuddyCoins(string friendID, int claimedTotal)
    {
        string name;
        if (!FriendsManager.instance.BuddyCoinsPlayerName.TryGetValue(friendID, out name))
        {
            name = "Unknown";
        }
        WriteFriendEvent(PlayfabID, friendID + ";" + (int)FriendEventEntry.EVENT_TYPE.BUDDY_COINS_CLAIMED + ";", name + ";" + claimedTotal + ";");
    }

    /// <summary>
    /// Adds my gift to the running total of buddy coins the friend has received from me.
    /// </summary>
    public void GetBuddyCoinsRecieved(string friendID, string myID)
    {
        string key = myID + ";" + (int)FriendEventEntry.EVENT_TYPE.BUDDY_COINS_RECIEVED + ";";
        PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest { SharedGroupId = friendID + "_FriendsShared", Keys = new List<string>() { key } }, (result) =>
        {
            int total = FriendsManager.instance.GetBuddyCoinAmountISentToOthers();
            if (result.Data.ContainsKey(key))
            {
                PF_List record = new PF_List();
                record.Items_string = result.Data[key].Value;
                total += int.Parse(record.GetItems_List()[1]);
            }
            WriteFriendEvent(friendID, key, MyName + ";" + total + ";");
        }, OnPlayFabError);
    }
}
