/*
 * Tests the wagering SDK through the game's play-for-money path and through its demo scene. It
 * checks the dump, the SDK's status fields and the last URL opened. The first test starts the game
 * server itself and turns on real-time commands. Its finally block turns real time off and stops
 * the server even when an assertion fails. The demo-scene tests need no server. The Sdk alias
 * shortens the manager's nested enum names.
 */
using StandInServer;
using UnityEngine;
using Xunit;
using Sdk = torvaDor.TorvaDorManager;

// The wagering SDK's jobs from the start, through the host's scenes and typed commands. Money play stays off: the
// SDK's mobile interface has no HTTP plug-in, so every login ends in its "not configured" answer.
public class HostTorvaDorTests
{
	[Fact]
	public void PlayForMoneyLogsInThroughTheWrapperAndShowsTheFailedLogin()
	{
		TestEnv.Reset();
		// Marking the first-user flow as done lets the boot reach the main menu.
		PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
		GameServer server = Program.StartServer();
		Commands.RealTime = true;
		try
		{
			Scenes.Register();
			Engine.LoadScene(Scenes.Boot);
			TestEnv.Run("wait 3");
			Assert.Equal(GameState.MAIN_MENU, GameManager.Instance.CurrentGameState);

			string screen = TestEnv.Run("call GameManager.PlayForMoney", "wait 1", "show");

			// The failed login leaves the game on the main menu and shows the cancelled message,
			// without a processing screen.
			Assert.StartsWith("state MAIN_MENU NONE", screen);
			Assert.Contains("decription \"USER CANCELLED LOGIN.\"", screen);
			Assert.DoesNotContain("Processing", screen);
			Assert.Equal(Sdk.LocationStatus.NetworkError, Sdk.Instance.locationStatus);
			Assert.Equal(Sdk.LoginStatus.FailedOnConnection, Sdk.Instance.loginStatus);
		}
		finally
		{
			// Real time is switched back off before the server stops, so later tests start at
			// frame-stepped pace.
			Commands.RealTime = false;
			server.Stop();
		}
	}

	[Fact]
	public void DemoSceneLoginButtonShowsTheFailedLoginInModals()
	{
		TestEnv.Reset();
		Scenes.Register();
		Engine.LoadScene("SimpleTest");
		string start = TestEnv.Run("wait 1", "show");
		Assert.Contains("\n  LoginPanel\n    Login [button]", start);
		Assert.Contains("versionNumberLabel \"Plugin v1.3.6\"", start);

		string screen = TestEnv.Run("click Login", "wait 1", "show");

		// One failed login stacks three modal messages.
		Assert.Contains("messageLabel \"Could not authorize location with server.", screen);
		Assert.Contains("messageLabel \"Login Failed. Location not authorized.\"", screen);
		Assert.Contains("messageLabel \"Lost connection to b Spot servers.\"", screen);
		// The login panel stays up, and no loading panel is left behind.
		Assert.Contains("\n  LoginPanel\n    Login [button]", screen);
		Assert.DoesNotContain("LoadingPanel", screen);
		// Dismiss removes the modal.
		Assert.DoesNotContain("Could not authorize location", TestEnv.Run("click Dismiss", "show"));
	}

	[Fact]
	public void DemoSceneOpensTheSdkPanelsAndTheirButtonsRun()
	{
		TestEnv.Reset();
		Scenes.Register();
		Engine.LoadScene("SimpleTest");
		// The About button's URL is recorded in Application.LastOpenedURL.
		string login = TestEnv.Run("wait 1", "click DisplayLoginPanel", "wait 1", "click About", "show");
		Assert.Contains("\ntorvaDor Login Panel(Clone)\n", login);
		Assert.Equal("https://torvador.example", Application.LastOpenedURL);

		// ShowLocationLockPanel is called directly, and its website button opens a second URL.
		string screen = TestEnv.Run("click ShowWageringPanel", "wait 1", "call TorvaDorManager.ShowLocationLockPanel", "click WebsiteButton", "show");

		Assert.Contains("addFundsMessage \"Not Enough Funds\"", screen);
		Assert.Contains("\ntorvaDor Location Locked Panel(Clone)\n  backgroundImage\n  WebsiteButton [button]", screen);
		Assert.Equal("https://www.torvador.example", Application.LastOpenedURL);
	}
}
