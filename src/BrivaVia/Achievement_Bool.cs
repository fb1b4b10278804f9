/**
 * Achievement which is achieved when some bool value is true
 * Separate file per class is unnecessary everywhere in this project, but in Unity, when you create a script, the file name must match contained class
 **/ 
using UnityEngine;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

namespace BrivaVia
{
	/// <summary>
	/// Achievement which is achieved when some bool value is true
	/// </summary>
	public class Achievement_Bool : AbstractAchievement 
	{
		/// <summary>
		/// Must hold at least one tier. CurrentTier indexes it and MaxTier is Length-1, so three
		/// tiers give tiers 0 to 2.
		/// </summary>
		public Tier_Bool[] tiers;

		private Tier_Bool CurrentTierClass { get { return tiers[CurrentTier]; } }
		public override int MaxTier { 
			get 
			{ 
				return tiers.Length-1; 
			}
		}

		/// <summary>
		/// A bool tier has no partial progress. The bar reports a fixed 0 of 1, and only Completed
		/// changes.
		/// </summary>
		public override bool HasProgress { 
			get {
				return false;
			} 
		}

		public override float CurrentProgress { 
			get {
				return 0f;
			}
		}

		public override float MaxProgress { 
			get {
				return 1f;
			}
		}

		/// <summary>
		/// Each tier reads its own boolStat, so tiers can track different flags rather than one
		/// shared value.
		/// </summary>
		public override bool Completed {
			get {
				return (CurrentTierClass.boolStat.Overall);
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
				return (int) CurrentTierClass.rewardAmount;
			}
		}
	}

	/// <summary>
	/// Tier for Achievement_Bool
	/// <summary>
	[System.Serializable]
	public class Tier_Bool
	{
		public string name  = "Achievement Name";
		public string description  = "Achievement description";
		public Sprite icon;
		public Stat_Bool boolStat;
		public Currency rewardCurrency;
		/// <summary>
		/// Kept obscured in memory; RewardAmount casts it back to a plain int.
		/// </summary>
		public ObscuredTypes.ObscuredInt rewardAmount = 10;
	}
}
