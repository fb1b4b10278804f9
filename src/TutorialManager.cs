/*
 * Runs a fixed, step-by-step guided tutorial across the game's UI screens, keeping the current
 * step index in tutorialProgress. LaunchTutorial starts the StartTutorial coroutine only if
 * PlayerManager reports the tutorial unfinished. Each step locks one screen's controls, waits
 * briefly, and re-enables the single control the player must press. It then attaches the shared
 * ButtonAction delegate to that control and spawns the step's hint prefab onto a canvas. Pressing
 * the control runs ButtonClicked, which detaches the delegate, destroys the hint and calls Next to
 * unlock every group, advance the counter and start the next step. SkipClicked, wired to each
 * hint's skip button, unlocks everything and removes the hint without advancing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Every public UI reference is dereferenced without a null check by the Enable_ methods and the
/// steps, so all of them must be set before LaunchTutorial runs.
/// </summary>
public class TutorialManager : MonoBehaviour
{

    /// <summary>
    /// Selects both the switch case in StartTutorial and the hint prefab in Tutorials. Starts at 0
    /// and is changed only by Next; for example, after step 35's press it becomes 36, which matches
    /// no case, so the tutorial stops there.
    /// </summary>
    private int tutorialProgress = 0;
    /// <summary>
    /// Hint prefabs indexed by step number, so every index from 0 to 35 must be filled. Each
    /// prefab's first child needs a direct child named SkipTutorial_Button carrying a Button, as
    /// SpawnTutorial requires.
    /// </summary>
    public List<GameObject> Tutorials = new List<GameObject>();
    

    //main menu
    public RectTransform MapLevelContent;
    public GameObject MM_Canvas;
    public Button MM_Level;
    public Button MM_AddGems;
    public Button MM_AddMeat;
    public Button MM_DailyQuests;
    public Button MM_SignInRewards;
    public Button MM_GemRewards;
    public Button MM_EditDeck;
    public Button MM_Draw;
    public Button MM_Train;
    public Button MM_Explore;
    public Button MM_HallOfFame;
    public Button MM_Friends;
    public Button MM_Goodies;
    public Button MM_Social;
    public Button MM_Store;
    public Button MM_AddDust;
    public Button MM_LinkFB;
    //map
    public GameObject Map_Canvas;
    public Button Map_Back;
    public Button Map_Deck;
    public Button Map_Tribute;
    public Button Map_Tribute5X;
    public Button Map_Level1;
    public Button Map_Level2;
    public Button Map_Level3;
    public Button Map_LevelInfo_Back;
    public Button Map_LevelInfo_Battle;
    public Button Map_Easy;
    public Button Map_Nightmare;
    public Button Map_Hell;
    //Battle
    public GameObject Battle_Canvas;
    public Button Battle_EndTurn;
    public Toggle Battle_Speed;
    public Toggle Battle_Auto;
    public Button Battle_Surrender;
    //deck
    public GameObject Deck_Canvas;
    public Button Deck_Back;
    public Button Deck_Disenchant;
    public Button Deck_Disenchant_Now;
    public Button Deck_Cancel;
    public Button Deck_EditDeck;
    public GameObject Deck_Card1;
    public GameObject Deck_Card2;
    public GameObject Deck_AllCards;
    //filter Deck
    public Toggle Filer_Mythical;
    public Toggle Filer_Legendary;
    public Toggle Filer_Epic;
    public Toggle Filer_Rare;
    public Toggle Filer_Uncommon;
    public Toggle Filer_Common;
    //filter Train
    public Toggle Filer_Mythical_Train;
    public Toggle Filer_Legendary_Train;
    public Toggle Filer_Epic_Train;
    public Toggle Filer_Rare_Train;
    public Toggle Filer_Uncommon_Train;
    public Toggle Filer_Common_Train;
    //Info
    public GameObject Info_Canvas;
    public Button Info_Back;
    public Button Info_LevelUp;
    //train
    public GameObject Train_Canvas;
    public Button Train_Back;
    public GameObject Train_AllCards;
    //daily Quests
    public GameObject Daily_Canvas;
    public Button Daily_Back;
    public Button Daily_Explore;
    public Button Daily_Summon;  
    public Button Daily_Train_Claim;  
    //Draw
    public GameObject Draw_Canvas;
    public Button Draw_Ticket;
    public Button Draw_Gems;
    public Button Draw_Gold;
    public Button Draw_1Card;
    public Button Draw_Back;
    //tutorial Object
    private GameObject LastSpawnedTutorial;
    /// <summary>
    /// The current step's click delegate. ButtonClicked removes it by reference, so it must still
    /// hold the same instance that was added. Each step overwrites it only after the previous one
    /// has been removed.
    /// </summary>
    private UnityEngine.Events.UnityAction ButtonAction;
    private static TutorialManager _instance;
    /// <summary>
    /// Lazily looks up and caches the scene's TutorialManager on first access. Yields null if the
    /// scene has none.
    /// </summary>
    public static TutorialManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TutorialManager>();
            }

            return _instance;
        }
    }


    /// <summary>
    /// Covers every main-menu button and also the five deck-screen buttons, so the deck steps (6 to
    /// 9 and 14 to 16) lock the deck screen through this group. Steps then re-enable only their own
    /// target.
    /// </summary>
    void Enable_MM_All(bool enable) {
        MM_Level.interactable = enable;
        MM_AddGems.interactable = enable;
        MM_AddMeat.interactable = enable;
        MM_DailyQuests.interactable = enable;
        MM_SignInRewards.interactable = enable;
        MM_GemRewards.interactable = enable;
        MM_HallOfFame.interactable = enable;
        MM_Friends.interactable = enable;
        MM_EditDeck.interactable = enable;
        MM_Train.interactable = enable;
        MM_Draw.interactable = enable;
        MM_Explore.interactable = enable;
        MM_Goodies.interactable = enable;
        MM_Social.interactable = enable;
        MM_Store.interactable = enable;
        MM_AddDust.interactable = enable;
        MM_LinkFB.interactable = enable;
        Deck_Disenchant.interactable = enable;
        Deck_EditDeck.interactable = enable;
        Deck_Cancel.interactable = enable;
        Deck_Disenchant_Now.interactable = enable;
        Deck_Back.interactable = enable;

    }

    /// <summary>
    /// Covers map navigation, tribute and difficulty buttons but not Map_Level1 to Map_Level3 or
    /// Map_LevelInfo_Battle. The steps set those individually, and neither Next nor SkipClicked
    /// touches them.
    /// </summary>
    void Enable_Map_All(bool enable)
    {
        Map_Back.interactable = enable;
        Map_Deck.interactable = enable;
        Map_Tribute.interactable = enable;
        Map_Tribute5X.interactable = enable;
        Map_LevelInfo_Back.interactable = enable;
        Map_Nightmare.interactable = enable;
        Map_Hell.interactable = enable;
        Map_Easy.interactable = enable;
    }

    /// <summary>
    /// Unlike the other groups, this shows or hides the deck rarity filters with SetActive, so a
    /// disabled filter disappears instead of greying out.
    /// </summary>
    void Enable_Deck_All(bool enable)
    {
        Debug.Log("Nastavuju filtry na  : " + enable.ToString());
        Filer_Epic.gameObject.SetActive(enable);
        Filer_Legendary.gameObject.SetActive(enable);
        Filer_Mythical.gameObject.SetActive(enable);
        Filer_Rare.gameObject.SetActive(enable);
        Filer_Uncommon.gameObject.SetActive(enable);
        Filer_Common.gameObject.SetActive(enable);
    }
    void Enable_Info_All(bool enable) {
        Info_Back.interactable = enable;
        Info_LevelUp.interactable = enable;
    }
    /// <summary>
    /// Train_Back uses interactable, while the train filter toggles are shown or hidden with
    /// SetActive.
    /// </summary>
    void Enable_Train_All(bool enable) {
        Train_Back.interactable = enable;
        Filer_Epic_Train.gameObject.SetActive(enable);
        Filer_Legendary_Train.gameObject.SetActive(enable);
        Filer_Mythical_Train.gameObject.SetActive(enable);
        Filer_Rare_Train.gameObject.SetActive(enable);
        Filer_Uncommon_Train.gameObject.SetActive(enable);
        Filer_Common_Train.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Forces Speed and Auto off on every call, including the unlocking call from Next and
    /// SkipClicked. Finishing any step therefore turns both toggles off, firing their
    /// onValueChanged listeners if their state changes.
    /// </summary>
    void Enable_Battle_All(bool enable) {
        Battle_Speed.interactable = enable;
        Battle_Auto.interactable = enable;
        Battle_Surrender.interactable = enable;
        Battle_Speed.isOn = false;
        Battle_Auto.isOn = false;
    }
    /// <summary>
    /// Daily_Train_Claim is outside this group; step 26 targets it without changing its
    /// interactable state.
    /// </summary>
    void Enable_Daily_All(bool enable) {
        Daily_Back.interactable = enable;
        Daily_Explore.interactable = enable;
        Daily_Summon.interactable = enable;
    }

    /// <summary>
    /// Draw_Gold and Draw_1Card, the targets of steps 29 and 30, are outside this group and keep
    /// whatever state they already have.
    /// </summary>
    void Enable_Draw_All(bool enable)
    {
        Draw_Ticket.interactable = enable;
        Draw_Gems.interactable = enable;
        Draw_Back.interactable = enable;
    }
    /// <summary>
    /// Entry point. When the tutorial is already marked done, only this component is destroyed, not
    /// its GameObject.
    /// </summary>
    public void LaunchTutorial() {
        Debug.Log("tutorial zacina!");
        if (PlayerManager.instance.IsTutorialDone == false)
        {
            StartCoroutine(StartTutorial());
            Debug.Log("jio mel by!");
        }
        else {
            Destroy(this);
        }
    }

    public void ButtonClicked(Button ButtonWhichIsClickedOn)
    {

        // Runs before the null check, so the step's delegate is detached from the pressed button
        // even when the hint was skipped.
        ButtonWhichIsClickedOn.onClick.RemoveListener(ButtonAction);
        // A skipped hint is gone: its button then only detaches the step, and the tutorial ends.
        if (LastSpawnedTutorial == null)
        {
            return;
        }
        // The hint is destroyed before Next so that the next step's SpawnTutorial leaves only one
        // hint on screen.
        Destroy(LastSpawnedTutorial);
        Next();
    }

    /// <summary>
    /// Each case follows the same order: lock a group, wait, re-enable the target, store and attach
    /// ButtonAction, then spawn the hint. During a wait (0.2 s, 0.5 s, or 4 s in step 4), the
    /// screen is locked but shows no hint.
    /// </summary>
    public IEnumerator StartTutorial()
    {
        Debug.Log("reportuju tutorial : " + tutorialProgress);
        // Reported at the start of every run, including the final run with index 36, which shows
        // nothing.
        Analytics.CustomEvent("Tutorial_Progress_v168", new Dictionary<string, object>
        {
            { "TutorialNumber", tutorialProgress}
        });
        // Cases cover 0 to 35 and there is no default case, so any other index only logs and
        // reports.
        switch (tutorialProgress)
        {
            //zobrazuje se strana MM uplne na prvni strane
            case 0:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);
                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_Explore);
                };

                MM_Explore.onClick.AddListener(ButtonAction);
                // MM_Explore is part of the main-menu lock, so it has to be re-enabled after
                // Enable_MM_All(false).
                MM_Explore.interactable = true;
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            //zobrazuje se strana Map uplne na prvni strane
            case 1:
                // The tutorial is marked done as soon as step 1 starts. A later LaunchTutorial
                // call therefore destroys the manager instead of resuming, even though steps 2 to
                // 35 remain.
                PlayerManager.instance.IsTutorialDone = true; // nastavi si tutorial na true
                Enable_Map_All(false);
                yield return new WaitForSeconds(0.2f);
                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Level1);
                };
                
                // Map_Level1 is outside the map lock group, so it stays clickable without being
                // set here.
                Map_Level1.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 2:
                Enable_Map_All(false);
                yield return new WaitForSeconds(0.2f);
                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_LevelInfo_Battle);
                };
                Map_LevelInfo_Battle.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 3:
                Enable_Battle_All(false);
                yield return new WaitForSeconds(0.2f);
                ButtonAction = delegate ()
                {
                    ButtonClicked(Battle_EndTurn);
                };
                Battle_EndTurn.onClick.AddListener(ButtonAction);

                SpawnTutorial(Tutorials[tutorialProgress], Battle_Canvas);
                break;
            case 4:
                Enable_Battle_All(false);
                // Step 4 holds the battle screen locked for 4 seconds before its hint appears.
                yield return new WaitForSeconds(4f);
                ButtonAction = delegate ()
                {
                    ButtonClicked(Battle_EndTurn);
                };
                Battle_EndTurn.onClick.AddListener(ButtonAction);

                SpawnTutorial(Tutorials[tutorialProgress], Battle_Canvas);
                break;
            case 5:
                Enable_Map_All(false);
                yield return new WaitForSeconds(0.5f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Back);
                };
                Map_Back.onClick.AddListener(ButtonAction);
                // Map_Back is in the map lock group, so it must be re-enabled explicitly.
                Map_Back.interactable = true;
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 6:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(Deck_EditDeck);
                };
                Deck_EditDeck.onClick.AddListener(ButtonAction);
                Deck_EditDeck.interactable = true;
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 7:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);

                // GetComponentInChildren returns the first Card found under each holder, and those
                // two cards become the targets.
                var Card1 = Deck_Card1.GetComponentInChildren<Card>();
                var Card2 = Deck_Card2.GetComponentInChildren<Card>();
                
                // Both card buttons advance the tutorial through one delegate, so a press on
                // either removes it from both.
                ButtonAction = delegate ()
                {
                    // Removes the delegate from Card1 here, while ButtonClicked removes it from
                    // Card2. This runs the same way whichever card was pressed.
                    Card1.Select_button.onClick.RemoveListener(ButtonAction);
                    ButtonClicked(Card2.Select_button);
                };
                Card1.Select_button.onClick.AddListener(ButtonAction);
                Card2.Select_button.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 8:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.5f);

                // The target is whichever Card is found first under Deck_AllCards after the 0.5 s
                // wait.
                var Card5 = Deck_AllCards.GetComponentInChildren<Card>();
                
                ButtonAction = delegate ()
                {
                    ButtonClicked(Card5.Select_button);
                };
                Card5.Select_button.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 9:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);

                Deck_Cancel.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Deck_Cancel);
                };
                Deck_Cancel.onClick.AddListener(ButtonAction);

                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 10:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);

                MM_Explore.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_Explore);
                };

                MM_Explore.onClick.AddListener(ButtonAction);

                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 11:
                Enable_Map_All(false);
                yield return new WaitForSeconds(0.2f);

                // Map_Level1 is not reset by the map lock, so it is disabled here to leave
                // Map_Level2 as the only level that leads on.
                Map_Level1.interactable = false;


                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Level2);
                };
                Map_Level2.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 12:
                Enable_Map_All(false);
                yield return new WaitForSeconds(0.2f);

               
                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_LevelInfo_Battle);
                };
                Map_LevelInfo_Battle.onClick.AddListener(ButtonAction);

               
                
                SpawnTutorial(Tutorials[tutorialProgress],Map_Canvas);
                break;
            case 13:
                Enable_Map_All(false);
                yield return new WaitForSeconds(0.2f);
                // Map_Back becomes the only way on, because both earlier levels are turned off.
                Map_Back.interactable = true;
                Map_Level1.interactable = false;
                Map_Level2.interactable = false;

                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Back);
                };
                Map_Back.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 14:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);
                // Re-enables the two levels disabled in steps 11 and 13; neither Next nor
                // SkipClicked would restore them.
                Map_Level1.interactable = true;
                Map_Level2.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Deck_Disenchant);
                };
                Deck_Disenchant.onClick.AddListener(ButtonAction);
                Deck_Disenchant.interactable = true;
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 15:
                Debug.Log("SEM TADY A CEKAM NA TVUJ KLIK!");
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.5f);
                
                // As in step 8, the target is the first Card found under Deck_AllCards after the
                // wait.
                var Card10 = Deck_AllCards.GetComponentInChildren<Card>();
                Debug.Log("Card,id: " + Card10.Card_ID);
                
                ButtonAction = delegate ()
                {
                    ButtonClicked(Card10.Select_button);
                };
                Card10.Select_button.onClick.AddListener(ButtonAction);

                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 16:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);
                
                Deck_Disenchant_Now.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Deck_Disenchant_Now);
                };

                Deck_Disenchant_Now.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 17:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);
                MM_Train.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_Train);
                };
                MM_Train.onClick.AddListener(ButtonAction);

                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 18:
                Enable_Train_All(false);
                yield return new WaitForSeconds(0.5f);
                // Collects every Card under Train_AllCards. The step uses index 2, the third card
                // found, so at least three must exist.
                var Cards = Train_AllCards.GetComponentsInChildren<Card>();

                ButtonAction = delegate ()
                {
                    ButtonClicked(Cards[2].CardInfoHelper_button);
                };

                Cards[2].CardInfoHelper_button.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Train_Canvas);
                break;
            case 19:
                Enable_Info_All(false);
                yield return new WaitForSeconds(0.2f);
                
                // Steps 19, 20 and 21 each require one press of Info_LevelUp, so the player
                // presses it three times, each press with its own hint index.
                Info_LevelUp.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Info_LevelUp);
                };
                Info_LevelUp.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Info_Canvas);
                break;
            case 20:
                Enable_Info_All(false);
                yield return new WaitForSeconds(0.2f);

                Info_LevelUp.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Info_LevelUp);
                };
                Info_LevelUp.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Info_Canvas);
                break;
            case 21:
                Enable_Info_All(false);
                yield return new WaitForSeconds(0.2f);

                Info_LevelUp.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Info_LevelUp);
                };
                Info_LevelUp.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Info_Canvas);
                break;
            case 22:
                Enable_Info_All(false);
                yield return new WaitForSeconds(0.2f);

                // Only Info_Back stays usable, so the info screen can only be left through the
                // tutorial's target.
                Info_Back.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Info_Back);
                };
                Info_Back.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Info_Canvas);
                break;
            case 23:
                Enable_Train_All(false);
                yield return new WaitForSeconds(0.2f);

                Train_Back.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(Train_Back);
                };
                Train_Back.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Train_Canvas);
                break;
            case 24:
                Debug.Log("Enabluju ten goodies panel button ne?");
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);
                MM_Goodies.interactable = true;

             
                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_Goodies);
                };
                MM_Goodies.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;

            case 25:
                Enable_MM_All(false);
                yield return new WaitForSeconds(0.2f);
                MM_DailyQuests.interactable = true;


                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_DailyQuests);
                };
                MM_DailyQuests.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 26:
                Enable_Daily_All(false);
                yield return new WaitForSeconds(0.2f);
                

                ButtonAction = delegate ()
                {
                    ButtonClicked(Daily_Train_Claim);
                };
                Daily_Train_Claim.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Daily_Canvas);
                break;
            case 27:
                Enable_Daily_All(false);
                // Here the target is re-enabled before the wait rather than after it.
                Daily_Back.interactable = true;
                yield return new WaitForSeconds(0.2f);
              

                ButtonAction = delegate ()
                {
                    ButtonClicked(Daily_Back);
                };
                Daily_Back.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Daily_Canvas);
                break;


                //draw
            case 28:
                // Unlike the other steps, this one has no wait, so the lock, listener and hint are
                // all set in the same frame in which Next started the coroutine.
                Enable_MM_All(false);
                MM_Draw.interactable = true;
                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_Draw);
                };
                MM_Draw.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 29:
                Enable_Draw_All(false);
                yield return new WaitForSeconds(0.2f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(Draw_Gold);
                };
                // Draw_Gold is outside the draw lock group, so it needs no re-enabling.
                Draw_Gold.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Draw_Canvas);
                break;
            case 30:
                Enable_Draw_All(false);
                yield return new WaitForSeconds(0.2f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(Draw_1Card);
                };
                Draw_1Card.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Draw_Canvas);
                break;
            case 31:
                Enable_Draw_All(false);
                Draw_Back.interactable = true;
                yield return new WaitForSeconds(0.2f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(Draw_Back);
                };
                Draw_Back.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Draw_Canvas);
                break;



            case 32:
                
                Enable_MM_All(false);
                MM_Explore.interactable = true;
                yield return new WaitForSeconds(0.2f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(MM_Explore);
                };
                MM_Explore.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], MM_Canvas);
                break;
            case 33:
                Enable_Map_All(false);
                // Steps 33 and 34 each require a press of Map_Tribute, one per step index.
                Map_Tribute.interactable = true;
                yield return new WaitForSeconds(0.2f);
          
                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Tribute);
                };
                Map_Tribute.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 34:
                Enable_Map_All(false);
                Map_Tribute.interactable = true;
                yield return new WaitForSeconds(0.2f);

                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Tribute);
                };
                Map_Tribute.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                break;
            case 35:
                Enable_Map_All(false);
                Map_Level3.interactable = true;
                yield return new WaitForSeconds(0.2f);
                
                ButtonAction = delegate ()
                {
                    ButtonClicked(Map_Level3);
                };
                Map_Level3.onClick.AddListener(ButtonAction);
                SpawnTutorial(Tutorials[tutorialProgress], Map_Canvas);
                // Grants 10 gems and shows the reward when step 35's hint appears, before the
                // player presses Map_Level3.
                PlayerManager.instance.AddGems(10);
                // Passes the same 10 as the first argument, with the remaining numeric arguments
                // zero and CardManager.ALL_CARDS.NONE.
                GUIManager.instance.AddEffect(10, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
                GUIManager.instance.ShowRewards();
                break;
        }

    }
    /// <summary>
    /// Within the shown code, this is called only from ButtonClicked after a target press. It
    /// starts a fresh coroutine for the next step; the previous one has already ended at its break.
    /// </summary>
    public void Next() {

        // Every lock group is reopened before the counter advances, so the next step starts from
        // an unlocked screen and then locks only its own group.
        Enable_MM_All(true);
        Enable_Map_All(true);
        Enable_Deck_All(true);
        Enable_Draw_All(true);
        Enable_Train_All(true);
        Enable_Info_All(true);
        Enable_Battle_All(true);
        Enable_Daily_All(true);
        // Counts up by one step, for example from 35 to 36, where no case matches and the tutorial
        // ends with every group unlocked.
        tutorialProgress += 1;
        
        StartCoroutine(StartTutorial());
    }

    /// <summary>
    /// Unlocks the same eight groups as Next, in the same order.
    /// </summary>
    public void SkipClicked() {
        Enable_MM_All(true);
        Enable_Map_All(true);
        Enable_Deck_All(true);
        Enable_Draw_All(true);
        Enable_Train_All(true);
        Enable_Info_All(true);
        Enable_Battle_All(true);
        Enable_Daily_All(true);
        // Skip unlocks everything and removes the hint. It leaves tutorialProgress unchanged; the
        // step's button listener stays until that button is pressed, and ButtonClicked then ends
        // the tutorial there.
        Destroy(LastSpawnedTutorial);
    }

    /// <summary>
    /// Creates one hint for the current step and wires its skip button to SkipClicked.
    /// </summary>
    void SpawnTutorial(GameObject tutorial, GameObject parent)
    {
        LastSpawnedTutorial = Instantiate(tutorial);
        // SetParent keeps the world position by default, and the scale is then reset to 1 because
        // reparenting under a canvas alters local scale.
        LastSpawnedTutorial.transform.SetParent(parent.transform);
        LastSpawnedTutorial.transform.localScale = new Vector3(1, 1, 1);
        // The skip button is looked up by name among the direct children of the prefab's first
        // child. A missing child or button stops the step here, after the hint is already
        // instantiated.
        GameObject Tutorial = LastSpawnedTutorial.transform.GetChild(0).gameObject;
        Debug.Log(Tutorial.name);
        Button Skip = Tutorial.transform.FindChild("SkipTutorial_Button").GetComponent<Button>();
        Debug.Log(Skip.name);
        // This local delegate shadows the ButtonAction field, so wiring the skip button leaves the
        // step's stored delegate unchanged. The listener belongs to this hint instance and is
        // destroyed along with it.
        UnityEngine.Events.UnityAction ButtonAction = delegate ()
        {
            SkipClicked();
        };
        Debug.Log(ButtonAction.ToString());
        Skip.onClick.AddListener(ButtonAction);

    }
}
