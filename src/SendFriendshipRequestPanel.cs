using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window that asks before a friendship invitation is sent to the player of the profile window.
/// </summary>
public class SendFriendshipRequestPanel : MonoBehaviour
{
    public Text Message_Text;
    public string PlayerID;

    public void Open(string playerID, string playerName)
    {
        PlayerID = playerID;
        Message_Text.text = "Send friendship invitation to <color=\"white\">" + playerName + "</color>?";
        gameObject.SetActive(true);
    }

    public void SendClicked()
    {
        PlayfabManager.instance.SendFriendRequest(PlayerID);
        gameObject.SetActive(false);
    }

    public void CancelClicked()
    {
        gameObject.SetActive(false);
    }
}
