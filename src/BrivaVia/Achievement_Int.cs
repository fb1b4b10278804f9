using UnityEngine;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

namespace BrivaVia
{
	/// <summary>
	/// Achievement which is achieved when some int value reaches limit
	/// <summary>
	public class Achievement_Int : AbstractAchievement 
	{
		/// <summary>
		/// One stat shared by every tier; only the limit changes from tier to tier.
		/// </summary>
		public Stat_Int sourceStat;
		/// <summary>
		/// Must hold at least one tier; MaxTier is Length-1.
		/// </summary>
		public Tier_Int[] tiers;

		private Tier_Int CurrentTierClass { get { return tiers[CurrentTier]; } }
		public override int MaxTier { 
			get 
			{ 
				return tiers.Length-1; 
			}
		}

		public override bool HasProgress { 
			get {
				return true;
			} 
		}

		public override float CurrentProgress { 
			get {
				return sourceStat.Overall;
			}
		}

		/// <summary>
		/// The int limit widens to float for the progress bar, as CurrentProgress does.
		/// </summary>
		public override float MaxProgress { 
			get {
				return CurrentTierClass.limit;
			}
		}

		/// <summary>
		/// Reaching the limit counts: with a limit of 1000, an Overall of exactly 1000 completes
		/// the tier.
		/// </summary>
		public override bool Completed {
			get {
				return (sourceStat.Overall >= CurrentTierClass.limit);
			}
		}

		public override string Name {
			get {
				return CurrentTierClass.name; // Name of current tier
			}
		}

		public override string Description {
			get {
				return CurrentTierClass.description; // Description of current tier
			}
		}

		public override Sprite Icon {
			get {
				return CurrentTierClass.icon; // Icon of current tier
			}
		}

		public override Currency RewardCurrency {
			get {
				return CurrentTierClass.rewardCurrency; // RewardCurrency of current tier
			}
		}

		public override int RewardAmount {
			get {
				return (int)CurrentTierClass.rewardAmount; // RewardAmount of current tier
			}
		}
	}

	/// <summary>
	/// Tier for Achievement_Int
	/// <summary>
	[System.Serializable]
	public class Tier_Int
	{
		public string name  = "Achievement Name";
		public string description  = "Achievement description";
		public Sprite icon;
		public Currency rewardCurrency;
		public ObscuredTypes.ObscuredInt limit  = 1000;
		public ObscuredTypes.ObscuredInt rewardAmount = 10;
	}
}
