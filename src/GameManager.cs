using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle: four places a side (tank, 1, 2, 3 and the enemy's), spawned from the card prefab.
/// A dead card's place becomes null, so the other cards stop hearing about it.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager _instance;
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    public GameObject CardPrefab;

    public Card Card_Tank;
    public Card Card_1;
    public Card Card_2;
    public Card Card_3;
    public Card Card_Tank_Enemy;
    public Card Card_1_Enemy;
    public Card Card_2_Enemy;
    public Card Card_3_Enemy;

    public Card CardWhichIsAttacking;
    public Card SelectedCard;

    public int TotalPlayerHP;
    public int TotalPlayerATK;
    public int TotalEnemyHP;
    public int TotalEnemyATK;

    public int EnemyParagonLevel;
    /// <summary>
    /// Below 0 outside a paragon fight.
    /// </summary>
    public int PlayerInFightParagonLevel = -1;

    /// <summary>
    /// A card from the prefab under parent, set up in the order Card needs: owner, owner id,
    /// paragon level, then the id (which runs SetupCard). The flags show its select-hand and select
    /// buttons.
    /// </summary>
    public Card SpawnCardOnPosition(int cardID, Card.OWNER owner, string ownerPlayfabID, int paragonLevel, Vector3 position, GameObject parent, bool selectHandButton, bool selectButton, float scale)
    {
        GameObject cardGO = (GameObject)Instantiate(CardPrefab, position, new Quaternion());
        cardGO.transform.SetParent(parent.transform);
        cardGO.transform.localScale = new Vector3(scale, scale, 1);
        Card card = cardGO.GetComponent<Card>();
        card.Owner = owner;
        card.OwnerPlayfaID = ownerPlayfabID;
        card.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer = paragonLevel;
        card.Card_ID_by_INT = cardID;
        card.SelectHand_button.gameObject.SetActive(selectHandButton);
        card.Select_button.gameObject.SetActive(selectButton);
        return card;
    }

    /// <summary>
    /// The crusade stage being fought (GuildManager.CrusadeLevelClicked); 0 in the campaign.
    /// </summary>
    public int CrusadeStage;
    public bool Fighting;
    public int PlayerCasualties;
    List<Card> cards = new List<Card>();
    List<Card> playerReserve = new List<Card>();
    List<Card> enemyReserve = new List<Card>();
    List<Card> fallen = new List<Card>();

    /// <summary>
    /// Both decks are spawned on the battle screen: the first four of each into the slots, the rest
    /// wait in reserve (on screen, so their Start has run before they come in). The campaign's enemies have paragon level 0, a crusade stage's the stage.
    /// </summary>
    public void StartNewBattle()
    {
        EnemyParagonLevel = CrusadeStage;
        PlayerInFightParagonLevel = -1;
        PlayerCasualties = 0;
        SelectedCard = null;
        Fighting = true;
        SpawnSide(true);
        SpawnSide(false);
        Debug.Log("GameManager - StartNewBattle: " + PlayerManager.instance.PlayerCards_Deck.Count + " against " + PlayerManager.instance.EnemyCards_Deck.Count + " cards");
    }

    void SpawnSide(bool player)
    {
        List<int> deck = player ? PlayerManager.instance.PlayerCards_Deck : PlayerManager.instance.EnemyCards_Deck;
        List<Card> reserve = player ? playerReserve : enemyReserve;
        List<Card> side = new List<Card>();
        foreach (int id in deck)
        {
            Card c = player ? SpawnCardOnPosition(id, Card.OWNER.PLAYER, PlayfabManager.instance.PlayfabID, PlayerManager.instance.ParagonLevel, Vector3.zero, MapManager.instance.Canvas_Battle, true, false, 1f)
                : SpawnCardOnPosition(id, Card.OWNER.ENEMY, "NPC", EnemyParagonLevel, Vector3.zero, MapManager.instance.Canvas_Battle, true, false, 1f);
            c.transform.localPosition = new Vector3(110 * side.Count, player ? -240 : 240, 0);
            side.Add(c);
        }
        cards.AddRange(side);
        reserve.AddRange(side);
        int hp = 0;
        int atk = 0;
        foreach (Card c in side)
        {
            hp += c.Health_Max;
            atk += c.Damage;
        }
        if (player)
        {
            TotalPlayerHP = hp;
            TotalPlayerATK = atk;
        }
        else
        {
            TotalEnemyHP = hp;
            TotalEnemyATK = atk;
        }
        // Hephaistos takes its stats from the totals.
        foreach (Card c in side)
            c.SetupCard();
        for (int i = 0; i < 4; i++)
            Put(player, i, FromReserve(player, i));
    }

    Card FromReserve(bool player, int slot)
    {
        List<Card> reserve = player ? playerReserve : enemyReserve;
        if (reserve.Count == 0)
            return null;
        Card c = reserve[0];
        reserve.RemoveAt(0);
        Show(c, player, slot);
        return c;
    }

    void Show(Card c, bool player, int slot)
    {
        c.gameObject.SetActive(true);
        c.transform.localPosition = new Vector3(110 * slot, player ? -120 : 120, 0);
    }

    Card[] Side(bool player)
    {
        return player ? new[] { Card_Tank, Card_1, Card_2, Card_3 } : new[] { Card_Tank_Enemy, Card_1_Enemy, Card_2_Enemy, Card_3_Enemy };
    }

    /// <summary>
    /// The cards in a side's places, tank first; empty places are left out.
    /// </summary>
    List<Card> OnField(bool player)
    {
        List<Card> list = new List<Card>();
        foreach (Card c in Side(player))
        {
            if (c != null)
                list.Add(c);
        }
        return list;
    }

    Card Slot(int i)
    {
        return Side(i < 4)[i % 4];
    }

    void Put(bool player, int slot, Card c)
    {
        switch (slot + (player ? 0 : 4))
        {
            case 0: Card_Tank = c; break;
            case 1: Card_1 = c; break;
            case 2: Card_2 = c; break;
            case 3: Card_3 = c; break;
            case 4: Card_Tank_Enemy = c; break;
            case 5: Card_1_Enemy = c; break;
            case 6: Card_2_Enemy = c; break;
            case 7: Card_3_Enemy = c; break;
        }
    }

    /// <summary>
    /// Whom a card hits: a taunting card of the other side first, else the card facing it, else
    /// the first card the other side has.
    /// </summary>
    Card Target(Card attacker)
    {
        bool player = attacker.Owner == Card.OWNER.PLAYER;
        Card[] foes = Side(!player);
        foreach (Card f in foes)
        {
            if (f != null && f.Taunt)
                return f;
        }
        int lane = Array.IndexOf(Side(player), attacker);
        if (lane >= 0 && foes[lane] != null)
            return foes[lane];
        foreach (Card f in foes)
        {
            if (f != null)
                return f;
        }
        return null;
    }

    /// <summary>
    /// A one-card ability's target: the card the player selected on that side, else the card the
    /// caster would hit, or the caster itself for a friendly one.
    /// </summary>
    Card Aim(Card caster, bool foe)
    {
        bool player = caster.Owner == Card.OWNER.PLAYER;
        if (player && SelectedCard != null && Array.IndexOf(Side(player != foe), SelectedCard) >= 0)
            return SelectedCard;
        return foe ? Target(caster) : caster;
    }

    /// <summary>
    /// The battle screen's end-turn button: queued abilities are cast (the enemy casts each one
    /// that is ready), every card hits once, the player's side first, then cooldowns count down.
    /// </summary>
    public void EndTurnClicked()
    {
        if (!Fighting || IsInvoking("Finish") || GUIManager.instance.UI_LastStandPanel.activeSelf)
            return;
        for (int i = 4; i < 8; i++)
        {
            Card c = Slot(i);
            if (c != null && c.Ability_ID != CardManager.ABILITY_ID.NONE && c.AbilityCounter <= 0 && !c.AbilityUsedThisTurn)
                c.QueuedToCastAbility = true;
        }
        for (int i = 0; i < 8; i++)
        {
            Card c = Slot(i);
            if (c != null)
                c.ActivateAbility();
        }
        for (int i = 0; i < 8; i++)
        {
            Card c = Slot(i);
            Card t = c == null ? null : Target(c);
            if (t != null)
            {
                CardWhichIsAttacking = c;
                t.TakeHealth(c.Damage);
            }
        }
        for (int i = 0; i < 8; i++)
        {
            Card c = Slot(i);
            if (c == null)
                continue;
            if (c.AbilityUsedThisTurn)
                c.ResetCooldown();
            else if (c.AbilityCounter > 0)
                c.AbilityCounter--;
        }
    }

    /// <summary>
    /// A card's select button; in the evolution chamber it adds the card there.
    /// </summary>
    public void CardSelected(Card card)
    {
        SelectedCard = card;
        GUIManager.instance.CardSelectedToBeAddedToEvolution(card.Card_ID);
    }

    /// <summary>
    /// A battle card's select button: the target of the player's next one-card ability.
    /// </summary>
    public void SelectHandClicked(Card card)
    {
        SelectedCard = card;
    }

    /// <summary>
    /// Casts the card's ability with its Ability_Power; the caster counts as the attacker.
    /// </summary>
    public void ActivateAbility(Card card)
    {
        Debug.Log("GameManager - ActivateAbility: " + card.Ability_ID);
        card.QueuedToCastAbility = false;
        CardWhichIsAttacking = card;
        bool player = card.Owner == Card.OWNER.PLAYER;
        int p = card.Ability_Power;
        List<Card> foes = OnField(!player);
        List<Card> friends = OnField(player);
        Card foe = Aim(card, true);
        Card friend = Aim(card, false);
        int empty = Array.IndexOf(Side(player), null);
        switch (card.Ability_ID)
        {
            case CardManager.ABILITY_ID.MASS_DMG:
                foreach (Card c in foes)
                    c.TakeHealth(p);
                break;
            case CardManager.ABILITY_ID.DIRECT_DMG:
                if (foe != null) foe.TakeHealth(p);
                break;
            case CardManager.ABILITY_ID.RANDOM_DMG:
                if (foes.Count > 0) foes[UnityEngine.Random.Range(0, foes.Count)].TakeHealth(p);
                break;
            case CardManager.ABILITY_ID.LOWEST_HP_DMG:
                if (foes.Count > 0)
                {
                    // The first of the lowest, in place order.
                    Card lowest = foes[0];
                    foreach (Card c in foes)
                    {
                        if (c.Health < lowest.Health)
                            lowest = c;
                    }
                    lowest.TakeHealth(p);
                }
                break;
            case CardManager.ABILITY_ID.HALVE_HEALTH:
                if (foe != null) foe.TakeHealth(foe.Health / 2);
                break;
            case CardManager.ABILITY_ID.INSTAKILL:
                if (foe != null) foe.Execute();
                break;
            case CardManager.ABILITY_ID.WEAKNESS:
                if (foe != null) foe.LowerDamage(p);
                break;
            case CardManager.ABILITY_ID.MASS_WEAKNESS:
                foreach (Card c in foes)
                    c.LowerDamage(p);
                break;
            case CardManager.ABILITY_ID.MASS_SLOW:
                foreach (Card c in foes)
                    c.IncreaseActiveAbilityCooldown(p);
                break;
            case CardManager.ABILITY_ID.HEAL:
                friend.AddHealth(p);
                break;
            case CardManager.ABILITY_ID.MASS_HEAL:
                foreach (Card c in friends)
                    c.AddHealth(p);
                break;
            case CardManager.ABILITY_ID.MIGHT:
                friend.IncreaseDamage(p);
                break;
            case CardManager.ABILITY_ID.MASS_MIGHT:
                foreach (Card c in friends)
                    c.IncreaseDamage(p);
                break;
            case CardManager.ABILITY_ID.RANDOM_MIGHT:
                friends[UnityEngine.Random.Range(0, friends.Count)].IncreaseDamage(p);
                break;
            case CardManager.ABILITY_ID.DEATHKNIGHT_SIPHON:
            case CardManager.ABILITY_ID.BUTCHER_CONSUME:
                if (foe != null)
                {
                    foe.TakeHealth(p);
                    card.AddHealth(p);
                }
                break;
            case CardManager.ABILITY_ID.HEPHAISTOS_BUFF:
                // As a dying Scarlet buffs her side: more max health, a heal and more damage.
                foreach (Card c in friends)
                {
                    c.Health_Max += p;
                    c.AddHealth(p);
                    c.IncreaseDamage(p);
                }
                break;
            case CardManager.ABILITY_ID.SACRAFICE:
                card.Sacrafice();
                card.Execute();
                foreach (Card c in friends)
                {
                    if (c != card)
                        c.AddHealth(p);
                }
                break;
            case CardManager.ABILITY_ID.RESSURECT:
                Card back = null;
                for (int i = fallen.Count - 1; i >= 0; i--)
                {
                    if (fallen[i].Owner == card.Owner)
                    {
                        back = fallen[i];
                        break;
                    }
                }
                if (back != null && empty >= 0)
                {
                    fallen.Remove(back);
                    back.Card_ID = back.Card_ID;
                    Show(back, player, empty);
                    Put(player, empty, back);
                    back.RessurectEffect();
                }
                break;
            case CardManager.ABILITY_ID.PHOENIX_SPAWN:
            case CardManager.ABILITY_ID.REPLICATE:
                if (empty >= 0)
                {
                    int id = card.Ability_ID == CardManager.ABILITY_ID.REPLICATE ? card.Card_ID_by_INT : card.Card_ID_by_INT - card.Level;
                    Card c = SpawnCardOnPosition(id, card.Owner, card.OwnerPlayfaID, card.ParagonLevelThatCardShouldBeAccordingToAcquiredDataAboutPlayer, Vector3.zero, MapManager.instance.Canvas_Battle, true, false, 1f);
                    cards.Add(c);
                    Show(c, player, empty);
                    Put(player, empty, c);
                }
                break;
        }
    }

    /// <summary>
    /// The slot empties and the next reserve card takes it; a side with none left ends the battle
    /// on the next frame.
    /// </summary>
    public void CardIsDead(Card card)
    {
        bool player = card.Owner == Card.OWNER.PLAYER;
        int slot = Array.IndexOf(Side(player), card);
        if (slot < 0)
            return;
        card.gameObject.SetActive(false);
        fallen.Add(card);
        if (player)
            PlayerCasualties++;
        Put(player, slot, FromReserve(player, slot));
        if (OnField(player).Count == 0 && !IsInvoking("Finish"))
            Invoke("Finish", 0f);
    }

    /// <summary>
    /// A won battle within the difficulty's casualty limit (Nightmare 3, Hell 1) pays the level's
    /// rewards or raises the crusade; a lost one offers the last stand.
    /// </summary>
    void Finish()
    {
        if (!Fighting)
            return;
        if (OnField(false).Count > 0)
        {
            GUIManager.instance.UpdateLastStandGemButton();
            GUIManager.instance.UI_LastStandPanel.SetActive(true);
            return;
        }
        int diff = MapManager.instance.DiffChosen;
        int stage = CrusadeStage;
        End();
        if (PlayerCasualties > (diff == 3 ? 1 : diff == 2 ? 3 : int.MaxValue))
        {
            Debug.Log("GameManager - too many casualties: " + PlayerCasualties);
        }
        else if (stage > 0)
        {
            PlayerManager.instance.CrusadeReached = stage;
            PlayfabManager.instance.SaveMyCrusadeLevelToGuildSharedGroup();
            GuildManager.instance.RefreshCrusadeStages();
        }
        else
        {
            MapManager.instance.AwardFinishedLevelAwards();
        }
    }

    /// <summary>
    /// The battle's cards go and the screen it was started from (map or guild) comes back.
    /// </summary>
    void End()
    {
        foreach (Card c in cards)
            Destroy(c.gameObject);
        cards.Clear();
        playerReserve.Clear();
        enemyReserve.Clear();
        fallen.Clear();
        for (int i = 0; i < 8; i++)
            Put(i < 4, i % 4, null);
        Fighting = false;
        SelectedCard = null;
        MapManager.instance.Canvas_Battle.SetActive(false);
        (CrusadeStage > 0 ? GuildManager.instance.Guild_Canvas : MapManager.instance.Canvas_Map).SetActive(true);
        CrusadeStage = 0;
    }

    /// <summary>
    /// The last stand: bought, the player's deck takes the field again; declined, the battle ends
    /// without reward.
    /// </summary>
    public void LastStandSuccessful(bool success)
    {
        Debug.Log("GameManager - LastStandSuccessful: " + success);
        GUIManager.instance.UI_LastStandPanel.SetActive(false);
        if (success)
            SpawnSide(true);
        else
            End();
    }

    /// <summary>
    /// The sign-in track moves on one day, starting over after its last button; the next day's
    /// reward waits for the next game day.
    /// </summary>
    public void SignupRewardCollected()
    {
        PlayerManager.instance.Signup_Day++;
        if (PlayerManager.instance.Signup_Day >= GUIManager.instance.SignupButtons.Count)
            PlayerManager.instance.Signup_Day = 0;
        PlayerManager.instance.IsCollectable_Singup_Day = false;
        GUIManager.instance.RefreshSignupButtons();
        GUIManager.instance.SignUp_Important_GO.SetActive(false);
    }
}
