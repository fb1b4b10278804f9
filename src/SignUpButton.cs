/*
 * A single day's button in a sign-up reward row. RefreshButton compares the player's Signup_Day
 * with Button_DayNumber to pick a state, and the State setter turns that state into the check
 * image and the button's interactability. Clicking a ready button on a collectable day grants the
 * configured Reward and queues a matching GUIManager effect. It then shows the rewards, reports
 * the collection to GameManager, refreshes the button and removes the highlight particle. The
 * particle is created at most once while spawnedSelectionParticle still holds it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignUpButton : MonoBehaviour
{
    public Button Button;
    public Image Ok_Image;
    public GameObject SelectionParticlePrefab;
    GameObject spawnedSelectionParticle;

    /// <summary>
    /// Backing field for State; assign through State so the image and button are updated with it.
    /// </summary>
    SIGNUP_BUTTON_STATE state;

    public SINGUP_REWARD Reward;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RewardAmount;

    /// <summary>
    /// The button for day N is ready when Signup_Day equals N - 1.
    /// </summary>
    public int Button_DayNumber;

    public SIGNUP_BUTTON_STATE State
    {
        get { return state; }
        set
        {
            state = value;

            switch (state)
            {
                case SIGNUP_BUTTON_STATE.ALREADY_COLLECTED:
                    Ok_Image.gameObject.SetActive(true);
                    Button.interactable = false;
                    break;

                case SIGNUP_BUTTON_STATE.READY_TO_BE_COLLECTED:

                    // A ready button whose day is not collectable yet looks the same as a
                    // collected one: check image shown, button disabled.
                    if (PlayerManager.instance.IsCollectable_Singup_Day)
                    {
                        Ok_Image.gameObject.SetActive(false);
                        Button.interactable = true;
                    }
                    else
                    {
                        Ok_Image.gameObject.SetActive(true);
                        Button.interactable = false;
                    }
                    break;

                case SIGNUP_BUTTON_STATE.YET_TO_BE_COLLECTED:
                    Ok_Image.gameObject.SetActive(false);
                    Button.interactable = false;
                    break;
            }
        }
    }

    public enum SIGNUP_BUTTON_STATE
    {
        YET_TO_BE_COLLECTED = 0,
        ALREADY_COLLECTED = 1,
        READY_TO_BE_COLLECTED = 2,
    }


    public enum SINGUP_REWARD
    {
        GOLD = 0,
        GEMS = 1,
        CARD_RARE = 2,
        CARD_EPIC = 3,
        CARD_LEGENDARY = 4,
        TICKET = 5,
        DUST =6,
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RefreshButton()
    {
        // Worked example: with Signup_Day 2, Signup_Day + 1 is 3, so the day-3 button is ready,
        // lower days are collected and higher days are not yet collected.
        if (PlayerManager.instance.Signup_Day + 1 == Button_DayNumber)
        {
            State = SIGNUP_BUTTON_STATE.READY_TO_BE_COLLECTED;
            
            // The highlight particle appears only when the ready day can actually be claimed now.
            if (PlayerManager.instance.IsCollectable_Singup_Day)
                SpawnSelectionParticle();
        }
        else 
        if (PlayerManager.instance.Signup_Day + 1 > Button_DayNumber)
        {
            State = SIGNUP_BUTTON_STATE.ALREADY_COLLECTED;
        }
        else
        if (PlayerManager.instance.Signup_Day + 1 < Button_DayNumber)
        {
            State = SIGNUP_BUTTON_STATE.YET_TO_BE_COLLECTED;
        }
    }


    public void ButtonSignUpClicked()
    {
        // Both the stored state and the collectable flag are checked again, so a click on a button
        // whose state is stale grants nothing.
        if(State == SIGNUP_BUTTON_STATE.READY_TO_BE_COLLECTED && PlayerManager.instance.IsCollectable_Singup_Day)
        {
            // AddEffect takes each amount in its own position, with gems first, dust third,
            // tickets fourth and gold fifth. The card goes last and is NONE when no card is given.
            switch (Reward)
            {
                case SINGUP_REWARD.GOLD:
                    PlayerManager.instance.AddGold(RewardAmount);
                    GUIManager.instance.AddEffect(0, 0, 0, 0, RewardAmount, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                    break;
                case SINGUP_REWARD.GEMS:
                    PlayerManager.instance.AddGems(RewardAmount);
                    GUIManager.instance.AddEffect(RewardAmount, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                    break;
                case SINGUP_REWARD.DUST:
                    PlayerManager.instance.AddDust(RewardAmount);
                    GUIManager.instance.AddEffect(0, 0, RewardAmount, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                    break;
                
                case SINGUP_REWARD.TICKET:
                    PlayerManager.instance.AddTicket(RewardAmount);
                    GUIManager.instance.AddEffect(0, 0, 0, RewardAmount, 0, 0, 0,0,CardManager.ALL_CARDS.NONE);
                    break;
                
                case SINGUP_REWARD.CARD_RARE:
                    // For the card rewards, RewardAmount is not used. One random card is drawn
                    // from the pool and the returned ID is passed to the effect.
                    CardManager.ALL_CARDS rareCard = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.RARE_ALL, true, true);
                    GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, rareCard);
                    break;

                case SINGUP_REWARD.CARD_EPIC:
                    CardManager.ALL_CARDS epicCard = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.EPIC_ALL, true, true);
                    GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, epicCard);
                    break;

                case SINGUP_REWARD.CARD_LEGENDARY:
                    CardManager.ALL_CARDS legendaryCard = CardManager.instance.AwardRandomCard(CardManager.CARD_POOL.LEGENDARY_ALL, true, true);
                    GUIManager.instance.AddEffect(0, 0, 0, 0, 0, 0, 0, 0, legendaryCard);
                    break;                
            }
            
            GUIManager.instance.ShowRewards();
            // GameManager is told about the collection before RefreshButton, so the button's state
            // is recomputed from the player data as GameManager leaves it.
            GameManager.instance.SignupRewardCollected();
            RefreshButton();
            // The highlight particle is removed once the reward has been claimed.
            Destroy(spawnedSelectionParticle);
        }
    }

    public void SpawnSelectionParticle()
    {        
        // The null check keeps repeated refreshes from stacking more than one particle on the same
        // button.
        if (spawnedSelectionParticle == null)
        {
            spawnedSelectionParticle = (GameObject)Instantiate(SelectionParticlePrefab, gameObject.transform.position, new Quaternion());
            // SetParent keeps the world transform, so scale and local position are reset afterward
            // to center the particle on the button at its own size.
            spawnedSelectionParticle.transform.SetParent(gameObject.transform);
            spawnedSelectionParticle.transform.localScale = new Vector3(1f, 1f, 1f);
            spawnedSelectionParticle.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
            

}
