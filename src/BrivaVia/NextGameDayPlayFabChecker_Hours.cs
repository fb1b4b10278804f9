/*
 * Counts the seconds until the next game-day boundary on the server clock. Lantelin.PreLogin
 * registers it for the server time, and until ServerTimeReceived runs the countdown is 0.
 */
using System;
using UnityEngine;

namespace BrivaVia
{
	/// <summary>
	/// Game days of gameDayHours hours on the server's clock.
	/// </summary>
	public class NextGameDayPlayFabChecker_Hours : MonoBehaviour, IPlayFabLoginParticipantServerTime
	{
		public int gameDayHours = 8;
		bool serverTimeKnown = false;

		public void ServerTimeReceived(DateTime serverTime)
		{
			// A length that does not divide 24 still runs, but the boundaries drift across
			// midnight.
			if(24 % gameDayHours != 0)
				Debug.LogWarning("GameDay length (" + gameDayHours + "h) is not whole fraction of a day(24h). Game days will not be calculated properly!");
			serverTimeKnown = true;
		}

		public int GetSecondToNextGameDay()
		{
			if(serverTimeKnown == false)
				return 0;
			DateTime now = Lantelin.ServerTime.GetSoftServerTime();
			// Example with 8-hour days: at 13:20 the hour rounds down to 8:00, the next boundary
			// is 16:00, and the result is 9600 seconds. At 23:00 the boundary rolls over to
			// midnight of the next day.
			DateTime nextGameDay = new DateTime(now.Year, now.Month, now.Day, now.Hour / gameDayHours * gameDayHours, 0, 0).AddHours(gameDayHours);
			return (int)nextGameDay.Subtract(now).TotalSeconds;
		}
	}
}
