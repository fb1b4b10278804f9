/*
 * A spin-wheel prize slot that pairs a PRIZE_REWARD type with an amount or a card ID. At startup,
 * Start shows the prize card on CardPlaceholder when a card is set. GiveReward grants the prize
 * through PlayerManager or CardManager, queues a matching GUIManager effect and then shows the
 * rewards.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;



public class SpinAward : MonoBehaviour
{

    public enum PRIZE_REWARD
    {
        GOLD = 0,
        CARD = 1,
        DUST = 2,
        GEMS = 3,
        SHARD_RARE = 4,
        SHARD_EPIC = 5,
        SHARD_LEGENDARY = 6,
        SHARD_MYTHICAL = 7
    }

    public PRIZE_REWARD Reward;
    public Card CardPlaceholder;

    public ObscuredInt Reward_Amount;
    public CardManager.ALL_CARDS Reward_CardID;
    public int Reward_ID;


    /// <summary>
    /// The placeholder is filled only when Reward_CardID is not NONE, so non-card prizes leave it
    /// untouched.
    /// </summary>
    void Start()
    {
        if (Reward_CardID != CardManager.ALL_CARDS.NONE)
        {
            CardPlaceholder.Card_ID = Reward_CardID;
            CardPlaceholder.SetupCard();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every PRIZE_REWARD value has a case here, so ShowRewards always follows exactly one grant.
    /// </summary>
    public void GiveReward()
    {
        switch (Reward)
        {
            // The card prize ignores Reward_Amount and awards one card with the ID Reward_CardID.
            case PRIZE_REWARD.CARD:
                CardManager.instance.AwardCard(Reward_CardID);
                GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, Reward_CardID);
                break;
            case PRIZE_REWARD.GOLD:
                PlayerManager.instance.AddGold(Reward_Amount);
                GUIManager.instance.AddEffect(0, 0, 0, 0, Reward_Amount, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            case PRIZE_REWARD.DUST:
                PlayerManager.instance.AddDust(Reward_Amount);
                GUIManager.instance.AddEffect(0, 0, Reward_Amount, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            case PRIZE_REWARD.GEMS:
                PlayerManager.instance.AddGems(Reward_Amount);
                GUIManager.instance.AddEffect(Reward_Amount, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;

            // AddShardEffect takes rare, epic, legendary and mythical amounts in positions one to
            // four. The fifth position stays 0 in every call here.
            case PRIZE_REWARD.SHARD_RARE:
                PlayerManager.instance.AddRareShards(Reward_Amount);
                GUIManager.instance.AddShardEffect(Reward_Amount, 0, 0, 0, 0);
                break;

            case PRIZE_REWARD.SHARD_EPIC:
                PlayerManager.instance.AddEpicShards(Reward_Amount);
                GUIManager.instance.AddShardEffect(0, Reward_Amount, 0, 0, 0);
                break;

            case PRIZE_REWARD.SHARD_LEGENDARY:
                PlayerManager.instance.AddLegendaryShards(Reward_Amount);
                GUIManager.instance.AddShardEffect(0, 0, Reward_Amount, 0, 0);
                break;

            case PRIZE_REWARD.SHARD_MYTHICAL:
                PlayerManager.instance.AddMythicalShards(Reward_Amount);
                GUIManager.instance.AddShardEffect(0, 0, 0, Reward_Amount, 0);
                break;


        }
        GUIManager.instance.ShowRewards();
    }

}
