// Stand-in for Photon Chat's client side (ExitGames.Client.Photon.Chat: ChatClient, IChatClientListener,
// ChatUserStatus): a client of the in-process ChatServer.Current. Answers reach the listener on the next frame,
// as Photon's come back on Unity's main thread.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat
{
	public interface IChatClientListener
	{
		void OnConnected();
		void OnDisconnected();
		void OnGetMessages(string channelName, string[] senders, string[] messages);
		void OnStatusUpdate(string user, int status);
	}

	public static class ChatUserStatus
	{
		public const int Offline = 0, Online = 2, Playing = 6;
	}

	public class ChatClient
	{
		public readonly IChatClientListener Listener;
		public string UserId;
		public readonly List<string> Channels = new List<string>(), Friends = new List<string>();

		public ChatClient(IChatClientListener listener) { Listener = listener; }

		// The token is the one PlayFab issued to the user for this app (PlayFab's GetPhotonAuthenticationToken).
		public void Connect(string appId, string userId, string token) { UserId = userId; ChatServer.Current.Connect(this, appId, token); }
		public void Subscribe(string[] channels) { Channels.AddRange(channels); }
		public void Unsubscribe(string[] channels) { Channels.RemoveAll(c => System.Array.IndexOf(channels, c) >= 0); }
		// Only to a channel the client is subscribed to; the sender gets his own message too.
		public bool PublishMessage(string channel, string message)
		{
			if (!Channels.Contains(channel)) return false;
			ChatServer.Current.Publish(UserId, channel, message);
			return true;
		}
		// The friends' present status is answered at once, later changes as they happen.
		public void AddFriends(string[] users)
		{
			Friends.AddRange(users);
			foreach (string u in users) ChatServer.Current.Tell(this, u);
		}
	}
}
