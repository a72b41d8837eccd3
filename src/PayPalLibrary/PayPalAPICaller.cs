/*
 * Wraps the PayPal NVP checkout calls in three asynchronous requests that share one instance's
 * state. Each public request builds a form from the credentials plus method fields, stores the
 * caller's callback as the single pending handler, sends the form through the HTTPClient singleton
 * and subscribes completion, error and timeout handlers. The completion handlers decode the
 * name-value response, update the shared token, payer ID, address and message fields, then report
 * success or failure to the stored callback. ExpressCheckout has to succeed first, because its
 * token is what GetShippingDetails and ConfirmPayment send.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

namespace PayPalLibrary
{
	public sealed class PayPalAPICaller
	{
		public delegate void OnComplete(bool res, string data);

		/// <summary>
		/// Holds only the latest request's callback; each request overwrites it and Cancel clears
		/// it.
		/// </summary>
		private PayPalAPICaller.OnComplete OnCompleteHandler;

		private const string ACCT = "ACCT";

		private const int Timeout = 15000;

		private string APIPassword = string.Empty;

		public string APIUsername = string.Empty;

		private string APISignature = string.Empty;

		/// <summary>
		/// Sent with every request as BUTTONSOURCE.
		/// </summary>
		private string BNCode = "PP-ECWizard";

		private const string SIGNATURE = "SIGNATURE";

		private string Subject = string.Empty;

		private bool bSandbox;

		private string sAddress = string.Empty;

		private const string PWD = "PWD";

		/// <summary>
		/// Points at the live endpoint by default; each request switches it to the sandbox endpoint
		/// when Sandbox is true.
		/// </summary>
		private string pendpointurl = "https://api-3t.paypal.com/nvp";

		private string sReturnMessage = string.Empty;

		private string sPayerId = string.Empty;

		private string sToken = string.Empty;

		public string Address
		{
			get
			{
				return this.sAddress;
			}
			set
			{
				this.sAddress = value;
			}
		}

		public string PayerID
		{
			get
			{
				return this.sPayerId;
			}
			set
			{
				this.sPayerId = value;
			}
		}

		public string ReturnMessage
		{
			get
			{
				return this.sReturnMessage;
			}
			set
			{
				this.sReturnMessage = value;
			}
		}

		public bool Sandbox
		{
			get
			{
				return this.bSandbox;
			}
			set
			{
				this.bSandbox = value;
			}
		}

		public string Token
		{
			get
			{
				return this.sToken;
			}
			set
			{
				this.sToken = value;
			}
		}

		private static bool IsEmpty(string s)
		{
			// Null, empty and whitespace-only strings all count as empty.
			return s == null || s.Trim() == string.Empty;
		}

		/// <summary>
		/// Has the shape of a certificate-validation callback and accepts a certificate only when
		/// no SSL policy errors are reported.
		/// </summary>
		public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		private WWWForm getBaseForm()
		{
			WWWForm wWWForm = new WWWForm();
			// Credential fields are added only when set, so before SetCredentials the form carries
			// just VERSION and BUTTONSOURCE; Subject is private and stays empty, so SUBJECT is
			// never sent.
			if (!PayPalAPICaller.IsEmpty(this.APIUsername))
			{
				wWWForm.AddField("USER", this.APIUsername);
			}
			if (!PayPalAPICaller.IsEmpty(this.APIPassword))
			{
				wWWForm.AddField("PWD", this.APIPassword);
			}
			if (!PayPalAPICaller.IsEmpty(this.APISignature))
			{
				wWWForm.AddField("SIGNATURE", this.APISignature);
			}
			if (!PayPalAPICaller.IsEmpty(this.Subject))
			{
				wWWForm.AddField("SUBJECT", this.Subject);
			}
			wWWForm.AddField("VERSION", "2.3");
			wWWForm.AddField("BUTTONSOURCE", this.BNCode);
			return wWWForm;
		}

		public void Cancel()
		{
			this.sReturnMessage = "Cancel";
			// The handler is cleared afterwards, so a response that still arrives updates the
			// fields but calls no callback.
			if (this.OnCompleteHandler != null)
			{
				this.OnCompleteHandler(false, this.sReturnMessage);
			}
			this.OnCompleteHandler = null;
		}

		public void ConfirmPayment(string finalPaymentAmount, string currency = "USD", PayPalAPICaller.OnComplete callback = null)
		{
			if (this.bSandbox)
			{
				this.pendpointurl = "https://api-3t.sandbox.paypal.com/nvp";
			}
			WWWForm wWWForm = this.getBaseForm();
			wWWForm.AddField("METHOD", "DoExpressCheckoutPayment");
			// Uses the token saved by a successful ExpressCheckout; before that call the token is
			// empty.
			wWWForm.AddField("TOKEN", this.sToken);
			wWWForm.AddField("PAYMENTACTION", "Sale");
			// PAYERID is sent only when a payer ID is held, either stored by GetShippingDetails or
			// set through PayerID.
			if(!string.IsNullOrEmpty(this.sPayerId)) {
				wWWForm.AddField("PAYERID", this.sPayerId);
			}
			wWWForm.AddField("AMT", finalPaymentAmount);
			wWWForm.AddField("CURRENCYCODE", currency);
			this.OnCompleteHandler = callback;
			WWW payload = new WWW(this.pendpointurl, wWWForm);
            HTTPClient.Request _request = MonoBehaviorSingleton<HTTPClient>.Instance.Send(payload);
            _request.OnComplete += OnCompleteConfirmPayment;
            _request.OnError += OnError;
            _request.OnTimeout += OnTimeOut;
		}

		private void OnCompleteConfirmPayment(WWW www)
		{
			NVPCodec nvpcodec = new NVPCodec();
			nvpcodec.Decode(www.text);
			// The value is lowercased so the comparison ignores case.
			string text = nvpcodec["ACK"].ToLower();
			string text2 = nvpcodec["L_ERRORCODE0"];
			// Error code 10415 is also reported as success: for ACK=Failure with
			// L_ERRORCODE0=10415, the message becomes "Text=failure&Code=10415" and the callback
			// gets true.
			if (text == "success" || text == "successwithwarning" || text2 == "10415")
			{
				this.sReturnMessage = string.Concat(new string[]
				{
					"Text=",
					text,
					"&Code=",
					text2
				});
				if (this.OnCompleteHandler != null)
				{
					this.OnCompleteHandler(true, this.sReturnMessage);
				}
			}
			else
			{
				// Reports the first error entry as "ErrorCode=<code>&Desc=<short>&Desc2=<long>";
				// the other two response handlers use the same format.
				this.sReturnMessage = string.Concat(new string[]
				{
					"ErrorCode=",
					nvpcodec["L_ERRORCODE0"],
					"&Desc=",
					nvpcodec["L_SHORTMESSAGE0"],
					"&Desc2=",
					nvpcodec["L_LONGMESSAGE0"]
				});
				if (this.OnCompleteHandler != null)
				{
					this.OnCompleteHandler(false, this.sReturnMessage);
				}
			}
		}

		public void ExpressCheckout(string returnURL, string cancelURL, string description, string amount, string currency = "USD", PayPalAPICaller.OnComplete callback = null, bool noShipping = true)
		{
			if (this.bSandbox)
			{
				this.pendpointurl = "https://api-3t.sandbox.paypal.com/nvp";
			}
			WWWForm wWWForm = this.getBaseForm();
			wWWForm.AddField("METHOD", "SetExpressCheckout");
			wWWForm.AddField("RETURNURL", returnURL);
			wWWForm.AddField("CANCELURL", cancelURL);
			wWWForm.AddField("AMT", amount);
			wWWForm.AddField("PAYMENTACTION", "Sale");
			wWWForm.AddField("CURRENCYCODE", currency);
			// A noShipping value of true sends "1", and false sends "0".
			wWWForm.AddField("NOSHIPPING", (!noShipping) ? "0" : "1");
			wWWForm.AddField("SOLUTIONTYPE", "Sole");
			wWWForm.AddField("LANDINGPAGE", "Login");
			wWWForm.AddField("DESC", description);
			// Replaces any callback still pending from an earlier request.
			this.OnCompleteHandler = callback;
			WWW payload = new WWW(this.pendpointurl, wWWForm);
            HTTPClient.Request _request = MonoBehaviorSingleton<HTTPClient>.Instance.Send(payload);
            
            _request.OnComplete += OnCompleteExpressCheckout;
            _request.OnError += OnError;
            _request.OnTimeout += OnTimeOut;
		}

		/// <summary>
		/// Shared by all three requests; the transport error text becomes both ReturnMessage and
		/// the callback data.
		/// </summary>
		private void OnError(WWW www)
		{
			this.sReturnMessage = www.error;
			if (this.OnCompleteHandler != null)
			{
				this.OnCompleteHandler(false, www.error);
			}
		}

		/// <summary>
		/// Reports a fixed "Timed out!" message in the same way.
		/// </summary>
		private void OnTimeOut(WWW www)
		{
			this.sReturnMessage = "Timed out!";
			if (this.OnCompleteHandler != null)
			{
				this.OnCompleteHandler(false, "Timed out!");
			}
		}

		private void OnCompleteExpressCheckout(WWW www)
		{
			// The redirect host follows the current Sandbox flag.
			string text = "www.paypal.com";
			if (this.bSandbox)
			{
				text = "www.sandbox.paypal.com";
			}
			NVPCodec nvpcodec = new NVPCodec();
			nvpcodec.Decode(www.text);
			string text2 = nvpcodec["ACK"].ToLower();
			if (text2 == "success" || text2 == "successwithwarning")
			{
				// The saved token is what GetShippingDetails and ConfirmPayment send next.
				this.sToken = nvpcodec["TOKEN"];
				// On success, ReturnMessage and the callback data are the browser redirect URL
				// carrying the token, which the caller opens.
				string text3 = "https://" + text + "/cgi-bin/webscr?cmd=_express-checkout&token=" + this.sToken;
				this.sReturnMessage = text3;
				if (this.OnCompleteHandler != null)
				{
					this.OnCompleteHandler(true, this.sReturnMessage);
				}
			}
			else
			{
				this.sReturnMessage = string.Concat(new string[]
				{
					"ErrorCode=",
					nvpcodec["L_ERRORCODE0"],
					"&Desc=",
					nvpcodec["L_SHORTMESSAGE0"],
					"&Desc2=",
					nvpcodec["L_LONGMESSAGE0"]
				});
				if (this.OnCompleteHandler != null)
				{
					this.OnCompleteHandler(false, this.sReturnMessage);
				}
			}
		}

		public void GetShippingDetails(PayPalAPICaller.OnComplete callback = null)
		{
			if (this.bSandbox)
			{
				this.pendpointurl = "https://api-3t.sandbox.paypal.com/nvp";
			}
			WWWForm wWWForm = this.getBaseForm();
			wWWForm.AddField("METHOD", "GetExpressCheckoutDetails");
			wWWForm.AddField("TOKEN", this.sToken);
			this.OnCompleteHandler = callback;
			WWW payload = new WWW(this.pendpointurl, wWWForm);
			
            HTTPClient.Request _request = MonoBehaviorSingleton<HTTPClient>.Instance.Send(payload);
            _request.OnComplete += OnCompleteShippingDetails;
            _request.OnError += OnError;
            _request.OnTimeout += OnTimeOut;
		}

		private void OnCompleteShippingDetails(WWW www)
		{
			NVPCodec nvpcodec = new NVPCodec();
			nvpcodec.Decode(www.text);
			// PayerID is read before ACK is checked, so a failed response also overwrites it.
			this.sPayerId = nvpcodec["PAYERID"];
			string text = nvpcodec["ACK"].ToLower();
			if (text == "success" || text == "successwithwarning")
			{
				// Address receives the EMAIL field of the response.
				this.sAddress = nvpcodec["EMAIL"];
				if (this.OnCompleteHandler != null)
				{
					// Success passes the lowercased ACK as data and leaves ReturnMessage
					// unchanged.
					this.OnCompleteHandler(true, text);
				}
			}
			else
			{
				this.sReturnMessage = string.Concat(new string[]
				{
					"ErrorCode=",
					nvpcodec["L_ERRORCODE0"],
					"&Desc=",
					nvpcodec["L_SHORTMESSAGE0"],
					"&Desc2=",
					nvpcodec["L_LONGMESSAGE0"]
				});
				if (this.OnCompleteHandler != null)
				{
					this.OnCompleteHandler(false, this.sReturnMessage);
				}
			}
		}

		/// <summary>
		/// The stored values are read by getBaseForm on each later request, so they apply only to
		/// requests sent afterwards.
		/// </summary>
		public void SetCredentials(string UserID, string Password, string Signature)
		{
			this.APIUsername = UserID;
			this.APIPassword = Password;
			this.APISignature = Signature;
		}
	}
}
