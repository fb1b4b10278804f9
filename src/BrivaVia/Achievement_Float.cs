/*
 * Defines a tiered achievement that compares one float statistic against the limit of the tier at
 * CurrentTier. Every per-tier property reads through CurrentTierClass, so the name, icon, reward
 * and target all change together when CurrentTier moves. The progress value reads the same
 * sourceStat on every tier. Tier_Float holds the serialized data for each tier.
 */
using UnityEngine;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

namespace BrivaVia
{
	/// <summary>
	/// Achievement which is achieved when some float value reaches limit
	/// <summary>
	public class Achievement_Float : AbstractAchievement 
	{
		public Stat_Float sourceStat;
		public Tier_Float[] tiers;

		/// <summary>
		/// Indexes tiers directly, so CurrentTier must stay between 0 and MaxTier, and an empty
		/// tiers array makes every tier-based property throw.
		/// </summary>
		private Tier_Float CurrentTierClass { get { return tiers[CurrentTier]; } }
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

		public override float MaxProgress { 
			get {
				return CurrentTierClass.limit;
			}
		}

		public override bool Completed {
			get {
				// Uses >=, so a stat of exactly 1000 completes a tier whose limit is 1000.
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
				return CurrentTierClass.rewardCurrency;
			}
		}

		public override int RewardAmount {
			get {
				return (int)CurrentTierClass.rewardAmount;
			}
		}
	}

	/// <summary>
	/// Tier for Achievement_Float
	/// <summary>
	[System.Serializable]
	public class Tier_Float
	{
		public string name  = "Achievement Name";
		public string description  = "Achievement description";
		public Sprite icon;
		public Currency rewardCurrency;
		public ObscuredTypes.ObscuredFloat limit  = 1000;
		public ObscuredTypes.ObscuredInt rewardAmount = 10;
	}
}
