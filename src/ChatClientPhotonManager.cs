using UnityEngine;
using PlayFab.ClientModels;

/// <summary>
/// The guild chat (Photon Chat). PlayFabLogin connects it with the player's Photon token after
/// login.
/// </summary>
public class ChatClientPhotonManager : MonoBehaviour
{
    private static ChatClientPhotonManager _instance;
    public static ChatClientPhotonManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ChatClientPhotonManager>();
            }
            return _instance;
        }
    }

    public string PhotonAppID;
    public string MyGuildGroupID;

    public void Connect()
    {
        Debug.Log("ChatClientPhotonManager - Connect: no chat server yet");
    }

    public void SetupGuildChat(bool guildChatOn, GetSharedGroupDataResult guildGroup)
    {
        Debug.Log("ChatClientPhotonManager - SetupGuildChat: " + guildChatOn);
    }
}
