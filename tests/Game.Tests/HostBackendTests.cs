using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The backend jobs from the start, driven by typed command lines through the host's own scenes and command runner,
// with the server stand-in answering at wall-clock pace.
public class HostBackendTests
{
	// From the main menu: the settings, the cheat console, the code's digit keys, then OK.
	static string SendCheatCode(string code)
	{
		List<string> lines = new List<string> { "call GameManager.UIOnGoToSettings", "wait 0.5", "call PopupSettings.UIGoToCheatConsole", "wait 0.5" };
		foreach (char digit in code)
			lines.Add("call PopupCheatConsole.UIOnClick" + digit);
		lines.Add("call PopupCheatConsole.UIOK");
		lines.Add("wait 2");
		lines.Add("show");
		return TestEnv.Run(lines.ToArray());
	}

	// What the command lines print, the game's log included.
	static string Printed(params string[] lines)
	{
		// The console is swapped for a StringWriter and restored in finally, so a failed Run does
		// not leave later tests writing into this buffer.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			TestEnv.Run(lines);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void FirstStartShowsTheServersPriceInTheShop()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			TestEnv.Boot();

			string screen = TestEnv.Run("wait 5", "call GameManager.UIOnGoToShop", "call ShopScreen.UIOnClickSkills", "wait 1", "show");

			// The title and its price must be adjacent in the dump, with only whitespace between
			// them.
			Assert.Matches("titleText \"DOUBLE JUMP\"\\s+currencyText \"40\"", screen);
		});
	}

	[Fact]
	public void AppLaunchAdFetchedOnOneLaunchShowsOnTheNextAndOpensItsLink()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			TestEnv.Boot();
			TestEnv.Run("wait 5");
			// On the first launch the ad is only fetched, so no popup is shown yet.
			Assert.DoesNotContain("\n  adPopup", TestEnv.Run("show"));
			string prefs = Engine.Setting("UNITY_PREFS_DIR");
			string hosts = Engine.Setting("UNITY_HOSTS");

			// Reset clears the settings. Carrying the prefs folder and hosts over makes this a
			// second launch with the same saved data and server, and Reload rereads the prefs from
			// that folder.
			TestEnv.Reset();
			Engine.Settings["UNITY_PREFS_DIR"] = prefs;
			Engine.Settings["UNITY_HOSTS"] = hosts;
			PlayerPrefs.Reload();
			TestEnv.Boot();
			string screen = TestEnv.Run("wait 3", "show");
			Assert.Contains("\n  adPopup", screen);
			Assert.NotNull(GameManager.Instance.adPopup.AdImage.overrideSprite);
			// Cleared so the assertion below sees only the URL that the OK click opens.
			Application.LastOpenedURL = null;

			TestEnv.Run("click OkButton");

			Assert.Equal("https://ads.example/house-ad-1", Application.LastOpenedURL);
		});
	}

	[Fact]
	public void AppLaunchVideoPlaysForAPlayerWhoFirstPlayedDaysAgo()
	{
		TestEnv.Reset();
		PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
		// The first play was 50 hours ago, more than two days back.
		PlayerPrefs.SetString(PlayerAccount.DateFromFirstPlayKey, DateTime.Now.AddHours(-50).ToString());
		TestEnv.WithServer(delegate
		{
			TestEnv.Boot();
			TestEnv.Run("wait 4");

			Assert.Equal(75, PlayerAccount.Instance.SoftCurrency);
		});
	}

	[Fact]
	public void StartupQueryOfTheTesterFailsWithNoNetwork()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			Engine.Settings["UNITY_INTERNET"] = "none";
			Scenes.Register();
			Engine.LoadScene("StartupCommandTester");

			// "Sartup Query" is the button's name as it stands in the scene.
			Assert.Contains("onStartupQueryRes. res: False", Printed("wait 0.5", "click Sartup Query", "wait 2"));
		});
	}

	[Fact]
	public void TheStatsTestersButtonLogsItsEvent()
	{
		TestEnv.Reset();
		// This scene is run without a server.
		Scenes.Register();
		Engine.LoadScene("StatsTester");

		Assert.Contains("CustomEvent START_GAME", Printed("wait 0.5", "click Track Event 1"));
	}

	[Fact]
	public void CheatCodeTypedInTheConsoleAddsItsCoinsAndAWrongOneIsInvalid()
	{
		TestEnv.Reset();
		PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
		TestEnv.WithServer(delegate
		{
			TestEnv.Boot();
			TestEnv.Run("wait 3");
			int coins = PlayerAccount.Instance.SoftCurrency;

			Assert.Contains("decription \"INVALID CODE\"", SendCheatCode("111111"));
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);
			// Backs out so the next SendCheatCode starts from the main menu, as it expects.
			TestEnv.Run("key Escape", "wait 0.5", "key Escape", "wait 0.5");

			string screen = SendCheatCode("123456");
			Assert.Contains("decription \"YOU HAVE RECEIVED 1000 COINS\"", screen);
			// The spaces around the number keep, for example, 1100 from matching inside 11000.
			Assert.Contains(" coins " + (coins + 1000) + " ", screen);
		});
	}

	[Fact]
	public void AfterARunTheIncentivePopupThenTheResultsAppear()
	{
		TestEnv.Reset();
		PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
		// With no network, the boot and the run go through the game's offline paths.
		Engine.Settings["UNITY_INTERNET"] = "none";
		TestEnv.Boot();
		TestEnv.Run("wait 2");
		PlayerAccount.Instance.SoftCurrency = 100;
		TestEnv.Run("call GameManager.PlayForFree", "wait 6", "touch KillingSurface", "wait 4");
		Assert.Equal(1, PlayerPrefs.GetInt("plk", 0));

		string screen = TestEnv.Run("key Escape", "wait 1", "show");
		Assert.Contains("\n  DoubleJumpEvalPopup", screen);

		screen = TestEnv.Run("click CloseButton", "wait 1", "show");
		// The state line heads the dump, so StartsWith checks the current state.
		Assert.StartsWith("state RESULTS_PLAY_FOR_FREE", screen);
		Assert.Contains("\n  ResultsPlayForFree", screen);
	}
}
