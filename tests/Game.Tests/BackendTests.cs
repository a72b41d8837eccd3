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
