/*
 * Runs the friends screen. When the panel opens, it clears the per-friend buddy-coin dictionaries
 * and asks PlayfabManager for shared event data and the friend list, then rebuilds both UI lists
 * from the results passed back. Each shared-group record becomes a FriendEventEntry, which updates
 * the coin dictionaries as a side effect. Afterwards, each friend whose net count is still
 * positive gets one claimable entry. The class also charges Meat for buddy-coin gifts, keeps the
 * friend IDs used by IsPlayerFriend, and forwards referral actions to every ReferralReward.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class FriendsManager : MonoBehaviour {

    private static FriendsManager _instance;
    /// <summary>
    /// Finds the scene's FriendsManager on first access and caches it, returning null while none
    /// exists.
    /// </summary>
    public static FriendsManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FriendsManager>();
            }
            return _instance;
        }
    }

    void OnDisable(){
    }

    void OnEnable(){
    }


   
    public SendFriendshipRequestPanel SendFriendshipRequestWindow;
    /// <summary>
    /// Recomputed by ProcessEventsInFriendsSharedGroup and true when at least one friend has coins
    /// waiting to be claimed.
    /// </summary>
    public ObscuredBool AnyBuddycoinsWaitingForClaim = false;

    public GameObject FriendEntry_Prefab;
    public GameObject FriendList_GO;
    public GameObject FriendEventsList_GO;
    public GameObject FriendEventEntry_Prefab;
    public GameObject FriendsImportantBadge_GO;

    public PF_List SouveniersAvailable = new PF_List();

    public List<SouvenirButton> SouvenirButtons = new List<SouvenirButton>();

    public string Token_GCM;

    /// <summary>
    /// Net coins per friend ID: received amounts add and claimed amounts subtract. Only positive
    /// values become claimable entries.
    /// </summary>
    public Dictionary<string, int> BuddyCoinsCounter = new Dictionary<string, int>();
    public Dictionary<string, int> BuddyCoinsRecieved = new Dictionary<string, int>();
    public Dictionary<string, int> BuddyCoinsClaimed = new Dictionary<string, int>();
    /// <summary>
    /// The first known name per friend ID, used to label claimable entries.
    /// </summary>
    public Dictionary<string, string> BuddyCoinsPlayerName = new Dictionary<string, string>();

    public const int BUDDY_COIN_GIFT_MEAT_PRICE = 50;
    private const int BUDDY_COIN_GIFT_AMOUNT = 5;
    private const int BUDDY_COIN_GIFT_CARD_LORD_STATUS_AMOUNT = 30;

    /// <summary>
    /// Filled by FillFriendList with the IDs of listed friends and searched by IsPlayerFriend.
    /// </summary>
    private List<string> ListOfFriends = new List<string>();

    public List<ReferralReward> ReferalRewards = new List<ReferralReward>();

    #region Methods

    /// <summary>
    /// Returns 30 while card lord status is active, otherwise 5.
    /// </summary>
    public int GetBuddyCoinAmountISentToOthers(){
        if(PlayerManager.instance.IsCardLordStatusActive){
            return BUDDY_COIN_GIFT_CARD_LORD_STATUS_AMOUNT;
        }else{
            return BUDDY_COIN_GIFT_AMOUNT;
        }
    }
    #endregion

    // Use this for initialization
    void Start () {

        Debug.Log("product name: " + Application.productName);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    #region ButtonEvents

    public void RegisterButtonClicked(){

    }

    public void SendButtonClicked(){

        PlayfabManager.instance.SendPushNotification(PlayfabManager.instance.PlayfabID,"Ahoj","Pro blazna");
    }

    private void OnGCMReady(bool status)
    {
        Debug.Log("GCM Ready!");

        PlayFab.PlayFabGoogleCloudMessaging.GetToken();
    }

    /// <summary>
    /// A null token leaves any earlier Token_GCM in place.
    /// </summary>
    private void OnGCMRegistration(string token, string error)
    {
        Debug.Log(string.Format("GCM Token Recieved: {0}", token));

        if(token != null)
        {
            Token_GCM = token;
        }
    }

    public void AddToFriendListClicked(){
    }

    #endregion



    /// <summary>
    /// Clearing comes first because processing the shared events adds to these dictionaries.
    /// Without it, reopening the panel would count the same events twice.
    /// </summary>
    public void OpenFriendListPanel(){

        BuddyCoinsPlayerName.Clear();
        BuddyCoinsCounter.Clear();
        BuddyCoinsRecieved.Clear();
        BuddyCoinsClaimed.Clear();

        PlayfabManager.instance.GetFriendsEventsSharedData();
        PlayfabManager.instance.GetFriendList();

        foreach(SouvenirButton souvenir in SouvenirButtons){
            souvenir.SetupButton();
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch. Friends without a title display name show "NoName", and only
    /// friends with a PlayFab ID are recorded in ListOfFriends.
    /// </summary>
    public void FillFriendList(PlayFab.ClientModels.GetFriendsListResult result){

        ListOfFriends.Clear();

        foreach(Transform child in FriendList_GO.transform){

            Destroy(child.gameObject);
        }

        foreach(PlayFab.ClientModels.FriendInfo friend in result.Friends){

            GameObject go = Instantiate(FriendEntry_Prefab);

            // Scale is reset to 1 after parenting, since SetParent keeps world scale by default.
            go.transform.SetParent(FriendList_GO.transform.gameObject.transform);
            go.transform.localScale = new Vector3(1,1,1);

            FriendEntry fe = go.GetComponent<FriendEntry>();


            if(friend.TitleDisplayName != null){
                fe.DisplayName = friend.TitleDisplayName;
            }else{
                fe.DisplayName = "NoName";
            }

            if(friend.FriendPlayFabId != null){
                fe.PlayfabID = friend.FriendPlayFabId;
                ListOfFriends.Add(fe.PlayfabID);
            }


            if(friend.FacebookInfo != null){
                if(friend.FacebookInfo.FullName != null){
                    fe.FacebookName = friend.FacebookInfo.FullName;
                }
            }


        }


    }

    /// <summary>
    /// Both key and value are read as PF_List items. The key's first item is the friend ID and its
    /// second is the numeric event type. The value's first item is the name and its optional second
    /// item is the amount.
    /// </summary>
    public void ProcessEventsInFriendsSharedGroup(PlayFab.ClientModels.GetSharedGroupDataResult result){

        instance.FriendsImportantBadge_GO.SetActive(false);

        foreach(Transform child in FriendEventsList_GO.transform){

            Destroy(child.gameObject);
        }

        PF_List playerData = new PF_List();
        PF_List keyData = new PF_List();


        Debug.Log("****FRIEND_SHAREDGROUP*****");

        foreach(KeyValuePair<string, PlayFab.ClientModels.SharedGroupDataRecord> kvp in result.Data){

            if(kvp.Value != null){
                if(kvp.Key != null){
                    if(kvp.Value.Value != null){
                        Debug.Log(kvp.Key+":"+kvp.Value.Value);


                        GameObject go = Instantiate(FriendEventEntry_Prefab);

                        go.transform.SetParent(FriendEventsList_GO.transform.gameObject.transform);
                        go.transform.localScale = new Vector3(1,1,1);

                        FriendEventEntry ee = go.GetComponent<FriendEventEntry>();



                        playerData.Items_string = kvp.Value.Value;
                        keyData.Items_string = kvp.Key;

                        ee.FriendPlayfabID = keyData.GetItems_List()[0];

                        if(playerData.GetItems_List() != null){
                            if(playerData.GetItems_List().Count > 0){
                                if(playerData.GetItems_List()[0] != null){
                                    ee.FriendName = playerData.GetItems_List()[0];
                                }else{
                                    ee.FriendName = "Unknown";
                                }
                            }else{
                                ee.FriendName = "Unknown";
                            }
                        }else{
                            ee.FriendName = "Unknown";
                        }

                        if(playerData.GetItems_List().Count>1){
                            ee.Amount = int.Parse(playerData.GetItems_List()[1]);
                        }

                        // EventType is set last because its setter runs SetupEvent, which needs
                        // the ID, name and amount already set.
                        ee.EventType = (FriendEventEntry.EVENT_TYPE)int.Parse(keyData.GetItems_List()[1]);
                    }


                }
            }
        }


        Debug.Log("****FRIEND_SHAREDGROUP*****");

        // By now every record has been applied to BuddyCoinsCounter. Each friend with a positive
        // net, for example 10 received and 5 claimed giving 5, gets one claimable entry for that
        // amount.
        AnyBuddycoinsWaitingForClaim = false;

        foreach(KeyValuePair<string, int> kvp in BuddyCoinsCounter){

            if(kvp.Value > 0){
                if(kvp.Key != null){
                    GameObject go = Instantiate(FriendEventEntry_Prefab);

                    go.transform.SetParent(FriendEventsList_GO.transform.gameObject.transform);
                    go.transform.localScale = new Vector3(1,1,1);

                    FriendEventEntry ee = go.GetComponent<FriendEventEntry>();

                    ee.FriendPlayfabID = kvp.Key;

                    if(BuddyCoinsPlayerName.ContainsKey(kvp.Key)){
                        ee.FriendName = BuddyCoinsPlayerName[kvp.Key];
                    }else{
                        ee.FriendName = "Unknown";
                    }

                    ee.Amount = kvp.Value;

                    ee.EventType = FriendEventEntry.EVENT_TYPE.BUDDY_COINS_TO_BE_CLAIMED;
                    AnyBuddycoinsWaitingForClaim = true;
                }
            }
        }
    }

    public void NewFriendAddedToList(){
        PlayfabManager.instance.GetFriendList();
    }

    /// <summary>
    /// Runs only when the player has at least 50 Meat. It subtracts the price, calls
    /// GetBuddyCoinsRecieved with the target and the player's own ID, disables the send button,
    /// marks the gift as sent and gives the sender 2 coins.
    /// </summary>
    public void SendBuddyCoinsGift(string playfabID){

        if(PlayerManager.instance.Meat >= BUDDY_COIN_GIFT_MEAT_PRICE)
        {

            PlayerManager.instance.SubMeat(BUDDY_COIN_GIFT_MEAT_PRICE);
            PlayfabManager.instance.GetBuddyCoinsRecieved(playfabID, PlayfabManager.instance.PlayfabID);
            GUIManager.instance.PlayerDeckInfoWindow.SendBuddyCoins.interactable = false;
            PlayerManager.instance.BuddyCoinsAlreadySent = true;
            PlayerManager.instance.AddBuddyCoins(2);
            GUIManager.instance.AddEffect(0,0, 0,0,0,0,0,2, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();


            // On a RollDice(1) success, the deck window is hidden and an ad offer is shown, whose
            // callback refunds the 50 Meat through AdWatched.
            if(PlayerManager.instance.RollDice(1)){


                GUIManager.instance.PlayerDeckInfoWindow.gameObject.SetActive(false);

                   GUIManager.instance.VideoAdPanel.ShowAdWindow("I love meat!","Do you want to watch Video Ad and regain <color=\"orange\">" + BUDDY_COIN_GIFT_MEAT_PRICE.ToString() + " food</color>  for sending buddy coins?",()=>{

                    AdWatched(BUDDY_COIN_GIFT_MEAT_PRICE);

                    });


            }


        }
    }

    /// <summary>
    /// Refunds the given Meat, shows it as a reward and reopens the deck info window that
    /// SendBuddyCoinsGift hid.
    /// </summary>
    private void AdWatched(int meatAmount){

            PlayerManager.instance.AddMeat(meatAmount);
            GUIManager.instance.AddEffect(0,meatAmount, 0,0,0,0,0,0, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();

            GUIManager.instance.PlayerDeckInfoWindow.gameObject.SetActive(true);

    }

    /// <summary>
    /// A linear match against the IDs from the last FillFriendList, so it returns false before any
    /// list has loaded.
    /// </summary>
    public bool IsPlayerFriend(string playfabID){

        foreach(string id in ListOfFriends){

            if(id.Equals(playfabID)){
                return true;
            }
        }

        return false;
    }

    public void RefreshReferalRewards(){

        foreach(ReferralReward rr in ReferalRewards){

            rr.RefreshRewardAvailablity();
        }

    }

    /// <summary>
    /// Called from a referral event's OK action, and every registered ReferralReward receives
    /// GiveReward.
    /// </summary>
    public void GiveReferralRewards(){
        
        foreach(ReferralReward rr in ReferalRewards){
            
            rr.GiveReward();
        }
        
    }
}
