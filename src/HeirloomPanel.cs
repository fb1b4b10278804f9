/*
 * Runs the heirloom bidding screen and its patron list. Opening it labels three bid buttons with
 * amounts scaled by paragon level, enables each one by gem balance, shows the current heirloom
 * card and starts a once-a-second countdown to the next midnight in server time. Picking a bid
 * stores the amount and gem cost and asks for confirmation. It then reads the card ID from PlayFab
 * title data and sends the cloud bid only when that ID matches the locally known card. The patron
 * list groups card IDs by display name, builds one entry per name and ranks the entries by card
 * power, highest first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using System;
using UnityEngine.UI;
using static BrivaVia.Lantelin;

public class HeirloomPanel : MonoBehaviour
{
    public GameObject PatronEntry_Prefab;
    public GameObject PatronList_GO;
    public GameObject Heirloom_Screen_GO;
    public GameObject PatronList_Screen_GO;
    public Card HeirloomCard;
    public Card YesterdayCard;
    public Text Yesterday_PlayerName_Text;
    public Text Yesterday_HighestBidAmount_Text;
    public Text HeirloomBidAmount_Text;
    /// <summary>
    /// Set by BidForHeirloomCard_Clicked and read later by BidNow and OnCardIDobtained, so they
    /// carry the chosen option across the confirmation prompt and the server round trip.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BidAmount;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GemsToTakeAmount;

    public Button Bid_50_Button;
    public Button Bid_250_Button;
    public Button Bid_1000_Button;
    public Text Bid_50_Text;
    public Text Bid_250_Text;
    public Text Bid_1000_Text;
    public Text CardReseetTimeLeft_Text;


    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// For example, at paragon level 4 a base of 150 becomes 150 * 1.2 = 180, and at level 10 a
    /// base of 3000 becomes 4500.
    /// </summary>
    int GetBidAmountModifiedByParagonLevel(int _amount)
    {
        return Mathf.RoundToInt(_amount * (1 + PlayerManager.instance.ParagonLevel * 0.05f));//Every Paragon level increases bid amount by 5%
    }

    /// <summary>
    /// Options 1 to 3 map to fixed gem costs of 100, 500 and 2000; any other value leaves the
    /// previous amounts in place.
    /// </summary>
    public void BidForHeirloomCard_Clicked(int _option)
    {
        if (_option == 1)
        {
            this.BidAmount = GetBidAmountModifiedByParagonLevel(150);
            this.GemsToTakeAmount = 100;
        }
        else if (_option == 2)
        {
            this.BidAmount = GetBidAmountModifiedByParagonLevel(750);
            this.GemsToTakeAmount = 500;
        }
        else if (_option == 3)
        {
            this.BidAmount = GetBidAmountModifiedByParagonLevel(3000);
            this.GemsToTakeAmount = 2000;
        }

        // The prompt appears only when the player has enough gems; BidNow runs only after the
        // player confirms.
        if (PlayerManager.instance.Diamonds >= this.GemsToTakeAmount)
            GUIManager.instance.PromptPanelWindow.ShowAdWindow("Really want to bid?", "Do you want make <color=\"yellow\">" + this.BidAmount.ToString("#,##0") + " Heirloom</color> bid for <color=\"lightblue\">" + this.GemsToTakeAmount.ToString("#,##0") + " Gems</color>?", delegate ()
            {
                BidNow();
            });
    }


    void BidNow()
    {
        // Checks the balance again when the player confirms, and on success goes on to
        // OnCardIDobtained or OnCardIDFailed.
        if (PlayerManager.instance.Diamonds >= this.GemsToTakeAmount)
            PlayfabManager.instance.GetCardIDFromTitleData((info) => this.OnCardIDobtained(info), (error) => OnCardIDFailed(error));
    }

    public void BackToMMClicked()
    {
        // Stops the once-a-second RefreshTimer that ShowHeirloom_Clicked started.
        CancelInvoke();
    }

    void RefreshTimer()
    {
        DateTime _date = ServerTime.GetSoftServerTime();
        // Midnight of the current server day plus one day; for example, at 22:30:15 the difference
        // is 5,385 seconds.
        DateTime _tomorrowMidnight = new DateTime(_date.Year, _date.Month, _date.Day, 0, 0, 0).AddDays(1);
        TimeSpan _timeDifference = _tomorrowMidnight.Subtract(_date);

        this.CardReseetTimeLeft_Text.text = Utils.GetFormattedTime_Hours((int)_timeDifference.TotalSeconds);
    }

    public void ShowHeirloom_Clicked()
    {
        // The labels show the paragon-scaled heirloom amounts, while the gem costs that gate the
        // buttons stay fixed.
        this.Bid_50_Text.text = GetBidAmountModifiedByParagonLevel(150).ToString("#,##0");
        this.Bid_250_Text.text = GetBidAmountModifiedByParagonLevel(750).ToString("#,##0");
        this.Bid_1000_Text.text = GetBidAmountModifiedByParagonLevel(3000).ToString("#,##0");

        // Thresholds match the gem costs set in BidForHeirloomCard_Clicked.
        this.Bid_50_Button.interactable = PlayerManager.instance.Diamonds >= 100;
        this.Bid_250_Button.interactable = PlayerManager.instance.Diamonds >= 500;
        this.Bid_1000_Button.interactable = PlayerManager.instance.Diamonds >= 2000;
    	
        RefreshHeirloomCard();

        this.HeirloomBidAmount_Text.text = PlayerManager.instance.HeirloomBidAmount.ToString("#,##0");
        // Runs RefreshTimer at once and then every second until BackToMMClicked cancels it.
        InvokeRepeating("RefreshTimer", 0, 1);
    }

    void RefreshHeirloomCard()
    {
        this.HeirloomCard.Card_ID_by_INT = PlayerManager.instance.HeirloomCardID;
    }
    private void OnCardIDobtained(GetTitleDataResult result)
    {
        PlayfabManager.instance.SavingScreen.SetActive(false);
        // The title data must contain a Heirloom_CardID entry that holds an integer.
        int cardID = int.Parse(result.Data["Heirloom_CardID"]);
        Debug.Log("heirloomCardID_FromServer: " + cardID.ToString());
        // A different ID means the local card is stale, so no bid is sent; the local ID, the
        // patrons and the card display are refreshed instead.
        if (cardID == PlayerManager.instance.HeirloomCardID)
        {
            PlayfabManager.instance.StartCloud_BidForHeirloom(this.BidAmount, true);
        }
        else
        {
            PlayerManager.instance.HeirloomCardID = cardID;
            PlayfabManager.instance.GetPatrons();
            RefreshHeirloomCard();
            GUIManager.instance.ShowMessage("Bidding failed...old data...refreshing...");
        }
    }

    private void OnCardIDFailed(PlayFabError error)
    {
        PlayfabManager.instance.SavingScreen.SetActive(false);
        GUIManager.instance.ShowMessage("Cannot retrieve data from server!");
    }

    public void FillPatronList()
    {
        for (int i = 0; i < PatronList_GO.transform.childCount; i++)
        {
            // Destroy takes effect only at the end of the frame, so childCount does not shrink
            // while this loop runs and every old entry is reached.
            Destroy(PatronList_GO.transform.GetChild(i).gameObject);
        }

        Dictionary<string, Patron_Entry> _patrons = new Dictionary<string, Patron_Entry>();
        Dictionary<Patron_Entry, int> _patrons_Rank = new Dictionary<Patron_Entry, int>();

        // Several card IDs can share one display name, so each name gets a single entry that
        // collects all of its IDs.
        foreach (KeyValuePair<int, string> _pair in PlayerManager.instance.Heirloom_CardID_DisplayName)
        {
            if (!_patrons.ContainsKey(_pair.Value))
            {
                GameObject _patronGo = Instantiate(PatronEntry_Prefab);
                Patron_Entry _pattron_entry = _patronGo.GetComponent<Patron_Entry>();
                _pattron_entry.PatronName_Text.text = _pair.Value;
                _pattron_entry.CardIDs.Add(_pair.Key);

                _patrons.Add(_pair.Value, _pattron_entry);
            }
            else
                _patrons[_pair.Value].CardIDs.Add(_pair.Key);
        }

        foreach (KeyValuePair<string, Patron_Entry> _pair in _patrons)
        {
            // Setup runs on each entry before its card power is read for ranking.
            _pair.Value.Setup();
            _patrons_Rank.Add(_pair.Value, _pair.Value.GetCardPower());
        }

        List<KeyValuePair<Patron_Entry, int>> _sorted_By_Rank = _patrons_Rank.ToList();
        _sorted_By_Rank.Sort((firstPair, nextPair) =>
        {
            // Compares the later value with the earlier one, which sorts from high to low; for
            // example, powers 30, 80 and 50 come out as 80, 50, 30 and get ranks 1, 2 and 3.
            return nextPair.Value.CompareTo(firstPair.Value);
        });

        int _count = 1;
        foreach (KeyValuePair<Patron_Entry, int> _pair in _sorted_By_Rank)
        {
            _pair.Key.transform.SetParent(PatronList_GO.transform);
            // SetParent keeps the world scale by default, so the local scale is set back to one
            // under the list.
            _pair.Key.transform.localScale = new Vector3(1,1,1);
            _pair.Key.Rank_Text.text = _count.ToString();
            _count++;
        }

        this.PatronList_Screen_GO.gameObject.SetActive(true);
        this.Heirloom_Screen_GO.gameObject.SetActive(false);
    }

    public void BackFromPatronsButtonClicked()
    {
        // Clears the patron entries the same way FillPatronList does before switching back to the
        // heirloom screen.
        for (int i = 0; i < PatronList_GO.transform.childCount; i++)
        {
            Destroy(PatronList_GO.transform.GetChild(i).gameObject);
        }

        this.PatronList_Screen_GO.gameObject.SetActive(false);
        this.Heirloom_Screen_GO.gameObject.SetActive(true);
    }
}
