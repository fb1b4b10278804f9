/*
 * Wraps PlayFab client calls for guilds, volunteers, store purchase validation, push notifications
 * and friends. Each public request method is paired with a private success callback that takes
 * over when the service answers. Guild data lives in shared groups: a guild's group ID is its
 * guildmaster's PlayFab ID plus "_guild", holding per-player keys Name_, CrusadeReached_, Donate_
 * and Honor_ followed by the player ID, while "GuildConnections_Shared" maps player IDs to
 * guildmaster IDs. Most requests show SavingScreen before sending and the matching callback hides
 * it, then hands results to GuildManager, ChatClientPhotonManager, FriendsManager or GUIManager
 * singletons. Several flows chain calls: a volunteer check leads into the guild membership check,
 * a donation reads the stored total before writing, and a donate reset reads the whole group
 * before writing zeros.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using static BrivaVia.Lantelin;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class PlayfabManager : MonoBehaviour, IPlayFabLoginParticipantTitle, IPlayFabLoginParticipantUser
{
    /// <summary>
    /// Deletes the selected member's four per-player keys from the current guild's shared group by
    /// sending them with null values, which UpdateSharedGroupData treats as removal. The member ID
    /// is read from GuildManager.GuildMember_Selected_PlayerID at call time, so that selection must
    /// be set before this runs. Once the write succeeds, the callback continues with removing the
    /// player from the group's membership.
    /// </summary>
    public void RemovePlayerStatsFromGuild()
    {
        Debug.Log("vyhazuju hrace s ID z guildy : " + GuildManager.instance.GuildMember_Selected_PlayerID);
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID,
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>()
            {
                {"Name_"+GuildManager.instance.GuildMember_Selected_PlayerID,null},
                {"CrusadeReached_"+GuildManager.instance.GuildMember_Selected_PlayerID,null},            
                {"Donate_"+GuildManager.instance.GuildMember_Selected_PlayerID,null},
                {"Honor_"+GuildManager.instance.GuildMember_Selected_PlayerID,null},
            }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateSharedGroupData(request, RemovePlayerStatsFromGuildCallback, OnPlayFabError);
    }



    /// <summary>
    /// Runs only after the keys are gone, so stats removal always precedes membership removal; if
    /// the update fails, the membership call is never made.
    /// </summary>
    private void RemovePlayerStatsFromGuildCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        RemoveGuildMemberSharedGroup();
    }

    /// <summary>
    /// Adds a player to the caller's own guild group, whose ID is built from the caller's PlayfabID
    /// plus "_guild" rather than from GuildManager.MyGuildGroupID. It therefore reaches a guild's
    /// group only when the caller is that guild's guildmaster. Pairs with
    /// SaveStartingGuildMemberInfo, which seeds the same group with the new player's keys.
    /// </summary>
    public void AddGuildMemberSharedGroup(string PlayerIDToAdd)
    {
        var request = new AddSharedGroupMembersRequest
        {
            SharedGroupId = PlayfabID + "_guild",
            PlayFabIds = new List<string>() { PlayerIDToAdd },
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.AddSharedGroupMembers(request, AddGuildMemberSharedGroupCallback, OnPlayFabError);
    }

    /// <summary>
    /// Only hides the saving screen; no guild data is refreshed here.
    /// </summary>
    private void AddGuildMemberSharedGroupCallback(AddSharedGroupMembersResult result)
    {
        SavingScreen.SetActive(false);
    }

    /// <summary>
    /// Writes only the caller's Honor_ key in GuildManager.MyGuildGroupID, with HonorTemp turned
    /// into text, e.g. 42 becomes "42"; other members' keys and the caller's other keys keep their
    /// values.
    /// </summary>
    public void SaveMyHonor(string guildID)
    {
        //POZOR K UPDATE, JE TO UPDATE ne REWRITE
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID,
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>()
            {
                {"Honor_"+PlayfabID,GuildManager.instance.HonorTemp.ToString()},
            }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateSharedGroupData(request, SaveMyHonorCallback, OnPlayFabError);
    }

    /// <summary>
    /// Refreshes the guild panel so the stored honor value is shown.
    /// </summary>
    private void SaveMyHonorCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        GuildManager.instance.RefreshMyGuildPanel();
    }


    //----------------

    public void SaveStartingGuildMemberInfo(string AddedPlayer_PlayerID,string AddedPlayer_PlayerName, string AddedPlayer_CrusadeReached)
    {
            //POZOR K UPDATE, JE TO UPDATE ne REWRITE
            var request = new UpdateSharedGroupDataRequest
            {
                SharedGroupId = PlayfabID + "_guild",
                Permission = UserDataPermission.Public,
                Data = new Dictionary<string, string>()
                {
                    {"Name_"+ AddedPlayer_PlayerID,AddedPlayer_PlayerName},
                    {"CrusadeReached_"+AddedPlayer_PlayerID,AddedPlayer_CrusadeReached},
                    {"Donate_"+ AddedPlayer_PlayerID,"0"},
                    {"Honor_"+ AddedPlayer_PlayerID,"0"},
                }
            };
            // Seeds a newly added player in the caller's own guild group. Name and crusade level
            // are copied as given, while Donate_ and Honor_ start at "0", so a later
            // DonateToMyGuild read finds exactly one numeric Donate_ entry to add to.
            SavingScreen.SetActive(true);
            PlayFabClientAPI.UpdateSharedGroupData(request, SaveStartingGuildMemberInfoCallback, OnPlayFabError);
    }

    /// <summary>
    /// Reloads the guild screen so the new member's entries appear.
    /// </summary>
    private void SaveStartingGuildMemberInfoCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        GuildManager.instance.LoadGuildScreen();
    }

    /// <summary>
    /// First half of a read-then-write donation: fetches only the caller's Donate_ key from the
    /// given group so the callback can add the new amount to the stored total. The write in
    /// SaveNewGuildDonate goes to GuildManager.MyGuildGroupID, not to guildID.
    /// </summary>
    public void DonateToMyGuild(string guildID)
    {
        //Ziskam donation amount hrace a pricte nove
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = guildID,
            GetMembers = false,
            Keys = new List<string>() {  "Donate_"+ PlayfabID },
        };
        Debug.Log("Chci updatovat Donate udaj: Donate_" + PlayfabID + " v guilde : " + guildID);
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, DonateToMyGuildCallback, OnPlayFabError);
    }

    private void DonateToMyGuildCallback(GetSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        // Proceeds only when exactly the one requested key came back. If the player has no Donate_
        // entry yet, Data is empty and nothing is written; the saving screen is already hidden and
        // the stored total stays unchanged.
        if (result.Data != null && result.Data.Count == 1)
        {
            int TotalDonation = 0;
            foreach (var item in result.Data)
            {
                // Worked example: stored "120" plus DonateAmount_For_Playfab 50 gives 170; with
                // DonateMaxForOnePlayer 150 the check below caps it to 150. A stored value that is
                // not an integer makes int.Parse throw here.
                TotalDonation= int.Parse(item.Value.Value) + GuildManager.instance.DonateAmount_For_Playfab;
                Debug.Log("Takze hracuv total donate bude : " + TotalDonation);
                if (TotalDonation > GuildManager.instance.DonateMaxForOnePlayer)
                {
                    TotalDonation = GuildManager.instance.DonateMaxForOnePlayer;
                }
                
                
            }
            // The capped total is kept on GuildManager before the write starts, so it is already
            // set when the panel refresh follows the save.
            GuildManager.instance.MyActualDonationAmountToGuild = TotalDonation;
            SaveNewGuildDonate(TotalDonation);
        }
    }
   
    /// <summary>
    /// Stores the given string under the single guild-wide key LeadershipOffered rather than a
    /// per-player key; the other keys in the group keep their values.
    /// </summary>
    public void SaveGuildLeadershipOffered(string LeadershipOffered)
    {
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID  ,
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>()
            {
                {"LeadershipOffered",LeadershipOffered},
            }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateSharedGroupData(request, SaveGuildLeadershipOfferedCallback, OnPlayFabError);

    }

    /// <summary>
    /// Only hides the saving screen; nothing is refreshed.
    /// </summary>
    private void SaveGuildLeadershipOfferedCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
    }

        /// <summary>
        /// Rewrites your guild points, additionaly saves your crusade reached and your name here on other place so it could be accessed from my guild top donators panel without getting ACCESS to other guilds - Not secure
        /// </summary>
        private void SaveNewGuildDonate(int amount)
    {
        //POZOR K UPDATE, JE TO UPDATE ne REWRITE
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID,
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>()
            {
                {"Donate_"+PlayfabID,amount.ToString()},
                {"CrusadeReached_"+PlayfabID,PlayerManager.instance.CrusadeReached.ToString()},
                {"Name_"+PlayfabID,PlayerManager.instance.Name},
            }
        };
        // Besides the donation total, rewrites the caller's CrusadeReached_ and Name_ from
        // PlayerManager, so any name or crusade change is carried along with each donation.
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateSharedGroupData(request, SaveNewGuildDonateCallback, OnPlayFabError);
    }

    /// <summary>
    /// Refreshes the panel after the write, showing the total computed in DonateToMyGuildCallback.
    /// </summary>
    private void SaveNewGuildDonateCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        GuildManager.instance.RefreshMyGuildPanel();
    }


    /// <summary>
    /// Pushes the caller's current crusade level and name into the guild group, leaving the Donate_
    /// and Honor_ keys untouched; the panel is refreshed once stored.
    /// </summary>
    public void SaveMyCrusadeLevelToGuildSharedGroup()
    {
        //POZOR K UPDATE, JE TO UPDATE ne REWRITE
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID,
            Permission = UserDataPermission.Public,
            Data = new Dictionary<string, string>()
            {
               {"CrusadeReached_"+PlayfabID,PlayerManager.instance.CrusadeReached.ToString()},
               {"Name_"+PlayfabID,PlayerManager.instance.Name},
               
            }
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateSharedGroupData(request, SaveMyCrusadeLevelToGuildSharedGroupCallback, OnPlayFabError);
    }

    private void SaveMyCrusadeLevelToGuildSharedGroupCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        GuildManager.instance.RefreshMyGuildPanel();
    }

    /// <summary>
    /// First half of a read-then-write reset: fetches every key of the guild group, since no Keys
    /// filter is given, so the callback can find all Donate_ entries.
    /// </summary>
    public void ResetGuildDonateAmounts()
    {
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID,
            GetMembers = false,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, ResetGuildDonateAmountsCallback, OnPlayFabError);

    }

    private void ResetGuildDonateAmountsCallback(GetSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        // With no records, nothing is written and no navigation happens; the flow ends here with
        // the saving screen hidden.
        if (result.Data != null && result.Data.Count > 0)
        {
            Dictionary<string, string> recordsWithResetedDonateAmounts = new Dictionary<string, string>();

            foreach (var recordItem in result.Data)
            {
                // Only donation keys are collected and set to "0"; names, crusade levels, honor
                // and LeadershipOffered are left out, so the update does not touch them. Example:
                // Donate_A "30", Name_A, Donate_B "5" yields {Donate_A: "0", Donate_B: "0"}.
                if (recordItem.Key.StartsWith("Donate_"))
                {
                    Debug.Log("Resetuju donate na 0 u recordu: "+recordItem.Key);
                    recordsWithResetedDonateAmounts.Add(recordItem.Key, "0");
                }
            }

            // If records exist but none start with "Donate_", an empty dictionary is still sent.
            SaveResetGuildDonateAmounts(recordsWithResetedDonateAmounts);
        }
    }

    /// <summary>
    /// Writes the prepared map as a merge into the guild group; the caller passes only the keys to
    /// overwrite.
    /// </summary>
    private void SaveResetGuildDonateAmounts(Dictionary<string,string> records)
    {
        var request = new UpdateSharedGroupDataRequest
        {
            SharedGroupId = GuildManager.instance.MyGuildGroupID,
            Permission = UserDataPermission.Public,
            Data = records
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.UpdateSharedGroupData(request, SaveResetGuildDonateAmountsCallback, OnPlayFabError);
    }

    /// <summary>
    /// After the reset is stored, opens the guild menu.
    /// </summary>
    private void SaveResetGuildDonateAmountsCallback(UpdateSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        //Nejsme v nastaveni a ani v hlavnim menu - tak dam rovnou guild menu;
        GuildManager.instance.GoToGuildClicked();
    }


    /// <summary>
    /// Ziskej Guildu - vcetne soupisky hracu, jejich title, jsou to RULES z playfabu.
    /// Uchovat v guilde i ceo a assistenta/y
    /// Ke gildam se dostanu pres uzivatele, bude pro each gild sharedGroup - jsou to procka 20 - 40, mozna viz dale.
    /// Kazada false ma bude mit ve shared group ceo.
    /// </summary>
    public void GetGuildSharedGroup(string guildGroupID)
    {
        // Asks for the member list as well as the records, since the callback logs the members
        // before handing the result on.
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = guildGroupID,
            GetMembers = true,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, GetGuildSharedGroupCallback, OnPlayFabError);
    }

    private void GetGuildSharedGroupCallback(GetSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        Debug.Log("--------Guild_Shared---------");
        Debug.Log("--------Members---------");
        foreach (var member in result.Members)
        {
            Debug.Log(member);
        }
        Debug.Log("--------Records---------");
        foreach (var item in result.Data)
        {
            // A record with a null value is replaced in place with a welcome text. Because the
            // record object inside result.Data is changed, FillGuildMembersLeaderBoard receives
            // the placeholder instead of null.
            if (item.Value.Value == null)
            {
                //Pokud je null, znamena to ze zde jeste nejsou zaznamy pro civku (mohla proste vypadnout a jen se connectla - ukazeme ji welcome message
                item.Value.Value = "Welcome everyone!";
                Debug.Log("doprdky item.Value.Value je null");
                Debug.Log(item.Key.ToString() + " : " + item.Value.Value.ToString());
            }
            else
            {
                Debug.Log(item.Key.ToString() + " : " + item.Value.Value.ToString());
            }
        }
        Debug.Log("---------END--Guild_Shared--END---------");
        // The whole result, members and records, is passed on after the null fix-up above.
        GuildManager.instance.FillGuildMembersLeaderBoard(result);
    }
    

    /// <summary> //Pouze pro guildmastera - varovat 
    /// Ziskej Guildu - vcetne soupisky hracu, jejich title, jsou to RULES z playfabu.
    /// Uchovat v guilde i ceo a assistenta/y
    /// Ke gildam se dostanu pres uzivatele, bude pro each gild sharedGroup - jsou to procka 20 - 40, mozna viz dale.
    /// Kazada false ma bude mit ve shared group ceo.
    /// </summary>
    public void GetGuildMembersCount(string guildGroupID)
    {
        
        // Requests members too, because the count comes from result.Members and not from the
        // records.
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = guildGroupID,
            GetMembers = true,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, GetGuildMembersCountCallback, OnPlayFabError);
    }

    private void GetGuildMembersCountCallback(GetSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        // Stores how many players belong to the shared group, e.g. 12 members gives 12; the
        // records are not looked at.
        GuildManager.instance.guildMembersCountForGuildmasterOnly = result.Members.Count;
    }

    /// <summary>
    /// Reads up to 50 entries of the Volunteer_List statistic leaderboard. StartPosition is set
    /// only for positive values, so 0 or a negative leaves it unset and the board is read from its
    /// default start; 50 would begin the second page of 50.
    /// </summary>
    public void GetVolunteersSharedGroup(int startPosition)
    {
        var request = new GetLeaderboardRequest
        {
            MaxResultsCount = 50,
            StatisticName = ("Volunteer_List"),            
        };
        if (startPosition > 0)
        {
            request.StartPosition = startPosition;
        }
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetLeaderboard(request, GetVolunteersSharedGroupCallback, OnPlayFabError);
    }

    /// <summary>
    /// Volunteers come from a leaderboard, not a shared group; the raw result goes to
    /// FillVolunteerLeaderBoard.
    /// </summary>
    private void GetVolunteersSharedGroupCallback(GetLeaderboardResult result)
    {
        Debug.Log("Volunteeri ziskani");
        SavingScreen.SetActive(false);
        GuildManager.instance.FillVolunteerLeaderBoard(result);
    }

    /// <summary>
    /// Ziskej seznam GuildConnections - tedy ktery Hrac mem v jake Guildu - celkem jich bude 1000.(nebo nove guildconnectionss shared group - pulka GCS jsou napr moje
    /// Takei musim zjistovat hrace ktreri jsou v guildecc a dle toho update attribute
    /// 
    /// </summary>
    public void GetGuildConnectionsSharedGroup()
    {

        // Requests members and all records of the connections group; the callback turns the
        // records into a count per guildmaster.
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = "GuildConnections_Shared",
            GetMembers = true,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, GetGuildConnectionsSharedGroupCallback, OnPlayFabError);
    }

    private void GetGuildConnectionsSharedGroupCallback(GetSharedGroupDataResult result)
    {
        Dictionary<string, int> GuildMemebers_Dic = new Dictionary<string, int>();

        SavingScreen.SetActive(false);
        Debug.Log("--------GuildConnections_Shared---------");
        Debug.Log("--------Members---------");
        foreach (var member in result.Members)
        {
            Debug.Log(member);
        }
        Debug.Log("--------Records---------");
        foreach (var item in result.Data)
        {
            //item.Key je playfab hrace
            //item.Value je guildmaster playfab - jsou to titles guild
            Debug.Log(item.Key.ToString() + " : " + item.Value.Value.ToString());


            #region Dic create key=Guildmaster id z playfabu, Value pocet lidi co jsou u me
            // Tallies players per guildmaster ID: records A→M, B→M and C→N give {M: 2, N: 1},
            // which the loop below logs.
            if (!GuildMemebers_Dic.ContainsKey(item.Value.Value))
            {
                GuildMemebers_Dic.Add(item.Value.Value,1);
            }
            else
            {
                int memebersCount = GuildMemebers_Dic[item.Value.Value];
                memebersCount = memebersCount + 1;
                GuildMemebers_Dic[item.Value.Value] = memebersCount;
            }
            #endregion
        }
        Debug.Log("---------END--GuildConnections_Shared--END---------");

        Debug.Log("---------START--GuildConnections_Shared_Members--END---------");
        foreach (var guildMemberInDic in GuildMemebers_Dic)
        {
            Debug.Log(guildMemberInDic.Key.ToString() + " : " + GuildMemebers_Dic[guildMemberInDic.Key].ToString());
        }
        Debug.Log("---------END--GuildConnections_Shared_Members--END---------");
    }

    /// <summary>
    /// //Pred vytvorenou/Join guild 
    /// Ziskej Guildu - vcetne soupisky hracu, jejich title, jsou to RULES z playfabu.
    /// Uchovat v guilde i ceo a assistenta/y
    /// Ke gildam se dostanu pres uzivatele, bude pro each gild sharedGroup - jsou to procka 20 - 40, mozna viz dale.
    /// Kazada false ma bude mit ve shared group ceo.
    /// </summary>
    public void CheckIfIAmMemberOfAnyGuild()
    {

        // Fetches all records of the connections group without members; the callback needs the
        // whole map because it also stores it on GuildManager.
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = "GuildConnections_Shared",
            GetMembers = false,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, CheckIfIAmMemberOfAnyGuildCallback, OnPlayFabError);
    }

    private void CheckIfIAmMemberOfAnyGuildCallback(GetSharedGroupDataResult result)
    {

        SavingScreen.SetActive(false);
        //Kalkulace guildmembersu jiz probiha v guildmanager zde
        bool IAmMemberOfGuild = false;
        string guildMaster = string.Empty;
        // Keys in the record map are unique, so at most one entry matches the caller's ID; with no
        // match the flag stays false and guildMaster stays empty.
        foreach (var item in result.Data)
        {
            if(item.Key == PlayfabID)
            {
                IAmMemberOfGuild = true;
                guildMaster = item.Value.Value;
            }
        }
        // The full connections result is stored on GuildManager before IsPlayerMemeberOfAnyGuild
        // is called, so it is already set when that call runs.
        GuildManager.instance.GuildConnections_Shared_List = result;
        GuildManager.instance.IsPlayerMemeberOfAnyGuild(IAmMemberOfGuild,guildMaster);
    }

    /// <summary>
    /// Same connections lookup as CheckIfIAmMemberOfAnyGuild, but its callback sets up guild chat
    /// instead of the guild screens.
    /// </summary>
    public void CheckIfIAmMemberOfAnyGuildForChat()
    {

        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = "GuildConnections_Shared",
            GetMembers = false,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, CheckIfIAmMemberOfAnyGuildForChatCallback, OnPlayFabError);
    }

    private void CheckIfIAmMemberOfAnyGuildForChatCallback(GetSharedGroupDataResult result)
    {

        SavingScreen.SetActive(false);
        //Kalkulace guildmembersu jiz probiha v guildmanager zde
        bool IAmMemberOfGuild = false;
        string guildMaster = string.Empty;
        foreach (var item in result.Data)
        {
            if (item.Key == PlayfabID)
            {
                IAmMemberOfGuild = true;
                guildMaster = item.Value.Value;
            }
        }
        Debug.Log("guildmasterID: " + guildMaster + " isMember" + IAmMemberOfGuild.ToString());
        //uchovat guildMaster k nicku photo, pokud ankdo napise a neni u tebe online
        if (!IAmMemberOfGuild)
        {
            // Non-members get guild chat switched off with no group data.
            ChatClientPhotonManager.instance.SetupGuildChat(false, null);
        }
        else
        {
            // Members trigger a second request for the guild group, built as guildmaster ID plus
            // "_guild", while the chat manager keeps the bare guildmaster ID: master "M1" loads
            // "M1_guild" but stores "M1".
            GetGuildSharedGroupForChat(guildMaster + "_guild");
            ChatClientPhotonManager.instance.MyGuildGroupID = guildMaster;
        }
    }


    /// <summary>
    ///  So you can create your group,add other players to the current shared group, manage permissions on the group, and delete the group
    ///  //Ziskej Guildu - vcetne soupisky hracu, jejich title, jsou to RULES z playfabu.
    ///Uchovat v guilde i ceo a assistenta/y
    ///Ke gildam se dostanu pres uzivatele, bude pro each gild sharedGroup - jsou to procka 20 - 40, mozna viz dale.
    ///Kazada false ma bude mit ve shared group ceo.
    /// </summary>
    public void GetGuildSharedGroupForChat(string guildGroupID)
    {
        // Loads the guild group with its members for chat. The result goes to SetupGuildChat
        // unchanged, unlike GetGuildSharedGroup, which swaps null records for placeholder text.
        Debug.Log("SEMT TAKY22!!!!" + guildGroupID);
        var request = new GetSharedGroupDataRequest
        {
            SharedGroupId = guildGroupID,
            GetMembers = true,
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetSharedGroupData(request, GetGuildSharedGroupForChatCallback, OnPlayFabError);
    }

    private void GetGuildSharedGroupForChatCallback(GetSharedGroupDataResult result)
    {
        SavingScreen.SetActive(false);
        Debug.Log("SEMT TAKY!!!!");
        ChatClientPhotonManager.instance.SetupGuildChat(true, result);
    }

    //Check if i am volunteer - e.g. LEaderobardRequest getLeadearbordAround Player
    //Su key zjistim StatisticName - Volunteer dle nej pohybuju..
    public void CheckIfIAmVolunteer()
    {
        // Asks for the single Volunteer_List leaderboard entry around the caller; MaxResultsCount
        // 1 keeps it to the caller's own row.
        SavingScreen.SetActive(true);
        PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest
        {           
            StatisticName = "Volunteer_List",
            MaxResultsCount = 1,
        }, CheckIfIAmVolunteerCallback, this.OnPlayFabError);
    }

    private void CheckIfIAmVolunteerCallback(GetLeaderboardAroundPlayerResult result)
    {
        Debug.Log("result.Leaderboard.Count : " + result.Leaderboard.Count.ToString());
        if (result.Leaderboard.Count > 0)
        {
            Debug.Log("result.Leaderboard [0].StatValuet : " + result.Leaderboard[0].StatValue.ToString());
        }
        SavingScreen.SetActive(false);
        // A positive stat value marks the caller as a volunteer; 0, a negative value or an empty
        // board sets false.
        if (result.Leaderboard.Count > 0)
        {
            GuildManager.instance.IsVolunteer = result.Leaderboard[0].StatValue > 0;
        }
        else
        {
            GuildManager.instance.IsVolunteer = false;
        }
        // On success the guild membership check follows, so IsVolunteer is set before the
        // membership result arrives.
        CheckIfIAmMemberOfAnyGuild();
    }

    /// <summary>
    /// So you can create your group,add other players to the current shared group, manage permissions on the group, and delete the group
    /// </summary>
    public void CreateVolunteerAndGuildSharedGroup()
    {
        // Creates a shared group with the fixed ID "Volunteers_Shared"; success only hides the
        // saving screen.
        var request = new CreateSharedGroupRequest
        {
            SharedGroupId = "Volunteers_Shared",
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.CreateSharedGroup(request, CreateVolunteerSharedGroupCallback, OnPlayFabError);
    }

    private void CreateVolunteerSharedGroupCallback(CreateSharedGroupResult result)
    {
        SavingScreen.SetActive(false);
    }

    public void ValidateGooglePlayPurchase(string receiptJson, string signature)
    {

        Debug.Log("Jdu validovat Google purchase JSON je: " + receiptJson);
        Debug.Log("Jdu validovat Google Signature JSON je: " + signature);
        // Sends the store receipt and its signature to PlayFab for validation. The callback runs
        // only when validation succeeds, so the status below is granted only for a receipt that
        // passes.
        var request = new ValidateGooglePlayPurchaseRequest
        {
            ReceiptJson = receiptJson,
            Signature = signature
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.ValidateGooglePlayPurchase(request, ValidateGooglePlayPurchaseCallback, OnPlayFabError);



    }

    private void ValidateGooglePlayPurchaseCallback(ValidateGooglePlayPurchaseResult result)
    {
        Debug.Log("Validate Result - ASi probehlo ok?");
        SavingScreen.SetActive(false);

        // On success, gifts are reloaded and the status is turned on with a 30-day label.
        // LastGemsPurchaseDate receives the moment 30 days after the current server time, in
        // ticks, so it holds the end of the period rather than the purchase time; server time on
        // day D yields the ticks of D+30.
        GetUserGifts();
        //So update card lord state
        PlayerManager.instance.IsCardLordStatusActive = true;
        GUIManager.instance.CardLordStatus_Text.text = "Active";
        GUIManager.instance.CardLordStatus_Text.color = Color.green;
        GUIManager.instance.CardLordStatus_DaysLeft_Text.gameObject.SetActive(true);
        GUIManager.instance.CardLordStatus_DaysLeft_Text.text = "30 Days Left";
        PlayerManager.instance.LastGemsPurchaseDate = ServerTime.GetSoftServerTime().AddDays(30).Ticks;

    }

    public void ValidateiOSPurchase(string receiptData, int price, string currencyCode)
    {
        // Counterpart of the Google Play validation for iOS. Price and currency code travel with
        // the receipt, and the success path repeats the same 30-day status grant.
        var request = new ValidateIOSReceiptRequest
        {
            ReceiptData = receiptData,
            PurchasePrice = price,
            CurrencyCode = currencyCode

        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.ValidateIOSReceipt(request, ValidateiOSPurchaseCallback, OnPlayFabError);



    }

    private void ValidateiOSPurchaseCallback(ValidateIOSReceiptResult result)
    {
        Debug.Log("Validate Result - ASi probehlo ok?");
        SavingScreen.SetActive(false);

        GetUserGifts();
        PlayerManager.instance.IsCardLordStatusActive = true;
        GUIManager.instance.CardLordStatus_Text.text = "Active";
        GUIManager.instance.CardLordStatus_Text.color = Color.green;
        GUIManager.instance.CardLordStatus_DaysLeft_Text.gameObject.SetActive(true);
        GUIManager.instance.CardLordStatus_DaysLeft_Text.text = "30 Days Left";
        PlayerManager.instance.LastGemsPurchaseDate = ServerTime.GetSoftServerTime().AddDays(30).Ticks;

    }



    public void GiveItemToPlayer(string itemID, string playerID)
    {

        // Runs the CloudScript function GrantItemToPlayer with an anonymous object whose property
        // names playerId and itemID become the argument's field names, so they must match what the
        // function reads. No saving screen is shown for this call.
        var request = new ExecuteCloudScriptRequest
        {
            FunctionName = "GrantItemToPlayer",
            FunctionParameter = new { playerId = playerID, itemID = itemID }
        };
        Debug.Log("POSILAM NA SERVER 2 : " + request.FunctionParameter);
        PlayFabClientAPI.ExecuteCloudScript(request, GiveItemToPlayerCallback, OnPlayFabError);


    }
    /// <summary>
    /// Reloads the gifts after the grant so the new item shows up.
    /// </summary>
    private void GiveItemToPlayerCallback(ExecuteCloudScriptResult result)
    {
        Debug.Log("Gift poslan ");
        GetUserGifts();
    }



    public void RegisterForNotifiations(string token)
    {
        // Registers this Android device token for push messages and asks for a confirmation push
        // carrying the given text.
        var request = new AndroidDevicePushNotificationRegistrationRequest
        {
            DeviceToken = token,
            SendPushNotificationConfirmation = true,
            ConfirmationMessage = "Welcome to Card Lords Notifications!"
        };
        SavingScreen.SetActive(true);
        PlayFabClientAPI.AndroidDevicePushNotificationRegistration(request, RegisterForNotifiationsCallback, OnPlayFabError);
    }

    private void RegisterForNotifiationsCallback(AndroidDevicePushNotificationRegistrationResult result)
    {
        SavingScreen.SetActive(false);
        Debug.Log("OK Registrovan na PF?!");
    }

    public void SendPushNotification(string playfabID,string message,string subject)
    {
        // Sends a push through the CloudScript function SendPushNotification, with PlayFabId,
        // Message and Subject as the argument's field names. The saving screen is not shown for
        // this request, but the callback still hides it.
        var request = new ExecuteCloudScriptRequest
        {
            FunctionName = "SendPushNotification",
            FunctionParameter = new { PlayFabId = playfabID, Message = message, Subject=subject }
        };
        Debug.Log("POSILAM NA SERVER 2 : " + request.FunctionParameter);
        PlayFabClientAPI.ExecuteCloudScript(request, SendPushNotificationCallback, OnPlayFabError);
    }


    private void SendPushNotificationCallback(ExecuteCloudScriptResult result)
    {
        SavingScreen.SetActive(false);
        Debug.Log("Push notif poslan");
    }

    public void AddToFriendList(string playfabID)
    {
        var request = new AddFriendRequest();
        // An empty ID leaves FriendPlayFabId unset, so the request goes out with no target ID. A
        // null ID fails the string.Equals check and is assigned, so the field stays null.
        if (!string.Equals(playfabID, string.Empty))
        {
            request.FriendPlayFabId = playfabID;
        }
        SavingScreen.SetActive(true);
        PlayFabClientAPI.AddFriend(request, AddToFriendListCallback, OnPlayFabError);
    }

    private void AddToFriendListCallback(AddFriendResult result)
    {
        SavingScreen.SetActive(false);
        Debug.Log("OK Friend pridan do Listu: " + result.Created.ToString());
        // Only a newly created friendship notifies FriendsManager; when Created is false, nothing
        // further happens.
        if (result.Created)
        {
            FriendsManager.instance.NewFriendAddedToList();
        }
    }

}
