/*
 * Builds the full web and REST addresses for a wagering service from serialized settings. Each
 * Get...Url method picks a path template, fills it with the API version, APIKey, a session key and
 * call-specific values, and prefixes WebBaseUrl. WebBaseUrl is virtual and every builder goes
 * through it, so a subclass that overrides it moves all endpoints to another host at once.
 * Templates with an optional correlationCode or group parameter come in pairs, and the builders
 * choose a variant by whether those arguments were supplied. The login address is the only one
 * cached, in _loginUrl.
 */
using System;
using System.Globalization;

namespace torvaDor {
	[System.Serializable]
	public class Configuration {
		public string APIKey;
		public string SuccessUrl;
		public string URLScheme;

		/// <summary>
		/// Read by overrideLocationCheck, so it must be assigned before that property is used or
		/// the access throws a NullReferenceException.
		/// </summary>
		public LocationCheckConfiguration locationCheck;

		/// <summary>
		/// Cache for GetLoginUrl. It is filled on the first call and not rebuilt while it is
		/// non-empty, so later changes to APIKey, SuccessUrl or WebBaseUrl do not reach the cached
		/// login address.
		/// </summary>
		protected string _loginUrl = null;
		/// <summary>
		/// Sent as minToExpiration by GetTokenPlayUrl. The default of 1440 minutes is 24 hours.
		/// </summary>
		public int MinutesBeforeAutomaticTokenExpiration = 1440;
		
		public const string TOKEN_TYPE = "TOKENA";

		/// <summary>
		/// Action value for a token reveal. DemoSceneManager maps every cached token id to this
		/// value before calling RevealTokens.
		/// </summary>
		public const string TOKEN_ACTION_REVEAL = "reveal";
		/// <summary>
		/// This is a .NET custom date format. The T is copied literally, fff gives milliseconds and
		/// zzz gives a signed hours:minutes UTC offset.
		/// </summary>
		public const string TOKEN_REVEAL_TIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.fffzzz";

		/// <summary>
		/// Fills the {0} slot of every /api/ template. The /web/ and /cas/ templates take no
		/// version.
		/// </summary>
		protected const string API_VERSION = "v1.3";
		protected const string SANDBOX_BASE_URL = "https://sandbox.wagerservice.example";
		protected const string LIVE_BASE_URL = "https://www.wagerservice.example";
		
		/// <summary>
		/// Templates are filled with string.Format, so arguments are inserted into the query
		/// exactly as given, with no URL escaping.
		/// </summary>
		protected const string URL_LOGIN 					= "/web/player_login?apiKey={0}&successUrl={1}";
		protected const string URL_ACCOUNT_PROFILE 			= "/web/package_types?apiKey={0}&successUrl={1}";
		
		protected const string URL_SESSION 					= "/api/{0}/session?apiKey={1}&accessToken={2}";
		/// <summary>
		/// {1} appears twice, so the session key becomes both the path segment and the sessionId
		/// value. GetSessionDeleteUrl passes it second and APIKey third to match.
		/// </summary>
		protected const string URL_SESSION_DELETE 			= "/api/{0}/session/{1}?apiKey={2}&sessionId={1}";
		protected const string URL_WEB_LOGOUT 				= "/cas/logout?service={0}";
		protected const string URL_UPDATE_ACCOUNT 			= "/api/{0}/account?apiKey={1}&sessionId={2}";
		protected const string URL_UPDATE_ACCOUNT_CC 		= "/api/{0}/account?apiKey={1}&sessionId={2}&correlationCode={3}";
		
		protected const string URL_PLAY_TOKEN				= "/api/{0}/token/start_play?apiKey={1}&sessionId={2}&minToExpiration={3}";
		protected const string URL_PLAY_TOKEN_CC			= "/api/{0}/token/start_play?apiKey={1}&sessionId={2}&minToExpiration={3}&correlationCode={4}";
		protected const string URL_GROUP_PLAY_TOKEN			= "/api/{0}/token/start_play?apiKey={1}&sessionId={2}&minToExpiration={3}&group={4}";
		/// <summary>
		/// Unlike URL_GROUP_PLAY_TOKEN, correlationCode takes {4} and group moves to {5}.
		/// GetTokenPlayUrl passes its arguments in that order.
		/// </summary>
		protected const string URL_GROUP_PLAY_TOKEN_CC		= "/api/{0}/token/start_play?apiKey={1}&sessionId={2}&minToExpiration={3}&correlationCode={4}&group={5}";
		
		/// <summary>
		/// There is no variant without correlationCode. A null argument is formatted as an empty
		/// string, leaving correlationCode= with no value.
		/// </summary>
		protected const string URL_REVEAL_TOKEN				= "/api/{0}/token/reveal?apiKey={1}&sessionId={2}&description={3}&tokenId={4}&occurredAt={5}&action={6}&correlationCode={7}";
		
		protected const string URL_CANCEL_TOKENS 			= "/api/{0}/token/cancel_as_unplayed?apiKey={1}&sessionId={2}&correlationCode={3}";

		protected const string URL_GAMEPLAY_EVENTS 			= "/api/{0}/gameplay_events?apiKey={1}&sessionId={2}";
		
		protected const string URL_TOKEN_LIST				= "/api/{0}/token/?apiKey={1}&sessionId={2}&filter={3}";
		protected const string URL_TOKEN_LIST_CC			= "/api/{0}/token/?apiKey={1}&sessionId={2}&filter={3}&correlationCode={4}";
		
		protected const string URL_AUTHORIZE_LOCATION		= "/api/{0}/authorize_location?apiKey={1}&latitude={2}&longitude={3}&declined={4}&activity={5}";
		protected const string URL_AUTHORIZE_LOCATION_CC	= "/api/{0}/authorize_location?apiKey={1}&latitude={2}&longitude={3}&declined={4}&activity={5}&correlationCode={6}";


		public virtual bool overrideLocationCheck { get { return locationCheck.bypassAuthorization; } }

		/// <summary>
		/// Returns the live host by default. SandboxConfiguration overrides this so every builder
		/// targets the sandbox host instead.
		/// </summary>
		public virtual string WebBaseUrl { get { return LIVE_BASE_URL; } }
		
		/// <summary>
		/// Formats with the invariant culture so coordinates always use a period, e.g. 34.05 stays
		/// "34.05" even where the current culture writes "34,05". Only a null correlationCode
		/// selects the shorter template; an empty string still appends an empty correlationCode
		/// parameter. The flag is lowered from "True"/"False" to "true"/"false".
		/// </summary>
		public virtual string GetAuthorizeLocationURL(float latitude, float longitude, bool declined, string activity, string correlationCode) {
			if(correlationCode == null) {
				return WebBaseUrl + string.Format(CultureInfo.InvariantCulture, URL_AUTHORIZE_LOCATION, API_VERSION, APIKey, latitude, longitude, declined.ToString().ToLower(), activity);
			} else {
				return WebBaseUrl + string.Format(CultureInfo.InvariantCulture, URL_AUTHORIZE_LOCATION_CC, API_VERSION, APIKey, latitude, longitude, declined.ToString().ToLower(), activity, correlationCode);
			}
		}

		/// <summary>
		/// Builds the login page address on the first call, or whenever the cache is null or empty,
		/// and returns the cached string after that.
		/// </summary>
		public virtual string GetLoginUrl() {
			if(string.IsNullOrEmpty(_loginUrl)) {
				_loginUrl = WebBaseUrl + string.Format(URL_LOGIN, APIKey, SuccessUrl);
			}
			return _loginUrl;
		}
		
		public virtual string GetWebLogoutUrl() {
			return WebBaseUrl + string.Format(URL_WEB_LOGOUT, SuccessUrl);
		}
		
		public virtual string GetProfileUrl() { return WebBaseUrl + string.Format(URL_ACCOUNT_PROFILE, APIKey, SuccessUrl); }
		
		public virtual string GetSessionUrl(string accessToken) {
			return WebBaseUrl + string.Format(URL_SESSION, API_VERSION, APIKey, accessToken);
		}

		public virtual string GetSessionDeleteUrl(string sessionKey) {
			return WebBaseUrl + string.Format(URL_SESSION_DELETE, API_VERSION, sessionKey, APIKey);
		}

		/// <summary>
		/// A null or empty correlationCode selects the template without that parameter.
		/// </summary>
		public virtual string GetAccountUrl(string sessionKey, string correlationCode) {
			if(string.IsNullOrEmpty(correlationCode)) {
				return WebBaseUrl + string.Format(URL_UPDATE_ACCOUNT, API_VERSION, APIKey, sessionKey);
			} else {
				return WebBaseUrl + string.Format(URL_UPDATE_ACCOUNT_CC, API_VERSION, APIKey, sessionKey, correlationCode);
			}
		}

		/// <summary>
		/// Chooses one of four templates, first by whether tokenGroup is empty and then by whether
		/// correlationCode is empty. For example, group "A" with no correlation code ends in
		/// &amp;minToExpiration=1440&amp;group=A when the default expiration is kept.
		/// </summary>
		public virtual string GetTokenPlayUrl(string sessionKey, string correlationCode, string tokenGroup) {
			if(string.IsNullOrEmpty(tokenGroup)) {
				if(string.IsNullOrEmpty(correlationCode)) {
					return WebBaseUrl + string.Format(URL_PLAY_TOKEN, API_VERSION, APIKey, sessionKey, MinutesBeforeAutomaticTokenExpiration);
				} else {
					return WebBaseUrl + string.Format(URL_PLAY_TOKEN_CC, API_VERSION, APIKey, sessionKey, MinutesBeforeAutomaticTokenExpiration, correlationCode);
				}
			} else {
				if(string.IsNullOrEmpty(correlationCode)) {
					return WebBaseUrl + string.Format(URL_GROUP_PLAY_TOKEN, API_VERSION, APIKey, sessionKey, MinutesBeforeAutomaticTokenExpiration, tokenGroup);
				} else {
					return WebBaseUrl + string.Format(URL_GROUP_PLAY_TOKEN_CC, API_VERSION, APIKey, sessionKey, MinutesBeforeAutomaticTokenExpiration, correlationCode, tokenGroup);
				}
			}
		}

		/// <summary>
		/// Only one template exists for this call, so every argument lands in the query. occurredAt
		/// is inserted as already-formatted text.
		/// </summary>
		public virtual string GetTokenRevealUrl(string sessionKey, string description, string tokenId, string occurredAt, string action, string correlationCode) {
			return WebBaseUrl + string.Format(URL_REVEAL_TOKEN, API_VERSION, APIKey, sessionKey, description, tokenId, occurredAt, action, correlationCode);
		}

		/// <summary>
		/// correlationCode is always part of this query, and a null value becomes an empty
		/// parameter.
		/// </summary>
		public virtual string GetTokensCancelUrl(string sessionKey, string correlationCode) {
			return WebBaseUrl + string.Format(URL_CANCEL_TOKENS, API_VERSION, APIKey, sessionKey, correlationCode);
		}

		public virtual string GetGameplayEventsUrl(string sessionKey) {
			return WebBaseUrl + string.Format(URL_GAMEPLAY_EVENTS, API_VERSION, APIKey, sessionKey);
		}
		
		/// <summary>
		/// Same correlation-code rule as GetAccountUrl; filter is inserted as given.
		/// </summary>
		public virtual string GetTokenListUrl(string sessionKey, string filter, string correlationCode) {
			if(string.IsNullOrEmpty(correlationCode)) {
				return WebBaseUrl + string.Format(URL_TOKEN_LIST, API_VERSION, APIKey, sessionKey, filter);
			} else {
				return WebBaseUrl + string.Format(URL_TOKEN_LIST_CC, API_VERSION, APIKey, sessionKey, filter, correlationCode);
			}
		}
	}
}
