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
        PlayfabManager.instance.GetGuildSharedGroup(MyGuildGroupID);
    }

    public void FillGuildMembersLeaderBoard(GetSharedGroupDataResult result)
    {
        SharedGroupDataRecord crusade;
        if (result.Data.TryGetValue("Guild_Crusade", out crusade))
            GuildCrusade = int.Parse(crusade.Value);
        Debug.Log("GuildManager - guild " + MyGuildGroupID + ": " + result.Members.Count + " members, crusade " + GuildCrusade);
    }

    public void FillVolunteerLeaderBoard(GetLeaderboardResult result)
    {
        Debug.Log("GuildManager - volunteers: " + result.Leaderboard.Count);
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
