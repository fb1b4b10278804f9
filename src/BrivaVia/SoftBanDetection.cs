/*
 * Reads and writes a public PlayFab user-data flag that marks a player as soft-banned, and reports
 * it as one of the login checks.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using System;

namespace BrivaVia
{
	public class SoftBanDetection : MonoBehaviour, IPlayFabLoginParticipantUser
	{
		string SOFT_BAN_KEY = "SoftBan";
		
		public event System.Action<bool> SoftBannedEvent;

		/// <summary>
		/// Always raises SoftBannedEvent, with false when the key is absent, so the login gate's
		/// soft-ban check finishes either way. Unparseable text makes bool.Parse throw.
		/// </summary>
		public void UserDataReceived(GetUserDataResult result)
		{
			bool softBanned = false;
			
			if(result.Data.ContainsKey(SOFT_BAN_KEY))
			{
				softBanned = bool.Parse(result.Data[SOFT_BAN_KEY].Value);
			}

			if(SoftBannedEvent != null)
				SoftBannedEvent(softBanned);
		}
		
		public void SetSoftBan(bool softBanned)
		{
			var request = new UpdateUserDataRequest
			{
				Data = new Dictionary<string, string>(),
				Permission = UserDataPermission.Public
			};
			
			// A bool concatenated to a string gives "True" or "False", which bool.Parse reads back
			// in UserDataReceived.
			request.Data.Add(SOFT_BAN_KEY, "" + softBanned);
			

			PlayFabClientAPI.UpdateUserData(request, UpdateUserDataSuccess, UpdateUserDataFail);		
		}
		void UpdateUserDataSuccess(UpdateUserDataResult result)
		{
		}
		void UpdateUserDataFail(PlayFabError error)
		{
			Debug.Log("SoftBanDetection - UpdateUserData failed. Error: " + error.Error.ToString() + " ErrorMessage: " + error.ErrorMessage + " HttpCode: " + error.HttpCode);
			Lantelin.TriggerPlayFabError();
		}	
	}
}
