using System;
using Host;
using PlayFab;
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

	public static void Start(string device = "device-A", string scene = "game")
	{
		SystemInfo.deviceUniqueIdentifier = device;
		EngineLoop.Echo = false;
		Scene.Start(scene);
	}

	public static string Run(string line) { return Commands.Run(line); }
	public static string Get(string path) { return Commands.Format(Commands.Resolve(path)); }
}
