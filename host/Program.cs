// The start: builds a scene, runs its frames on the game clock and reads typed commands.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "game";
			for (int i = 1; i + 1 < args.Length; i++)
				if (args[i] == "--device") SystemInfo.deviceUniqueIdentifier = args[i + 1];
			Scene.Build(scene);
			EngineLoop.RunFor(2f);
			EngineLoop.Settle();
			string line;
			while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
			{
				try
				{
					string answer = Commands.Run(line);
					if (answer != null) Console.WriteLine(answer);
				}
				catch (Exception ex)
				{
					Console.WriteLine("Error: " + (ex.InnerException ?? ex).Message);
				}
			}
			return 0;
		}
	}
}
