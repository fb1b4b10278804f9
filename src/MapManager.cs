/*
 * Runs the campaign map screen. SetLevelInfo fills PlayerManager's shared enemy deck for the
 * chosen level and rolls its gold and exp rewards. DifficulitySelected switches the
 * winning-condition text and the battle button. AwardFinishedLevelAwards grants the rolled rewards
 * after a win, advances MaxMapLevel_reached, records the difficulty in DiffReached, saves it and
 * redraws the map through RefreshMap. Start builds per-level tribute tables, RefreshMap sums them
 * over the levels already beaten, and TributeCollectClicked pays that sum out for meat. Start and
 * LoadupDiffReachedFromString must have run before any method indexes Tribute_Gold, Tribute_Exp or
 * DiffReached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The static instance property is how other classes reach this object. The property setters and
/// methods below call SetActive, text and interactable on the Inspector references directly, so
/// every such reference has to be assigned before those members run.
/// </summary>
public class MapManager : MonoBehaviour {

   
    /// <summary>
    /// Holds one entry per map level at index level minus one. Each value is the highest difficulty
    /// cleared there: 0 for none, 1 Normal, 2 Nightmare, 3 Hell. SetLevelInfo, DifficulitySelected
    /// and AwardFinishedLevelAwards all read it at levelNumber - 1, so it needs at least as many
    /// entries as the highest level opened.
    /// </summary>
    public List<int> DiffReached = new List<int>();
    /// <summary>
    /// Holds one integer per map chest, filled by LoadupChestsOpenedReachedFromString and padded to
    /// 11 entries. It is serialized back out through ChestsOpene_string.
    /// </summary>
    public List<int> ChestsOpened = new List<int>();

    /// <summary>
    /// These condition texts are written into WinningConditions_text by DifficulitySelected, and
    /// the Normal one also by SetLevelInfo. Only the text changes with difficulty; no code shown
    /// here enforces the casualty limits.
    /// </summary>
    string NORMAL_CONDITIONS_TEXT = "Defeat all enemies";
    string NIGHTMARE_CONDITIONS_TEXT = "Defeat all enemies with maximum of 3 casualties on your side";
    string HELL_CONDITIONS_TEXT = "Defeat all enemies with maximum of 1 casualty on your side";


    /// <summary>
    /// These two fields hold the raw semicolon-separated strings handed to the property setters.
    /// Only the two Loadup methods read them, and those methods turn them back into lists.
    /// </summary>
    string diffReached_string;
    string chestsOpened_string;



    public ScrollRect MapLevels_Scroll;

    public GameObject Canvas_Battle;
    public GameObject Canvas_Map;
    public GameObject Canvas_Shop;
    public GameObject Canvas_OtherShop;
    public GameObject Canvas_GemShop;

    public GameObject Normal_DiffDone;
    public GameObject Nightmare_DiffDone;
    public GameObject Hell_DiffDone;

    public Button Normal_Button;
    public Button Nightmare_Button;
    public Button Hell_Button;

    public Text WinningConditions_text;
    public Text WinningConditions_Title_text;
    /// <summary>
    /// Holds the selected difficulty, 1 to 3. SetLevelInfo resets it to 1 and DifficulitySelected
    /// changes it. AwardFinishedLevelAwards reads it to decide the guaranteed early cards and the
    /// value stored into DiffReached.
    /// </summary>
    public int DiffChosen;

    public Text LevelInfo_Level_Text;

    /// <summary>
    /// Sets the meat price of one tribute collection. RefreshMap compares it, and five times it,
    /// against PlayerManager.instance.Meat to enable the two collect buttons, and
    /// TributeCollectClicked multiplies it by the button's multiplier.
    /// </summary>
    public ObscuredInt TRIBUTE_COLLECT_COST;
    /// <summary>
    /// These initial values only last until the first RefreshMap, which overwrites both totals with
    /// 1 plus the table sums.
    /// </summary>
    public ObscuredInt TributeTotal_Gold = 100;
    public ObscuredInt TributeTotal_Exp = 10;

    /// <summary>
    /// Sets the meat price of starting a battle. RefreshMap uses it to enable Battle_Button, and
    /// BattleClicked checks it again before starting and deducting.
    /// </summary>
    public ObscuredInt ENTER_BATTLE_COST;

    
   

    /// <summary>
    /// This reward object is shown only while Normal is selected. SetLevelInfo and
    /// DifficulitySelected(1) activate it, and Nightmare and Hell hide it.
    /// </summary>
    public GameObject Tribute_Reward_GO;

    /// <summary>
    /// The getter rebuilds a string from the current DiffReached list. The setter does not touch
    /// the list; it only stores the text for LoadupDiffReachedFromString to parse. Reading the
    /// property straight after setting it therefore still reflects the old list until that load
    /// method runs.
    /// </summary>
    public string DiffReached_string
    {
        get {
            string str = string.Empty;
            foreach (int item in DiffReached){
                // Each value is followed by a separator, so {1, 0, 2} becomes "1;0;2;" and an
                // empty list gives an empty string. The load methods skip the empty piece that the
                // trailing separator leaves after Split.
                str += item.ToString() + ";";
            }
            return str;
        }
        // Stores the string only. LoadupDiffReachedFromString must be called afterwards for
        // DiffReached to change.
        set { diffReached_string = value; }
    }

    /// <summary>
    /// Works the same way as DiffReached_string, over ChestsOpened. The getter serializes the list
    /// with a trailing ';' after every value, and the setter only stores the raw text for
    /// LoadupChestsOpenedReachedFromString.
    /// </summary>
    public string ChestsOpene_string
    {
        get {
            string str = string.Empty;
            foreach (int item in ChestsOpened)
            {
                str += item.ToString() + ";";
            }
            return str;
        }
        set { chestsOpened_string = value; }
    }

    /// <summary>
    /// These backing fields are ObscuredInt, which keeps the value masked in memory. The int
    /// properties convert implicitly on get and set. RefreshMap zeroes TotalStars before asking
    /// every MapButton to refresh.
    /// </summary>
    ObscuredInt totalStars;
    public int TotalStars {
        get { return totalStars; }
        set { totalStars = value; }
    }
    ObscuredInt maxLevel;
    public int MaxLevel
    {
        get { return maxLevel; }
        set { maxLevel = value; }
    }
    
    bool obtain_Card_Reward_Active;
    /// <summary>
    /// Setting this also shows or hides RewardCard_GO, so the flag and the card icon always change
    /// together. AwardFinishedLevelAwards reads the flag to decide whether a card is granted, then
    /// clears it after paying out.
    /// </summary>
    public bool Obtain_Card_Reward_Active 
    {
        get { return obtain_Card_Reward_Active; }
        set{
            obtain_Card_Reward_Active = value;
            RewardCard_GO.SetActive(value);
        }
    }

    ObscuredInt goldReward;
    /// <summary>
    /// Setting the gold reward also toggles RewardGold_GO: a value of 0 hides the icon and any
    /// other value shows it. A tier whose MIN and MAX are both 0 makes Random.Range return 0, so
    /// that level shows no gold icon.
    /// </summary>
    public int GoldReward
    {
        get { return goldReward; }
        set { 
            goldReward = value;
            RewardGold_GO.SetActive(goldReward != 0);
        }
    }

    ObscuredInt expReward;
    /// <summary>
    /// Mirrors GoldReward for experience: RewardExp_GO is active exactly when the stored value is
    /// non-zero.
    /// </summary>
    public int ExpReward
    {
        get { return expReward; }
        set { 
            expReward = value;
            RewardExp_GO.SetActive(expReward != 0);
        }
    }

    /// <summary>
    /// Holds the level number, starting at 1, that SetLevelInfo last received. DifficulitySelected
    /// and AwardFinishedLevelAwards index DiffReached with it minus one, so SetLevelInfo must run
    /// before either of them.
    /// </summary>
    public int levelNumberClicked;

    /// <summary>
    /// RefreshMap walks these lists on every refresh, calling RefreshStars on each map button and
    /// RefreshAvailablility on each chest button.
    /// </summary>
    public List<MapButton> MapButtons = new List<MapButton>();
    public List<MapChestButton> ChestsButtons = new List<MapChestButton>();


    #region money_rewards

    /// <summary>
    /// SetLevelInfo picks the gold tier by level: tier 1 for levels 1 to 9, tier 2 for 10 to 19,
    /// tier 3 for 20 to 29, tier 4 for 30 to 39, tier 5 for level 40 alone, tier 6 for 41 to 50,
    /// tier 7 for 51 to 60 and tier 8 for 61 to 70. Unity's integer Random.Range excludes the
    /// maximum, so tier 1 yields 100 to 149.
    /// </summary>
    public int GOLD_RANGE_TIER_1_MIN = 100;                         // NORMAL
    public int GOLD_RANGE_TIER_1_MAX = 150;

    /// <summary>
    /// Tiers 2 to 8 have no initializer and stay 0 unless set in the Inspector. For each tier, MIN
    /// should not exceed MAX for the roll to land in the intended range.
    /// </summary>
    public int GOLD_RANGE_TIER_2_MIN;
    public int GOLD_RANGE_TIER_2_MAX;

    public int GOLD_RANGE_TIER_3_MIN;
    public int GOLD_RANGE_TIER_3_MAX;

    public int GOLD_RANGE_TIER_4_MIN;
    public int GOLD_RANGE_TIER_4_MAX;

    public int GOLD_RANGE_TIER_5_MIN;
    public int GOLD_RANGE_TIER_5_MAX;

    public int GOLD_RANGE_TIER_6_MIN;
    public int GOLD_RANGE_TIER_6_MAX;

    public int GOLD_RANGE_TIER_7_MIN;
    public int GOLD_RANGE_TIER_7_MAX;

    public int GOLD_RANGE_TIER_8_MIN;
    public int GOLD_RANGE_TIER_8_MAX;

    
    // ------------------------- EXP

    public int EXP_RANGE_TIER_1_MIN = 100;                         // NORMAL
    public int EXP_RANGE_TIER_1_MAX = 150;

    /// <summary>
    /// Experience tiers follow the same level mapping as the gold tiers. With tier 1 at 100 and
    /// 150, a level rolls 100 to 149 exp, since the upper bound is exclusive.
    /// </summary>
    public int EXP_RANGE_TIER_2_MIN;
    public int EXP_RANGE_TIER_2_MAX;

    public int EXP_RANGE_TIER_3_MIN;
    public int EXP_RANGE_TIER_3_MAX;

    public int EXP_RANGE_TIER_4_MIN;
    public int EXP_RANGE_TIER_4_MAX;

    public int EXP_RANGE_TIER_5_MIN;
    public int EXP_RANGE_TIER_5_MAX;

    public int EXP_RANGE_TIER_6_MIN;
    public int EXP_RANGE_TIER_6_MAX;

    public int EXP_RANGE_TIER_7_MIN;
    public int EXP_RANGE_TIER_7_MAX;

    public int EXP_RANGE_TIER_8_MIN;
    public int EXP_RANGE_TIER_8_MAX;

    #endregion


    #region rewards_GO

    /// <summary>
    /// The reward property setters toggle these three objects. They show which reward kinds the
    /// selected level pays and hide again when AwardFinishedLevelAwards zeroes the rewards.
    /// </summary>
    public GameObject RewardGold_GO;
    public GameObject RewardExp_GO;
    public GameObject RewardCard_GO;

    #endregion

    /// <summary>
    /// RefreshMap sets these buttons' interactable state from the player's meat. SetLevelInfo and
    /// DifficulitySelected also overwrite Battle_Button from the DiffReached progress, so whichever
    /// of them ran last decides the button's state.
    /// </summary>
    public Button TributeCollect_Button;
    public Button TributeCollect_Button5X;
    public Button Battle_Button;

    /// <summary>
    /// The first pair shows the selected level's own tribute entry, set in SetLevelInfo. The Total
    /// pair shows the sums built in RefreshMap.
    /// </summary>
    public Text GoldTribute_text;
    public Text ExpTribute_text;
    public Text GoldTribute_Total_text;
    public Text ExpTribute_Total_text;


    /// <summary>
    /// Start fills these with 71 entries each, indexed directly by level number (0 to 70).
    /// SetLevelInfo reads index levelNumber, and RefreshMap sums indices 1 to MaxMapLevel_reached -
    /// 1.
    /// </summary>
    public List<int> Tribute_Gold = new List<int>();
    public List<int> Tribute_Exp = new List<int>();

    static MapManager _instance; //jedna sa o nasu Singleton cez ktory udzime pristup ku MapManageru z kazdej triedy 

    /// <summary>
    /// The lookup result is cached after the first search. Unity's overloaded null check on a
    /// destroyed object makes the next access search the scene again.
    /// </summary>
    public static MapManager instance
    {
        get
        {
            if (_instance == null) //pokial ziadnu instanciu Singletonu nemame tak ju najskour mame najst v hierarchi 
            {
                _instance = FindObjectOfType<MapManager>(); //zoberieme prvy MapManager ktory najdeme v hierarchi 
            }

            return _instance;
        }
    }

    #region scroll_to_top

    public void ResetMapLevelScroll()
    {
    }

    #endregion



    // Use this for initialization
    public void Start () {

#region init_tribute_values

        // Start only appends, so the lists must be empty when it runs; a second call would push
        // every level's values to higher indices. The gold and exp lists are independent, so
        // filling gold first and exp afterwards still keeps both aligned by index.
        Tribute_Gold.Add(10);                      // cislovanie od 1. od 0. je tutorial level
        Tribute_Exp.Add(10);

        // Gold tribute indices 1 to 8 hold 100 each, for levels 1 to 8.
        Tribute_Gold.Add(100);                      
        Tribute_Gold.Add(100);
        Tribute_Gold.Add(100);
        Tribute_Gold.Add(100);
        Tribute_Gold.Add(100);
        Tribute_Gold.Add(100);
        Tribute_Gold.Add(100);
        Tribute_Gold.Add(100);

        // Indices 9 to 13 hold 150 each, for levels 9 to 13.
        Tribute_Gold.Add(150);
        Tribute_Gold.Add(150);
        Tribute_Gold.Add(150);
        Tribute_Gold.Add(150);
        Tribute_Gold.Add(150);

        // Indices 14 and 15 hold 50 each.
        Tribute_Gold.Add(50);
        Tribute_Gold.Add(50);

        // Indices 16 to 20 hold 25 each.
        Tribute_Gold.Add(25);
        Tribute_Gold.Add(25);
        Tribute_Gold.Add(25);
        Tribute_Gold.Add(25);
        Tribute_Gold.Add(25);

        // Index 21 holds 50, then indices 22 to 24 hold 25 each.
        Tribute_Gold.Add(50);
        Tribute_Gold.Add(25);
        Tribute_Gold.Add(25);
        Tribute_Gold.Add(25);

        // This run and the following blocks fill indices 25 to 70 with 20 each, 46 entries in all.
        // They end at index 70, the last level that SetLevelInfo has a deck for.
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);

        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);

        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);

        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);

        // This block closes the gold table at index 70, giving 71 entries in all. RefreshMap can
        // read up to index 70, which covers MaxMapLevel_reached values up to 71.
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);
        Tribute_Gold.Add(20);

        // Exp tribute indices 1 and 2 hold 20 each, for levels 1 and 2.
        Tribute_Exp.Add(20);      
        Tribute_Exp.Add(20);
        // Index 3 holds 15, then indices 4 to 9 hold 5 each.
        Tribute_Exp.Add(15);
        Tribute_Exp.Add(5);
        Tribute_Exp.Add(5);
        Tribute_Exp.Add(5);
        Tribute_Exp.Add(5);
        Tribute_Exp.Add(5);
        Tribute_Exp.Add(5);

        // This run and the next one give indices 10 to 25 a value of 2.
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);

        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);

        // Index 26 alone holds 5 amid the surrounding 2s.
        Tribute_Exp.Add(5);

        // These three full blocks and the four-entry block after them give indices 27 to 60 a
        // value of 2.
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);

        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);

        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);

        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);
        Tribute_Exp.Add(2);

        // Indices 61 to 70 hold 1 each, which ends the exp table at 71 entries, matching the gold
        // table.
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
        Tribute_Exp.Add(1);
#endregion

    }

    /// <summary>
    /// The parameter is 1 for Normal, 2 for Nightmare or 3 for Hell. Any other value leaves
    /// DiffChosen and the texts untouched but still recomputes Battle_Button.
    /// </summary>
    public void DifficulitySelected(int Difficulity)
    {
        
        // The button is enabled only when the chosen difficulty is exactly the next one for this
        // level. With DiffReached 1 (Normal cleared), choosing 2 gives 1 == 1, enabled; choosing 3
        // or 1 disables it. The check needs levelNumberClicked to be at least 1, so SetLevelInfo
        // must have run first.
        Battle_Button.interactable = (DiffReached[levelNumberClicked-1] == Difficulity - 1);

        // Each case sets DiffChosen to its own value, so AwardFinishedLevelAwards later records
        // the selected difficulty.
        switch (Difficulity)
        {
            case 1:                       // normal
                DiffChosen = 1;
                WinningConditions_text.text = NORMAL_CONDITIONS_TEXT;
                WinningConditions_Title_text.text = "Normal";
                // Normal is the only difficulty that shows the tribute reward object. Choosing
                // Nightmare or Hell hides it until Normal is chosen again or another level is
                // opened.
                Tribute_Reward_GO.SetActive(true);
                break;
            case 2:                      // nightmare

                DiffChosen = 2;
                WinningConditions_text.text = NIGHTMARE_CONDITIONS_TEXT;
                WinningConditions_Title_text.text = "Nightmare";
                Tribute_Reward_GO.SetActive(false);
                break;
            case 3:                     // hell

                DiffChosen = 3;
                WinningConditions_text.text = HELL_CONDITIONS_TEXT;
                WinningConditions_Title_text.text = "Hell";
                Tribute_Reward_GO.SetActive(false);
                break;
           
            // An unknown difficulty keeps the previous selection, so DiffChosen may disagree with
            // the button state computed above.
            default:
                break;
        }

    }

    /// <summary>
    /// Resets the difficulty view to Normal and rebuilds the enemy deck for the chosen level. It
    /// also rolls fresh gold and exp rewards and marks a card reward. Each call re-rolls, so
    /// reopening a level can change the pending reward. levelNumber must be 1 to 70 to reach a
    /// deck, and at most the length of the tribute tables minus one.
    /// </summary>
    public void SetLevelInfo(int levelNumber)
    {
        //Collects the level the player has chosen
        
        DiffChosen = 1;
        // The state here matches DifficulitySelected(1), so the panel opens as if Normal had just
        // been picked.
        Tribute_Reward_GO.SetActive(true);
        // List<int> is a reference type, so EnemyCards is the very list PlayerManager holds.
        // Clearing and appending here rewrites the deck the battle will read.
        List<int> EnemyCards = PlayerManager.instance.EnemyCards_Deck;
        // The deck must be emptied before the switch appends, or the previous level's enemies
        // would stay in the list.
        EnemyCards.Clear();

        // The tribute tables are indexed by level number directly, not level minus one, because
        // index 0 belongs to the tutorial. Level 1 shows "+100" gold and "+20" exp.
        GoldTribute_text.text = "+" + Tribute_Gold[levelNumber].ToString();
        ExpTribute_text.text = "+" + Tribute_Exp[levelNumber].ToString();

        // Stored so that DifficulitySelected and AwardFinishedLevelAwards know which level the
        // difficulty and the win belong to.
        levelNumberClicked = levelNumber;
        LevelInfo_Level_Text.text = levelNumber.ToString();
        // With Normal preselected, Battle is enabled only while this level has no difficulty
        // cleared yet (DiffReached 0). This is the Normal-case form of the rule in
        // DifficulitySelected.
        Battle_Button.interactable = (DiffReached[levelNumber - 1] == 0);
        WinningConditions_text.text = NORMAL_CONDITIONS_TEXT;
        WinningConditions_Title_text.text = "Normal";


        // The completion markers are cumulative: a stored value n lights the first n markers. For
        // example 2 shows the Normal and Nightmare markers and hides Hell.
        switch (DiffReached[levelNumber - 1])
        {
            case 0:                       // normal
                Normal_DiffDone.SetActive(false);
                Nightmare_DiffDone.SetActive(false);
                Hell_DiffDone.SetActive(false);
                break;
            case 1:                      // nightmare
                Normal_DiffDone.SetActive(true);
                Nightmare_DiffDone.SetActive(false);
                Hell_DiffDone.SetActive(false);
                break;
            case 2:                     // hell
                Normal_DiffDone.SetActive(true);
                Nightmare_DiffDone.SetActive(true);
                Hell_DiffDone.SetActive(false);
                break;
            case 3:
                Normal_DiffDone.SetActive(true);
                Nightmare_DiffDone.SetActive(true);
                Hell_DiffDone.SetActive(true);
                break;
            // Values outside 0 to 3 leave the markers as the previous level set them.
            default:
                break;
        }
        // Each case appends a fixed list of card ids in order, rolls gold and exp from the tier
        // for that level and marks a card reward. Decks grow from two entries at level 1 to ten at
        // level 70. A repeated id is appended again, so the deck holds that card more than once.
        switch (levelNumber)
        {
            case 1:
                EnemyCards.Add(37);                      // itoring
                EnemyCards.Add(33);                      // debris 1
                // Assigning through the GoldReward and ExpReward properties, rather than the
                // backing fields, is what shows or hides the reward icons for the rolled amounts.
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                // Every level case from 1 to 70 sets this flag, so winning any listed level grants
                // a card in AwardFinishedLevelAwards.
                Obtain_Card_Reward_Active = true;
                break;
            case 2:
                EnemyCards.Add(33);
                EnemyCards.Add(33);
                EnemyCards.Add(37);
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 3:
                EnemyCards.Add(33);
                EnemyCards.Add(1);                      // debris 1
                EnemyCards.Add(5);                    // hound 1
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 4:
                EnemyCards.Add(64);          // covenant monk
                EnemyCards.Add(39);                      // veteran
                EnemyCards.Add(1);                      // debris 1
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 5:
                EnemyCards.Add(55);               // oil cannon
                EnemyCards.Add(17);               // debris 2
                EnemyCards.Add(18);               // debris 3
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 6:
                EnemyCards.Add(53);               // architect 
                EnemyCards.Add(50);               // catapult
                EnemyCards.Add(111);              // fulltor 3
                EnemyCards.Add(40);               // veteran 2
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 7:
                EnemyCards.Add(55);              
                EnemyCards.Add(47);              
                EnemyCards.Add(19);              
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 8:
                EnemyCards.Add(15);               // bloodwing
                EnemyCards.Add(54);               // berserker
                EnemyCards.Add(63);               // paladin
                EnemyCards.Add(112);              // ratsanni 3
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 9:
                EnemyCards.Add(8);                  // soulpiercer
                EnemyCards.Add(48);                 // castor
                EnemyCards.Add(11);                 // large debris
                EnemyCards.Add(20);                 // executioner
                GoldReward = Random.Range(GOLD_RANGE_TIER_1_MIN, GOLD_RANGE_TIER_1_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_1_MIN, EXP_RANGE_TIER_1_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 10 is the first to roll from tier 2, which applies through level 19.
            case 10:
                EnemyCards.Add(8);                // soulpiercer            -- elite
                EnemyCards.Add(56);               // trumpeter
                EnemyCards.Add(67);               // acolyte
                EnemyCards.Add(40);               // veteran
                EnemyCards.Add(112);              // ratsanni 3
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 11:
                EnemyCards.Add(14);               // main battle warden
                EnemyCards.Add(8);                // soulpeircer            
                EnemyCards.Add(8);                // soulpeircer            
                EnemyCards.Add(55);               // oil cannon
                EnemyCards.Add(60);               // nurse
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 12:
                EnemyCards.Add(15);               // bloodwing  
                EnemyCards.Add(52);               // devourer 
                EnemyCards.Add(59);               // battle lord
                EnemyCards.Add(111);              // fulltor 3
                EnemyCards.Add(4);                // soulbound
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 13:
                EnemyCards.Add(56);              // trumpeter 
                EnemyCards.Add(59);              // battle lord 
                EnemyCards.Add(64);              // covenant monk 
                EnemyCards.Add(11);              // large debris 
                EnemyCards.Add(4);               // soulbound 
                EnemyCards.Add(4);               // soulbound 
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 14:
                EnemyCards.Add(40);              // veteran 
                EnemyCards.Add(40);              // veteran 
                EnemyCards.Add(112);             // ratsanni 3 
                EnemyCards.Add(64);              // covenant_monk 
                EnemyCards.Add(40);              // veteran 
                EnemyCards.Add(64);              // covenant_monk 
                EnemyCards.Add(112);             // ratsanni 3 
                EnemyCards.Add(40);              // veteran
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Levels 15 to 17 each start with the same id, 16. Only the order and the rest of the
            // list differ between them.
            case 15:
                EnemyCards.Add(16);              // itoring 
                EnemyCards.Add(12);              // medic
                EnemyCards.Add(51);              // police
                EnemyCards.Add(71);              // assassin 
                EnemyCards.Add(63);              // paladin
                EnemyCards.Add(20);              // executioner
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 16:
                EnemyCards.Add(16);              // itoring 
                EnemyCards.Add(23);              // deathlove
                EnemyCards.Add(60);              // nurse
                EnemyCards.Add(52);              // devourer
                EnemyCards.Add(48);              // castor
                EnemyCards.Add(112);             // ratsanni 3
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 17:
                EnemyCards.Add(16);              // itoring 
                EnemyCards.Add(8);               // soulpiercer
                EnemyCards.Add(60);              // nurse
                EnemyCards.Add(4);               // soulbound
                EnemyCards.Add(71);              // assassin 
                EnemyCards.Add(4);               // soulbound
                EnemyCards.Add(40);              // veteran
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 18:
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(52);             // devourer
                EnemyCards.Add(60);             // nurse
                EnemyCards.Add(20);             // executioner
                EnemyCards.Add(4);              // soulbound
                EnemyCards.Add(48);             // castor
                EnemyCards.Add(48);             // castor
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 19:
                EnemyCards.Add(16);             // itoring
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(68);             // sentinel royal guard
                EnemyCards.Add(64);             // covenant monk
                EnemyCards.Add(111);            // fulltor 3
                EnemyCards.Add(20);             // executioner
                GoldReward = Random.Range(GOLD_RANGE_TIER_2_MIN, GOLD_RANGE_TIER_2_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_2_MIN, EXP_RANGE_TIER_2_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 20 begins tier 3, which runs through level 29. Its deck repeats two ids, four
            // and two times.
            case 20:
                EnemyCards.Add(59);             // battle lord
                EnemyCards.Add(60);             // nurse
                EnemyCards.Add(59);             // battle lord
                EnemyCards.Add(60);             // nurse
                EnemyCards.Add(59);             // battle lord
                EnemyCards.Add(58);             // oppressor
                EnemyCards.Add(59);             // battle lord
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 21:
                EnemyCards.Add(79);             // veteran
                EnemyCards.Add(56);             // trumpeter
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(48);             // castor
                EnemyCards.Add(16);             // demolisher
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 22:
                EnemyCards.Add(22);             // mercenary
                EnemyCards.Add(22);             // mercenary
                EnemyCards.Add(21);             // mechengine 3
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(16);             // itoring
                EnemyCards.Add(68);             // sentinel royal guard
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(64);             // covenant monk
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 23:
                EnemyCards.Add(79);            // veteran
                EnemyCards.Add(68);            // sentinel royal guard
                EnemyCards.Add(22);            // mercenary
                EnemyCards.Add(73);            // sentinel navigator
                EnemyCards.Add(16);            // demolisher
                EnemyCards.Add(64);            // covenant_monk
                EnemyCards.Add(112);           // ratsanni 3
                EnemyCards.Add(60);            // nurse
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 24:
                EnemyCards.Add(16);            // demolisher
                EnemyCards.Add(22);            // mercenary 
                EnemyCards.Add(116);           // ratsanni royal guard
                EnemyCards.Add(75);            // sentinel captain
                EnemyCards.Add(78);            // ancient priest priest
                EnemyCards.Add(8);             // soulpiercer
                EnemyCards.Add(12);            // medic
                EnemyCards.Add(60);            // nurse
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 25:
                EnemyCards.Add(86);            // dravken
                EnemyCards.Add(82);            // berserker royal
                EnemyCards.Add(56);            // trumpeter
                EnemyCards.Add(76);            // knight
                EnemyCards.Add(4);             // soulbound
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(4);             // soulbound
                EnemyCards.Add(4);             // soulbound
                EnemyCards.Add(4);             // soulbound
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 26:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(27);             // oathbreaker
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(60);             // nurse
                EnemyCards.Add(80);             // trinity devastator    
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(16);             // itoring
                EnemyCards.Add(68);             // sentinel royal guard
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 27:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(83);             // berserker royal
                EnemyCards.Add(82);             // berserker royal
                EnemyCards.Add(64);             // covenant_monk
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(68);             // sentinel royal guard
                EnemyCards.Add(8);              // soulpiercer
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 28:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(60);             // nurse
                EnemyCards.Add(68);             // sentinel royal guard
                EnemyCards.Add(64);             // covenant monk
                EnemyCards.Add(86);             // dravken
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(115);            // ratsanni great duelist
                EnemyCards.Add(64);             // covenant monk
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 29:
                EnemyCards.Add(88);             // rodin
                EnemyCards.Add(87);             // treasure hunter
                EnemyCards.Add(22);             // mercenary
                EnemyCards.Add(75);             // sentinel captain
                EnemyCards.Add(16);             // demolisher
                EnemyCards.Add(12);             // medic 
                EnemyCards.Add(64);             // covenant monk
                EnemyCards.Add(16);             // demolisher
                GoldReward = Random.Range(GOLD_RANGE_TIER_3_MIN, GOLD_RANGE_TIER_3_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_3_MIN, EXP_RANGE_TIER_3_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 30 begins tier 4, which runs through level 39.
            case 30:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(68);             // sentinel royal guard
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(16);             // demolisher
                EnemyCards.Add(114);            // ratsanni hornbearer
                EnemyCards.Add(59);             // battle lord
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 31:
                EnemyCards.Add(24);            // evacuator
                EnemyCards.Add(24);            // evacuator
                EnemyCards.Add(23);            // deathlove
                EnemyCards.Add(76);            // knight
                EnemyCards.Add(72);            // mystic
                EnemyCards.Add(24);            // evacuator
                EnemyCards.Add(16);            // demolisher
                EnemyCards.Add(64);            // covenant monk
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 32:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(68);             // sentinel royal guard
                EnemyCards.Add(64);             // covenant monk
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(16);             // demolisher
                EnemyCards.Add(16);             // demolisher
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 33:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(60);             // nurse
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(88);             // rodin
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(115);            // ratsanni great duelist
                EnemyCards.Add(64);             // covenant monk
                EnemyCards.Add(74);             // ruined automech
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 34:
                EnemyCards.Add(95);             // helper trinity -- not elite
                EnemyCards.Add(78);             // ancient priest
                EnemyCards.Add(16);             // demolisher
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(88);             // rodin
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(16);             // demolisher
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 35:
                EnemyCards.Add(95);             // helper trinity -- not elite
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(72);             // mystic
                EnemyCards.Add(83);             // berserker royal
                EnemyCards.Add(72);             // mystic
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 36:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(80);             // trinity devastator    
                EnemyCards.Add(87);             // treasure hunter
                EnemyCards.Add(74);             // ruined automech
                EnemyCards.Add(83);             // berserker royal
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 37:
                EnemyCards.Add(79);             // veteran
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(80);             // trinity devastator    
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(115);            // ratsanni great duelist
                EnemyCards.Add(80);             // trinity devastator    
                EnemyCards.Add(88);             // rodin
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 38:
                EnemyCards.Add(94);             // 1000clocks
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(98);             // AI operator
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(151);            // ratsanni mentor
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(84);             // berserker heavy
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 39:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(115);            // ratsanni great duelist
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(126);            // shieldbearer
                EnemyCards.Add(98);             // AI operator
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(68);             // sentinel royal guard
                GoldReward = Random.Range(GOLD_RANGE_TIER_4_MIN, GOLD_RANGE_TIER_4_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_4_MIN, EXP_RANGE_TIER_4_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 40 is the only level that rolls from tier 5.
            case 40:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(91);             // daemonika venette
                EnemyCards.Add(91);             // daemonika venette
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(116);            // ratsanni royal guard
                GoldReward = Random.Range(GOLD_RANGE_TIER_5_MIN, GOLD_RANGE_TIER_5_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_5_MIN, EXP_RANGE_TIER_5_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 41 begins tier 6, which runs through level 50.
            case 41:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(24);             // evacuator
                EnemyCards.Add(84);             // berserker heavy
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 42:
                EnemyCards.Add(94);             // 1000clocks
                EnemyCards.Add(91);             // daemonika venette
                EnemyCards.Add(131);            // kamon iv
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(84);             // berserker heavy
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 43:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(76);             // knight
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 44:
                EnemyCards.Add(152);            // castellan
                EnemyCards.Add(132);
                EnemyCards.Add(131);            // kamon iv
                EnemyCards.Add(91);             // daemonika venette
                EnemyCards.Add(26);             // fleshsteel butcher
                EnemyCards.Add(98);             // AI operator
                EnemyCards.Add(84);             // berserker heavy
                EnemyCards.Add(68);             // sentinel royal guard
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 45:
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(99);             // cerberon
                EnemyCards.Add(99);             // cerberon
                EnemyCards.Add(99);             // cerberon
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(99);             // cerberon
                EnemyCards.Add(98);             // AI operator
                EnemyCards.Add(116);            // ratsanni royal guard
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 46:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(27);             // oathbreaker
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(76);             // knight
                EnemyCards.Add(76);             // knight
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 47:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(132);
                EnemyCards.Add(91);             // daemonika venette
                EnemyCards.Add(27);             // oathbreaker
                EnemyCards.Add(27);             // oathbreaker
                EnemyCards.Add(152);            // castellan
                EnemyCards.Add(99);             // cerberon
                EnemyCards.Add(98);             // AI operator
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 48:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(90);             // cerberon
                EnemyCards.Add(80);             // trinity devastator    -- elite
                EnemyCards.Add(84);             // berserker heavy
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 49:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(116);            // ratsanni royal guard
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(91);             // daemonika venette
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 50:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(132);
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                GoldReward = Random.Range(GOLD_RANGE_TIER_6_MIN, GOLD_RANGE_TIER_6_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_6_MIN, EXP_RANGE_TIER_6_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 51 begins tier 7, which runs through level 60.
            case 51:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(43);             // preacher
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(132);
                EnemyCards.Add(152);            // castellan
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 52:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(132);
                EnemyCards.Add(132);
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 53:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 54:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(152);            // castellan
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(135);
                EnemyCards.Add(43);             // preacher
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 55:
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 56:
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(132);
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(152);            // castellan
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 57:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(143);
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(152);            // castellan
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(132);
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 58:
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(132);
                EnemyCards.Add(132);
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 59:
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(152);            // castellan
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(143);
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 60:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(135);
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                GoldReward = Random.Range(GOLD_RANGE_TIER_7_MIN, GOLD_RANGE_TIER_7_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_7_MIN, EXP_RANGE_TIER_7_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 61 begins tier 8, which runs through level 70.
            case 61:
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(28);             // cleaner
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 62:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(132);
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 63:
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(43);             // preacher
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(135);
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(132);
                EnemyCards.Add(132);
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 64:
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(100);            // hellcrawler
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(135);
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 65:
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(156);            // golemas ultra 21
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(148);            // zeppelin warship
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 66:
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(100);            // hellcrawler
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 67:
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(156);            // golemas ultra 21
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(156);            // golemas ultra 21
                EnemyCards.Add(148);            // zeppelin warship
                EnemyCards.Add(119);            // ruined skinung
                EnemyCards.Add(28);             // cleaner
                EnemyCards.Add(92);             // ratsanni devastator
                EnemyCards.Add(120);            // cerberon xl
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 68:
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(96);             // go23
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            case 69:
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(128);            // garex
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(148);            // zeppelin warship
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(43);             // preacher
                EnemyCards.Add(156);            // golemas ultra 21
                EnemyCards.Add(128);            // garex
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // Level 70 is the last level with a deck, ten ids long. LoadupDiffReachedFromString
            // pads DiffReached to this same count of 70.
            case 70:
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(148);            // zeppelin warship
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(156);            // golemas ultra 21
                EnemyCards.Add(120);            // cerberon xl
                EnemyCards.Add(44);             // garret
                EnemyCards.Add(136);            // stray trail independant
                EnemyCards.Add(144);            // daemonika vadet
                EnemyCards.Add(120);            // cerberon xl
                GoldReward = Random.Range(GOLD_RANGE_TIER_8_MIN, GOLD_RANGE_TIER_8_MAX);
                ExpReward = Random.Range(EXP_RANGE_TIER_8_MIN, EXP_RANGE_TIER_8_MAX);
                Obtain_Card_Reward_Active = true;
                break;
            // A level number without a case leaves the deck empty. GoldReward, ExpReward and the
            // card flag keep whatever values they already held.
            default:
                break;
        }
    }

    /// <summary>
    /// Pays out the rewards rolled by SetLevelInfo for the level won. It then advances progress,
    /// stores the difficulty reached, saves it and redraws the map. Because the rewards are zeroed
    /// afterwards, a repeat call without a new SetLevelInfo pays no gold or exp and grants no card.
    /// </summary>
    public void AwardFinishedLevelAwards()
    {
        Debug.Log("Obtain_Card_Reward_Active:" + Obtain_Card_Reward_Active);
        CardManager.ALL_CARDS cardWon;
        // A card is decided only when SetLevelInfo set the flag. Otherwise cardWon becomes NONE,
        // and that is what the reward display receives.
        if (Obtain_Card_Reward_Active)
        {
            // The three guaranteed-card checks test MaxMapLevel_reached before it is raised
            // further down, so they refer to the furthest level as it stood when the battle was
            // won. A Nightmare or Hell win there, or any win at a later frontier, falls through to
            // the random draw.
            if (PlayerManager.instance.MaxMapLevel_reached == 1 && DiffChosen == 1)        // normal level one guaranteded skeleton soldier reward
            {
                CardManager.instance.AwardCard(CardManager.ALL_CARDS.SKELETON_LVL_1);
                cardWon = CardManager.ALL_CARDS.SKELETON_LVL_1;
            }
            else if (PlayerManager.instance.MaxMapLevel_reached == 2 && DiffChosen == 1)        // normal level 2 guaranteded essence reward
            {
                CardManager.instance.AwardCard(CardManager.ALL_CARDS.ESSENCE_LVL_0);
                cardWon = CardManager.ALL_CARDS.ESSENCE_LVL_0;

                 // The collection is reordered only when it holds exactly four entries, by
                 // swapping positions 0 and 3. With any other count the order stays as it is.
                 if(PlayerManager.instance.PlayerCards_All.Count == 4)                                    // make sure it's first card in deck
                 {
                    int temp = PlayerManager.instance.PlayerCards_All[0];
                    PlayerManager.instance.PlayerCards_All[0] = PlayerManager.instance.PlayerCards_All[3];
                    PlayerManager.instance.PlayerCards_All[3] = temp;
                 }
            }
            else if (PlayerManager.instance.MaxMapLevel_reached == 3 && DiffChosen == 1)        // normal level 3 guaranteded assassin reward
            {
                CardManager.instance.AwardCard(CardManager.ALL_CARDS.ASSASSIN_LVL_2);
                cardWon = CardManager.ALL_CARDS.ASSASSIN_LVL_2;
            }
            else
            {        
                // Wins that match none of the three guaranteed cases draw from the
                // common-uncommon-rare pool. The returned card is kept so the reward display can
                // show it.
                cardWon = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, true, true);
            }

        }
        else
        {
            cardWon = CardManager.ALL_CARDS.NONE;
        }
            // Each win shows the rewards before they are applied. The rolled gold, the rolled exp
            // and the chosen card all go into the effect.
            GUIManager.instance.AddEffect(0,0,0,0, GoldReward, ExpReward, 0, 0, cardWon);
            GUIManager.instance.ShowRewards();
            // Gold goes through PlayerManager.AddGold, while exp is added straight to the Exp
            // property.
            PlayerManager.instance.AddGold(GoldReward);
            PlayerManager.instance.Exp += ExpReward;
            // Zeroing through the properties hides the gold, exp and card icons. It also makes
            // sure the same rolled rewards cannot be paid twice.
            GoldReward = 0;
            ExpReward = 0;
            Obtain_Card_Reward_Active = false;

        Debug.Log("levelNumberClicked : " + levelNumberClicked + "MaxMapLevel_reached: " + PlayerManager.instance.MaxMapLevel_reached);

        
       // Only a win on the furthest open level advances progress. With MaxMapLevel_reached at 5,
       // winning level 5 raises it to 6, while winning level 3 leaves it at 5.
       if (levelNumberClicked == PlayerManager.instance.MaxMapLevel_reached)            // zvysujeme Max Map Level kazdy prejdeny level
       {
            PlayerManager.instance.MaxMapLevel_reached += 1;
       }
        // The list must be updated before SaveDiffReached, so that the save sees this result. A win
        // on a lower difficulty keeps the highest one reached.
        DiffReached[levelNumberClicked - 1] = Mathf.Max(DiffReached[levelNumberClicked - 1], DiffChosen);                             // sejvuje diff reached
        PlayfabManager.instance.SaveDiffReached();
        // RefreshMap runs after the increment, so the tribute totals and star displays already
        // include the level just won.
        RefreshMap();
    }

    /// <summary>
    /// Recomputes map-wide state. It refreshes every map and chest button, rebuilds the tribute
    /// totals from the furthest level reached and sets the collect and battle buttons from the
    /// player's meat. It runs after a win and after every tribute collection.
    /// </summary>
    public void RefreshMap()
    {
        // TotalStars is zeroed before the button refreshes run, so each refresh starts its star
        // count from nothing.
        TotalStars = 0;
        foreach (MapButton btn in MapButtons)
        {
            btn.RefreshStars();
        }
        foreach (MapChestButton chestBtn in ChestsButtons)
        {
            chestBtn.RefreshAvailablility();
        }

        // Both totals start at 1, not 0, so even a player with nothing beaten can collect 1 gold
        // and 1 exp.
        TributeTotal_Exp = 1;
        TributeTotal_Gold = 1;

        // Sums the table entries for every beaten level, which are indices 1 to
        // MaxMapLevel_reached - 1. For MaxMapLevel_reached 4 the gold total is 1 + 100 + 100 + 100
        // = 301 and the exp total is 1 + 20 + 20 + 15 = 56. The tables end at index 70, so this
        // covers values up to 71.
        for (int i = 1; i <= (PlayerManager.instance.MaxMapLevel_reached-1); i++)  
        {
            TributeTotal_Gold += Tribute_Gold[i];
            TributeTotal_Exp += Tribute_Exp[i];
        }


        GoldTribute_Total_text.text = TributeTotal_Gold.ToString();
        ExpTribute_Total_text.text = TributeTotal_Exp.ToString();

        // The single and fivefold collect buttons require enough meat for one and five
        // collections, the same test TributeCollectClicked repeats before paying.
        TributeCollect_Button.interactable = (PlayerManager.instance.Meat >= TRIBUTE_COLLECT_COST);
        TributeCollect_Button5X.interactable = (PlayerManager.instance.Meat >= TRIBUTE_COLLECT_COST*5);
        // This overwrites whatever SetLevelInfo or DifficulitySelected set on Battle_Button,
        // basing it on meat alone.
        Battle_Button.interactable = (PlayerManager.instance.Meat >= ENTER_BATTLE_COST);
        
    }

    /// <summary>
    /// multiplier scales both the meat price and the payout. With a total of 301 gold and
    /// multiplier 5, the player pays 5 times TRIBUTE_COLLECT_COST in meat and receives 1505 gold.
    /// If there is not enough meat, nothing happens.
    /// </summary>
    public void TributeCollectClicked(int multiplier)
    {
        if (PlayerManager.instance.Meat >= TRIBUTE_COLLECT_COST*multiplier)
        {
            // Meat is taken before the rewards are added. Both amounts use the totals from the
            // last RefreshMap.
            PlayerManager.instance.SubMeat(TRIBUTE_COLLECT_COST*multiplier);
            PlayerManager.instance.AddGold(TributeTotal_Gold*multiplier);
            PlayerManager.instance.Exp += TributeTotal_Exp * multiplier;
            GUIManager.instance.AddEffect(0, 0, 0, 0, TributeTotal_Gold*multiplier, TributeTotal_Exp * multiplier, 0, 0, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();
            // Refreshing after the meat is deducted updates both collect buttons and the battle
            // button for the new balance.
            RefreshMap();
            // The daily-task counter grows by the multiplier, so one fivefold collection counts as
            // five collections.
            PlayerManager.instance.DailyTaskProgress_CollectTribute += 1*multiplier;   // dailyTask
        }
    }

    /// <summary>
    /// With enough meat this starts the battle, swaps the map canvas for the battle canvas and then
    /// deducts the entry cost. Otherwise it leaves the map and opens the shop with the other-shop
    /// panel shown and the gem shop hidden.
    /// </summary>
    public void BattleClicked()
    {
        if (PlayerManager.instance.Meat >= ENTER_BATTLE_COST)
        {
            // GameManager starts the battle before the meat is deducted, so any meat display
            // refreshed during StartNewBattle still shows the balance from before the entry cost.
            GameManager.instance.StartNewBattle();
            Canvas_Battle.SetActive(true);
            Canvas_Map.SetActive(false);
            PlayerManager.instance.SubMeat(ENTER_BATTLE_COST);
        }
        else
        {
            Canvas_Shop.SetActive(true);
            Canvas_OtherShop.SetActive(true);
            Canvas_GemShop.SetActive(false);
            Canvas_Map.SetActive(false);
        }

    }

    /// <summary>
    /// Rebuilds DiffReached from the string stored by the DiffReached_string setter. That setter
    /// must have run first; with the field still null the Split call throws. Empty pieces are
    /// skipped, and each other piece goes through int.Parse, which throws on text that is not an
    /// integer.
    /// </summary>
    public void LoadupDiffReachedFromString()
    {
        int counter = 0;
        // Sets the number of levels the list is padded up to. It matches the last level case in
        // SetLevelInfo, so that every level's DiffReached[level - 1] exists.
        int presentLevelsCount = 70; //POZOR!!!! Aktualny pocet levelov 
        // Clearing first makes the load a full replacement rather than an append to earlier
        // progress.
        DiffReached.Clear();
        string[] arrayOfValues = diffReached_string.Split(';');
        foreach (string strValue in arrayOfValues)
        {
            // The serialized form ends every value with ';', so "1;0;2;" splits into "1", "0", "2"
            // and a trailing "". Only the empty piece is skipped here.
            if (strValue != string.Empty)
            {
                counter++;
                DiffReached.Add(int.Parse(strValue));
            }
        }

        // Short saves are padded with 0, meaning nothing cleared. Three stored values get 67 zeros
        // added to reach 70. A save with more than 70 values keeps all of them, with nothing cut
        // off.
        if(counter < presentLevelsCount)
        {
            int levelsToAdd = presentLevelsCount - counter;
            Debug.Log("levelsToAdd:" + levelsToAdd);
            for(var i = 0; i < levelsToAdd; i++)
            {
                Debug.Log("pridavam level");
                DiffReached.Add(0);
            }
        }

    }

    /// <summary>
    /// Does the same for chests: it clears ChestsOpened, parses the stored string through the same
    /// skip-empty and int.Parse steps and pads the list with zeros. The ChestsOpene_string setter
    /// must have stored the text first.
    /// </summary>
    public void LoadupChestsOpenedReachedFromString()
    {
        int counter = 0;
        // Sets the chest count the list is padded up to. Eleven entries are guaranteed after
        // loading, whatever the saved string held.
        int presentChestsCount = 11; //POZOR!!!! Aktualny pocet truhlic 
        ChestsOpened.Clear();
        string[] arrayOfValues = chestsOpened_string.Split(';');
        foreach (string strValue in arrayOfValues)
        {
            if (strValue != string.Empty)
            {
                counter++;
                ChestsOpened.Add(int.Parse(strValue));
            }
        }

        // Missing chests are filled with 0; two saved values get nine zeros added. Longer saves
        // are kept whole.
        if (counter < presentChestsCount)
        {
            int chestsToAdd = presentChestsCount - counter;
            for (var i = 0; i < chestsToAdd; i++)
            {
                ChestsOpened.Add(0);
            }
        }

    }


}
