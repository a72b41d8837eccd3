/*
 * Holds a logged-in user's session key, handle and balances, filled from a JSON response;
 * Initialize must run before ClearData or UpdateFromJSON, since both use the balances object it
 * creates.
 */
using System;
using UnityEngine;
using torvaDor.Utilities;

namespace torvaDor.Data {
	public class Account : JSONBasedObject {

		private const string JSON_KEY_SESSION_KEY = "sessionKey";
		private const string JSON_KEY_USER_HANDLE = "userHandle";
		private const string JSON_KEY_BALANCES = "balances";

		public string sessionKey { get; private set; }
		public string userHandle { get; private set; }
		public AccountBalances balances { get; private set; }
		
		
		public override void Initialize() {
			balances = ScriptableObject.CreateInstance<AccountBalances>();
			balances.Initialize();
		}

		public override void ClearData() {
			sessionKey = String.Empty;
			userHandle = String.Empty;
			balances.ClearData();
		}

		/// <summary>
		/// A null payload leaves every field unchanged; fields are read without checking that they
		/// exist, so DataIsValid is the check for that.
		/// </summary>
		public override void UpdateFromJSON(JSONObject jsonData) {
			if (jsonData != null) {
				sessionKey = jsonData.GetField(JSON_KEY_SESSION_KEY).str;
				userHandle = jsonData.GetField(JSON_KEY_USER_HANDLE).str;
				balances.UpdateFromJSON(jsonData.GetField(JSON_KEY_BALANCES));
			}
		}

		public static bool DataIsValid(JSONObject jsonData) {
			return jsonData.HasField(JSON_KEY_SESSION_KEY) &&
				   jsonData.HasField(JSON_KEY_USER_HANDLE) &&
				   jsonData.HasField(JSON_KEY_BALANCES) &&
				   AccountBalances.DataIsValid(jsonData.GetField(JSON_KEY_BALANCES));
		}

		/// <summary>
		/// Charges each token to the balances in array order.
		/// </summary>
		public void PayForPlayTokens(Token[] tokens) {
			for (int i = 0; i < tokens.Length; i++) {
				balances.PayForPlayToken(tokens[i]);
			}
		}
	}
}
