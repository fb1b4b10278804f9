/*
 * Builds every card row in code once, when the singleton is created, rather than reading them from
 * a sheet. The constructor walks the rowIds values, takes each row's creature and level from the
 * enum name and number, looks the creature up in the rarity and ability tables, and fills a
 * CardsRow with stats from a formula. GetRow only reads the finished dictionary and returns the
 * same CardsRow object for an id every time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
  // The card sheet: one row per CardManager.ALL_CARDS id, under the same name and number.
  // Each row is made from its id: name and level from the id,
  // rarity from the creatures-by-rarity table below (CardManager.GetRarityByCardID's level-0 cases,
  // one rarity for all four levels), portrait from
  // CardManager.GetPortraitByCardID, the abilities Card.cs names (from level 1 up), "NONE" for
  // rebirth and transform targets, and placeholder numbers that grow with rarity and level.
  public sealed class Cards
  {
    public enum rowIds
    {
      NONE = -1,
      /// <summary>
      /// Values run on from 1 with no gaps, four per creature in level order, so (value - 1) % 4 is
      /// the level; a creature must be added as a full block of four, and inserting one renumbers
      /// every later id.
      /// </summary>
      SKELETON_LVL_0 = 1, SKELETON_LVL_1, SKELETON_LVL_2, SKELETON_LVL_3,
      BLACK_TIGER_LVL_0, BLACK_TIGER_LVL_1, BLACK_TIGER_LVL_2, BLACK_TIGER_LVL_3,
      MAGE_LVL_0, MAGE_LVL_1, MAGE_LVL_2, MAGE_LVL_3,
      ENT_LVL_0, ENT_LVL_1, ENT_LVL_2, ENT_LVL_3,
      ASSASSIN_LVL_0, ASSASSIN_LVL_1, ASSASSIN_LVL_2, ASSASSIN_LVL_3,
      WARRIOR_LVL_0, WARRIOR_LVL_1, WARRIOR_LVL_2, WARRIOR_LVL_3,
      PALADIN_LVL_0, PALADIN_LVL_1, PALADIN_LVL_2, PALADIN_LVL_3,
      ESSENCE_LVL_0, ESSENCE_LVL_1, ESSENCE_LVL_2, ESSENCE_LVL_3,
      RAT_LVL_0, RAT_LVL_1, RAT_LVL_2, RAT_LVL_3,
      SLIME_LVL_0, SLIME_LVL_1, SLIME_LVL_2, SLIME_LVL_3,
      DRAGON_LVL_0, DRAGON_LVL_1, DRAGON_LVL_2, DRAGON_LVL_3,
      SPECTRE_LVL_0, SPECTRE_LVL_1, SPECTRE_LVL_2, SPECTRE_LVL_3,
      GARGOYLE_LVL_0, GARGOYLE_LVL_1, GARGOYLE_LVL_2, GARGOYLE_LVL_3,
      OGRE_LVL_0, OGRE_LVL_1, OGRE_LVL_2, OGRE_LVL_3,
      BERSERKER_LVL_0, BERSERKER_LVL_1, BERSERKER_LVL_2, BERSERKER_LVL_3,
      VAMPIRE_LVL_0, VAMPIRE_LVL_1, VAMPIRE_LVL_2, VAMPIRE_LVL_3,
      WARLOCK_LVL_0, WARLOCK_LVL_1, WARLOCK_LVL_2, WARLOCK_LVL_3,
      ALIEN_LVL_0, ALIEN_LVL_1, ALIEN_LVL_2, ALIEN_LVL_3,
      ICE_LVL_0, ICE_LVL_1, ICE_LVL_2, ICE_LVL_3,
      ANCIENT_LVL_0, ANCIENT_LVL_1, ANCIENT_LVL_2, ANCIENT_LVL_3,
      FLAMINGSKULL_LVL_0, FLAMINGSKULL_LVL_1, FLAMINGSKULL_LVL_2, FLAMINGSKULL_LVL_3,
      DRAKE_LVL_0, DRAKE_LVL_1, DRAKE_LVL_2, DRAKE_LVL_3,
      MINOTAUR_LVL_0, MINOTAUR_LVL_1, MINOTAUR_LVL_2, MINOTAUR_LVL_3,
      SKELETONKING_LVL_0, SKELETONKING_LVL_1, SKELETONKING_LVL_2, SKELETONKING_LVL_3,
      SHAMAN_LVL_0, SHAMAN_LVL_1, SHAMAN_LVL_2, SHAMAN_LVL_3,
      BEHOLDER_LVL_0, BEHOLDER_LVL_1, BEHOLDER_LVL_2, BEHOLDER_LVL_3,
      TESTCARD_LVL_0, TESTCARD_LVL_1, TESTCARD_LVL_2, TESTCARD_LVL_3,
      SPIDER_LVL_0, SPIDER_LVL_1, SPIDER_LVL_2, SPIDER_LVL_3,
      BEAST_LVL_0, BEAST_LVL_1, BEAST_LVL_2, BEAST_LVL_3,
      DEVIL_LVL_0, DEVIL_LVL_1, DEVIL_LVL_2, DEVIL_LVL_3,
      TOMB_LVL_0, TOMB_LVL_1, TOMB_LVL_2, TOMB_LVL_3,
      BLIZZARD_LVL_0, BLIZZARD_LVL_1, BLIZZARD_LVL_2, BLIZZARD_LVL_3,
      ANGEL_LVL_0, ANGEL_LVL_1, ANGEL_LVL_2, ANGEL_LVL_3,
      SCARLET_LVL_0, SCARLET_LVL_1, SCARLET_LVL_2, SCARLET_LVL_3,
      ESSENCE_BIG_LVL_0, ESSENCE_BIG_LVL_1, ESSENCE_BIG_LVL_2, ESSENCE_BIG_LVL_3,
      BUTCHER_LVL_0, BUTCHER_LVL_1, BUTCHER_LVL_2, BUTCHER_LVL_3,
      CERBERUS_LVL_0, CERBERUS_LVL_1, CERBERUS_LVL_2, CERBERUS_LVL_3,
      TOWERGUARD_LVL_0, TOWERGUARD_LVL_1, TOWERGUARD_LVL_2, TOWERGUARD_LVL_3,
      DEATHKNIGHT_LVL_0, DEATHKNIGHT_LVL_1, DEATHKNIGHT_LVL_2, DEATHKNIGHT_LVL_3,
      PHOENIX_LVL_0, PHOENIX_LVL_1, PHOENIX_LVL_2, PHOENIX_LVL_3,
      GUARDIAN_LVL_0, GUARDIAN_LVL_1, GUARDIAN_LVL_2, GUARDIAN_LVL_3,
      HEPHAISTOS_LVL_0, HEPHAISTOS_LVL_1, HEPHAISTOS_LVL_2, HEPHAISTOS_LVL_3,
      SKELETON_MAGE_LVL_0, SKELETON_MAGE_LVL_1, SKELETON_MAGE_LVL_2, SKELETON_MAGE_LVL_3,
      CYCLOPS_LVL_0, CYCLOPS_LVL_1, CYCLOPS_LVL_2, CYCLOPS_LVL_3,
      ROBOT_LVL_0, ROBOT_LVL_1, ROBOT_LVL_2, ROBOT_LVL_3,
      GOLDEN_DRAGON_LVL_0, GOLDEN_DRAGON_LVL_1, GOLDEN_DRAGON_LVL_2, GOLDEN_DRAGON_LVL_3,
      IRONMAN_LVL_0, IRONMAN_LVL_1, IRONMAN_LVL_2, IRONMAN_LVL_3,
      LIZZARD_LVL_0, LIZZARD_LVL_1, LIZZARD_LVL_2, LIZZARD_LVL_3,
      TREASURE_GOBLIN_LVL_0, TREASURE_GOBLIN_LVL_1, TREASURE_GOBLIN_LVL_2, TREASURE_GOBLIN_LVL_3
    }

    /// <summary>
    /// Indexed by line position in creaturesByRarity, so the two arrays must keep the same length
    /// and order.
    /// </summary>
    static readonly string[] rarityNames = { "COMMON", "UNCOMMON", "RARE", "EPIC", "LEGENDARY", "MYTHICAL", "PRIMAL" };
    /// <summary>
    /// Each line is one rarity tier, with words split on single spaces and matched exactly, so
    /// SKELETON matches only the first line and not SKELETON_MAGE.
    /// </summary>
    static readonly string[] creaturesByRarity =
    {
      "SKELETON RAT TESTCARD",
      "ASSASSIN BLACK_TIGER ESSENCE MAGE SLIME SPECTRE OGRE GARGOYLE SPIDER",
      "ENT BERSERKER VAMPIRE WARLOCK ALIEN",
      "WARRIOR TREASURE_GOBLIN ICE ANCIENT FLAMINGSKULL DRAKE BEAST SKELETON_MAGE",
      "PALADIN SHAMAN SKELETONKING ESSENCE_BIG BEHOLDER MINOTAUR BLIZZARD ANGEL TOWERGUARD CYCLOPS LIZZARD",
      "DRAGON DEVIL TOMB SCARLET BUTCHER CERBERUS DEATHKNIGHT GUARDIAN ROBOT IRONMAN",
      "PHOENIX HEPHAISTOS GOLDEN_DRAGON"
    };
    // creature -> ability id, ability sprite
    static readonly Dictionary<string, string[]> abilities = new Dictionary<string, string[]>
    {
      { "BUTCHER", new[] { "BUTCHER_CONSUME", "ABILITY_BUTCHER_CONSUME_Sprite" } },
      { "DEATHKNIGHT", new[] { "DEATHKNIGHT_SIPHON", "ABILITY_SIPHON_Sprite" } },
      { "PHOENIX", new[] { "PHOENIX_SPAWN", "ABILITY_PHOENIX_Sprite" } },
      { "HEPHAISTOS", new[] { "HEPHAISTOS_BUFF", "ABILITY_HEPHAISTOS_Sprite" } }
    };

    /// <summary>
    /// Static initialisers run in textual order, so the tables above are already set when this
    /// constructor reads them; moving this line above them would leave them null during
    /// construction.
    /// </summary>
    static readonly Cards instance = new Cards();
    public static Cards Instance { get { return instance; } }

    readonly Dictionary<rowIds, CardsRow> rows = new Dictionary<rowIds, CardsRow>();

    private Cards()
    {
      // Invariant culture keeps the title casing the same on every device locale.
      TextInfo text = CultureInfo.InvariantCulture.TextInfo;
      foreach (rowIds id in Enum.GetValues(typeof(rowIds)))
      {
        if (id == rowIds.NONE)
          continue;
        string name = id.ToString();
        // Cutting at the last suffix keeps inner underscores, so SKELETON_MAGE_LVL_2 gives
        // SKELETON_MAGE.
        string creature = name.Substring(0, name.LastIndexOf("_LVL_"));
        // Example: MAGE_LVL_2 is 11, and (11 - 1) % 4 = 2.
        int level = ((int)id - 1) % 4;
        int rarity = Array.FindIndex(creaturesByRarity, l => Array.IndexOf(l.Split(' '), creature) >= 0);
        // A creature found on no line falls back to COMMON instead of passing -1 to rarityNames.
        if (rarity < 0)
          rarity = 0;
        string[] ability;
        // Leaves ability null for a creature not in the table, which the next lines test.
        abilities.TryGetValue(creature, out ability);
        // BUTCHER_CONSUME becomes Butcher Consume; a creature without an ability gets an empty
        // title.
        string title = ability == null ? string.Empty : text.ToTitleCase(ability[0].ToLower().Replace('_', ' '));
        string image = ability == null ? "ABILITY_NONE_Sprite" : ability[1];
        CardsRow row = new CardsRow();
        row._Name = text.ToTitleCase(creature.ToLower().Replace('_', ' '));
        row._Level = level;
        row._Rarity = rarityNames[rarity];
        row._Portrait_Image = Portrait(creature);
        // Example for a level 1 Butcher: rarity index 5 gives damage 6 * 3 = 18, health 126 and
        // dust price 10 * 6 * 2 = 120, and its ability power is also 18.
        row._Damage = (rarity + 1) * (level + 2);
        row._Health_max = 7 * row._Damage;
        row._DustPrice = 10 * (rarity + 1) * (level + 1);
        // Card.cs: a level 3 Guardian with no rebirth target comes back as a random strong card.
        row._Rebirth = id == rowIds.GUARDIAN_LVL_3;
        row._Rebirth_chance = row._Rebirth ? 50f : 0f;
        row._Rebirth_to = row._TransformSelf = row._TransformEnemy = "NONE";
        // Level 0 rows get no ability id even for creatures that have one, though their image and
        // title fields below still carry that creature's ability.
        row._Ability_ID = ability != null && level > 0 ? ability[0] : "NONE";
        // Every ability gets counter 3; a row with no ability gets 0.
        row._AbilityCounter_max = row._Ability_ID == "NONE" ? 0 : 3;
        row._AbilityPower = row._Ability_ID == "NONE" ? 0 : row._Damage;
        // All three level slots share one image, title and description, and the description
        // repeats the title.
        row._Level1_Image = row._Level2_Image = row._Level3_Image = image;
        row._Level1_Title = row._Level2_Title = row._Level3_Title = title;
        row._Level1_Desc = row._Level2_Desc = row._Level3_Desc = title;
        // Each enum value is visited once, so this only adds entries.
        rows[id] = row;
      }
    }

    /// <summary>
    /// Two pairs of creatures share another creature's portrait; any other creature drops its
    /// underscores, so TREASURE_GOBLIN gives TREASUREGOBLIN_Sprite.
    /// </summary>
    static string Portrait(string creature)
    {
      if (creature == "ESSENCE_BIG" || creature == "GUARDIAN")
        return "ESSENCE_Sprite";
      // TESTCARD has no portrait of its own: it gets the first one.
      if (creature == "TESTCARD" || creature == "BLACK_TIGER")
        return "BLACK_TIGER_Sprite";
      return creature.Replace("_", "") + "_Sprite";
    }

    /// <summary>
    /// Returns null for an id without a row (NONE, or a number past the last card).
    /// </summary>
    public CardsRow GetRow(rowIds in_RowID)
    {
      CardsRow ret;
      rows.TryGetValue(in_RowID, out ret);
      return ret;
    }
  } // Cards
} // Google2u
