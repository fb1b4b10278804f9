/*
 * Copies saved achievement tier and claimed state from PlayFab user data into each listed
 * achievement after login.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace BrivaVia
{
	public class AchievementManager : MonoBehaviour, IPlayFabLoginParticipantUser
	{
		public AbstractAchievement[] Achievements;
		
		public void UserDataReceived(GetUserDataResult result)
		{			
			// If a key is missing, that value is left as it is. If the stored text cannot be
			// parsed, int.Parse or bool.Parse throws.
			foreach(AbstractAchievement achievement in Achievements)
			{
				if(result.Data.ContainsKey(achievement.Key_CurrTier))
				{
					achievement._SetCurrTier(int.Parse(result.Data[achievement.Key_CurrTier].Value));
				}
				
				if(result.Data.ContainsKey(achievement.Key_CurrTierClaimed))
				{
					achievement._SetCurrTierClaimed(bool.Parse(result.Data[achievement.Key_CurrTierClaimed].Value));
				}
			}		
		}
	}
}
