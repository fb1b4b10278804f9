using System;

namespace BrivaVia
{
	/// <summary>
	/// Judges the player's behaviour at login. The base monitor finds every player fine.
	/// </summary>
	public class BehaviouralMonitor
	{
		public event Action PlayerFineEvent;
		public event Action PlayerSuspiciousEvent;
		public event Action PlayerCheaterEvent;
		public event Action<string> CheckFailedEvent;

		public static BehaviouralMonitor AlwaysFine()
		{
			return new BehaviouralMonitor();
		}

		public virtual void CheckPlayerBehaviour()
		{
			TriggerPlayerFineEvent();
		}

		protected void TriggerPlayerFineEvent()
		{
			if(PlayerFineEvent != null)
				PlayerFineEvent();
		}
		protected void TriggerPlayerCheaterEvent()
		{
			if(PlayerCheaterEvent != null)
				PlayerCheaterEvent();
		}
	}
}
