/*
 * A souvenir shop item that is bought with buddy coins. SetupButton reads this item's sold-out
 * flag from FriendsManager's list at index. A purchase deducts the price, marks the item sold out
 * and grants the Reward with its GUIManager effect. The flag "1" is then written back at index and
 * PlayfabManager saves the list.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class SouvenirButton : MonoBehaviour {

    public Button Button;
    public Image SoldOut_Image;

    /// <summary>
    /// A price of 0 blocks the purchase instead of making the item free.
    /// </summary>
    public ObscuredInt Price_BuddyCoins;

    private bool soldOut;

    /// <summary>
    /// Position of this item's flag in FriendsManager.instance.SouveniersAvailable; the read and
    /// the write both use it.
    /// </summary>
    public int index;

    public SOUVENIR_REWARD Reward;
    public ObscuredInt RewardAmount;

    public enum SOUVENIR_REWARD
    {
        DUST = 0,
        GEMS = 1,        
        EPIC = 2,
        LEGENDARY = 3,
        SHARD_MYTHICAL = 4
    }

    int button_Position;


    /// <summary>
    /// Setting this property also shows the sold-out image and disables the button, so the display
    /// always matches the flag.
    /// </summary>
    public bool SoldOut
    {
        get { return soldOut; }
        set
        {
            soldOut = value;
            SoldOut_Image.gameObject.SetActive(soldOut);
            Button.interactable = !soldOut;
        }
    }

    public int Button_Position
    {
        get { return button_Position; }
        set { button_Position = value; }

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void GiveReward()
    {
        switch (Reward)
        {
            case SOUVENIR_REWARD.DUST:
                PlayerManager.instance.AddDust(RewardAmount);
                GUIManager.instance.AddEffect(0, 0, RewardAmount, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;

            case SOUVENIR_REWARD.GEMS:
                PlayerManager.instance.AddGems(RewardAmount);
                GUIManager.instance.AddEffect(RewardAmount, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            
            // The epic and legendary rewards always grant the same fixed card.
            case SOUVENIR_REWARD.EPIC:

                CardManager.ALL_CARDS epicCard = CardManager.ALL_CARDS.SKELETON_MAGE_LVL_0;
                GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, epicCard);
                // RewardAmount is ignored here, because exactly one copy of the fixed card is
                // awarded.
                CardManager.instance.AwardCard(epicCard);
                break;
            
            case SOUVENIR_REWARD.LEGENDARY:
                CardManager.ALL_CARDS legendaryCard = CardManager.ALL_CARDS.CYCLOPS_LVL_0;
                GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, legendaryCard);
                CardManager.instance.AwardCard(legendaryCard);
                break;

            case SOUVENIR_REWARD.SHARD_MYTHICAL:
                PlayerManager.instance.AddMythicalShards(RewardAmount);
                // AddShardEffect takes the mythical amount in its fourth position.
                GUIManager.instance.AddShardEffect(0, 0, 0, RewardAmount, 0);
                break;
        }
        GUIManager.instance.ShowRewards();


        // Storing "1" makes SetupButton treat this item as sold out after the list is saved and
        // read back.
        FriendsManager.instance.SouveniersAvailable.GetItems_List()[index] = "1";
        PlayfabManager.instance.SaveSouveniersAvailable();
    }

    public void ButtonSouvenierClicked()
    {
        if (SoldOut == false)
        {
            if (Price_BuddyCoins != 0)
            {
                if (PlayerManager.instance.BuddyCoins >= Price_BuddyCoins)
                {
                    PlayerManager.instance.SubBuddyCoins(Price_BuddyCoins);
                    // The item is marked sold out before the reward is granted, which disables the
                    // button against a second click.
                    SoldOut = true;
                    
                    GiveReward();
                }
                else
                {
                    Debug.Log("malo BC " + PlayerManager.instance.BuddyCoins.ToString());
                }
            }
            else {
                Debug.Log("stoji to 0: " + Price_BuddyCoins.ToString());
            }
        }

        else
        {
            Debug.Log("je to souldout " + SoldOut.ToString());
        }
    }

    public void SetupButton()
    {
        // int.Parse throws on text that is not a number. A value of 1 means sold out and any other
        // number means available. Until this runs, the button and image are not synced with
        // soldOut.
        SoldOut = int.Parse(FriendsManager.instance.SouveniersAvailable.GetItems_List()[index]) == 1;
    }
}
