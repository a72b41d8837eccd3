/*
 * A webplayer platform interface that forwards each server operation to JavaScript on the hosting
 * page through Application.ExternalCall. Each call passes an API URL built by the configuration,
 * optional POST data, the name of a callback method on this object, and usually a correlation
 * code. Each private callback takes a JSON string, reads correlationCode plus a responseText or
 * payload field, has the matching request class parse it, and raises the base-class event.
 * OnInitialize stores an access value found in a URL and creates a session, whose result raises
 * both the account-update and login-status events. Location authorization is answered locally,
 * with no request.
 */
using UnityEngine;

using System;
using System.Globalization;

using torvaDor.Utilities;
using torvaDor.Utilities.CustomUrlScheme;

using torvaDor.Interfaces.LocationServices;

using torvaDor.HTTPRequests;



namespace torvaDor.Interfaces
{
    public class WebplayerInterface :
        TorvaDorPlatformSpecificInterface<WebplayerLocationServicesInterface>
    {
        #region Private Variables

        /// <summary>
        /// The page-side function called once from InitializeOnStart.
        /// </summary>
        private const string EXTERNAL_FUNCTION_INITIALIZE = "torvador.InitializeTorvaDor";

        /// <summary>
        /// Set from the URL in OnInitialize, sent by SessionCreate, and cleared once the logout
        /// callback runs.
        /// </summary>
        private string accessToken;

        #endregion

		#region Constructor

		public WebplayerInterface():base()
		{

		}

		#endregion
		
        #region MonoBehaviour Lifecycle Methods
        private void OnApplicationQuit()
        {
            ExternalLog("WebplayerInterface::OnApplicationQuit");
            // Logs out on quit only when the manager reports LoggedIn, using the account's current
            // session key.
            if (PersistentSingleton<TorvaDorManager>.Instance.loginStatus == 
                TorvaDorManager.LoginStatus.LoggedIn)
            {
                Logout(PersistentSingleton<TorvaDorManager>.Instance.account.sessionKey);
            }
        }
        #endregion

        #region Overriden Methods

        public override void InitializeOnStart()
        {
            // Base setup runs first; the page-side initializer then receives the API key and this
            // GameObject's name.
            base.InitializeOnStart();
		
            // Note that this is done in a different way because api calls need to happen client-side
            Application.ExternalCall(EXTERNAL_FUNCTION_INITIALIZE, configuration.APIKey, name);
        }

        public void OnInitialize(string url)
        {
            ExternalLog("WebplayerInterface::OnInitialize");
            // The check is a plain substring test over the whole URL. When it matches, the URL is
            // parsed, and the query value under that same key becomes accessToken before the
            // session is created.
            if (url.Contains("ticket"))
            {
                URL uri = new URL(url);

                accessToken = uri.query["ticket"];
                SessionCreate();
            }
            else
            {
                ExternalLog("No ticket in URL - " + url);
            }
        }

        public override void Login()
        {
            // Only opens the login page. Login status changes in the session callbacks
            // (OnSessionSuccess, OnSessionFail, OnSessionDeleteRequestFinished), never here.
            Application.OpenURL(configuration.GetLoginUrl());
            ExternalLog(configuration.GetLoginUrl());
        }

        /// <summary>
        /// Logoff torvaDor.
        /// </summary>
        public override void Logout(String sessionKey)
        {
            // Asks the page's delete call to hit the session URL. OnSessionDeleteRequestFinished
            // then opens the web logout page, clears accessToken and reports the user as logged
            // out.
            Application.ExternalCall("torvador.DeleteAPICall",
                configuration.GetSessionDeleteUrl(sessionKey),
                "OnSessionDeleteRequestFinished");
        }

        private void SessionCreate()
        {
            // The two nulls fill the POST-data and correlation-code positions that the other
            // PostAPICall calls use; OnSessionSuccess is the callback.
            Application.ExternalCall("torvador.PostAPICall",
                configuration.GetSessionUrl(accessToken), null, "OnSessionSuccess", null);
        }

        private void OnSessionDeleteRequestFinished(String jsonString)
        {
            ExternalLog("OnSessionDeleteRequestFinished");
            Application.OpenURL(configuration.GetWebLogoutUrl());
            accessToken = string.Empty;
            // The logged-out status is raised with no error, after the logout page opens and the
            // token is cleared; the JSON argument is not read.
            RaiseLoginStatusChangedEvent(null, false);
        }

        /// <summary>
        /// View user profile
        /// </summary>
        public override void ViewProfile()
        {
            Application.OpenURL(configuration.GetProfileUrl());
        }

        /// <summary>
        /// Launch the player's web homepage
        /// </summary>
        public override void ViewHomepage()
        {
            Application.OpenURL(configuration.WebBaseUrl);
        }

        #region Game-Related Methods

        /// <summary>
        /// Attempts to sync user account information based on Session Key
        /// </summary>
        public override void RequestAccountUpdate(String sessionKey, String correlationCode)
        {
            // A GET call whose result goes to OnUpdateAccountRequestFinished. The correlation code
            // goes into the URL and is also passed as the last argument; the handler reads it back
            // from the reply's correlationCode field.
            Application.ExternalCall("torvador.GetAPICall",
                configuration.GetAccountUrl(sessionKey, correlationCode),
                "OnUpdateAccountRequestFinished",
                correlationCode);
        }

        private void OnUpdateAccountRequestFinished(String jsonString)
        {
            // The reply is an object holding correlationCode and responseText;
            // UpdateAccountRequest parses the inner response and supplies the three values passed
            // to the event.
            JSONObject result = new JSONObject(jsonString);
            string correlationCode = result.GetField("correlationCode").str;
            JSONObject jsonResponse = result.GetField("responseText");

            UpdateAccountRequest request =
                new UpdateAccountRequest();
            request.ProcessServerResponseText(correlationCode, jsonResponse);

            RaiseUpdateAccountRequestFinishedEvent(
                request.correlationCode,
                request.jsonResponse,
                request.error);
        }

        /// <summary>
        /// Authorize Player's location in order to play games
        /// </summary>
        public override void AuthorizeLocation(String correlationCode)
        {
			// No request is made: every call reports authorized true with no error, under the
			// caller's correlation code.
			JSONObject authorizationResponse = new JSONObject();
			authorizationResponse.AddField("authorized", true); 

			RaiseAuthorizeLocationFinishedEvent(correlationCode, authorizationResponse, null);
        }

        /// <summary>
        /// Request a token from the server. Doesn't immediately expose any
        /// token information to the user - that must be done seperately with 
        /// "RevealToken".
        /// </summary>
        public override void RequestToken(String sessionKey, float amount, int tokenCount,
            String correlationCode, string tokenGroup)
        {
			// The body asks for tokenCount tokens of one fixed type at the given denomination; for
			// example, amount 0.5 and tokenCount 3 give tokenDenomination 0.5 and count 3.
			// tokenGroup goes only into the URL.
			JSONObject postData = new JSONObject();
			postData.AddField("tokenType", "TOKENA");
			postData.AddField("tokenDenomination", amount);
			postData.AddField("count", tokenCount);
			
			Application.ExternalCall("torvador.PostAPICall",
			                         configuration.GetTokenPlayUrl(sessionKey, correlationCode, tokenGroup),
			                         postData,
	                                 "OnRequestTokenFinished", correlationCode);
        }

        /// <summary>
        /// Request to see some tokens. These tokens must be less than or equal to the total value of the
        /// original tokens request
        /// </summary>
        public override void RevealToken(String sessionKey,
                                            String description,
                                            String tokenId, 
                                            DateTime occurredAt, 
                                            String action,
                                            String correlationCode)
        {
			// Builds a one-element gameplay array. The timestamp format keeps milliseconds and the
			// local UTC offset, and the invariant culture keeps the separators the same whatever
			// the device locale.
			JSONObject events = JSONObject.arr;
            JSONObject evt = new JSONObject();
            evt.AddField("description", description);
            evt.AddField("occurredAt", occurredAt.ToString(
				"yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
            evt.AddField("sessionId", sessionKey);
            // tokenId must parse as an int; a non-numeric id throws FormatException before
            // anything is sent.
            evt.AddField("tokenId", int.Parse(tokenId));
            evt.AddField("action", action);
            events.Add(evt);
			
			JSONObject postData = new JSONObject();
			postData.AddField("gameplay", events);
			
            Application.ExternalCall("torvador.PostAPICall",
                configuration.GetGameplayEventsUrl(sessionKey), postData,
                "OnRevealTokenFinished", correlationCode);
        }

        /// <summary>
        /// Request to cancel one tokens. These tokens must be less than or equal to the total value of the
        /// original tokens request
        /// </summary>
        public override void CancelToken(String sessionKey,
                                            String description,
                                            String tokenId,
                                            DateTime occurredAt,
                                            String action,
                                            String correlationCode)
        {
			// Cancel events carry no sessionId or action, so the session appears only in the URL.
			// The reply goes to OnCancelTokensFinished, which CancelTokens shares.
			JSONObject events = JSONObject.arr;
			JSONObject evt = new JSONObject();
            evt.AddField("description", description);
            evt.AddField("tokenId", int.Parse(tokenId));
            evt.AddField("occurredAt", occurredAt.ToString(
				"yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
            events.Add(evt);
			
			JSONObject postData = new JSONObject();
			postData.AddField("cancels", events);
			
            Application.ExternalCall("torvador.PostAPICall",
                configuration.GetTokensCancelUrl(sessionKey, correlationCode), postData, 
                "OnCancelTokensFinished", correlationCode);
        }

		public override void RevealTokens(string sessionKey, string description, 
			System.Collections.Generic.Dictionary<string, string> tokensAndActions, 
			DateTime occurredAt, string correlationCode)
		{
			ExternalLog("TorvaDorWebPlayer::RevealTokens");
			
			JSONObject events = JSONObject.arr;
			// Adds one gameplay event per dictionary entry, each with the same description, time
			// and session, the key as a numeric tokenId and the value as the action. An empty
			// dictionary sends an empty gameplay array.
			foreach(string tokenId in tokensAndActions.Keys)
			{
                JSONObject evt = new JSONObject();
				evt.AddField("description", description);
				evt.AddField("occurredAt", occurredAt.ToString(
					"yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
				evt.AddField("sessionId", sessionKey);
				evt.AddField("tokenId", int.Parse(tokenId));
				evt.AddField("action", tokensAndActions[tokenId]);
				events.Add(evt);
			}
			
			JSONObject postData = new JSONObject();
			postData.AddField("gameplay", events);

			Application.ExternalCall("torvador.PostAPICall", 
				configuration.GetGameplayEventsUrl(sessionKey), 
				postData,
				"OnRevealTokensFinished", 
				correlationCode);
		}

		public override void CancelTokens(string sessionKey, string description, 
			string[] tokenIds, DateTime occurredAt, string correlationCode)
		{
			JSONObject events = JSONObject.arr;
			// Adds one cancel event per id, in array order. Any id that fails int.Parse aborts the
			// whole call before the request is sent.
			for(int i = 0; i < tokenIds.Length; i++)
			{
                JSONObject evt = new JSONObject();
				evt.AddField("description", description);
				evt.AddField("tokenId", int.Parse(tokenIds[i]));
	            evt.AddField("occurredAt", occurredAt.ToString(
					"yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
                events.Add(evt);
			}
			JSONObject postData = new JSONObject();
			postData.AddField("cancels", events);
			
            Application.ExternalCall("torvador.PostAPICall",
                configuration.GetTokensCancelUrl(sessionKey, correlationCode), postData, 
                "OnCancelTokensFinished", correlationCode);
		}
		
		public override void GetCurrentTokenList(String sessionKey,
                                                    String correlationCode)
		{
            // Passes the fixed "inPlay" argument to the list URL builder; the reply goes to
            // OnGetCurrentTokenListFinished.
            Application.ExternalCall("torvador.GetAPICall",
                configuration.GetTokenListUrl(sessionKey, "inPlay", correlationCode), 
				"OnGetCurrentTokenListFinished", correlationCode);
		}

        private void OnRequestTokenFinished(String jsonString)
        {
            JSONObject result = new JSONObject(jsonString);
            string correlationCode = result.GetField("correlationCode").str;
            JSONObject response = (result.GetField("responseText"));

            TokenPlayRequest request = new TokenPlayRequest();
            request.ProcessServerResponseText(correlationCode, response);

            RaisePlayTokenRequestFinishedEvent(
                request.correlationCode,
                request.jsonResponse,
                request.error);
        }

        private void OnRevealTokenFinished(String jsonString)
        {
            JSONObject result = new JSONObject(jsonString);
            string correlationCode = result.GetField("correlationCode").str;
            // Reveal and cancel replies are read from the payload field, while token-play, list
            // and account replies use responseText.
            JSONObject response = (result.GetField("payload"));

            TokenRevealRequest request = new TokenRevealRequest();
            request.ProcessServerResponseText(correlationCode, response);

            // Raises the single-token event with request.tokenId; the plural handler below passes
            // tokenIds instead.
            RaiseRevealTokenRequestFinishedEvent(
                request.correlationCode,
                request.tokenId,
                request.error);
        }

		private void OnRevealTokensFinished(String jsonString)
		{
            JSONObject result = new JSONObject(jsonString);
            string correlationCode = result.GetField("correlationCode").str;
            JSONObject response = (result.GetField("payload"));
			
			TokensRevealRequest request = new TokensRevealRequest();
            request.ProcessServerResponseText(correlationCode, response);

            RaiseRevealTokensRequestFinishedEvent(
                request.correlationCode,
                request.tokenIds,
                request.error);
		}
		
		private void OnCancelTokensFinished(String jsonString)
		{
            JSONObject result = new JSONObject(jsonString);
            string correlationCode = result.GetField("correlationCode").str;
            JSONObject response = (result.GetField("payload"));
			
			TokensCancelRequest request = new TokensCancelRequest();
            request.ProcessServerResponseText(correlationCode, response);

            RaiseCancelTokensRequestFinishedEvent(
                request.correlationCode,
                request.tokenIds,
                request.error);
		}
		
		private void OnGetCurrentTokenListFinished(String jsonString)
		{
            JSONObject result = new JSONObject(jsonString);
            string correlationCode = result.GetField("correlationCode").str;
            JSONObject response = (result.GetField("responseText"));
			
			TokenListRequest request = new TokenListRequest();
            request.ProcessServerResponseText(correlationCode, response);

            RaiseGetCurrentTokenListRequestFinishedEvent(
                request.correlationCode,
                request.jsonResponse,
                request.error);
		}

        private void OnSessionSuccess(String jsonString)
        {
            SessionCreateRequest request =
                new SessionCreateRequest();

            JSONObject result = new JSONObject(jsonString);

            // Session creation carries no correlation code, so null is passed in.
            request.ProcessServerResponseText(null, result["responseText"]);

            // A session reply also counts as an account update, so listeners get account data
            // before the login-status event. Login counts as successful exactly when request.error
            // is null.
            RaiseUpdateAccountRequestFinishedEvent(
                request.correlationCode,
                request.jsonResponse,
                request.error);

            RaiseLoginStatusChangedEvent(request.error, request.error == null);
        }

        private void OnSessionFail(String failureReason)
        {
            // Wraps the page's failure text in an UnknownError with code -1 and reports the user
            // as not logged in.
            TorvaDorError error = new TorvaDorError(-1,
                TorvaDorError.ErrorType.UnknownError,
                " JSON repsonse: " + failureReason);

			RaiseLoginStatusChangedEvent(error, false);
        }

        private void OnSessionClose()
        {
            ExternalLog("TorvaDorWebPlayer::OnSessionClose - Not Implemented");
        }

        public static void ExternalLog(params object[] args)
        {
            // Writes to the browser console through the page's console.log, prefixed with "[Unity]
            // ".
            Application.ExternalCall("console.log", "[Unity] ", args);
        }

        #endregion

        #endregion
    }
}
