// Stand-in for the PlayFab client SDK's PlayFabError, PlayFabErrorCode, PlayFabSettings and PlayFabGoogleCloudMessaging.
using System;
using System.Collections.Generic;

namespace PlayFab
{
	public enum PlayFabErrorCode
	{
		Success, InvalidParams, NotAuthenticated, AccountNotFound, AccountBanned, InvalidFacebookToken,
		EmailAddressNotAvailable, InvalidUsername, InvalidPassword, UsernameNotAvailable, NameNotAvailable,
		InsufficientFunds, InvalidVirtualCurrency, SharedGroupIdAlreadyExists, InvalidSharedGroupId,
		UsersAlreadyFriends, CouponCodeNotFound, InvalidReceipt, ReceiptAlreadyUsed,
		JavascriptException, UnableToConnectToDatabase, InternalServerError, ServiceUnavailable
	}

	public class PlayFabError
	{
		public int HttpCode;
		public PlayFabErrorCode Error;
		public string ErrorMessage;
		public Dictionary<string, List<string>> ErrorDetails = new Dictionary<string, List<string>>();
	}

	// Thrown inside the server stand-in; PlayFabClientAPI hands its Error to the caller's error callback.
	public class PlayFabException : Exception
	{
		public readonly PlayFabError Error;
		public PlayFabException(PlayFabErrorCode code, string message, string field = null) : base(message)
		{
			Error = new PlayFabError { HttpCode = code == PlayFabErrorCode.NotAuthenticated ? 401 : 400, Error = code, ErrorMessage = message };
			if (field != null) Error.ErrorDetails[field] = new List<string> { message };
		}
	}

	public static class PlayFabSettings
	{
		public static string TitleId;
	}

	public static class PlayFabGoogleCloudMessaging
	{
		// No device, so no push token.
		public static string GetToken() { return null; }
	}
}
