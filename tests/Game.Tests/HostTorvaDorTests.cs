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

			Assert.StartsWith("state MAIN_MENU NONE", screen);
			Assert.Contains("decription \"USER CANCELLED LOGIN.\"", screen);
			Assert.DoesNotContain("Processing", screen);
			Assert.Equal(Sdk.LocationStatus.NetworkError, Sdk.Instance.locationStatus);
			Assert.Equal(Sdk.LoginStatus.FailedOnConnection, Sdk.Instance.loginStatus);
		}
		finally
		{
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
		Assert.Contains("\n  LoginPanel\n    Login [button]", TestEnv.Run("wait 1", "show"));

		string screen = TestEnv.Run("call DemoSceneManager.OnLoginButtonClicked", "wait 1", "show");

		Assert.Contains("messageLabel \"Could not authorize location with server.", screen);
		Assert.Contains("messageLabel \"Login Failed. Location not authorized.\"", screen);
		Assert.Contains("messageLabel \"Lost connection to b Spot servers.\"", screen);
		Assert.Contains("\n  LoginPanel\n    Login [button]", screen);
		Assert.DoesNotContain("LoadingPanel", screen);
	}
}
