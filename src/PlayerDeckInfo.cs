using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile window of a player picked from a list (friends, guild, chat, hall of fame).
/// </summary>
public class PlayerDeckInfo : MonoBehaviour
{
    public Button SendBuddyCoins;
    public Text PlayerName_Text;
    public string PlayerID;
    public bool FromGuild;

    public void PlayerSelected(string playerID, string playerName, bool fromGuild)
    {
        PlayerID = playerID;
        FromGuild = fromGuild;
        PlayerName_Text.text = playerName;
        gameObject.SetActive(true);
    }
}
