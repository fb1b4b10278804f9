// Stand-in for the PlayFab client SDK's PlayFabClientAPI: each call goes to the in-memory PlayFabServer
// and its answer (result or error) reaches the caller on the next frame, as the real client answers later.
using System;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		static PlayFabServer S { get { return PlayFabServer.Current; } }

		/// <summary>
		/// A call made before login reaches the error callback with NotAuthenticated a frame later,
		/// whereas the Unity SDK throws a PlayFabException at the call itself.
		/// </summary>
		static void Send<T>(Action<T> onSuccess, Action<PlayFabError> onError, Func<T> call)
		{
			T result = default(T);
			PlayFabError error = null;
			try { result = call(); }
			catch (PlayFabException e) { error = e.Error; }
			EngineLoop.Later(() =>
			{
				if (error == null) { if (onSuccess != null) onSuccess(result); }
				else if (onError != null) onError(error);
			});
		}

		public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest r, Action<LoginResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.LoginWithDevice(r.AndroidDeviceId, r.CreateAccount)); }
		public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest r, Action<LoginResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.LoginWithDevice(r.DeviceId, r.CreateAccount)); }
		/// <summary>
		/// Any non-empty access token is accepted and names its own account, whereas the SDK has
		/// PlayFab check the token with Facebook.
		/// </summary>
		public static void LoginWithFacebook(LoginWithFacebookRequest r, Action<LoginResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.LoginWithFacebook(r.AccessToken, r.CreateAccount)); }
		public static void GetTime(GetTimeRequest r, Action<GetTimeResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetTime()); }
		public static void GetTitleData(GetTitleDataRequest r, Action<GetTitleDataResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetTitleData(r)); }
		public static void GetTitleNews(GetTitleNewsRequest r, Action<GetTitleNewsResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetTitleNews(r)); }
		public static void GetUserData(GetUserDataRequest r, Action<GetUserDataResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetUserData(r)); }
		public static void UpdateUserData(UpdateUserDataRequest r, Action<UpdateUserDataResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.UpdateUserData(r)); }
		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest r, Action<UpdateUserTitleDisplayNameResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.UpdateUserTitleDisplayName(r)); }
		public static void GetUserInventory(GetUserInventoryRequest r, Action<GetUserInventoryResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetUserInventory()); }
		public static void RedeemCoupon(RedeemCouponRequest r, Action<RedeemCouponResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.RedeemCoupon(r)); }
		public static void ConsumeItem(ConsumeItemRequest r, Action<ConsumeItemResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.ConsumeItem(r)); }
		public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest r, Action<ModifyUserVirtualCurrencyResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.ModifyCurrency(r.VirtualCurrency, r.Amount)); }
		public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest r, Action<ModifyUserVirtualCurrencyResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.ModifyCurrency(r.VirtualCurrency, -r.Amount)); }
		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest r, Action<UpdatePlayerStatisticsResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.UpdatePlayerStatistics(r)); }
		public static void GetLeaderboard(GetLeaderboardRequest r, Action<GetLeaderboardResult> ok, Action<PlayFabError> err) { Send(ok, err, () => new GetLeaderboardResult { Leaderboard = S.Leaderboard(r.StatisticName, r.StartPosition, r.MaxResultsCount, false) }); }
		public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest r, Action<GetLeaderboardAroundPlayerResult> ok, Action<PlayFabError> err) { Send(ok, err, () => new GetLeaderboardAroundPlayerResult { Leaderboard = S.Leaderboard(r.StatisticName, 0, r.MaxResultsCount, true) }); }
		public static void CreateSharedGroup(CreateSharedGroupRequest r, Action<CreateSharedGroupResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.CreateSharedGroup(r)); }
		public static void AddSharedGroupMembers(AddSharedGroupMembersRequest r, Action<AddSharedGroupMembersResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.AddSharedGroupMembers(r)); }
		public static void GetSharedGroupData(GetSharedGroupDataRequest r, Action<GetSharedGroupDataResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetSharedGroupData(r)); }
		public static void UpdateSharedGroupData(UpdateSharedGroupDataRequest r, Action<UpdateSharedGroupDataResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.UpdateSharedGroupData(r)); }
		public static void AddFriend(AddFriendRequest r, Action<AddFriendResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.AddFriend(r)); }
		public static void RemoveFriend(RemoveFriendRequest r, Action<RemoveFriendResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.RemoveFriend(r)); }
		public static void GetFriendsList(GetFriendsListRequest r, Action<GetFriendsListResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetFriendsList()); }
		public static void ExecuteCloudScript(ExecuteCloudScriptRequest r, Action<ExecuteCloudScriptResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.ExecuteCloudScript(r)); }
		public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest r, Action<GetPhotonAuthenticationTokenResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.GetPhotonAuthenticationToken(r)); }
		public static void ReportPlayer(ReportPlayerClientRequest r, Action<ReportPlayerClientResult> ok, Action<PlayFabError> err) { Send(ok, err, () => S.ReportPlayer(r)); }
		/// <summary>
		/// Only the receipt text is checked, against receipts a test marked paid; the signature,
		/// and for iOS the currency and price, are ignored, where PlayFab verifies the purchase
		/// with the store.
		/// </summary>
		public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest r, Action<ValidateGooglePlayPurchaseResult> ok, Action<PlayFabError> err) { Send(ok, err, () => { S.ValidateReceipt(r.ReceiptJson); return new ValidateGooglePlayPurchaseResult(); }); }
		public static void ValidateIOSReceipt(ValidateIOSReceiptRequest r, Action<ValidateIOSReceiptResult> ok, Action<PlayFabError> err) { Send(ok, err, () => { S.ValidateReceipt(r.ReceiptData); return new ValidateIOSReceiptResult(); }); }
		/// <summary>
		/// Only checks for a login: no device token is stored and no confirmation push is sent,
		/// whereas the SDK registers the token for push notifications.
		/// </summary>
		public static void AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest r, Action<AndroidDevicePushNotificationRegistrationResult> ok, Action<PlayFabError> err) { Send(ok, err, () => { S.Me(); return new AndroidDevicePushNotificationRegistrationResult(); }); }
	}
}
