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
			// Reports success with an empty receipt, so the purchase can only fail at the
			// backend's validation step.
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
			// The answer comes back asynchronously from the server, so engine frames are driven
			// until the callback has added it.
			TestEnv.RunUntil(() => answers.Count > 0);

			Assert.Equal(new[] { "Error Purchase validation failed..." }, answers);
			Assert.Equal(coins, PlayerAccount.Instance.SoftCurrency);
		}
		finally
		{
			// Runs in finally so a failed assertion still stops the server before the next test.
			server.Stop();
		}
	}

	[Fact]
	public void JwtSignatureIsTheBase64UrlOfTheHmacAndDevicesSplitIntoGroupsByTheirHexId()
	{
		TestEnv.Reset();
		// A 32-byte HMAC comes out as 43 base64url characters, with '_' in place of '/' and no '='
		// padding.
		Assert.Equal("SflKxwRJSMeKKF2QT4fwpMeJf36POk6yJV_adQssw5c", JWTLord.Encode(
			"eyJhbGciOiJIUzI1NiIsInR5cCI6IkpXVCJ9.eyJzdWIiOiIxMjM0NTY3ODkwIiwibmFtZSI6IkpvaG4gRG9lIiwiaWF0IjoxNTE2MjM5MDIyfQ",
			"your-256-bit-secret"));

		// The game reads its device id from this setting, so each assignment changes the group
		// computed next.
		Engine.Settings["UNITY_DEVICE_ID"] = "6F9619FF-8B86-D011-B42D-00C04FC964FF";
		Assert.Equal(3, DeviceGroup.GetGroupNum());
		Engine.Settings["UNITY_DEVICE_ID"] = "a1b2c3d4e5f60718293a4b5c6d7e8f9a";
		Assert.Equal(2, DeviceGroup.GetGroupNum());
	}
}
