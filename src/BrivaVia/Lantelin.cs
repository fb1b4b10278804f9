/*
 * A static front door to the framework. The scene's managers are found by type on first use and
 * cached, and PreLogin registers the currency, achievement and game-day objects with the login so
 * they get its results. ServerTime keeps the last fetched server time with the game time it
 * arrived at, which lets GetSoftServerTime advance it without asking again. Timer keeps named
 * timers on one ticker object that is made on first use, and Saver and Utils turn values into
 * invariant-culture text for storage and display.
 */
using System;
using System.Globalization;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace BrivaVia
{
	/// <summary>
	/// Static entry to the framework: the scene's login, currencies, energies and clocks, and the device, server-time, timer and formatting services.
	/// </summary>
	public static class Lantelin
	{
		public static event Action<bool> OnIsBusyEvent;
		public static event Action OnPlayFabErrorEvent;

		public static void TriggerIsBusy(bool isBusy)
		{
			if(OnIsBusyEvent != null)
				OnIsBusyEvent(isBusy);
		}

		public static void TriggerPlayFabError()
		{
			Debug.Log("Lantelin - PlayFab error");
			if(OnPlayFabErrorEvent != null)
				OnPlayFabErrorEvent();
		}

		/// <summary>
		/// Registers the framework's own login participants found in the scene.
		/// </summary>
		public static void PreLogin()
		{
			if(Currency != null)
				Account.Login.AddLoginParticipantInventory(Currency);
			// The achievement manager is looked up again on each call and not cached.
			AchievementManager achievementManager = UnityEngine.Object.FindObjectOfType<AchievementManager>();
			if(achievementManager != null)
				Account.Login.AddLoginParticipantUser(achievementManager);
			// The game-day clock needs the server time, so it joins as a server-time participant
			// rather than an inventory or user one.
			if(NextTimeChecker.GameDayClock != null)
				Account.Login.AddLoginParticipantServerTime(NextTimeChecker.GameDayClock);
		}

		static CurrencyManager currency;
		public static CurrencyManager Currency
		{
			get
			{
				// A destroyed object compares equal to null under Unity's overloaded ==, so the
				// lookup runs again after the old manager is gone.
				if(currency == null)
					currency = UnityEngine.Object.FindObjectOfType<CurrencyManager>();
				return currency;
			}
		}

		static EnergyManager energy;
		public static EnergyManager Energy
		{
			get
			{
				if(energy == null)
					energy = UnityEngine.Object.FindObjectOfType<EnergyManager>();
				return energy;
			}
		}

		public static class Account
		{
			static PlayFabLogin login;
			public static PlayFabLogin Login
			{
				get
				{
					if(login == null)
						login = UnityEngine.Object.FindObjectOfType<PlayFabLogin>();
					return login;
				}
			}
		}

		public static class NextTimeChecker
		{
			static NextGameDayPlayFabChecker_Hours gameDayClock;
			public static NextGameDayPlayFabChecker_Hours GameDayClock
			{
				get
				{
					if(gameDayClock == null)
						gameDayClock = UnityEngine.Object.FindObjectOfType<NextGameDayPlayFabChecker_Hours>();
					return gameDayClock;
				}
			}
		}

		public static class Saver
		{
			/// <summary>
			/// Values kept on the device.
			/// </summary>
			public static class Lantelin
			{
				public static void Save<T>(T value, string key)
				{
					// The invariant culture keeps a decimal point in stored numbers, so 1.5 is
					// saved as "1.5" on any device and Load can read it back.
					PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
					PlayerPrefs.Save();
				}

				public static T Load<T>(string key)
				{
					// A missing key reads as an empty string, which numeric types cannot convert
					// from; Exists lets a caller test the key first.
					return (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T), CultureInfo.InvariantCulture);
				}

				public static bool Exists(string key)
				{
					return PlayerPrefs.HasKey(key);
				}
			}
		}

		public static class ServerTime
		{
			static DateTime? lastServerTime;
			static float lastServerTimeAt;

			public static void GetServerTime(Action<DateTime?> callback)
			{
				PlayFabClientAPI.GetTime(new GetTimeRequest(), (GetTimeResult result) =>
				{
					// Stores the answer along with the game time it arrived at; GetSoftServerTime
					// measures from that point.
					lastServerTime = result.Time;
					lastServerTimeAt = Time.time;
					callback(result.Time);
				}, (PlayFabError error) =>
				{
					Debug.Log("Lantelin.ServerTime - GetServerTime failed. Error: " + error.Error.ToString() + ", ErrorMessage: " + error.ErrorMessage);
					// On failure the callback gets null, and the previously cached time stays in
					// use.
					callback(null);
				});
			}

			/// <summary>
			/// The last server time moved on by the game time since; the device's UTC time until the server has answered.
			/// </summary>
			public static DateTime GetSoftServerTime()
			{
				if(lastServerTime == null)
					return DateTime.UtcNow;
				// Example: if the server said 12:00:00 at game time 10 s, then at game time 70 s
				// this returns 12:01:00.
				return ((DateTime)lastServerTime).AddSeconds(Time.time - lastServerTimeAt);
			}
		}

		public static class Timer
		{
			static TimerTicker ticker;
			static TimerTicker Ticker
			{
				get
				{
					if(ticker == null)
						ticker = new GameObject("Lantelin.Timer").AddComponent<TimerTicker>();
					return ticker;
				}
			}

			public static TimerAction RegisterTimer(string name, TimerSpan span)
			{
				TimerAction timer = new TimerAction(span);
				// Registering a name a second time replaces the earlier timer, so the ticker stops
				// ticking the old one.
				Ticker.timers[name] = timer;
				return timer;
			}

			public static bool ExistsTimer(string name)
			{
				return Ticker.timers.ContainsKey(name);
			}

			public static TimerAction GetTimer(string name)
			{
				// An unknown name throws KeyNotFoundException; ExistsTimer checks for the name
				// first.
				return Ticker.timers[name];
			}

			public static bool IsTimerRunning(TimerAction timer)
			{
				return timer.IsRunning;
			}

			public static void StartTimer(TimerAction timer)
			{
				timer.Start();
			}

			public static void StopTimer(TimerAction timer)
			{
				timer.Stop();
			}
		}

		public static class Utils
		{
			public static string GetFormatedAmount(int amount)
			{
				// 1234567 becomes "1,234,567".
				return amount.ToString("#,##0", CultureInfo.InvariantCulture);
			}

			/// <summary>
			/// hh:mm:ss
			/// </summary>
			public static string GetFormattedTime_Hours(int seconds)
			{
				seconds = Math.Max(0, seconds);
				// Hours do not wrap: 3725 gives "01:02:05" and 90000 gives "25:00:00". A negative
				// count shows as "00:00:00".
				return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
			}

			/// <summary>
			/// mm:ss
			/// </summary>
			public static string GetFormattedTime_Minutes(int seconds)
			{
				seconds = Math.Max(0, seconds);
				// Minutes do not wrap: 3725 gives "62:05".
				return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
			}

			public static bool IsAtLeastNextDay(DateTime now, DateTime last)
			{
				// Only calendar dates are compared, so 23:59 followed by 00:01 on the next day
				// counts as the next day.
				return now.Date > last.Date;
			}

			public static bool IsAtLeastNextHour(DateTime now, DateTime last)
			{
				// Both times are cut down to the whole hour: 10:01 and 10:59 give false, while
				// 10:59 and 11:00 give true.
				return now.Date.AddHours(now.Hour) > last.Date.AddHours(last.Hour);
			}
		}
	}
}
