// Stand-in for the Photon Chat server (Photon's cloud, not part of this project): one in-process
// server that every ChatClient shares, so a test or the host can act as another member by his user
// id (ChatServer.Current.Publish, SetStatus). It admits a user only with the token that PlayFab's
// stand-in issues to him for the app ("<PlayFabId>.<appId>.<n>"); a refused client is disconnected.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon.Chat
{
	public class ChatServer
	{
		public static ChatServer Current = new ChatServer();
		public readonly List<ChatClient> Clients = new List<ChatClient>();
		public readonly Dictionary<string, int> Statuses = new Dictionary<string, int>();

		internal void Connect(ChatClient c, string appId, string token)
		{
			if (token == null || !token.StartsWith(c.UserId + "." + appId + "."))
			{
				EngineLoop.Later(c.Listener.OnDisconnected);
				return;
			}
			Clients.Add(c);
			SetStatus(c.UserId, ChatUserStatus.Online);
			EngineLoop.Later(c.Listener.OnConnected);
		}

		// Every client subscribed to the channel receives the message.
		public void Publish(string sender, string channel, string message)
		{
			foreach (ChatClient c in Clients.Where(c => c.Channels.Contains(channel)))
				EngineLoop.Later(() => c.Listener.OnGetMessages(channel, new[] { sender }, new[] { message }));
		}

		// Every client that has the user as a friend hears of his new status.
		public void SetStatus(string user, int status)
		{
			Statuses[user] = status;
			foreach (ChatClient c in Clients.Where(c => c.Friends.Contains(user))) Tell(c, user);
		}

		internal void Tell(ChatClient c, string user)
		{
			int status;
			if (!Statuses.TryGetValue(user, out status)) status = ChatUserStatus.Offline;
			EngineLoop.Later(() => c.Listener.OnStatusUpdate(user, status));
		}
	}
}
