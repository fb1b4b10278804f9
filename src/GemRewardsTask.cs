/*
 * Drives one row of a gem-reward task list. It reads the player's progress and claim flags from
 * PlayerManager, shows an enter button, a claim button or a done marker, and pays out gems when
 * the row is claimed. RefreshTaskProgress, run from Start, picks the counter and availability flag
 * for the row's TaskType. It pushes them through the TaskAvailable and ProgressCurrent setters,
 * which handle all button and text visibility. ClaimButtonClicked pays Gems_Obscured through
 * GUIManager and PlayerManager, then clears the matching PlayerManager flag so later refreshes
 * show the task as done.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class GemRewardsTask : MonoBehaviour
{
    /// <summary>
    /// Selects which PlayerManager counter and availability flag a row uses. Neither switch has a
    /// case for the BUY_GEMS, DRAW_USING_TICKETS or CHANGE_NAME members. For those rows
    /// taskAvailable keeps its default false, so ClaimButtonClicked pays nothing.
    /// </summary>
    public enum GEM_REWARD_TASK_TYPE
    {
        LOGIN_REWARD,
        SPEND_GEMS_100,
        SPEND_GEMS_500,
        SPEND_GEMS_1000,
        SPEND_GEMS_5000,
        SPEND_GEMS_20000,
        BUY_GEMS_100,
        BUY_GEMS_500,
        BUY_GEMS_1000,
        BUY_GEMS_5000,
        BUY_GEMS_20000,
        REACH_LEVEL_5,
        REACH_LEVEL_10,
        REACH_LEVEL_15,
        REACH_LEVEL_20,
        REACH_LEVEL_25,
        REACH_LEVEL_30,
        REACH_LEVEL_MAP_5,
        REACH_LEVEL_MAP_10,
        REACH_LEVEL_MAP_20,
        REACH_LEVEL_MAP_40,
        REACH_LEVEL_MAP_60,
        WIN_DUNGEON_1,
        WIN_DUNGEON_10,
        WIN_DUNGEON_30,
        WIN_DUNGEON_100,
        DRAW_USING_TICKETS_1,
        DRAW_USING_TICKETS_10,
        DRAW_USING_TICKETS_30,
        DRAW_USING_TICKETS_100,
        CHANGE_NAME

    }
    /// <summary>
    /// These are toggled by the ProgressCurrent setter and DisplayAsTaskDone, so all of them must
    /// be assigned for those paths to run.
    /// </summary>
    public Button   Claim_Button;
    public Button   Enter_Button;
    public Text     Progress_Text;
    public int      Gems;
    /// <summary>
    /// Used as the claim amount for every task. For LOGIN_REWARD it is set at claim time.
    /// </summary>
    public ObscuredInt   Gems_Obscured;
    /// <summary>
    /// The target for ProgressCurrent: reaching or passing it shows the claim button. The
    /// SPEND_GEMS rows share one counter and differ only by this value and their flag.
    /// </summary>
    public int      ProgressAmountMax;

    public GEM_REWARD_TASK_TYPE TaskType;

    public GameObject TaskDone_Image;

    /// <summary>
    /// Setting false switches the row to its done look at once. Setting true changes no UI and
    /// leaves visibility to the next ProgressCurrent assignment, so callers set this first.
    /// </summary>
    public bool TaskAvailable
    {
        get { return taskAvailable; }
        set {
            taskAvailable = value;
            if (!taskAvailable)
                DisplayAsTaskDone();
        }
    }
    /// <summary>
    /// Defaults to false, so until something sets it, ProgressCurrent only shows max/max and
    /// ClaimButtonClicked does nothing.
    /// </summary>
    private bool taskAvailable;

    /// <summary>
    /// While the task is available, this shows the claim button when the value is at least
    /// ProgressAmountMax and the enter button otherwise, and sets TaskReadyToBeClaimed to match.
    /// The value is not clamped: 120 against a maximum of 100 is stored and shown as "120/100".
    /// </summary>
    public int ProgressCurrent
    {
        get { return progressCurrent; }
        set {
            if (taskAvailable)
            {
                progressCurrent = value;
                if (progressCurrent >= ProgressAmountMax)
                {
                    Enter_Button.gameObject.SetActive(false);
                    Claim_Button.gameObject.SetActive(true);
                    TaskDone_Image.SetActive(false);
                    Progress_Text.gameObject.SetActive(true);
                    TaskReadyToBeClaimed = true;
                }
                else
                {
                    Enter_Button.gameObject.SetActive(true);
                    Claim_Button.gameObject.SetActive(false);
                    TaskDone_Image.SetActive(false);
                    Progress_Text.gameObject.SetActive(true);
                    TaskReadyToBeClaimed = false;
                }
                Progress_Text.text = progressCurrent.ToString() + "/" + ProgressAmountMax.ToString();
            }
            else
            {
                //old tasks
                progressCurrent = ProgressAmountMax;
                // The incoming value is ignored and the text reads max/max, for example "500/500".
                // DisplayAsTaskDone has already hidden Progress_Text by this point.
                Progress_Text.text = progressCurrent.ToString() + "/" + ProgressAmountMax.ToString();
            }
        }
    }
    private int progressCurrent;

    /// <summary>
    /// Mirrors whether the claim button is shown. It is cleared at each refresh and on claim, and
    /// set only by the ProgressCurrent setter.
    /// </summary>
    public bool TaskReadyToBeClaimed;
    
    /// <summary>
    /// Each case assigns TaskAvailable before ProgressCurrent, because the ProgressCurrent setter
    /// reads taskAvailable. Reversing the two would redraw the row with the previous availability.
    /// </summary>
    public void RefreshTaskProgress()
    {
        TaskReadyToBeClaimed = false;
        switch (TaskType)
        {
            case GEM_REWARD_TASK_TYPE.LOGIN_REWARD:
                // The displayed login amount is 10, plus 5 for CrusadeReached 1–7, 10 for 8–14 or
                // 15 for 15 and above, plus 20 with card lord status. For example, CrusadeReached
                // 9 with the status gives 10 + 10 + 20 = 40. ClaimButtonClicked recomputes this
                // total separately, so both must change together.
                int amount = 10;
                int heirloomAmount = 0;
                if (PlayerManager.instance.CrusadeReached >= 1 && PlayerManager.instance.CrusadeReached < 8)
                    amount += 5;
                else if (PlayerManager.instance.CrusadeReached >= 8 && PlayerManager.instance.CrusadeReached < 15)
                    amount += 10;
                else if (PlayerManager.instance.CrusadeReached >= 15)
                    amount += 15;
                if(PlayerManager.instance.IsCardLordStatusActive)
                {
                    amount += 20;
                    heirloomAmount += 20;
                }
                // The heirloom text shows only when the status or ParagonLevel adds to it. Its
                // value is 20 for the status plus ParagonLevel, so the status with ParagonLevel 3
                // gives 23.
                GUIManager.instance.HeirloomDailyReward_Text.gameObject.SetActive(PlayerManager.instance.ParagonLevel > 0 || PlayerManager.instance.IsCardLordStatusActive);
                heirloomAmount += PlayerManager.instance.ParagonLevel;
                GUIManager.instance.HeirloomDailyReward_Text.text = heirloomAmount.ToString();
                GUIManager.instance.LoginReward_GemAmount_Text.text = amount.ToString();
                TaskAvailable = PlayerManager.instance.GemReward_Available_LOGIN_REWARD;
                // Login progress is fixed at 1, so the claim button shows whenever the flag is
                // true and ProgressAmountMax is at most 1.
                ProgressCurrent = 1;
                break;
            case GEM_REWARD_TASK_TYPE.SPEND_GEMS_100:
                TaskAvailable = PlayerManager.instance.GemReward_Available_GEM_SPEND_100;
                // All five spend rows read this one counter, so a single value can make several of
                // them claimable at once.
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_GEM_SPEND;
                break;
            case GEM_REWARD_TASK_TYPE.SPEND_GEMS_500:
                TaskAvailable = PlayerManager.instance.GemReward_Available_GEM_SPEND_500;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_GEM_SPEND;
                break;
            case GEM_REWARD_TASK_TYPE.SPEND_GEMS_1000:
                TaskAvailable = PlayerManager.instance.GemReward_Available_GEM_SPEND_1000;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_GEM_SPEND;
                break;
            case GEM_REWARD_TASK_TYPE.SPEND_GEMS_5000:
                TaskAvailable = PlayerManager.instance.GemReward_Available_GEM_SPEND_5000;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_GEM_SPEND;
                break;
            case GEM_REWARD_TASK_TYPE.SPEND_GEMS_20000:
                TaskAvailable = PlayerManager.instance.GemReward_Available_GEM_SPEND_20000;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_GEM_SPEND;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_5:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_5;
                // Player level is compared directly. Level 12 makes the rows whose maxima are 5
                // and 10 claimable.
                ProgressCurrent = PlayerManager.instance.Level;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_10:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_10;
                ProgressCurrent = PlayerManager.instance.Level;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_15:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_15;
                ProgressCurrent = PlayerManager.instance.Level;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_20:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_20;
                ProgressCurrent = PlayerManager.instance.Level;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_25:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_25;
                ProgressCurrent = PlayerManager.instance.Level;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_30:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_30;
                ProgressCurrent = PlayerManager.instance.Level;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_5:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_5;
                // Progress is MaxMapLevel_reached minus one. With ProgressAmountMax 5, a
                // MaxMapLevel_reached of 6 gives 5/5 and is claimable, while 5 gives 4/5.
                ProgressCurrent = PlayerManager.instance.MaxMapLevel_reached - 1;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_10:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_10;
                ProgressCurrent = PlayerManager.instance.MaxMapLevel_reached - 1;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_20:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_20;
                ProgressCurrent = PlayerManager.instance.MaxMapLevel_reached - 1;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_40:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_40;
                ProgressCurrent = PlayerManager.instance.MaxMapLevel_reached - 1;
                break;
            case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_60:
                TaskAvailable = PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_60;
                ProgressCurrent = PlayerManager.instance.MaxMapLevel_reached - 1;
                break;
            case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_1:
                TaskAvailable = PlayerManager.instance.GemReward_Available_DUNGEON_WIN_1;
                // The dungeon rows share one win counter, as the spend rows do.
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_DUNGEON_WIN;
                break;
            case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_10:
                TaskAvailable = PlayerManager.instance.GemReward_Available_DUNGEON_WIN_10;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_DUNGEON_WIN;
                break;
            case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_30:
                TaskAvailable = PlayerManager.instance.GemReward_Available_DUNGEON_WIN_30;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_DUNGEON_WIN;
                break;
            case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_100:
                TaskAvailable = PlayerManager.instance.GemReward_Available_DUNGEON_WIN_100;
                ProgressCurrent = PlayerManager.instance.GemReward_Progress_DUNGEON_WIN;
                break;

        }
    }
    /// <summary>
    /// Later changes in PlayerManager appear only when RefreshTaskProgress runs again.
    /// </summary>
    void Start()
    {
        RefreshTaskProgress();

    }
    /// <summary>
    /// Leaves only the done image visible. The TaskAvailable setter calls this whenever it receives
    /// false.
    /// </summary>
    void DisplayAsTaskDone()
    {
        TaskDone_Image.SetActive(true);
        Claim_Button.gameObject.SetActive(false);
        Enter_Button.gameObject.SetActive(false);
        Progress_Text.gameObject.SetActive(false);

    }

	// Update is called once per frame
    void Update()
    {

	}
    /// <summary>
    /// Only taskAvailable is checked here, not TaskReadyToBeClaimed or progress.
    /// </summary>
    public void ClaimButtonClicked()
    {
        if(taskAvailable)
        {
            if(TaskType == GEM_REWARD_TASK_TYPE.LOGIN_REWARD)
            {
                // For login, the amount is rebuilt with the same tiers as RefreshTaskProgress: 10,
                // 15, 20 or 25 by CrusadeReached, plus 20 with the status. Other types pay
                // whatever Gems_Obscured already holds.
                Gems_Obscured = 10;
                if (PlayerManager.instance.CrusadeReached >= 1 && PlayerManager.instance.CrusadeReached < 8)
                    Gems_Obscured = 15;
                else if (PlayerManager.instance.CrusadeReached >= 8 && PlayerManager.instance.CrusadeReached < 15)
                    Gems_Obscured = 20;
                else if (PlayerManager.instance.CrusadeReached >= 15)
                    Gems_Obscured = 25;
                if (PlayerManager.instance.IsCardLordStatusActive)
                {
                    Gems_Obscured += 20; 
                }
            }
            // The popup shows the same Gems_Obscured value that AddGems credits just after.
            GUIManager.instance.AddEffect(Gems_Obscured, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();
            TaskReadyToBeClaimed = false;
            PlayerManager.instance.AddGems(Gems_Obscured);
            switch(TaskType)
            {
                case GEM_REWARD_TASK_TYPE.LOGIN_REWARD:
                    // The cloud call is made only when the status or paragon adds something.
                    // ParagonLevel 4 without the status sends 4.
                    int heirloomAmount = 0;
                    if (PlayerManager.instance.IsCardLordStatusActive || PlayerManager.instance.ParagonLevel>0)
                    {
                        if(PlayerManager.instance.IsCardLordStatusActive)
                            heirloomAmount += 20;
                        heirloomAmount += PlayerManager.instance.ParagonLevel;
                        PlayfabManager.instance.StartCloud_BidForHeirloom(heirloomAmount, false);
                    }
                    // Clearing the PlayerManager flag makes later refreshes show the row as done,
                    // while TaskAvailable = false updates this row's UI now. Every case pairs
                    // these two steps.
                    PlayerManager.instance.GemReward_Available_LOGIN_REWARD = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.SPEND_GEMS_100:
                    PlayerManager.instance.GemReward_Available_GEM_SPEND_100 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.SPEND_GEMS_500:
                    PlayerManager.instance.GemReward_Available_GEM_SPEND_500 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.SPEND_GEMS_1000:
                    PlayerManager.instance.GemReward_Available_GEM_SPEND_1000 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.SPEND_GEMS_5000:
                    PlayerManager.instance.GemReward_Available_GEM_SPEND_5000 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.SPEND_GEMS_20000:
                    PlayerManager.instance.GemReward_Available_GEM_SPEND_20000 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_5:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_5 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_10:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_10 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_15:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_15 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_20:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_20 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_25:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_25 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_30:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_30 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_5:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_5 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_10:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_10 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_20:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_20 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_40:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_40 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.REACH_LEVEL_MAP_60:
                    PlayerManager.instance.GemReward_Available_REACH_LEVEL_MAP_60 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_1:
                    PlayerManager.instance.GemReward_Available_DUNGEON_WIN_1 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_10:
                    PlayerManager.instance.GemReward_Available_DUNGEON_WIN_10 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_30:
                    PlayerManager.instance.GemReward_Available_DUNGEON_WIN_30 = false;
                    TaskAvailable = false;
                    break;
                case GEM_REWARD_TASK_TYPE.WIN_DUNGEON_100:
                    PlayerManager.instance.GemReward_Available_DUNGEON_WIN_100 = false;
                    TaskAvailable = false;
                    break;


            }


        }


    }
}
