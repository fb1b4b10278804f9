// The start: builds a scene, runs its frames on the game clock and reads typed commands.
using System;
using System.IO;
using PlayFab;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// The scene must come first; options are read as pairs from the second argument, and a
			// flag in the last position with no value after it is ignored.
			string scene = args.Length > 0 ? args[0] : "game", server = null;
			for (int i = 1; i + 1 < args.Length; i++)
			{
				if (args[i] == "--device") SystemInfo.deviceUniqueIdentifier = args[i + 1];
				if (args[i] == "--server") server = args[i + 1];
			}
			// A server path whose file does not exist yet starts from an empty load but is still
			// saved to on exit.
			PlayFabServer.Load(server != null && File.Exists(server) ? server : null);
			Scene.Start(scene);
			string line;
			bool quit = false;
			// The loop ends at end of input or when the engine asks to quit.
			while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// A typed quit is remembered so EngineLoop.Quit is not called a second time below.
				quit |= line.Trim() == "quit";
				try
				{
					string answer = Commands.Run(line);
					if (answer != null) Console.WriteLine(answer);
				}
				catch (Exception ex)
				{
					// Prints the inner exception's message when there is one.
					Console.WriteLine("Error: " + (ex.InnerException ?? ex).Message);
				}
			}
			if (!quit) EngineLoop.Quit();
			if (server != null) PlayFabServer.Current.Save(server);
			return 0;
		}
	}
}
