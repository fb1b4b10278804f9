/*
 * Runs one daily task card. Start reads the task's maximum progress and availability from
 * PlayerManager according to TaskType. The ProgressCurrent setter switches between the enter and
 * claim buttons as progress changes. ClaimButtonClicked pays out experience and shards, clears the
 * task's progress in PlayerManager and marks the task unavailable. Setting TaskAvailable to false
 * is the only thing that switches the card to its done display.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyTask : MonoBehaviour {

    public Button Claim_Button;
    public Button Enter_Button;
    public Text Progress_Text;
    public int Shards;
    public int Exp;
    public int ProgressAmountMax;
    /// <summary>
    /// This starts as false and Start only ever sets it to false, so ProgressCurrent ignores writes
    /// unless TaskAvailable has been set to true.
    /// </summary>
    private bool taskAvailable;

    public bool TaskAvailable
    {
        get { return taskAvailable; }
        // Setting this to true stores the value but does not redraw the card.
        set
        {
            taskAvailable = value;

            if (!taskAvailable)
            {
                DisplayAsTaskDone();
            }
        }
    }

    private int progressCurrent;
    public int ProgressCurrent
    {
        get { return progressCurrent; }
        set
        {
            // Writes made while the task is unavailable are dropped, not stored.
            if (taskAvailable)
            {
                progressCurrent = value;

                // This is an exact equality check. With a maximum of 3, the value 3 shows the
                // claim button, but 4 falls into the else branch and shows the enter button again.
                // The else branch does not reset TaskReadyToBeClaimed.
                if (progressCurrent == ProgressAmountMax)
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
                }

                // For example, progress 2 with a maximum of 5 displays "2/5".
                Progress_Text.text = progressCurrent.ToString() + "/" + ProgressAmountMax.ToString();
            }           
        }
    }

    public enum TASK_TYPE
    {
        COLLECT_TRIBUTE,
        DRAW_CARDS,
        UPGRADE_CREATURE
    }

    public TASK_TYPE TaskType;
    public bool TaskReadyToBeClaimed;

    public GameObject TaskDone_Image;

    void Start()
    {
        TaskReadyToBeClaimed = false;

        // Any ProgressAmountMax set on the component is overwritten here by the PlayerManager
        // maximum for this task type.
        switch(TaskType)
        {
            case TASK_TYPE.COLLECT_TRIBUTE:
                ProgressAmountMax = PlayerManager.instance.MAX_DAILY_PROGRESS_COLLECT_TRIBUTE;
                if (!PlayerManager.instance.DailyTaskAvailable_CollectTribute)
                {
                    TaskAvailable = false;
                }
                break;
            case TASK_TYPE.DRAW_CARDS:
                ProgressAmountMax = PlayerManager.instance.MAX_DAILY_PROGRESS_DRAW_CARDS;
                if (!PlayerManager.instance.DailyTaskAvailable_DrawCard)
                {
                    TaskAvailable = false;
                }
                break;
            case TASK_TYPE.UPGRADE_CREATURE:
                ProgressAmountMax = PlayerManager.instance.MAX_DAILY_PROGRESS_UPGRADE_CREATURE;
                if (!PlayerManager.instance.DailyTaskAvailable_Upgrade)
                {
                    TaskAvailable = false;
                }
                break;
            default:
                break;
        }
    }

    private void DisplayAsTaskDone()
    {
        TaskDone_Image.SetActive(true);
        Claim_Button.gameObject.SetActive(false);
        Enter_Button.gameObject.SetActive(false);
        Progress_Text.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClaimButtonClicked()
    {
        // A claim sets TaskAvailable to false, so a second click does nothing.
        if (taskAvailable)
        {
            // Only the experience amount is passed to AddEffect. The shards are added to
            // TicketShards without going through it.
            GUIManager.instance.AddEffect(0, 0, 0, 0, 0, Exp, 0, 0, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();
            PlayerManager.instance.Exp += Exp;
            PlayerManager.instance.TicketShards += Shards;
            // This writes the backing field directly, so no button refresh runs. The done display
            // triggered by TaskAvailable = false hides the progress text anyway.
            progressCurrent = 0;
            TaskReadyToBeClaimed = false;
            switch (TaskType)
            {
                case TASK_TYPE.COLLECT_TRIBUTE:
                    // Each branch clears the matching PlayerManager availability flag and progress
                    // counter, so the player state no longer offers this task.
                    PlayerManager.instance.DailyTaskAvailable_CollectTribute = false;
                    PlayerManager.instance.DailyTaskProgress_CollectTribute = 0;
                    TaskAvailable = false;
                    break;
                case TASK_TYPE.DRAW_CARDS:
                    PlayerManager.instance.DailyTaskAvailable_DrawCard = false;
                    PlayerManager.instance.DailyTaskProgress_DrawCards = 0;
                    TaskAvailable = false;
                    break;
                case TASK_TYPE.UPGRADE_CREATURE:
                    PlayerManager.instance.DailyTaskAvailable_Upgrade = false;
                    PlayerManager.instance.DailyTaskProgress_UpgradeCreature = 0;
                    TaskAvailable = false;
                    break;
                default:
                    break;
            }
        }       
    }
}
