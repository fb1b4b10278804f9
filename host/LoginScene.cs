// The login objects that both scenes hold: PlayFabLogin with its gates, the currencies and the
// energy, the achievements and the day clocks, with their inspector values.
using BrivaVia;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Build creates every object as its own root unless a parent transform is passed, and links
	/// objects by assigning fields directly rather than by name lookup.
	/// </summary>
	public static class LoginScene
	{
		public static void Build()
		{
			// The three detection components are made as separate scene objects and stored in
			// PlayFabLogin's gate fields.
			var login = Scene.Add<PlayFabLogin>();
			login.versionDetection = Scene.Add<VersionDetection>();
			login.multipleLoginDetection = Scene.Add<MultipleLoginDetection>();
			login.softBanDetection = Scene.Add<SoftBanDetection>();

			var currencies = Scene.Add<CurrencyManager>();
			// goldEarned also feeds the GoldCollector achievement below, so achievement progress
			// follows gold earned rather than the current balance.
			var goldEarned = Scene.Add<Stat_Int>("GoldEarned", currencies.transform);
			var goldSpent = Scene.Add<Stat_Int>("GoldSpent", currencies.transform);
			currencies.Gold = NewCurrency("Gold", "GO", currencies.transform);
			// Only Gold gets earned and spent stats; Gems and Food have neither.
			currencies.Gold.stat_Inc = goldEarned;
			currencies.Gold.stat_Dec = goldSpent;
			currencies.Gems = NewCurrency("Gems", "GE", currencies.transform);
			currencies.Food = NewCurrency("Food", "FO", currencies.transform);
			// Only the gold label sets gold to true; the gems label keeps the component's default.
			Scene.Add<CurrencyLabel>("GoldLabel").gold = true;
			Scene.Add<CurrencyLabel>("GemsLabel");

			var energy = Scene.Add<EnergyManager>();
			energy.Food = Scene.Add<Energy>("FoodEnergy", energy.transform);
			// One minute per replenish, so TotalSeconds is 60.
			energy.Food.replenishDuration = new TimerSpan { minutes = 1 };
			Scene.Add<EnergyLabel>();
			Scene.Add<EnergyTimeLabel>();

			var achievements = Scene.Add<AchievementManager>();
			var goldAchievement = Scene.Add<Achievement_Int>("GoldCollector", achievements.transform);
			goldAchievement.sourceStat = goldEarned;
			// Tiers rise by limit: 100 gold earned grants 5 gems and 1000 grants 20 more.
			goldAchievement.tiers = new[]
			{
				new Tier_Int { name = "Gold Collector I", limit = 100, rewardCurrency = currencies.Gems, rewardAmount = 5 },
				new Tier_Int { name = "Gold Collector II", limit = 1000, rewardCurrency = currencies.Gems, rewardAmount = 20 },
			};
			achievements.Achievements = new AbstractAchievement[] { goldAchievement };

			// Lantelin.NextTimeChecker.GameDayClock finds this object by type, and
			// Lantelin.PreLogin registers it for the server time.
			Scene.Add<NextGameDayPlayFabChecker_Hours>();
			Scene.Add<NextGameDayHoursTimeLabel>().gameDayClock = true;
			Scene.Add<NextDayChecker>();
			Scene.Add<NextHourChecker>();
			Scene.Add<NextGameDayChecker_Hours>();
		}

		/// <summary>
		/// The object takes the display name, and the short code goes into virtualCurrencyName.
		/// </summary>
		internal static Currency NewCurrency(string name, string code, Transform parent)
		{
			var c = Scene.Add<Currency>(name, parent);
			c.virtualCurrencyName = code;
			return c;
		}
	}
}
