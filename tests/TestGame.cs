using System;
using System.Linq;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

// Starts a scene the way `dotnet run --project host -- SCENE --server FILE --device ID` does, on a
// server state that the test writes first (players as they would have played).
public static class TestGame
{
	public static PlayFabServer Server { get { return PlayFabServer.Current; } }

	public static PlayFabPlayer NewServer(string device = "device-A")
	{
		PlayFabServer.Reset();
		return device == null ? null : Server.AddPlayer(device);
	}

	// Sets a player's balances ("GE=100": a currency code has two letters) and user data ("Level=24",
	// public, so another player or the admin tool can read it); returns the player.
	public static PlayFabPlayer Set(PlayFabPlayer p, params string[] values)
	{
		foreach (string[] kv in values.Select(v => v.Split('=', 2)))
			if (kv[0].Length == 2) p.VirtualCurrency[kv[0]] = int.Parse(kv[1]);
			else p.Data[kv[0]] = new UserDataRecord { Value = kv[1], Permission = UserDataPermission.Public };
		return p;
	}

	// A shared group of the members (ids separated by spaces) with data "key=value".
	public static SharedGroup Group(string id, string members, params string[] data)
	{
		var g = Server.SharedGroups[id] = new SharedGroup { Members = members.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList() };
		foreach (string[] kv in data.Select(d => d.Split('=', 2))) g.Data[kv[0]] = new SharedGroupDataRecord { Value = kv[1] };
		return g;
	}

	public static void Start(string device = "device-A", string scene = "game")
	{
		SystemInfo.deviceUniqueIdentifier = device;
		EngineLoop.Echo = false;
		Scene.Start(scene);
	}

	public static string Run(string line) { return Commands.Run(line); }
	public static string Get(string path) { return Commands.Format(Commands.Resolve(path)); }
}
