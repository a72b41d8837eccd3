using System;
using System.Collections.Generic;
using System.Reflection;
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

	// The Tapjoy wrapper on a new start: the plug-in's and the wrapper's static events forget earlier tests' listeners;
	// the wrapper connects and reads the balance; rewards collects what each event request ends with.
	static SolnoLioTapJoy NewTapjoy(List<int> rewards)
	{
		TestEnv.Reset();
		foreach (Type t in new Type[] { typeof(TapjoyPlugin), typeof(SolnoLioTapJoy), typeof(TapjoyEventsManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
		SolnoLioTapJoy.tapPointsEarnedAfterEvent += rewards.Add;
		SolnoLioTapJoy tapjoy = SolnoLioTapJoy.Instance;
		Engine.Frames(3);
		return tapjoy;
	}

	// The plug-in raising one of its events, as the device does.
	static void PluginRaises(string name, params object[] args)
	{
		Delegate d = (Delegate)typeof(TapjoyPlugin).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		if (d != null)
			d.DynamicInvoke(args);
	}

	[Fact]
	public void EachTapjoyEventRequestEndsOnceAndAsAsked()
	{
		List<int> rewards = new List<int>();
		SolnoLioTapJoy tapjoy = NewTapjoy(rewards);

		// Shown content that is no video closes; then a shown video completes: one reward.
		tapjoy.SendEventAndShow("offer");
		tapjoy.SendEventSucceeded(new TapjoyEvent("offer", null, tapjoy), true);
		PluginRaises("viewClosed", TapjoyViewType.FULL_SCREEN_AD);
		tapjoy.SendEventAndShow("video");
		tapjoy.SendEventSucceeded(new TapjoyEvent("video", null, tapjoy), true);
		PluginRaises("videoAdCompleted");
		PluginRaises("viewClosed", TapjoyViewType.VIDEO_AD);
		Assert.Equal(new int[] { 0, 50, 0 }, rewards);

		// A shown request whose answer comes after the timeout ends with 0; a later plain request keeps its content.
		rewards.Clear();
		tapjoy.SendEventAndShow("app_launch");
		Engine.FrameTime = tapjoy.EventTimeOut + 1;
		Engine.Frame();
		Engine.FrameTime = 1f / 30f;
		tapjoy.SendEvent("app_launch");
		Engine.Frames(4);
		Assert.Equal(new int[] { 0 }, rewards);
		Assert.True(tapjoy.ContentAvailableToShow);
	}

	[Fact]
	public void TapjoyConnectsAsOneInstanceAndReadsTheBalanceOnce()
	{
		SolnoLioTapJoy tapjoy = NewTapjoy(new List<int>());
		int fetches = 0;
		int opened = 0;
		TapjoyPlugin.getTapPointsSucceeded += delegate { fetches++; };
		SolnoLioTapJoy.viewOpened += delegate { opened++; };

		// Connecting again (as the offer wall does when not connected) reads the balance no more.
		tapjoy.RequestTapjoyConnect();
		tapjoy.RequestTapjoyConnect();
		Engine.Frames(4);
		Assert.Equal(0, fetches);

		// A scene that holds the component, loaded while the first instance lives: the offer wall opens once.
		Engine.Build(() => new GameObject("SolnoLioTapJoy").AddComponent<SolnoLioTapJoy>());
		Engine.Frames(4);
		tapjoy.ShowOffers();
		Engine.Frames(2);
		Assert.Equal(1, opened);
		Assert.Same(tapjoy, SolnoLioTapJoy.Instance);
	}
}
