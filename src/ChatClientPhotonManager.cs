/*
 * Guild chat over Photon Chat. Connect signs in with the app ID and the player's ID and token from
 * PlayfabManager, and OnConnected asks PlayfabManager to check the player's guild. SetupGuildChat
 * tears down any previous channel and its lists, then builds one status row per member from the
 * shared group, subscribes to the channel and adds the members as friends so their status updates
 * arrive. Outgoing messages are prefixed with the sender's paragon level, and incoming ones are
 * split back into level and text. Status updates only change rows for known members.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using ExitGames.Client.Photon.Chat;

/// <summary>
/// The guild chat (Photon Chat). PlayFabLogin connects it with the player's Photon token after
/// login; the guild's channel is named after its guildmaster. A message is "paragonLevel;text".
/// </summary>
public class ChatClientPhotonManager : MonoBehaviour, IChatClientListener
{
    private static ChatClientPhotonManager _instance;
    /// <summary>
    /// The first read searches the scene by type; later reads return the cached instance.
    /// </summary>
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
    public GameObject GuildChat_GO;
    public Transform ChatEntries_List;
    public Transform ChatStatus_List;
    public GameObject Chat_Entry_Prefab;
    public GameObject ChatStatus_Entry_Prefab;
    public InputField Message_Input;

    /// <summary>
    /// Null until Connect runs, and SetupGuildChat and SendClicked use it.
    /// </summary>
    ChatClient chatClient;
    string guildChannel;
    /// <summary>
    /// Maps PlayFab IDs to display names for incoming messages, and IDs to their status rows for
    /// status updates.
    /// </summary>
    Dictionary<string, string> memberNames = new Dictionary<string, string>();
    Dictionary<string, ChatStatus_Entry> memberStatus = new Dictionary<string, ChatStatus_Entry>();

    public void Connect()
    {
        chatClient = new ChatClient(this);
        chatClient.Connect(PhotonAppID, PlayfabManager.instance.PlayfabID, PlayfabManager.instance.PhotonAuthToken);
    }

    public void OnConnected()
    {
        Debug.Log("ChatClientPhotonManager - connected as " + chatClient.UserId);
        PlayfabManager.instance.CheckIfIAmMemberOfAnyGuildForChat();
    }

    public void OnDisconnected()
    {
        Debug.Log("ChatClientPhotonManager - disconnected");
    }

    public void SetupGuildChat(bool guildChatOn, GetSharedGroupDataResult guildGroup)
    {
        // The old channel is left before the lists are cleared, so setting the chat up again does
        // not leave two subscriptions open.
        if (guildChannel != null)
        {
            chatClient.Unsubscribe(new[] { guildChannel });
            guildChannel = null;
        }
        foreach (Transform child in ChatEntries_List) Destroy(child.gameObject);
        foreach (Transform child in ChatStatus_List) Destroy(child.gameObject);
        memberNames.Clear();
        memberStatus.Clear();
        GuildChat_GO.SetActive(guildChatOn);
        // With chat off, the panel stays hidden, with no channel and empty lists.
        if (!guildChatOn)
        {
            return;
        }
        foreach (string member in guildGroup.Members)
        {
            SharedGroupDataRecord name;
            // The display name comes from the group's "Name_" plus ID entry, falling back to the
            // raw ID.
            memberNames[member] = guildGroup.Data.TryGetValue("Name_" + member, out name) ? name.Value : member;
            ChatStatus_Entry entry = Instantiate(ChatStatus_Entry_Prefab, ChatStatus_List).GetComponent<ChatStatus_Entry>();
            entry.name = "ChatStatus_" + member;
            entry.PlayerName.text = memberNames[member];
            // Every member starts offline until Photon reports a status.
            entry.SetStatus(ChatStatus_Entry.CHAT_STATUS.OFFLINE);
            memberStatus[member] = entry;
        }
        guildChannel = MyGuildGroupID;
        chatClient.Subscribe(new[] { guildChannel });
        // Members are added as friends so that OnStatusUpdate is called for them.
        chatClient.AddFriends(guildGroup.Members.ToArray());
        Debug.Log("ChatClientPhotonManager - guild chat " + guildChannel + ": " + guildGroup.Members.Count + " members");
    }

    public void SendClicked()
    {
        // Nothing is sent before a channel is set or while the input is empty.
        if (guildChannel != null && Message_Input.text != string.Empty)
        {
            chatClient.PublishMessage(guildChannel, PlayerManager.instance.ParagonLevel + ";" + Message_Input.text);
            Message_Input.text = string.Empty;
        }
    }

    public void OnGetMessages(string channelName, string[] senders, string[] messages)
    {
        for (int i = 0; i < messages.Length; i++)
        {
            // The split stops at the first ';', so "12;hi;there" gives level 12 and the body
            // "hi;there".
            string[] parts = messages[i].Split(new[] { ';' }, 2);
            string name;
            Chat_Entry entry = Instantiate(Chat_Entry_Prefab, ChatEntries_List).GetComponent<Chat_Entry>();
            entry.name = "Chat_Entry_" + ChatEntries_List.childCount;
            // A sender not among the members is shown by their raw ID.
            entry.PlayerName.text = memberNames.TryGetValue(senders[i], out name) ? name : senders[i];
            entry.Body.text = parts[1];
            entry.PlayfabID = senders[i];
            entry.ParagonLevel = int.Parse(parts[0]);
            entry.SetupEntry();
        }
    }

    public void OnStatusUpdate(string user, int status)
    {
        ChatStatus_Entry entry;
        // Updates for users outside the guild list are ignored.
        if (memberStatus.TryGetValue(user, out entry))
        {
            // Playing maps to ONLINE_PLAYING and Online to ONLINE_CHATTING; every other status
            // shows as offline.
            entry.SetStatus(status == ChatUserStatus.Playing ? ChatStatus_Entry.CHAT_STATUS.ONLINE_PLAYING
                : status == ChatUserStatus.Online ? ChatStatus_Entry.CHAT_STATUS.ONLINE_CHATTING : ChatStatus_Entry.CHAT_STATUS.OFFLINE);
        }
    }
}
