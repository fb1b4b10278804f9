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

    public void StartNewBattle()
    {
        Debug.Log("GameManager - StartNewBattle: enemy deck " + PlayerManager.instance.EnemyCards_Deck.Count + " cards");
    }

    /// <summary>
    /// A card's select button; in the evolution chamber it adds the card there.
    /// </summary>
    public void CardSelected(Card card)
    {
        SelectedCard = card;
        GUIManager.instance.CardSelectedToBeAddedToEvolution(card.Card_ID);
    }

    public void SelectHandClicked(Card card)
    {
        SelectedCard = card;
    }

    public void ActivateAbility(Card card)
    {
        Debug.Log("GameManager - ActivateAbility: " + card.Ability_ID);
        card.QueuedToCastAbility = false;
    }

    public void CardIsDead(Card card)
    {
        if (Card_Tank == card) Card_Tank = null;
        if (Card_1 == card) Card_1 = null;
        if (Card_2 == card) Card_2 = null;
        if (Card_3 == card) Card_3 = null;
        if (Card_Tank_Enemy == card) Card_Tank_Enemy = null;
        if (Card_1_Enemy == card) Card_1_Enemy = null;
        if (Card_2_Enemy == card) Card_2_Enemy = null;
        if (Card_3_Enemy == card) Card_3_Enemy = null;
    }

    public void LastStandSuccessful(bool success)
    {
        Debug.Log("GameManager - LastStandSuccessful: " + success);
        GUIManager.instance.UI_LastStandPanel.SetActive(false);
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
