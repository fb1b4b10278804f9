/*
 * Holds integer and boolean stat fields, and resets stats by broadcasting reset messages to this
 * object and its children.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour 
{
	public Stat_Int KilledEnemies;
	public Stat_Int LootedGold;
	public Stat_Int LootedGems;
	public Stat_Int KeysFound;
	
	public Stat_Bool Dungeon5Beaten;
	public Stat_Bool Dungeon10Beaten;
	public Stat_Bool Dungeon15Beaten;
	
	public void ResetDaily()
	{
		// DontRequireReceiver keeps Unity from logging an error when no component handles the
		// message.
		BroadcastMessage("SM_ResetDaily", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ResetOverall()
	{
		// Sends a different message name from ResetDaily, so the daily and overall resets reach
		// separate handlers.
		BroadcastMessage("SM_ResetOverAll", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ResetAll()
	{
		ResetDaily();
		ResetOverall();
	}
}
