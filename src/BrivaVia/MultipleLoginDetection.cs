/*
 * A login gate: the user data and the server time can arrive in either order, and once both are
 * in, the stored device record decides whether OnMultipleLoginDetected or OnMultipleLoginPassed is
 * raised. Reset clears the inputs before another attempt. MarkPlayerAsLoggedIn writes
 * "deviceID;ticks" using the soft server time, MarkPlayerAsLoggedOut writes an empty record, and
 * ValidateLogin reads the record again later and checks only which device holds it.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace BrivaVia
{
	/// <summary>
	/// Keeps in the player's user data which device holds the login and since when (server time):
	/// "deviceID;ticks". Another device's record younger than loginTimeoutMinutes is a multiple login.
	/// </summary>
	public class MultipleLoginDetection : MonoBehaviour, IPlayFabLoginParticipantUser, IPlayFabLoginParticipantServerTime
	{
		public event System.Action OnMultipleLoginPassed;
		public event System.Action OnMultipleLoginDetected;

		public string LOGGED_DEVICE_KEY = "LoggedDevice";
		public float loginTimeoutMinutes = 30f;

		bool userDataReceived;
		bool serverTimeReceived;
		string loggedDevice;
		DateTime serverTime;

		/// <summary>
		/// Used both when writing the record and when comparing it, so a PlayerPrefs "UniqueID"
		/// overrides the hardware identifier on both sides.
		/// </summary>
		string UniqueID
		{
			get
			{
				if(PlayerPrefs.HasKey("UniqueID"))
					return PlayerPrefs.GetString("UniqueID");
				return SystemInfo.deviceUniqueIdentifier;
			}
		}

		/// <summary>
		/// Only the flags and the record are cleared; the old serverTime value stays but is ignored
		/// until a new time sets its flag.
		/// </summary>
		public void Reset()
		{
			userDataReceived = false;
			serverTimeReceived = false;
			loggedDevice = null;
		}

		public void UserDataReceived(GetUserDataResult result)
		{
			// With no record, loggedDevice is null, and that counts as not held by another device.
			loggedDevice = result.Data.ContainsKey(LOGGED_DEVICE_KEY) ? result.Data[LOGGED_DEVICE_KEY].Value : null;
			userDataReceived = true;
			TryPassGate();
		}

		public void ServerTimeReceived(DateTime serverTime)
		{
			this.serverTime = serverTime;
			serverTimeReceived = true;
			TryPassGate();
		}

		void TryPassGate()
		{
			// Once both flags are set, each later arrival of either input raises an event again,
			// until Reset clears them.
			if(userDataReceived && serverTimeReceived)
			{
				if(IsHeldByOtherDevice(loggedDevice, serverTime))
				{
					Debug.Log("MultipleLoginDetection - Logged in on another device: " + loggedDevice);
					if(OnMultipleLoginDetected != null)
						OnMultipleLoginDetected();
				}
				else if(OnMultipleLoginPassed != null)
					OnMultipleLoginPassed();
			}
		}

		bool IsHeldByOtherDevice(string record, DateTime now)
		{
			// An empty record, as left after logout, or one without a separator means no device
			// holds the login.
			if(string.IsNullOrEmpty(record) || record.IndexOf(';') < 0)
				return false;
			string[] parts = record.Split(';');
			DateTime since = new DateTime(long.Parse(parts[1]), DateTimeKind.Utc);
			// With a 30-minute timeout, another device's record from 10 minutes ago is detected,
			// one from 45 minutes ago passes, and this device's own record passes at any age.
			return parts[0] != UniqueID && now.Subtract(since).TotalMinutes < loginTimeoutMinutes;
		}

		/// <summary>
		/// Records this device's login once (the only caller passes keepAlive false: no renewal).
		/// </summary>
		public void MarkPlayerAsLoggedIn(bool keepAlive)
		{
			// Until the server time has been fetched, the soft server time is the device's UTC
			// clock.
			SaveRecord(UniqueID + ";" + Lantelin.ServerTime.GetSoftServerTime().Ticks);
		}

		public void MarkPlayerAsLoggedOut()
		{
			SaveRecord("");
		}

		void SaveRecord(string record)
		{
			var request = new UpdateUserDataRequest
			{
				Data = new Dictionary<string, string>(),
				Permission = UserDataPermission.Public
			};
			request.Data.Add(LOGGED_DEVICE_KEY, record);
			PlayFabClientAPI.UpdateUserData(request, UpdateUserDataSuccess, UpdateUserDataFail);
		}
		void UpdateUserDataSuccess(UpdateUserDataResult result)
		{
			Debug.Log("MultipleLoginDetection - Login record saved");
		}
		void UpdateUserDataFail(PlayFabError error)
		{
			Debug.Log("MultipleLoginDetection - UpdateUserData failed. Error: " + error.Error.ToString() + " ErrorMessage: " + error.ErrorMessage + " HttpCode: " + error.HttpCode);
			// A failed write also raises Lantelin's global PlayFab error event.
			Lantelin.TriggerPlayFabError();
		}

		/// <summary>
		/// Reads the record again: true while it still names this device.
		/// </summary>
		public void ValidateLogin(Action<bool> callback)
		{
			var request = new GetUserDataRequest { Keys = new List<string>() { LOGGED_DEVICE_KEY } };
			PlayFabClientAPI.GetUserData(request, (GetUserDataResult result) =>
			{
				string record = result.Data.ContainsKey(LOGGED_DEVICE_KEY) ? result.Data[LOGGED_DEVICE_KEY].Value : "";
				// Only the device part before ';' is compared, so the record's age plays no part
				// here; a failed read reports false.
				callback(record.Split(';')[0] == UniqueID);
			}, (PlayFabError error) =>
			{
				Debug.Log("MultipleLoginDetection - ValidateLogin failed. Error: " + error.Error.ToString() + " ErrorMessage: " + error.ErrorMessage);
				callback(false);
			});
		}
	}
}
