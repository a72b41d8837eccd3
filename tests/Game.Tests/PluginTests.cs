using System;
using System.Text;
using UnityEngine;
using Xunit;

public class PluginTests
{
	// The store answering as paid: only a test may say so.
	class PaidStore : InAppStore
	{
		public override void Purchase(string productId, int quantity, ISolnoLioInAppOnSuccess onSuccess, ISolnoLioInAppOnError onError, ISolnoLioInAppOnError onCancel)
		{
			string receipt = Convert.ToBase64String(Encoding.ASCII.GetBytes("{\"orderId\":\"test-1\",\"productId\":\"" + productId + "\"}"));
			onSuccess(productId, receipt, quantity);
		}
	}

	[Fact]
	public void PaidCoinPackIsCreditedAfterTheReceiptIsValidated()
	{
		TestEnv.Reset();
		StandInServer.GameServer server = Program.StartServer();
		try
		{
			TestEnv.MakeGameManager();
			SolnoLioInApp.Instance.Store = new PaidStore();
			int coins = PlayerAccount.Instance.SoftCurrency;

			Shop.Instance.TryBuyItemInApps(Shop.Instance.GetItemByInAppsID(ShopItemType.COIN, "COIN_PACK_1"));
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);
			TestEnv.RunUntil(() => PlayerAccount.Instance.SoftCurrency != coins);

			Assert.Equal(coins + 12000, PlayerAccount.Instance.SoftCurrency);
		}
		finally
		{
			server.Stop();
		}
	}
}
