using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;

/// <summary>
/// The guild screen. A guild is the shared group "&lt;guildmasterId&gt;_guild" (MyGuildGroupID);
/// "GuildConnections_Shared" maps each member to his guildmaster.
/// </summary>
public class GuildManager : MonoBehaviour
{
    private static GuildManager _instance;
    public static GuildManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GuildManager>();
            }
            return _instance;
        }
    }

    public Button GuildButtonOnMM;
    public Button CreateGuild_Button;
    public GameObject Guild_Canvas;

    public string MyGuildGroupID;
    public string GuildMember_Selected_PlayerID;
    public int GuildCrusade;
    public int HonorTemp;
    public int DonateAmount_For_Playfab;
    public int DonateMaxForOnePlayer = 100000;
    public int MyActualDonationAmountToGuild;
    public int guildMembersCountForGuildmasterOnly;
    public bool IsVolunteer;
    public GetSharedGroupDataResult GuildConnections_Shared_List;
    public GameObject MyGuild_Panel;
    public GameObject Volunteers_Panel;
    public Transform GuildMembers_List;
    public Transform Volunteers_List;
    public GameObject GuildMember_Ranking_Entry_Prefab;
    public GameObject Guild_Ranking_Entry_Prefab;
    public Text GuildName_Text;
    public Text GuildMessage_Text;
    public Text GuildDonated_Text;

    /// <summary>
    /// The main menu's guild button: the screen opens and the server says whether the player is a
    /// volunteer and which guild he belongs to (IsPlayerMemeberOfAnyGuild).
    /// </summary>
    public void GoToGuildClicked()
    {
        Guild_Canvas.SetActive(true);
        PlayfabManager.instance.CheckIfIAmVolunteer();
    }

    public void IsPlayerMemeberOfAnyGuild(bool isMember, string guildMasterID)
    {
        if (isMember)
        {
            MyGuildGroupID = guildMasterID + "_guild";
            LoadGuildScreen();
        }
        else
        {
            PlayfabManager.instance.GetVolunteersSharedGroup(0);
        }
    }

    public void LoadGuildScreen()
    {
        PlayfabManager.instance.GetGuildSharedGroup(MyGuildGroupID);
    }

    public void RefreshMyGuildPanel()
    {
        LoadGuildScreen();
    }

    public void RefreshCrusadeStages()
    {
        foreach (CrusadeLevelButton stage in Guild_Canvas.GetComponentsInChildren<CrusadeLevelButton>(true))
            stage.RefreshStatus();
    }

    /// <summary>
    /// One row per member's Donate_ record, highest donation first, as the admin tool lists a guild.
    /// The player's own honour and donation are kept for the next save.
    /// </summary>
    public void FillGuildMembersLeaderBoard(GetSharedGroupDataResult result)
    {
        MyGuild_Panel.SetActive(true);
        Volunteers_Panel.SetActive(false);
        foreach (Transform child in GuildMembers_List) Destroy(child.gameObject);
        GuildCrusade = int.Parse(Record(result, "Guild_Crusade", "0"));
        GuildName_Text.text = Record(result, "Guild_Name", string.Empty);
        GuildMessage_Text.text = Record(result, "Guild_Message", string.Empty);
        List<KeyValuePair<string, int>> donations = new List<KeyValuePair<string, int>>();
        foreach (KeyValuePair<string, SharedGroupDataRecord> record in result.Data)
        {
            if (record.Key.StartsWith("Donate_"))
            {
                donations.Add(new KeyValuePair<string, int>(record.Key.Remove(0, 7), int.Parse(record.Value.Value)));
            }
        }
        donations.Sort((firstPair, nextPair) =>
        {
            // Reversed comparison sorts by donation descending.
            return nextPair.Value.CompareTo(firstPair.Value);
        });
        int donateSum = 0;
        foreach (KeyValuePair<string, int> donate in donations)
        {
            string id = donate.Key;
            int amount = donate.Value;
            GuildMember_Ranking_Entry entry = Instantiate(GuildMember_Ranking_Entry_Prefab, GuildMembers_List).GetComponent<GuildMember_Ranking_Entry>();
            entry.name = "GuildMember_" + id;
            entry.PlayerID = id;
            entry.Name.text = Record(result, "Name_" + id, id);
            entry.CrusadeReached.text = Record(result, "CrusadeReached_" + id, "0");
            entry.Honor.text = Record(result, "Honor_" + id, "0");
            entry.Donate.text = amount.ToString("#,##0");
            donateSum += amount;
            if (id == PlayfabManager.instance.PlayfabID)
            {
                HonorTemp = int.Parse(entry.Honor.text);
                MyActualDonationAmountToGuild = amount;
            }
        }
        GuildDonated_Text.text = donateSum.ToString("#,##0");
        RefreshCrusadeStages();
        Debug.Log("GuildManager - guild " + MyGuildGroupID + ": " + result.Members.Count + " members, crusade " + GuildCrusade + ", donated " + donateSum);
    }

    static string Record(GetSharedGroupDataResult result, string key, string fallback)
    {
        SharedGroupDataRecord record;
        return result.Data.TryGetValue(key, out record) ? record.Value : fallback;
    }

    /// <summary>
    /// Players who offer to join a guild (a Volunteer_List value above 0).
    /// </summary>
    public void FillVolunteerLeaderBoard(GetLeaderboardResult result)
    {
        MyGuild_Panel.SetActive(false);
        Volunteers_Panel.SetActive(true);
        foreach (Transform child in Volunteers_List) Destroy(child.gameObject);
        int volunteers = 0;
        foreach (PlayerLeaderboardEntry volunteer in result.Leaderboard)
        {
            if (volunteer.StatValue <= 0)
            {
                continue;
            }
            volunteers++;
            Guild_Ranking_Entry entry = Instantiate(Guild_Ranking_Entry_Prefab, Volunteers_List).GetComponent<Guild_Ranking_Entry>();
            entry.name = "Volunteer_" + volunteer.PlayFabId;
            entry.Name.text = volunteer.DisplayName ?? volunteer.PlayFabId;
            entry.Honor.text = volunteer.StatValue.ToString();
            string id = volunteer.PlayFabId, shownName = entry.Name.text;
            entry.GetComponent<Button>().onClick.AddListener(() => VolunteerClicked(id, shownName));
        }
        Debug.Log("GuildManager - volunteers: " + volunteers);
    }

    /// <summary>
    /// A volunteer's row: the guildmaster adds him to his guild, as a member starts (crusade 0).
    /// </summary>
    public void VolunteerClicked(string playerID, string playerName)
    {
        PlayfabManager.instance.AddGuildMemberSharedGroup(playerID);
        PlayfabManager.instance.SaveStartingGuildMemberInfo(playerID, playerName, "0");
    }

    /// <summary>
    /// The donate buttons: the amount is added to the player's donation on the server.
    /// </summary>
    public void DonateClicked(int amount)
    {
        DonateAmount_For_Playfab = amount;
        PlayfabManager.instance.DonateToMyGuild(MyGuildGroupID);
    }

    /// <summary>
    /// The kick button of a member's profile opened from the guild list; only the guildmaster kicks, and not himself.
    /// </summary>
    public void KickMemberClicked()
    {
        PlayerDeckInfo profile = GUIManager.instance.PlayerDeckInfoWindow;
        string me = PlayfabManager.instance.PlayfabID;
        if (profile.FromGuild && MyGuildGroupID == me + "_guild" && profile.PlayerID != me)
        {
            GuildMember_Selected_PlayerID = profile.PlayerID;
            PlayfabManager.instance.RemovePlayerStatsFromGuild();
        }
    }

    /// <summary>
    /// A playable crusade stage: a battle against the map level of the same number, started as the
    /// map's Battle button starts one (its meat, or the shop); a win raises CrusadeReached.
    /// </summary>
    public void CrusadeLevelClicked(int stage)
    {
        Debug.Log("GuildManager - CrusadeLevelClicked: " + stage);
        MapManager.instance.SetLevelInfo(stage);
        GameManager.instance.CrusadeStage = stage;
        MapManager.instance.BattleClicked();
        if (!GameManager.instance.Fighting)
            GameManager.instance.CrusadeStage = 0;
        Guild_Canvas.SetActive(false);
    }
}
