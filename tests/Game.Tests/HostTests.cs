using UnityEngine;
using Xunit;

// The jobs the start makes work, driven by typed command lines through the host's own scenes (host/Scenes.cs) and
// command runner (host/Commands.cs). The network is off, so the boot goes straight on to the main scene.
public class HostTests
{
	[Fact]
	public void SecondStartContinuesTheProfileOnTheMainMenu()
	{
		TestEnv.Reset();
		TestEnv.BootOffline();
		TestEnv.Run("wait 3");
		// an upgrade level the shop or a cheat sets is saved and read back
		PlayerAccount.Instance.SetValueByKey(PlayerAccount.WallBounceKey, 3);
		PlayerAccount.Instance.Save();
		string prefs = Engine.Setting("UNITY_PREFS_DIR");

		TestEnv.Reset();
		Engine.Settings["UNITY_PREFS_DIR"] = prefs;
		PlayerPrefs.Reload();
		TestEnv.BootOffline();
		string screen = TestEnv.Run("wait 2", "show");

		Assert.StartsWith("state MAIN_MENU NONE", screen);
		Assert.Contains("\n  MainMenuUI", screen);
		Assert.Equal(3, PlayerAccount.Instance.WallBounceLevel);
	}

	[Fact]
	public void PlayForFreeStartsARunAfterTheIntro()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();

		TestEnv.Run("call GameManager.PlayForFree", "wait 1");
		Assert.Equal(GameState.INTRO_ACTION_GAME, GameManager.Instance.CurrentGameState);
		TestEnv.Run("wait 3");

		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
		float z = CharHelper.GetPlayer().transform.position.z;
		int distance = DistanceManager.Instance.Distance;
		int score = ScoreManager.Instance.Score;
		TestEnv.Run("wait 1");
		Assert.True(CharHelper.GetPlayer().transform.position.z > z + 5f);
		Assert.True(DistanceManager.Instance.Distance > distance + 5);
		Assert.True(ScoreManager.Instance.Score > score);
	}

	[Fact]
	public void KeysJumpAndSteer()
	{
		TestEnv.Reset();
		TestEnv.StartRun();

		TestEnv.Run("key Space", "frames 4");
		Assert.True(CharHelper.GetPlayer().transform.position.y > 0.3f);
		TestEnv.Run("wait 2");
		Assert.Equal(0f, CharHelper.GetPlayer().transform.position.y);
		TestEnv.Run("key LeftArrow", "wait 1");
		Assert.True(CharHelper.GetPlayer().transform.position.x < 0f);
	}

	[Fact]
	public void ARunnerLeftOnAWagonThatPullsAwayFallsAndTheRunEnds()
	{
		TestEnv.Reset();
		TestEnv.StartRun();

		// Held up in a wagon until its door's countdown ends, the runner rides it back, then runs off its end.
		string screen = TestEnv.Run("wait 1", "call CharStateMachine.Stop", "wait 9", "call CharStateMachine.Restart", "wait 10", "show");

		Assert.StartsWith("state REVIVE_PLAY_FOR_FREE", screen);
		Assert.True(CharHelper.GetPlayer().transform.position.y < -5f);
	}

	[Fact]
	public void AReviveGoesOnFromTheLastCheckPoint()
	{
		TestEnv.Reset();
		TestEnv.StartRun();
		TestEnv.Run("wait 1", "touch CheckPoint");
		float z = CharHelper.GetPlayer().transform.position.z;

		TestEnv.Run("wait 2", "touch KillingSurface", "wait 4", "call PopUpRevivePlay.OnClickRevive", "frames 1");

		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
		Assert.InRange(CharHelper.GetPlayer().transform.position.z, z - 5f, z);
	}

	[Fact]
	public void RegainingTheFocusPausesTheRun()
	{
		TestEnv.Reset();
		TestEnv.StartRun();

		string screen = TestEnv.Run("focus false", "focus true", "show");

		Assert.StartsWith("state IGM PLAY_FOR_FREE", screen);
		Assert.Contains("\n  IGMenuUI", screen);
	}

	[Fact]
	public void TheMusicToggleSetsTheMusicVolume()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();
		TestEnv.Run("call GameManager.UIOnGoToSettings", "wait 0.5");
		bool on = GameManager.Instance.popupSettings.Music.isOn;

		TestEnv.Run("click Music");

		Assert.Equal(on ? 0f : 1f, PlayerAccount.Instance.MusicVolume);
	}
}
