/*
 * Drives the boot, tutorial, main menu, character selection, run, pause, revive and results
 * through TestEnv command strings. Checks are made on the scene dump, Time.timeScale, the player's
 * position and saved PlayerPrefs. RunUntilNotified advances the game one frame at a time until a
 * notification banner appears, so long runs finish without real-time waiting. Tests that need the
 * network put their body inside WithServer. The others start offline from StartRun or from a
 * returning-player boot.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

// The start, menu, run and revive jobs from the start, driven by typed command lines through the host's own scenes and
// command runner. The network is off unless a test starts the server stand-in.
public class HostRunTests
{
	// Runs the game (not at wall-clock pace) until the notification banner shows the given text.
	static string RunUntilNotified(string text)
	{
		NotificationManager notifications = NotificationManager.Instance;
		// Stops as soon as the banner object is active with exactly this text. After 30000 frames
		// it gives up and returns the dump anyway, so a missing banner fails the caller's
		// assertion instead of hanging.
		for (int i = 0; i < 30000 && !(notifications.notifGO.activeSelf && notifications.notifText.text == text); i++)
			TestEnv.Run("frames 1");
		return TestEnv.Run("show");
	}

	[Fact]
	public void TheStartupInfoIsSavedAndNotAskedForAgainTheSameDay()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			TestEnv.Boot();
			TestEnv.Run("wait 5");
			// The first boot stores both the startup info and the date it was last checked.
			string date = PlayerPrefs.GetString(PlayerAccount.LastStartupInfoCheckDateKey, "");
			Assert.NotEqual("", PlayerPrefs.GetString(PlayerAccount.StartupInfoKey, ""));
			Assert.NotEqual("", date);

			string prefs = Engine.Setting("UNITY_PREFS_DIR");
			string hosts = Engine.Setting("UNITY_HOSTS");
			System.Threading.Thread.Sleep(1100);
			// Reset clears the engine settings, so the prefs directory and hosts are put back and
			// the prefs reloaded. The second boot then sees the first boot's saved profile and the
			// same server.
			TestEnv.Reset();
			Engine.Settings["UNITY_PREFS_DIR"] = prefs;
			Engine.Settings["UNITY_HOSTS"] = hosts;
			PlayerPrefs.Reload();
			TestEnv.Boot();
			TestEnv.Run("wait 3");

			Assert.Equal(GameState.MAIN_MENU, GameManager.Instance.CurrentGameState);
			// An unchanged date shows the startup info was not requested again, and the ad reward
			// still comes from the saved copy.
			Assert.Equal(date, PlayerPrefs.GetString(PlayerAccount.LastStartupInfoCheckDateKey, ""));
			Assert.Equal(75, PlayerAccount.Instance.StartupInfo.earningsByWatchingAd);
			// The video pays what the saved startup info promises.
			Assert.Contains("CoinsTxt \"75 Coins\"", TestEnv.Run("call GameManager.ShowPopupFreeCoins", "click ButtonWatchAd", "wait 1", "show"));
		});
	}

	[Fact]
	public void TheTutorialRunStopsAtEachHintUntilItsGesture()
	{
		TestEnv.Reset();
		// A fresh profile booted offline goes into the tutorial run.
		TestEnv.BootOffline();
		TestEnv.Run("wait 5");

		// Reaching the jump hint freezes time (timeScale 0) and shows the Jump hint until its
		// gesture is made.
		string screen = TestEnv.Run("touch TutorialJump", "frames 2", "show");
		Assert.Contains("timeScale 0", screen);
		Assert.Contains("\n  actionGameUI\n    Jump\n", screen);
		// Space is the jump gesture: time resumes and the runner leaves the ground.
		TestEnv.Run("key Space", "frames 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(CharHelper.GetPlayer().transform.position.y > 0.2f);

		// The drag hint likewise freezes time until DownArrow, the slide, is pressed.
		TestEnv.Run("wait 2", "touch TutorialDrag", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		screen = TestEnv.Run("key DownArrow", "frames 3", "show");
		Assert.Contains("timeScale 1", screen);
		Assert.Contains("notifText \"Training Complete!\"", screen);
		// Finishing training stores 0 under the first-user flow key. The read defaults to 1, so a
		// missing key fails.
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerAccount.FirstUserFlowKey, 1));
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksBeforeQuitting()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();
		string screen = TestEnv.Run("key Escape", "wait 0.5", "show");
		Assert.Contains("\n  MainMenuUI\n    StartButtons\n", screen);
		// Only the plain StartButtons group shows, not the other start-button group.
		Assert.DoesNotContain("StartButtonsTorvaDor", screen);
		Assert.Contains("Description \"DO YOU WANT TO CLOSE THE GAME?\"", screen);

		// Escape closes the question; asked again, yes quits.
		Assert.DoesNotContain("popupConfirmation", TestEnv.Run("key Escape", "wait 0.5", "show"));
		Assert.Contains("popupConfirmation", TestEnv.Run("key Escape", "wait 0.5", "show"));
		// QuitRequested stays false until Yes is clicked, so closing the question quit nothing.
		Assert.False(Application.QuitRequested);
		TestEnv.Run("call PopupConfirmation.UIOnClickYes");

		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void TheCharacterScreenListsTheSkinsAndPlayStartsARun()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();

		string screen = TestEnv.Run("call GameManager.UIOpenCharSelection", "wait 1", "show");
		Assert.StartsWith("state SELECT_CHARACTER PLAY_FOR_FREE", screen);
		// Splitting the dump on the row name gives one more piece than there are rows, so pieces
		// minus one must equal the number of skins.
		Assert.Equal(Scenes.Skins.Length, screen.Split(new string[] { "CharacterSelectItem\n" }, System.StringSplitOptions.None).Length - 1);
		Assert.Contains("currencyText \"24000\"\n          skillText \"Extra Jump\"", screen);
		// Shown again to refresh it, the list keeps one row a skin.
		Object.FindObjectOfType<CharacterSelectScrollList>().Show(Shop.Instance.GetItems(ShopItemType.CHARACTER));
		screen = TestEnv.Run("show");
		Assert.Equal(Scenes.Skins.Length, screen.Split(new string[] { "CharacterSelectItem\n" }, System.StringSplitOptions.None).Length - 1);

		screen = TestEnv.Run("call PopUpCharacterSelection.UIGoToPlay", "wait 5", "show");
		Assert.StartsWith("state ACTION_GAME PLAY_FOR_FREE", screen);
		Assert.DoesNotContain("SelectCharacterUI", screen);
	}

	[Fact]
	public void KeysSlideAndWithTheSkillDoubleJump()
	{
		TestEnv.Reset();
		// Setting the double-jump key before StartRun gives the run level 1 of the skill.
		PlayerPrefs.SetInt(PlayerAccount.DoubleJumpKey, 1);
		TestEnv.StartRun();

		// DownArrow slides, which shrinks the controller height to 0.7.
		TestEnv.Run("key DownArrow");
		Assert.Equal(0.7f, CharHelper.GetPlayer().GetComponent<CharacterController>().height);
		// The first Space starts a jump. Eight frames later a second Space in mid-air must lift
		// the runner more than 0.2 higher.
		TestEnv.Run("wait 2", "key Space", "frames 8");
		float y = CharHelper.GetPlayer().transform.position.y;
		TestEnv.Run("key Space", "frames 4");
		Assert.True(CharHelper.GetPlayer().transform.position.y > y + 0.2f);
	}

	[Fact]
	public void TouchingACoinPackAndThePowerUpsGivesTheirBonus()
	{
		TestEnv.Reset();
		// A best score of 1000 on level 0 keeps this short run below the best.
		PlayerPrefs.SetFloat(PlayerAccount.MaxScoreKey + 0, 1000f);
		TestEnv.StartRun();
		TestEnv.Run("wait 2");
		int coins = PlayerAccount.Instance.SoftCurrency;
		int resurrects = PlayerAccount.Instance.ResurrectCount;

		TestEnv.Run("touch CoinPack10", "frames 1", "touch EMP", "frames 1", "touch Resurrect", "frames 1");

		Assert.Equal(coins + 10, PlayerAccount.Instance.SoftCurrency);
		Assert.True(EMPManager.Instance.CurrentState);
		Assert.Equal(resurrects + 1, PlayerAccount.Instance.ResurrectCount);
		// The end of a run short of the best still saves them.
		TestEnv.Run("touch KillingSurface", "wait 4");
		// Reloading reads the prefs back from storage, so these checks show the values were
		// written, not only held in memory.
		PlayerPrefs.Reload();
		Assert.Equal(coins + 10, PlayerPrefs.GetInt("soft", 0));
		Assert.Equal(resurrects + 1, PlayerPrefs.GetInt(PlayerAccount.ResurrectCountKey, 0));
	}

	[Fact]
	public void ALongRunBeatsTheBestRaisesTheDifficultyAndUnlocksTheNextLevel()
	{
		TestEnv.Reset();
		// A best of 150 is beaten early, so the score when the banner shows must be between 151
		// and 200.
		PlayerPrefs.SetFloat(PlayerAccount.MaxScoreKey + 0, 150f);
		TestEnv.StartRun();

		Assert.Contains("notifText \"NEW HIGHSCORE!\"", RunUntilNotified("NEW HIGHSCORE!"));
		Assert.InRange(ScoreManager.Instance.Score, 151, 200);
		// The banner hides again within three seconds.
		Assert.DoesNotContain("notifText", TestEnv.Run("wait 3", "show"));
		Assert.Contains("notifText \"DIFFICULTY INCREASED!\"", RunUntilNotified("DIFFICULTY INCREASED!"));
		Assert.Contains("notifText \"NEW DIFFICULTY LEVEL UNLOCKED!\"", RunUntilNotified("NEW DIFFICULTY LEVEL UNLOCKED!"));
	}

	[Fact]
	public void PauseResumesAfterACountdownAndItsMenuGoesBackToTheMainMenu()
	{
		TestEnv.Reset();
		TestEnv.StartRun();

		// Escape pauses the run into the in-game menu state IGM.
		Assert.StartsWith("state IGM", TestEnv.Run("key Escape", "wait 0.5", "show"));
		float z = CharHelper.GetPlayer().transform.position.z;
		string screen = TestEnv.Run("call PopupIGMenu.UIUnPauseGame", "wait 0.5", "show");
		Assert.StartsWith("state UNPAUSING", screen);
		Assert.Contains("\n  IGCountDown\n    text \"3\"", screen);
		// During the UNPAUSING countdown the runner has not moved.
		Assert.Equal(z, CharHelper.GetPlayer().transform.position.z);
		TestEnv.Run("wait 3");
		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
		// Once the countdown is over, the run resumes and the runner moves forward again.
		Assert.True(CharHelper.GetPlayer().transform.position.z > z + 5f);

		screen = TestEnv.Run("key Escape", "wait 0.5", "call PopupIGMenu.UIGoToMainMenu", "wait 0.5", "show");
		Assert.Contains("Description \"RETURN TO MAIN MENU?\"", screen);
		screen = TestEnv.Run("call PopupConfirmation.UIOnClickYes", "wait 1", "show");
		Assert.StartsWith("state MAIN_MENU NONE", screen);
		Assert.Contains("\n  MainMenuUI", screen);
		// After the confirmed return to the menu, the runner is back near the start, with z below
		// 1.
		Assert.True(CharHelper.GetPlayer().transform.position.z < 1f);
	}

	[Fact]
	public void TheFirstReviveIsFreeAndTheNextCostsCoins()
	{
		TestEnv.Reset();
		TestEnv.StartRun();
		TestEnv.Run("wait 2", "touch KillingSurface", "wait 4");
		// The first death in a run offers a free revive.
		Assert.Contains("textReviveButton \"FREE\"", TestEnv.Run("show"));
		TestEnv.Run("call PopUpRevivePlay.OnClickRevive", "wait 1");
		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);

		TestEnv.Run("touch KillingSurface", "wait 4");
		// The second death costs 100, so with no coins the not-enough-coins popup shows while the
		// state stays in revive.
		Assert.Contains("textReviveButton \"100\"", TestEnv.Run("show"));
		string screen = TestEnv.Run("call PopUpRevivePlay.OnClickRevive", "wait 0.5", "show");
		Assert.Contains("Title \"NOT ENOUGH COINS\"", screen);
		Assert.StartsWith("state REVIVE_PLAY_FOR_FREE", screen);

		TestEnv.Run("call PopUpNotEnoughMoney.UIClose", "wait 0.5");
		// With 150 coins the revive succeeds, and 150 − 100 = 50 is saved under "soft".
		PlayerAccount.Instance.SoftCurrency = 150;
		TestEnv.Run("call PopUpRevivePlay.OnClickRevive", "wait 1");
		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
		Assert.Equal(50, PlayerPrefs.GetInt("soft", 0));
	}

	[Fact]
	public void TheReviveCountdownEndsInTheResultsAndPlayAgainStartsANewRun()
	{
		TestEnv.Reset();
		TestEnv.StartRun();
		TestEnv.Run("wait 2", "touch KillingSurface", "wait 4");

		// Leaving the revive popup unanswered for 11 more seconds lets its countdown run out into
		// the results.
		string screen = TestEnv.Run("wait 11", "show");
		Assert.StartsWith("state RESULTS_PLAY_FOR_FREE", screen);
		Assert.Contains("\n  ResultsPlayForFree", screen);

		TestEnv.Run("call PopupResultsPlay.UIRestGame", "wait 1");
		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
		// A new run starts with a fresh score, below 30 after one second.
		Assert.True(ScoreManager.Instance.Score < 30);
		float z = CharHelper.GetPlayer().transform.position.z;
		TestEnv.Run("wait 1");
		Assert.True(CharHelper.GetPlayer().transform.position.z > z + 5f);
	}

	[Fact]
	public void EscapeOnTheResultsGoesToALiveMainMenuAndTheRunEndsOnce()
	{
		TestEnv.Reset();
		TestEnv.StartRun();
		TestEnv.Run("wait 2", "touch KillingSurface", "wait 4", "call PopUpRevivePlay.OnClickNo", "wait 2");
		int plays = SessionManager.Instance.PlaysCount;

		string screen = TestEnv.Run("key Escape", "frames 2", "show");

		Assert.StartsWith("state MAIN_MENU NONE", screen);
		// timeScale 1 shows the menu is not left frozen.
		Assert.Contains("timeScale 1", screen);
		// Escape on the results must not count another play, so PlaysCount keeps the value it had
		// when the run ended.
		Assert.Equal(plays, SessionManager.Instance.PlaysCount);
	}

	[Fact]
	public void TheEndOfARunSavesTheBestScoreAndReportsItToTheLeaderboard()
	{
		TestEnv.Reset();
		TestEnv.StartRun();
		TestEnv.Run("wait 3", "touch KillingSurface", "wait 4");
		int score = ScoreManager.Instance.Score;

		// The best score is stored as a float under the level-0 key and as a long under the
		// level-1 leaderboard of the local social platform.
		Assert.Equal((float)score, PlayerPrefs.GetFloat(PlayerAccount.MaxScoreKey + 0, 0f));
		Assert.Equal((long)score, ((Local)Social.Active).Scores["LEADERBOARD_ID_LEVEL_1"]);
	}
}
