using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

// The plug-in jobs from the start (store, Tapjoy, Google Play Games, PayPal), driven by typed command lines through the
// host's own scenes and command runner, with the server stand-in answering at wall-clock pace.
public class HostPluginTests
{
	// A profile that has played before: the start asks the server for the startup info and ends on the main menu.
	static void BootToMainMenu()
	{
		PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
		TestEnv.Boot();
		TestEnv.Run("wait 3");
	}

	// The shop's coin page, then the first pack's buy button.
	static string BuyTheFirstCoinPack()
	{
		return TestEnv.Run("call GameManager.UIOnGoToShop", "call ShopScreen.UIOnClickCoins", "wait 0.5",
			"call CoinShopItem.UIOnBuyCoinsOrFree", "wait 0.5", "show");
	}

	[Fact]
	public void ACoinPackEndsUnpaidAndOffersFreeCoins()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			BootToMainMenu();
			int coins = PlayerAccount.Instance.SoftCurrency;

			string screen = BuyTheFirstCoinPack();

			Assert.Contains("\n  popupFreeCoins", screen);
			Assert.Contains("WATCH A VIDEO AND EARN 75 COINS", screen);
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);
		});
	}

	[Fact]
	public void TheFreeCoinsVideoAddsTheStartupInfosEarnings()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			BootToMainMenu();
			int coins = PlayerAccount.Instance.SoftCurrency;
			BuyTheFirstCoinPack();

			string screen = TestEnv.Run("click ButtonWatchAd", "wait 1", "show");

			Assert.Equal(coins + 75, PlayerAccount.Instance.SoftCurrency);
			Assert.Contains("CoinsTxt \"75 Coins\"", screen);
		});
	}

	[Fact]
	public void TheReviveVideoRevivesTheRun()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			BootToMainMenu();
			TestEnv.Run("call GameManager.PlayForFree", "wait 6", "touch KillingSurface", "wait 4");
			Assert.Equal(GameState.REVIVE_PLAY_FOR_FREE, GameManager.Instance.CurrentGameState);

			// A video that can't be shown (the connection lost) revives nothing.
			Engine.Settings["UNITY_INTERNET"] = "none";
			TestEnv.Run("call PopUpRevivePlay.OnClickReviveAd", "wait 0.5");
			Engine.Settings.Remove("UNITY_INTERNET");
			Assert.Equal(GameState.REVIVE_PLAY_FOR_FREE, GameManager.Instance.CurrentGameState);

			// Escape (Android's back) closes the earnings popup as its close button does.
			string screen = TestEnv.Run("call PopUpRevivePlay.OnClickReviveAd", "wait 1", "key Escape", "wait 1", "show");

			Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
			Assert.False(GameManager.Instance.FirstRevive);
			Assert.Matches("Canvas\n  actionGameUI\n(    .*\n)*NotificationManager", screen);
			float z = CharHelper.GetPlayer().transform.position.z;
			TestEnv.Run("wait 1");
			Assert.True(CharHelper.GetPlayer().transform.position.z > z + 5f);
		});
	}

	[Fact]
	public void TheAchievementsPopupTicksWhatARunUnlocked()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			BootToMainMenu();
			// A run past 5000 on the first level, at full speed, that a trap then ends.
			TestEnv.Run("call GameManager.PlayForFree", "wait 4");
			Commands.RealTime = false;
			TestEnv.Run("wait 700");
			Commands.RealTime = true;
			Assert.True(ScoreManager.Instance.Score > 5000);
			TestEnv.Run("touch KillingSurface", "wait 4", "call PopUpRevivePlay.OnClickNo", "wait 2", "call PopupResultsPlay.UIGoToMainMenu", "wait 2");

			string screen = TestEnv.Run("call GameManager.UIShowAchievements", "wait 1", "show");

			Assert.Contains("\n  PopupAchievements", screen);
			Assert.Matches("Achievement0\\s+Icon\\s+Tilde\\s+Title \"Jack of all trades\"", screen);
			Assert.Matches("Achievement1\\s+Icon\\s+Title", screen);
		});
	}

	[Fact]
	public void TheLeaderboardButtonOpensTheLeaderboard()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			BootToMainMenu();

			TestEnv.Run("call GameManager.UIShowLeaderboards");

			Assert.Equal(1, ((Local)Social.Active).LeaderboardShown);
		});
	}

	[Fact]
	public void ThePayPalTestCheckoutEndsUnpaid()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			Scenes.Register();
			Engine.LoadScene("PayPalGUITest");

			string screen = TestEnv.Run("wait 0.5", "click SET CREDENTIALS", "click EXPRESS CHECKOUT", "wait 1", "click GET DETAILS", "wait 1",
				"click CONFIRM PAYMENT", "wait 1", "show");

			Assert.Contains("ErrorCode=10419&Desc=Express Checkout PayerID is missing.", screen);
		});
	}
}
