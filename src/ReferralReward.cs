using UnityEngine;

/// <summary>
/// One of the five referral rewards: its gems are paid when FriendReferralReached gets to ReferralsNeeded.
/// </summary>
public class ReferralReward : MonoBehaviour
{
    public int ReferralsNeeded;
    public int Gems;
    public GameObject Reached_GO;

    public void RefreshRewardAvailablity()
    {
        Reached_GO.SetActive(PlayerManager.instance.FriendReferralReached >= ReferralsNeeded);
    }

    /// <summary>
    /// Called for every reward each time FriendReferralReached rises by one, so only the reward it has
    /// just reached pays.
    /// </summary>
    public void GiveReward()
    {
        if (PlayerManager.instance.FriendReferralReached == ReferralsNeeded)
        {
            PlayerManager.instance.AddGems(Gems);
            GUIManager.instance.AddEffect(Gems, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();
        }
        RefreshRewardAvailablity();
    }
}
