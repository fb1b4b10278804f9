// Stand-in for PlayFab's back end: an in-memory title with its players, kept in a JSON state file.
// PlayFabClientAPI calls it for the logged-in player (Session). Fields are public so hosts and tests can read and set them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using PlayFab.ClientModels;

namespace PlayFab
{
	public class PlayFabPlayer
	{
		public string PlayFabId, DisplayName, FacebookName;
		public bool Banned;
		public Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
		public Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
		public Dictionary<string, int> Statistics = new Dictionary<string, int>();
		public List<string> Friends = new List<string>();
		public List<ItemInstance> Inventory = new List<ItemInstance>();
	}

	public class SharedGroup
	{
		public List<string> Members = new List<string>();
		public Dictionary<string, SharedGroupDataRecord> Data = new Dictionary<string, SharedGroupDataRecord>();
	}

	public class CloudScriptCall { public string PlayFabId, FunctionName, FunctionParameter; }
	public class PlayerReport { public string ReporterId, ReporteeId, Comment; }
	public class ValidatedReceipt { public string Receipt; }

	public class PlayFabServer
	{
		public int NextId;
		public Dictionary<string, PlayFabPlayer> Players = new Dictionary<string, PlayFabPlayer>();
		public Dictionary<string, string> Devices = new Dictionary<string, string>();        // device id -> PlayFabId
		public Dictionary<string, string> FacebookTokens = new Dictionary<string, string>(); // access token -> PlayFabId
		public Dictionary<string, SharedGroup> SharedGroups = new Dictionary<string, SharedGroup>();
		public Dictionary<string, string> TitleData = new Dictionary<string, string>();
		public List<TitleNewsItem> News = new List<TitleNewsItem>();
		public Dictionary<string, int> Currencies = new Dictionary<string, int>();           // code -> starting balance
		public Dictionary<string, List<string>> Coupons = new Dictionary<string, List<string>>(); // code -> item ids granted
		public List<CloudScriptCall> CloudScriptCalls = new List<CloudScriptCall>();
		public List<PlayerReport> Reports = new List<PlayerReport>();
		public List<ValidatedReceipt> ValidatedReceipts = new List<ValidatedReceipt>();

		// Never loaded or saved: only a test's own call marks a receipt paid (receipt -> item id granted, or null).
		[JsonIgnore] internal Dictionary<string, string> PaidReceipts = new Dictionary<string, string>();
		[JsonIgnore] public string Session;     // PlayFabId of the logged-in player
		[JsonIgnore] public TimeSpan ClockShift; // added to the real UTC clock

		static PlayFabServer current;
		public static PlayFabServer Current { get { return current ?? Load(null); } set { current = value; } }

		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Converters = { new JsonStringEnumConverter() } };

		public static string ShippedPath { get { return Path.Combine(Path.GetDirectoryName(typeof(PlayFabServer).Assembly.Location), "PlayFab", "server.json"); } }

		public static PlayFabServer Load(string path)
		{
			return current = JsonSerializer.Deserialize<PlayFabServer>(File.ReadAllText(path ?? ShippedPath), Options);
		}

		public static void Reset() { Load(null); }

		public void Save(string path) { File.WriteAllText(path, JsonSerializer.Serialize(this, Options)); }

		[JsonIgnore] public DateTime Now { get { return DateTime.UtcNow + ClockShift; } }

		static PlayFabException Fail(PlayFabErrorCode code, string message, string field = null) { return new PlayFabException(code, message, field); }

		public PlayFabPlayer Me()
		{
			if (Session == null) throw Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
			return Players[Session];
		}

		PlayFabPlayer Player(string id)
		{
			PlayFabPlayer p;
			if (id == null || !Players.TryGetValue(id, out p)) throw Fail(PlayFabErrorCode.AccountNotFound, "User not found: " + id);
			return p;
		}

		string NewId() { return (++NextId).ToString("X8"); }

		// A new player with the title's starting balances; deviceId (optional) logs in to it.
		public PlayFabPlayer AddPlayer(string deviceId = null)
		{
			PlayFabPlayer p = new PlayFabPlayer { PlayFabId = NewId(), VirtualCurrency = new Dictionary<string, int>(Currencies) };
			Players[p.PlayFabId] = p;
			if (deviceId != null) Devices[deviceId] = p.PlayFabId;
			return p;
		}

		LoginResult Login(Dictionary<string, string> links, string key, bool create)
		{
			string id;
			bool created = !links.TryGetValue(key, out id);
			if (created && !create) throw Fail(PlayFabErrorCode.AccountNotFound, "User not found");
			PlayFabPlayer p = created ? AddPlayer() : Player(id);
			if (created) links[key] = p.PlayFabId;
			if (p.Banned) throw Fail(PlayFabErrorCode.AccountBanned, "The account making this request is currently banned");
			foreach (var c in Currencies) if (!p.VirtualCurrency.ContainsKey(c.Key)) p.VirtualCurrency[c.Key] = c.Value;
			Session = p.PlayFabId;
			return new LoginResult { PlayFabId = p.PlayFabId, NewlyCreated = created };
		}

		public LoginResult LoginWithDevice(string deviceId, bool create)
		{
			if (string.IsNullOrEmpty(deviceId)) throw Fail(PlayFabErrorCode.InvalidParams, "Device id is required", "DeviceId");
			return Login(Devices, deviceId, create);
		}

		public LoginResult LoginWithFacebook(string token, bool create)
		{
			if (string.IsNullOrEmpty(token)) throw Fail(PlayFabErrorCode.InvalidFacebookToken, "Invalid Facebook token");
			return Login(FacebookTokens, token, create);
		}

		public GetTimeResult GetTime() { Me(); return new GetTimeResult { Time = Now }; }

		public GetTitleDataResult GetTitleData(GetTitleDataRequest r)
		{
			Me();
			return new GetTitleDataResult { Data = TitleData.Where(d => r.Keys == null || r.Keys.Contains(d.Key)).ToDictionary(d => d.Key, d => d.Value) };
		}

		public GetTitleNewsResult GetTitleNews(GetTitleNewsRequest r)
		{
			Me();
			return new GetTitleNewsResult { News = News.OrderByDescending(n => n.Timestamp).Take(r.Count ?? 10)
				.Select(n => new TitleNewsItem { Title = n.Title, Body = n.Body, Timestamp = n.Timestamp }).ToList() };
		}

		public GetUserDataResult GetUserData(GetUserDataRequest r)
		{
			PlayFabPlayer me = Me(), p = r.PlayFabId == null ? me : Player(r.PlayFabId);
			return new GetUserDataResult { Data = p.Data.Where(d => (p == me || d.Value.Permission == UserDataPermission.Public) && (r.Keys == null || r.Keys.Contains(d.Key)))
				.ToDictionary(d => d.Key, d => new UserDataRecord { Value = d.Value.Value, Permission = d.Value.Permission }) };
		}

		public UpdateUserDataResult UpdateUserData(UpdateUserDataRequest r)
		{
			PlayFabPlayer p = Me();
			foreach (var d in r.Data ?? new Dictionary<string, string>())
				if (d.Value == null) p.Data.Remove(d.Key);
				else p.Data[d.Key] = new UserDataRecord { Value = d.Value, Permission = r.Permission ?? UserDataPermission.Private };
			return new UpdateUserDataResult();
		}

		public UpdateUserTitleDisplayNameResult UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest r)
		{
			PlayFabPlayer p = Me();
			if (r.DisplayName == null || r.DisplayName.Length < 3 || r.DisplayName.Length > 25) throw Fail(PlayFabErrorCode.InvalidParams, "Display name must be 3 to 25 characters", "DisplayName");
			if (Players.Values.Any(o => o != p && o.DisplayName == r.DisplayName)) throw Fail(PlayFabErrorCode.NameNotAvailable, "Name not available");
			p.DisplayName = r.DisplayName;
			return new UpdateUserTitleDisplayNameResult { DisplayName = p.DisplayName };
		}

		public GetUserInventoryResult GetUserInventory()
		{
			PlayFabPlayer p = Me();
			return new GetUserInventoryResult { Inventory = p.Inventory.Select(Copy).ToList(), VirtualCurrency = new Dictionary<string, int>(p.VirtualCurrency) };
		}

		static ItemInstance Copy(ItemInstance i) { return new ItemInstance { ItemId = i.ItemId, ItemInstanceId = i.ItemInstanceId }; }

		// Puts a catalog item into the player's inventory.
		public ItemInstance GrantItem(PlayFabPlayer p, string itemId)
		{
			ItemInstance i = new ItemInstance { ItemId = itemId, ItemInstanceId = NewId() };
			p.Inventory.Add(i);
			return Copy(i);
		}

		public ConsumeItemResult ConsumeItem(ConsumeItemRequest r)
		{
			// Removes the whole instance whatever ConsumeCount is, whereas the SDK's call lowers
			// the item's remaining uses by ConsumeCount.
			if (Me().Inventory.RemoveAll(i => i.ItemInstanceId == r.ItemInstanceId) == 0) throw Fail(PlayFabErrorCode.InvalidParams, "Item not found: " + r.ItemInstanceId, "ItemInstanceId");
			return new ConsumeItemResult();
		}

		public RedeemCouponResult RedeemCoupon(RedeemCouponRequest r)
		{
			PlayFabPlayer p = Me();
			List<string> items;
			if (r.CouponCode == null || !Coupons.TryGetValue(r.CouponCode, out items)) throw Fail(PlayFabErrorCode.CouponCodeNotFound, "Coupon code not found");
			Coupons.Remove(r.CouponCode);
			return new RedeemCouponResult { GrantedItems = items.Select(i => GrantItem(p, i)).ToList() };
		}

		public ModifyUserVirtualCurrencyResult ModifyCurrency(string code, int change)
		{
			PlayFabPlayer p = Me();
			int balance;
			if (code == null || !p.VirtualCurrency.TryGetValue(code, out balance)) throw Fail(PlayFabErrorCode.InvalidVirtualCurrency, "Unknown virtual currency: " + code, "VirtualCurrency");
			if (balance + change < 0) throw Fail(PlayFabErrorCode.InsufficientFunds, "Insufficient " + code + ": balance " + balance + ", needed " + (-change));
			p.VirtualCurrency[code] = balance + change;
			return new ModifyUserVirtualCurrencyResult { Balance = balance + change, BalanceChange = change };
		}

		public UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest r)
		{
			PlayFabPlayer p = Me();
			// Always overwrites the value, as if every statistic kept its last value; in PlayFab,
			// the title's aggregation setting can keep the minimum, maximum or sum instead.
			foreach (StatisticUpdate s in r.Statistics) p.Statistics[s.StatisticName] = s.Value;
			return new UpdatePlayerStatisticsResult();
		}

		// Players having the statistic, highest first; aroundPlayer centres the page on the logged-in player.
		public List<PlayerLeaderboardEntry> Leaderboard(string statistic, int start, int? max, bool aroundPlayer)
		{
			PlayFabPlayer me = Me();
			List<PlayFabPlayer> ranked = Players.Values.Where(p => p.Statistics.ContainsKey(statistic)).OrderByDescending(p => p.Statistics[statistic]).ToList();
			int count = max ?? 10;
			if (aroundPlayer)
			{
				int at = ranked.IndexOf(me);
				if (at < 0) return new List<PlayerLeaderboardEntry>();
				start = Math.Max(0, Math.Min(at - (count - 1) / 2, ranked.Count - count));
			}
			return ranked.Skip(start).Take(count).Select((p, i) => new PlayerLeaderboardEntry { PlayFabId = p.PlayFabId, DisplayName = p.DisplayName, StatValue = p.Statistics[statistic], Position = start + i }).ToList();
		}

		SharedGroup Group(string id)
		{
			SharedGroup g;
			if (id == null || !SharedGroups.TryGetValue(id, out g)) throw Fail(PlayFabErrorCode.InvalidSharedGroupId, "Shared group not found: " + id);
			return g;
		}

		public CreateSharedGroupResult CreateSharedGroup(CreateSharedGroupRequest r)
		{
			PlayFabPlayer p = Me();
			string id = r.SharedGroupId ?? NewId();
			if (SharedGroups.ContainsKey(id)) throw Fail(PlayFabErrorCode.SharedGroupIdAlreadyExists, "Shared group already exists: " + id);
			SharedGroups[id] = new SharedGroup { Members = { p.PlayFabId } };
			return new CreateSharedGroupResult();
		}

		public AddSharedGroupMembersResult AddSharedGroupMembers(AddSharedGroupMembersRequest r)
		{
			Me();
			SharedGroup g = Group(r.SharedGroupId);
			foreach (string id in r.PlayFabIds) if (!g.Members.Contains(Player(id).PlayFabId)) g.Members.Add(id);
			return new AddSharedGroupMembersResult();
		}

		public GetSharedGroupDataResult GetSharedGroupData(GetSharedGroupDataRequest r)
		{
			Me();
			SharedGroup g = Group(r.SharedGroupId);
			return new GetSharedGroupDataResult
			{
				Data = g.Data.Where(d => r.Keys == null || r.Keys.Contains(d.Key)).ToDictionary(d => d.Key, d => new SharedGroupDataRecord { Value = d.Value.Value, LastUpdated = d.Value.LastUpdated }),
				Members = r.GetMembers ? new List<string>(g.Members) : null
			};
		}

		public UpdateSharedGroupDataResult UpdateSharedGroupData(UpdateSharedGroupDataRequest r)
		{
			Me();
			SharedGroup g = Group(r.SharedGroupId);
			foreach (var d in r.Data ?? new Dictionary<string, string>())
				if (d.Value == null) g.Data.Remove(d.Key);
				else g.Data[d.Key] = new SharedGroupDataRecord { Value = d.Value, LastUpdated = Now };
			return new UpdateSharedGroupDataResult();
		}

		public AddFriendResult AddFriend(AddFriendRequest r)
		{
			// Only FriendPlayFabId is read; the SDK's request also lets the friend be named by
			// username, email or title display name.
			PlayFabPlayer p = Me(), f = Player(r.FriendPlayFabId);
			if (p.Friends.Contains(f.PlayFabId)) throw Fail(PlayFabErrorCode.UsersAlreadyFriends, "Users are already friends");
			p.Friends.Add(f.PlayFabId);
			return new AddFriendResult { Created = true };
		}

		public RemoveFriendResult RemoveFriend(RemoveFriendRequest r)
		{
			if (!Me().Friends.Remove(r.FriendPlayFabId)) throw Fail(PlayFabErrorCode.AccountNotFound, "Not a friend: " + r.FriendPlayFabId);
			return new RemoveFriendResult();
		}

		public GetFriendsListResult GetFriendsList()
		{
			return new GetFriendsListResult { Friends = Me().Friends.Where(Players.ContainsKey).Select(id => Players[id]).Select(f => new FriendInfo { FriendPlayFabId = f.PlayFabId, TitleDisplayName = f.DisplayName,
				FacebookInfo = f.FacebookName == null ? null : new UserFacebookInfo { FullName = f.FacebookName } }).ToList() };
		}

		// Cloud script is server code outside this project: the call is recorded and answered.
		public ExecuteCloudScriptResult ExecuteCloudScript(ExecuteCloudScriptRequest r)
		{
			CloudScriptCalls.Add(new CloudScriptCall { PlayFabId = Me().PlayFabId, FunctionName = r.FunctionName, FunctionParameter = r.FunctionParameter == null ? null : JsonSerializer.Serialize(r.FunctionParameter) });
			return new ExecuteCloudScriptResult();
		}

		public GetPhotonAuthenticationTokenResult GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest r)
		{
			// The token is just the player id, the application id and a fresh id joined by dots,
			// whereas PlayFab issues a Photon authentication token instead.
			return new GetPhotonAuthenticationTokenResult { PhotonCustomAuthenticationToken = Me().PlayFabId + "." + r.PhotonApplicationId + "." + NewId() };
		}

		public ReportPlayerClientResult ReportPlayer(ReportPlayerClientRequest r)
		{
			Reports.Add(new PlayerReport { ReporterId = Me().PlayFabId, ReporteeId = Player(r.ReporteeId).PlayFabId, Comment = r.Comment });
			return new ReportPlayerClientResult();
		}

		// A receipt is valid only if a test marked it paid, and only once; it grants its item, if any.
		public void ValidateReceipt(string receipt)
		{
			PlayFabPlayer p = Me();
			string item;
			if (receipt == null || !PaidReceipts.TryGetValue(receipt, out item)) throw Fail(PlayFabErrorCode.InvalidReceipt, "Receipt is not from a paid purchase");
			if (ValidatedReceipts.Any(v => v.Receipt == receipt)) throw Fail(PlayFabErrorCode.ReceiptAlreadyUsed, "Receipt already used");
			ValidatedReceipts.Add(new ValidatedReceipt { Receipt = receipt });
			if (item != null) GrantItem(p, item);
		}
	}
}
