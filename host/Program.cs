// The start: the settings, the game's server stand-in, the scenes, then typed commands from standard input until quit.
// Usage: Host [FIRST_SCENE]   (default: the boot scene; or PayPalGUITest, StartupCommandTester, StatsTester,
// StatsManagerTest, SimpleTest)
using System;
using System.IO;
using StandInServer;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (string.IsNullOrEmpty(Engine.Setting("UNITY_PREFS_DIR")))
			Engine.Settings["UNITY_PREFS_DIR"] = Path.GetFullPath("prefs");
		Directory.CreateDirectory(Engine.Setting("UNITY_PREFS_DIR"));
		GameServer server = null;
		if (string.IsNullOrEmpty(Engine.Setting("UNITY_HOSTS")))
			server = StartServer();
		PlayerPrefs.Reload();
		Commands.RealTime = true;

		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : Scenes.Boot);
		Console.WriteLine(Commands.Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line, Console.Out))
				break;
		}
		Engine.Quit();
		PlayerPrefs.Save();
		if (server != null)
			server.Stop();
		return 0;
	}

	// Starts the server stand-in on a free loopback port and points the hosts the game names at it.
	public static GameServer StartServer()
	{
		GameServer server = GameServer.Start();
		Engine.Settings["UNITY_HOSTS"] = "game-backend.example=" + server.Address + ";api-3t.sandbox.paypal.com=" + server.Address
			+ ";api-3t.paypal.com=" + server.Address;
		return server;
	}
}
