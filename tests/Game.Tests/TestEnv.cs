using System;
using System.Collections;
using System.IO;
using StandInServer;
using System.Reflection;
using System.Threading;
using UnityEngine;

// Puts the engine stand-in and the game's static state back to a new start, with an empty profile.
public static class TestEnv
{
	public static void Reset()
	{
		Engine.Reset();
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefs);
		Engine.Settings["UNITY_PREFS_DIR"] = prefs;
		PlayerPrefs.Reload();
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
		((IDictionary)typeof(GameEventDispatcher).GetField("listeners", flags).GetValue(null)).Clear();
		// Plain (non-engine) singletons of the game keep their object in a static field "instance".
		foreach (Type t in typeof(PlayerAccount).Assembly.GetTypes())
		{
			FieldInfo f = t.IsGenericTypeDefinition ? null : t.GetField("instance", flags);
			if (f != null && f.FieldType == t && !typeof(UnityEngine.Object).IsAssignableFrom(t))
				f.SetValue(null, null);
			// A new start: the persistent singletons forget an earlier quit.
			Type b = t.BaseType;
			if (b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(torvaDor.Utilities.PersistentSingleton<>))
				b.GetField("_applicationIsQuitting", flags).SetValue(null, false);
		}
	}

	// Runs frames at the wall clock's pace (as on a device, so the game's web timeouts leave the server time to answer)
	// until done() holds, for at most 20 seconds.
	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep((int)(Engine.FrameTime * 1000));
		}
	}

	// Feeds typed command lines to the start's command runner and returns what they printed.
	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines)
			Commands.Run(line, output);
		return output.ToString();
	}

	// The start's scenes, loaded from the boot scene.
	public static void Boot()
	{
		Scenes.Register();
		Engine.LoadScene(Scenes.Boot);
	}

	// The start's scenes with the network off, so the boot goes straight on to the main scene.
	public static void BootOffline()
	{
		Engine.Settings["UNITY_INTERNET"] = "none";
		Boot();
	}

	// A profile that has played before, offline: the boot ends on the main menu.
	public static void BootReturningPlayer()
	{
		PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
		BootOffline();
		Run("wait 2");
	}

	// A free run under way, after the intro.
	public static void StartRun()
	{
		BootReturningPlayer();
		Run("call GameManager.PlayForFree", "wait 4");
	}

	// Runs a job with the server stand-in answering and the player loop at wall-clock pace.
	public static void WithServer(Action job)
	{
		GameServer server = Program.StartServer();
		Commands.RealTime = true;
		try
		{
			job();
		}
		finally
		{
			Commands.RealTime = false;
			server.Stop();
		}
	}

	// The game manager the shop and plug-in code reach for, without its Start (so no start-up chain runs), and its shop screen.
	public static GameManager MakeGameManager()
	{
		GameManager gm = null;
		Engine.Build(() =>
		{
			gm = new GameObject("GameManager").AddComponent<GameManager>();
			GameObject shop = new GameObject("ShopScreen");
			gm.ShopScreen = shop.AddComponent<ShopScreen>();
			gm.ShopScreen.transition = shop.AddComponent<GUI3DPopFrontTransition>();
		});
		gm.enabled = false;
		return gm;
	}
}
