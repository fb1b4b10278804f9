// Stand-in for the PlayFab client SDK's PlayFab.ClientModels: the requests and results the game's calls use.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	public enum UserDataPermission { Private, Public }
	/// <summary>
	/// Only Latest exists in this stub; the SDK's enum also offers Live and Specific.
	/// </summary>
	public enum CloudScriptRevisionOption { Latest }

	public class LoginWithAndroidDeviceIDRequest { public string TitleId, AndroidDeviceId, OS, AndroidDevice; public bool CreateAccount; }
	public class LoginWithIOSDeviceIDRequest { public string TitleId, DeviceId, OS, DeviceModel; public bool CreateAccount; }
	public class LoginWithFacebookRequest { public string TitleId, AccessToken; public bool CreateAccount; }
	/// <summary>
	/// Carries no session ticket, unlike the SDK's LoginResult; here the session is held in
	/// PlayFabServer.Session instead.
	/// </summary>
	public class LoginResult { public string PlayFabId; public bool NewlyCreated; }

	public class GetTimeRequest { }
	public class GetTimeResult { public DateTime Time; }

	public class GetTitleDataRequest { public List<string> Keys; }
	public class GetTitleDataResult { public Dictionary<string, string> Data; }
	public class GetTitleNewsRequest { public int? Count; }
	public class GetTitleNewsResult { public List<TitleNewsItem> News; }
	public class TitleNewsItem { public string Title, Body; public DateTime Timestamp; }

	/// <summary>
	/// The SDK's record also has a LastUpdated time, which this stub leaves out.
	/// </summary>
	public class UserDataRecord { public string Value; public UserDataPermission Permission; }
	public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
	public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
	public class UpdateUserDataRequest { public Dictionary<string, string> Data; public UserDataPermission? Permission; }
	public class UpdateUserDataResult { }
	public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
	public class UpdateUserTitleDisplayNameResult { public string DisplayName; }

	public class ItemInstance { public string ItemId, ItemInstanceId; }
	public class GetUserInventoryRequest { }
	public class GetUserInventoryResult { public List<ItemInstance> Inventory; public Dictionary<string, int> VirtualCurrency; }
	public class RedeemCouponRequest { public string CouponCode; }
	public class RedeemCouponResult { public List<ItemInstance> GrantedItems; }
	public class ConsumeItemRequest { public string ItemInstanceId; public int ConsumeCount; }
	public class ConsumeItemResult { }
	public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
	public class SubtractUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
	public class ModifyUserVirtualCurrencyResult { public int Balance, BalanceChange; }

	public class StatisticUpdate { public string StatisticName; public int Value; }
	public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
	public class UpdatePlayerStatisticsResult { }
	public class PlayerLeaderboardEntry { public string PlayFabId, DisplayName; public int StatValue, Position; }
	public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
	public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
	public class GetLeaderboardAroundPlayerRequest { public string StatisticName; public int? MaxResultsCount; }
	public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; }

	public class SharedGroupDataRecord { public string Value; public DateTime LastUpdated; }
	public class CreateSharedGroupRequest { public string SharedGroupId; }
	/// <summary>
	/// Empty in this stub, while the SDK's result returns the group's SharedGroupId, so a group
	/// created without an id cannot be learned by its caller from this result.
	/// </summary>
	public class CreateSharedGroupResult { }
	public class AddSharedGroupMembersRequest { public string SharedGroupId; public List<string> PlayFabIds; }
	public class AddSharedGroupMembersResult { }
	public class GetSharedGroupDataRequest { public string SharedGroupId; public bool GetMembers; public List<string> Keys; }
	public class GetSharedGroupDataResult { public Dictionary<string, SharedGroupDataRecord> Data; public List<string> Members; }
	public class UpdateSharedGroupDataRequest { public string SharedGroupId; public Dictionary<string, string> Data; public UserDataPermission? Permission; }
	public class UpdateSharedGroupDataResult { }

	public class AddFriendRequest { public string FriendPlayFabId; }
	public class AddFriendResult { public bool Created; }
	public class RemoveFriendRequest { public string FriendPlayFabId; }
	public class RemoveFriendResult { }
	public class GetFriendsListRequest { }
	public class GetFriendsListResult { public List<FriendInfo> Friends; }
	public class FriendInfo { public string FriendPlayFabId, TitleDisplayName; public UserFacebookInfo FacebookInfo; }
	public class UserFacebookInfo { public string FullName; }

	public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; public CloudScriptRevisionOption? RevisionSelection; public bool? GeneratePlayStreamEvent; }
	/// <summary>
	/// Empty in this stub: the SDK's result carries the function's return value, its logs and any
	/// error.
	/// </summary>
	public class ExecuteCloudScriptResult { }
	public class GetPhotonAuthenticationTokenRequest { public string PhotonApplicationId; }
	public class GetPhotonAuthenticationTokenResult { public string PhotonCustomAuthenticationToken; }
	public class ReportPlayerClientRequest { public string ReporteeId, Comment; }
	public class ReportPlayerClientResult { }
	public class ValidateGooglePlayPurchaseRequest { public string ReceiptJson, Signature; }
	public class ValidateGooglePlayPurchaseResult { }
	public class ValidateIOSReceiptRequest { public string ReceiptData, CurrencyCode; public int PurchasePrice; }
	public class ValidateIOSReceiptResult { }
	public class AndroidDevicePushNotificationRegistrationRequest { public string DeviceToken, ConfirmationMessage; public bool? SendPushNotificationConfirmation; }
	public class AndroidDevicePushNotificationRegistrationResult { }
}
