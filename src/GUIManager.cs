/*
 * Drives much of the game's menu interface from one scene object. It reads state from other
 * singleton managers (player, cards, dungeon, guild, arena, inventory, purchases) and turns it
 * into button availability, badge visibility, prices and bonus labels. Rewards are queued as
 * ShowEffectClass records by AddEffect or AddShardEffect, and ShowRewards shows them one per call
 * by copying the first record into variables of the Effects_Flow PlayMaker state machine and
 * firing its events. Spin-wheel and bazaar prizes are kept as lists of indexes into prefab pools;
 * getters turn these into semicolon-separated strings, and the load methods parse them back before
 * the buttons are spawned under fixed slot holders. The evolution screen gathers identical cards
 * in a private list, and once it holds four the paid evolve methods roll for success, remove the
 * cards from the player's collections and award the result card.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CompleteProject;
using PlayFab.ClientModels;
using UnityEngine.UI;
using BrivaVia;
using UnityEngine.Analytics;

public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Cached result of the scene search done by the instance getter.
    /// </summary>
    private static GUIManager _instance;

    public Text HeirloomDailyReward_Text;

    public PromptPanel VideoAdPanel;
    public PromptPanel PromptPanelWindow;
    /// <summary>
    /// Raises OnCodeReward, which Start wires to GiveReward.
    /// </summary>
    public CodeRedeemerPanel PanelRedeem;
    public BazaarPromptWindow BazaarPrompt;
    public HeirloomPanel HeirloomWindow;


    public GameObject HallOfFameEntryPrefab;


    public Text Help_Paragon_Bonus_Text;

    public Text LinkFBDescription_Text;
    public Text LinkFB_Text;
    public Text LastStandPrice_Text;
    /// <summary>
    /// Gem cost of the next last-stand purchase. It starts at the inspector value (3 unless changed
    /// there), is checked by UpdateLastStandGemButton and is raised after each paid purchase.
    /// </summary>
    public int LastStandGemPrice = 3;
    public Text ProfileChangeNamePlaceholder_Text;
   

    public PlayerDeckInfo PlayerDeckInfoWindow;
    public GameObject Riddle;

    public GameObject InventoryNotEmptyErrorParagon;

    /// <summary>
    /// The login and profile mute toggles mirror each other. Each mute handler sets both toggles
    /// and the stored preference together.
    /// </summary>
    public Toggle AudioMute_Login_Toggle;

    public Toggle AudioMute_Profile_Toggle;
    


    public GameObject PatronCardInfo_GO;
    public Text PatronNameCardInfo_Text;

    public GameObject SaleBanner;


    public GameObject Effects_ShardList;

    public GameObject Bazaar_Extra1_GO;
    public GameObject Bazaar_Extra2_GO;


    public Text LoginReward_GemAmount_Text;

    public Text CardLordStatus_Text;
    public Text CardLordStatus_DaysLeft_Text;

    public InputField CheatInput_Input;

   

    public GameObject SalePanel_GO;
    public Text SalePanel_Description;

    public Text Sale_Text_1;
    public Text Sale_Text_2;
    public Text Sale_Text_3;
    public Text Sale_Text_4;
    public Text Sale_Text_5;
    public Text Sale_Text_6;

    public Text Sale_Text_1_OT;
    public Text Sale_Text_2_OT;
    public Text Sale_Text_3_OT;
    public Text Sale_Text_4_OT;
    public Text Sale_Text_5_OT;
    public Text Sale_Text_6_OT;

    public GameObject ReferralPanel_GO;
    public Text ReferralDescription_Text;

    public Text Referral_Text_1;
    public Text Referral_Text_2;
    public Text Referral_Text_3;
    public Text Referral_Text_4;
    public Text Referral_Text_5;
    public Text Referral_Text_6;
    public Text Referral_Text_1_OT;
    public Text Referral_Text_2_OT;
    public Text Referral_Text_3_OT;
    public Text Referral_Text_4_OT;
    public Text Referral_Text_5_OT;
    public Text Referral_Text_6_OT;
   
    public GameObject Banned_Auto_UI;
    public Text Banned_Auto_PlayfabID_Text;

    public GameObject Banned_UI;
    public GameObject News_UI;
    public Text Banned_PlyfabID_Text;

    public Text News_Title_Text;
    public Text News_Body_Text;

    /// <summary>
    /// Indexed in step with PlayerManager.OneTimeInapps by RefreshOneTimeInappsDisplay, which reads
    /// the first six entries, so the list needs at least six buttons.
    /// </summary>
    public List<GameObject> OneTimeInappButtons=new List<GameObject>();

    public bool AdLaunched;

    public GameObject GemBonus_Text;
	

    public GameObject GemCardLordBonus_Text;
    /// <summary>
    /// Supplies gemsAmounts, the base gem counts per package that SetupBonusGems uses for its bonus
    /// labels, and handles the BuyGems purchase calls.
    /// </summary>
    public Purchaser2 inApp_Unity;

    public GameObject DeckCanvas;
    public GameObject MM_Canvas;

    public GameObject Paragon_CardInfo_GO;
    public Text ParagonAmount_CardInfo_Text;


    public Button ParagonButton;
    public Text ParagonButtonLevelNeed_Text;
    public Text ParagonButtonMythicalNeed_Text;

    public Button ArenaButton;
    public Text ArenaButtonNeed_Text;
    public Button EvolveButton;
    public Text EvolveButtonNeed_Text;
    public Button DungeonButton;
    public Text DungeonButtonNeed_Text;
    public Button BazaarButton;
    public Text BazaarButtonNeed_Text;
    public Button FortuneButton;
    public Button PrimalChamberButton;
    public Text PrimaChamberButtonNeed_Text;
    public Text FortuneButtonNeed_Text;
    public Text CreateGuildButtonNeed_Text;
    public Text GuildButtonNeed_Text;

    public Text ShardNeed_Text;
    public Button ShardNeed_Button;

    public Button SendRewardForRecommendation_Button;
    public Text SendRewardForRecommendation_Text;

    public GameObject UI_LastStandPanel;
    public Button LastStand_Gem_Button;
    public ShowUnityAd LastStand_AD_Button;

    public RectTransform UI_HallOfFame_Content;

    public RectTransform UI_Content;

    public RectTransform UI_Content_Upgrade;

    public GameObject DungeonFree_GO;
    public GameObject DungeonNotFree_GO;

    public GameObject Spin_Free_GO;
    public GameObject Spin_Gems_GO;
    public GameObject Guarantee_Text;



    public GameObject Inventory_Important_GO;
    public GameObject Arena_Important_GO;

    public GameObject GemRewards_Important_GO;
    public GameObject DailyRewards_Important_GO;
    public GameObject Dungeon_Important_GO;
    public GameObject Spin_Important_GO;
    public GameObject SignUp_Important_GO;

    public Image ProgressExpProfile_Image;

    public Text SignUp_Day_Text;

    public List<SignUpButton> SignupButtons = new List<SignUpButton>();

    /// <summary>
    /// Pool of every spin-prize prefab, and SpinAwards_ID stores indexes into it. The pool can grow
    /// at run time when SetupSpinButton appends the two crusade-12 prizes, so it is not a
    /// fixed-size list.
    /// </summary>
    public List<GameObject> SpinAwards_ALL = new List<GameObject>();
    /// <summary>
    /// Twelve indexes into SpinAwards_ALL, one per wheel slot. RefreshNewSpinAwards rolls them, or
    /// LoadupSpinIDsListFromString parses them from the stored text.
    /// </summary>
    public List<int> SpinAwards_ID = new List<int>();
    /// <summary>
    /// Twelve slot holders. Each spawned prize becomes a child of one holder, and SetMarker moves
    /// the selector onto one of them.
    /// </summary>
    public List<GameObject> SpinAward_Place = new List<GameObject>();
    /// <summary>
    /// SpinAward components of the prizes now on the wheel, in slot order, so AwardPrize reaches
    /// slot n at index n-1.
    /// </summary>
    public List<SpinAward> SpinAwards = new List<SpinAward>();
    public GameObject SpinAward_ForLevel12_CrusadeLevelReached;
    public GameObject SpinAward_ForLevel12_CrusadeLevelReached_Shards;

    public GameObject PrizeSelectorParticle;
    public Button SpinButton;

    public Button NextFloorDungeon;

    public PlayMakerFSM SpinFSM;

    /// <summary>
    /// The getter rebuilds the text from SpinAwards_ID on every read and ends each ID with a
    /// semicolon, so IDs 3, 0, 7 give "3;0;7;". The setter only stores the text in the private
    /// field; SpinAwards_ID changes only when LoadupSpinIDsListFromString parses it.
    /// </summary>
    public string SpinPrizeIDs_string
    {   get
        {
            string returnValue=string.Empty;
            foreach (int IDs in SpinAwards_ID)
            {
                returnValue = returnValue + IDs.ToString()+";";
            }
            return returnValue;
        }
    set
        {
            spinPrizeIDs_string = value;
        }
    }

    /// <summary>
    /// Same scheme as SpinPrizeIDs_string, built from BazaarPrize_ID. Setting it does not touch the
    /// list until LoadPrizeIDsFieldsFromStrings runs.
    /// </summary>
    public string BazarPrizeIDs_string
    {
        get
        {
            string returnValue = string.Empty;
            foreach (int IDs in BazaarPrize_ID)
            {
                returnValue = returnValue + IDs.ToString() + ";";
            }
            return returnValue;
        }
        set
        {
            bazarPrizeIDs_string = value;
        }
    }

    /// <summary>
    /// Encodes each sold-out flag as one character, "1" for sold and "0" for not, with no
    /// separator, so eight flags give an eight-character string such as "00100000". The setter only
    /// stores the text for LoadPrizeIDsFieldsFromStrings.
    /// </summary>
    public string BazarPrize_IsSouldOut_string
    {
        get
        {
            string returnValue = string.Empty;
            foreach (bool soldOut in BazaarPrize_IsSoldout)
            {
                if (soldOut == true)
                {
                    returnValue = returnValue + "1";
                }
                else if (soldOut == false)
                {
                    returnValue = returnValue + "0";
                }
            }
            return returnValue;
        }
        set
        {
            bazarPrize_IsSouldOut_string = value;
        }
    }

    /// <summary>
    /// Raw text handed in through the three setters. Only the load methods read it, and
    /// RefreshNewBazaarButtons overwrites the two bazaar fields with freshly built text.
    /// </summary>
    private string spinPrizeIDs_string;
    private string bazarPrizeIDs_string;
    private string bazarPrize_IsSouldOut_string;

    public List<GameObject> SpinAward_Place_Golds=new List<GameObject>();

    /// <summary>
    /// Eight bazaar slot holders. SpawnBazaarButtons indexes BazaarPlace, BazaarPrize_ID and
    /// BazaarPrize_IsSoldout with the same slot number, 0 to 7.
    /// </summary>
    public List<GameObject> BazaarPlace = new List<GameObject>();
    /// <summary>
    /// Pool of bazaar button prefabs that BazaarPrize_ID values index into. RefreshNewBazaarButtons
    /// rolls over its whole count.
    /// </summary>
    public List<GameObject> BazaarButtonsALL = new List<GameObject>();
    public List<int> BazaarPrize_ID = new List<int>();
    public List<bool> BazaarPrize_IsSoldout = new List<bool>();

    public List<GemRewardsTask> GemRewards = new List<GemRewardsTask>();

    public RectTransform UI_Content_Evolve;
    public GameObject UI_CardMarker_Evolve;

    public Text ChangePlayerNameText;

    public Button Buy_Gold1x;
    public Button Buy_Gold5x;
    public Button Buy_Diamond1x;
    public Button Buy_Diamond5x;
    public Button Buy_Ticket1x;
    public Button Buy_Ticket5x;
    public Button ExchangeShards_Button;

    public DailyTask CollectTribute;
    public DailyTask DrawCards;
    public DailyTask UpgradeCreature;

    /// <summary>
    /// Card display reused by ShowRewards for card rewards. Its Card_ID is overwritten each time a
    /// queued entry carries a card.
    /// </summary>
    public Card Card_Obtained;

    public PlayMakerFSM Effects_Flow;

    /// <summary>
    /// Set by other code; ShowLastCanvas re-activates whatever it holds, so it must be assigned
    /// before that call.
    /// </summary>
    private GameObject lastCanvas;
    public GameObject LastCanvas { get { return lastCanvas; } set { lastCanvas = value; } }

    public GameObject EvolutionCanvas;
    public GameObject NoCardsFromEvolution;
    public GameObject EvolveButtonsGO_Epic;
    public GameObject EvolveButtonsGO_Legendary;
    public GameObject EvolveButtonsGO_Mythical;

    /// <summary>
    /// IDs of the cards placed in the evolution chamber, in the order chosen. Every entry equals
    /// the first, because CardSelectedToBeAddedToEvolution rejects a different card. EvolveCards
    /// acts only when the list holds exactly four.
    /// </summary>
    List<int> CardsInEvolutionChamber = new List<int>();

    public Shard Evolve_Shard_1;
    public Shard Evolve_Shard_2;
    public Shard Evolve_Shard_3;
    public Shard Evolve_Shard_4;

    public Button ClearEvolutionCards;

    public PlayMakerFSM Evolution_Flow;

    /// <summary>
    /// First-in, first-out queue of pending reward displays. Entries are appended at the end and
    /// ShowRewards consumes index 0.
    /// </summary>
    private List<ShowEffectClass> EffectQueue = new List<ShowEffectClass>();

    public GameObject upgradeCanvas;
    /// <summary>
    /// Reads upgradeCanvas directly, so the field must be assigned before anything asks.
    /// </summary>
    public bool UpgradeCanvasEnabled { get { return upgradeCanvas.activeSelf; } }

    /// <summary>
    /// On first use, finds an active GUIManager in the loaded scenes and caches it. If none exists
    /// it returns null and searches again on the next call. A destroyed instance compares equal to
    /// null under Unity's equality operator, which also triggers a fresh search.
    /// </summary>
    public static GUIManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUIManager>();
            }
            return _instance;
        }
    }


    // Use this for initialization
    public void Start()
    {
        // Removing before adding keeps a single GiveReward subscription if Start is called more
        // than once, so one redeemed code is not rewarded twice.
        PanelRedeem.OnCodeReward -= GiveReward;
        PanelRedeem.OnCodeReward += GiveReward;
        

        // Audio_MUTED holds 1 for muted and 0 for audible; any other stored value leaves the audio
        // state and toggles as they are. A missing key is written as 0, so later reads find it.
        if (PlayerPrefs.HasKey("Audio_MUTED"))
        {
            if (PlayerPrefs.GetInt("Audio_MUTED") == 1)
            {
                AudioListener.pause = true;
                AudioMute_Profile_Toggle.isOn = true;
                AudioMute_Login_Toggle.isOn = true;
            }
            else if(PlayerPrefs.GetInt("Audio_MUTED") == 0)
            {
                AudioListener.pause = false;
                AudioMute_Profile_Toggle.isOn = false;
                AudioMute_Login_Toggle.isOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("Audio_MUTED", 0);
            AudioListener.pause = false;
            AudioMute_Profile_Toggle.isOn= false;
            AudioMute_Login_Toggle.isOn = false;
        }
    }

    /// <summary>
    /// Handler for the login toggle. It copies the toggle's state to AudioListener.pause, stores it
    /// as 1 or 0 under Audio_MUTED and sets the profile toggle to match, so both screens show the
    /// same state.
    /// </summary>
    public void MuteAudioLogin()
    {
        if (AudioMute_Login_Toggle.isOn)
        {
            AudioListener.pause = AudioMute_Login_Toggle.isOn;
            PlayerPrefs.SetInt("Audio_MUTED", 1);
            AudioMute_Profile_Toggle.isOn = true;
            AudioMute_Login_Toggle.isOn = true;

        }
        else
        {
            AudioListener.pause = AudioMute_Login_Toggle.isOn;
            PlayerPrefs.SetInt("Audio_MUTED", 0);
            AudioMute_Profile_Toggle.isOn = false;
            AudioMute_Login_Toggle.isOn = false;

        }
    }

    /// <summary>
    /// Mirror of MuteAudioLogin, driven by the profile toggle. It writes the same preference key
    /// and sets the same two toggles.
    /// </summary>
    public void MuteAudioProfile()
    {
        if (AudioMute_Profile_Toggle.isOn)
        {
            AudioListener.pause = AudioMute_Profile_Toggle.isOn;
            PlayerPrefs.SetInt("Audio_MUTED", 1);
            AudioMute_Profile_Toggle.isOn = true;
            AudioMute_Login_Toggle.isOn = true;

        }
        else
        {
            AudioListener.pause = AudioMute_Profile_Toggle.isOn;
            PlayerPrefs.SetInt("Audio_MUTED", 0);
            AudioMute_Profile_Toggle.isOn = false;
            AudioMute_Login_Toggle.isOn = false;
        }
    }

    public void ShowLastCanvas()
    {
        lastCanvas.SetActive(true);
    }

    /// <summary>
    /// Enables each pack button only when the matching currency covers the matching CardManager
    /// price. The shard exchange button needs 6 ticket shards, the same amount
    /// ExchangeTicketShardsButtonClicked takes. Call this again after any balance change, since
    /// nothing here listens for one.
    /// </summary>
    public void RefreshAvailabilityOfPackButtons()
    {
        Buy_Ticket1x.interactable = PlayerManager.instance.Ticket >= CardManager.instance.TICKET_PACK1_PRICE;
        Buy_Ticket5x.interactable = PlayerManager.instance.Ticket >= CardManager.instance.TICKET_PACK5_PRICE;
        Buy_Gold1x.interactable = PlayerManager.instance.Gold >= CardManager.instance.GOLD_PACK1_PRICE;
        Buy_Gold5x.interactable = PlayerManager.instance.Gold >= CardManager.instance.GOLD_PACK5_PRICE;
        Buy_Diamond1x.interactable = PlayerManager.instance.Diamonds >= CardManager.instance.DIAMOND_PACK1_PRICE;
        Buy_Diamond5x.interactable = PlayerManager.instance.Diamonds >= CardManager.instance.DIAMOND_PACK5_PRICE;

        ExchangeShards_Button.interactable = PlayerManager.instance.TicketShards >= 6;
    }

    /// <summary>
    /// Hides the next-floor button, rather than only disabling it, while meat is below
    /// EXPLORE_MEAT_PRICE.
    /// </summary>
    public void RefreshAvailabilityDungeonNextFloor()
    {
        NextFloorDungeon.gameObject.SetActive(PlayerManager.instance.Meat >= DungeonManager.instance.EXPLORE_MEAT_PRICE);
    }

    /// <summary>
    /// Queues a reward display without changing any balance, so the caller grants the reward
    /// separately. The constructor takes gold and exp first and gems sixth, so the arguments are
    /// reordered here. A card is shown only when the card ID cast to int is not -1.
    /// </summary>
    public void AddEffect(int gemsAmount, int meatAmount, int dustAmount, int ticketAmount, int goldAmount, int expAmount, int valorAmount, int buddyCoins, CardManager.ALL_CARDS cardID)
    {
        EffectQueue.Add(new ShowEffectClass(goldAmount, expAmount, dustAmount, ticketAmount, meatAmount, gemsAmount, valorAmount, buddyCoins, (int)cardID));
    }

    /// <summary>
    /// Queues a shards-only display through the five-argument ShowEffectClass constructor. Balances
    /// are not changed here.
    /// </summary>
    public void AddShardEffect(int shard_Rare, int shard_Epic, int shard_Legendary, int shard_Mythical, int shard_Primal)
    {
        EffectQueue.Add(new ShowEffectClass(shard_Rare, shard_Epic, shard_Legendary, shard_Mythical, shard_Primal));
    }

    /// <summary>
    /// Writes the text into the Message string variable of Effects_Flow before sending ShowMessage,
    /// so the state machine has the new text when it handles the event.
    /// </summary>
    public void ShowMessage(string message)
    {
        Effects_Flow.FsmVariables.FindFsmString("Message").Value = message;
        Effects_Flow.SendEvent("ShowMessage");
    }

    public void ShowNewDayReward()
    {
        Effects_Flow.SendEvent("NewDayAward");
    }

    public void ShowNewLevelReward()
    {
        Effects_Flow.SendEvent("NewLevelAward");
    }

    /// <summary>
    /// Shows only the first queued entry per call. For each non-zero amount it formats the value
    /// with "#,##0", so 1234567 shows as 1,234,567, and sets that amount's *_Active flag; then it
    /// sends ShowRewards and removes the entry. Calling it again shows the next entry, and an empty
    /// queue sends NoRewardsLeft instead.
    /// </summary>
    public void ShowRewards()
    {
        string format = "#,##0";
        if (EffectQueue.Count > 0)
        {
            Debug.Log("EffectQueue.Count:" + EffectQueue.Count);
            // This method only ever sets *_Active flags to true; none is set back to false here.
            if (EffectQueue[0].Card_ID != -1)
            {
                Card_Obtained.Card_ID = (CardManager.ALL_CARDS)EffectQueue[0].Card_ID;
                Effects_Flow.FsmVariables.FindFsmBool("Obtain_Card_Reward_Active").Value=true;
            }
            // Gold and exp share one display. If either is non-zero both amounts are written, so
            // the zero one shows as 0.
            if (EffectQueue[0].Gold != 0 || EffectQueue[0].Exp != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("GoldAmount").Value = EffectQueue[0].Gold.ToString(format);
                Effects_Flow.FsmVariables.FindFsmString("ExpAmount").Value = EffectQueue[0].Exp.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("Gold_Exp_Reward_Active").Value = true;
            }
            if (EffectQueue[0].BuddyCoins != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("BuddyCoinsAmount").Value = EffectQueue[0].BuddyCoins.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("BuddyCoins_Active").Value = true;
            }
            if (EffectQueue[0].Gems != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("GemsAmount").Value = EffectQueue[0].Gems.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("Gems_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Meat != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("MeatAmount").Value = EffectQueue[0].Meat.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("Meat_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Dust != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("DustAmount").Value = EffectQueue[0].Dust.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("Dust_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Ticket != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("TicketAmount").Value = EffectQueue[0].Ticket.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("Ticket_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Valor != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("ValorAmount").Value = EffectQueue[0].Valor.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("Valor_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Shard_Rare != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("RareShardAmount").Value = EffectQueue[0].Shard_Rare.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("RareShard_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Shard_Epic != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("EpicShardAmount").Value = EffectQueue[0].Shard_Epic.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("EpicShard_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Shard_Legendary != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("LegendaryShardAmount").Value = EffectQueue[0].Shard_Legendary.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("LegendaryShard_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Shard_Mythical != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("MythicalShardAmount").Value = EffectQueue[0].Shard_Mythical.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("MythicalShard_Reward_Active").Value = true;
            }
            if (EffectQueue[0].Shard_Primal != 0)
            {
                Effects_Flow.FsmVariables.FindFsmString("PrimalShardAmount").Value = EffectQueue[0].Shard_Primal.ToString(format);
                Effects_Flow.FsmVariables.FindFsmBool("PrimalShard_Reward_Active").Value = true;
            }

            // Sent only after every variable for this entry has been written.
            Effects_Flow.SendEvent("ShowRewards");
           
            if(EffectQueue.Count > 0)
            {
                EffectQueue.RemoveAt(0);
                Debug.Log("EffectQueue.Count po odstraneni:" + EffectQueue.Count);
            }
        }
        else
        {
            Effects_Flow.SendEvent("NoRewardsLeft");
        }

    }



    /// <summary>
    /// Updates the sign-up day label from PlayerManager, then lets each sign-up button refresh its
    /// own state.
    /// </summary>
    public void RefreshSignupButtons()
    {
        instance.SignUp_Day_Text.text = PlayerManager.instance.Signup_Day.ToString();
        foreach (SignUpButton SB in SignupButtons)
        {
            SB.RefreshButton();
        }
    }

    /// <summary>
    /// Rebuilds the eight bazaar slots from BazaarPrize_ID and BazaarPrize_IsSoldout, which must
    /// each hold at least eight entries, as the load and refresh methods produce. Each slot's old
    /// child is destroyed, and a clone of the indexed prefab is parented in with its slot number
    /// and sold-out flag.
    /// </summary>
    public void SpawnBazaarButtons()
    {

        // The two extra bazaar objects appear only from crusade 3 on, and both use the same test.
        Bazaar_Extra1_GO.SetActive(PlayerManager.instance.CrusadeReached>=3);
        Bazaar_Extra2_GO.SetActive(PlayerManager.instance.CrusadeReached >= 3);

        for (int i = 0; i < 8; i++)
        {
            if (BazaarPlace[i].transform.childCount > 0)
            {
                // Only the first child is removed. Destroy takes effect at the end of the frame,
                // so the old child is still present while the new one is added.
                Destroy(BazaarPlace[i].transform.GetChild(0).gameObject);
            }
            Debug.Log("BazaarPrize_ID[i]: " + BazaarPrize_ID.Count.ToString() + " BazaarPlace[i]_ :" + BazaarPlace.Count.ToString());

            // Index i picks the slot and BazaarPrize_ID[i] picks the prefab, so an ID of 5 clones
            // the sixth entry of BazaarButtonsALL. The clone starts at the slot's world position
            // with no rotation.
            var cloneBtn = (GameObject)Instantiate(BazaarButtonsALL[BazaarPrize_ID[i]], BazaarPlace[i].transform.position, new Quaternion());

            // Assigning transform.parent keeps the world position, which is already the slot's.
            // Reparenting also adjusts scale to keep the world size, so localScale is reset to 1
            // afterwards.
            cloneBtn.transform.parent = BazaarPlace[i].transform;
            cloneBtn.transform.localScale = new Vector3(1, 1, 1);
            cloneBtn.GetComponent<BazaarButton>().SoldOut = BazaarPrize_IsSoldout[i];
            cloneBtn.GetComponent<BazaarButton>().Button_Position = i;
        }
    }

   /// <summary>
   /// Rebuilds both bazaar lists from the text stored through the setters. It must run after those
   /// setters and before SpawnBazaarButtons. Missing data is padded so both lists reach eight
   /// entries.
   /// </summary>
   public void LoadPrizeIDsFieldsFromStrings()
    {
        BazaarPrize_ID.Clear();
        BazaarPrize_IsSoldout.Clear();

        int idCount = 0;

        // A six-flag string gets "11" appended, so "000000" becomes "00000011" and the two added
        // slots count as sold out. Only two characters are added, so the loop below needs the
        // string to hold at least six.
        if(bazarPrize_IsSouldOut_string.Length<8)
        {
            bazarPrize_IsSouldOut_string = bazarPrize_IsSouldOut_string + "11";
        }

        for (int i = 0; i<8; i++)
        {
            // Any character other than "1" reads as not sold out.
            BazaarPrize_IsSoldout.Add(bazarPrize_IsSouldOut_string.Substring(i, 1).Equals("1") ? true : false);
        }

        // The trailing semicolon written by the getter leaves an empty last piece, so "3;0;7;"
        // splits into 3, 0, 7 and an empty piece, which the check below skips. int.Parse throws on
        // any non-numeric piece.
        string[] stringList = bazarPrizeIDs_string.Split(';');
        foreach (string strings in stringList)
        {
            if (strings != string.Empty)
            {
                idCount++;
                BazaarPrize_ID.Add(int.Parse(strings));
            }
        }
        // Short lists are padded with ID 1, so five parsed IDs get three 1s appended, giving
        // eight. A list longer than eight keeps its extra IDs, which SpawnBazaarButtons never
        // reads.
        if (idCount < 8)
        {
            var itemsToAdd = 8 - idCount;
            Debug.Log("itemsToAdd:" + itemsToAdd);
            for (int i = 0; i < itemsToAdd; i++)
            {
                Debug.Log("pridavam level");
                BazaarPrize_ID.Add(1);

            }
        }
    }

    /// <summary>
    /// Rolls eight new bazaar prizes. Each is an independent index from 0 to
    /// BazaarButtonsALL.Count-1 (the integer Range excludes its maximum), so the same prize can
    /// appear twice, and every slot starts unsold. The private strings are then rebuilt from the
    /// new lists through the getters, so a later LoadPrizeIDsFieldsFromStrings restores this same
    /// roll. Buttons are not spawned here.
    /// </summary>
    public void RefreshNewBazaarButtons()
    {
        var numberForAward = 0;

        BazaarPrize_ID.Clear();
        BazaarPrize_IsSoldout.Clear();

        for (int i = 0; i < 8; i++)
        {
            numberForAward = UnityEngine.Random.Range(0, BazaarButtonsALL.Count);
            BazaarPrize_ID.Add(numberForAward);
            BazaarPrize_IsSoldout.Add(false);
        }
        bazarPrizeIDs_string = BazarPrizeIDs_string;
        bazarPrize_IsSouldOut_string = BazarPrize_IsSouldOut_string;

    }

    /// <summary>
    /// Parses the stored spin text into SpinAwards_ID without padding or a length check, so the
    /// list holds as many IDs as the text does. SpawnSpinAwardButtons reads twelve.
    /// </summary>
    public void LoadupSpinIDsListFromString()
    {
        SpinAwards_ID.Clear();
        string[] stringList = spinPrizeIDs_string.Split(';');
        foreach (string strings in stringList)
        {
            if(strings != string.Empty)
            {
                SpinAwards_ID.Add(int.Parse(strings));
            }
        }
    }

    /// <summary>
    /// Rolls twelve independent indexes into the current SpinAwards_ALL, so a crusade-12 prize can
    /// be rolled only after SetupSpinButton has added it, then asks PlayfabManager to save. The
    /// wheel on screen is not respawned here.
    /// </summary>
    public void RefreshNewSpinAwards()
    {
        int numberForAward = 0;
        SpinAwards_ID.Clear();
        for (int i = 0; i < 12; i++)
        {
            numberForAward = UnityEngine.Random.Range(0, SpinAwards_ALL.Count);

            SpinAwards_ID.Add(numberForAward);
        }
        PlayfabManager.instance.SaveSpinPrizes();
    }

    /// <summary>
    /// Replaces the prize under each of the twelve slots and rebuilds SpinAwards in slot order.
    /// SetupSpinButton runs last, after every slot has been range-checked, so any prize it appends
    /// to the pool affects later rolls and spawns but not this one.
    /// </summary>
    public void SpawnSpinAwardButtons()
    {
        SpinAwards.Clear();
        for (int i = 0; i < 12; i++)
        {
            if (SpinAward_Place[i].transform.childCount > 0)
            {
                Destroy(SpinAward_Place[i].transform.GetChild(0).gameObject);
            }
            GameObject cloneBtn;
            // A stored ID can point past the end of SpinAwards_ALL, because the two crusade-12
            // prizes are appended only after a random roll and may be missing in this session.
            // Such a slot shows the pool's fifth prize.
            if (SpinAwards_ALL.Count - 1 >= SpinAwards_ID[i])
            {
                cloneBtn = (GameObject)Instantiate(SpinAwards_ALL[SpinAwards_ID[i]], SpinAward_Place[i].transform.position, new Quaternion());
            }
            else
            {
                cloneBtn = (GameObject)Instantiate(SpinAwards_ALL[4], SpinAward_Place[i].transform.position, new Quaternion());
            }

            cloneBtn.transform.parent = SpinAward_Place[i].transform;
            // Prizes are drawn at 63 percent of their size in x and y, with z left at 1.
            cloneBtn.transform.localScale = new Vector3(0.63f, 0.63f, 1);

            SpinAwards.Add(cloneBtn.GetComponent<SpinAward>());
        }

        SetupSpinButton();

    }

    /// <summary>
    /// Positions are 1-based, so position 1 moves the selector to SpinAward_Place[0]. Because
    /// localPosition is copied, the selector lines up only if it shares its parent space with the
    /// slots.
    /// </summary>
    public void SetMarker(int position)
    {
        PrizeSelectorParticle.transform.localPosition = SpinAward_Place[position - 1].transform.localPosition;
    }

    /// <summary>
    /// Uses the same 1-based position as SetMarker, so position 12 rewards the prize at index 11.
    /// The wheel is re-rolled and saved right after the reward, but the visible buttons stay until
    /// SpawnSpinAwardButtons runs again.
    /// </summary>
    public void AwardPrize(int position)
    {
        Debug.Log("Position:" + position);
        SpinAwards[position-1].GiveReward();
        RefreshNewSpinAwards();
    }

    /// <summary>
    /// Button IDs start at 1 while Purchaser2 package indexes start at 0, so button 1 buys package
    /// 0.
    /// </summary>
    public void BuyGemsClicked(int buttonID)
    {
        inApp_Unity.BuyGems(buttonID - 1);
    }

    /// <summary>
    /// Fixed trade of 40 gems for 60 meat, made only when the gem balance covers it. The analytics
    /// event is logged before the balances change, and the reward display follows the grant.
    /// </summary>
    public void BuyMeatClicked()
    {
        ObscuredInt meatAmouldPayed = 60;
        ObscuredInt gems = 40;

        if (PlayerManager.instance.Diamonds >= gems)
        {
            // log buy of meat
            Analytics.CustomEvent("Meat_Bought", new Dictionary<string, object>()
            {
                { "Player_ID", PlayfabManager.instance.PlayfabID },
            });

            PlayerManager.instance.SubGems(gems);
            PlayerManager.instance.AddMeat(meatAmouldPayed);
            AddEffect(0, meatAmouldPayed, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
            ShowRewards();
        }
    }

    /// <summary>
    /// Same flow as BuyMeatClicked, trading 500 gems for 10000 dust. Nothing happens when the
    /// balance is short.
    /// </summary>
    public void BuyDustClicked()
    {
        ObscuredInt dustAmouldPayed = 10000;
        ObscuredInt gems = 500;

        if (PlayerManager.instance.Diamonds >= gems)
        {
            // log buy of dust
            Analytics.CustomEvent("Dust_Bought", new Dictionary<string, object>()
            {
                { "Player_ID", PlayfabManager.instance.PlayfabID },
            });

            PlayerManager.instance.SubGems(gems);
            PlayerManager.instance.AddDust(dustAmouldPayed);
            AddEffect(0, 0, dustAmouldPayed, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
            ShowRewards();
        }
    }

    /// <summary>
    /// Empties the chamber without touching the player's collections; cards leave the collections
    /// only through a successful EvolveCards.
    /// </summary>
    public void ClearEvolutionChamber()
    {
        CardsInEvolutionChamber.Clear();
    }

    /// <summary>
    /// Rebuilds the selectable card strip. It spawns every card returned for the current chamber,
    /// then destroys each one that does not qualify, so only qualifying cards remain and cardCount
    /// ends as their number.
    /// </summary>
    public void FillAllCards_EvolveScreen()
    {
        foreach (Transform child in UI_CardMarker_Evolve.transform)
        {
            Destroy(child.gameObject);
        }

        List<int> playerCards = PlayerManager.instance.GetAllCardsExceptSpecified(CardsInEvolutionChamber);



        Vector3 marker = UI_CardMarker_Evolve.transform.position;
        int cardCount = 0;
        foreach (int CID in playerCards)
        {

            // Each kept card sits 110 world units to the right of the previous one, and a rejected
            // card gives its 110 back so the next card takes its place. With three kept cards they
            // sit at +110, +220 and +330 from the marker.
            marker.x += 110;
            cardCount++;

            Card cloneCard;
            cloneCard = GameManager.instance.SpawnCardOnPosition(CID, Card.OWNER.PLAYER, PlayfabManager.instance.PlayfabID, PlayerManager.instance.ParagonLevel, marker, UI_CardMarker_Evolve.transform.gameObject, false, true, 0.7f);
            // If the chamber already has cards, only level-3 Epic or Legendary copies of the first
            // chamber card stay. If it is empty, every level-3 Epic or Legendary card stays.
            if (CardsInEvolutionChamber.Count != 0)
            {
                if (!((cloneCard.Rarity == Card.RARITY.LEGENDARY || cloneCard.Rarity == Card.RARITY.EPIC) && cloneCard.Level == 3 && CID == CardsInEvolutionChamber[0]))
                {
                    Destroy(cloneCard.gameObject);
                    marker.x -= 110;
                    cardCount--;
                }
            }
            else
            {
                if (!(cloneCard.Rarity == Card.RARITY.LEGENDARY || cloneCard.Rarity == Card.RARITY.EPIC) || cloneCard.Level != 3)
                {
                    Destroy(cloneCard.gameObject);
                    marker.x -= 110;
                    cardCount--;
                }
            }
        }

        // The empty-state object shows when no card qualified.
        NoCardsFromEvolution.SetActive(cardCount == 0);
        // The scroll content is sized at 210 per kept card, so four cards give a width of 840.
        UI_Content_Evolve.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 210 * cardCount);
    }

    /// <summary>
    /// Ignored unless the evolution canvas is open. The first card fixes the chamber's card and its
    /// result card; a later card with a different ID sends EvolutionCanceled and leaves the chamber
    /// as it was. Rarity and level are not checked here. The GameManager selection is cleared
    /// whenever the canvas is open.
    /// </summary>
    public void CardSelectedToBeAddedToEvolution(CardManager.ALL_CARDS card_ID)
    {
        Debug.Log("vybrana karta: " + card_ID.ToString());
        if (EvolutionCanvas.activeSelf)
        {
            if (CardsInEvolutionChamber.Count != 0)
            {
                // Matching cards are added without a cap, while EvolveCards acts only when exactly
                // four are present.
                if (CardsInEvolutionChamber[0] != (int)card_ID)
                {
                    Debug.Log("KARTY MUSI BYT STEJNE!!!");
                    Evolution_Flow.SendEvent("EvolutionCanceled");
                }
                else
                {
                    CardsInEvolutionChamber.Add((int)card_ID);
                    Evolution_Flow.FsmVariables.FindFsmInt("Card_ID").Value = (int)card_ID;
                    Evolution_Flow.SendEvent("CardAdded");
                }
            }
            else
            {
                CardsInEvolutionChamber.Add((int)card_ID);
                Evolution_Flow.FsmVariables.FindFsmInt("Card_ID").Value = (int)card_ID;
                // The result card is worked out only for the first card, and this call also
                // switches on the Epic or Legendary evolve button group.
                Evolution_Flow.FsmVariables.FindFsmInt("Card_Result_ID").Value = GetEvolutionResultCard((int)card_ID);
                Evolution_Flow.SendEvent("CardAdded");
            }
            GameManager.instance.SelectedCard = null;
        }
        
    }

    /// <summary>
    /// Maps a level-3 card ID to the card ID that evolution awards. As a side effect, it activates
    /// the Epic or Legendary evolve button group for that card. Unlisted cards return -1 and
    /// activate nothing. Nothing in this method deactivates a group.
    /// </summary>
    private int GetEvolutionResultCard(int card_ID_InEvolution)
    {
         CardManager.ALL_CARDS CID = (CardManager.ALL_CARDS)card_ID_InEvolution;
         switch(CID)
         {
             case CardManager.ALL_CARDS.WARRIOR_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 89;
             case CardManager.ALL_CARDS.ANCIENT_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 93;
             case CardManager.ALL_CARDS.ICE_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 125;
             case CardManager.ALL_CARDS.DRAKE_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 25;
             case CardManager.ALL_CARDS.FLAMINGSKULL_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 129;
             case CardManager.ALL_CARDS.BEAST_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 97;
             case CardManager.ALL_CARDS.SKELETON_MAGE_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 173;
             case CardManager.ALL_CARDS.TREASURE_GOBLIN_LVL_3:
                 EvolveButtonsGO_Epic.SetActive(true);
                 return 189;
             case CardManager.ALL_CARDS.PALADIN_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 133;
             case CardManager.ALL_CARDS.MINOTAUR_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 145;
             case CardManager.ALL_CARDS.SHAMAN_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 117;
             case CardManager.ALL_CARDS.SKELETONKING_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 141;
             case CardManager.ALL_CARDS.BLIZZARD_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 41;
             case CardManager.ALL_CARDS.ANGEL_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 153;
             case CardManager.ALL_CARDS.TOWERGUARD_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 133;
             case CardManager.ALL_CARDS.ESSENCE_BIG_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 161;
             case CardManager.ALL_CARDS.CYCLOPS_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 177;
             case CardManager.ALL_CARDS.LIZZARD_LVL_3:
                 EvolveButtonsGO_Legendary.SetActive(true);
                 return 185;
             default:
                return -1;
         }
    }

    /// <summary>
    /// levelType 0 costs 500000 gold and 1 costs 4000000; any other value keeps the 1000000000
    /// starting cost. Gold is taken before the roll, so a failed evolution still costs it.
    /// EvolveCards(50) succeeds on 51 of its 100 possible rolls, 0 through 50.
    /// </summary>
    public void EvolveCardsForGold(int levelType)
    {
        ObscuredInt goldNeeded = 1000000000;

        if (levelType == 0)
        {
            goldNeeded = 500000;
        }
        else if (levelType == 1)
        {
            goldNeeded = 4000000;
        }
        if (PlayerManager.instance.Gold >= goldNeeded)
        {
            // log evolve action
            Analytics.CustomEvent("Evolve_Clicked_Gold", new Dictionary<string, object>()
            {
                { "Player_Level", PlayerManager.instance.Level },
            });

            PlayerManager.instance.SubGold(goldNeeded);
            EvolveCards(50);
        }
    }

    /// <summary>
    /// Gem version of EvolveCardsForGold: levelType 0 costs 250 gems and 1 costs 4000.
    /// EvolveCards(100) always succeeds, because its roll never exceeds 99.
    /// </summary>
    public void EvolveCardsForGems(int levelType)
    {
        ObscuredInt gemsNeeded = 1000000000;

        if (levelType == 0)
        {
            gemsNeeded = 250;
        }
        else if (levelType == 1)
        {
            gemsNeeded = 4000;
        }
        if (PlayerManager.instance.Diamonds >= gemsNeeded)
        {
            // log evolve action
            Analytics.CustomEvent("Evolve_Clicked_Gems", new Dictionary<string, object>()
            {
                { "Player_Level", PlayerManager.instance.Level },
            });

            PlayerManager.instance.SubGems(gemsNeeded);
            EvolveCards(100);
        }
    }

    public void EvolveCardsMythical (int gemsAmount)
    {

    }

    /// <summary>
    /// Does nothing unless exactly four cards are in the chamber. The result card is looked up
    /// before the roll, which switches an evolve button group on again. Random.Range with integer
    /// arguments returns 0 to 99, and the roll succeeds when it is at most ChangeToSucceed.
    /// </summary>
    private void EvolveCards(float ChangeToSucceed)
    {
        if (CardsInEvolutionChamber.Count == 4)
        {

            CardManager.ALL_CARDS cardForEvolutionAward = (CardManager.ALL_CARDS)GetEvolutionResultCard(CardsInEvolutionChamber[0]);

            float Success = UnityEngine.Random.Range(0,100);

            if (Success <= ChangeToSucceed)
            {
                int removedCards = 0;
                int foundCards = 0;

                // Counts copies of the chamber card in the deck, so that up to four can be removed
                // from the deck and the full collection together; any shortfall is taken from the
                // full collection alone. With two copies in the deck, two are removed from both
                // lists, then two more from PlayerCards_All only.
                foreach (int cardsInPlayerList in PlayerManager.instance.PlayerCards_Deck)
                {
                    if (cardsInPlayerList == CardsInEvolutionChamber[0])
                    {
                        foundCards++;
                    }
                }
                Debug.Log("cards Found in deck" + foundCards);
                Debug.Log("removedCards" + removedCards);

                if (foundCards > 4)
                {
                    foundCards = 4;
                }

                for (int i = 0; i < foundCards; i++)
                {
                    Debug.Log("remove cards in deck");
                    PlayerManager.instance.PlayerCards_Deck.Remove(CardsInEvolutionChamber[0]);
                    PlayerManager.instance.PlayerCards_All.Remove(CardsInEvolutionChamber[0]);

                    removedCards++;
                }

                for (; removedCards < 4; removedCards++)
                {
                    Debug.Log("rremove rest in all cards");
                    PlayerManager.instance.PlayerCards_All.Remove(CardsInEvolutionChamber[0]);
                }

                // Four refill calls follow, one for each of the four cards removed in total.
                PlayerManager.instance.AddRandomCardToPlayerDeckFromHisCards(false);
                PlayerManager.instance.AddRandomCardToPlayerDeckFromHisCards(false);
                PlayerManager.instance.AddRandomCardToPlayerDeckFromHisCards(false);
                PlayerManager.instance.AddRandomCardToPlayerDeckFromHisCards(false);

                // The chamber is cleared only on success; after a failed roll it keeps its four
                // cards.
                CardsInEvolutionChamber.Clear();


                CardManager.instance.AwardCardAndShow(cardForEvolutionAward, true);


                Evolution_Flow.SendEvent("EvolutionSuccessful");
            }
            else
            {
                Evolution_Flow.SendEvent("EvolutionFailed");
            }

        }
    }

    /// <summary>
    /// Trades 6 ticket shards for 1 ticket when at least 6 are held, and leftover shards stay. For
    /// example, 13 shards become 7 plus one ticket.
    /// </summary>
    public void ExchangeTicketShardsButtonClicked()
    {

        if (PlayerManager.instance.TicketShards >= 6)
        {
            PlayerManager.instance.TicketShards -= 6;

            PlayerManager.instance.AddTicket(1);

            instance.AddEffect(0, 0, 0, 1, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
            instance.ShowRewards();
        }


    }

    /// <summary>
    /// Copies availability and progress from PlayerManager into the three daily task widgets.
    /// RefreshImportant calls it first, so its ready checks read fresh values.
    /// </summary>
    public void UpdateDailyTasksProgress()
    {

        CollectTribute.TaskAvailable = PlayerManager.instance.DailyTaskAvailable_CollectTribute;
        CollectTribute.ProgressCurrent = PlayerManager.instance.DailyTaskProgress_CollectTribute;

        DrawCards.TaskAvailable = PlayerManager.instance.DailyTaskAvailable_DrawCard;
        DrawCards.ProgressCurrent = PlayerManager.instance.DailyTaskProgress_DrawCards;

        UpgradeCreature.TaskAvailable = PlayerManager.instance.DailyTaskAvailable_Upgrade;
        UpgradeCreature.ProgressCurrent = PlayerManager.instance.DailyTaskProgress_UpgradeCreature;
    }

    /// <summary>
    /// Lets each gem reward task recompute its own progress. RefreshImportant runs this before
    /// reading TaskReadyToBeClaimed.
    /// </summary>
    public void UpdateGemRewardsTasks()
    {
        foreach (GemRewardsTask task in GemRewards)
        {
            task.RefreshTaskProgress();
        }
    }

    /// <summary>
    /// Once crusade 12 is reached, each of the two bonus prizes has a 1 in 8 chance per call to
    /// join the wheel pool. A prize, once added, stays for the rest of the session. The paid-spin
    /// button needs SPIN_PRICE gems.
    /// </summary>
    public void SetupSpinButton()
    {
        if(PlayerManager.instance.CrusadeReached>=12)
        {
            if (!SpinAwards_ALL.Contains(SpinAward_ForLevel12_CrusadeLevelReached))
            {
                int numberForAward = UnityEngine.Random.Range(0, 8);
                if(numberForAward==4)
                {
                    SpinAwards_ALL.Add(SpinAward_ForLevel12_CrusadeLevelReached);
                }
            }
            if (!SpinAwards_ALL.Contains(SpinAward_ForLevel12_CrusadeLevelReached_Shards))
            {
                int numberForAward = UnityEngine.Random.Range(0, 8);
                if (numberForAward == 6)
                {
                    SpinAwards_ALL.Add(SpinAward_ForLevel12_CrusadeLevelReached_Shards);
                }
            }
        }

        // Exactly one of the free and gem spin indicators is shown. The button is first made
        // interactable, then limited to players who can afford SPIN_PRICE when no free spin is
        // left.
        Spin_Free_GO.SetActive(PlayerManager.instance.FreeSpinAvailable);
        Spin_Gems_GO.SetActive(!PlayerManager.instance.FreeSpinAvailable);
        SpinButton.interactable = true;
        if (!PlayerManager.instance.FreeSpinAvailable)
        {
            SpinButton.interactable = PlayerManager.instance.Diamonds >= PlayerManager.instance.SPIN_PRICE;
        }

    }

    /// <summary>
    /// A free spin takes priority and is used up before the wheel starts; otherwise SPIN_PRICE gems
    /// are taken. Nothing happens when neither applies.
    /// </summary>
    public void SpinButtonClicked()
    {
        if (PlayerManager.instance.FreeSpinAvailable)
        {
            PlayerManager.instance.FreeSpinAvailable = false;
            SpinFSM.SendEvent("StartWheel");
        }
        else if (PlayerManager.instance.Diamonds >= PlayerManager.instance.SPIN_PRICE)
        {
            PlayerManager.instance.SubGems(PlayerManager.instance.SPIN_PRICE);
            SpinFSM.SendEvent("StartWheel");
        }
    }

    /// <summary>
    /// Turns each notification badge on or off from current state. The two task badges are cleared
    /// first and then switched on by any ready task, so one ready task among several is enough.
    /// </summary>
    public void RefreshImportant()
    {
        UpdateDailyTasksProgress();
        UpdateGemRewardsTasks();

        GemRewards_Important_GO.SetActive(false);
        DailyRewards_Important_GO.SetActive(false);

        foreach (GemRewardsTask task in GemRewards)
        {
            if (task.TaskReadyToBeClaimed)
            {
                GemRewards_Important_GO.SetActive(true);
            }
        }
        if (DrawCards.TaskReadyToBeClaimed)
        {
            DailyRewards_Important_GO.SetActive(true);
        }
        if (CollectTribute.TaskReadyToBeClaimed)
        {
            DailyRewards_Important_GO.SetActive(true);
        }
        if (UpgradeCreature.TaskReadyToBeClaimed)
        {
            DailyRewards_Important_GO.SetActive(true);
        }

        // Each of these badges follows one condition: any inventory item, an unclaimed arena
        // reward, a collectable sign-up day, a free dungeon, or a free spin.
        Inventory_Important_GO.SetActive(InventoryManager.instance.ItemList.Count > 0);
        Arena_Important_GO.SetActive(!ArenaManager.instance.Already_Reward_Claimed);
        SignUp_Important_GO.SetActive(PlayerManager.instance.IsCollectable_Singup_Day);
        Dungeon_Important_GO.SetActive(PlayerManager.instance.IsDungeonForFree);
        Spin_Important_GO.SetActive(PlayerManager.instance.FreeSpinAvailable);
    }

    /// <summary>
    /// Sends a non-empty name to PlayfabManager; empty text is ignored without a message.
    /// </summary>
    public void ChangePlayerName()
    {
        if(ChangePlayerNameText.text!=string.Empty && ChangePlayerNameText.text != string.Empty)
        {
            PlayfabManager.instance.UpdateUserTitleName(ChangePlayerNameText.text);
        }
    }

    public void UpdateProfileExpProgress()
    {
        // The fill is the ratio Exp/ExpMax, so 250 of 1000 gives 0.25. Both values are cast to
        // float first, so the division is not done on whole numbers.
        ProgressExpProfile_Image.fillAmount = (float)PlayerManager.instance.Exp / (float)PlayerManager.instance.ExpMax;
    }

    public void UpdateLastStandGemButton()
    {
        // Compares against the current, possibly raised, last-stand price.
        LastStand_Gem_Button.interactable = PlayerManager.instance.Diamonds >= LastStandGemPrice;
    }

    /// <summary>
    /// Each purchase raises the price by 3 for the rest of this object's life, so the prices run 3,
    /// 6, 9 and so on, and UpdateLastStandGemButton checks against the current price.
    /// </summary>
    public void LastStandGemButtonClicked()
    {
        if(PlayerManager.instance.Diamonds>= LastStandGemPrice)
        {
            // GameManager is told the last stand succeeded only after the gems are taken.
            PlayerManager.instance.SubGems(LastStandGemPrice);
            GameManager.instance.LastStandSuccessful(true);
            LastStandGemPrice = LastStandGemPrice + 3;
            LastStandPrice_Text.text = LastStandGemPrice.ToString();
        }
    }

    /// <summary>
    /// Checks run in order. Unclaimed buddy coins block with a message, a non-empty inventory opens
    /// its error panel, and a level below 130 does nothing. Card requirements are not rechecked
    /// here; RefreshEvolveButton sets the button's interactable state from them.
    /// </summary>
    public void ParagonLevelClicked()
    {
        if(FriendsManager.instance.AnyBuddycoinsWaitingForClaim==false)
        {
            if (InventoryManager.instance.ItemList.Count <= 0)
            {
                if (PlayerManager.instance.Level >= 130)
                {
                    // The button is disabled at once, so a second tap cannot raise the level again
                    // before the next refresh.
                    ParagonButton.interactable = false;
                    PlayerManager.instance.ParagonLevel++;
                }
            }
            else
            {
                InventoryNotEmptyErrorParagon.SetActive(true);
            }
        }
        else
        {
            instance.ShowMessage("You have unclaimed <color=\"orange\">Events</color> in the <color=\"orange\">Tavern</color>. Claim them first!");
        }

    }

    /// <summary>
    /// Counts Mythical and Primal cards in PlayerCards_All and sets the paragon requirement text
    /// and button from them. It also sets the level gate of many other main-menu buttons. Each gate
    /// enables its button and shows its need text only while the player is below the threshold.
    /// </summary>
    public void RefreshEvolveButton()
    {
        int eligibleCard = 0;
        int eligibleCard_Primal=0;
        bool eligibleCards=false;
        
        foreach (int CID in PlayerManager.instance.PlayerCards_All)
        {
            Debug.Log("checkuju kartu : " + ((CardManager.ALL_CARDS)CID).ToString());

            if (CardManager.instance.GetRarityByCardID((CardManager.ALL_CARDS)CID) == Card.RARITY.MYTHICAL)
            {
                eligibleCard++;
            }
            if (CardManager.instance.GetRarityByCardID((CardManager.ALL_CARDS)CID) == Card.RARITY.PRIMAL)
            {
                eligibleCard_Primal++;
            }
        }

        Debug.Log("eligibleCards_Myth  : " + eligibleCard);
        Debug.Log("eligibleCards_Primal  : " + eligibleCard_Primal);

        // ParagonCardMultiplier is multiplied by 100 and printed with default float formatting to
        // show a percentage.
        Help_Paragon_Bonus_Text.text = "All your cards are " + (PlayerManager.instance.ParagonCardMultiplier * 100).ToString() + "% stronger for each paragon level";

        // From level 0 to 1 needs 4 cards, from 1 to 2 needs 6, and levels 2 to 9 need 8 cards,
        // Mythical or Primal in any mix.
        if(PlayerManager.instance.ParagonLevel==0)
        {
            ParagonButtonMythicalNeed_Text.text = "4 Mythical or Primal cards needed to Paragon.";
            eligibleCards = eligibleCard + eligibleCard_Primal >= 4;
        }
        else if(PlayerManager.instance.ParagonLevel==1)
        {
            ParagonButtonMythicalNeed_Text.text = "6 Mythical or Primal cards needed to Paragon.";
            eligibleCards = eligibleCard + eligibleCard_Primal >= 6;
        }
        else if(PlayerManager.instance.ParagonLevel> 1 && PlayerManager.instance.ParagonLevel<10)
        {
            ParagonButtonMythicalNeed_Text.text = "8 Mythical or Primal cards needed to Paragon.";
            eligibleCards = eligibleCard + eligibleCard_Primal >= 8;
        }
        else
        {
            // From paragon level 10 on, the requirement mixes both kinds. Level 10 needs 1 Primal,
            // and level 12 needs 3 Primal plus enough of either kind to reach 8 in total. Extra
            // Primal cards count toward the 8.
            int primalPlayerHas = PlayerManager.instance.ParagonLevel - 9;
            int mythicalPlayerNeed = 8 - primalPlayerHas;

            ParagonButtonMythicalNeed_Text.text = primalPlayerHas.ToString()+" Primal and "+ mythicalPlayerNeed+" Mythical cards needed.";
            eligibleCards = eligibleCard_Primal >= primalPlayerHas && !(eligibleCard + eligibleCard_Primal < 8);
        }

        // Paragon needs both level 130 and enough cards. The two need texts show separately, so
        // the player sees which one is missing.
        ParagonButton.interactable = (PlayerManager.instance.Level >= 130 && eligibleCards);
        ParagonButtonLevelNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 130);
        ParagonButtonMythicalNeed_Text.gameObject.SetActive(!eligibleCards);

        // Any paragon level unlocks the guild button whatever the player level; otherwise level 25
        // is needed. Creating a guild needs level 40 in every case.
        if(PlayerManager.instance.ParagonLevel>0)
        {
            GuildManager.instance.GuildButtonOnMM.interactable = true;
            GuildButtonNeed_Text.gameObject.SetActive(false);
        }
        else
        {
            GuildManager.instance.GuildButtonOnMM.interactable = PlayerManager.instance.Level >= 25;
            GuildButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 25);
        }

        GuildManager.instance.CreateGuild_Button.interactable = PlayerManager.instance.Level >= 40;
        CreateGuildButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 40);

        // Level gates: evolve 20, arena 12, shard button 15, bazaar 10, primal chamber 100,
        // dungeon 8, fortune 6 and recommendation reward 10.
        EvolveButton.interactable = (PlayerManager.instance.Level >= 20);
        EvolveButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 20);
        ArenaButton.interactable = (PlayerManager.instance.Level >= 12);
        ArenaButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 12);
        ShardNeed_Button.interactable = (PlayerManager.instance.Level >= 15);
        ShardNeed_Text.gameObject.SetActive(PlayerManager.instance.Level< 15);
        BazaarButton.interactable = (PlayerManager.instance.Level >= 10);
        BazaarButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 10);
        PrimalChamberButton.interactable = (PlayerManager.instance.Level >= 100);
        PrimaChamberButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level <100);
        DungeonButton.interactable = (PlayerManager.instance.Level >= 8);
        DungeonButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 8);
        FortuneButton.interactable = (PlayerManager.instance.Level >= 6);
        FortuneButtonNeed_Text.gameObject.SetActive(PlayerManager.instance.Level < 6);
        SendRewardForRecommendation_Button.interactable = (PlayerManager.instance.Level >= 10);
        SendRewardForRecommendation_Text.gameObject.SetActive(PlayerManager.instance.Level < 10);
    }

    /// <summary>
    /// Shows the Riddle object, then reloads the Main scene with Application.LoadLevel, which
    /// destroys the current scene's objects unless they are marked to persist.
    /// </summary>
    public void ConnectErrorShowLoadingScreen()
    {
        Riddle.SetActive(true);
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// The gem bonus text shows until AlreadyMadePurchase is set, and the guarantee text until
    /// Already5GemsDraw is set. The sale banner shows whenever BonusGems is above 1.
    /// </summary>
    public void RefreshGemBonusText()
    {
        Debug.Log("Snazim refresh text A");
        GemBonus_Text.SetActive(!PlayerManager.instance.AlreadyMadePurchase);
        Guarantee_Text.SetActive(!PlayerManager.instance.Already5GemsDraw);
        SaleBanner.SetActive(PlayerManager.instance.BonusGems > 1.0f);
        Debug.Log("Snazim refresh text B");
    }

    /// <summary>
    /// News shows only once the tutorial is done, and its title and body are read from
    /// PlayfabManager.News at that moment.
    /// </summary>
    public void ShowNews()
    {

        if (PlayerManager.instance.IsTutorialDone)
        {
            News_Title_Text.text = PlayfabManager.instance.News.Title;
            News_Body_Text.text = PlayfabManager.instance.News.Body;
            News_UI.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the ban panel and prints the given PlayFab ID on it; ShowAtuoBannedMessage does the
    /// same for the automatic-ban panel.
    /// </summary>
    public void ShowBannedMessage(string PlayfaID)
    {
        Debug.Log("PlayfaID: " + PlayfaID);
        Banned_UI.SetActive(true);
        Banned_PlyfabID_Text.text = PlayfaID;
    }
    public void ShowAtuoBannedMessage(string PlayfaID)
    {
        Debug.Log("PlayfaID: " + PlayfaID);
        Banned_Auto_UI.SetActive(true);
        Banned_Auto_PlayfabID_Text.text = PlayfaID;
    }

    /// <summary>
    /// Each sale label shows the extra gems a package gets from the BonusGems multiplier: the
    /// product is truncated to int, then the base is subtracted. A 100-gem package at 1.5 shows
    /// +50, and a 150-gem package at 1.25 shows +37, since 187.5 truncates to 187. The _OT labels
    /// do the same for twice the base amount. gemsAmounts needs at least six entries.
    /// </summary>
    public void SetupBonusGems()
    {
        if (PlayerManager.instance.BonusGems > 1f)
        {
            SalePanel_GO.SetActive(true);
            SalePanel_Description.text = PlayerManager.instance.BonusGemsDesc;
            Sale_Text_1.transform.parent.gameObject.SetActive(true);
            Sale_Text_1.text = "+" + (((int)(inApp_Unity.gemsAmounts[0] * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[0])).ToString();
            Sale_Text_2.transform.parent.gameObject.SetActive(true);
            Sale_Text_2.text = "+" + (((int)(inApp_Unity.gemsAmounts[1] * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[1])).ToString();
            Sale_Text_3.transform.parent.gameObject.SetActive(true);
            Sale_Text_3.text = "+" + (((int)(inApp_Unity.gemsAmounts[2] * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[2])).ToString();
            Sale_Text_4.transform.parent.gameObject.SetActive(true);
            Sale_Text_4.text = "+" + (((int)(inApp_Unity.gemsAmounts[3] * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[3])).ToString();
            Sale_Text_5.transform.parent.gameObject.SetActive(true);
            Sale_Text_5.text = "+" + (((int)(inApp_Unity.gemsAmounts[4] * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[4])).ToString();
            Sale_Text_6.transform.parent.gameObject.SetActive(true);
            Sale_Text_6.text = "+" + (((int)(inApp_Unity.gemsAmounts[5] * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[5])).ToString();

            Sale_Text_1_OT.transform.parent.gameObject.SetActive(true);
            Sale_Text_1_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[0]*2 * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[0]*2)).ToString();
            Sale_Text_2_OT.transform.parent.gameObject.SetActive(true);
            Sale_Text_2_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[1]*2 * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[1]*2)).ToString();
            Sale_Text_3_OT.transform.parent.gameObject.SetActive(true);
            Sale_Text_3_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[2]*2 * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[2]*2)).ToString();
            Sale_Text_4_OT.transform.parent.gameObject.SetActive(true);
            Sale_Text_4_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[3]*2 * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[3]*2)).ToString();
            Sale_Text_5_OT.transform.parent.gameObject.SetActive(true);
            Sale_Text_5_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[4]*2 * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[4]*2)).ToString();
            Sale_Text_6_OT.transform.parent.gameObject.SetActive(true);
            Sale_Text_6_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[5]*2 * PlayerManager.instance.BonusGems)) - (inApp_Unity.gemsAmounts[5]*2)).ToString();
        }
        else
        {
            // Without a sale, the panel and all twelve label parents are hidden, so no stale bonus
            // text stays visible.
            SalePanel_GO.SetActive(false);
            Sale_Text_1.transform.parent.gameObject.SetActive(false);
            Sale_Text_2.transform.parent.gameObject.SetActive(false);
            Sale_Text_3.transform.parent.gameObject.SetActive(false);
            Sale_Text_4.transform.parent.gameObject.SetActive(false);
            Sale_Text_5.transform.parent.gameObject.SetActive(false);
            Sale_Text_6.transform.parent.gameObject.SetActive(false);

            Sale_Text_1_OT.transform.parent.gameObject.SetActive(false);
            Sale_Text_2_OT.transform.parent.gameObject.SetActive(false);
            Sale_Text_3_OT.transform.parent.gameObject.SetActive(false);
            Sale_Text_4_OT.transform.parent.gameObject.SetActive(false);
            Sale_Text_5_OT.transform.parent.gameObject.SetActive(false);
            Sale_Text_6_OT.transform.parent.gameObject.SetActive(false);
        }



        // The referral bonus is 5 percent per reached referral, applied the same way as the sale
        // bonus. Two referrals give a factor of 1.1, so a 100-gem package shows +10 and its
        // doubled _OT version +20.
        if (PlayerManager.instance.FriendReferralReached>0)
        {
            ReferralPanel_GO.SetActive(true);
            ReferralDescription_Text.text = "You have " + (PlayerManager.instance.FriendReferralReached * 5).ToString() + "% Referral bonus for recommending Card Lords to your friends. The amount is displayed on green banner!";
            Referral_Text_1.transform.parent.gameObject.SetActive(true);
            Referral_Text_1.text = "+" + (((int)(inApp_Unity.gemsAmounts[0] * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[0])).ToString();
            Referral_Text_2.transform.parent.gameObject.SetActive(true);
            Referral_Text_2.text = "+" + (((int)(inApp_Unity.gemsAmounts[1] * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[1])).ToString();
            Referral_Text_3.transform.parent.gameObject.SetActive(true);
            Referral_Text_3.text = "+" + (((int)(inApp_Unity.gemsAmounts[2] * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[2])).ToString();
            Referral_Text_4.transform.parent.gameObject.SetActive(true);
            Referral_Text_4.text = "+" + (((int)(inApp_Unity.gemsAmounts[3] * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[3])).ToString();
            Referral_Text_5.transform.parent.gameObject.SetActive(true);
            Referral_Text_5.text = "+" + (((int)(inApp_Unity.gemsAmounts[4] * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[4])).ToString();
            Referral_Text_6.transform.parent.gameObject.SetActive(true);
            Referral_Text_6.text = "+" + (((int)(inApp_Unity.gemsAmounts[5] * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[5])).ToString();

            Referral_Text_1_OT.transform.parent.gameObject.SetActive(true);
            Referral_Text_1_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[0]*2 * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[0]*2)).ToString();
            Referral_Text_2_OT.transform.parent.gameObject.SetActive(true);
            Referral_Text_2_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[1]*2 * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[1]*2)).ToString();
            Referral_Text_3_OT.transform.parent.gameObject.SetActive(true);
            Referral_Text_3_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[2]*2 * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[2]*2)).ToString();
            Referral_Text_4_OT.transform.parent.gameObject.SetActive(true);
            Referral_Text_4_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[3]*2 * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[3]*2)).ToString();
            Referral_Text_5_OT.transform.parent.gameObject.SetActive(true);
            Referral_Text_5_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[4]*2 * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[4]*2)).ToString();
            Referral_Text_6_OT.transform.parent.gameObject.SetActive(true);
            Referral_Text_6_OT.text = "+" + (((int)(inApp_Unity.gemsAmounts[5]*2 * (1f + PlayerManager.instance.FriendReferralReached * 0.05f))) - (inApp_Unity.gemsAmounts[5]*2)).ToString();
        }
        else
        {
            ReferralPanel_GO.SetActive(false);
            Referral_Text_1.transform.parent.gameObject.SetActive(false);
            Referral_Text_2.transform.parent.gameObject.SetActive(false);
            Referral_Text_3.transform.parent.gameObject.SetActive(false);
            Referral_Text_4.transform.parent.gameObject.SetActive(false);
            Referral_Text_5.transform.parent.gameObject.SetActive(false);
            Referral_Text_6.transform.parent.gameObject.SetActive(false);
            Referral_Text_1_OT.transform.parent.gameObject.SetActive(false);
            Referral_Text_2_OT.transform.parent.gameObject.SetActive(false);
            Referral_Text_3_OT.transform.parent.gameObject.SetActive(false);
            Referral_Text_4_OT.transform.parent.gameObject.SetActive(false);
            Referral_Text_5_OT.transform.parent.gameObject.SetActive(false);
            Referral_Text_6_OT.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A one-time package button stays visible only while its OneTimeInapps entry is 0. Both lists
    /// must hold at least six entries.
    /// </summary>
    public void RefreshOneTimeInappsDisplay()
    {
        for (int i = 0; i < 6; i++)
        {
            Debug.Log("PlayerManager.instance.OneTimeInapps[i].ToString() :"+ PlayerManager.instance.OneTimeInapps[i].ToString());
            OneTimeInappButtons[i].SetActive(PlayerManager.instance.OneTimeInapps[i]==0);
        }
    }

    /// <summary>
    /// Rebuilds the hall of fame from a PlayFab leaderboard result. Old rows are destroyed, and
    /// only entries with a positive stat get a row, numbered by their order among the kept entries.
    /// Values 9, 4, 0 give ranks 1 and 2 for 9 and 4.
    /// </summary>
    public void FillParagonLeaderBoard(GetLeaderboardResult result)
    {
        foreach (Transform child in UI_HallOfFame_Content.transform)
        {
            Destroy(child.gameObject);
        }
        int index = 0;
        foreach (var item in result.Leaderboard)
        {
            if(item.StatValue>0)
            {
                index++;
                var go = Instantiate(HallOfFameEntryPrefab);
                // SetParent keeps the world scale by default, so localScale is reset to 1
                // afterwards.
                go.transform.SetParent(UI_HallOfFame_Content.transform.gameObject.transform);
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                HallOfFame_Entry entry = go.GetComponent<HallOfFame_Entry>();

                // Players without a display name are listed by their PlayFab ID.
                if (item.DisplayName != null) { entry.Name.text = item.DisplayName; } else { entry.Name.text = item.PlayFabId; }
                entry.Rank.text = index.ToString();
                entry.Valor.text = item.StatValue.ToString();
                entry.PlayerID = item.PlayFabId;
                entry.RefreshEntry();
            }
        }

    }

    /// <summary>
    /// Handler for PanelRedeem.OnCodeReward, subscribed in Start. rewardType picks the reward: 0
    /// gems, 1 gold, 2 dust, 3 meat, 4 tickets, 5 to 7 a random Epic, Legendary or Mythical card,
    /// and 8 to 12 rare through primal shards. Each case grants the reward, then queues and shows
    /// its display. amount is ignored for card rewards, and an unknown type only logs a warning.
    /// </summary>
    void GiveReward(int rewardType, int amount)
    {
        switch (rewardType)
        {
            case 0:
                PlayerManager.instance.AddGems(amount);
                instance.AddEffect(amount, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                instance.ShowRewards();
                break;
            case 1:
                PlayerManager.instance.AddGold(amount);
                instance.AddEffect(0, 0, 0, 0, amount, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                instance.ShowRewards();
                break;
            case 2:
                PlayerManager.instance.AddDust(amount);
                instance.AddEffect(0, 0, amount, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                instance.ShowRewards();
                break;
            case 3:
                PlayerManager.instance.AddMeat(amount);
                // Meat goes in the second AddEffect argument, right after gems.
                instance.AddEffect(0, amount, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                instance.ShowRewards();
                break;
            case 4:
                PlayerManager.instance.AddTicket(amount);
                instance.AddEffect(0, 0, 0, amount, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                instance.ShowRewards();
                break;
            case 5:
                // The card is awarded first, and its returned ID goes into the queued display, so
                // the player sees which card was given.
                CardManager.ALL_CARDS cid = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.EPIC_ALL, true, true);
                instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, cid);
                instance.ShowRewards();
                break;
            case 6:
                CardManager.ALL_CARDS cid2 = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.LEGENDARY_ALL, true, true);
                instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, cid2);
                instance.ShowRewards();
                break;
            case 7:
                CardManager.ALL_CARDS cid3 = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.MYTHICAL_ALL, true, true);
                instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, cid3);
                instance.ShowRewards();
                break;
            case 8:
                PlayerManager.instance.AddRareShards(amount);
                instance.AddShardEffect(amount, 0, 0, 0, 0);
                instance.ShowRewards();
                break;
            case 9:
                PlayerManager.instance.AddEpicShards(amount);
                instance.AddShardEffect(0, amount, 0, 0, 0);
                instance.ShowRewards();
                break;
            case 10:
                PlayerManager.instance.AddLegendaryShards(amount);
                instance.AddShardEffect(0, 0, amount, 0, 0);
                instance.ShowRewards();
                break;
            case 11:
                PlayerManager.instance.AddMythicalShards(amount);
                instance.AddShardEffect(0, 0, 0, amount, 0);
                instance.ShowRewards();
                break;
            case 12:
                PlayerManager.instance.AddPrimalShards(amount);
                instance.AddShardEffect(0, 0, 0, 0, amount);
                instance.ShowRewards();
                break;
            default:
                Debug.LogWarning("Unknown RewardType: " + rewardType + ". No reward applied.");
                break;
        }
        
    }
}
