using UnityEngine;

/// <summary>
/// The window that sends a friendship invitation (FriendsManager.SendFriendshipRequestWindow).
/// </summary>
public class SendFriendshipRequestPanel : MonoBehaviour
{
}
