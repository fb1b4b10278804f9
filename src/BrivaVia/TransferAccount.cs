/*
 * Transfers an account through the server's TransferAccount cloud script and reports the outcome
 * through two static events. The request carries only the two identifiers.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace BrivaVia
{
	/// <summary>
	/// Asks the server's cloud script to move one player's account to another.
	/// </summary>
	public static class TransferAccount
	{
		public static event Action AccountTransferredSuccess;
		public static event Action AccountTransferredFailed;

		public static void TransferAccountFromTo(string from, string to)
		{
			// Runs the latest script revision and logs a PlayStream event for the call.
			var request = new ExecuteCloudScriptRequest
			{
				FunctionName = "TransferAccount",
				FunctionParameter = new { from = from, to = to },
				RevisionSelection = CloudScriptRevisionOption.Latest,
				GeneratePlayStreamEvent = true
			};
			// Success here means the script call returned; the script's own result is not
			// examined.
			PlayFabClientAPI.ExecuteCloudScript(request, TransferSuccess, TransferFail);
		}

		static void TransferSuccess(ExecuteCloudScriptResult result)
		{
			Debug.Log("TransferAccount - Account transferred");
			if(AccountTransferredSuccess != null)
				AccountTransferredSuccess();
		}

		static void TransferFail(PlayFabError error)
		{
			Debug.Log("TransferAccount - Transfer failed. Error: " + error.Error.ToString() + ", ErrorMessage: " + error.ErrorMessage);
			// Subscribers are not told why the transfer failed; the reason is only logged.
			if(AccountTransferredFailed != null)
				AccountTransferredFailed();
		}
	}
}
