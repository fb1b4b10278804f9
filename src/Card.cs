/*
 * Represents one battle card in a Unity scene. SetupCard loads its stats, ability data and visuals
 * from a Google2u.Cards row chosen by Card_ID, then adjusts them for Hephaistos cards, heirloom
 * ownership and paragon level. Every Card_ID assignment reruns SetupCard: directly, through
 * Card_ID_by_INT, LevelUp or a rebirth in Dead. Start also runs it once. Combat goes through
 * TakeHealth, which reads GameManager.instance.CardWhichIsAttacking to apply attacker and defender
 * abilities before subtracting health and possibly calling Dead. AddHealth and Dead report to the
 * cards in GameManager's eight board slots through SomeOtherCardGetsHealed and SomeOtherCardDied.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Most property setters write straight into the public UI fields below without null checks, so
/// those references must be assigned before Card_ID, Health, Damage, Taunt, Shield, Level or
/// AbilityCounter is first set.
/// </summary>
public class Card: MonoBehaviour
{

    /// <summary>
    /// Its text comes from the row name, and its colour is chosen by rarity in SetupCard's switch.
    /// </summary>
    public Text Name_txt;

    public Text Damage_txt;
    public Text Level_txt;

    public Text Health_txt;

    public Text DustPrice_Text;

    public Image Portrait_img;

    public Image Background_img;

    public Button Select_button;
    public GameObject DisenchantObj;


    public Button Ability_button;
    public Image Ability_image_back;
    public Image Ability_image_front;
    public Image Ability_image_ok;
    /// <summary>
    /// Shows the remaining turns of ability cooldown; the AbilityCounter setter hides it once the
    /// ability is ready.
    /// </summary>
    public Text Ability_counter_text;

    public Image Taunt_image;

    public GameObject Shield_image;
    public Text Shield_text;

    public Button SelectHand_button;
    public Button CardInfoHelper_button;
    public Button TakeLeadership;
    public Button OfferLeadership;


    /// <summary>
    /// One-shot effect prefabs, each instantiated per event. The AddHealth prefab gets its "Amount"
    /// FSM int written before it is shown. TakeHealth_Effect, LowerAttack_Effect,
    /// IncreaseAttack_Effect and both turn effects get "dmgAmount" instead.
    /// </summary>
    public GameObject Execute_Effect;
    public GameObject IncreaseAttack_Effect;
    public GameObject IncreaseTurns_Effect;
    public GameObject DecreseTurns_Effect;
    public GameObject LowerAttack_Effect;
    public GameObject TakeHealth_Effect;
    public GameObject AddHealth_Effect;
    public GameObject CardDead_Effect;
    public GameObject CardRebirth_Effect;
    public GameObject ShieldBroken_Effect;
    public GameObject ShieldGained_Effect;



    /// <summary>
    /// The Level setter shows at most one of these three: Star1 for level 1, Star2 for level 2,
    /// Star3 for level 3, and none for any other level.
    /// </summary>
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;


    /// <summary>
    /// Replaces the rarity background in SetupCard when this card's heirloom patron ID equals
    /// OwnerPlayfaID.
    /// </summary>
    public Sprite HeirloomCardBack;
    /// <summary>
    /// SetupCard compares this with the heirloom patron IDs and with
    /// PlayfabManager.instance.PlayfabID, so it must hold its final value before Card_ID is
    /// assigned.
    /// </summary>
    public string OwnerPlayfaID = "NPC";
    /// <summary>
    /// Stays "-" unless PlayerManager has a heirloom display name for this card's level-0 ID.
    /// </summary>
    public string PatronName = "-";

    public enum OWNER 
    {
        PLAYER,
        ENEMY
    }

    /// <summary>
    /// SetupCard parses the row's _Rarity text by member name, so the sheet text must match one of
    /// these seven names exactly or Enum.Parse throws.
    /// </summary>
    public enum RARITY 
    { 
        COMMON,
        UNCOMMON,
        RARE,
        EPIC,
        LEGENDARY,
        MYTHICAL,
        PRIMAL
            
    }


    public enum TYPE
    {
        HUMAN,
        UNDEAD,
        BEAST,
        ELEMENTAL
    }

    //DETAILY NA VYOBRAZENI V KARTE (LEVEL)
    public string Level1_Title;
    /// <summary>
    /// SetupCard fills each Level*_Desc from the row with every ';' turned into a line break, and
    /// each Level*_Image through CardManager.GetSprite.
    /// </summary>
    public string Level1_Desc;
    public Sprite Level1_Image;

    public string Level2_Title;
    public string Level2_Desc;
    public Sprite Level2_Image;

    public string Level3_Title;
    public string Level3_Desc;
    public Sprite Level3_Image;

    /// <summary>
    /// Row key that SetupCard parses from Card_ID's name; DataRow reads it, so it has to be
    /// assigned first.
    /// </summary>
    Google2u.Cards.rowIds typeGoogleFu;
    /// <summary>
    /// Cache that every DataRow read overwrites. SetupCard reads the shield values from this field
    /// directly, which only works because earlier DataRow reads in the same call refreshed it.
    /// </summary>
    Google2u.CardsRow dataRow;
    /// <summary>
    /// Looks up the row for typeGoogleFu on every access, so repeated reads in SetupCard each hit
    /// Google2u.Cards.Instance.GetRow.
    /// </summary>
    Google2u.CardsRow DataRow
    {
        get
        {
            int rowNumber;

           // An enum's ToString gives the member name for a defined value and the bare number
           // otherwise, so TryParse succeeds only when typeGoogleFu holds a value with no named
           // member. For example, a numeric string such as "500" parses, while "DRAGON_LVL_3" does
           // not.
           if (int.TryParse(typeGoogleFu.ToString(), out rowNumber))
           {
             if (rowNumber <= CardManager.instance.MAXIMUM_CARD_NUMBER)
             {
                  Debug.Log("Karta by mela byt vporadku");
                  dataRow = Google2u.Cards.Instance.GetRow(typeGoogleFu);
             }
             else
             {
                  Debug.Log("Karta ERROR! - davam jako krysu/epocha ::)");
                  // A numeric key above CardManager.instance.MAXIMUM_CARD_NUMBER is replaced by
                  // the DRAGON_LVL_3 row instead of being looked up.
                  dataRow = Google2u.Cards.Instance.GetRow(Google2u.Cards.rowIds.DRAGON_LVL_3);
             }
           }
           else
           {
               // The usual path: typeGoogleFu is a named member, so its row is fetched as is.
               dataRow = Google2u.Cards.Instance.GetRow(typeGoogleFu);
           }





            return dataRow;
        }

    }

    /// <summary>
    /// The GameObject this component sits on, reached through its transform.
    /// </summary>
    public GameObject MyGO
    {
        get
        {
            return this.transform.gameObject;
        }
    }

    /// <summary>
    /// Paragon level applied to player-owned cards whose OwnerPlayfaID differs from the local
    /// PlayfabID. It must be set before SetupCard runs, since only the paragon step at the end of
    /// SetupCard reads it.
    /// </summary>
    public int ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer;
    /// <summary>
    /// The Card_ID setter already runs SetupCard, so this runs setup twice. Owner is set in between
    /// because setup reads it.
    /// </summary>
    public Card(CardManager.ALL_CARDS card_ID, OWNER owner)
    {
        Card_ID = card_ID;
        Owner = owner;
        SetupCard();

    }

	public Card()
	{
	}


    /// <summary>
    /// SetupCard's Hephaistos branch reads this backing field directly, not the property.
    /// </summary>
    private OWNER owner;
    /// <summary>
    /// Set this FIRST - before card_ID
    /// </summary>
    public OWNER Owner {
        get {

            return owner;
        }
        set {

            owner = value;
        }
    }


    /// <summary>
    /// Integer view of Card_ID. The setter casts and assigns through Card_ID, so it also reruns
    /// SetupCard; LevelUp relies on this.
    /// </summary>
    public int Card_ID_by_INT
    {
        get
        {
            return (int)Card_ID;
        }
        set
        {
            Card_ID = (CardManager.ALL_CARDS)value;


        }
    }

    private CardManager.ALL_CARDS card_ID;
    /// <summary>
    /// Each assignment reruns the whole SetupCard. That resets health, damage, shield, taunt,
    /// rebirth data and the ability counter from the sheet, so buffs applied earlier are lost.
    /// </summary>
    public CardManager.ALL_CARDS Card_ID {
        get {
            return card_ID;
        }
        set {
            card_ID = value;

            SetupCard();
        }
    }



    private CardManager.ABILITY_ID ability_ID;

    /// <summary>
    /// The setter only ever switches the ability button's parent on. Hiding the ability for NONE is
    /// done separately in SetupCard through Ability_image_back.
    /// </summary>
    public CardManager.ABILITY_ID Ability_ID
    {
        get
        {
            return ability_ID;
        }

        set
        {
            ability_ID = value;
            if (ability_ID != CardManager.ABILITY_ID.NONE)
            {
                Ability_button.gameObject.transform.parent.gameObject.SetActive(true);
            }
        }
    }

    private bool queuedToCastAbility;
    /// <summary>
    /// Set by AbilityButtonClicked and read by ActivateAbility. SetupCard,
    /// IncreaseActiveAbilityCooldown and a DEATHKNIGHT_LVL_3 kill in Dead clear it.
    /// </summary>
    public bool QueuedToCastAbility
    {
        get
        {
            return queuedToCastAbility;
        }
        set
        {
            queuedToCastAbility = value;
        }
    }


    private RARITY rarity;
    public RARITY Rarity
    {
        get
        {
            return rarity;
        }
        set
        {
            rarity = value;
        }
    }

    private int health_max;
    /// <summary>
    /// The Health setter compares against this to pick the text colour, so set Health_Max before
    /// Health.
    /// </summary>
    public int Health_Max {
        get
        {
            return health_max;
        }
        set
        {
            health_max = value;
        }
    }


    private CardManager.ALL_CARDS transformSelfTo;
    /// <summary>
    /// Filled by SetupCard by parsing the row's _TransformSelf text as a CardManager.ALL_CARDS
    /// name; TransformEnemyTo below works the same way from _TransformEnemy.
    /// </summary>
    public CardManager.ALL_CARDS TransformSelfTo {
        get {
            return transformSelfTo;
        }
        set {
            transformSelfTo = value;
        }
    }

    private CardManager.ALL_CARDS transformEnemyTo;
    public CardManager.ALL_CARDS TransformEnemyTo
    {
        get
        {
            return transformEnemyTo;
        }
        set
        {
            transformEnemyTo = value;
        }
    }


    private bool taunt;

    /// <summary>
    /// Keeps Taunt_image visible exactly while taunt is true.
    /// </summary>
    public bool Taunt {
        get {
            return taunt;
        }
        set {
            taunt = value;
            Taunt_image.gameObject.SetActive(taunt) ;
        }

    }

    private bool rebirth;

    public bool Rebirth
    {
        get
        {
            return rebirth;
        }
        set
        {
            rebirth = value;
        }
    }

    /// <summary>
    /// A percentage. Dead rolls Random.Range(0f, 100f) and revives when the roll is at most this,
    /// so 0 can still succeed only on an exact 0 roll, and 100 always succeeds.
    /// </summary>
    private float rebirth_chance;

    public float Rebirth_chance
    {
        get
        {
            return rebirth_chance;
        }
        set
        {
            rebirth_chance = value;
        }
    }

    private CardManager.ALL_CARDS rebirth_to;

    /// <summary>
    /// Card that Dead switches to on a successful rebirth roll. GUARDIAN_LVL_3 with NONE here takes
    /// the random-card path instead.
    /// </summary>
    public CardManager.ALL_CARDS Rebirth_to
    {
        get
        {
            return rebirth_to;
        }
        set
        {
            rebirth_to = value;
        }
    }

    private bool shield;
        
    /// <summary>
    /// Toggles Shield_image with the flag; TakeHealth uses it together with Shield_amount.
    /// </summary>
    public bool Shield {
        get {
            return shield;
        }
        set {
            shield = value;

            Shield_image.gameObject.SetActive(shield);

        }

    }


    private int shield_amount;
    /// <summary>
    /// Per-hit damage cap in TakeHealth, not a pool: TakeHealth never lowers it, so a 15 shield
    /// limits each blocked hit to 15.
    /// </summary>
    public int Shield_amount {
        get {
            return shield_amount;
        }
        set {
            shield_amount = value;

            Shield_text.text = shield_amount.ToString();
        }

    }


    private bool shieldPenetrator;
    /// <summary>
    /// Read on the attacking card: when true, TakeHealth skips the target's shield cap.
    /// </summary>
    public bool ShieldPenetrator {
        get {
            return shieldPenetrator;
        }
        set {
            shieldPenetrator = value;
        }

    }

    private bool shieldBreaker;
    /// <summary>
    /// Read on the attacking card. ShieldBreaker_amount is the percent chance that a hit strips
    /// Taunt from a taunting target.
    /// </summary>
    public bool ShieldBreaker {
        get {
            return shieldBreaker;
        }
        set {
            shieldBreaker = value;
        }

    }

    private float shieldBreaker_amount;
    public float ShieldBreaker_amount {
        get {
            return shieldBreaker_amount;
        }
        set {
            shieldBreaker_amount = value;
        }

    }

    /// <summary>
    /// Stored as an anti-cheat ObscuredInt, which converts implicitly to and from int for the
    /// property.
    /// </summary>
    private ObscuredInt health;
    /// <summary>
    /// The setter always rewrites the text. It turns the text light red while below Health_Max,
    /// e.g. 30 of 50, and white at or above it.
    /// </summary>
    public int Health {
        get {
            return health;
        }
        set {
            health = value;
            Health_txt.text = health.ToString();

            if (Health < Health_Max)
                Health_txt.color = new Color32(255, 136, 130, 255);
            else
                Health_txt.color = Color.white;
        }

    }

    private int ability_Power;
    public int Ability_Power {
        get {
            return ability_Power;
        }
        set {
            ability_Power = value;
        }

    }

    /// <summary>
    /// Turns left before the ability can be used; 0 means ready. Stored as an ObscuredInt.
    /// </summary>
    private ObscuredInt abilityCounter;
    /// <summary>
    /// The setter redraws the cooldown fill as 1 - counter/max. For example, with max 4 and counter
    /// 1 the fill is 0.75, the button is disabled and "1" is shown. Counter 0 gives fill 1, which
    /// enables the button and hides the number.
    /// </summary>
    public int AbilityCounter {
        get {
            return abilityCounter;
        }
        set {
            abilityCounter = value;
            Ability_counter_text.text = abilityCounter.ToString();

            // A zero maximum would divide by zero, so it is treated as always ready.
            if (AbilityCounter_Max == 0)
            {
                Ability_image_front.fillAmount = 1f;
            }
            else
                Ability_image_front.fillAmount = 1f - ((float)abilityCounter / (float)AbilityCounter_Max);

            Ability_button.interactable = Ability_image_front.fillAmount >= 1f;
            Ability_counter_text.gameObject.SetActive(Ability_image_front.fillAmount < 1f);



            // Any counter change clears the confirmation tick that AbilityButtonClicked shows.
            Ability_image_ok.gameObject.SetActive(false);
        }

    }

    private int abilityCounter_Max;
    /// <summary>
    /// Negative or zero values are stored as 0, which makes the AbilityCounter setter treat the
    /// ability as ready whatever the counter is.
    /// </summary>
    public int AbilityCounter_Max
    {
        get
        {
            return abilityCounter_Max;
        }
        set
        {
            if (value > 0)
            {
                abilityCounter_Max = value;
            }
            else
            {
                abilityCounter_Max = 0;
            }
        }

    }

    /// <summary>
    /// Set by ActivateAbility. AbilityButtonClicked refuses to queue while it is true;
    /// ResetCooldown and a DEATHKNIGHT_LVL_3 kill clear it.
    /// </summary>
    private bool abilityUsedThisTurn;
    public bool AbilityUsedThisTurn
    {
        get
        {
            return abilityUsedThisTurn;
        }
        set
        {
            abilityUsedThisTurn = value;
        }
    }

    private ObscuredInt damage;
    /// <summary>
    /// ObscuredInt-backed attack value. The setter refreshes Damage_txt; LowerDamage keeps it at 1
    /// or more.
    /// </summary>
    public int Damage
    {
        get
        {
            return damage;
        }

        set
        {
            damage = value;
            Damage_txt.text = damage.ToString();
        }

    }

    private int level;
    /// <summary>
    /// Also drives the level star icons. SetupCard uses the level to pick ability sprites and to
    /// find the level-0 card ID.
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            Star1.SetActive(level == 1);
            Star2.SetActive(level == 2);
            Star3.SetActive(level == 3);
        }

    }

    private int type;
    public int Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }

    }


    private int dustPrice;
    /// <summary>
    /// The setter refreshes DustPrice_Text.
    /// </summary>
    public int DustPrice
    {
        get
        {
            return dustPrice;
        }
        set
        {
            dustPrice = value;
            DustPrice_Text.text = dustPrice.ToString();
        }
    }

    /// <summary>
    /// Four times DustPrice, with 10% off from crusade 2 through 6 and 15% off from crusade 7,
    /// truncated toward zero. For example, DustPrice 25 gives 100, 90 at crusade 3 and 85 at
    /// crusade 7.
    /// </summary>
    public int DustUpgradeCost
    {
        get
        {
            int c = DustPrice * 4;
            if (PlayerManager.instance.CrusadeReached >= 2 && PlayerManager.instance.CrusadeReached < 7)
            {
                c = (int)(c * 0.9f);
            }
            else if (PlayerManager.instance.CrusadeReached >= 7)
            {
                c = (int)(c * 0.85f);
            }
            return c;
        }
    }

    void Awake()
    { 

    }

	/// <summary>
	/// Runs SetupCard again when the object starts, so stat changes made between spawning and Start
	/// are replaced by sheet values.
	/// </summary>
	void Start () {
        SetupCard();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Restores health up to Health_Max and shows a popup with the amount actually restored, not
    /// the amount requested. When the heal has an effect and notifyOthersAboutThisHeal is true, it
    /// tells every other occupied slot through SomeOtherCardGetsHealed.
    /// </summary>
    public void AddHealth(int amount, bool notifyOthersAboutThisHeal = true)
    {
        int okAmount = 0;
        // Missing health, capped by the request. For example, max 50, health 45 and a request of
        // 10 give okAmount 5.
        okAmount = Health_Max - Health;


        if (okAmount > amount)
        {
            okAmount = amount;
        }


        if (okAmount > 0)
        {
            GameObject g = Instantiate(AddHealth_Effect);
            PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
            pmf.FsmVariables.FindFsmInt("Amount").Value = okAmount;
            g.transform.SetParent(this.gameObject.transform);
            g.transform.localScale = new Vector3(1, 1, 0.6f);
            g.transform.localPosition = new Vector3(0, 0, 0);

        }


        // Adds the full amount and then clamps. In the example above, 45 + 10 = 55 becomes 50.
        Health += amount;

        if (Health > Health_Max)
        {
            Health = Health_Max;
        }



        // BUTCHER_LVL_2 and BUTCHER_LVL_3 gain 5 shield whenever a heal restores anything; a heal
        // at full health gives no shield.
        if (Card_ID == CardManager.ALL_CARDS.BUTCHER_LVL_2 || Card_ID == CardManager.ALL_CARDS.BUTCHER_LVL_3)
        {
            if (okAmount > 0)
            {
                Shield_amount += 5;
            }
        }

        // Heals that restore nothing never notify, so topping up a full card triggers no
        // reactions.
        if (notifyOthersAboutThisHeal && okAmount > 0)
        { 
            if (GameManager.instance.Card_Tank != null && GameManager.instance.Card_Tank != this)
            {
                GameManager.instance.Card_Tank.SomeOtherCardGetsHealed(this);
            }
            if (GameManager.instance.Card_1 != null && GameManager.instance.Card_1 != this)
            {
                GameManager.instance.Card_1.SomeOtherCardGetsHealed(this);
            }
            if (GameManager.instance.Card_2 != null && GameManager.instance.Card_2 != this)
            {
                GameManager.instance.Card_2.SomeOtherCardGetsHealed(this);
            }
            if (GameManager.instance.Card_3 != null && GameManager.instance.Card_3 != this)
            {
                GameManager.instance.Card_3.SomeOtherCardGetsHealed(this);
            }

            if (GameManager.instance.Card_Tank_Enemy != null && GameManager.instance.Card_Tank_Enemy != this)
            {
                GameManager.instance.Card_Tank_Enemy.SomeOtherCardGetsHealed(this);
            }
            if (GameManager.instance.Card_1_Enemy != null && GameManager.instance.Card_1_Enemy != this)
            {
                GameManager.instance.Card_1_Enemy.SomeOtherCardGetsHealed(this);
            }
            if (GameManager.instance.Card_2_Enemy != null && GameManager.instance.Card_2_Enemy != this)
            {
                GameManager.instance.Card_2_Enemy.SomeOtherCardGetsHealed(this);
            }
            if (GameManager.instance.Card_3_Enemy != null && GameManager.instance.Card_3_Enemy != this)
            {
                GameManager.instance.Card_3_Enemy.SomeOtherCardGetsHealed(this);
            }
        }
    }

    /// <summary>
    /// Reaction when another card on either side dies; Dead calls it on every other occupied slot
    /// before GameManager.CardIsDead.
    /// </summary>
    public void SomeOtherCardDied(Card card)
    {
        // A friendly SCARLET_LVL_3 death gives this card +15 max health, a 15-point heal (which
        // itself notifies others) and +5 damage.
        if (card.Owner == Owner && card.Card_ID == CardManager.ALL_CARDS.SCARLET_LVL_3)
        {
            Health_Max += 15;
            AddHealth(15);

            IncreaseDamage(5);

        }

        else if (card.Owner != Owner && card.Card_ID == CardManager.ALL_CARDS.SCARLET_LVL_3)
        {
            // An enemy SCARLET_LVL_3 death deals 5 to this card. All three ignore flags are set,
            // so no attacker modifiers, Cerberus splash or Phoenix reflect apply.
            TakeHealth(5, true, true, true);      
        }

        if (card.Owner == Owner)
        {

            if (Card_ID == CardManager.ALL_CARDS.SCARLET_LVL_2 || Card_ID == CardManager.ALL_CARDS.SCARLET_LVL_3)
            {

                // The amount is added to the cooldown maximum, so -1 shortens it by one turn and
                // pulls the current counter down if it is now above the maximum.
                DecreaseActiveAbilityCooldown(-1);

                int incDmgAmount = 6;
                // Friendly deaths of any Paladin, Angel or Scarlet level give +10 damage; any
                // other friendly death gives +6.
                if (card.card_ID == CardManager.ALL_CARDS.PALADIN_LVL_0 || card.card_ID == CardManager.ALL_CARDS.PALADIN_LVL_1 ||
                    card.card_ID == CardManager.ALL_CARDS.PALADIN_LVL_2 || card.card_ID == CardManager.ALL_CARDS.PALADIN_LVL_3 ||
                    card.card_ID == CardManager.ALL_CARDS.ANGEL_LVL_0 || card.card_ID == CardManager.ALL_CARDS.ANGEL_LVL_1 ||
                    card.card_ID == CardManager.ALL_CARDS.ANGEL_LVL_2 || card.card_ID == CardManager.ALL_CARDS.ANGEL_LVL_3 ||
                    card.card_ID == CardManager.ALL_CARDS.SCARLET_LVL_0 || card.card_ID == CardManager.ALL_CARDS.SCARLET_LVL_1 ||
                    card.card_ID == CardManager.ALL_CARDS.SCARLET_LVL_2 || card.card_ID == CardManager.ALL_CARDS.SCARLET_LVL_3                    
                    )
                {
                    incDmgAmount = 10;
                }

                IncreaseDamage(incDmgAmount);
            }
        }
    }
    /// <summary>
    /// ANGEL_LVL_2 and ANGEL_LVL_3 gain a 3-point heal and +1 damage whenever an enemy card is
    /// healed. Their own heal passes false so it does not notify others, which keeps two Angels on
    /// opposite sides from healing each other without end.
    /// </summary>
    public void SomeOtherCardGetsHealed(Card card)
    {
        if (Card_ID == CardManager.ALL_CARDS.ANGEL_LVL_2 || Card_ID == CardManager.ALL_CARDS.ANGEL_LVL_3)
        {
            if (card.Owner != Owner)
            {
                AddHealth(3, false);//tady se uz z nejakeho duvodu nevolala SomeOtherCardGetsHealed co by se melo priste uz nevolat jinak by se to cyklilo pro tyhle abilky

                IncreaseDamage(1);
            }
        }

    }
    /// <summary>
    /// One-argument entry point that calls TakeHealth with every flag at its default.
    /// </summary>
    public void TakeHealthPM(int amount)
    {
        TakeHealth(amount);
    }
    /// <summary>
    /// Applies one hit in a fixed order: attacker modifiers and shield cap, Cerberus splash,
    /// Phoenix reflect, Towerguard proc, Lizzard halving, Treasure Goblin tripling, Ironman
    /// redirection, then subtraction and death. The flags let chained calls skip steps so they do
    /// not recurse. The Cerberus and Treasure Goblin checks read
    /// GameManager.instance.CardWhichIsAttacking without a null check, so it must be set.
    /// </summary>
    public void TakeHealth(int amount, bool ignoreAttackerEffectsJustTakeHealth = false, bool ignoreCerberusAbility = false, bool ignorePhoenixAbility = false, bool bypassShield = false)
    {
        // Cards already at 0 or below only log, so repeated hits on a dead card cannot call Dead
        // twice.
        if (Health > 0)
        {

            // Splash and reflect use this pre-modification value, not the shield-capped or
            // multiplied one.
            int originalAmount = amount;

            if (!ignoreAttackerEffectsJustTakeHealth)
            {
                // Shield breaking only strips Taunt; it does not touch Shield or Shield_amount.
                if (GameManager.instance.CardWhichIsAttacking.ShieldBreaker)
                {
                    if (Taunt)
                    {
                        float r = UnityEngine.Random.Range(0f, 100f);

                        if (r <= GameManager.instance.CardWhichIsAttacking.shieldBreaker_amount)
                        {
                            ShieldBrokenEffect();

                            Taunt = false;
                            Taunt_image.gameObject.SetActive(false);
                        }
                    }
                }

                // A LIZZARD_LVL_3 attacker deals double damage through shields while at most one
                // card on the board is LEGENDARY.
                if (GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.LIZZARD_LVL_3)
                {
                    if (IsOnlyRarityCardOnTheBoard(Card.RARITY.LEGENDARY))
                    {
                        amount *= 2;
                        bypassShield = true;
                    }
                }

                // Caps the hit at the shield value unless the attacker penetrates or the hit
                // bypasses. For example, a 40 hit against a 15 shield deals 15.
                if (Shield && !GameManager.instance.CardWhichIsAttacking.ShieldPenetrator && !bypassShield)
                {
                    if (amount > Shield_amount)
                    {
                        amount = Shield_amount;
                    }
                }
            }







            // A Cerberus attacker splashes originalAmount onto this card's neighbours. Those hits
            // pass ignoreCerberusAbility so they do not splash again.
            if (!ignoreCerberusAbility)
            {
                if (GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.CERBERUS_LVL_1 ||
                    GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.CERBERUS_LVL_2 ||
                    GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.CERBERUS_LVL_3)
                {
                    TakeHealthToAdjectedCards(originalAmount);
                }
            }

            // A Phoenix target reflects half of originalAmount to the attacker using integer
            // division, so a 15 hit reflects 7. All ignore flags are set so the reflected hit
            // cannot bounce back.
            if (!ignorePhoenixAbility)
            {
                if (Card_ID == CardManager.ALL_CARDS.PHOENIX_LVL_3 ||
                    Card_ID == CardManager.ALL_CARDS.PHOENIX_LVL_2 ||
                    Card_ID == CardManager.ALL_CARDS.PHOENIX_LVL_1)
                {
                    GameManager.instance.CardWhichIsAttacking.TakeHealth(originalAmount/2, true, true, true);
                }
            }


            // Towerguards have a 10% chance per hit to gain Taunt, a 15 shield and a 30 heal. This
            // comes after the shield cap, so the new shield only affects later hits.
            if (Card_ID == CardManager.ALL_CARDS.TOWERGUARD_LVL_1 || Card_ID == CardManager.ALL_CARDS.TOWERGUARD_LVL_2 || Card_ID == CardManager.ALL_CARDS.TOWERGUARD_LVL_3)
            { 
                float r = UnityEngine.Random.Range(0f, 100f);

                if (r <= 10)
                {
                    ShieldGainedEffect();

                    Taunt = true;
                    Taunt_image.gameObject.SetActive(true);

                    Shield = true;
                    Shield_amount = 15;

                    AddHealth(30, true);
                }
            }


            if (Card_ID == CardManager.ALL_CARDS.LIZZARD_LVL_3)
            {

                if (IsOnlyRarityCardOnTheBoard(Card.RARITY.LEGENDARY))
                {
                    // A LIZZARD_LVL_3 target takes half damage while at most one LEGENDARY card is
                    // on the board. Mathf.RoundToInt rounds halves to even, so 5 becomes 2 and 7
                    // becomes 4.
                    float newAmount = amount * 0.5f;
                    amount = Mathf.RoundToInt(newAmount);
                }
            }

            // Treasure Goblin attackers deal triple damage to LEGENDARY or MYTHICAL targets,
            // applied after any shield cap.
            if (GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.TREASURE_GOBLIN_LVL_1 
                || GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.TREASURE_GOBLIN_LVL_2
                || GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.TREASURE_GOBLIN_LVL_3)
            {
                if (Rarity == RARITY.LEGENDARY || Rarity == RARITY.MYTHICAL)
                {
                    amount *= 3;
                }
            }


            // IRONMAN_LVL_2 and IRONMAN_LVL_3 pass the whole hit to the first friendly robot and
            // take none themselves. With no robot on their side they take it normally.
            if (Card_ID == CardManager.ALL_CARDS.IRONMAN_LVL_2 || Card_ID == CardManager.ALL_CARDS.IRONMAN_LVL_3)
            {
                if ((GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.CERBERUS_LVL_1 ||
                    GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.CERBERUS_LVL_2 ||
                    GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.CERBERUS_LVL_3))
                {
                    Card t = GetFriendlyT2000();

                    if (t != null)
                    {
                        // Against Cerberus the robot loses health directly, which avoids a second
                        // Cerberus splash and the rest of the TakeHealth pipeline.
                        SpecialT2000TakeHealth(amount);
                        amount = 0;
                    }
                }
                else
                {
                    Card t = GetFriendlyT2000();

                    if (t != null)
                    {
                        // Otherwise the robot goes through TakeHealth with default flags, so the
                        // attacker's shield, Lizzard and Goblin rules are applied to it again.
                        t.TakeHealth(amount);
                        amount = 0;
                    }
                }
            }
            


			// amount may be 0 here after an Ironman redirect; the popup then shows 0.
			Health -= amount;

            // The death effect is placed under the parent because Dead may trigger a rebirth or
            // hand the card to GameManager.CardIsDead.
            if (Health <= 0)
            {
                Dead();

                GameObject g = Instantiate(CardDead_Effect);
                g.transform.parent = gameObject.transform.parent.transform;
                g.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                GameObject g = Instantiate(TakeHealth_Effect);
                PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
                pmf.FsmVariables.FindFsmInt("dmgAmount").Value = amount;
                g.transform.parent = gameObject.transform.parent.transform;
                g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                g.transform.localPosition = new Vector3(0, 0, 0);

            }


        }
        else
        {


            // Reached when a dead card is hit again, for example by a chained splash or reflect.
            Debug.Log("ASI SEM ZACHARNIL CYKLUS?!!!-------------");
        }
    }

    /// <summary>
    /// Damages the friendly robot directly: it subtracts health, then either calls the robot's Dead
    /// or shows a damage popup. It skips shields, abilities and the robot's own TakeHealth hooks.
    /// </summary>
    void SpecialT2000TakeHealth(int amount)
    {
        Card tCard = GetFriendlyT2000();
        if (tCard != null && tCard.Health > 0)
        {
            tCard.Health -= amount;

            if (tCard.Health <= 0)
            {
                tCard.Dead();

                GameObject g = Instantiate(CardDead_Effect);
                g.transform.parent = tCard.gameObject.transform.parent.transform;
                g.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                GameObject g = Instantiate(TakeHealth_Effect);
                PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
                pmf.FsmVariables.FindFsmInt("dmgAmount").Value = amount;
                g.transform.parent = tCard.gameObject.transform.parent.transform;
                g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                g.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Scans this card's own side in the order Tank, 1, 2, 3 and returns the first card at any
    /// ROBOT level 0–3, or null if none.
    /// </summary>
    Card GetFriendlyT2000()
    {

        if (Owner == OWNER.PLAYER)
        {
            if (GameManager.instance.Card_Tank != null)
            {
                if (GameManager.instance.Card_Tank.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_Tank.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_Tank.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_Tank.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_Tank;
                }
            }
            if (GameManager.instance.Card_1 != null)
            {
                if (GameManager.instance.Card_1.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_1.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_1.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_1.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_1;
                }
            }
            if (GameManager.instance.Card_2 != null)
            {
                if (GameManager.instance.Card_2.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_2.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_2.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_2.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_2;
                }
            }
            if (GameManager.instance.Card_3 != null)
            {
                if (GameManager.instance.Card_3.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_3.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_3.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_3.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_3;
                }
            }
        }
        else
        {

            if (GameManager.instance.Card_Tank_Enemy != null)
            {
                if (GameManager.instance.Card_Tank_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_Tank_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_Tank_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_Tank_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_Tank_Enemy;
                }
            }
            if (GameManager.instance.Card_1_Enemy != null)
            {
                if (GameManager.instance.Card_1_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_1_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_1_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_1_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_1_Enemy;
                }
            }
            if (GameManager.instance.Card_2_Enemy != null)
            {
                if (GameManager.instance.Card_2_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_2_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_2_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_2_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_2_Enemy;
                }
            }
            if (GameManager.instance.Card_3_Enemy != null)
            {
                if (GameManager.instance.Card_3_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_0 || GameManager.instance.Card_3_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_1 ||
                   GameManager.instance.Card_3_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_2 || GameManager.instance.Card_3_Enemy.Card_ID == CardManager.ALL_CARDS.ROBOT_LVL_3)
                {
                    return GameManager.instance.Card_3_Enemy;
                }
            }

        }

        return null;
    }

    /// <summary>
    /// Counts cards of the given rarity across all eight slots, this card included. It returns true
    /// when that count is 0 or 1. For example, two LEGENDARY cards, one per side, make it false.
    /// </summary>
    private bool IsOnlyRarityCardOnTheBoard(RARITY rarity)
    {
        bool only = true;

        int count = 0;
        if (GameManager.instance.Card_Tank != null && GameManager.instance.Card_Tank.Rarity == rarity)
        {
            count++;
        }

        if (GameManager.instance.Card_1 != null && GameManager.instance.Card_1.Rarity == rarity)
        {
            count++;
        }

        if (GameManager.instance.Card_2 != null && GameManager.instance.Card_2.Rarity == rarity)
        {
            count++;
        }

        if (GameManager.instance.Card_3 != null && GameManager.instance.Card_3.Rarity == rarity)
        {
            count++;
        }


        if (GameManager.instance.Card_Tank_Enemy != null && GameManager.instance.Card_Tank_Enemy.Rarity == rarity)
        {
            count++;
        }

        if (GameManager.instance.Card_1_Enemy != null && GameManager.instance.Card_1_Enemy.Rarity == rarity)
        {
            count++;
        }

        if (GameManager.instance.Card_2_Enemy != null && GameManager.instance.Card_2_Enemy.Rarity == rarity)
        {
            count++;
        }

        if (GameManager.instance.Card_3_Enemy != null && GameManager.instance.Card_3_Enemy.Rarity == rarity)
        {
            count++;
        }


        if (count > 1)
        {
            only = false;
        }

        return only;

    }



    /// <summary>
    /// Lowers attack but never below 1; for example, damage 5 lowered by 7 ends at 1. The popup
    /// still shows the requested 7.
    /// </summary>
    public void LowerDamage(int amount)
    {

        Damage -= amount;

        if (Damage < 1)
        {
            Damage = 1;
        }

        GameObject g = Instantiate(LowerAttack_Effect);
        PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
        pmf.FsmVariables.FindFsmInt("dmgAmount").Value = amount;
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        g.transform.localPosition = new Vector3(0, 0, 0);


    }

    /// <summary>
    /// Cancels any queued cast and lengthens the cooldown by raising both maximum and counter. For
    /// example, max 3 and counter 1 raised by 2 become 5 and 3, giving fill 0.4.
    /// </summary>
    public void IncreaseActiveAbilityCooldown(int amount)
    {
        if (QueuedToCastAbility)
        {
            QueuedToCastAbility = false;
        }

        GameObject g = Instantiate(IncreaseTurns_Effect);
        PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
        pmf.FsmVariables.FindFsmInt("dmgAmount").Value = amount;
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        g.transform.localPosition = new Vector3(0, 0, 0);


        // The maximum changes first so the AbilityCounter setter computes the fill against the new
        // maximum.
        AbilityCounter_Max += amount;
        AbilityCounter += amount;
    }

    /// <summary>
    /// Adds amount to the cooldown maximum, so callers pass a negative value to shorten it. The
    /// counter is clamped down only if it now exceeds the maximum; for example, max 4 and counter 4
    /// with -1 become 3 and 3.
    /// </summary>
    public void DecreaseActiveAbilityCooldown(int amount)
    {

        GameObject g = Instantiate(DecreseTurns_Effect);
        PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
        pmf.FsmVariables.FindFsmInt("dmgAmount").Value = amount;
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        g.transform.localPosition = new Vector3(0, 0, 0);

        AbilityCounter_Max += amount;

        if (AbilityCounter > AbilityCounter_Max  )
        {
			AbilityCounter = AbilityCounter_Max;
        }
    }



    /// <summary>
    /// Raises attack with no upper bound and shows the gain as a popup.
    /// </summary>
    public void IncreaseDamage(int amount)
    {
        Damage += amount;

        GameObject g = Instantiate(IncreaseAttack_Effect);
        PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
        pmf.FsmVariables.FindFsmInt("dmgAmount").Value = amount;
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        g.transform.localPosition = new Vector3(0, 0, 0);

    }

    /// <summary>
    /// Kills the card whatever its health by going straight to Dead, so a rebirth roll still
    /// applies. The death effect is spawned even when the card is reborn.
    /// </summary>
    public void Execute()
    {

        GameObject g = Instantiate(Execute_Effect);
        PlayMakerFSM pmf = g.GetComponent<PlayMakerFSM>();
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        g.transform.localPosition = new Vector3(0, 0, 0);

        Dead();

        g = Instantiate(CardDead_Effect);
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Visual-only helpers; they change no state. Each spawns its prefab under the card's parent at
    /// full scale.
    /// </summary>
    public void ShieldBrokenEffect()
    {
        GameObject g = Instantiate(ShieldBroken_Effect);
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(1, 1, 1);
        g.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void ShieldGainedEffect()
    {
        GameObject g = Instantiate(ShieldGained_Effect);
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(1, 1, 1);
        g.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void RessurectEffect()
    {
        GameObject g = Instantiate(CardRebirth_Effect);
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localScale = new Vector3(1, 1, 1);
        g.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Only plays the death visual; it does not call Dead, notify other cards or change health.
    /// </summary>
    public void Sacrafice()
    {

        GameObject g = Instantiate(CardDead_Effect);
        g.transform.parent = gameObject.transform.parent.transform;
        g.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Unlike the other effects, this one is parented to the card itself.
    /// </summary>
    public void DisenchantEffect()
    {

        GameObject g = Instantiate(CardDead_Effect);
        g.transform.parent = gameObject.transform;
        g.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Either revives the card by switching Card_ID, or, on a normal death, rewards a
    /// DEATHKNIGHT_LVL_3 attacker, notifies every other occupied slot and reports to GameManager. A
    /// revived card is never reported dead.
    /// </summary>
    void Dead()
    {
        bool normalDead = false;
        if (Rebirth)
        {
            float r = UnityEngine.Random.Range(0f, 100f);

            if (r <= Rebirth_chance)
            {
                // GUARDIAN_LVL_3 with no rebirth target becomes a random card ID plus 3. Assigning
                // Card_ID reruns SetupCard first, so the doubling below works on the new card's
                // fresh stats: a 60/12 card becomes 120/24 at full health.
                if (Rebirth_to == CardManager.ALL_CARDS.NONE && Card_ID == CardManager.ALL_CARDS.GUARDIAN_LVL_3)
                {
                    Card_ID = CardManager.instance.GetRandomEpic_Legendary_MyhicalCard() + 3;
                    Health_Max = Health_Max * 2;
                    Damage = Damage * 2;
                    Health = Health_Max;
                }
                else
                    Card_ID = Rebirth_to;


                // Any other rebirth loads Rebirth_to's sheet stats through SetupCard, so the card
                // returns at that card's full health.
                Debug.Log("Rebirduju se do: " + Card_ID.ToString());



                GameObject g = Instantiate(CardRebirth_Effect);
                g.transform.parent = gameObject.transform.parent.transform;
                g.transform.localPosition = new Vector3(0, 0, 0);
                g.transform.localScale = new Vector3(1, 1, 1);
            }
            else
                normalDead = true;
        }
        else
            normalDead = true;



        if (normalDead)
        {
            if (GameManager.instance.CardWhichIsAttacking != null)
            {
                // A DEATHKNIGHT_LVL_3 kill heals the attacker by 50 and makes its ability ready at
                // once. It zeroes the counter and clears both the queued and used flags.
                if (GameManager.instance.CardWhichIsAttacking.Card_ID == CardManager.ALL_CARDS.DEATHKNIGHT_LVL_3)
                {
                    GameManager.instance.CardWhichIsAttacking.AddHealth(50);
                    GameManager.instance.CardWhichIsAttacking.AbilityCounter = 0;
                    GameManager.instance.CardWhichIsAttacking.QueuedToCastAbility = false;
                    GameManager.instance.CardWhichIsAttacking.AbilityUsedThisTurn = false;
                }
            }


            // Notifications run before CardIsDead so the other cards can still read this card's
            // Owner and Card_ID.
            if (GameManager.instance.Card_Tank != null && GameManager.instance.Card_Tank != this)
            {
                GameManager.instance.Card_Tank.SomeOtherCardDied(this);

            }
            if (GameManager.instance.Card_1 != null && GameManager.instance.Card_1 != this)
            {
                GameManager.instance.Card_1.SomeOtherCardDied(this);

            }
            if (GameManager.instance.Card_2 != null && GameManager.instance.Card_2 != this)
            {
                GameManager.instance.Card_2.SomeOtherCardDied(this);

            }
            if (GameManager.instance.Card_3 != null && GameManager.instance.Card_3 != this)
            {
                GameManager.instance.Card_3.SomeOtherCardDied(this);

            }

            if (GameManager.instance.Card_Tank_Enemy != null && GameManager.instance.Card_Tank_Enemy != this)
            {
                GameManager.instance.Card_Tank_Enemy.SomeOtherCardDied(this);
            }
            if (GameManager.instance.Card_1_Enemy != null && GameManager.instance.Card_1_Enemy != this)
            {
                GameManager.instance.Card_1_Enemy.SomeOtherCardDied(this);
            }
            if (GameManager.instance.Card_2_Enemy != null && GameManager.instance.Card_2_Enemy != this)
            {
                GameManager.instance.Card_2_Enemy.SomeOtherCardDied(this);
            }
            if (GameManager.instance.Card_3_Enemy != null && GameManager.instance.Card_3_Enemy != this)
            {
                GameManager.instance.Card_3_Enemy.SomeOtherCardDied(this);
            }

            // GameManager takes over the dead card from here.
            GameManager.instance.CardIsDead(this);

        }
    }

	/// <summary>
	/// Rebuilds everything from the sheet row for Card_ID, in an order that matters. It reads the
	/// row key, then base stats and ability data, then visuals, then the Hephaistos override, then
	/// the heirloom override, then the paragon scaling last so it multiplies whatever came before.
	/// </summary>
	public void SetupCard()
	{
		float paragonCardBonus = PlayerManager.instance.ParagonCardMultiplier;
		// Heirloom cards get twice the raw sheet health and damage.
		float paragonCardHeirloomMultiplier = 2f;

        QueuedToCastAbility = false;


		// Card_ID's member name must also be a Google2u.Cards.rowIds name, or Enum.Parse throws
		// before anything else is set.
		typeGoogleFu = (Google2u.Cards.rowIds)Enum.Parse(typeof(Google2u.Cards.rowIds), Card_ID.ToString());

        Name_txt.text = DataRow._Name;

        // Each DataRow read below repeats the row lookup; the values are the card's unmodified
        // sheet stats.
        Damage = DataRow._Damage;

        Health_Max = DataRow._Health_max;
        // Health_Max is set just before, so the card starts at full health with white text.
        Health = Health_Max;

        DustPrice = DataRow._DustPrice;

        Level = DataRow._Level;

        Taunt = DataRow._Taunt;

        Rebirth = DataRow._Rebirth;
        Rebirth_chance = DataRow._Rebirth_chance;
        // Rebirth, transform and rarity values are stored as text in the row and parsed by name,
        // so a misspelt entry throws.
        Rebirth_to = (CardManager.ALL_CARDS)Enum.Parse(typeof(CardManager.ALL_CARDS), DataRow._Rebirth_to);

        // These lines read the cached dataRow field, filled by the DataRow calls above.
        Shield = dataRow._Shield;
        Shield_amount = dataRow._Shield_amount;
        ShieldBreaker = dataRow._Shield_breaker;
        ShieldBreaker_amount = dataRow._Shield_breaker_amount;
        ShieldPenetrator = dataRow._Shield_penetrator;

        TransformSelfTo = (CardManager.ALL_CARDS)Enum.Parse(typeof(CardManager.ALL_CARDS), DataRow._TransformSelf);
        TransformEnemyTo = (CardManager.ALL_CARDS)Enum.Parse(typeof(CardManager.ALL_CARDS), DataRow._TransformEnemy);

        Rarity = (RARITY)Enum.Parse(typeof(RARITY), DataRow._Rarity);

        // The portrait name from the row is parsed into CardManager.PORTRAIT_SPRITE and turned
        // into a sprite.
        Portrait_img.sprite = CardManager.instance.GetPortraitSprite((CardManager.PORTRAIT_SPRITE)Enum.Parse(typeof(CardManager.PORTRAIT_SPRITE), DataRow._Portrait_Image));

        // Picks the ability icon for the current level. A null sprite at level 2 falls back to
        // level 1, and level 3 falls back to 2 and then 1. Level 0 clears the icons.
        if (Level == 0)
        {
            Ability_image_back.sprite = null;
            Ability_image_front.sprite = null;
        }
        if (Level == 1)
        {
            Ability_image_back.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));
            Ability_image_front.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));

        }
        if (Level == 2)
        {
            Ability_image_back.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level2_Image));
            Ability_image_front.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level2_Image));


            if (Ability_image_back.sprite == null)
            {
                Ability_image_back.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));
                Ability_image_front.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));
            }
        }
        if (Level == 3)
        {
            Ability_image_back.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level3_Image));
            Ability_image_front.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level3_Image));


            if (Ability_image_back.sprite == null)
            {
                Ability_image_back.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level2_Image));
                Ability_image_front.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level2_Image));

                if (Ability_image_back.sprite == null)
                {
                    Ability_image_back.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));
                    Ability_image_front.sprite = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));
                }
            }
        }

        Ability_ID = (CardManager.ABILITY_ID)Enum.Parse(typeof(CardManager.ABILITY_ID), DataRow._Ability_ID);
        AbilityCounter_Max = DataRow._AbilityCounter_max;
        // The counter starts equal to its maximum, so a card with a 3-turn cooldown enters play
        // with fill 0 and a disabled button.
        AbilityCounter = DataRow._AbilityCounter_max;
        Ability_Power = DataRow._AbilityPower;

        //ability texty
        Level1_Image = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level1_Image));
        Level1_Title = DataRow._Level1_Title;
        // A ';' in the sheet text marks a line break in the displayed description.
        Level1_Desc = DataRow._Level1_Desc.Replace(";", "\n");

        Level2_Image = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level2_Image));
        Level2_Title = DataRow._Level2_Title;
        Level2_Desc = DataRow._Level2_Desc.Replace(";", "\n");


        Level3_Image = CardManager.instance.GetSprite((CardManager.ABILITY_SPRITE)Enum.Parse(typeof(CardManager.ABILITY_SPRITE), DataRow._Level3_Image));
        Level3_Title = DataRow._Level3_Title;
        Level3_Desc = DataRow._Level3_Desc.Replace(";", "\n");



        // Hides the ability icon for NONE; the Ability_ID setter above can only show it.
        Ability_image_back.gameObject.SetActive(!(Ability_ID == CardManager.ABILITY_ID.NONE));


        // Background and name colour follow rarity; a heirloom match later replaces the
        // background.
        switch (Rarity)
        {
            case RARITY.COMMON:
                {
                    Background_img.sprite = CardManager.instance.CARD_COMMON_Sprite;
                    Name_txt.color = Color.white;
                    break;
                }
            case RARITY.UNCOMMON:
                {
                    Background_img.sprite = CardManager.instance.CARD_UNCOMMON_Sprite;
                    Name_txt.color = Color.green;
                    break;
                }
            case RARITY.RARE:
                {
                    Background_img.sprite = CardManager.instance.CARD_RARE_Sprite;
                    Name_txt.color = new Color32(76, 137, 222, 255);
                    break;
                }
            case RARITY.EPIC:
                {
                    Background_img.sprite = CardManager.instance.CARD_EPIC_Sprite;
                    Name_txt.color = new Color32(246, 43, 223, 255);
                    break;
                }
            case RARITY.LEGENDARY:
                {
                    Background_img.sprite = CardManager.instance.CARD_LEGENDARY_Sprite;
                    Name_txt.color = new Color32(230, 97, 21, 255);
                    break;
                }
            case RARITY.MYTHICAL:
                {
                    Background_img.sprite = CardManager.instance.CARD_MYTHICAL_Sprite;
                    Name_txt.color = Color.red;
                    break;
                }
            case RARITY.PRIMAL:
                {
                    Background_img.sprite = CardManager.instance.CARD_PRIMAL_Sprite;
                    Name_txt.color = Color.yellow;
                    break;
                }

        }

        // Hephaistos cards replace sheet health with 40–55% of their side's total HP, truncated.
        // For example, a total of 200 gives 80–110. Level 3 also takes 20–30% of the side's total
        // attack. Both use the owner field, so Owner must already be set.
        if (Card_ID == CardManager.ALL_CARDS.HEPHAISTOS_LVL_1 || Card_ID == CardManager.ALL_CARDS.HEPHAISTOS_LVL_2 || Card_ID == CardManager.ALL_CARDS.HEPHAISTOS_LVL_3)
        {
            if (owner == OWNER.PLAYER)
            {
                Health_Max = (int)(GameManager.instance.TotalPlayerHP * UnityEngine.Random.Range(0.4f, 0.55f));
                Health = Health_Max;


                if (Card_ID == CardManager.ALL_CARDS.HEPHAISTOS_LVL_3)
                {
                    Damage = (int)(GameManager.instance.TotalPlayerATK * UnityEngine.Random.Range(0.2f, 0.3f));

                }
            }

            if (owner == OWNER.ENEMY)
            {
                Health_Max = (int)(GameManager.instance.TotalEnemyHP * UnityEngine.Random.Range(0.4f, 0.55f));
                Health = Health_Max;

                if (Card_ID == CardManager.ALL_CARDS.HEPHAISTOS_LVL_3)
                {
                    Damage = (int)(GameManager.instance.TotalEnemyATK * UnityEngine.Random.Range(0.2f, 0.3f));
                }
            }
        }

        //heirloom card
        int thisCardIDLevel0Version = Card_ID_by_INT - this.Level;
        Debug.Log("thisCardIDLevel0Version: " + thisCardIDLevel0Version);
        // The level-0 ID is this ID minus Level; for example, a level-2 card with ID 42 looks up
        // 40. This assumes a card's levels sit at consecutive enum values.
        if (PlayerManager.instance.Heirloom_CardID_PatronID.ContainsKey(thisCardIDLevel0Version))
        {

            if (OwnerPlayfaID == PlayerManager.instance.Heirloom_CardID_PatronID[thisCardIDLevel0Version])
            {
                // A matching patron gets twice the raw sheet values, replacing the sheet and
                // Hephaistos numbers. 45 health and 9 damage become 90 and 18.
                Health_Max = Mathf.RoundToInt(DataRow._Health_max * paragonCardHeirloomMultiplier);
                Health = Health_Max;

                Damage = Mathf.RoundToInt(DataRow._Damage * paragonCardHeirloomMultiplier);

                Background_img.sprite = HeirloomCardBack;

                // PatronName is filled whether or not this card's owner is the patron, whenever a
                // display name exists.
                if (PlayerManager.instance.Heirloom_CardID_DisplayName.ContainsKey(thisCardIDLevel0Version))
                    PatronName = PlayerManager.instance.Heirloom_CardID_DisplayName[thisCardIDLevel0Version];

            }
            else
            {
                if (PlayerManager.instance.Heirloom_CardID_DisplayName.ContainsKey(thisCardIDLevel0Version))
                    PatronName = PlayerManager.instance.Heirloom_CardID_DisplayName[thisCardIDLevel0Version];
            }

        }




        //Max Health with paragon bonus
        if (PlayfabManager.instance != null)
        {
            // Paragon scaling runs only while PlayfabManager.instance exists. The multiplier is
            // level × ParagonCardMultiplier + 1; level 5 with a 0.02 bonus gives 1.1.
            if (Owner == OWNER.PLAYER)
            {
                if (OwnerPlayfaID == PlayfabManager.instance.PlayfabID)
                {

                    // The local player's own cards use PlayerManager's ParagonLevel; 88 health at
                    // multiplier 1.1 becomes 97 after rounding.
                    Health_Max = Mathf.RoundToInt(Health_Max * (PlayerManager.instance.ParagonLevel * paragonCardBonus + 1));
                    Health = Health_Max;

                    Damage = Mathf.RoundToInt(Damage * (PlayerManager.instance.ParagonLevel * paragonCardBonus + 1));
                }
                else
                {

                    // Player-side cards owned by another Playfab ID use the per-card paragon
                    // field, which stays 0 unless set, giving multiplier 1.
                    Health_Max = Mathf.RoundToInt(Health_Max * (ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer * paragonCardBonus + 1));
                    Health = Health_Max;

                    Damage = Mathf.RoundToInt(Damage * (ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer * paragonCardBonus + 1));
                }
            }
            else
            {

                // Enemy cards use GameManager's EnemyParagonLevel, whatever their OwnerPlayfaID.
                Health_Max = Mathf.RoundToInt(Health_Max * (GameManager.instance.EnemyParagonLevel * paragonCardBonus + 1));
                Health = Health_Max;

                Damage = Mathf.RoundToInt(Damage * (GameManager.instance.EnemyParagonLevel * paragonCardBonus + 1));

            }
        }
    }

    /// <summary>
    /// Hands the card to GameManager.CardSelected; what selection means is decided there.
    /// </summary>
    public void SelectButtonClicked()
    {
        Debug.Log("VYBRAL SI KARTU!!!!!");
        GameManager.instance.CardSelected(this);
    }

    /// <summary>
    /// Hands the card to GameManager.SelectHandClicked.
    /// </summary>
    public void SelectHandButtonClicked()
    {

        GameManager.instance.SelectHandClicked(this);
    }

	/// <summary>
	/// Queues the ability for casting only when it exists, the counter has reached 0, it was not
	/// used this turn and it is not already queued. Queuing shows the tick and disables the button;
	/// other cases only log.
	/// </summary>
	public void AbilityButtonClicked()
	{
        
        if (Ability_ID != CardManager.ABILITY_ID.NONE)
        {
            if (AbilityCounter <= 0)
            {

                if (!AbilityUsedThisTurn)
                {
                    if (!QueuedToCastAbility)
                    {
                        Ability_image_ok.gameObject.SetActive(true);
                        QueuedToCastAbility = true;

                        Ability_button.interactable = false;
                    }
                    else
                    {
                        Debug.Log("QueuedToCastAbility je true");
                    }
                }
                else
                {
                    Debug.Log("AbilityUsedThisTurn: " + AbilityUsedThisTurn);
                }
            }
            else
            {
                Debug.Log("AbilityCounter je vetsi nez 0: " + AbilityCounter);
            }

        }
        else
        {
            Debug.Log("AbilityCounter je NONE: " + Ability_ID);
        }
	}

    /// <summary>
    /// Does nothing unless a cast is queued. After GameManager runs the ability, the card is marked
    /// used this turn. The queue flag and counter are left for other code to reset.
    /// </summary>
    public void ActivateAbility()
    {
        if (QueuedToCastAbility)
        {
            GameManager.instance.ActivateAbility(this);
            AbilityUsedThisTurn = true;
        }
    }

    //pouziva se u karty co si zvysi abilku o cooldown dokonceni
    public void ResetCooldown()
    {
        // Restarts the full cooldown only for a card that used its ability this turn, and clears
        // that mark.
        if (AbilityUsedThisTurn)
        {
            AbilityCounter = AbilityCounter_Max;
            AbilityUsedThisTurn = false;
        }
    }


    /// <summary>
    /// Opens the info panel for this card, passing whether the upgrade canvas is currently enabled.
    /// </summary>
    public void ShowCardClicked()
    {

        CardManager.instance.ShowCardInfo(this, GUIManager.instance.UpgradeCanvasEnabled);

    }

    /// <summary>
    /// Advances to the next ID, which through Card_ID_by_INT reruns SetupCard with the next row.
    /// Level 3 cards stay as they are.
    /// </summary>
    public void LevelUp()
    {
        if (Level < 3)
        {
            Card_ID_by_INT = Card_ID_by_INT + 1; 
        }
    }

    /// <summary>
    /// Splashes damage to this card's neighbours along Tank–1–2–3 on its own side, e.g. hitting
    /// Card_2 also hits Card_1 and Card_3. Each splash needs the neighbour present and the opposing
    /// slot facing this card occupied. ignoreCerberusAbility stops further splashing, but attacker
    /// modifiers and shields still apply.
    /// </summary>
    void TakeHealthToAdjectedCards(int amount)
    {
        if (Owner == OWNER.PLAYER)
        {
            if (this == GameManager.instance.Card_Tank)
            {
                if (GameManager.instance.Card_1 != null && GameManager.instance.Card_Tank_Enemy != null)
                {
                    GameManager.instance.Card_1.TakeHealth(amount, false, true);
                }
            }
            else if (this == GameManager.instance.Card_1)
            {
                if (GameManager.instance.Card_Tank != null && GameManager.instance.Card_1_Enemy != null)
                {
                    GameManager.instance.Card_Tank.TakeHealth(amount, false, true);
                }
                if (GameManager.instance.Card_2 != null && GameManager.instance.Card_1_Enemy != null)
                {
                    GameManager.instance.Card_2.TakeHealth(amount, false, true);
                }
            }
            else if (this == GameManager.instance.Card_2)
            {
                if (GameManager.instance.Card_1 != null && GameManager.instance.Card_2_Enemy != null)
                {
                    GameManager.instance.Card_1.TakeHealth(amount, false, true);
                }
                if (GameManager.instance.Card_3 != null && GameManager.instance.Card_2_Enemy != null)
                {
                    GameManager.instance.Card_3.TakeHealth(amount, false, true);
                }
            }
            else if (this == GameManager.instance.Card_3)
            {
                if (GameManager.instance.Card_2 != null && GameManager.instance.Card_3_Enemy != null)
                {
                    GameManager.instance.Card_2.TakeHealth(amount, false, true);
                }
            }
        }

        // Enemy side mirrors the player side, checking the player's slot facing this card.
        if (Owner == OWNER.ENEMY)
        {
            if (this == GameManager.instance.Card_Tank_Enemy)
            {
                if (GameManager.instance.Card_1_Enemy != null && GameManager.instance.Card_Tank != null)
                {
                    GameManager.instance.Card_1_Enemy.TakeHealth(amount, false, true);
                }
            }
            else if (this == GameManager.instance.Card_1_Enemy)
            {
                if (GameManager.instance.Card_Tank_Enemy != null && GameManager.instance.Card_1 != null)
                {
                    GameManager.instance.Card_Tank_Enemy.TakeHealth(amount, false, true);
                }
                if (GameManager.instance.Card_2_Enemy != null && GameManager.instance.Card_1 != null)
                {
                    GameManager.instance.Card_2_Enemy.TakeHealth(amount, false, true);
                }
            }
            else if (this == GameManager.instance.Card_2_Enemy)
            {
                if (GameManager.instance.Card_1_Enemy != null && GameManager.instance.Card_2 != null)
                {
                    GameManager.instance.Card_1_Enemy.TakeHealth(amount, false, true);
                }
                if (GameManager.instance.Card_3_Enemy != null && GameManager.instance.Card_2 != null)
                {
                    GameManager.instance.Card_3_Enemy.TakeHealth(amount, false, true);
                }
            }
            else if (this == GameManager.instance.Card_3_Enemy)
            {
                if (GameManager.instance.Card_2_Enemy != null && GameManager.instance.Card_3 != null)
                {
                    GameManager.instance.Card_2_Enemy.TakeHealth(amount, false, true);
                }
            }
        }
    }
}
