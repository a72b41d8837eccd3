using System.Collections.Generic;
using StandInServer;
using UnityEngine;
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

	[Fact]
	public void ReceiptRejectedByTheBackendFailsThePurchase()
	{
		TestEnv.Reset();
		GameServer server = Program.StartServer();
		try
		{
			TestEnv.MakeGameManager();
			SolnoLioInApp.Instance.Store = new NoReceiptStore();
			int coins = PlayerAccount.Instance.SoftCurrency;
			List<string> answers = new List<string>();

			ShopInAppsBilling.Instance.Purchase("COIN_PACK_1", (id, res, error) => answers.Add(res + " " + error));
			TestEnv.RunUntil(() => answers.Count > 0);

			Assert.Equal(new[] { "Error Purchase validation failed..." }, answers);
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);
		}
		finally
		{
			server.Stop();
		}
	}
}
