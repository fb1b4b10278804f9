/*
 * Keeps the game's card catalogue and the pools random card rewards are drawn from, and spends the
 * player's gold, gems or tickets on card packs. Start fills every award pool once, and the
 * weighted pack pools grow with the pack count fields, so those counts set the odds. Each draw
 * method checks and charges a currency, then picks cards through AwardRandomCard. It adds the ids
 * to PlayerManager's lists, writes them into the FSM_CardFlow variables for display and saves
 * through PlayfabManager. The lookup methods map card, portrait and ability ids to sprites and
 * rarities. ShowCardInfo and LevelUPClicked share CardWhichInfoIsCurrentlyDisplayed to drive the
 * info panel and its level-up button.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardManager : MonoBehaviour
{
    // ======================================================================================================================
    // ======================================================================================================================
    // SPRITES

    public int MAXIMUM_CARD_NUMBER = 0;
    /// <summary>
    /// Creature portrait sprites assigned in the Inspector. GetPortraitSprite and
    /// GetPortraitByCardID return these, and any that are left unassigned come back as null.
    /// </summary>
    public Sprite BLACK_TIGER_Sprite;
    public Sprite SKELETON_Sprite;
    public Sprite MAGE_Sprite;
    public Sprite ENT_Sprite;
    public Sprite ASSASSIN_Sprite;
    public Sprite WARRIOR_Sprite;
    public Sprite PALADIN_Sprite;
    public Sprite ESSENCE_Sprite;
    public Sprite ICE_Sprite;
    public Sprite RAT_Sprite;
    public Sprite SLIME_Sprite;
    public Sprite DEVIL_Sprite;
    public Sprite DRAKE_Sprite;
    public Sprite DRAGON_Sprite;
    public Sprite VAMPIRE_Sprite;
    public Sprite SPECTRE_Sprite;
    public Sprite WARLOCK_Sprite;
    public Sprite ALIEN_Sprite;
    public Sprite ANCIENT_Sprite;
    public Sprite BERSERKER_Sprite;
    public Sprite FLAMINGSKULL_Sprite;
    public Sprite GARGOYLE_Sprite;
    public Sprite OGRE_Sprite;
    public Sprite TREASUREGOBLIN_Sprite;
    public Sprite MINOTAUR_Sprite;
    public Sprite SKELETONKING_Sprite;
    public Sprite SHAMAN_Sprite;
    public Sprite BEHOLDER_Sprite;

    public Sprite SPIDER_Sprite;
    public Sprite TOMB_Sprite;
    public Sprite BEAST_Sprite;
    public Sprite BLIZZARD_Sprite;
    public Sprite SCARLET_Sprite;
    public Sprite ANGEL_Sprite;
    public Sprite BUTCHER_Sprite;
    public Sprite CERBERUS_Sprite;
    public Sprite TOWERGUARD_Sprite;
    public Sprite DEATHKNIGHT_Sprite;
    public Sprite PHOENIX_Sprite;
    public Sprite HEPHAISTOS_Sprite;
    public Sprite SKELETONMAGE_Sprite;
    public Sprite CYCLOPS_Sprite;
    public Sprite ROBOT_Sprite;
    public Sprite GOLDENDRAGON_Sprite;
    public Sprite LIZZARD_Sprite;
    public Sprite IRONMAN_Sprite;

    /// <summary>
    /// Rarity frame sprites, one per Card.RARITY tier from COMMON to PRIMAL. They are set in the
    /// Inspector and are not read by any method in this class.
    /// </summary>
    public Sprite CARD_COMMON_Sprite;
    public Sprite CARD_UNCOMMON_Sprite;
    public Sprite CARD_RARE_Sprite;
    public Sprite CARD_EPIC_Sprite;
    public Sprite CARD_LEGENDARY_Sprite;
    public Sprite CARD_MYTHICAL_Sprite;
    public Sprite CARD_PRIMAL_Sprite;

    /// <summary>
    /// Ability icon sprites that GetSprite returns by ABILITY_SPRITE name. ABILITY_NONE_Sprite has
    /// a field here, but GetSprite returns null for NONE rather than this field.
    /// </summary>
    public Sprite ABILITY_NONE_Sprite;
    public Sprite ABILITY_FIREBOLT_Sprite;
    public Sprite ABILITY_FIREBALL_Sprite;
    public Sprite ABILITY_PYROBLAST_Sprite;
    public Sprite ABILITY_HEAL_Sprite;
    public Sprite ABILITY_MASS_HEAL_Sprite;
    public Sprite ABILITY_MIGHT_Sprite;
    public Sprite ABILITY_MASS_MIGHT_Sprite;
    public Sprite ABILITY_RANDOM_MIGHT_Sprite;
    public Sprite ABILITY_WEAKNESS_Sprite;
    public Sprite ABILITY_MASS_WEAKNESS_Sprite;
    public Sprite ABILITY_EXECUTE_Sprite;
    public Sprite ABILITY_SACRAFICE_Sprite;
    public Sprite ABILITY_DAGGER_Sprite;
    public Sprite ABILITY_SHURIKEN_Sprite;
    public Sprite ABILITY_LOWEST_HP_DMG_Sprite;
    public Sprite ABILITY_HALVE_HEALTH_Sprite;
    public Sprite ABILITY_DIRECT_DMG_Sprite;
    public Sprite ABILITY_TRANSFORM_Sprite;
    public Sprite ABILITY_REBIRTH_Sprite;
    public Sprite ABILITY_SPIDER_SPIT_Sprite;
    public Sprite ABILITY_ARMAGEDDON_Sprite;
    public Sprite ABILITY_MASS_SLOW_Sprite;
    public Sprite ABILITY_RESSURECT_Sprite;
    public Sprite ABILITY_BUTCHER_CONSUME_Sprite;
    public Sprite ABILITY_SIPHON_Sprite;
    public Sprite ABILITY_TOWERGUARD_Sprite;
    public Sprite ABILITY_PHOENIX_Sprite;
    public Sprite ABILITY_HEPHAISTOS_Sprite;
    public Sprite ABILITY_REPLICATE_Sprite;

    // ======================================================================================================================
    // ======================================================================================================================
    // CARD INFO STUFF

    public GameObject CardInfo_Canvas;
    /// <summary>
    /// A Card used only for display. ShowCardInfo copies the owner, Playfab id, paragon level and
    /// Card_ID of the inspected card into it, leaving the inspected card itself untouched.
    /// </summary>
    public Card Info_Card;

    /// <summary>
    /// Per-level text and images in the info panel. ShowCardInfo fills each of the three levels
    /// from the matching Level1/2/3 fields of the shown card.
    /// </summary>
    public Text Level_1_Title;
    public Text Level_1_Desc;
    public Image Level_1_Image;
    /// <summary>
    /// The availability overlays are active for every level the card has not yet reached, as
    /// computed in ShowCardInfo.
    /// </summary>
    public Image Level_1_Availability_Image;
    public Text Level_2_Title;
    public Text Level_2_Desc;
    public Image Level_2_Image;
    public Image Level_2_Availability_Image;
    public Text Level_3_Title;
    public Text Level_3_Desc;
    public Image Level_3_Image;
    public Image Level_3_Availability_Image;

    /// <summary>
    /// Shown only for cards below level 3 when the caller asks for it, and made interactable only
    /// when the player has enough dust.
    /// </summary>
    public GameObject LevelUP_Button;
    public Text LevelUP_Button_Cost;

    /// <summary>
    /// Set by every ShowCardInfo call and read by LevelUPClicked. A level-up click therefore needs
    /// ShowCardInfo to have run first, or this is still null.
    /// </summary>
    public Card CardWhichInfoIsCurrentlyDisplayed;

    /// <summary>
    /// FSM_CardFlow receives drawn card ids through its Card_1_ID to Card_5_ID int variables.
    /// FSM_LevelUpFSFM receives the LevelUpClicked event when an upgrade goes through.
    /// </summary>
    public PlayMakerFSM FSM_CardFlow;
    public PlayMakerFSM FSM_LevelUpFSFM;

    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================

    public List<ALL_CARDS> AwardSet_CardsDungeon;
    /// <summary>
    /// The dungeon award pools. Each holds fully specified ids, level included, so a drawn entry is
    /// awarded exactly as listed, without any later level adjustment.
    /// </summary>
    public List<ALL_CARDS> AwardSet_CardsDungeon_LowLevel;
    public List<ALL_CARDS> AwardSet_CardsDungeon_HighLevel;

    /// <summary>
    /// Tier pools holding only LVL_0 ids, one entry per creature, so a pick from any of them is
    /// uniform across that tier's creatures.
    /// </summary>
    public List<ALL_CARDS> AwardSet_Common;
    public List<ALL_CARDS> AwardSet_Uncommon;
    public List<ALL_CARDS> AwardSet_Rare;
    public List<ALL_CARDS> AwardSet_Epic;
    public List<ALL_CARDS> AwardSet_Legendary;
    public List<ALL_CARDS> AwardSet_Mythical;

    /// <summary>
    /// The weighted pack pools. Start fills them by repeating each rarity group once per unit of
    /// the matching *_COUNT field, so a group's share of the list is its chance of being drawn.
    /// </summary>
    public List<ALL_CARDS> AwardSet_Uncommon_Rare_Epic_Legendary_Draw;
    public List<ALL_CARDS> AwardSet_Common_Uncommon_Rare_Draw;

    /// <summary>
    /// Weighted pool for ticket packs, built from the TICKETPACK_* counts in Start.
    /// </summary>
    public List<ALL_CARDS> AwardSet_Uncommon_Rare_Epic_Draw;

    // all abilities
    public enum ABILITY_ID
    {
        /// <summary>
        /// Ability identifiers. NONE is -1 and real abilities start at 1, so 0 is not a valid
        /// ability.
        /// </summary>
        NONE = -1,
        MASS_DMG = 1,
        HEAL = 2,
        MASS_HEAL = 3,
        DIRECT_DMG = 4,
        WEAKNESS = 5,
        MASS_WEAKNESS = 6,
        MIGHT = 7,
        MASS_MIGHT = 8,
        INSTAKILL = 9,
        RANDOM_DMG = 10,
        LOWEST_HP_DMG = 11,
        RESSURECT = 12,
        SACRAFICE = 13,
        HALVE_HEALTH = 14,
        RANDOM_MIGHT = 15,
        MASS_SLOW = 16,
        BUTCHER_CONSUME = 17,
        DEATHKNIGHT_SIPHON = 18,
        PHOENIX_SPAWN = 19,
        HEPHAISTOS_BUFF = 20,
        REPLICATE = 21
    }

    /// <summary>
    /// Keys for GetSprite. The numeric values do not follow the order of the sprite fields above,
    /// so GetSprite matches on the enum name, not on position.
    /// </summary>
    public enum ABILITY_SPRITE
    {
        ABILITY_NONE_Sprite = 0,
        ABILITY_FIREBOLT_Sprite = 1,
        ABILITY_FIREBALL_Sprite = 2,
        ABILITY_PYROBLAST_Sprite = 3,
        ABILITY_HEAL_Sprite = 4,
        ABILITY_MASS_HEAL_Sprite = 5,
        ABILITY_MIGHT_Sprite = 6,
        ABILITY_LOWEST_HP_DMG_Sprite = 7,
        ABILITY_MASS_MIGHT_Sprite = 8,
        ABILITY_WEAKNESS_Sprite = 9,
        ABILITY_MASS_WEAKNESS_Sprite = 10,
        ABILITY_EXECUTE_Sprite = 11,
        ABILITY_SACRAFICE_Sprite = 12,
        ABILITY_DAGGER_Sprite = 13,
        ABILITY_SHURIKEN_Sprite = 14,
        ABILITY_HALVE_HEALTH_Sprite = 15,
        ABILITY_DIRECT_DMG_Sprite = 16,
        ABILITY_RANDOM_MIGHT_Sprite = 17,
        ABILITY_TRANSFORM_Sprite = 18,
        ABILITY_REBIRTH_Sprite = 19,
        ABILITY_SPIDER_SPIT_Sprite = 20,
        ABILITY_ARMAGEDDON_Sprite = 21,
        ABILITY_MASS_SLOW_Sprite = 22,
        ABILITY_RESSURECT_Sprite = 23,
        ABILITY_BUTCHER_CONSUME_Sprite = 24,
        ABILITY_SIPHON_Sprite = 25,
        ABILITY_TOWERGUARD_Sprite = 26,
        ABILITY_PHOENIX_Sprite = 27,
        ABILITY_HEPHAISTOS_Sprite = 28,
        ABILITY_REPLICATE_Sprite = 29
    }

    /// <summary>
    /// Obscured random bounds, 1 to 33. No method in this class reads them.
    /// </summary>
    private ObscuredInt MAX_RND = 33;
    private ObscuredInt MIN_RND = 1;

    /// <summary>
    /// Card ids. Each creature takes four consecutive values for levels 0 to 3 and every block
    /// starts at 4n+1, so the level is (id - 1) % 4. For example MAGE_LVL_2 = 11 gives (11 - 1) % 4
    /// = 2. Cards are stored in PlayerCards_All as these ints, so existing values must keep their
    /// numbers.
    /// </summary>
    public enum ALL_CARDS
    {
        NONE = -1,
        SKELETON_LVL_0 = 1,
        SKELETON_LVL_1 = 2,
        SKELETON_LVL_2 = 3,
        SKELETON_LVL_3 = 4,
        BLACK_TIGER_LVL_0 = 5,
        BLACK_TIGER_LVL_1 = 6,
        BLACK_TIGER_LVL_2 = 7,
        BLACK_TIGER_LVL_3 = 8,
        MAGE_LVL_0 = 9,
        MAGE_LVL_1 = 10,
        MAGE_LVL_2 = 11,
        MAGE_LVL_3 = 12,
        ENT_LVL_0 = 13,
        ENT_LVL_1 = 14,
        ENT_LVL_2 = 15,
        ENT_LVL_3 = 16,
        ASSASSIN_LVL_0 = 17,
        ASSASSIN_LVL_1 = 18,
        ASSASSIN_LVL_2 = 19,
        ASSASSIN_LVL_3 = 20,
        WARRIOR_LVL_0 = 21,
        WARRIOR_LVL_1 = 22,
        WARRIOR_LVL_2 = 23,
        WARRIOR_LVL_3 = 24,
        PALADIN_LVL_0 = 25,
        PALADIN_LVL_1 = 26,
        PALADIN_LVL_2 = 27,
        PALADIN_LVL_3 = 28,
        ESSENCE_LVL_0 = 29,
        ESSENCE_LVL_1 = 30,
        ESSENCE_LVL_2 = 31,
        ESSENCE_LVL_3 = 32,
        RAT_LVL_0 = 33,
        RAT_LVL_1 = 34,
        RAT_LVL_2 = 35,
        RAT_LVL_3 = 36,
        SLIME_LVL_0 = 37,
        SLIME_LVL_1 = 38,
        SLIME_LVL_2 = 39,
        SLIME_LVL_3 = 40,
        DRAGON_LVL_0 = 41,
        DRAGON_LVL_1 = 42,
        DRAGON_LVL_2 = 43,
        DRAGON_LVL_3 = 44,
        SPECTRE_LVL_0 = 45,
        SPECTRE_LVL_1 = 46,
        SPECTRE_LVL_2 = 47,
        SPECTRE_LVL_3 = 48,
        GARGOYLE_LVL_0 = 49,
        GARGOYLE_LVL_1 = 50,
        GARGOYLE_LVL_2 = 51,
        GARGOYLE_LVL_3 = 52,
        OGRE_LVL_0 = 53,
        OGRE_LVL_1 = 54,
        OGRE_LVL_2 = 55,
        OGRE_LVL_3 = 56,
        BERSERKER_LVL_0 = 57,
        BERSERKER_LVL_1 = 58,
        BERSERKER_LVL_2 = 59,
        BERSERKER_LVL_3 = 60,
        VAMPIRE_LVL_0 = 61,
        VAMPIRE_LVL_1 = 62,
        VAMPIRE_LVL_2 = 63,
        VAMPIRE_LVL_3 = 64,
        WARLOCK_LVL_0 = 65,
        WARLOCK_LVL_1 = 66,
        WARLOCK_LVL_2 = 67,
        WARLOCK_LVL_3 = 68,
        ALIEN_LVL_0 = 69,
        ALIEN_LVL_1 = 70,
        ALIEN_LVL_2 = 71,
        ALIEN_LVL_3 = 72,
        ICE_LVL_0 = 73,
        ICE_LVL_1 = 74,
        ICE_LVL_2 = 75,
        ICE_LVL_3 = 76,
        ANCIENT_LVL_0 = 77,
        ANCIENT_LVL_1 = 78,
        ANCIENT_LVL_2 = 79,
        ANCIENT_LVL_3 = 80,
        FLAMINGSKULL_LVL_0 = 81,
        FLAMINGSKULL_LVL_1 = 82,
        FLAMINGSKULL_LVL_2 = 83,
        FLAMINGSKULL_LVL_3 = 84,
        DRAKE_LVL_0 = 85,
        DRAKE_LVL_1 = 86,
        DRAKE_LVL_2 = 87,
        DRAKE_LVL_3 = 88,
        MINOTAUR_LVL_0 = 89,
        MINOTAUR_LVL_1 = 90,
        MINOTAUR_LVL_2 = 91,
        MINOTAUR_LVL_3 = 92,
        SKELETONKING_LVL_0 = 93,
        SKELETONKING_LVL_1 = 94,
        SKELETONKING_LVL_2 = 95,
        SKELETONKING_LVL_3 = 96,
        SHAMAN_LVL_0 = 97,
        SHAMAN_LVL_1 = 98,
        SHAMAN_LVL_2 = 99,
        SHAMAN_LVL_3 = 100,
        BEHOLDER_LVL_0 = 101,
        BEHOLDER_LVL_1 = 102,
        BEHOLDER_LVL_2 = 103,
        BEHOLDER_LVL_3 = 104,
        TESTCARD_LVL_0 = 105,
        TESTCARD_LVL_1 = 106,
        TESTCARD_LVL_2 = 107,
        TESTCARD_LVL_3 = 108,
        SPIDER_LVL_0 = 109,
        SPIDER_LVL_1 = 110,
        SPIDER_LVL_2 = 111,
        SPIDER_LVL_3 = 112,
        BEAST_LVL_0 = 113,
        BEAST_LVL_1 = 114,
        BEAST_LVL_2 = 115,
        BEAST_LVL_3 = 116,
        DEVIL_LVL_0 = 117,
        DEVIL_LVL_1 = 118,
        DEVIL_LVL_2 = 119,
        DEVIL_LVL_3 = 120,
        TOMB_LVL_0 = 121,
        TOMB_LVL_1 = 122,
        TOMB_LVL_2 = 123,
        TOMB_LVL_3 = 124,
        BLIZZARD_LVL_0 = 125,
        BLIZZARD_LVL_1 = 126,
        BLIZZARD_LVL_2 = 127,
        BLIZZARD_LVL_3 = 128,
        ANGEL_LVL_0 = 129,
        ANGEL_LVL_1 = 130,
        ANGEL_LVL_2 = 131,
        ANGEL_LVL_3 = 132,
        SCARLET_LVL_0 = 133,
        SCARLET_LVL_1 = 134,
        SCARLET_LVL_2 = 135,
        SCARLET_LVL_3 = 136,
        ESSENCE_BIG_LVL_0 = 137,
        ESSENCE_BIG_LVL_1 = 138,
        ESSENCE_BIG_LVL_2 = 139,
        ESSENCE_BIG_LVL_3 = 140,
        BUTCHER_LVL_0 = 141,
        BUTCHER_LVL_1 = 142,
        BUTCHER_LVL_2 = 143,
        BUTCHER_LVL_3 = 144,
        CERBERUS_LVL_0 = 145,
        CERBERUS_LVL_1 = 146,
        CERBERUS_LVL_2 = 147,
        CERBERUS_LVL_3 = 148,
        TOWERGUARD_LVL_0 = 149,
        TOWERGUARD_LVL_1 = 150,
        TOWERGUARD_LVL_2 = 151,
        TOWERGUARD_LVL_3 = 152,
        DEATHKNIGHT_LVL_0 = 153,
        DEATHKNIGHT_LVL_1 = 154,
        DEATHKNIGHT_LVL_2 = 155,
        DEATHKNIGHT_LVL_3 = 156,
        PHOENIX_LVL_0 = 157,
        PHOENIX_LVL_1 = 158,
        PHOENIX_LVL_2 = 159,
        PHOENIX_LVL_3 = 160,
        GUARDIAN_LVL_0 = 161,
        GUARDIAN_LVL_1 = 162,
        GUARDIAN_LVL_2 = 163,
        GUARDIAN_LVL_3 = 164,
        HEPHAISTOS_LVL_0 = 165,
        HEPHAISTOS_LVL_1 = 166,
        HEPHAISTOS_LVL_2 = 167,
        HEPHAISTOS_LVL_3 = 168,
        SKELETON_MAGE_LVL_0 = 169,
        SKELETON_MAGE_LVL_1 = 170,
        SKELETON_MAGE_LVL_2 = 171,
        SKELETON_MAGE_LVL_3 = 172,
        CYCLOPS_LVL_0 = 173,
        CYCLOPS_LVL_1 = 174,
        CYCLOPS_LVL_2 = 175,
        CYCLOPS_LVL_3 = 176,
        ROBOT_LVL_0 = 177,
        ROBOT_LVL_1 = 178,
        ROBOT_LVL_2 = 179,
        ROBOT_LVL_3 = 180,
        GOLDEN_DRAGON_LVL_0 = 181,
        GOLDEN_DRAGON_LVL_1 = 182,
        GOLDEN_DRAGON_LVL_2 = 183,
        GOLDEN_DRAGON_LVL_3 = 184,
        IRONMAN_LVL_0 = 185,
        IRONMAN_LVL_1 = 186,
        IRONMAN_LVL_2 = 187,
        IRONMAN_LVL_3 = 188,
        LIZZARD_LVL_0 = 189,
        LIZZARD_LVL_1 = 190,
        LIZZARD_LVL_2 = 191,
        LIZZARD_LVL_3 = 192,
        TREASURE_GOBLIN_LVL_0 = 193,
        TREASURE_GOBLIN_LVL_1 = 194,
        TREASURE_GOBLIN_LVL_2 = 195,
        TREASURE_GOBLIN_LVL_3 = 196,

    }

    /// <summary>
    /// Pool selectors for AwardRandomCard. The values are not in rarity order, and AwardRandomCard
    /// switches on the name, so the number only matters to callers that store or cast it.
    /// </summary>
    public enum CARD_POOL
    {
        COMMON_ALL = 0,
        UNCOMMON_ALL = 1,
        RARE_ALL = 2,
        EPIC_ALL = 3,
        LEGENDARY_ALL = 4,
        COMMON_UNCOMMON_RARE_DRAW = 5,
        UNCOMMON_RARE_EPIC_LEGENDARY_DRAW = 6,
        CARDS_DUNGEON = 7,
        UNCOMMON_RARE_EPIC_DRAW = 8,
        CARDS_DUNGEON_LOW = 9,
        MYTHICAL_ALL = 10,
        CARDS_DUNGEON_HIGH = 11
    }


    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================
    // SINGLETON PATTERN STUFF

    static CardManager _instance;
    /// <summary>
    /// Lazy singleton. The first access searches the scene with FindObjectOfType and caches the
    /// result. Unity's overloaded null check makes a destroyed instance count as null, so the
    /// search runs again; with no CardManager in the scene every access searches and returns null.
    /// </summary>
    public static CardManager instance
    {
        get
        {
            // Nothing assigns _instance in Awake, so the first caller pays for the scene search.
            if (_instance == null)
                _instance = FindObjectOfType<CardManager>();

            return _instance;
        }
    }

    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================

    public enum PORTRAIT_SPRITE
    {
        /// <summary>
        /// Keys for GetPortraitSprite, matched by name in the switch and not by their numeric
        /// value.
        /// </summary>
        BLACK_TIGER_Sprite = 0,
        SKELETON_Sprite = 1,
        MAGE_Sprite = 2,
        ENT_Sprite = 3,
        ASSASSIN_Sprite = 4,
        WARRIOR_Sprite = 5,
        PALADIN_Sprite = 6,
        ESSENCE_Sprite = 7,
        SLIME_Sprite = 8,
        RAT_Sprite = 9,
        DRAGON_Sprite = 10,
        SPECTRE_Sprite = 11,
        GARGOYLE_Sprite = 12,
        OGRE_Sprite = 13,
        BERSERKER_Sprite = 14,
        VAMPIRE_Sprite = 15,
        WARLOCK_Sprite = 16,
        ALIEN_Sprite = 17,
        ICE_Sprite = 18,
        ANCIENT_Sprite = 19,
        FLAMINGSKULL_Sprite = 20,
        DRAKE_Sprite = 21,
        MINOTAUR_Sprite = 22,
        SKELETONKING_Sprite = 23,
        SHAMAN_Sprite = 24,
        BEHOLDER_Sprite = 25,
        SPIDER_Sprite = 26,
        BEAST_Sprite = 27,
        DEVIL_Sprite = 28,
        TOMB_Sprite = 29,
        BLIZZARD_Sprite = 30,
        ANGEL_Sprite = 31,
        SCARLET_Sprite = 32,
        BUTCHER_Sprite = 33,
        CERBERUS_Sprite = 34,
        TOWERGUARD_Sprite = 35,
        DEATHKNIGHT_Sprite = 36,
        PHOENIX_Sprite = 37,
        HEPHAISTOS_Sprite = 38,
        SKELETONMAGE_Sprite = 39,
        CYCLOPS_Sprite = 40,
        ROBOT_Sprite = 41,
        GOLDENDRAGON_Sprite = 42,
        LIZZARD_Sprite = 43,
        IRONMAN_Sprite = 44,
        TREASUREGOBLIN_Sprite = 45
    }

    /// <summary>
    /// Pack prices per currency. Each Draw_* method compares the player's balance against these
    /// ObscuredInt values through implicit conversion to int.
    /// </summary>
    public ObscuredInt GOLD_PACK1_PRICE;
    public ObscuredInt GOLD_PACK5_PRICE;

    public ObscuredInt DIAMOND_PACK1_PRICE;
    public ObscuredInt DIAMOND_PACK5_PRICE;

    public ObscuredInt TICKET_PACK1_PRICE;
    public ObscuredInt TICKET_PACK5_PRICE;

    /// <summary>
    /// Gold pack weights, read only once, in Start. Each unit of GOLDPACK_COMMONS_COUNT adds 4
    /// common entries, of UNCOMMONS 7 entries and of RARES 5 entries to
    /// AwardSet_Common_Uncommon_Rare_Draw. With counts 3, 2 and 1 the list holds 12 + 14 + 5 = 31
    /// entries, so a rare comes up 5 times in 31.
    /// </summary>
    public ObscuredInt GOLDPACK_COMMONS_COUNT;
    public ObscuredInt GOLDPACK_UNCOMMONS_COUNT;
    public ObscuredInt GOLDPACK_RARES_COUNT;

    /// <summary>
    /// Gem pack weights, read in Start. Each unit adds 4 uncommon, 5 rare, 7 epic or 9 legendary
    /// entries to AwardSet_Uncommon_Rare_Epic_Legendary_Draw, so a count of 0 removes that group
    /// from gem draws.
    /// </summary>
    public ObscuredInt GEMPACK_UNCOMMONS_COUNT;
    public ObscuredInt GEMPACK_RARES_COUNT;
    public ObscuredInt GEMPACK_EPICS_COUNT;
    public ObscuredInt GEMPACK_LEGENDARIES_COUNT;

    /// <summary>
    /// Ticket pack weights, read in Start. Each unit adds 7 uncommon, 5 rare or 7 epic entries to
    /// AwardSet_Uncommon_Rare_Epic_Draw.
    /// </summary>
    public ObscuredInt TICKETPACK_UNCOMMONS_COUNT;
    public ObscuredInt TICKETPACK_RARES_COUNT;
    public ObscuredInt TICKETPACK_EPICS_COUNT;


    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================

    public void Start()
    {


        #region CARD POOLS


        // Common
        AwardSet_Common.Add(ALL_CARDS.RAT_LVL_0);
        // Start runs once, before this object's first Update, so the pools are empty until then.
        // An AwardRandomCard call made earlier would index an empty list. Add appends, so any
        // entries set in the Inspector stay and these are added after them.
        AwardSet_Common.Add(ALL_CARDS.SLIME_LVL_0);
        AwardSet_Common.Add(ALL_CARDS.SKELETON_LVL_0);
        AwardSet_Common.Add(ALL_CARDS.BLACK_TIGER_LVL_0);

        // Uncommon
        AwardSet_Uncommon.Add(ALL_CARDS.ASSASSIN_LVL_0);
        // ESSENCE_LVL_0 sits in both the uncommon tier and the gold and ticket weighted groups,
        // while ESSENCE_BIG_LVL_0 is in the legendary tier.
        AwardSet_Uncommon.Add(ALL_CARDS.ESSENCE_LVL_0);
        AwardSet_Uncommon.Add(ALL_CARDS.MAGE_LVL_0);
        AwardSet_Uncommon.Add(ALL_CARDS.GARGOYLE_LVL_0);
        AwardSet_Uncommon.Add(ALL_CARDS.SPECTRE_LVL_0);
        AwardSet_Uncommon.Add(ALL_CARDS.OGRE_LVL_0);
        AwardSet_Uncommon.Add(ALL_CARDS.SPIDER_LVL_0);

        // Rare
        AwardSet_Rare.Add(ALL_CARDS.ENT_LVL_0);
        AwardSet_Rare.Add(ALL_CARDS.ALIEN_LVL_0);
        AwardSet_Rare.Add(ALL_CARDS.BERSERKER_LVL_0);
        AwardSet_Rare.Add(ALL_CARDS.WARLOCK_LVL_0);
        AwardSet_Rare.Add(ALL_CARDS.VAMPIRE_LVL_0);

        // Epic
        AwardSet_Epic.Add(ALL_CARDS.WARRIOR_LVL_0);
        AwardSet_Epic.Add(ALL_CARDS.ICE_LVL_0);
        AwardSet_Epic.Add(ALL_CARDS.ANCIENT_LVL_0);
        AwardSet_Epic.Add(ALL_CARDS.FLAMINGSKULL_LVL_0);
        AwardSet_Epic.Add(ALL_CARDS.DRAKE_LVL_0);
        AwardSet_Epic.Add(ALL_CARDS.BEAST_LVL_0);
        AwardSet_Epic.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_0);

        // Legendary
        AwardSet_Legendary.Add(ALL_CARDS.PALADIN_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.MINOTAUR_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.SHAMAN_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.SKELETONKING_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.BLIZZARD_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.ANGEL_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.ESSENCE_BIG_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.TOWERGUARD_LVL_0);
        AwardSet_Legendary.Add(ALL_CARDS.LIZZARD_LVL_0);

        // Mythical
        AwardSet_Mythical.Add(ALL_CARDS.DEVIL_LVL_0);
        AwardSet_Mythical.Add(ALL_CARDS.DRAGON_LVL_0);
        AwardSet_Mythical.Add(ALL_CARDS.SCARLET_LVL_0);
        AwardSet_Mythical.Add(ALL_CARDS.BUTCHER_LVL_0);
        AwardSet_Mythical.Add(ALL_CARDS.CERBERUS_LVL_0);
        AwardSet_Mythical.Add(ALL_CARDS.DEATHKNIGHT_LVL_0);
        AwardSet_Mythical.Add(ALL_CARDS.IRONMAN_LVL_0);

        // The general dungeon pool holds 60 entries: 21 at level 3, 20 at level 2 and 19 at level
        // 1. Picks are uniform over entries, so a level 3 card comes up 21 times in 60, or 35%.
        AwardSet_CardsDungeon.Add(ALL_CARDS.ANCIENT_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.CERBERUS_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DEATHKNIGHT_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.BUTCHER_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DRAGON_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DRAKE_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.FLAMINGSKULL_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ICE_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.WARRIOR_LVL_3);

        AwardSet_CardsDungeon.Add(ALL_CARDS.PALADIN_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.SHAMAN_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.MINOTAUR_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.SKELETONKING_LVL_3);

        AwardSet_CardsDungeon.Add(ALL_CARDS.BEAST_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DEVIL_LVL_3);

        AwardSet_CardsDungeon.Add(ALL_CARDS.SCARLET_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.BLIZZARD_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ANGEL_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.TOWERGUARD_LVL_3);
        AwardSet_CardsDungeon.Add(ALL_CARDS.LIZZARD_LVL_3);

        AwardSet_CardsDungeon.Add(ALL_CARDS.SCARLET_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.BLIZZARD_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ANGEL_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ANCIENT_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.BUTCHER_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DRAGON_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DRAKE_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.FLAMINGSKULL_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ICE_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.WARRIOR_LVL_2);

        AwardSet_CardsDungeon.Add(ALL_CARDS.PALADIN_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.SHAMAN_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.MINOTAUR_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.SKELETONKING_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.TOWERGUARD_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.LIZZARD_LVL_2);

        AwardSet_CardsDungeon.Add(ALL_CARDS.BEAST_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DEVIL_LVL_2);
        AwardSet_CardsDungeon.Add(ALL_CARDS.IRONMAN_LVL_2);

        AwardSet_CardsDungeon.Add(ALL_CARDS.SCARLET_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.BLIZZARD_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ANGEL_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ANCIENT_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.BUTCHER_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DRAGON_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DRAKE_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.FLAMINGSKULL_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.ICE_LVL_1);

        AwardSet_CardsDungeon.Add(ALL_CARDS.WARLOCK_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.WARRIOR_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.PALADIN_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.SHAMAN_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.MINOTAUR_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.SKELETONKING_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.TOWERGUARD_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.LIZZARD_LVL_1);

        AwardSet_CardsDungeon.Add(ALL_CARDS.BEAST_LVL_1);
        AwardSet_CardsDungeon.Add(ALL_CARDS.DEVIL_LVL_1);

        // The high-level dungeon pool holds 17 entries, all level 3, so each card listed has a 1
        // in 17 chance.
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.PALADIN_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.SHAMAN_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.MINOTAUR_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.BLIZZARD_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.SKELETONKING_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.ANGEL_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.TOWERGUARD_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.CYCLOPS_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.LIZZARD_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.DEVIL_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.DRAGON_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.SCARLET_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.BUTCHER_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.CERBERUS_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.DEATHKNIGHT_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.IRONMAN_LVL_3);
        AwardSet_CardsDungeon_HighLevel.Add(ALL_CARDS.PHOENIX_LVL_3);

        // The low-level dungeon pool holds 19 level 3, 18 level 2 and 16 level 1 entries, 53 in
        // all, so a level 3 result has odds of 19 in 53.
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ALIEN_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ASSASSIN_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BERSERKER_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BLACK_TIGER_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ENT_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.FLAMINGSKULL_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.GARGOYLE_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.MAGE_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.OGRE_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.RAT_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SKELETON_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SLIME_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SPECTRE_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.VAMPIRE_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.WARLOCK_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SPIDER_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BEAST_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SKELETON_MAGE_LVL_3);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_3);

        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ALIEN_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ANCIENT_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ASSASSIN_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BERSERKER_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BLACK_TIGER_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ENT_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.FLAMINGSKULL_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.GARGOYLE_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ICE_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.MAGE_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.OGRE_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SPIDER_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BEAST_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SPECTRE_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.VAMPIRE_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.WARLOCK_LVL_2);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.WARRIOR_LVL_2);

        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ALIEN_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ANCIENT_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ASSASSIN_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BERSERKER_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ENT_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.FLAMINGSKULL_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.GARGOYLE_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.ICE_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.MAGE_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.OGRE_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SPECTRE_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.VAMPIRE_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.WARLOCK_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.WARRIOR_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.SPIDER_LVL_1);
        AwardSet_CardsDungeon_LowLevel.Add(ALL_CARDS.BEAST_LVL_1);

        // Each pass of a loop appends the whole group again, so the count multiplies that group's
        // weight. The loops run only in Start, so changing the count fields afterwards does not
        // change the pools. A count of 0 leaves the group out entirely.
        for (int i = 0; i < GOLDPACK_COMMONS_COUNT; i++)
        {
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.RAT_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.SLIME_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.SKELETON_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.BLACK_TIGER_LVL_0);
        }

        for (int i = 0; i < GOLDPACK_UNCOMMONS_COUNT; i++)
        {
            // This group lists ESSENCE at both LVL_0 and LVL_1, so within it ESSENCE comes up 2
            // times in 7, against 1 in 7 for each other creature.
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.ASSASSIN_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.ESSENCE_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.ESSENCE_LVL_1);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.SPECTRE_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.MAGE_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.OGRE_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.SPIDER_LVL_0);
        }

        for (int i = 0; i < GOLDPACK_RARES_COUNT; i++)
        {
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.ENT_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.ALIEN_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.BERSERKER_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.WARLOCK_LVL_0);
            AwardSet_Common_Uncommon_Rare_Draw.Add(ALL_CARDS.VAMPIRE_LVL_0);
        }

        for (int i = 0; i < GEMPACK_UNCOMMONS_COUNT; i++)
        {
            // The gem pack's uncommon group is four copies of ESSENCE_LVL_3, so every uncommon
            // slot from a gem draw is that card at level 3.
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ESSENCE_LVL_3);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ESSENCE_LVL_3);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ESSENCE_LVL_3);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ESSENCE_LVL_3);
        }

        for (int i = 0; i < GEMPACK_RARES_COUNT; i++)
        {
            // The gem pack's rare group awards the rares at level 2, not at level 0 as in the gold
            // and ticket packs.
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.VAMPIRE_LVL_2);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.WARLOCK_LVL_2);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.BERSERKER_LVL_2);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ALIEN_LVL_2);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ENT_LVL_2);
        }

        for (int i = 0; i < GEMPACK_EPICS_COUNT; i++)
        {
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ANCIENT_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.FLAMINGSKULL_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.DRAKE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ICE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.WARRIOR_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.BEAST_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_0);
        }

        for (int i = 0; i < GEMPACK_LEGENDARIES_COUNT; i++)
        {
            // The legendary group has 9 entries. The last one is ESSENCE_BIG at level 2, while the
            // others are at level 0.
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.PALADIN_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.MINOTAUR_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.SHAMAN_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.SKELETONKING_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.BLIZZARD_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ANGEL_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.TOWERGUARD_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.LIZZARD_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Add(ALL_CARDS.ESSENCE_BIG_LVL_2);
        }

        for (int i = 0; i < TICKETPACK_UNCOMMONS_COUNT; i++)
        {
            // Same seven entries as the gold pack's uncommon group, including both ESSENCE levels,
            // weighted here by TICKETPACK_UNCOMMONS_COUNT.
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ASSASSIN_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ESSENCE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ESSENCE_LVL_1);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.SPECTRE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.MAGE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.OGRE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.SPIDER_LVL_0);
        }

        for (int i = 0; i < TICKETPACK_RARES_COUNT; i++)
        {
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ENT_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ALIEN_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.BERSERKER_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.WARLOCK_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.VAMPIRE_LVL_0);
        }

        for (int i = 0; i < TICKETPACK_EPICS_COUNT; i++)
        {
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ANCIENT_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.FLAMINGSKULL_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.DRAKE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.ICE_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.WARRIOR_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.BEAST_LVL_0);
            AwardSet_Uncommon_Rare_Epic_Draw.Add(ALL_CARDS.TREASURE_GOBLIN_LVL_0);
        }


        #endregion


    }


    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================



    public Sprite GetSprite(ABILITY_SPRITE abilitySprite)
    {
        // Matches by enum name. ABILITY_NONE_Sprite and any value outside the enum both return
        // null, so callers must handle a null icon.
        switch (abilitySprite)
        {
            case ABILITY_SPRITE.ABILITY_FIREBOLT_Sprite:
                return ABILITY_FIREBOLT_Sprite;
            case ABILITY_SPRITE.ABILITY_FIREBALL_Sprite:
                return ABILITY_FIREBALL_Sprite;
            case ABILITY_SPRITE.ABILITY_PYROBLAST_Sprite:
                return ABILITY_PYROBLAST_Sprite;
            case ABILITY_SPRITE.ABILITY_HEAL_Sprite:
                return ABILITY_HEAL_Sprite;
            case ABILITY_SPRITE.ABILITY_MASS_HEAL_Sprite:
                return ABILITY_MASS_HEAL_Sprite;
            case ABILITY_SPRITE.ABILITY_MIGHT_Sprite:
                return ABILITY_MIGHT_Sprite;
            case ABILITY_SPRITE.ABILITY_MASS_MIGHT_Sprite:
                return ABILITY_MASS_MIGHT_Sprite;
            case ABILITY_SPRITE.ABILITY_EXECUTE_Sprite:
                return ABILITY_EXECUTE_Sprite;
            case ABILITY_SPRITE.ABILITY_WEAKNESS_Sprite:
                return ABILITY_WEAKNESS_Sprite;
            case ABILITY_SPRITE.ABILITY_MASS_WEAKNESS_Sprite:
                return ABILITY_MASS_WEAKNESS_Sprite;
            case ABILITY_SPRITE.ABILITY_DAGGER_Sprite:
                return ABILITY_DAGGER_Sprite;
            case ABILITY_SPRITE.ABILITY_SACRAFICE_Sprite:
                return ABILITY_SACRAFICE_Sprite;
            case ABILITY_SPRITE.ABILITY_SHURIKEN_Sprite:
                return ABILITY_SHURIKEN_Sprite;
            case ABILITY_SPRITE.ABILITY_LOWEST_HP_DMG_Sprite:
                return ABILITY_LOWEST_HP_DMG_Sprite;
            case ABILITY_SPRITE.ABILITY_HALVE_HEALTH_Sprite:
                return ABILITY_HALVE_HEALTH_Sprite;
            case ABILITY_SPRITE.ABILITY_DIRECT_DMG_Sprite:
                return ABILITY_DIRECT_DMG_Sprite;
            case ABILITY_SPRITE.ABILITY_RANDOM_MIGHT_Sprite:
                return ABILITY_RANDOM_MIGHT_Sprite;
            case ABILITY_SPRITE.ABILITY_TRANSFORM_Sprite:
                return ABILITY_TRANSFORM_Sprite;
            case ABILITY_SPRITE.ABILITY_REBIRTH_Sprite:
                return ABILITY_REBIRTH_Sprite;
            case ABILITY_SPRITE.ABILITY_SPIDER_SPIT_Sprite:
                return ABILITY_SPIDER_SPIT_Sprite;
            case ABILITY_SPRITE.ABILITY_ARMAGEDDON_Sprite:
                return ABILITY_ARMAGEDDON_Sprite;
            case ABILITY_SPRITE.ABILITY_MASS_SLOW_Sprite:
                return ABILITY_MASS_SLOW_Sprite;
            case ABILITY_SPRITE.ABILITY_RESSURECT_Sprite:
                return ABILITY_RESSURECT_Sprite;
            case ABILITY_SPRITE.ABILITY_BUTCHER_CONSUME_Sprite:
                return ABILITY_BUTCHER_CONSUME_Sprite;
            case ABILITY_SPRITE.ABILITY_SIPHON_Sprite:
                return ABILITY_SIPHON_Sprite;
            case ABILITY_SPRITE.ABILITY_TOWERGUARD_Sprite:
                return ABILITY_TOWERGUARD_Sprite;
            case ABILITY_SPRITE.ABILITY_PHOENIX_Sprite:
                return ABILITY_PHOENIX_Sprite;
            case ABILITY_SPRITE.ABILITY_HEPHAISTOS_Sprite:
                return ABILITY_HEPHAISTOS_Sprite;
            case ABILITY_SPRITE.ABILITY_REPLICATE_Sprite:
                return ABILITY_REPLICATE_Sprite;
            // NONE returns null instead of the ABILITY_NONE_Sprite field.
            case ABILITY_SPRITE.ABILITY_NONE_Sprite:
                return null;

            default:
                return null;
        }
    }

    /// <summary>
    /// Matches by name. Any value not listed returns null, as does a listed field left unassigned
    /// in the Inspector.
    /// </summary>
    public Sprite GetPortraitSprite(PORTRAIT_SPRITE creatureSprite)
    {
        switch (creatureSprite)
        {
            case PORTRAIT_SPRITE.ASSASSIN_Sprite:
                return ASSASSIN_Sprite;
            case PORTRAIT_SPRITE.BLACK_TIGER_Sprite:
                return BLACK_TIGER_Sprite;
            case PORTRAIT_SPRITE.ENT_Sprite:
                return ENT_Sprite;
            case PORTRAIT_SPRITE.ESSENCE_Sprite:
                return ESSENCE_Sprite;
            case PORTRAIT_SPRITE.MAGE_Sprite:
                return MAGE_Sprite;
            case PORTRAIT_SPRITE.PALADIN_Sprite:
                return PALADIN_Sprite;
            case PORTRAIT_SPRITE.SKELETON_Sprite:
                return SKELETON_Sprite;
            case PORTRAIT_SPRITE.WARRIOR_Sprite:
                return WARRIOR_Sprite;
            case PORTRAIT_SPRITE.RAT_Sprite:
                return RAT_Sprite;
            case PORTRAIT_SPRITE.SLIME_Sprite:
                return SLIME_Sprite;
            case PORTRAIT_SPRITE.DRAGON_Sprite:
                return DRAGON_Sprite;
            case PORTRAIT_SPRITE.SPECTRE_Sprite:
                return SPECTRE_Sprite;
            case PORTRAIT_SPRITE.OGRE_Sprite:
                return OGRE_Sprite;
            case PORTRAIT_SPRITE.GARGOYLE_Sprite:
                return GARGOYLE_Sprite;
            case PORTRAIT_SPRITE.BERSERKER_Sprite:
                return BERSERKER_Sprite;
            case PORTRAIT_SPRITE.VAMPIRE_Sprite:
                return VAMPIRE_Sprite;
            case PORTRAIT_SPRITE.WARLOCK_Sprite:
                return WARLOCK_Sprite;
            case PORTRAIT_SPRITE.ALIEN_Sprite:
                return ALIEN_Sprite;
            case PORTRAIT_SPRITE.ICE_Sprite:
                return ICE_Sprite;
            case PORTRAIT_SPRITE.ANCIENT_Sprite:
                return ANCIENT_Sprite;
            case PORTRAIT_SPRITE.FLAMINGSKULL_Sprite:
                return FLAMINGSKULL_Sprite;
            case PORTRAIT_SPRITE.DRAKE_Sprite:
                return DRAKE_Sprite;
            case PORTRAIT_SPRITE.SHAMAN_Sprite:
                return SHAMAN_Sprite;
            case PORTRAIT_SPRITE.SKELETONKING_Sprite:
                return SKELETONKING_Sprite;
            case PORTRAIT_SPRITE.BEHOLDER_Sprite:
                return BEHOLDER_Sprite;
            case PORTRAIT_SPRITE.MINOTAUR_Sprite:
                return MINOTAUR_Sprite;
            case PORTRAIT_SPRITE.SPIDER_Sprite:
                return SPIDER_Sprite;
            case PORTRAIT_SPRITE.DEVIL_Sprite:
                return DEVIL_Sprite;
            case PORTRAIT_SPRITE.TOMB_Sprite:
                return TOMB_Sprite;
            case PORTRAIT_SPRITE.BEAST_Sprite:
                return BEAST_Sprite;
            case PORTRAIT_SPRITE.BLIZZARD_Sprite:
                return BLIZZARD_Sprite;
            case PORTRAIT_SPRITE.ANGEL_Sprite:
                return ANGEL_Sprite;
            case PORTRAIT_SPRITE.SCARLET_Sprite:
                return SCARLET_Sprite;
            case PORTRAIT_SPRITE.BUTCHER_Sprite:
                return BUTCHER_Sprite;
            case PORTRAIT_SPRITE.CERBERUS_Sprite:
                return CERBERUS_Sprite;
            case PORTRAIT_SPRITE.TOWERGUARD_Sprite:
                return TOWERGUARD_Sprite;
            case PORTRAIT_SPRITE.DEATHKNIGHT_Sprite:
                return DEATHKNIGHT_Sprite;
            case PORTRAIT_SPRITE.PHOENIX_Sprite:
                return PHOENIX_Sprite;
            case PORTRAIT_SPRITE.HEPHAISTOS_Sprite:
                return HEPHAISTOS_Sprite;
            case PORTRAIT_SPRITE.SKELETONMAGE_Sprite:
                return SKELETONMAGE_Sprite;
            case PORTRAIT_SPRITE.ROBOT_Sprite:
                return ROBOT_Sprite;
            case PORTRAIT_SPRITE.CYCLOPS_Sprite:
                return CYCLOPS_Sprite;
            case PORTRAIT_SPRITE.GOLDENDRAGON_Sprite:
                return GOLDENDRAGON_Sprite;
            case PORTRAIT_SPRITE.IRONMAN_Sprite:
                return IRONMAN_Sprite;
            case PORTRAIT_SPRITE.LIZZARD_Sprite:
                return LIZZARD_Sprite;
            case PORTRAIT_SPRITE.TREASUREGOBLIN_Sprite:
                return TREASUREGOBLIN_Sprite;


            default:
                return null;
        }
    }

    /// <summary>
    /// Only the listed ids are matched. For many creatures only LVL_0 appears, so their higher
    /// levels, NONE and any unlisted id all fall through to COMMON. Creatures with all four levels
    /// listed, such as DRAGON or PHOENIX, keep their rarity at every level.
    /// </summary>
    public Card.RARITY GetRarityByCardID(ALL_CARDS cardID)
    {
        switch (cardID)
        {
            // The tiers returned here are separate from the AwardSet pools. BLACK_TIGER_LVL_0 and
            // SLIME_LVL_0 return UNCOMMON even though Start puts them in AwardSet_Common.
            case ALL_CARDS.ASSASSIN_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.BLACK_TIGER_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.ENT_LVL_0:
                return Card.RARITY.RARE;
            case ALL_CARDS.ESSENCE_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.MAGE_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.PALADIN_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.SKELETON_LVL_0:
                return Card.RARITY.COMMON;

            case ALL_CARDS.WARRIOR_LVL_0:
                return Card.RARITY.EPIC;
            case ALL_CARDS.TREASURE_GOBLIN_LVL_0:
            case ALL_CARDS.TREASURE_GOBLIN_LVL_1:
            case ALL_CARDS.TREASURE_GOBLIN_LVL_2:
            case ALL_CARDS.TREASURE_GOBLIN_LVL_3:
                return Card.RARITY.EPIC;
            case ALL_CARDS.RAT_LVL_0:
                return Card.RARITY.COMMON;
            case ALL_CARDS.SLIME_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.SPECTRE_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.OGRE_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.GARGOYLE_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.BERSERKER_LVL_0:
                return Card.RARITY.RARE;
            case ALL_CARDS.VAMPIRE_LVL_0:
                return Card.RARITY.RARE;
            case ALL_CARDS.WARLOCK_LVL_0:
                return Card.RARITY.RARE;
            case ALL_CARDS.ALIEN_LVL_0:
                return Card.RARITY.RARE;
            case ALL_CARDS.ICE_LVL_0:
                return Card.RARITY.EPIC;
            case ALL_CARDS.ANCIENT_LVL_0:
                return Card.RARITY.EPIC;
            case ALL_CARDS.FLAMINGSKULL_LVL_0:
                return Card.RARITY.EPIC;
            case ALL_CARDS.DRAKE_LVL_0:
                return Card.RARITY.EPIC;
            case ALL_CARDS.SHAMAN_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.SKELETONKING_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.ESSENCE_BIG_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.BEHOLDER_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.MINOTAUR_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.SPIDER_LVL_0:
                return Card.RARITY.UNCOMMON;
            case ALL_CARDS.BEAST_LVL_0:
            case ALL_CARDS.SKELETON_MAGE_LVL_0:
            case ALL_CARDS.SKELETON_MAGE_LVL_1:
            case ALL_CARDS.SKELETON_MAGE_LVL_2:
            case ALL_CARDS.SKELETON_MAGE_LVL_3:
                return Card.RARITY.EPIC;
            case ALL_CARDS.BLIZZARD_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.ANGEL_LVL_0:
                return Card.RARITY.LEGENDARY;
            case ALL_CARDS.TOWERGUARD_LVL_0:
            case ALL_CARDS.CYCLOPS_LVL_0:
            case ALL_CARDS.CYCLOPS_LVL_1:
            case ALL_CARDS.CYCLOPS_LVL_2:
            case ALL_CARDS.CYCLOPS_LVL_3:
            case ALL_CARDS.LIZZARD_LVL_0:
            case ALL_CARDS.LIZZARD_LVL_1:
            case ALL_CARDS.LIZZARD_LVL_2:
            case ALL_CARDS.LIZZARD_LVL_3:
                return Card.RARITY.LEGENDARY;

            // Every level of these creatures maps to MYTHICAL, so upgraded copies keep their tier.
            // TOMB, GUARDIAN and ROBOT are in this tier but in no award pool built in Start.
            case ALL_CARDS.DRAGON_LVL_0:
            case ALL_CARDS.DRAGON_LVL_1:
            case ALL_CARDS.DRAGON_LVL_2:
            case ALL_CARDS.DRAGON_LVL_3:
            case ALL_CARDS.DEVIL_LVL_0:
            case ALL_CARDS.DEVIL_LVL_1:
            case ALL_CARDS.DEVIL_LVL_2:
            case ALL_CARDS.DEVIL_LVL_3:
            case ALL_CARDS.TOMB_LVL_0:
            case ALL_CARDS.TOMB_LVL_1:
            case ALL_CARDS.TOMB_LVL_2:
            case ALL_CARDS.TOMB_LVL_3:
            case ALL_CARDS.SCARLET_LVL_0:
            case ALL_CARDS.SCARLET_LVL_1:
            case ALL_CARDS.SCARLET_LVL_2:
            case ALL_CARDS.SCARLET_LVL_3:
            case ALL_CARDS.BUTCHER_LVL_0:
            case ALL_CARDS.BUTCHER_LVL_1:
            case ALL_CARDS.BUTCHER_LVL_2:
            case ALL_CARDS.BUTCHER_LVL_3:
            case ALL_CARDS.CERBERUS_LVL_0:
            case ALL_CARDS.CERBERUS_LVL_1:
            case ALL_CARDS.CERBERUS_LVL_2:
            case ALL_CARDS.CERBERUS_LVL_3:
            case ALL_CARDS.DEATHKNIGHT_LVL_0:
            case ALL_CARDS.DEATHKNIGHT_LVL_1:
            case ALL_CARDS.DEATHKNIGHT_LVL_2:
            case ALL_CARDS.DEATHKNIGHT_LVL_3:
            case ALL_CARDS.GUARDIAN_LVL_0:
            case ALL_CARDS.GUARDIAN_LVL_1:
            case ALL_CARDS.GUARDIAN_LVL_2:
            case ALL_CARDS.GUARDIAN_LVL_3:
            case ALL_CARDS.ROBOT_LVL_0:
            case ALL_CARDS.ROBOT_LVL_1:
            case ALL_CARDS.ROBOT_LVL_2:
            case ALL_CARDS.ROBOT_LVL_3:
            case ALL_CARDS.IRONMAN_LVL_0:
            case ALL_CARDS.IRONMAN_LVL_1:
            case ALL_CARDS.IRONMAN_LVL_2:
            case ALL_CARDS.IRONMAN_LVL_3:

                return Card.RARITY.MYTHICAL;
            // PRIMAL is the tier above MYTHICAL. Of these creatures only PHOENIX_LVL_3 appears in
            // a pool, the high-level dungeon set.
            case ALL_CARDS.PHOENIX_LVL_0:
            case ALL_CARDS.PHOENIX_LVL_1:
            case ALL_CARDS.PHOENIX_LVL_2:
            case ALL_CARDS.PHOENIX_LVL_3:
            case ALL_CARDS.HEPHAISTOS_LVL_0:
            case ALL_CARDS.HEPHAISTOS_LVL_1:
            case ALL_CARDS.HEPHAISTOS_LVL_2:
            case ALL_CARDS.HEPHAISTOS_LVL_3:
            case ALL_CARDS.GOLDEN_DRAGON_LVL_0:
            case ALL_CARDS.GOLDEN_DRAGON_LVL_1:
            case ALL_CARDS.GOLDEN_DRAGON_LVL_2:
            case ALL_CARDS.GOLDEN_DRAGON_LVL_3:
                return Card.RARITY.PRIMAL;


            // The fallback for every id not listed above, including NONE.
            default:
                return Card.RARITY.COMMON;
        }
    }

    /// <summary>
    /// Only LVL_0 ids are listed, so a card id of any higher level returns null. Level 0 ids with
    /// no case, such as LIZZARD, IRONMAN and TREASURE_GOBLIN, return null as well.
    /// </summary>
    public Sprite GetPortraitByCardID(ALL_CARDS cardID)
    {
        switch (cardID)
        {
            case ALL_CARDS.ASSASSIN_LVL_0:
                return ASSASSIN_Sprite;
            case ALL_CARDS.BLACK_TIGER_LVL_0:
                return BLACK_TIGER_Sprite;
            case ALL_CARDS.ENT_LVL_0:
                return ENT_Sprite;
            case ALL_CARDS.ESSENCE_LVL_0:
                return ESSENCE_Sprite;
            case ALL_CARDS.MAGE_LVL_0:
                return MAGE_Sprite;
            case ALL_CARDS.PALADIN_LVL_0:
                return PALADIN_Sprite;
            case ALL_CARDS.SKELETON_LVL_0:
                return SKELETON_Sprite;
            case ALL_CARDS.WARRIOR_LVL_0:
                return WARRIOR_Sprite;
            case ALL_CARDS.RAT_LVL_0:
                return RAT_Sprite;
            case ALL_CARDS.SLIME_LVL_0:
                return SLIME_Sprite;
            case ALL_CARDS.DRAGON_LVL_0:
                return DRAGON_Sprite;
            case ALL_CARDS.SPECTRE_LVL_0:
                return SPECTRE_Sprite;
            case ALL_CARDS.OGRE_LVL_0:
                return OGRE_Sprite;
            case ALL_CARDS.GARGOYLE_LVL_0:
                return GARGOYLE_Sprite;
            case ALL_CARDS.BERSERKER_LVL_0:
                return BERSERKER_Sprite;
            case ALL_CARDS.VAMPIRE_LVL_0:
                return VAMPIRE_Sprite;
            case ALL_CARDS.WARLOCK_LVL_0:
                return WARLOCK_Sprite;
            case ALL_CARDS.ALIEN_LVL_0:
                return ALIEN_Sprite;
            case ALL_CARDS.ICE_LVL_0:
                return ICE_Sprite;
            case ALL_CARDS.ANCIENT_LVL_0:
                return ANCIENT_Sprite;
            case ALL_CARDS.FLAMINGSKULL_LVL_0:
                return FLAMINGSKULL_Sprite;
            case ALL_CARDS.DRAKE_LVL_0:
                return DRAKE_Sprite;
            case ALL_CARDS.SHAMAN_LVL_0:
                return SHAMAN_Sprite;
            case ALL_CARDS.SKELETONKING_LVL_0:
                return SKELETONKING_Sprite;
            case ALL_CARDS.BEHOLDER_LVL_0:
                return BEHOLDER_Sprite;
            case ALL_CARDS.MINOTAUR_LVL_0:
                return MINOTAUR_Sprite;
            case ALL_CARDS.SPIDER_LVL_0:
                return SPIDER_Sprite;
            case ALL_CARDS.DEVIL_LVL_0:
                return DEVIL_Sprite;
            case ALL_CARDS.TOMB_LVL_0:
                return TOMB_Sprite;
            case ALL_CARDS.BEAST_LVL_0:
                return BEAST_Sprite;
            case ALL_CARDS.BLIZZARD_LVL_0:
                return BLIZZARD_Sprite;
            // ESSENCE_BIG uses the same portrait as ESSENCE.
            case ALL_CARDS.ESSENCE_BIG_LVL_0:
                return ESSENCE_Sprite;
            case ALL_CARDS.ANGEL_LVL_0:
                return ANGEL_Sprite;
            case ALL_CARDS.SCARLET_LVL_0:
                return SCARLET_Sprite;
            case ALL_CARDS.BUTCHER_LVL_0:
                return BUTCHER_Sprite;
            case ALL_CARDS.CERBERUS_LVL_0:
                return CERBERUS_Sprite;
            case ALL_CARDS.TOWERGUARD_LVL_0:
                return TOWERGUARD_Sprite;
            case ALL_CARDS.DEATHKNIGHT_LVL_0:
                return DEATHKNIGHT_Sprite;
            // GUARDIAN also reuses ESSENCE_Sprite, since no guardian portrait field exists.
            case ALL_CARDS.GUARDIAN_LVL_0:
                return ESSENCE_Sprite;
            case ALL_CARDS.PHOENIX_LVL_0:
                return PHOENIX_Sprite;
            case ALL_CARDS.HEPHAISTOS_LVL_0:
                return HEPHAISTOS_Sprite;
            case ALL_CARDS.CYCLOPS_LVL_0:
                return CYCLOPS_Sprite;
            case ALL_CARDS.ROBOT_LVL_0:
                return ROBOT_Sprite;
            case ALL_CARDS.SKELETON_MAGE_LVL_0:
                return SKELETONMAGE_Sprite;
            case ALL_CARDS.GOLDEN_DRAGON_LVL_0:
                return GOLDENDRAGON_Sprite;

            // Null here covers every non-zero level, NONE, and the creatures without a case.
            default:
                return null;
        }
    }

    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================
    // ======================================================================================================================



    public void Draw_Ticket_1()
    {
        // Nothing happens if the balance is too low: no charge, no card and no change to the FSM
        // variables. The same shape holds in every Draw_* method.
        if (PlayerManager.instance.Ticket >= TICKET_PACK1_PRICE)
        {
            PlayerManager.instance.Ticket -= Convert.ToInt32(TICKET_PACK1_PRICE);
            PlayerManager.instance.SubTicket(TICKET_PACK1_PRICE);
            // alsoSaveImmediately is true for single draws, so AwardRandomCard saves right away
            // and no separate SaveCards call follows.
            var card1 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_DRAW, true, true);
            // The FSM reads the drawn id as a plain int from Card_1_ID; the other slot variables
            // keep whatever they held before.
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
            PlayerManager.instance.DailyTaskProgress_DrawCards += 1;
        }


    }

    /// <summary>
    /// The five-card ticket pack draws each card with saving off, then saves once after all five.
    /// That gives one SaveCards call per pack instead of five.
    /// </summary>
    public void Draw_Ticket_5()
    {
        if (PlayerManager.instance.Ticket >= TICKET_PACK5_PRICE)
        {
            PlayerManager.instance.Ticket -= Convert.ToInt32(TICKET_PACK5_PRICE);
            PlayerManager.instance.SubTicket(TICKET_PACK5_PRICE);
            var card1 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
            var card2 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_2_ID").Value = Convert.ToInt32(card2);
            var card3 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_3_ID").Value = Convert.ToInt32(card3);
            var card4 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_4_ID").Value = Convert.ToInt32(card4);
            var card5 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_5_ID").Value = Convert.ToInt32(card5);
            // Daily task progress counts cards drawn, not packs, so a five-card pack adds 5.
            PlayerManager.instance.DailyTaskProgress_DrawCards += 5;



            PlayfabManager.instance.SaveCards();
        }


    }

    /// <summary>
    /// The gold single draw uses the gold-weighted pool and saves inside AwardRandomCard.
    /// </summary>
    public void Draw_Gold_1()
    {
        if (PlayerManager.instance.Gold >= GOLD_PACK1_PRICE)
        {
            PlayerManager.instance.SubGold(GOLD_PACK1_PRICE);
            PlayerManager.instance.Gold -= Convert.ToInt32(GOLD_PACK1_PRICE);

            var card1 = AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, true, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
            PlayerManager.instance.DailyTaskProgress_DrawCards += 1;
        }


    }

    /// <summary>
    /// The five-card gold pack draws all five from the gold-weighted pool before its one save at
    /// the end.
    /// </summary>
    public void Draw_Gold_5()
    {
        if (PlayerManager.instance.Gold >= GOLD_PACK5_PRICE)
        {
            PlayerManager.instance.Gold -= Convert.ToInt32(GOLD_PACK5_PRICE);
            PlayerManager.instance.SubGold(GOLD_PACK5_PRICE);

            var card1 = AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
            var card2 = AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_2_ID").Value = Convert.ToInt32(card2);
            var card3 = AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_3_ID").Value = Convert.ToInt32(card3);
            var card4 = AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_4_ID").Value = Convert.ToInt32(card4);
            var card5 = AwardRandomCard(CardManager.CARD_POOL.COMMON_UNCOMMON_RARE_DRAW, false, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_5_ID").Value = Convert.ToInt32(card5);

            PlayerManager.instance.DailyTaskProgress_DrawCards += 5;



            PlayfabManager.instance.SaveCards();
        }


    }

    /// <summary>
    /// The gem single draw uses the gem-weighted pool, so its odds come from the GEMPACK_* counts.
    /// </summary>
    public void Draw_Gem_1()
    {
        if (PlayerManager.instance.Diamonds >= DIAMOND_PACK1_PRICE)
        {
            PlayerManager.instance.SubGems(DIAMOND_PACK1_PRICE);
            PlayerManager.instance.Diamonds -= Convert.ToInt32(DIAMOND_PACK1_PRICE);

            var card1 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW, true, true);
            FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
            PlayerManager.instance.DailyTaskProgress_DrawCards += 1;
        }


    }

    /// <summary>
    /// The five-card gem pack gives a fixed mix the first time and five weighted draws after that.
    /// Either way the cards are saved once at the end.
    /// </summary>
    public void Draw_Gem_5()
    {
        if (PlayerManager.instance.Diamonds >= DIAMOND_PACK5_PRICE)
        {
            PlayerManager.instance.Diamonds -= Convert.ToInt32(DIAMOND_PACK5_PRICE);
            PlayerManager.instance.SubGems(DIAMOND_PACK5_PRICE);




            // The flag is set before any card is drawn, so only the first five-gem pack gets the
            // fixed mix. Persisting the flag is left to PlayerManager.
            if (PlayerManager.instance.Already5GemsDraw == false)
            {
                PlayerManager.instance.Already5GemsDraw = true;

                // The first five-gem pack fills its slots from the tier pools in a fixed order:
                // rare, legendary, epic, rare, uncommon. Each pick is uniform within its tier, so
                // slot 2 is a legendary every time.
                var card1 = AwardRandomCard(CardManager.CARD_POOL.RARE_ALL, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
                var card2 = AwardRandomCard(CardManager.CARD_POOL.LEGENDARY_ALL, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_2_ID").Value = Convert.ToInt32(card2);
                var card3 = AwardRandomCard(CardManager.CARD_POOL.EPIC_ALL, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_3_ID").Value = Convert.ToInt32(card3);
                var card4 = AwardRandomCard(CardManager.CARD_POOL.RARE_ALL, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_4_ID").Value = Convert.ToInt32(card4);
                var card5 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_ALL, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_5_ID").Value = Convert.ToInt32(card5);


                // The gem bonus text is refreshed because the first-pack bonus has just been used
                // up.
                GUIManager.instance.RefreshGemBonusText();
            }
            else
            {
                // Every later five-gem pack takes all five cards from the weighted gem pool.
                var card1 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_1_ID").Value = Convert.ToInt32(card1);
                var card2 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_2_ID").Value = Convert.ToInt32(card2);
                var card3 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_3_ID").Value = Convert.ToInt32(card3);
                var card4 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_4_ID").Value = Convert.ToInt32(card4);
                var card5 = AwardRandomCard(CardManager.CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW, false, true);
                FSM_CardFlow.FsmVariables.FindFsmInt("Card_5_ID").Value = Convert.ToInt32(card5);
            }



            // Five draws are counted whichever branch ran.
            PlayerManager.instance.DailyTaskProgress_DrawCards += 5;



            // This is the only save for both branches, because every card above was drawn with
            // saving off.
            PlayfabManager.instance.SaveCards();
        }

    }

    /// <summary>
    /// Draws one card from the chosen pool, adds it and saves at once, then queues it as a reward
    /// effect and opens the rewards display.
    /// </summary>
    public void AwardRandomCardAndShow(CARD_POOL cardTier)
    {
        ALL_CARDS awardedCard = AwardRandomCard(cardTier, true, true);
        // Passes zero for every argument before the card, and the card as the last one.
        GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, awardedCard);

        GUIManager.instance.ShowRewards();
    }

    /// <summary>
    /// Adds a specific card to the full collection and to the deck list, then saves. Each call
    /// appends, so the same id can appear more than once.
    /// </summary>
    public void AwardCard(CardManager.ALL_CARDS card_ID)
    {
        PlayerManager.instance.PlayerCards_All.Add((int)card_ID);
        PlayerManager.instance.AddCardToPlayerDeck(card_ID);
        PlayfabManager.instance.SaveCards();
    }

    /// <summary>
    /// Same as AwardCard without the save. The caller must call PlayfabManager.instance.SaveCards
    /// later, or the card is only held in memory.
    /// </summary>
    public void AwardCardWithoutSavingToPF(CardManager.ALL_CARDS card_ID)
    {
        PlayerManager.instance.PlayerCards_All.Add((int)card_ID);
        PlayerManager.instance.AddCardToPlayerDeck(card_ID);
    }

    /// <summary>
    /// Picks one entry uniformly from the chosen pool. The integer overload of Random.Range
    /// excludes its maximum, so the index runs from 0 to Count - 1. Weighting comes only from
    /// duplicate entries made in Start. An empty pool gives Range(0, 0) = 0, and indexing an empty
    /// list throws.
    /// </summary>
    public ALL_CARDS AwardRandomCard(CARD_POOL cardTier, bool alsoSaveImmediately, bool addCardToPlayerDeck)
    {
        // awardID starts at 0, which matches no ALL_CARDS member. It stays 0 only if a value
        // outside the declared CARD_POOL members reaches the default case.
        int randomIdx;
        int awardID = 0;
        switch (cardTier)
        {
            case CARD_POOL.COMMON_ALL:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Common.Count);
                awardID = (int)AwardSet_Common[randomIdx];
                break;
            case CARD_POOL.UNCOMMON_ALL:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Uncommon.Count);
                awardID = (int)AwardSet_Uncommon[randomIdx];
                break;
            case CARD_POOL.RARE_ALL:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Rare.Count);
                awardID = (int)AwardSet_Rare[randomIdx];
                break;
            case CARD_POOL.EPIC_ALL:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Epic.Count);
                awardID = (int)AwardSet_Epic[randomIdx];
                break;
            case CARD_POOL.LEGENDARY_ALL:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Legendary.Count);
                awardID = (int)AwardSet_Legendary[randomIdx];
                break;
            case CARD_POOL.MYTHICAL_ALL:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Mythical.Count);
                awardID = (int)AwardSet_Mythical[randomIdx];
                break;
            case CARD_POOL.COMMON_UNCOMMON_RARE_DRAW:
                // Logs the size of the gold pool on each draw. With the example counts 3, 2 and 1
                // it would print 31.
                Debug.Log("AwardSet_Common_Uncommon_Rare_Draw.Count : " + AwardSet_Common_Uncommon_Rare_Draw.Count.ToString());
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Common_Uncommon_Rare_Draw.Count);
                awardID = (int)AwardSet_Common_Uncommon_Rare_Draw[randomIdx];
                break;
            case CARD_POOL.UNCOMMON_RARE_EPIC_LEGENDARY_DRAW:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Uncommon_Rare_Epic_Legendary_Draw.Count);
                awardID = (int)AwardSet_Uncommon_Rare_Epic_Legendary_Draw[randomIdx];
                break;
            case CARD_POOL.UNCOMMON_RARE_EPIC_DRAW:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_Uncommon_Rare_Epic_Draw.Count);
                awardID = (int)AwardSet_Uncommon_Rare_Epic_Draw[randomIdx];
                break;
            case CARD_POOL.CARDS_DUNGEON:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_CardsDungeon.Count);
                awardID = (int)AwardSet_CardsDungeon[randomIdx];
                break;
            case CARD_POOL.CARDS_DUNGEON_LOW:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_CardsDungeon_LowLevel.Count);
                awardID = (int)AwardSet_CardsDungeon_LowLevel[randomIdx];
                break;
            case CARD_POOL.CARDS_DUNGEON_HIGH:
                randomIdx = UnityEngine.Random.Range(0, AwardSet_CardsDungeon_HighLevel.Count);
                awardID = (int)AwardSet_CardsDungeon_HighLevel[randomIdx];
                break;

            // Every declared CARD_POOL value has its own case, so only a cast int outside the enum
            // gets here.
            default:
                break;
        }

        // When addCardToPlayerDeck is false, the id is returned without being recorded, so the
        // caller decides what to do with it.
        if (addCardToPlayerDeck == true)
        {
            PlayerManager.instance.PlayerCards_All.Add(awardID);
            PlayerManager.instance.AddCardToPlayerDeck((ALL_CARDS)awardID);
        }

        // Saving is separate from adding, which lets multi-card draws add each card and save once
        // at the end.
        if (alsoSaveImmediately == true)
        {
            PlayfabManager.instance.SaveCards();
        }

        // Returns the id even when it was not added, so callers can still display it.
        return (ALL_CARDS)awardID;
    }

    /// <summary>
    /// Adds a known card, queues it as a reward effect and shows the rewards. The save is optional
    /// so a caller handing out several cards can save once.
    /// </summary>
    public void AwardCardAndShow(CardManager.ALL_CARDS card_ID, bool alsoSaveImmediately)
    {
        PlayerManager.instance.PlayerCards_All.Add((int)card_ID);
        PlayerManager.instance.AddCardToPlayerDeck(card_ID);

        GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, card_ID);

        GUIManager.instance.ShowRewards();

        // The save comes after the rewards display, so the display does not wait on it.
        if (alsoSaveImmediately == true)
        {
            PlayfabManager.instance.SaveCards();
        }
    }

    /// <summary>
    /// Fills the info panel for a card and opens it. The paragon badge comes from one of three
    /// sources depending on owner and fight state, as traced below. The card is then kept in
    /// CardWhichInfoIsCurrentlyDisplayed so LevelUPClicked can act on it.
    /// </summary>
    public void ShowCardInfo(Card cardToShow, bool showLevelUpButton)
    {

        // Cards not owned by the player take their paragon level from
        // GameManager.EnemyParagonLevel.
        if (cardToShow.Owner == Card.OWNER.PLAYER)
        {
            // A negative PlayerInFightParagonLevel selects the branch that tells the local
            // player's own cards apart from other players' player-owned cards.
            if (GameManager.instance.PlayerInFightParagonLevel < 0)
            {
                // A card whose owner id matches the logged-in Playfab id shows the local player's
                // current ParagonLevel.
                if (cardToShow.OwnerPlayfaID == PlayfabManager.instance.PlayfabID)
                {

                    // The badge object is active only for levels above 0, while the text is set in
                    // every case, including 0.
                    GUIManager.instance.Paragon_CardInfo_GO.SetActive(PlayerManager.instance.ParagonLevel > 0);
                    GUIManager.instance.ParagonAmount_CardInfo_Text.text = PlayerManager.instance.ParagonLevel.ToString();




                }
                else
                {
                    // Cards owned by another player show the paragon level stored on the card.
                    GUIManager.instance.Paragon_CardInfo_GO.SetActive(cardToShow.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer > 0);
                    GUIManager.instance.ParagonAmount_CardInfo_Text.text = cardToShow.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer.ToString();
                }

            }
            else
            {
                // With PlayerInFightParagonLevel at 0 or above, every player-owned card shows its
                // own stored paragon level.
                GUIManager.instance.Paragon_CardInfo_GO.SetActive(cardToShow.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer > 0);
                GUIManager.instance.ParagonAmount_CardInfo_Text.text = cardToShow.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer.ToString();
            }


        }
        else
        {
            GUIManager.instance.Paragon_CardInfo_GO.SetActive(GameManager.instance.EnemyParagonLevel > 0);
            GUIManager.instance.ParagonAmount_CardInfo_Text.text = GameManager.instance.EnemyParagonLevel.ToString();
        }

        GUIManager.instance.PatronNameCardInfo_Text.text = cardToShow.PatronName;


        // This is the card LevelUPClicked will upgrade. The copy into Info_Card below only feeds
        // the display.
        CardWhichInfoIsCurrentlyDisplayed = cardToShow;
        Info_Card.OwnerPlayfaID = cardToShow.OwnerPlayfaID;
        Info_Card.Owner = cardToShow.Owner;
        Info_Card.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer = cardToShow.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer;
        Info_Card.Card_ID = cardToShow.Card_ID;
        // The button is hidden at level 3, the maximum LevelUPClicked allows, and whenever the
        // caller passes false.
        LevelUP_Button.SetActive(cardToShow.Level < 3 && showLevelUpButton == true);
        Button levelUPButton = LevelUP_Button.GetComponent<Button>();


        // The button is greyed out rather than hidden when dust is short. LevelUPClicked checks
        // dust again, so a stale enabled button cannot overspend.
        levelUPButton.interactable = PlayerManager.instance.Dust >= CardWhichInfoIsCurrentlyDisplayed.DustUpgradeCost;



        // The cost text is shown even when the button is disabled, so the player can see how much
        // dust is missing.
        LevelUP_Button_Cost.text = cardToShow.DustUpgradeCost.ToString();


        // A level with no image hides its image object, so sprites from a previously shown card do
        // not stay visible.
        if (cardToShow.Level1_Image != null)
        {
            Level_1_Image.gameObject.SetActive(true);
            Level_1_Image.sprite = cardToShow.Level1_Image;
        }
        else
        {
            Level_1_Image.gameObject.SetActive(false);
        }

        if (cardToShow.Level2_Image != null)
        {
            Level_2_Image.gameObject.SetActive(true);
            Level_2_Image.sprite = cardToShow.Level2_Image;
        }
        else
        {
            Level_2_Image.gameObject.SetActive(false);
        }

        if (cardToShow.Level3_Image != null)
        {
            Level_3_Image.gameObject.SetActive(true);
            Level_3_Image.sprite = cardToShow.Level3_Image;
        }
        else
        {
            Level_3_Image.gameObject.SetActive(false);
        }

        // The overlay for a level is active until the card reaches it. Level 0 shows all three,
        // level 2 shows only level 3's, and level 3 shows none.
        Level_1_Availability_Image.gameObject.SetActive(cardToShow.Level < 1);
        Level_2_Availability_Image.gameObject.SetActive(cardToShow.Level < 2);
        Level_3_Availability_Image.gameObject.SetActive(cardToShow.Level < 3);

        Level_1_Title.text = cardToShow.Level1_Title;
        Level_1_Desc.text = cardToShow.Level1_Desc;

        Level_2_Title.text = cardToShow.Level2_Title;
        Level_2_Desc.text = cardToShow.Level2_Desc;

        Level_3_Title.text = cardToShow.Level3_Title;
        Level_3_Desc.text = cardToShow.Level3_Desc;

        // The canvas is activated last, so it appears with every field already filled.
        CardInfo_Canvas.SetActive(true);

    }

    /// <summary>
    /// Upgrades the displayed card when enough dust is held and its level is below 3, then writes
    /// its new id into the player's lists and saves. Both conditions are checked here even though
    /// ShowCardInfo already set the button state.
    /// </summary>
    public void LevelUPClicked()
    {

        // DustUpgradeCost is read from the displayed card before it levels up, so the charge is
        // the price shown on the button.
        if (PlayerManager.instance.Dust >= CardWhichInfoIsCurrentlyDisplayed.DustUpgradeCost)
        {
            if (CardWhichInfoIsCurrentlyDisplayed.Level < 3)
            {
                // The FSM event is sent before any state changes, so the level-up animation starts
                // whatever happens to the data after.
                FSM_LevelUpFSFM.SendEvent("LevelUpClicked");
                // Both indexes are looked up with the id as it is before LevelUp, so the entry to
                // replace can still be found. IndexOf returns the first match, so with duplicate
                // copies only the first is upgraded.
                int allIdx = PlayerManager.instance.PlayerCards_All.IndexOf(CardWhichInfoIsCurrentlyDisplayed.Card_ID_by_INT);
                int deckIdx = PlayerManager.instance.PlayerCards_Deck.IndexOf(CardWhichInfoIsCurrentlyDisplayed.Card_ID_by_INT);

                // Dust is taken before LevelUp runs, so the charge uses the cost of the current
                // level.
                PlayerManager.instance.SubDust(CardWhichInfoIsCurrentlyDisplayed.DustUpgradeCost);
                CardWhichInfoIsCurrentlyDisplayed.LevelUp();

                // The card must be in PlayerCards_All. Unlike deckIdx, allIdx is used without a -1
                // check, so a missing id makes this assignment throw.
                PlayerManager.instance.PlayerCards_All[allIdx] = CardWhichInfoIsCurrentlyDisplayed.Card_ID_by_INT;
                // A card that is not in the deck has no deck entry to update.
                if (deckIdx != -1)
                {
                    PlayerManager.instance.PlayerCards_Deck[deckIdx] = CardWhichInfoIsCurrentlyDisplayed.Card_ID_by_INT;
                }



                // Showing the same card again refreshes its level images, overlays, cost and
                // button state after the upgrade.
                ShowCardInfo(CardWhichInfoIsCurrentlyDisplayed, true);
                PlayerManager.instance.DailyTaskProgress_UpgradeCreature += 1;

                // The dust charge and the new ids are saved through one SaveCards call.
                PlayfabManager.instance.SaveCards();
            }



        }
    }

    /// <summary>
    /// Picks a tier at random, then a card uniformly within it, without adding it to the player's
    /// collection. With pool sizes of 7 mythical, 9 legendary and 7 epic, each legendary comes up 1
    /// time in 27, and each mythical or epic 1 time in 21.
    /// </summary>
    public ALL_CARDS GetRandomEpic_Legendary_MyhicalCard()
    {
        // The integer Range excludes its maximum, so randomIndex is 0, 1 or 2, each with chance
        // 1/3.
        int randomIndex = UnityEngine.Random.Range(0, 3);

        // 0 selects the mythical pool.
        if (randomIndex == 0)
        {
            int mythicalIDX = UnityEngine.Random.Range(0, AwardSet_Mythical.Count);
            return AwardSet_Mythical[mythicalIDX];
        }
        else if (randomIndex == 1)
        {
            // 1 selects the legendary pool, which Start fills with LVL_0 ids only.
            int legendaryIDX = UnityEngine.Random.Range(0, AwardSet_Legendary.Count);
            var legend = AwardSet_Legendary[legendaryIDX];
            if (legend == ALL_CARDS.ESSENCE_BIG_LVL_1)
            {
                legend = ALL_CARDS.BUTCHER_LVL_3;
            }
            return legend;
        }
        else if (randomIndex == 2)
        {
            // 2 selects the epic pool, whose seven LVL_0 entries include TREASURE_GOBLIN.
            int epicIDX = UnityEngine.Random.Range(0, AwardSet_Epic.Count);
            return AwardSet_Epic[epicIDX];
        }

        int legendaryIDX2 = UnityEngine.Random.Range(0, AwardSet_Legendary.Count);
        return AwardSet_Legendary[legendaryIDX2];

    }

}
