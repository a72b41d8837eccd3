using System;
using System.Collections.Generic;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BackendTests
{
	// A store that reports a purchase without a receipt.
	class NoReceiptStore : InAppStore
	{
		public override void Purchase(string productId, int quantity, ISolnoLioInAppOnSuccess onSuccess, ISolnoLioInAppOnError onError, ISolnoLioInAppOnError onCancel)
		{
			onSuccess(productId, string.Empty, quantity);
		}
	}

	class FixedEval : PriorityEvaluatorBase
	{
		public bool Answer;
		public bool Asked;

		public override bool Evaluate()
		{
			Asked = true;
			return Answer;
		}
	}

	// Starts the backend stand-in and points the game's backend host at it.

	static GameManager MakeGameManager()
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

	[Fact]
	public void FirstStartSavesTheStartupInfoAndItsShopPrices()
	{
		TestEnv.Reset();
		GameServer server = Program.StartServer();
		try
		{
			bool mainScene = false;
			Engine.RegisterScene("MainScene", () => mainScene = true);
			Engine.Build(() =>
			{
				GameObject loader = new GameObject("Loader");
				loader.AddComponent<StartupQuery>();
				loader.AddComponent<TorvaDorLocalizationChecker>();
			});
			TestEnv.RunUntil(() => mainScene);

			Assert.True(mainScene);
			StartupInfo info = PlayerAccount.Instance.StartupInfo;
			Assert.True(info.showAppLaunchAd);
			Assert.Equal("DoubleJump", info.shopItems[0].id);
			Assert.Equal(new[] { 40 }, info.shopItems[0].prices);
			Assert.Equal(DateTime.Now.Date, PlayerAccount.Instance.LastStartupInfoCheckDate.Date);
			Assert.NotEqual(string.Empty, PlayerPrefs.GetString(PlayerAccount.StartupInfoKey, string.Empty));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void CheatCodeAddsItsCoinsAndAWrongCodeIsInvalid()
	{
		TestEnv.Reset();
		GameServer server = Program.StartServer();
		try
		{
			GameManager gm = MakeGameManager();
			Text text = null;
			Engine.Build(() =>
			{
				GameObject popup = new GameObject("PopupCheatConsoleResult");
				gm.popupCheatConsoleResult = popup.AddComponent<PopupCheatConsoleResult>();
				text = popup.AddComponent<Text>();
				gm.popupCheatConsoleResult.decription = text;
				popup.SetActive(false);
			});
			GameObject shown = gm.popupCheatConsoleResult.gameObject;
			int coins = PlayerAccount.Instance.SoftCurrency;

			CheatConsoleServerManager.Instance.SendCode("111111");
			TestEnv.RunUntil(() => shown.activeSelf);
			Assert.Equal("INVALID CODE", text.text);
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);

			shown.SetActive(false);
			CheatConsoleServerManager.Instance.SendCode("123456");
			TestEnv.RunUntil(() => shown.activeSelf);
			Assert.Equal("YOU HAVE RECEIVED 1000 COINS", text.text);
			Assert.Equal(coins + 1000, PlayerAccount.Instance.SoftCurrency);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void ReceiptRejectedThreeTimesFailsThePurchase()
	{
		TestEnv.Reset();
		GameServer server = Program.StartServer();
		try
		{
			MakeGameManager();
			SolnoLioInApp.Instance.Store = new NoReceiptStore();
			int coins = PlayerAccount.Instance.SoftCurrency;
			List<string> answers = new List<string>();

			ShopInAppsBilling.Instance.Purchase("COIN_PACK_1", (id, res, error) => answers.Add(res + " " + error));
			TestEnv.RunUntil(() => answers.Count > 0);

			Assert.Equal(new[] { "Error Receipt verification failed" }, answers);
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void AdScheduleIsKeptForTheNextLaunchAndItsImageCached()
	{
		TestEnv.Reset();
		GameServer server = Program.StartServer();
		try
		{
			GameObject managers = null;
			Engine.Build(() =>
			{
				managers = new GameObject("Managers");
				managers.AddComponent<AdManager>();
				managers.AddComponent<AdImageCacheManager>();
			});
			Assert.False(AdManager.Instance.IsScheduleCached());
			bool received = false;

			AdManager.Instance.GetAdScheduleFromWeb((res, str, schedule) => received = res);
			TestEnv.RunUntil(() => received);
			AdInfo ad = AdManager.Instance.GetAdFromSchedule();
			Assert.Equal("http://game-backend.example/ads/1.png", ad.ImageURL);
			Texture2D loaded = null;
			AdImageCacheManager.Instance.LoadImageFromWeb(ad.ImageURL, (res, str, tex) => loaded = tex);
			TestEnv.RunUntil(() => loaded != null);
			Assert.True(AdImageCacheManager.Instance.IsImageInCache(ad.ImageURL));
			Assert.Equal(1, AdImageCacheManager.Instance.LoadImageFromCache(ad.ImageURL).width);

			UnityEngine.Object.Destroy(managers);
			Engine.Frame();
			Engine.Build(() => new GameObject("Managers").AddComponent<AdManager>());
			Assert.True(AdManager.Instance.IsScheduleCached());
			Assert.Equal(ad.LinkURL, AdManager.Instance.GetCurrentAd().LinkURL);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void FirstEvaluatorThatWantsItsIncentiveShowsItsPopup()
	{
		TestEnv.Reset();
		IncentivesManager manager = null;
		FixedEval first = null, second = null, third = null;
		IncentivePopup popup = null;
		Engine.Build(() =>
		{
			manager = new GameObject("IncentivesManager").AddComponent<IncentivesManager>();
			GameObject go = new GameObject("IncentivePopup");
			popup = go.AddComponent<IncentivePopup>();
			popup.OkButton = new GameObject("Ok").AddComponent<Button>();
			popup.CloseButton = new GameObject("Close").AddComponent<Button>();
			go.AddComponent<GUI3DTransition>();
			go.SetActive(false);
			first = manager.gameObject.AddComponent<FixedEval>();
			second = manager.gameObject.AddComponent<FixedEval>();
			second.Answer = true;
			second.Popup = popup;
			third = manager.gameObject.AddComponent<FixedEval>();
			third.Answer = true;
			manager.Evaluators = new PriorityEvaluatorBase[] { first, second, third };
		});
		List<bool> closed = new List<bool>();

		manager.ShowIncentive(shown => closed.Add(shown));
		Assert.True(first.Asked);
		Assert.False(third.Asked);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Empty(closed);
		popup.CloseButton.onClick.Invoke();
		Assert.Equal(new[] { true }, closed);

		second.Answer = false;
		third.Answer = false;
		manager.ShowIncentive(shown => closed.Add(shown));
		Assert.Equal(new[] { true, false }, closed);
	}
}
