/*
 * Tracks a tiered achievement whose tier and claimed flag live in obscured fields and are saved as
 * public PlayFab user data. Concrete subclasses supply the tier limit, progress, completion test
 * and reward. Claim pays the reward and moves the state forward, and each real change writes both
 * values to the server. The _Set methods let the loader restore saved values without writing them
 * back. Storage keys come from the GameObject name, so each achievement needs a unique object
 * name.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace BrivaVia
{
	public abstract class AbstractAchievement : MonoBehaviour
	{
		/// <summary>
		/// Raised after each successful Claim, both when the tier advances and when the final tier
		/// is marked claimed.
		/// </summary>
		public event Action TierClaimed;

		public abstract int MaxTier {get;}

		/// <summary>
		/// The private setter saves only when the value actually changes, so assigning the same
		/// tier again sends no request.
		/// </summary>
		public int CurrentTier 
		{
			get 
			{ 
				Initialize(); 
				return currentTier;
			}
			private set 
			{
				Initialize();
				if(currentTier != value) 
				{
					currentTier = value;
					Save();
				}
			}
		}
		public bool CurrentTierClaimed 
		{
			get 
			{ 
				Initialize(); 
				return currentTierClaimed;
			}
			private set 
			{
				Initialize();
				if(currentTierClaimed != value) 
				{
					currentTierClaimed = value;
					Save();
				}
			}
		}

		public abstract bool HasProgress { get; }
		public abstract float CurrentProgress { get; }
		public abstract float MaxProgress { get; }

		public abstract bool Completed { get; }

		/// <summary>
		/// These fields are only assigned directly through the _Set methods, which skip Save and so
		/// do not trigger a server write.
		/// </summary>
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentTier = 0;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredBool currentTierClaimed = false;

		public abstract string Name { get; }
		public abstract string Description { get; }
		public abstract Sprite Icon { get; }
		public abstract Currency RewardCurrency { get; }
		public abstract int RewardAmount { get; }

		bool initialized = false;
		void Initialize()
		{
			if(initialized == false)
			{
				initialized = true;
			}
		}

		/// <summary>
		/// Does nothing unless the subclass reports Completed and the current tier is unclaimed, so
		/// repeated calls cannot pay twice for the same state.
		/// </summary>
		public void Claim()
		{
			if(Completed == true && CurrentTierClaimed == false)
			{
				RewardCurrency.Amount += RewardAmount;
				
				// With MaxTier 3, claims at tiers 0, 1 and 2 advance the tier, and a claim at tier
				// 3 only sets the claimed flag, which blocks later claims.
				if(CurrentTier < MaxTier)
					CurrentTier ++;
				else
					CurrentTierClaimed = true;
				
				if(TierClaimed != null)
					TierClaimed();
			}
		}
		
		/// <summary>
		/// For an object named "Kills" this gives "Achievement_Kills_currTier", which
		/// AchievementManager looks up when loading.
		/// </summary>
		public string Key_CurrTier
		{
			get
			{
				return "Achievement_" + this.gameObject.name + "_currTier";
			}
		}
		public string Key_CurrTierClaimed
		{
			get
			{
				return "Achievement_" + this.gameObject.name + "_currTierClaimed";
			}
		}
			
		/// <summary>
		/// Sends both values in one request even when only one changed, so the stored pair stays
		/// consistent.
		/// </summary>
		void Save()
		{
			var request = new UpdateUserDataRequest
			{
				Data = new Dictionary<string, string>(),
				Permission = UserDataPermission.Public
			};
			request.Data.Add(Key_CurrTier, "" + currentTier);
			request.Data.Add(Key_CurrTierClaimed, "" + currentTierClaimed);
			
			// The busy flag raised here is cleared in both callbacks, whether the update succeeds
			// or fails.
			Lantelin.TriggerIsBusy(true);
			PlayFabClientAPI.UpdateUserData(request, UserDataUpdated, UserDataUpdateFailed);
		}
			
		void UserDataUpdated(UpdateUserDataResult result)
		{
			Lantelin.TriggerIsBusy(false);
			Debug.Log("User data '" + "Achievement." + this.gameObject.name + "' was successfully updated.");
		}

		void UserDataUpdateFailed(PlayFabError error)
		{
			Lantelin.TriggerIsBusy(false);
			Debug.Log("User data '" + "Achievement." + this.gameObject.name + "' failed to update. Error: " + error.Error + ", Message: " + error.ErrorMessage);		
			Lantelin.TriggerPlayFabError();
		}

		/// <summary>
		/// Sets the value without saving, for restoring state read from the server.
		/// </summary>
		public void _SetCurrTier(int value)
		{
			currentTier = value;
		}
		
		public void _SetCurrTierClaimed(bool value)
		{
			currentTierClaimed = value;
		}
	}
}
