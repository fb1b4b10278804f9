/*
 * Shows one friend-related event in the events list and runs both its look and its button actions
 * from EventType. Callers must set FriendName, FriendPlayfabID and Amount before EventType,
 * because the EventType setter runs SetupEvent at once, and SetupEvent reads those fields. For the
 * two buddy-coin bookkeeping types, SetupEvent updates FriendsManager's per-friend totals and
 * destroys the entry without showing it. OkButtonClicked and CancelButtonClicked then act through
 * PlayfabManager and destroy the entry.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class FriendEventEntry : MonoBehaviour {

	/// <summary>
	/// The numeric values matter because FriendsManager casts the parsed second item of a
	/// shared-group key straight to this enum, so 2, for example, must keep meaning an accepted
	/// invitation.
	/// </summary>
	public enum EVENT_TYPE{
		INVITATION_REQUEST = 1,
		INVITATION_ACCEPTED = 2,
		INVITATION_REJECTED = 3,
		BUDDY_COINS_RECIEVED = 4,
		REFERRAL_AWARDED = 5,
		BUDDY_COINS_CLAIMED = 6,
		BUDDY_COINS_TO_BE_CLAIMED = 7,
		FRIENDSHIP_CANCELED = 8



	}

	public Button Ok_Button;
	public Button Cancel_Button;
	public Text Ok_Button_Text;
	public Text Cancel_Button_Text;
	public Text Message_Text;

	private EVENT_TYPE eventType;
	public EVENT_TYPE EventType {
		get {
			return eventType;
		}
		set {
			eventType = value;
			//after setting var  -> launch method setupEvent
			SetupEvent();
		}
	}

	private string friendName;
	public string FriendName {
		get {
			return friendName;
		}
		set {
			friendName = value;
		}
	}

	private string friendPlayfabID;
	public string FriendPlayfabID {
		get {
			return friendPlayfabID;
		}
		set {
			friendPlayfabID = value;
		}
	}

	private int amount;
	public int Amount {
		get {
			return amount;
		}
		set {
			amount = value;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Displayed types set the button labels and message, and each one-button type hides
	/// Cancel_Button. The invitation and friendship types and BUDDY_COINS_TO_BE_CLAIMED also switch
	/// on the friends badge, while REFERRAL_AWARDED leaves the badge alone.
	/// </summary>
	private void SetupEvent(){
		switch(EventType){
			case EVENT_TYPE.INVITATION_REQUEST:
			{
				Ok_Button_Text.text = "Accept";
				Cancel_Button_Text.text = "Reject";
				Message_Text.text = "<color=\"white\">" + FriendName + "</color> sent you friendship invitation";
				FriendsManager.instance.FriendsImportantBadge_GO.SetActive(true);
			}
				break;
			case EVENT_TYPE.INVITATION_ACCEPTED:
			{
				Ok_Button_Text.text = "Got it";
				Cancel_Button.gameObject.SetActive(false);
				Message_Text.text = "<color=\"white\">" + FriendName + "</color> accepted your friendship invitation";
				FriendsManager.instance.FriendsImportantBadge_GO.SetActive(true);
			}
				break;
			case EVENT_TYPE.INVITATION_REJECTED:
			{
				Ok_Button_Text.text = "Got it";
				Cancel_Button.gameObject.SetActive(false);
				Message_Text.text = "<color=\"white\">" + FriendName + "</color> rejected your friendship invitation";
				FriendsManager.instance.FriendsImportantBadge_GO.SetActive(true);
			}
				break;
			case EVENT_TYPE.FRIENDSHIP_CANCELED:
			{
				Ok_Button_Text.text = "Got it";
				Cancel_Button.gameObject.SetActive(false);
				Message_Text.text = "<color=\"white\">" + FriendName + "</color> canceled your friendship";
				FriendsManager.instance.FriendsImportantBadge_GO.SetActive(true);
			}
				break;
		// Received coins add to both the per-friend received total and the net counter, and a key
		// is created on first sight. For example, two events of 5 from one friend leave both at
		// 10. Only the first name seen for an ID is stored.
		case EVENT_TYPE.BUDDY_COINS_RECIEVED:
			{
				if(!FriendsManager.instance.BuddyCoinsRecieved.ContainsKey(FriendPlayfabID)){
					FriendsManager.instance.BuddyCoinsRecieved.Add(FriendPlayfabID, Amount);
				}else{
					FriendsManager.instance.BuddyCoinsRecieved[FriendPlayfabID] += Amount;
				}

				if(!FriendsManager.instance.BuddyCoinsCounter.ContainsKey(FriendPlayfabID)){
					FriendsManager.instance.BuddyCoinsCounter.Add(FriendPlayfabID, Amount);
				}else{
					FriendsManager.instance.BuddyCoinsCounter[FriendPlayfabID] += Amount;
				}


				if(!FriendsManager.instance.BuddyCoinsPlayerName.ContainsKey(FriendPlayfabID)){
					FriendsManager.instance.BuddyCoinsPlayerName.Add(FriendPlayfabID, FriendName);
				}

				// This entry only does bookkeeping, so it removes itself. FriendsManager later
				// shows a positive counter as a claimable entry.
				Destroy(gameObject);



			}
				break;
		// Claims subtract from the net counter. With 10 received and 5 claimed, the counter is 5.
		// A claim processed before any receipt starts the counter at a negative value.
		case EVENT_TYPE.BUDDY_COINS_CLAIMED:
			{				
				if(!FriendsManager.instance.BuddyCoinsClaimed.ContainsKey(FriendPlayfabID)){
					FriendsManager.instance.BuddyCoinsClaimed.Add(FriendPlayfabID, Amount);
				}else{
					FriendsManager.instance.BuddyCoinsClaimed[FriendPlayfabID] += Amount;
				}

				if(!FriendsManager.instance.BuddyCoinsCounter.ContainsKey(FriendPlayfabID)){
					FriendsManager.instance.BuddyCoinsCounter.Add(FriendPlayfabID, -Amount);
				}else{
					FriendsManager.instance.BuddyCoinsCounter[FriendPlayfabID] -= Amount;
				}

				if(!FriendsManager.instance.BuddyCoinsPlayerName.ContainsKey(FriendPlayfabID)){
					FriendsManager.instance.BuddyCoinsPlayerName.Add(FriendPlayfabID, FriendName);
				}

				Destroy(gameObject);
			}
			break;
		case EVENT_TYPE.BUDDY_COINS_TO_BE_CLAIMED:
			{				
				Ok_Button_Text.text = "Claim";
				Cancel_Button.gameObject.SetActive(false);
				Message_Text.text = "<color=\"white\">" + FriendName + "</color> sent you " + Amount.ToString() + " Buddy Coins!";
				FriendsManager.instance.FriendsImportantBadge_GO.SetActive(true);
			}
			break;
		case EVENT_TYPE.REFERRAL_AWARDED:
			{
				Ok_Button_Text.text = "Claim";
				Cancel_Button.gameObject.SetActive(false);
				Message_Text.text = "<color=\"white\">" + FriendName + "</color> sent you a Referral Reward!";
			}
			break;
		}
	}

	/// <summary>
	/// Each handled type deletes the stored event for this friend and type through PlayfabManager
	/// and then destroys the entry.
	/// </summary>
	public void OkButtonClicked(){
		switch(EventType){
			case EVENT_TYPE.INVITATION_REQUEST:
			{
				PlayfabManager.instance.AddToFriendList(FriendPlayfabID);
				PlayfabManager.instance.AcceptFriendRequest(FriendPlayfabID);
				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);

				Destroy(gameObject);
			}
				break;
			case EVENT_TYPE.INVITATION_ACCEPTED:
			{
				PlayfabManager.instance.AddToFriendList(FriendPlayfabID);
				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);

				Destroy(gameObject);
			}
				break;
			case EVENT_TYPE.INVITATION_REJECTED:
			{
				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);
				Destroy(gameObject);
			}
				break;
			case EVENT_TYPE.FRIENDSHIP_CANCELED:
			{
				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);
				PlayfabManager.instance.RemoveFromFriendList(FriendPlayfabID);
				Destroy(gameObject);
			}
				break;
			case EVENT_TYPE.BUDDY_COINS_TO_BE_CLAIMED:
			{
				// ClaimBuddyCoins gets the friend's running claimed total plus this amount. For
				// example, 5 already claimed plus 5 now sends 10.
				if(FriendsManager.instance.BuddyCoinsClaimed.ContainsKey(FriendPlayfabID)){
					Debug.Log("ok key jiz existuje");
					PlayfabManager.instance.ClaimBuddyCoins(FriendPlayfabID, FriendsManager.instance.BuddyCoinsClaimed[FriendPlayfabID] + Amount);
				}else{
					Debug.Log("ok key jeste neexistuje " + (FriendsManager.instance.BuddyCoinsClaimed).ToString());
					PlayfabManager.instance.ClaimBuddyCoins(FriendPlayfabID, Amount);
				}

				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);
				PlayerManager.instance.AddBuddyCoins(Amount);
				GUIManager.instance.AddEffect(0,0,0,0,0,0,0,Amount, CardManager.ALL_CARDS.NONE);
				GUIManager.instance.ShowRewards();
				Destroy(gameObject);
			}
			break;
		case EVENT_TYPE.REFERRAL_AWARDED:
			{
				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);

				// Rewards are granted only while fewer than 5 referrals have been counted. Past
				// that, the event is still deleted but nothing is given.
				if(PlayerManager.instance.FriendReferralReached<5){
					PlayerManager.instance.FriendReferralReached += 1;
					FriendsManager.instance.GiveReferralRewards();
				}

				Destroy(gameObject);
			}
			break;
		}
	}

	/// <summary>
	/// Only an invitation request has a cancel action, which rejects the request, deletes the event
	/// and destroys the entry. Clicks for other types do nothing.
	/// </summary>
	public void CancelButtonClicked(){
		switch(EventType){
			case EVENT_TYPE.INVITATION_REQUEST:
			{
				PlayfabManager.instance.RejectFriendRequest(FriendPlayfabID);
				PlayfabManager.instance.DeleteEvent(FriendPlayfabID, EventType);

				Destroy(gameObject);
			}
				break;
		}
	}


}
