/*
 * Sells one bazaar item: a click either buys at once or opens a confirmation window, which calls
 * back PromptCheckPassed when confirmed. A purchase charges gold if Price_Gold is nonzero,
 * otherwise gems if Price_Gem is nonzero. It then marks the item sold out, grants the reward
 * through GiveReward and saves through PlayfabManager. GiveReward credits PlayerManager, queues a
 * matching effect in GUIManager, shows the rewards and records the sold state in
 * GUIManager.BazaarPrize_IsSoldout at Button_Position, so Button_Position must be a valid index
 * before any purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class BazaarButton : MonoBehaviour
{
    /// <summary>
    /// Unity stores enum fields set in the inspector by their integer value, so reordering these
    /// members would change the reward on objects that are already configured.
    /// </summary>
    public enum BAZAAR_REWARD { TICKET, MEAT, DUST, GEMS, UNCOMMON, RARE, EPIC, LEGENDARY, SHARD_PRIMAL, SHARD_MYTHICAL, SHARD_LEGENDARY, SHARD_EPIC, SHARD_RARE };

    public Button Button;
    public Image SoldOut_Image;
	public ObscuredInt Price_Gold;
	public ObscuredInt Price_Gem;
    public BAZAAR_REWARD Reward;
    public bool HasPromptWindow;
    /// <summary>
    /// Used for currency, ticket and shard rewards; the card rewards ignore it and always draw one
    /// random card.
    /// </summary>
    public ObscuredInt RewardAmount;

    private bool soldOut;
    /// <summary>
    /// Setting this also shows the sold-out image and disables the button, so both references must
    /// be assigned before any assignment; writing the field directly leaves the UI unchanged.
    /// </summary>
    public bool SoldOut
    {
        get
        {
            return soldOut;
        }
        set
        {
            soldOut = value;
            SoldOut_Image.gameObject.SetActive(soldOut);
            Button.interactable = !soldOut;
        }
    }

    private int button_Position;
    /// <summary>
    /// Index into GUIManager.BazaarPrize_IsSoldout, written by GiveReward after every purchase.
    /// </summary>
    public int Button_Position
    {
        get
        {
            return button_Position;
        }
        set
        {
            button_Position = value;
        }
    }

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void GiveReward()
    {
        switch(Reward)
        {
            // AddEffect's first four arguments carry gems, meat, dust and tickets in that order,
            // as the cases here use them; the last carries a card, NONE when no card is shown.
            case BAZAAR_REWARD.MEAT:
                PlayerManager.instance.AddMeat(RewardAmount);
				GUIManager.instance.AddEffect(0, RewardAmount, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            case BAZAAR_REWARD.DUST:
                PlayerManager.instance.AddDust(RewardAmount);
				GUIManager.instance.AddEffect(0, 0, RewardAmount, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            case BAZAAR_REWARD.GEMS:
                PlayerManager.instance.AddGems(RewardAmount);
				GUIManager.instance.AddEffect(RewardAmount, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            case BAZAAR_REWARD.UNCOMMON:
                // The card that was drawn is passed on to AddEffect so the effect shows it.
                var uncommon = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_ALL, true, true);
				GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, uncommon);
                break;
            case BAZAAR_REWARD.RARE:
                var rare = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.RARE_ALL, true, true);
				GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, rare);
                break;
            case BAZAAR_REWARD.EPIC:
                var epic = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.EPIC_ALL, true, true);
				GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, epic);
                break;
            case BAZAAR_REWARD.LEGENDARY:
                var legendary = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.LEGENDARY_ALL, true, true);
				GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, legendary);
                break;
            case BAZAAR_REWARD.TICKET:
                PlayerManager.instance.AddTicket(RewardAmount);
				GUIManager.instance.AddEffect(0, 0, 0, RewardAmount, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                break;
            case BAZAAR_REWARD.SHARD_RARE:
                PlayerManager.instance.AddRareShards(RewardAmount);
				// AddShardEffect takes amounts in the order rare, epic, legendary, mythical, then
				// primal.
				GUIManager.instance.AddShardEffect(RewardAmount,0,0,0,0);
                break;
            case BAZAAR_REWARD.SHARD_EPIC:
                PlayerManager.instance.AddEpicShards(RewardAmount);
				GUIManager.instance.AddShardEffect(0, RewardAmount, 0,0,0);
                break;
            case BAZAAR_REWARD.SHARD_LEGENDARY:
                PlayerManager.instance.AddLegendaryShards(RewardAmount);
				GUIManager.instance.AddShardEffect(0,0, RewardAmount,0,0);
                break;
            case BAZAAR_REWARD.SHARD_MYTHICAL:
                PlayerManager.instance.AddMythicalShards(RewardAmount);
				GUIManager.instance.AddShardEffect(0,0,0, RewardAmount,0);
                break;
            case BAZAAR_REWARD.SHARD_PRIMAL:
                PlayerManager.instance.AddPrimalShards(RewardAmount);
				GUIManager.instance.AddShardEffect(0,0,0,0, RewardAmount);
                break;
            // A value outside the enum grants nothing, yet the code below still shows rewards and
            // marks the item sold.
            default:
                break;
        }
		GUIManager.instance.ShowRewards();
		// Runs after every case, so the stored sold flag is set even when nothing was granted.
		GUIManager.instance.BazaarPrize_IsSoldout[Button_Position] = true;
    }

    public void ButtonBazaarClicked()
    {
        if(!SoldOut)
        {
            if (!HasPromptWindow)
            {
                // Gold takes precedence: when Price_Gold is nonzero the gem price is never
                // checked, and with both prices zero the click does nothing. If Price_Gold is 0,
                // Price_Gem is 50 and Diamonds is 40, the check fails and nothing changes, with no
                // message.
                if (Price_Gold != 0)
                {
                    if (PlayerManager.instance.Gold >= Price_Gold)
                    {
                        // The currency is taken and the item locked before the reward is granted,
                        // and saving comes last so that the save sees both changes.
                        PlayerManager.instance.SubGold(Price_Gold);
                        SoldOut = true;
                        GiveReward();
                        PlayfabManager.instance.SaveBazaarRewards();
                    }
                }
                else if(Price_Gem != 0)
                {
                    if (PlayerManager.instance.Diamonds >= Price_Gem)
                    {
                        PlayerManager.instance.SubGems(Price_Gem);
                        SoldOut = true;
                        GiveReward();
                        PlayfabManager.instance.SaveBazaarRewards();
                    }
                }
            }
            else
            {
                // No currency is taken here; the purchase waits for the window's OK, which calls
                // PromptCheckPassed.
                GUIManager.instance.BazaarPrompt.ShowPrompt(this);
            }
        }
    }

    public void PromptCheckPassed()
    {
        // Follows the same purchase path as ButtonBazaarClicked, with the same SoldOut guard and
        // the same gold-before-gems rule, but skips the prompt check.
        if (!SoldOut)
        {
            if (Price_Gold != 0)
            {
                if (PlayerManager.instance.Gold >= Price_Gold)
                {
                    PlayerManager.instance.SubGold(Price_Gold);
                    SoldOut = true;
                    GiveReward();
                    PlayfabManager.instance.SaveBazaarRewards();
                }
            }
            else if (Price_Gem != 0)
            {
                if (PlayerManager.instance.Diamonds >= Price_Gem)
                {
                    PlayerManager.instance.SubGems(Price_Gem);
                    SoldOut = true;
                    GiveReward();
                    PlayfabManager.instance.SaveBazaarRewards();
                }
            }
        }
    }
}
