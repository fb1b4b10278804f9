using UnityEngine;

/// <summary>
/// One of the five referral rewards, reached when FriendReferralReached gets to ReferralsNeeded.
/// </summary>
public class ReferralReward : MonoBehaviour
{
    public int ReferralsNeeded;
    public GameObject Reached_GO;

    public void RefreshRewardAvailablity()
    {
        Reached_GO.SetActive(PlayerManager.instance.FriendReferralReached >= ReferralsNeeded);
    }

    /// <summary>
    /// Called for every reward each time FriendReferralReached rises, so only the reward it has
    /// just reached answers.
    /// </summary>
    public void GiveReward()
    {
        if (PlayerManager.instance.FriendReferralReached == ReferralsNeeded)
            Debug.Log("ReferralReward - reward for " + ReferralsNeeded + " referrals reached");
        RefreshRewardAvailablity();
    }
}
