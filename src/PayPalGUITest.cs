/*
 * Drives a sandbox checkout test from four on-screen buttons that must be pressed in order: set
 * credentials, start checkout, fetch details, confirm payment. Each button clears the caller's
 * ReturnMessage, sends one request and registers a callback that logs the outcome. The token
 * stored by the checkout step is reused by the later two steps, and the payer ID from the details
 * step is added to the confirmation. A label redraws the caller's address, payer ID and latest
 * message on every GUI pass.
 */
using PayPalLibrary;
using UnityEngine;

public class PayPalGUITest : MonoBehaviour
{
	private PayPalAPICaller PayPalAPI;

	private void Start()
	{
		this.PayPalAPI = new PayPalAPICaller();
		this.PayPalAPI.Sandbox = true;
		this.PayPalAPI.ReturnMessage = string.Empty;
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(100f, 100f, 200f, 50f), "SET CREDENTIALS"))
		{
			// Credentials go into every later request, so this button must be pressed before the
			// others.
			if (this.PayPalAPI.Sandbox)
			{
				this.PayPalAPI.SetCredentials("sandbox-merchant_api1.shop.example", "YOUR_SANDBOX_API_PASSWORD", "YOUR_SANDBOX_API_SIGNATURE");
			}
			else
			{
				this.PayPalAPI.SetCredentials("merchant_api1.shop.example", "YOUR_LIVE_API_PASSWORD", "YOUR_LIVE_API_SIGNATURE");
			}
		}
		if (GUI.Button(new Rect(100f, 200f, 200f, 50f), "EXPRESS CHECKOUT"))
		{
			this.PayPalAPI.ReturnMessage = string.Empty;
			PayPalAPICaller.OnComplete callback = new PayPalAPICaller.OnComplete(this.OnExpressCheckout);
			this.PayPalAPI.ExpressCheckout("http://shop.example/view", "http://shop.example/view", "Product", "9.99", "USD", callback, true);
		}
		if (GUI.Button(new Rect(100f, 300f, 200f, 50f), "GET DETAILS"))
		{
			this.PayPalAPI.ReturnMessage = string.Empty;
			PayPalAPICaller.OnComplete callback = new PayPalAPICaller.OnComplete(this.OnGetShippingDetails);
			this.PayPalAPI.GetShippingDetails(callback);
		}
		if (GUI.Button(new Rect(100f, 400f, 200f, 50f), "CONFIRM PAYMENT"))
		{
			this.PayPalAPI.ReturnMessage = string.Empty;
			this.PayPalAPI.ConfirmPayment("9.99", "USD", new PayPalAPICaller.OnComplete(this.OnConfirmPayment));
		}
		GUI.Label(new Rect(400f, 200f, 400f, 400f), string.Concat(new string[]
		{
			this.PayPalAPI.Address,
			"\n",
			this.PayPalAPI.PayerID,
			"\n",
			this.PayPalAPI.ReturnMessage
		}));
	}

	private void OnExpressCheckout(bool res, string data)
	{
		Debug.Log(string.Concat(new object[]
		{
			res,
			"    ",
			this.PayPalAPI.Token,
			"    ",
			this.PayPalAPI.ReturnMessage
		}));
		if (res)
		{
			// On success, ReturnMessage holds the redirect URL, which already has a query string,
			// so the extra parameter is joined with '&'.
			Application.OpenURL(this.PayPalAPI.ReturnMessage + "&useraction=commit");
		}
	}

	private void OnGetShippingDetails(bool res, string data)
	{
		Debug.Log(string.Concat(new object[]
		{
			res,
			"    ",
			this.PayPalAPI.PayerID,
			"    ",
			this.PayPalAPI.ReturnMessage,
			"    ",
			this.PayPalAPI.Address
		}));
	}

	private void OnConfirmPayment(bool res, string data)
	{
		Debug.Log(res + "    " + this.PayPalAPI.ReturnMessage);
	}
}
