/*
 * Drives the shop, settings, how-to-play, results, processing, offer-wall and location screens by
 * passing command strings to TestEnv.Run, then checks the scene dump that each "show" returns, or
 * checks PlayerAccount, GameManager and PlayerPrefs state. Every test starts with TestEnv.Reset,
 * so no profile or scene carries over between tests. Each test then boots a returning player,
 * starts a run, or boots inside WithServer with the first-user flow marked done. The "wait" steps
 * let screens settle before the next click or dump. Expected texts follow the dump's indented
 * layout, so a nesting change breaks them.
 */
using UnityEngine;
using Xunit;

// The menu jobs from the start (shop, settings, how to play, offer wall, notifications, location popup), driven by
// typed command lines through the host's own scenes and command runner.
public class HostMenuTests
{
	[Fact]
	public void TheShopGoesToAViewBackWithEscapeAndClosesOnSelectingTheOwnedCharacter()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();

		// The shop opens on its category list. Clickable elements carry "[button]" in the dump,
		// and the match needs the four options in this order followed by the characters icon.
		string categories = TestEnv.Run("call GameManager.UIOnGoToShop", "wait 1", "show");
		Assert.Contains("Categories\n      CharactersOption [button]\n      SkillsOption [button]\n      ResurectsOption [button]\n      CoinsOption [button]\n      CharactersCategoryIcon\n", categories);
		string characters = TestEnv.Run("click CharactersOption", "wait 1", "show");
		// The selected character's row shows a price of 0 with the selection frame, while another
		// skin is listed at 16000.
		Assert.Matches("CharacterSelectItem\\s+icon\\s+currencyText \"0\"\\s+selectedFrame", characters);
		Assert.Contains("currencyText \"16000\"", characters);

		// Selecting the character already owned makes it the current skin and closes the shop
		// instead of offering a purchase.
		string closed = TestEnv.Run("call CharacterSelectItem.UIOnClickItem", "wait 1", "show");
		Assert.Equal("Jack", PlayerAccount.Instance.CurrentCharacterSkin);
		Assert.DoesNotContain("ShopScreen", closed);

		// Escape from a category view goes back to the category list, and a second Escape leaves
		// the shop.
		string back = TestEnv.Run("call GameManager.UIOnGoToShop", "wait 1", "click CharactersOption", "wait 1", "key Escape", "wait 1", "show");
		Assert.Contains("\n  ShopScreen\n    Categories", back);
		Assert.DoesNotContain("ShopScreen", TestEnv.Run("key Escape", "wait 1", "show"));
	}

	[Fact]
	public void ASkillWithoutCoinsShowsNotEnoughCoinsAndTheFreeResurrectPackAddsOne()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();

		// On a returning profile with no coins, buying the magnet skill opens the not-enough-coins
		// popup instead of charging.
		string screen = TestEnv.Run("call GameManager.UIOnGoToShop", "call ShopScreen.UIOnClickSkills", "wait 1",
			"click buttonBuy MAGNET", "wait 0.5", "call PopupInfoSkill.UIOnBuySkill", "wait 1", "show");
		// The item's icon sprite must have been loaded, not left null.
		Assert.NotNull(Object.FindObjectOfType<SkillShopItem>().icon.sprite);
		Assert.Contains("\n  PopUpNotEnoughMoney", screen);
		Assert.Contains("Title \"NOT ENOUGH COINS\"", screen);
		TestEnv.Run("call PopUpNotEnoughMoney.UIClose", "wait 1");

		// The free resurrect pack adds one resurrect and leaves the balance at 0.
		TestEnv.Run("call ShopScreen.UIOnClickResurects", "wait 1", "click buttonAdd 1 RESURRECT", "wait 0.5");

		Assert.NotNull(Object.FindObjectOfType<ResurectsShopItem>().icon.sprite);
		Assert.Equal(1, PlayerAccount.Instance.ResurrectCount);
		Assert.Equal(0, PlayerAccount.Instance.SoftCurrency);
	}

	[Fact]
	public void FreeCoinsFromTheMainMenuBuyTheServerPricedDoubleJumpFromItsRow()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			// A first-user flow value of 0 marks training as done, so the boot ends on the main
			// menu.
			PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
			TestEnv.Boot();
			TestEnv.Run("wait 3", "click CloseButton", "click GetFreeCoinsButton", "wait 0.5", "click ButtonWatchAd", "wait 1");
			Assert.DoesNotContain("popupTapjoyEarnings", TestEnv.Run("click ButtonClose", "wait 1", "show"));
			// The video pays the 75 coins that the server's startup info sets.
			Assert.Equal(75, PlayerAccount.Instance.SoftCurrency);

			TestEnv.Run("call GameManager.UIOnGoToShop", "wait 1", "click SkillsOption", "wait 1", "click buttonBuy DOUBLE JUMP", "wait 0.5",
				"call PopupInfoSkill.UIOnBuySkill", "wait 1");

			// The balance goes from 75 to 35, so the server prices the double jump at 40.
			Assert.Equal(35, PlayerAccount.Instance.SoftCurrency);
			Assert.Equal(1, PlayerAccount.Instance.DoubleJumpLevel);
		});
	}

	[Fact]
	public void TheReviveAndResultsPopupsAnswerTheirButtons()
	{
		TestEnv.Reset();
		TestEnv.StartRun();
		// Touching the killing surface ends the run, and four seconds let the revive popup appear.
		TestEnv.Run("touch KillingSurface", "wait 4");

		// Declining the revive with No leads to the free-play results.
		Assert.Contains("\n  ResultsPlayForFree\n    ButtonPlay [button]", TestEnv.Run("click No", "wait 1", "show"));

		TestEnv.Run("click ButtonPlay", "wait 1");
		Assert.Equal(GameState.ACTION_GAME, GameManager.Instance.CurrentGameState);
	}

	[Fact]
	public void TheProcessingScreenOffersItsCancelButton()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();
		// RevealTokens brings up the processing screen, which is still showing its cancel button
		// after 16 seconds.
		Assert.Contains("\n  Processing\n    ButtonCancel [button]", TestEnv.Run("call GameManager.RevealTokens", "wait 16", "show"));

		string screen = TestEnv.Run("click ButtonCancel", "wait 1", "show");

		// The dump's first line names the game state, so cancelling is shown to return to
		// MAIN_MENU.
		Assert.StartsWith("state MAIN_MENU", screen);
		Assert.DoesNotContain("Processing", screen);
	}

	[Fact]
	public void TheRunsHudShowsTheScoreAndTheRunsCoins()
	{
		TestEnv.Reset();
		TestEnv.StartRun();

		string screen = TestEnv.Run("touch Coin", "wait 0.5", "show");

		// One coin touched reads "1", and the score must be a positive number with no leading
		// zero.
		Assert.Matches("\n  actionGameUI\n    Score \"[1-9][0-9]*\"\n    Coins \"1\"\n", screen);
	}

	[Fact]
	public void SettingsShowTheDifficultyWhosePopupKeepsLockedLevelsOffAndAboutOpens()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();

		string settings = TestEnv.Run("call GameManager.UIOnGoToSettings", "wait 0.5", "show");
		// A fresh profile shows Easy on the difficulty button.
		Assert.Contains("ChangeDifficulty [button]\n      Label \"Easy\"", settings);
		string popup = TestEnv.Run("call PopupSettings.UIChangeDifficulty", "wait 0.5", "show");
		// Normal stays locked until 4000 points are scored on Easy, so clicking it below keeps the
		// difficulty at level 0.
		Assert.Contains("description \"Score 4000 in mode Easy to unlock next level\"", popup);
		Assert.Contains("Easy [toggle on]\n    Normal [toggle off]", popup);

		string after = TestEnv.Run("click Normal", "key Escape", "wait 0.5", "call GameManager.UIOnShowPopupAbout", "wait 0.5", "show");

		Assert.Equal(0, PlayerAccount.Instance.CurrentDifficultyLevel);
		Assert.Contains("\n  popupAbout", after);
	}

	[Fact]
	public void HowToPlayPagesOnWithoutTheWageringPages()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();
		TestEnv.Run("call GameManager.UIOnGoToHowToPlay", "wait 0.5");

		// Next moves from page 1 to page 2. There are only four dots, because the wagering pages
		// are left out.
		string screen = TestEnv.Run("call PopupHowToPlay.UINextPage", "wait 0.3", "show");

		Assert.Contains("PrevButton [button]\n", screen);
		Assert.Contains("Dot1 [toggle off]\n    Page2\n    Dot2 [toggle on]\n    Dot3 [toggle off]\n    Dot4 [toggle off]\n", screen);
		Assert.DoesNotContain("Dot5", screen);
		// Clicking a dot jumps straight to its page.
		Assert.Contains("Dot3 [toggle off]\n    Page4\n    Dot4 [toggle on]\n", TestEnv.Run("click Dot4", "wait 0.3", "show"));
		// Next on the last page closes the popup instead of wrapping around.
		string closed = TestEnv.Run("call PopupHowToPlay.UINextPage", "wait 1", "show");
		Assert.DoesNotContain("popupHowToPlay", closed);
	}

	[Fact]
	public void TheOfferWallTurnsTheEarnedTapPointsIntoCoins()
	{
		TestEnv.Reset();
		TestEnv.WithServer(delegate
		{
			PlayerPrefs.SetInt(PlayerAccount.FirstUserFlowKey, 0);
			TestEnv.Boot();
			// The coin pack ends unpaid and opens the free-coins popup, which holds the offer-wall
			// button.
			TestEnv.Run("wait 3", "call GameManager.UIOnGoToShop", "call ShopScreen.UIOnClickCoins", "wait 0.5",
				"call CoinShopItem.UIOnBuyCoinsOrFree", "wait 0.5");
			int coins = PlayerAccount.Instance.SoftCurrency;
			TapjoyPlugin.AwardTapPoints(30); // offers done on the wall

			// Opening the wall turns the awarded points into coins, so the balance rises by
			// exactly 30.
			TestEnv.Run("click ButtonOfferWall", "wait 2");

			Assert.Equal(coins + 30, PlayerAccount.Instance.SoftCurrency);
		});
	}

	[Fact]
	public void TheTurnOnLocationPopupShowsAndCloses()
	{
		TestEnv.Reset();
		TestEnv.BootReturningPlayer();
		// With no location setting changed, no location popup shows.
		Assert.DoesNotContain("popupTurnOnLocation", TestEnv.Run("show"));

		TestEnv.Reset();
		// Turning the engine's location setting off before the boot makes the main menu open the
		// turn-on-location popup.
		Engine.Settings["UNITY_LOCATION"] = "off";
		TestEnv.BootReturningPlayer();
		Assert.Contains("\n  popupTurnOnLocation", TestEnv.Run("show"));

		Assert.DoesNotContain("popupTurnOnLocation", TestEnv.Run("click CloseButton", "wait 1", "show"));
	}
}
