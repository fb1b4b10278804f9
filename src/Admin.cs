/*
 * An admin console MonoBehaviour for a PlayFab-backed game. On Start it logs in through the
 * BrivaVia login flow; after that, each public method, wired to a UI button, reads IDs and values
 * from input fields and then sends a CloudScript call, reads a leaderboard or shared group, or
 * creates one. Guild data lives in shared groups named by a guildmaster ID plus "_guild", with
 * per-player keys "Name_", "CrusadeReached_", "Donate_" and "Honor_" followed by the player ID. A
 * separate "GuildConnections_Shared" group maps players to guildmasters. Multi-step jobs chain
 * through success callbacks that read input fields or instance fields again when they run, and
 * bulk jobs walk leaderboard entries in coroutines with fixed waits between requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using BrivaVia;
using static BrivaVia.Lantelin;

/// <summary>
/// Implements IPlayFabLoginParticipantUser so that LoginUser can register this component with
/// AddLoginParticipantUser; UserDataReceived is the hook that interface requires.
/// </summary>
public class Admin : MonoBehaviour, IPlayFabLoginParticipantUser {

	/// <summary>
	/// Created fresh in each LoginUser call and handed to the login flow twice, as its behavioural
	/// monitor and as an inventory participant, so one object receives both halves of the soft-ban
	/// check.
	/// </summary>
	private PlayerBehaviourMonitor monitor;
	//Logging
	public GameObject Login;
	public Text PlayerName;
	/// <summary>
	/// CrusadeNumber, GuildName, GuildMessage and GuildDonated are written only by
	/// FillGuildMembersLeaderBoard from the guild group it is given.
	/// </summary>
	public Text CrusadeNumber;
	public Text GuildName;
	public Text GuildMessage;
	public Text GuildDonated;
	/// <summary>
	/// Shared by the add and remove chains. The guild field holds a guildmaster ID without the
	/// "_guild" suffix, which the code appends wherever a shared group ID is needed; callbacks read
	/// both fields again, so they must not change while a chain runs.
	/// </summary>
	public InputField RemovePlayerFromGuild_GuildID;
	public InputField RemovePlayerFromGuild_PlayerID;

	/// <summary>
	/// Passed as plain text to TransferAccount.TransferAccountFromTo; the result comes back only
	/// through the handlers that LoginSuccess attaches.
	/// </summary>
	public InputField Transfer_From;
	public InputField Transfer_To;

	/// <summary>
	/// Read only by AddPlayerMembershipToGuildCallback, which writes them as the new member's Name_
	/// and CrusadeReached_ records.
	/// </summary>
	public InputField DisplayName;
	public InputField Crusade;

	/// <summary>
	/// Card slots for the loaded opponent deck; there must be at least as many slots as cards in
	/// the deck, or the slot indexer in LoadupOponentDeckFromStrings throws.
	/// </summary>
	public List<Card> OponentCards_UI = new List<Card>();
	/// <summary>
	/// Parsed card IDs of the last loaded deck; the Oponent_Deck_string getter builds its string
	/// from this list.
	/// </summary>
	public List<int> OponentDeck = new List<int>();

	/// <summary>
	/// UI_Content is resized by FillLeaderBoard. UI_Marker is both the parent of the drawn rows and
	/// the world position of the first row; its children are destroyed before each redraw.
	/// </summary>
	public RectTransform UI_Content;
	public RectTransform UI_Marker;
	/// <summary>
	/// Rank_Entry must carry an Admin_RankEntry component and GuildRank_Entry a
	/// GuildMember_Ranking_Entry, because each row's fields are filled through GetComponent.
	/// </summary>
	public GameObject Rank_Entry;
	public GameObject GuildRank_Entry;


	/// <summary>
	/// CrusadeLevel_Input is a general value field: it supplies the crusade level, guild name,
	/// offered flag, donate or honor amount, the key to delete and the ID for CreateGuild.
	/// Guild_Input holds a full shared group ID including "_guild", and playfabID_Input names the
	/// target player.
	/// </summary>
	public InputField CrusadeLevel_Input;
	public InputField Guild_Input;
	public InputField playfabID_Input;
	/// <summary>
	/// Start rank for the gem and valor leaderboards; left empty it means 0.
	/// </summary>
	public InputField FromPosition_Input;

 	/// <summary>
 	/// Page sizes for LoadGemLeaderboard and LoadValorLeaderboard, set in the inspector;
 	/// AwardForArenaValor does not use them.
 	/// </summary>
 	public int ARENA_VALOR_RETURN_COUNT;
	public int GEMS_RETURN_COUNT;

 	//LOGIN
 	public string Login_Desktop;
 	public string Password_Desktop;

	private string PlayfabID;
	/// <summary>
	/// Backing string written by the Oponent_Deck_string setter and split by
	/// LoadupOponentDeckFromStrings; the getter never reads it.
	/// </summary>
	private string oponent_Deck_string;

	//Singleton
	private static Admin _instance;

	/// <summary>
	/// The 1-based place of the guild being rewarded. AwardMonthlyGuildWarsRewards resets it to 0
	/// and CallRewards increments it before each request; the members callback reads whatever value
	/// it holds when it runs.
	/// </summary>
	private int Guild_Place_In_GuildWars;
	/// <summary>
	/// Guildmaster PlayFab IDs from the guild honor leaderboard, in rank order; CallRewards walks
	/// this list by index.
	/// </summary>
	private List<string> GuildmasterID = new List<string>();


	/// <summary>
	/// Set by both GetGuildMembersHonorRecords overloads and read by their shared callback to learn
	/// whose honor to reset; the callback uses the value current when it runs, not the one current
	/// when the request was sent.
	/// </summary>
	public string GuildmasterID_guildyCoZrovnaMazu;
	/// <summary>
	/// Set by DeleteGuild from the guild ID field and read by DeleteGuildCallback to find the
	/// connections to remove and the group to delete.
	/// </summary>
	public string GuildmasterIDToDestroy;

	/// <summary>
	/// Get and set are asymmetric. The getter rebuilds a string from OponentDeck with each ID
	/// followed by ";", so {5, 12} gives "5;12;" and an empty deck gives "". The setter only stores
	/// into the backing field and leaves OponentDeck untouched until LoadupOponentDeckFromStrings
	/// runs.
	/// </summary>
	public string Oponent_Deck_string{
		get{
			string deckString = string.Empty;
			foreach(int cardID in OponentDeck){
				deckString = deckString + cardID.ToString() + ";";
			}
			return deckString;
		}
		set{
			oponent_Deck_string = value;
		}
	}

	/// <summary>
	/// Lazy singleton: finds the first Admin in the scene on first access and caches it; returns
	/// null if none exists. Unity's overloaded null check treats a destroyed instance as null, so a
	/// destroyed cache triggers a fresh lookup.
	/// </summary>
	public static Admin instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<Admin>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Login starts as soon as the component starts; the admin buttons are wired independently of
	/// it.
	/// </summary>
	void Start(){
		LoginUser();
	}

	void Update(){
	}


	/// <summary>
	/// A two-key gate. The soft-ban verdict is computed only after both the inventory has arrived
	/// through InventoryReceived and the base monitor has requested a check through
	/// CheckPlayerBehaviour, and it does not matter which comes first.
	/// </summary>
	private class PlayerBehaviourMonitor : BehaviouralMonitor, IPlayFabLoginParticipantInventory{
		private GetUserInventoryResult inventoryResult;
		/// <summary>
		/// The flags are never cleared, so once both are set every later call of either method
		/// recomputes the verdict from the most recently stored inventory.
		/// </summary>
		private bool key_inventory;
		private bool key_checkBehaviourTriggered;
		public PlayerBehaviourMonitor(){
			
		}

		/// <summary>
		/// Called by the login flow because this object was registered as an inventory participant.
		/// </summary>
		public void InventoryReceived(GetUserInventoryResult result){
			this.inventoryResult = result;
			this.key_inventory = true;
			this.TryPassGate();
		}

		public override void CheckPlayerBehaviour(){
			this.key_checkBehaviourTriggered = true;
			this.TryPassGate();
		}

		private void TryPassGate(){
			if(this.key_inventory && this.key_checkBehaviourTriggered){
				// The VirtualCurrency dictionary indexer throws KeyNotFoundException if any of the
				// four currency codes is missing, which ends the check without reaching either
				// SetSoftBan call.
				int amountGems = this.inventoryResult.VirtualCurrency["GE"];
				int amountGold = this.inventoryResult.VirtualCurrency["GO"];
				int amountDust = this.inventoryResult.VirtualCurrency["DU"];
				int amountHeirlooms =  this.inventoryResult.VirtualCurrency["BC"];

				Debug.Log("Checkuju na softban");
				// Bounds are exclusive on both sides. Gold of 150,000,000 exceeds 100,000,000 and
				// gems of -1,001 fall below -1,000, so either one flags the player; exactly
				// 100,000 gems passes. Only when all four balances are inside their bounds is the
				// soft ban cleared and the fine event raised.
				if(amountGold > 100000000
					|| amountGems > 100000
					|| amountDust > 50000000
					|| amountHeirlooms > 50000
					|| amountGold < -100000
					|| amountGems < -1000
					|| amountDust < -50000
					|| amountHeirlooms < -500	){
					Debug.Log("cheater trigger");
					BrivaVia.Lantelin.Account.Login.softBanDetection.SetSoftBan(true);
					TriggerPlayerCheaterEvent();
				}else {
					BrivaVia.Lantelin.Account.Login.softBanDetection.SetSoftBan(false);
					TriggerPlayerFineEvent();
				}
			}
		}
	}

	/// <summary>
	/// Required by IPlayFabLoginParticipantUser; the received user data is ignored.
	/// </summary>
	public void UserDataReceived(GetUserDataResult result) {
	}

	/// <summary>
	/// The outcome is reported only by the TransferAccount handlers, which LoginSuccess attaches;
	/// before a successful login nothing is logged for the transfer.
	/// </summary>
	public void TransferAccountClicked(){
		TransferAccount.TransferAccountFromTo(Transfer_From.text,Transfer_To.text);
	}

	/// <summary>
	/// All hooks are put in place before Login() is called, which is the last step. Each call adds
	/// the three event handlers again, so a second call would make every handler run twice per
	/// event.
	/// </summary>
	public void LoginUser(){
		this.monitor = new PlayerBehaviourMonitor();
		BrivaVia.Lantelin.Account.Login.BehaviouralMonitor = this.monitor;

		BrivaVia.Lantelin.Account.Login.OnLoginSuccessEvent += LoginSuccess;
		BrivaVia.Lantelin.Account.Login.OnLoginFailEvent += LoginFailed;
		BrivaVia.Lantelin.Account.Login.OnAccountBannedEvent += LoginSoftBanned;

		BrivaVia.Lantelin.Account.Login.AddLoginParticipantInventory(this.monitor);
		BrivaVia.Lantelin.Account.Login.AddLoginParticipantUser(this);
		BrivaVia.Lantelin.Account.Login.Login();
	}

	/// <summary>
	/// The checks run in order: multiple login, then version, then soft ban. Only when all three
	/// pass are the transfer handlers attached; a soft-banned status is passed on to
	/// LoginSoftBanned with the text "SoftBan". The behaviour switch takes no action for any of its
	/// three values.
	/// </summary>
	void LoginSuccess (LOGIN_STAUS status){
		if(status.MULTIPLE_LOGIN_DETECTION_OK){
			if(status.VERSION_OK){
				if(!status.SOFT_BANNED) {

					switch(status.BEHAVIOUR){
					case(LOGIN_STAUS.PLAYER_BEHAVIOUR.FINE):
						break;
					case(LOGIN_STAUS.PLAYER_BEHAVIOUR.SUSPICIOUS):
						break;
					case(LOGIN_STAUS.PLAYER_BEHAVIOUR.CHEATER):
						break;
					}

					// Attached here and detached in OnDestroy.
					TransferAccount.AccountTransferredSuccess += HandleAccountTransferredSuccess;
					TransferAccount.AccountTransferredFailed += HandleAccountTransferredFailed;

				}else{
					this.LoginSoftBanned("SoftBan");
				}
			}else{
				Debug.Log("You have old version. Update now.");
			}
		}else{
			Debug.Log("You are already logged in.");
		}
	}

	void LoginFailed (string message){
		
	}

	void LoginSoftBanned (string message){
		
	}

	/// <summary>
	/// Removing a handler that was never added does nothing in C#, so this is harmless even if
	/// login never succeeded.
	/// </summary>
	void OnDestroy(){
		TransferAccount.AccountTransferredSuccess -= HandleAccountTransferredSuccess;
		TransferAccount.AccountTransferredFailed -= HandleAccountTransferredFailed;
	}

	void HandleAccountTransferredSuccess (){
		Debug.Log("Transfer Succesfull!");
	}

	void HandleAccountTransferredFailed (){
		Debug.Log("Transfer FAILED!");
	}


	/// <summary>
	/// Sends an ExecuteCloudScript request that sets only RevisionSelection to Latest and names no
	/// function; the callback only logs.
	/// </summary>
	public void InitCloudScript()
	{
		var request = new ExecuteCloudScriptRequest
		{
			RevisionSelection = CloudScriptRevisionOption.Latest
		};

		PlayFabClientAPI.ExecuteCloudScript(request, InitCloudScriptCallback, OnPlayFabError);
	}

	private void InitCloudScriptCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("CloudScript initialized");
	}


	/// <summary>
	/// The hand-built JSON string is only written to the log, while the SDK serialises the
	/// anonymous object. The "request.ParamsEncoded" line prints the anonymous type's ToString,
	/// such as "{ GuildCrusade = 5, GuildGroupID = X_guild }".
	/// </summary>
	private void SaveGuildCrusadeLevel(string Crusade, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "SaveCrusadeLevel";
		Debug.Log("Tohle poslu na server");
		Debug.Log("{\"GuildCrusade\":\""+Crusade+"\",\"GuildGroupID\":\""+guildGroupID+"\"}");
		request.FunctionParameter =  new{GuildCrusade = Crusade, GuildGroupID = guildGroupID};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, SaveGuildCrusadeLevelCallback, OnPlayFabError);
	}

	private void SaveGuildCrusadeLevelCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Message zmenen");
	}

	/// <summary>
	/// The string parameter GuildName hides the Text field of the same name inside this method, so
	/// every GuildName here is the new name.
	/// </summary>
	private void SaveGuildName(string GuildName, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "SaveGuildName";
		Debug.Log("Tohle poslu na server");
		Debug.Log("{\"GuildName\":\""+GuildName+"\",\"GuildGroupID\":\""+guildGroupID+"\"}");
		request.FunctionParameter =  new{GuildName = GuildName, GuildGroupID = guildGroupID};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, SaveGuildNameCallback, OnPlayFabError);
	}

	private void SaveGuildNameCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("guildname zmenen");
	}

	/// <summary>
	/// The offered flag is sent as the raw string typed into CrusadeLevel_Input, with no parsing or
	/// check.
	/// </summary>
	private void SaveOfferedLeadership(string IsOffered, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "SaveOfferedLeadership";
		Debug.Log("Tohle poslu na server");
		Debug.Log("{\"IsOffered\":\""+IsOffered+"\",\"GuildGroupID\":\""+guildGroupID+"\"}");
		request.FunctionParameter =  new{IsOffered = IsOffered, GuildGroupID = guildGroupID};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, SaveOfferedLeadershipCallback, OnPlayFabError);
	}

	private void SaveOfferedLeadershipCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("LeadershipOffered zmenen");
	}

	/// <summary>
	/// Called only from SaveGuildMessageClicked, which always passes a fixed welcome text.
	/// </summary>
	private void SaveGuildMessage(string messageText, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "SaveGuildMessage";
		Debug.Log("Tohle poslu na server");
		Debug.Log("{\"MessageText\":\""+messageText+"\",\"GuildGroupID\":\""+guildGroupID+"\"}");
		request.FunctionParameter =  new{MessageText = messageText, GuildGroupID = guildGroupID};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, SaveGuildMessageCallback, OnPlayFabError);
	}

	private void SaveGuildMessageCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Message zmenen");
	}
	/// <summary>
	/// Starts a three-step chain: records, then membership, then the guild connection. Each step is
	/// sent only from the previous step's success callback, so a failure reaches OnPlayFabError and
	/// the chain stops there.
	/// </summary>
	public void RemovePlayerFrmGuildClicked(){
		RemovePlayerRecordsFromGuild(RemovePlayerFromGuild_PlayerID.text,RemovePlayerFromGuild_GuildID.text+"_guild");
	}
	/// <summary>
	/// Starts a three-step chain: connection, then membership, then records. The connection step
	/// receives the guild ID without a suffix as MasterID.
	/// </summary>
	public void AddPlayerToGuildClicked(){
		AddPlayerToMyGuildConnection(RemovePlayerFromGuild_PlayerID.text,RemovePlayerFromGuild_GuildID.text);
	}
	/// <summary>
	/// Sends only the connection step of the add chain; no membership or records are written.
	/// </summary>
	public void CreatePlayerGuildConnection(){ 
		AddPlayerToMyGuildConnectionOnly(RemovePlayerFromGuild_PlayerID.text,RemovePlayerFromGuild_GuildID.text);
	}
	/// <summary>
	/// Player "P1" produces the keys Name_P1, CrusadeReached_P1, Donate_P1 and Honor_P1, all sent
	/// together for removal from the given group.
	/// </summary>
	private void RemovePlayerRecordsFromGuild(string PlayerID, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "RemovePlayerRecordsFromGuildSharedGroup";
		request.FunctionParameter =  new{For_Name = "Name_"+PlayerID, For_CrusadeReached = "CrusadeReached_"+PlayerID, For_Donate = "Donate_"+PlayerID, For_Honor = "Honor_"+PlayerID,  GuildGroupID = guildGroupID};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, RemovePlayerFromGuildCallback, OnPlayFabError);
	}

	/// <summary>
	/// Continues the chain from the input fields as they read now, not from the arguments of the
	/// first request.
	/// </summary>
	private void RemovePlayerFromGuildCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Hracovy records smazany z Guildy");
		RemovePlayerMembershipFromGuild(RemovePlayerFromGuild_PlayerID.text,RemovePlayerFromGuild_GuildID.text+"_guild");
	}

	/// <summary>
	/// Second removal step: only the player ID and the group ID are sent.
	/// </summary>
	private void RemovePlayerMembershipFromGuild(string PlayerID, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "RemoveGuildMemberFromGuildSharedGroup";
		request.FunctionParameter =  new{PlayerID = PlayerID, GuildGroupID = guildGroupID};
		Debug.Log("POSILAM NA SERVER 2 : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, RemovePlayerMembershipFromGuildCallback, OnPlayFabError);
	}

	/// <summary>
	/// Third removal step, again taking the player ID from the input field.
	/// </summary>
	private void RemovePlayerMembershipFromGuildCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Hracuv membership smazan z guildy");

		RemovePlayerFromGuildConnection(RemovePlayerFromGuild_PlayerID.text);
	}
	/// <summary>
	/// Runs the third removal step on its own, without touching the guild group.
	/// </summary>
	public void RemovePlayerFromGuildConnectionClicked(){
		RemovePlayerFromGuildConnection(RemovePlayerFromGuild_PlayerID.text);
	}
	/// <summary>
	/// Takes only a player ID; no guild or group is named in the request.
	/// </summary>
	private void RemovePlayerFromGuildConnection(string PlayerIDtoRemove){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "RemovePlayerFromGuildConnection";
		request.FunctionParameter =  new{PlayerID = PlayerIDtoRemove};
		Debug.Log("POSILAM NA SERVER 3 : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, RemovePlayerFromGuildConnectionCallback, OnPlayFabError);
	}

	private void RemovePlayerFromGuildConnectionCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("hrac smazan guild connections");
	}


	/// <summary>
	/// Sends the same CloudScript function as AddPlayerToMyGuildConnection, but its callback ends
	/// the flow.
	/// </summary>
	public void AddPlayerToMyGuildConnectionOnly(string playerIDToAdd, string guildMasterID){
		ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest();
		request.FunctionName = "AddPlayerToGuildConnection";
		request.FunctionParameter = new{PlayerID = playerIDToAdd, MasterID = guildMasterID};

		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter.ToString());

		PlayFabClientAPI.ExecuteCloudScript(request, AddPlayerToMyGuildConnectionOnlyCallback, OnPlayFabError);
	}

	private void AddPlayerToMyGuildConnectionOnlyCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("hrac pridan do Guild->Player Connections");
	}

	/// <summary>
	/// First step of the add chain; its callback moves on to membership.
	/// </summary>
	public void AddPlayerToMyGuildConnection(string playerIDToAdd, string guildMasterID){
		ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest();
		request.FunctionName = "AddPlayerToGuildConnection";
		request.FunctionParameter = new{PlayerID = playerIDToAdd, MasterID = guildMasterID};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, AddPlayerToMyGuildConnectionCallback, OnPlayFabError);
	}

	/// <summary>
	/// Appends "_guild" to the typed guild ID for the membership step, so the field must hold the
	/// bare guildmaster ID.
	/// </summary>
	private void AddPlayerToMyGuildConnectionCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("hrac pridan do Guild->Player Connections");
		AddPlayerMembershipToGuild(RemovePlayerFromGuild_PlayerID.text,RemovePlayerFromGuild_GuildID.text+"_guild");
	}

	private void AddPlayerMembershipToGuild(string PlayerID, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "AddGuildMemberToGuild";
		request.FunctionParameter =  new{PlayerID = PlayerID, GuildGroupID = guildGroupID};
		Debug.Log("POSILAM NA SERVER 2 : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, AddPlayerMembershipToGuildCallback, OnPlayFabError);
	}

	/// <summary>
	/// Last hop of the add chain; the display name and crusade come from the DisplayName and
	/// Crusade fields at this moment.
	/// </summary>
	private void AddPlayerMembershipToGuildCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Hracuv membership pridan do guildy");

		AddPlayerRecordsToGuild(RemovePlayerFromGuild_PlayerID.text,RemovePlayerFromGuild_GuildID.text+"_guild",DisplayName.text,Crusade.text);
	}

	/// <summary>
	/// Writes Name_, CrusadeReached_ and Donate_ keys but no Honor_ key, so a new member shows
	/// honor "0" in FillGuildMembersLeaderBoard until an honor record is written.
	/// </summary>
	private void AddPlayerRecordsToGuild(string PlayerID, string guildGroupID,string PlayerName,string PlayerCrusade){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "AddPlayerRecordsToGuild";
		request.FunctionParameter =  new{For_Name = "Name_"+PlayerID, For_CrusadeReached = "CrusadeReached_"+PlayerID, For_Donate = "Donate_"+PlayerID, GuildGroupID = guildGroupID,Player_Name = PlayerName,Player_Crusade = PlayerCrusade};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, AddPlayerRecordsToGuildCallback, OnPlayFabError);
	}

	private void AddPlayerRecordsToGuildCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Hracuvy records pridany do guildy");
	}

	/// <summary>
	/// The amount is the raw input string, sent under Total_Honor together with the player's
	/// Donate_ key.
	/// </summary>
	private void SavePlayerDonate(string PlayerID, string guildGroupID,string DonateAmount){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "SavePlayerGuildDonate";
		request.FunctionParameter =  new{For_Donate = "Donate_"+PlayerID, GuildGroupID = guildGroupID, Total_Honor = DonateAmount};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, SavePlayerDonateCallback, OnPlayFabError);
	}

	private void SavePlayerDonateCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Hracuvy donate zmenen");
	}

	/// <summary>
	/// The amount is the raw input string, sent as New_Honor together with the player's Honor_ key.
	/// </summary>
	private void SavePlayerHonor(string PlayerID, string guildGroupID,string HonorAmount){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "SavePlayerGuildHonor";
		request.FunctionParameter =  new{For_Honor = "Honor_"+PlayerID, GuildGroupID = guildGroupID, New_Honor = HonorAmount};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, SavePlayerHonorCallback, OnPlayFabError);
	}

	private void SavePlayerHonorCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Hracuvy honor zmenen");
	}

	/// <summary>
	/// Calls the same CloudScript function as RemoveKeyFromSharedGroup, with the group fixed to
	/// GuildConnections_Shared; used by DeleteGuildCallback once per key.
	/// </summary>
	private void RemoveKeyFromPlayerGuildConnectionSharedGroup(string keyToRemove){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "RemoveKeyFromSharedGroup";
		request.FunctionParameter =  new{GroupID = "GuildConnections_Shared", KeyToRemove = keyToRemove};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, RemoveKeyFromPlayerGuildConnectionSharedGroupCallback, OnPlayFabError);
	}

	private void RemoveKeyFromPlayerGuildConnectionSharedGroupCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Zaznam z connection shared gorupy smazan");
	}

	/// <summary>
	/// Generic key removal; the group ID is passed unchanged, so it must already include any
	/// suffix.
	/// </summary>
	private void RemoveKeyFromSharedGroup(string keyToRemove, string guildGroupID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "RemoveKeyFromSharedGroup";
		request.FunctionParameter =  new{GroupID = guildGroupID, KeyToRemove = keyToRemove};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, RemoveKeyFromSharedGroupCallback, OnPlayFabError);
	}

	private void RemoveKeyFromSharedGroupCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Key Smazan");
	}

	/// <summary>
	/// The group is the typed player ID plus "_FriendsShared", and the key to remove comes from
	/// CrusadeLevel_Input.
	/// </summary>
	public void RemoveKeyFromFriendsSharedGroup(){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "RemoveKeyFromSharedGroup";
		string FriendShareGroup = RemovePlayerFromGuild_PlayerID.text+"_FriendsShared";
		request.FunctionParameter =  new{GroupID = FriendShareGroup, KeyToRemove = CrusadeLevel_Input.text};
		Debug.Log("POSILAM NA SERVER : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, RemoveKeyFromFriendsSharedGroupCallback, OnPlayFabError);
	}

	private void RemoveKeyFromFriendsSharedGroupCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Key Smazan");
	}

	/// <summary>
	/// The target player comes from playfabID_Input, the group ID from Guild_Input and the amount
	/// from CrusadeLevel_Input.
	/// </summary>
	public void SavePlayerDonateClicked(){
		SavePlayerDonate(playfabID_Input.text,Guild_Input.text,CrusadeLevel_Input.text);
	}

	public void SavePlayerHonorClicked(){
		SavePlayerHonor(playfabID_Input.text,Guild_Input.text,CrusadeLevel_Input.text);
	}

	/// <summary>
	/// Removes the key typed in CrusadeLevel_Input from the group typed in Guild_Input.
	/// </summary>
	public void DeleteKeyClicked(){
		RemoveKeyFromSharedGroup(CrusadeLevel_Input.text,Guild_Input.text);
	}




	/// <summary>
	/// The shared failure callback for every request in this class. The branches are tested in
	/// order and the first match wins; InvalidParams is told apart by whether ErrorDetails names
	/// Password or Username. It only logs, so a chain that failed is not resumed and unmatched
	/// codes get just the first log line.
	/// </summary>
	private void OnPlayFabError(PlayFabError error) {
		Debug.Log("Got an error: " + error.Error + " ErrorMessage: " + error.ErrorMessage + " HttpCode: " + error.HttpCode);
		if((error.Error == PlayFabErrorCode.InvalidParams && error.ErrorDetails.ContainsKey("Password")) || error.Error == PlayFabErrorCode.InvalidPassword) {
			Debug.Log("Invalid pass");
		} else if((error.Error == PlayFabErrorCode.InvalidParams && error.ErrorDetails.ContainsKey("Username")) || error.Error == PlayFabErrorCode.InvalidUsername) {
			Debug.Log("Invalid username");
		} else if(error.Error == PlayFabErrorCode.EmailAddressNotAvailable) {
			Debug.Log("email not available");
		} else if(error.Error == PlayFabErrorCode.UsernameNotAvailable) {
			Debug.Log("Username not available");
		} else if(error.Error == PlayFabErrorCode.UnableToConnectToDatabase) {
			Debug.Log("Connection Lost?!");
		} else if(error.Error == PlayFabErrorCode.ServiceUnavailable) {
			Debug.Log("Connection Lost?!");
		} else if(error.Error == PlayFabErrorCode.InternalServerError) {
			Debug.Log("Connection Lost?!");
		} else if(error.Error == PlayFabErrorCode.JavascriptException) {
			Debug.Log("Connection Lost?!");
		} else if(error.Error == PlayFabErrorCode.Success) {
			Debug.Log("Connection Lost?! - Success error");
		} else if(error.Error == PlayFabErrorCode.AccountBanned) {
			Debug.Log("Account Banned");
		}
	}



	/// <summary>
	/// Top 100 of Guild_Honor with no StartPosition set in the request.
	/// </summary>
	public void LoadGuildHonorLeaderboard(){
		PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
			{
				MaxResultsCount = 100,
				StatisticName = "Guild_Honor"
			},
			LoadGuildHonorLeaderboardCallback, OnPlayFabError);
	}

	/// <summary>
	/// Logs every entry, then draws the rows through FillLeaderBoard; the gem, crusade and valor
	/// callbacks follow the same pattern.
	/// </summary>
	private void LoadGuildHonorLeaderboardCallback(GetLeaderboardResult result)
	{
		Debug.Log("--------------------------GUILD HONOR LEADERBOARDS--------------------------------");
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Gems : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
		}
		Debug.Log("---------------------------GUILD HONOR LEADERBOARDS-----------------------------");
		FillLeaderBoard(result);
	}

	public void LoadGuildCrusadeLeaderboard(){
		PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
			{
				MaxResultsCount = 100,
				StatisticName = "Guild_Crusade"
			},
			LoadGuildCrusadeLeaderboardCallback, OnPlayFabError);
	}

	private void LoadGuildCrusadeLeaderboardCallback(GetLeaderboardResult result)
	{
		Debug.Log("--------------------------GUILD CRUSADE LEADERBOARDS--------------------------------");
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Gems : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
		}
		Debug.Log("---------------------------GUILD CRUSADE LEADERBOARDS-----------------------------");
		FillLeaderBoard(result);
	}


	/// <summary>
	/// An empty FromPosition_Input gives start 0 and "50" gives 50. Non-numeric text makes
	/// Int32.Parse throw before the request is sent.
	/// </summary>
	public void LoadGemLeaderboard(){
		PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
			{
				MaxResultsCount = GEMS_RETURN_COUNT,
				StatisticName = "Player_Gems",
				StartPosition = FromPosition_Input.text == string.Empty ? 0 : System.Int32.Parse(FromPosition_Input.text)
			},
			LoadGemLeaderboardCallback, OnPlayFabError);
	}

	private void LoadGemLeaderboardCallback(GetLeaderboardResult result)
	{
		Debug.Log("--------------------------GEMS LEADERBOARDS--------------------------------");
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Gems : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
		}
		Debug.Log("---------------------------GEMS LEADERBOARDS-----------------------------");
		FillLeaderBoard(result);
	}

	/// <summary>
	/// Same paging as the gem board, but with ARENA_VALOR_RETURN_COUNT and the valor session
	/// statistic.
	/// </summary>
	public void LoadValorLeaderboard(){
		PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
			{
				MaxResultsCount = ARENA_VALOR_RETURN_COUNT,
				StatisticName = "Arena_ValorArena_Session_10",
				StartPosition = FromPosition_Input.text == string.Empty ? 0 : System.Int32.Parse(FromPosition_Input.text)
			},
			LoadValorLeaderboardCallback, OnPlayFabError);
	}

	private void LoadValorLeaderboardCallback(GetLeaderboardResult result)
	{
		Debug.Log("--------------------------VALOR LEADERBOARDS--------------------------------");
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Valor : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
		}
		Debug.Log("---------------------------VALOR LEADERBOARDS-----------------------------");
		FillLeaderBoard(result);
	}

	/// <summary>
	/// Always reads the top 100 from position 0 of the valor statistic, ignoring FromPosition_Input
	/// and ARENA_VALOR_RETURN_COUNT.
	/// </summary>
	public void AwardForArenaValor(){
		GetLeaderboardRequest request  = new GetLeaderboardRequest();
		request.MaxResultsCount = 100;
		request.StatisticName = "Arena_ValorArena_Session_10";
		request.StartPosition = 0;

		PlayFabClientAPI.GetLeaderboard(request, AwardForArenaValorCallback, OnPlayFabError);
	}
	private void AwardForArenaValorCallback(GetLeaderboardResult result)
	{
		Debug.Log("--------------------------VALOR LEADERBOARDS--------------------------------");
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Valor : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
			// Sends one grant request per entry, all with the same three item names, back to back
			// without waiting; each reply is handled on its own.
			GiveArenaRewardsForValor(entre.PlayFabId, "Card_Legendary","Gems_Small","Heirlooms_1000");
		}
		Debug.Log("---------------------------VALOR LEADERBOARDS-----------------------------");
	}

	/// <summary>
	/// Sends Grant3ItemsToPlayer for one player, with three item IDs passed as For_Item1 to
	/// For_Item3.
	/// </summary>
	private void GiveArenaRewardsForValor(string playerID, string prize1, string prize2, string prize3){
		Debug.Log("Udeluji odmenu hraci : " + playerID);
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "Grant3ItemsToPlayer";
		request.FunctionParameter =  new{ForPlayer = playerID,For_Item1 = prize1, For_Item2 = prize2,  For_Item3 = prize3};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, GiveArenaRewardsForValorCallback, OnPlayFabError);
	}

	private void GiveArenaRewardsForValorCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Odmena udelena!");
	}
	// END of Arne Valor


	private void LoadupOponentDeckFromStrings(){
		// Cleared first so that a reload replaces the deck instead of appending to it.
		OponentDeck.Clear();
		// The trailing ";" leaves an empty last element, which the check below skips: "5;12;"
		// splits to "5", "12" and "" and yields cards 5 and 12. A non-numeric piece makes
		// Int32.Parse throw.
		string[] cardInfos_Deck = oponent_Deck_string.Split(';');
		foreach(string cardInfoString in cardInfos_Deck){
			if(cardInfoString != string.Empty){
				OponentDeck.Add(Int32.Parse(cardInfoString));
			}
		}
		//Fill the UI cards with them
		int index = 0;
		// All slots are hidden first so that slots from a longer earlier deck do not stay visible.
		foreach(Card cardUI in OponentCards_UI){cardUI.MyGO.SetActive(false);}

		foreach(int playerCardID_ByINT in OponentDeck){
			// Slot i gets card i, so a deck longer than OponentCards_UI throws
			// ArgumentOutOfRangeException partway through filling.
			this.OponentCards_UI[index].OwnerPlayfaID = "NONE";
			this.OponentCards_UI[index].Card_ID_by_INT = playerCardID_ByINT;
			this.OponentCards_UI[index].MyGO.SetActive(true);
			index++;
		}
		// Casts the first ID to CardManager.ALL_CARDS for the log, or logs an empty string for an
		// empty deck.
		Debug.Log("Nepriteluv Deck ma karet: " +this.OponentDeck.Count+ "1. karta je :" + (this.OponentDeck.Count > 0 ? ((CardManager.ALL_CARDS)this.OponentDeck[0]).ToString() : ""));

	}

	/// <summary>
	/// Reads the user data of the player typed in playfabID_Input.
	/// </summary>
	public void GetOponentDeck(){
		PlayFabClientAPI.GetUserData(new GetUserDataRequest {
			PlayFabId = playfabID_Input.text
		}, GetOponentDeckCallback, OnPlayFabError);
	}

	/// <summary>
	/// Uses the stored PlayerCards_Deck value if it exists, otherwise the fixed four-card string
	/// "5;12;13;19". Either value goes through the setter into the backing field that
	/// LoadupOponentDeckFromStrings splits.
	/// </summary>
	private void GetOponentDeckCallback(GetUserDataResult result) {
		if (result.Data.ContainsKey("PlayerCards_Deck")){
			this.Oponent_Deck_string = result.Data["PlayerCards_Deck"].Value.ToString();
		}else{
			this.Oponent_Deck_string = "5;12;13;19";
		}

		LoadupOponentDeckFromStrings();
	}


	/// <summary>
	/// Shared by all four leaderboard display callbacks; each call replaces the rows under
	/// UI_Marker.
	/// </summary>
	public void FillLeaderBoard(GetLeaderboardResult result){
		foreach (Transform child in UI_Marker.transform) {
			GameObject.Destroy(child.gameObject);
		}

		Vector3 fillingPosition = UI_Marker.transform.position;
		// The content height is 40 per entry, so 100 entries give 4000 units.
		UI_Content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 40 * result.Leaderboard.Count);
		// Numbering starts from the first entry's Position and is incremented before each row, so
		// entries at positions 50 and 51 are shown as ranks 51 and 52.
		int actualPosition = result.Leaderboard.Count > 0 ? result.Leaderboard[0].Position : 0;
		foreach (var entre in result.Leaderboard)
		{
			actualPosition++;
			GameObject newRecord = (GameObject)Instantiate(Rank_Entry, fillingPosition, new Quaternion());
			// SetParent keeps the world transform by default, so the scale is reset to 1 next to
			// make the row take on the parent's scale.
			newRecord.transform.SetParent(UI_Marker.transform.gameObject.transform);
			newRecord.transform.localScale = new Vector3(1,1,1);
			Admin_RankEntry entryScript = newRecord.GetComponent<Admin_RankEntry>();
			// A null DisplayName leaves the prefab's default name text in place.
			if(entre.DisplayName != null){
				entryScript.Name.text = entre.DisplayName;
			}
			entryScript.ID.text = entre.PlayFabId;
			entryScript.Rank.text = actualPosition.ToString();
			entryScript.ValorGems.text = entre.StatValue.ToString();

			// Rows are placed 25 world units apart, starting at UI_Marker's position.
			fillingPosition.y -= 25;
			entryScript.RefreshEntry();
		}
	}//End



	/// <summary>
	/// Sends only a ReportPlayer request with a fixed comment for the ID in playfabID_Input;
	/// nothing here applies a ban directly.
	/// </summary>
	public void BanPlayer(){
		PlayFabClientAPI.ReportPlayer(new ReportPlayerClientRequest{
			ReporteeId = playfabID_Input.text,
			Comment = "Je to cheater"
		}, BanPlayerCallback, OnPlayFabError);
	}

	public void BanPlayerCallback(ReportPlayerClientResult result){
		Debug.Log("Player Reported");
	}


	/// <summary>
	/// Rewards the top 15 guilds of Guild_Honor. The place counter is reset here so that the first
	/// guild processed gets place 1.
	/// </summary>
	public void AwardMonthlyGuildWarsRewards(){
		this.Guild_Place_In_GuildWars = 0;
		PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
			{
				MaxResultsCount = 15,
				StatisticName = "Guild_Honor"
			},
			AwardMonthlyGuildWarsRewardsCallback, OnPlayFabError);
	}

	private void AwardMonthlyGuildWarsRewardsCallback(GetLeaderboardResult result)
	{
		// Cleared before the refill so that a rerun does not keep IDs from the previous board.
		this.GuildmasterID.Clear();
		Debug.Log("--------------------------GUILD HONOR LEADERBOARDS--------------------------------");
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			this.GuildmasterID.Add(entre.PlayFabId);

			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Gems : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
		}
		Debug.Log("---------------------------GUILD HONOR LEADERBOARDS-----------------------------");
		StartCoroutine(this.CallRewards());
	}

	/// <summary>
	/// For each guildmaster it increments the place, asks for the guild's members and waits 10
	/// seconds, so 15 guilds take about 150 seconds. The reward tier is chosen in the callback from
	/// the place counter as it stands when that callback runs.
	/// </summary>
	private IEnumerator CallRewards(){
		int on_index = 0;
		while(on_index < this.GuildmasterID.Count){
			this.Guild_Place_In_GuildWars++;
			GetGuildSharedGroupForGuildWarsAward(this.GuildmasterID[on_index]);
			yield return new WaitForSeconds(10);
			on_index++;
		}
	}

	/// <summary>
	/// The group ID is the guildmaster's PlayFab ID plus "_guild".
	/// </summary>
	private void GetGuildSharedGroupForGuildWarsAward(string guildGroupID){
		Debug.Log ("Ziskavam membry guildy :" + guildGroupID + "_guild");
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = guildGroupID+"_guild", GetMembers = true}, GetGuildSharedGroupForGuildWarsAwardCallback, OnPlayFabError);
	}

	/// <summary>
	/// Tiers by place: 1, 2 and 3 each have their own tier, then 4 to 6, 7 to 10 and 11 to 15.
	/// Place 5, for example, gets Gems_1000, Dust_20000 and Gold_350000. The members are copied
	/// into GuildMembersList first because GiveGuildRewardsForHonor grants to that list.
	/// </summary>
	private void GetGuildSharedGroupForGuildWarsAwardCallback(GetSharedGroupDataResult result) {
		this.GuildMembersList.Clear();
		this.GuildMembersList = new List<string>(result.Members);
		if(this.Guild_Place_In_GuildWars == 1){
			GiveGuildAwards_Rank1();
		}else if(this.Guild_Place_In_GuildWars == 2){
			GiveGuildAwards_Rank2();
		}else if(this.Guild_Place_In_GuildWars == 3){
			GiveGuildAwards_Rank3();
		}else if(this.Guild_Place_In_GuildWars == 4 || this.Guild_Place_In_GuildWars == 5 ||this.Guild_Place_In_GuildWars == 6){
			GiveGuildAwards_Rank46();
		}else if(this.Guild_Place_In_GuildWars == 7 || this.Guild_Place_In_GuildWars == 8 || this.Guild_Place_In_GuildWars == 9 ||this.Guild_Place_In_GuildWars == 10){
			GiveGuildAwards_Rank710();
		}else if(this.Guild_Place_In_GuildWars == 11 || this.Guild_Place_In_GuildWars== 12 || this.Guild_Place_In_GuildWars == 13 || this.Guild_Place_In_GuildWars == 14 ||this.Guild_Place_In_GuildWars == 15){
			GiveGuildAwards_Rank1115();
		}
	}


	/// <summary>
	/// Takes the full shared group ID, suffix included.
	/// </summary>
	public void GetGuildSharedGroup(string guildGroupID){
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = guildGroupID, GetMembers = true}, GetGuildSharedGroupCallback, OnPlayFabError);
	}

	/// <summary>
	/// Logs the members and every record, then sums all Honor_ values: Honor_A "120" and Honor_B
	/// "30" give 150. A non-numeric honor value makes Int32.Parse throw before
	/// FillGuildMembersLeaderBoard is reached.
	/// </summary>
	private void GetGuildSharedGroupCallback(GetSharedGroupDataResult result) {
		Debug.Log("--------Guild_Shared---------");

		Debug.Log("--------Members---------");
		foreach(string member in result.Members){
			Debug.Log(member);
		}
		int totalHonor = 0;
		Debug.Log("--------Records---------");
		foreach (var eachData in result.Data){
			if(eachData.Key == null){Debug.Log("doprdky Key je null");}
			else if(eachData.Value == null){Debug.Log("doprdky Value je null : " + eachData.Key);}
			else if(eachData.Value.Value == null){Debug.Log("doprdky item.Value.Value je null : " + eachData.Key);}
			else {Debug.Log(eachData.Key.ToString() + " : " + eachData.Value.Value.ToString());}

			if(eachData.Key.StartsWith("Honor_") && eachData.Value != null && eachData.Value.Value != null){
				totalHonor+=Int32.Parse(eachData.Value.Value);
			}
		}
		Debug.Log("TotalHonor: " + totalHonor);

		Debug.Log("---------END--Guild_Shared--END---------");

		FillGuildMembersLeaderBoard(result);
	}

	/// <summary>
	/// Reads the top 100 guilds by honor so that each guild's member honor records can be deleted
	/// and its guildmaster's honor reset.
	/// </summary>
	public void DeleteHonorPointFromEveryGuild(){
		GetLeaderboardRequest request = new GetLeaderboardRequest();
		request.StartPosition = 0;
		request.MaxResultsCount = 100;
		request.StatisticName = "Guild_Honor";
		PlayFabClientAPI.GetLeaderboard(request, DeleteHonorPointFromEveryGuildCallback,OnPlayFabError);
	}

	private void DeleteHonorPointFromEveryGuildCallback(GetLeaderboardResult result)
	{
		StartCoroutine(this.CallDeletes(result));

	}
	/// <summary>
	/// Entries with StatValue below 0 are skipped with no wait. Every other entry sends one group
	/// read and then waits 8 seconds before the next.
	/// </summary>
	private IEnumerator CallDeletes(GetLeaderboardResult result){
		int index = 1;
		foreach (var entre in result.Leaderboard)
		{
			Debug.Log(index + ".) " + entre.StatValue.ToString() + " Honor : " + entre.PlayFabId + " - " + entre.DisplayName);
			index++;
			if(entre.StatValue >= 0){
				GetGuildMembersHonorRecords(entre.PlayFabId);
				yield  return new WaitForSeconds(8);
			}
		}

	}

	/// <summary>
	/// Appends "_guild" to build the group ID and stores the bare ID for the callback.
	/// </summary>
	public void GetGuildMembersHonorRecords(string guildmasterID){
		GetSharedGroupDataRequest request = new GetSharedGroupDataRequest();
		request.SharedGroupId = guildmasterID+"_guild";
		request.GetMembers = true;
		this.GuildmasterID_guildyCoZrovnaMazu = guildmasterID;
		PlayFabClientAPI.GetSharedGroupData(request, GetGuildMembersHonorRecordsCallback, OnPlayFabError);
	}
	/// <summary>
	/// Expects the full group ID in Guild_Input; Replace strips the suffix to recover the
	/// guildmaster, so "X_guild" becomes "X".
	/// </summary>
	public void GetGuildMembersHonorRecords(){
		this.GuildmasterID_guildyCoZrovnaMazu = Guild_Input.text.Replace("_guild", "");
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = Guild_Input.text, GetMembers = true}, GetGuildMembersHonorRecordsCallback, OnPlayFabError);
	}

	/// <summary>
	/// Collects only Honor_ keys whose value parses above 0; zero and negative records are left
	/// alone. A non-numeric value throws in Int32.Parse.
	/// </summary>
	private void GetGuildMembersHonorRecordsCallback(GetSharedGroupDataResult result) {


		string guildmaster = this.GuildmasterID_guildyCoZrovnaMazu;
		List<string> honorRecords = new List<string>();
		List<int> honorValue = new List<int>();
		Debug.Log("--------Guild_Shared---------");

		Debug.Log("--------Members---------");
		foreach(string member in result.Members){
			Debug.Log(member);
		}
		Debug.Log("--------Records---------");
		foreach (var eachData in result.Data)
		{
			if(eachData.Key.StartsWith("Honor_") && eachData.Value.Value != null && Int32.Parse(eachData.Value.Value)>0){
				honorRecords.Add(eachData.Key);
				Debug.Log("Pridvam typka Honor : " + eachData.Key);
			}
		}
		Debug.Log("---------END--Guild_Shared--END---------");
		// More than ten records are only warned about; RemoveHonorPointsFromGuild deletes the
		// first ten.
		if(honorRecords.Count > 10){
			Debug.LogWarning("GUILDA MA MOC _HONOR zaznamu!: " + honorRecords.Count.ToString()+":"+guildmaster);
		}
		RemoveHonorPointsFromGuild(honorRecords, guildmaster);
	}

	/// <summary>
	/// Reads the fixed ReportedPlayers_SharedGroup without members and logs each key, value and
	/// LastUpdated.
	/// </summary>
	public void GetReportedPlayerRecords(){
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = "ReportedPlayers_SharedGroup", GetMembers = false}, GetReportedPlayerRecordsCallback, OnPlayFabError);
	}

	private void GetReportedPlayerRecordsCallback(GetSharedGroupDataResult result) {

		Debug.Log("--------ReportedPlayers---------");
		Debug.Log("--------Records---------");
		foreach (var eachData in result.Data)
		{
			Debug.Log(eachData.Key + " - " + eachData.Value.Value + " - " + eachData.Value.LastUpdated);
		}
		Debug.Log("---------END--ReportedPlayers--END---------");
	}

	/// <summary>
	/// The group is the typed player ID plus "_FriendsShared"; only its records are logged.
	/// </summary>
	public void ShowFriendsSharedGroup(){
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = RemovePlayerFromGuild_PlayerID.text+"_FriendsShared", GetMembers = false}, ShowFriendsSharedGroupCallback, OnPlayFabError);
	}

	private void ShowFriendsSharedGroupCallback(GetSharedGroupDataResult result) {

		Debug.Log("--------FriendsSharedGroup---------");
		Debug.Log("--------Records---------");
		foreach (var eachData in result.Data){
			Debug.Log(eachData.Key + " - " + eachData.Value.Value + " - " + eachData.Value.LastUpdated);
		}
		Debug.Log("---------END--FriendsSharedGroup--END---------");
	}



	/// <summary>
	/// An empty list sends nothing, so neither the deletion nor the guildmaster reset happens. For
	/// 1 to 10 records, keys DataToDelete_1 up to DataToDelete_N are filled. Any count above 10
	/// falls to the last branch, which sends only the first ten, so with 12 records the 11th and
	/// 12th remain.
	/// </summary>
	private void RemoveHonorPointsFromGuild(List<string> honorRecords, string guildmasterID){
		if(honorRecords.Count > 0){
			var request = new ExecuteCloudScriptRequest();
			request.FunctionName = "RemoveGuildHonorRecords";

			if(honorRecords.Count == 1){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0]};
			}else if(honorRecords.Count == 2){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1]};
			}else if(honorRecords.Count == 3){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2]};
			}else if(honorRecords.Count == 4){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3]};
			}else if(honorRecords.Count == 5){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3], DataToDelete_5 = honorRecords[4]};
			}else if(honorRecords.Count == 6){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3], DataToDelete_5 = honorRecords[4], DataToDelete_6 = honorRecords[5]};
			}else if(honorRecords.Count == 7){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3], DataToDelete_5 = honorRecords[4], DataToDelete_6 = honorRecords[5], DataToDelete_7 = honorRecords[6]};
			}else if(honorRecords.Count == 8){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3], DataToDelete_5 = honorRecords[4], DataToDelete_6 = honorRecords[5], DataToDelete_7 = honorRecords[6], DataToDelete_8 = honorRecords[7]};
			}else if(honorRecords.Count == 9){
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3], DataToDelete_5 = honorRecords[4], DataToDelete_6 = honorRecords[5], DataToDelete_7 = honorRecords[6], DataToDelete_8 = honorRecords[7], DataToDelete_9 = honorRecords[8]};
			}else{
				request.FunctionParameter =  new{For_Name = guildmasterID+"_guild", DataToDelete_1 = honorRecords[0], DataToDelete_2 = honorRecords[1], DataToDelete_3 = honorRecords[2], DataToDelete_4 = honorRecords[3], DataToDelete_5 = honorRecords[4], DataToDelete_6 = honorRecords[5], DataToDelete_7 = honorRecords[6], DataToDelete_8 = honorRecords[7], DataToDelete_9 = honorRecords[8], DataToDelete_10 = honorRecords[9]};
			}
			Debug.Log("POSILAM NA SERVER : " + request.FunctionName);

			PlayFabClientAPI.ExecuteCloudScript(request, RemoveHonorPointsFromGuildCallback, OnPlayFabError);
			// Sent right after the delete request rather than from its callback, so the reset goes
			// out even if the deletion later fails.
			ResetGuildMasterHonor(guildmasterID);
		}

	}

	private void RemoveHonorPointsFromGuildCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Honorpoints smazanyz Guildy");
	}

	public void test(){
		Debug.Log(RemovePlayerFromGuild_GuildID.text);
	}


	/// <summary>
	/// Takes the guildmaster ID from the RemovePlayerFromGuild_GuildID field; the overload below
	/// takes it as an argument.
	/// </summary>
	private void ResetGuildMasterHonor(){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "ResetGuildmasterHonor";
		Debug.Log("Tohle poslu na server");
		Debug.Log("{\"PlayerID\":\""+this.RemovePlayerFromGuild_GuildID.text+"\"}");
		request.FunctionParameter =  new{PlayerID = RemovePlayerFromGuild_GuildID.text};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, ResetGuildMasterHonorCallback, OnPlayFabError);
	}

	private void ResetGuildMasterHonor(string guildMasterID){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "ResetGuildmasterHonor";
		Debug.Log("Tohle poslu na server");
		Debug.Log("{\"PlayerID\":\""+guildMasterID+"\"}");
		request.FunctionParameter =  new{PlayerID = guildMasterID};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, ResetGuildMasterHonorCallback, OnPlayFabError);
	}

	private void ResetGuildMasterHonorCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Honor GM resetovan zmenen");
	}
	/// <summary>
	/// Each tier method grants its three items to every ID in GuildMembersList. Called by hand, it
	/// therefore rewards whichever guild was loaded last by ShowGuildClicked or by the guild war
	/// reward flow.
	/// </summary>
	public void GiveGuildAwards_Rank1(){
		GiveGuildRewardsForHonor("Gems_4000","Dust_50000","Gold_1000000");
	}
	public void GiveGuildAwards_Rank2(){
		GiveGuildRewardsForHonor("Gems_3000","Dust_40000","Gold_750000");
	}
	public void GiveGuildAwards_Rank3(){
		GiveGuildRewardsForHonor("Gems_2000","Dust_30000","Gold_500000");
	}
	public void GiveGuildAwards_Rank46(){
		GiveGuildRewardsForHonor("Gems_1000","Dust_20000","Gold_350000");
	}
	public void GiveGuildAwards_Rank710(){
		GiveGuildRewardsForHonor("Gems_750","Dust_12500","Gold_200000");
	}
	public void GiveGuildAwards_Rank1115(){
		GiveGuildRewardsForHonor("Gems_375","Dust_6250","Gold_100000");
	}

	/// <summary>
	/// Sends one grant request per member, back to back; an empty member list sends nothing.
	/// </summary>
	private void GiveGuildRewardsForHonor(string prize1,string prize2,string prize3){
		foreach(string member in this.GuildMembersList){
			Debug.Log("Udeluji odmenu hraci : " + member);
			var request = new ExecuteCloudScriptRequest();
			request.FunctionName = "Grant3ItemsToPlayer";
			request.FunctionParameter =  new{ForPlayer = member,For_Item1 = prize1, For_Item2 = prize2,  For_Item3 = prize3};
			Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

			PlayFabClientAPI.ExecuteCloudScript(request, GiveGuildRewardsForHonorCallback, OnPlayFabError);
		}
	}

	private void GiveGuildRewardsForHonorCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Odmena udelena!");
	}

	/// <summary>
	/// Replaced by both FillGuildMembersLeaderBoard and the guild war members callback; the Clear
	/// before each reassignment empties the previous list object.
	/// </summary>
	private List<string> GuildMembersList = new List<string>();
	/// <summary>
	/// Updates the member list and clears the old rows before reading the guild keys below. A
	/// missing Guild_Crusade, Guild_Name or Guild_Message key makes the indexer throw, so no rows
	/// are drawn.
	/// </summary>
	public void FillGuildMembersLeaderBoard(GetSharedGroupDataResult result){
		this.GuildMembersList.Clear();
		this.GuildMembersList = new List<string>(result.Members);
		Debug.Log("Poceet Memberu: " + this.GuildMembersList.Count);
		foreach (Transform child in UI_Marker.transform) {
			GameObject.Destroy(child.gameObject);
		}

		Vector3 fillingPosition = UI_Marker.transform.position;
		Dictionary<string,int> donate = new Dictionary<string, int>();
		Dictionary<string,int> honor = new Dictionary<string, int>();
		Dictionary<string,string> crusadeReached = new Dictionary<string, string>();
		Dictionary<string,string> crusadeName = new Dictionary<string, string>();
		this.CrusadeNumber.text = result.Data["Guild_Crusade"].Value;
		GuildName.text =  result.Data["Guild_Name"].Value;
		GuildMessage.text =  result.Data["Guild_Message"].Value;
		foreach(KeyValuePair<string, SharedGroupDataRecord> item in result.Data)
		{
			if(item.Key.StartsWith("Donate_") && item.Value.Value != null)
			{
				// Each prefix is cut by its length: 7 for "Donate_", 6 for "Honor_", 15 for
				// "CrusadeReached_" and 5 for "Name_". "Donate_P1" becomes "P1".
				string removedKey = item.Key.Remove(0,7);
				donate.Add(removedKey,Int32.Parse(item.Value.Value));
			}
			if(item.Key.StartsWith("Honor_") && item.Value.Value != null)
			{
				string removedKey = item.Key.Remove(0,6);
				honor.Add(removedKey,Int32.Parse(item.Value.Value));
			}
			// Unlike donate and honor, crusade and name records are taken even when their value is
			// null.
			if(item.Key.StartsWith("CrusadeReached_"))
			{
				string removedKey = item.Key.Remove(0,15);
				crusadeReached.Add(removedKey,item.Value.Value);
			}
			if(item.Key.StartsWith("Name_"))
			{
				string removedKey = item.Key.Remove(0,5);
				crusadeName.Add(removedKey,item.Value.Value);
			}
		}
		if (result.Data.ContainsKey("Guild_Chat")){
			Debug.Log("GuildChat:");
			Debug.Log(result.Data["Guild_Chat"].Value);
		} 
		// Sorted by donation, highest first: 500, 1200 and 80 become 1200, 500 and 80.
		List<KeyValuePair<string,int>> donationList = donate.ToList();
		donationList.Sort((firstPair,nextPair) => {
			return nextPair.Value.CompareTo(firstPair.Value);
		});

		// Only players with a Donate_ record get a row; a name, crusade or honor record without a
		// donation is not shown.
		foreach(KeyValuePair<string,int> pair in donationList){
			GameObject newRecord = (GameObject)Instantiate(GuildRank_Entry, fillingPosition, new Quaternion());
			newRecord.transform.SetParent(UI_Marker.transform.gameObject.transform);
			newRecord.transform.localScale = new Vector3(1,1,1);
			GuildMember_Ranking_Entry entryScript = newRecord.GetComponent<GuildMember_Ranking_Entry>();
			if(pair.Key!= null)
			{
				if(crusadeName.ContainsKey(pair.Key)){
					entryScript.Name.text = crusadeName[pair.Key];
				}else{
					entryScript.Name.text = "IDIOT BEZE JMENA- KICK!";
				}
			}else{
				entryScript.Name.text = "IDIOT BEZE JMENA- KICK!";
			}

			if(crusadeReached.ContainsKey(pair.Key)){
				entryScript.CrusadeReached.text = crusadeReached[pair.Key];
			}else{
				entryScript.CrusadeReached.text = "0";
			}
			// "#,##0" adds group separators of the current culture, so 1234567 shows as 1,234,567
			// under an English culture.
			entryScript.Donate.text = pair.Value.ToString("#,##0");
			entryScript.PlayerID = pair.Key;
			if(honor.ContainsKey(pair.Key)){
				entryScript.Honor.text =  honor[pair.Key].ToString();
			}else{
				entryScript.Honor.text = "0";
			}

			// Rows are 30 units apart, and the content is not resized here, unlike
			// FillLeaderBoard.
			fillingPosition.y -= 30;
		}
		// The total of all Donate_ values, shown without separators: 1200 + 500 + 80 gives "1780".
		int donateSum = 0;
		foreach(KeyValuePair<string,int> item in donate){
			donateSum+=item.Value;
		}
		GuildDonated.text = donateSum.ToString();
	}

	/// <summary>
	/// Uses the Guild_Input text exactly as typed as the shared group ID.
	/// </summary>
	public void ShowGuildClicked(){
		GetGuildSharedGroup(this.Guild_Input.text);
	}

	/// <summary>
	/// Always sends the same fixed welcome text; only the target group comes from input.
	/// </summary>
	public void SaveGuildMessageClicked(){
		SaveGuildMessage("Welcome everyone!Have fun!",this.Guild_Input.text);
	}
	/// <summary>
	/// These three buttons all take their value from CrusadeLevel_Input and their group from
	/// Guild_Input.
	/// </summary>
	public void SaveCrusadeLevelClicked(){
		this.SaveGuildCrusadeLevel(this.CrusadeLevel_Input.text,this.Guild_Input.text);
	}
	public void SaveGuildNameClicked(){
		this.SaveGuildName(this.CrusadeLevel_Input.text,this.Guild_Input.text);
	}

	public void SaveOfferedLeadershipClicked(){
		this.SaveOfferedLeadership(this.CrusadeLevel_Input.text,this.Guild_Input.text);
	}




	public void GetGuildConnectionsSharedGroup(){
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = "GuildConnections_Shared", GetMembers = true}, GetGuildConnectionsSharedGroupCallback, OnPlayFabError);
	}

	/// <summary>
	/// Counts how many connection records point to each guildmaster: P1→G, P2→G and P3→H give G:2
	/// and H:1.
	/// </summary>
	private void GetGuildConnectionsSharedGroupCallback(GetSharedGroupDataResult result) {
		Dictionary<string,int> GuildMasterCounts = new Dictionary<string, int>();
		Debug.Log("--------GuildConnections_Shared---------");

		Debug.Log("--------Members---------");
		foreach(string member in result.Members){
			Debug.Log(member);
		}
		Debug.Log("--------Records---------");
		foreach (var eachData in result.Data)
		{
			Debug.Log(eachData.Key.ToString() + " : " + eachData.Value.Value.ToString());
			if(!GuildMasterCounts.ContainsKey(eachData.Value.Value)){
				GuildMasterCounts.Add(eachData.Value.Value,1);
			}else{
				int counter = GuildMasterCounts[eachData.Value.Value];
				counter++;
				GuildMasterCounts[eachData.Value.Value] = counter;
			}
		}
		Debug.Log("---------END--GuildConnections_Shared--END---------");

		Debug.Log("---------START--GuildConnections_Shared_Members--END---------");
		foreach(KeyValuePair<string,int> eachData in GuildMasterCounts){
			Debug.Log(eachData.Key.ToString() + " : " + eachData.Value.ToString());
		}
		Debug.Log("---------END--GuildConnections_Shared_Members--END---------");
		Debug.Log("Records count:" + result.Data.Count);
	}

	/// <summary>
	/// Remembers the target guildmaster before reading GuildConnections_Shared, because the
	/// callback needs it.
	/// </summary>
	public void DeleteGuild(){
		GuildmasterIDToDestroy = this.RemovePlayerFromGuild_GuildID.text;
		PlayFabClientAPI.GetSharedGroupData(new GetSharedGroupDataRequest() {SharedGroupId = "GuildConnections_Shared", GetMembers = true}, DeleteGuildCallback, OnPlayFabError);
	}
	/// <summary>
	/// Collects every connection key whose value equals the target and logs the guildmasters that
	/// have exactly one connection, which is for information only. It then sends one key removal
	/// per collected key and finally the group deletion, all without waiting for each other.
	/// </summary>
	private void DeleteGuildCallback(GetSharedGroupDataResult result) {
		Dictionary<string,int> GuildMasterCounts = new Dictionary<string, int>();
		List<string> EntriesToDelete = new List<string>();

		Debug.Log("--------GuildConnections_Shared---------");
		Debug.Log("--------Members---------");
		foreach(string member in result.Members){
			Debug.Log(member);
		}
		Debug.Log("--------Records---------");
		foreach (var eachData in result.Data){
			if(eachData.Value.Value == this.GuildmasterIDToDestroy){
				EntriesToDelete.Add(eachData.Key);
			}
			if(!GuildMasterCounts.ContainsKey(eachData.Value.Value)){
				GuildMasterCounts.Add(eachData.Value.Value,1);
			}else{
				int counter = GuildMasterCounts[eachData.Value.Value];
				counter++;
				GuildMasterCounts[eachData.Value.Value] = counter;
			}
		}
		Debug.Log("---------END--GuildConnections_Shared--END---------");
		Debug.Log("Records count:" + result.Data.Count);
		Debug.Log("---------START--GuildConnections_Shared_Members--END---------");
		foreach(KeyValuePair<string,int> eachData in GuildMasterCounts){
			if(eachData.Value == 1){
				Debug.Log(eachData.Key.ToString() + " : " + eachData.Value.ToString());
			}

		}
		Debug.Log("---------END--GuildConnections_Shared_Members--END---------");

		foreach(string entryToDelete in EntriesToDelete){
			Debug.Log("EntryToDelete: " + entryToDelete);
			this.RemoveKeyFromPlayerGuildConnectionSharedGroup(entryToDelete);
		}
		DeleteSharedGroup(this.GuildmasterIDToDestroy);


	}


	/// <summary>
	/// Appends "_guild", so it takes the bare guildmaster ID.
	/// </summary>
	public void DeleteSharedGroup(string GuildmasterIDToDelte){
		var request = new ExecuteCloudScriptRequest();
		request.FunctionName = "DeleteSharedGroup";
		request.FunctionParameter =  new{GroupID = GuildmasterIDToDelte + "_guild"};
		Debug.Log("request.ParamsEncoded : " + request.FunctionParameter);

		PlayFabClientAPI.ExecuteCloudScript(request, DeleteSharedGroupCallback, OnPlayFabError);
	}

	private void DeleteSharedGroupCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log("Shared groupa smazana!");
	}

	/// <summary>
	/// The group ID is CrusadeLevel_Input plus "_guild": "P1" gives "P1_guild".
	/// </summary>
	public void CreateGuild(){
		var request = new CreateSharedGroupRequest() {SharedGroupId = CrusadeLevel_Input.text+"_guild"};
		Debug.Log("Vytvarim shared groupu : " + request.SharedGroupId);
		PlayFabClientAPI.CreateSharedGroup(request, CreateVolunteerSharedGroupCallback, OnPlayFabError);

	}

	private void CreateVolunteerSharedGroupCallback(CreateSharedGroupResult result) {
		Debug.Log("Guilda vytvorena");
	}

	/// <summary>
	/// All four heirloom creators share CreateReportSharedGroupCallback, which only logs.
	/// </summary>
	public void CreateHeirloom_CardIDPlayfabID_Group(){
		var request = new CreateSharedGroupRequest() {SharedGroupId = "Heirloom_CardIDPlayfabID_SharedGroup"};
		PlayFabClientAPI.CreateSharedGroup(request, CreateReportSharedGroupCallback, OnPlayFabError);
	}

	public void CreateHeirloom_CardIDDisplayName_SharedGroup(){
		var request = new CreateSharedGroupRequest() {SharedGroupId = "Heirloom_CardIDDisplayName_SharedGroup"};
		PlayFabClientAPI.CreateSharedGroup(request, CreateReportSharedGroupCallback, OnPlayFabError);
	}

	public void CreateHeirloom_PlayfabIDBidAmount_Group(){
		var request = new CreateSharedGroupRequest() {SharedGroupId = "Heirloom_PlayfabIDBidAmount_SharedGroup"};
		PlayFabClientAPI.CreateSharedGroup(request, CreateReportSharedGroupCallback, OnPlayFabError);
	}

	public void CreateHeirloom_YesterdayCardInfo_Group(){
		var request = new CreateSharedGroupRequest() {SharedGroupId = "Heirloom_YesterdayCardInfo_SharedGroup"};
		PlayFabClientAPI.CreateSharedGroup(request, CreateReportSharedGroupCallback, OnPlayFabError);
	}


	/// <summary>
	/// Passes the group ID unchanged, with no suffix, and turns off the PlayStream event for the
	/// call.
	/// </summary>
	public void DeleteHeirloomSharedGroup(string groupID){
		var request = new ExecuteCloudScriptRequest {
			FunctionName = "DeleteSharedGroup", 
			FunctionParameter = new {GroupID = groupID},
			GeneratePlayStreamEvent = false
		};
		PlayFabClientAPI.ExecuteCloudScript(request, DeleteHeirloomSharedGroupsCallback, OnPlayFabError);
	}

	private void CreateReportSharedGroupCallback(CreateSharedGroupResult result) {
		Debug.Log("vytvorena report shared groupa");
	}

	private void DeleteHeirloomSharedGroupsCallback(ExecuteCloudScriptResult result)
	{
		Debug.Log(" shared groupa samazana");
	}

	/// <summary>
	/// Sends three independent deletions; the YesterdayCardInfo group is not among them.
	/// </summary>
	public void DeleteHeirloomSharedGroups(){
		DeleteHeirloomSharedGroup("Heirloom_PlayfabIDBidAmount_SharedGroup");
		DeleteHeirloomSharedGroup("Heirloom_CardIDDisplayName_SharedGroup");
		DeleteHeirloomSharedGroup("Heirloom_CardIDPlayfabID_SharedGroup");
	}


	/// <summary>
	/// Creates the CardIDDisplayName and CardIDPlayfabID groups only; the other two have their own
	/// buttons.
	/// </summary>
	public void CreateHeirloomSharedGroups(){
		CreateHeirloom_CardIDDisplayName_SharedGroup();
		CreateHeirloom_CardIDPlayfabID_Group();
	}
}
