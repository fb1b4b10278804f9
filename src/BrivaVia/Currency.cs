/**
 * Used as a virtual currency.
 * */ 

using UnityEngine;
using PlayFabClientModels = PlayFab.ClientModels;
using PlayFab;
using System.Collections.Generic;

namespace BrivaVia
{
	public class Currency : MonoBehaviour 
	{
		public string virtualCurrencyName = "GO";
		public bool saveAsStatistics = false;
		public int minAmountToSaveStatistics = 0;
		public event System.Action CurrencyChanged;
		public Stat_Int stat_Inc;
		public Stat_Int stat_Dec;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt amount;

		/// <summary>
		/// Reads and writes go through PlayFab. Setting clamps to zero and sends only the
		/// difference, e.g. 50 to 30 subtracts 20. The local value changes only when the server
		/// answers, so a read right after a set still returns the old amount.
		/// </summary>
		public int Amount {
			get {
				Initialize ();
				return amount;
			}
			set {
				Initialize ();
				int newAmount = Mathf.Max (0, value);

				if (amount != newAmount)
				{
					int difference = newAmount - amount;

					if (difference > 0) {
						AddCurrency (difference);
					} else {
						SubtractCurrency(-difference);
					}
				}
			}
		}

		private bool initialized;
		private void Initialize() {
			if (!initialized) {
				initialized = true;
			}
		}

		private void Start() {
			Initialize ();
		}

		/// <summary>
		/// Each request raises the busy flag and both callbacks lower it. On failure a given
		/// callback gets false; without one, the general PlayFab error is triggered instead.
		/// </summary>
		public void AddCurrency(int amount, System.Action<bool> OnCurrencyAdded = null)
		{
			var request = new PlayFabClientModels.AddUserVirtualCurrencyRequest();
			request.VirtualCurrency = virtualCurrencyName;
			request.Amount = amount;

			Lantelin.TriggerIsBusy(true);
			PlayFabClientAPI.AddUserVirtualCurrency(	request, 
				(PlayFabClientModels.ModifyUserVirtualCurrencyResult result) => AddCurrencySuccess(result, OnCurrencyAdded), 
				(PlayFabError error) => AddCurrencyFail(error, OnCurrencyAdded));
		}

		private void AddCurrencySuccess(PlayFabClientModels.ModifyUserVirtualCurrencyResult result, System.Action<bool> OnCurrencyAdded)
		{
			Lantelin.TriggerIsBusy(false);
			// Modify Amount in the local copy as well
			this.amount = result.Balance;
			// Runs after the server balance is stored, since it reads Amount for the statistic
			// value.
			UpdateStatistics();

			// Add statistics
			if (stat_Inc != null) {
				stat_Inc.Add(result.BalanceChange);
			}

			if (CurrencyChanged != null) {
				CurrencyChanged(); // Notify listeners that currency has changed
			}

			// In cases where we have to wait for PlayFab callback we need to call this function
			if (OnCurrencyAdded != null) {
				OnCurrencyAdded(true);
			}
		}

		private void AddCurrencyFail(PlayFabError error, System.Action<bool> OnCurrencyAdded)
		{
			Lantelin.TriggerIsBusy(false);
			Debug.Log ("Add currency failed. Error: " + error.Error.ToString() + ", Message: " + error.ErrorMessage);

			// In cases where we have to wait for PlayFab callback we need to call this function
			if (OnCurrencyAdded != null) {
				OnCurrencyAdded(false);
			} else {
				Lantelin.TriggerPlayFabError();
			}
		}

		public void SubtractCurrency(int amount, System.Action<bool> OnCurrencySubtracted = null)
		{
			// Zero or negative amounts are ignored: no request, no busy flag, and the callback is
			// never called.
			if(amount > 0) {
				var request = new PlayFabClientModels.SubtractUserVirtualCurrencyRequest();
				request.VirtualCurrency = virtualCurrencyName;
				request.Amount = amount;

				Lantelin.TriggerIsBusy(true);
				PlayFabClientAPI.SubtractUserVirtualCurrency(	request, 
					(PlayFabClientModels.ModifyUserVirtualCurrencyResult result) => SubtractCurrencySuccess(result, OnCurrencySubtracted), 
					(PlayFabError error) => SubtractCurrencyFail(error, OnCurrencySubtracted));
			}
		}

		private void SubtractCurrencySuccess(PlayFabClientModels.ModifyUserVirtualCurrencyResult result, System.Action<bool> OnCurrencySubtracted)
		{
			Lantelin.TriggerIsBusy(false);
			// Modify Amount in the local copy as well
			this.amount = result.Balance;
			UpdateStatistics();
			
			// Add statistics
			if (stat_Dec != null) {
				// BalanceChange is negative for a subtraction; negating it records the amount
				// spent as a positive count.
				stat_Dec.Add(-result.BalanceChange);
			}
			
			if (CurrencyChanged != null) {
				CurrencyChanged(); // Notify listeners that currency has changed
			}
			
			// In cases where we have to wait for PlayFab callback we need to call this function
			if (OnCurrencySubtracted != null) {
				OnCurrencySubtracted(true);
			}
		}

		private void SubtractCurrencyFail(PlayFabError error, System.Action<bool> OnCurrencySubtracted)
		{
			Lantelin.TriggerIsBusy(false);
			Debug.Log ("Subtract currency failed. Error: " + error.Error.ToString() + ", Message: " + error.ErrorMessage);

			// In cases where we have to wait for PlayFab callback we need to call this function
			if (OnCurrencySubtracted != null) {
				OnCurrencySubtracted(false);
			} else {
				Lantelin.TriggerPlayFabError();
			}
		}

		/// <summary>
		/// Sets the balance straight from server data, without a request or clamping; listeners are
		/// still notified.
		/// </summary>
		public void _SetAmount(int value)
		{
			amount = value;
			UpdateStatistics();

			if (CurrencyChanged != null) {
				CurrencyChanged(); // Notify listeners that currency has changed
			}
		}

		private void UpdateStatistics() {
			// Posted only when enabled and the balance is at least minAmountToSaveStatistics. The
			// name gets a "_Stat" suffix, so "GO" posts to "GO_Stat".
			if (saveAsStatistics && Amount >= minAmountToSaveStatistics) {
				var request = new PlayFabClientModels.UpdatePlayerStatisticsRequest();
				request.Statistics = new List<PlayFabClientModels.StatisticUpdate>();
				PlayFabClientModels.StatisticUpdate statistic = new PlayFabClientModels.StatisticUpdate ();
				statistic.StatisticName = virtualCurrencyName + "_Stat";
				statistic.Value = Amount;
				request.Statistics.Add(statistic);

				Lantelin.TriggerIsBusy(true);
				PlayFabClientAPI.UpdatePlayerStatistics(	request, 
					(PlayFabClientModels.UpdatePlayerStatisticsResult result) => UpdateStatisticsSuccess(result), 
					(PlayFabError error) => UpdateStatisticsFail(error));
			}
		}
		
		private void UpdateStatisticsSuccess(PlayFabClientModels.UpdatePlayerStatisticsResult result)
		{
			Lantelin.TriggerIsBusy(false);
			Debug.Log ("Currency - UpdateStatisticsSuccess()");
		}

		private void UpdateStatisticsFail(PlayFabError error)
		{
			Lantelin.TriggerIsBusy(false);
			Debug.LogWarning ("Currency - UpdateStatisticsFail() - Error: " + error.Error.ToString() + " ErrorMessage: " + error.ErrorMessage  + " HttpCode: " + error.HttpCode);
			// There is no caller callback here, so a failure always triggers the general PlayFab
			// error.
			Lantelin.TriggerPlayFabError();
		}
	}
}
