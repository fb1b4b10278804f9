/*
 * Implemented by objects that login hands the server's current time to.
 */
using System;

namespace BrivaVia
{
	public interface IPlayFabLoginParticipantServerTime
	{
		void ServerTimeReceived(DateTime serverTime);
	}
}
