/*
 * Central singleton that drives login, location authorization, account refresh and token play,
 * reveal and cancel through a platform-specific browser interface. Public request methods check
 * login state, store the caller's handler in a correlation cache under a generated code and pass
 * that code to the platform interface. The matching On...Completed callback takes the handler back
 * out by code, updates the account or token cache, calls the handler, raises public events and
 * routes errors to HandleError. Login first runs a location-services coroutine whose callback
 * either starts the platform login or records a failure. Awake must pick the configuration before
 * OnEnable hands it to the platform interface, and Start then instantiates the panels.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using torvaDor.Data;
using torvaDor.GUI;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using torvaDor.Interfaces;
using torvaDor.Interfaces.LocationServices;

namespace torvaDor {
	[SingletonPrefab("b Spot Manager")]
	public class TorvaDorManager : PersistentSingleton<TorvaDorManager> {
		public const string version = "1.3.6";

		private const string WAGERING_PANEL_RESOURCE = "torvaDor Wagering Panel";
		private const string LOGIN_PANEL_RESOURCE = "torvaDor Login Panel";
		private const string LOCATION_LOCKED_PANEL_RESOURCE = "torvaDor Location Locked Panel";

		/// <summary>
		/// Negative values are failures and 0 is idle. LoggedIn is the only value at or above
		/// LOGIN_SUCCESSFUL_MIN_VALUE, so a check like loginStatus &lt; LoggingIn treats every
		/// failure as a state from which login may start again.
		/// </summary>
		public enum LoginStatus : int {
			FailedForUnknownReason = -5, // some kind of error we don't know about
			FailedOnConnection = -4, // internet connectivity issue
			FailedOnLocationAuthorization = -3, // unauthorized location
			FailedOnLogin = -2, // b Spot data is invalid, we don't have a current session key
			Cancelled = -1, // user closed out of the login flow
			LoggedOut = 0,
			LoggingIn = 1,
			LoggedIn = 10
		}
		
		/// <summary>
		/// Negative values are failure states; when the configuration requires authorization to
		/// play, the locationStatus setter shows the lock panel for them. Bypassed and Authorized
		/// are the only values at or above LOCATION_AUTHORIZED_MIN_VALUE.
		/// </summary>
		public enum LocationStatus : int {
			Error = -5, // unknown error
			NetworkError = -4, // internet connectivity error
			LocationServicesError = -3, // error with location services
			DisabledByUser = -2, // user has location tracking disabled
			Unauthorized = -1, // location is not in proper range
			Unchecked = 0,
			WaitingOnLocationServices = 1,
			WaitingOnLocationAuthorization = 2,
			Bypassed = 10, // application has authorization bypass properly enabled through editor settings
			Authorized = 11 // application is authorized on the b Spot server as well
		}

		public readonly int LOGIN_SUCCESSFUL_MIN_VALUE = 10;
		public readonly int LOCATION_AUTHORIZED_MIN_VALUE = 10;
		/// <summary>
		/// Read in Awake with the value it is initialized to here, so the sandbox entries of
		/// configurations are the ones chosen.
		/// </summary>
		public readonly bool useSandboxConfiguration = true;

		private TorvaDorPlatformSpecificInterface<MobileLocationServicesInterface> platformInterface;

		/// <summary>
		/// Each cache maps a generated correlation code to a pending caller handler.
		/// tokensAdjustCorrelationCache is shared by the single and batch reveal and cancel
		/// requests, all of which report removed token ids.
		/// </summary>
		private RequestCorrelationCache<Account> accountRequestCorrelationCache;
		private RequestCorrelationCache<Token[]> tokensRequestCorrelationCache;
		private RequestCorrelationCache<bool> locationAuthorizeCorrelationCache;
		private RequestCorrelationCache<string[]> tokensAdjustCorrelationCache;
		
		public event Action<LoginStatus> LoginStatusChanged;
		public event Action<LocationStatus> LocationStatusChanged;
		public event Action<Account> AccountInformationUpdated;
		public event Action<Token[]> PlayedNewTokens;
		public event Action<Token[]> TokenListUpdated;
		public event Action<bool> WebViewDisplayed;
		public event Action<bool> WebViewLoading;
		public event Action<TorvaDorError> NetworkErrorEvent;
		public event Action<TorvaDorError> MalformedTokenErrorEvent;
		public event Action<TorvaDorError> AccountErrorEvent;
		public event Action<TorvaDorError> ServerErrorEvent;
		public event Action<TorvaDorError> UnknownErrorEvent;
		
		public TokenCache tokenCache { get; private set; }
		public float upcomingWager { get; set; }
		
		public Configuration currentConfiguration { get; private set; }
		public Configurations configurations;

		// object to control the user updating their account at specific intervals
		public AutoUpdateAccountConfiguration autoUpdateAccountConfiguration;

		// object to control colors, sorting order, etc. on all prefabs/canvases
		public TorvaDorGUIConfiguration guiConfiguration;

		public Account account { get; private set; }

		public WageringPanel wageringPanel { get; private set; }
		public LoginPanel loginPanel { get; private set; }
		public LocationLockedPanel locationLockPanel { get; private set; }

		private LoginStatus _loginStatus = LoginStatus.LoggedOut;
		public LoginStatus loginStatus {
			get {
				return _loginStatus;
			}
			private set {
				// Events fire only on an actual change, so assigning the same status twice
				// notifies listeners once.
				if (_loginStatus != value) {
					_loginStatus = value;
					if (LoginStatusChanged != null) {
						LoginStatusChanged(_loginStatus);
					}
				}
			}
		}

		private LocationStatus _locationStatus = LocationStatus.Unchecked;
		public LocationStatus locationStatus {
			get { return _locationStatus; } 
			private set { 
				// Listeners are notified first. The lock panel is then shown for any negative
				// status when requireAuthorizationToPlay is set, for example DisabledByUser (-2).
				if (_locationStatus != value) {
					_locationStatus = value;
					if (LocationStatusChanged != null) {
						LocationStatusChanged(_locationStatus);
					}

					// if location is mandatory and now unauthorized, show lock screen.
					if (currentConfiguration.locationCheck.requireAuthorizationToPlay && value < 0) {
						ShowLocationLockPanel();
					}
				}
			}
		}

		protected override void Awake() {		
			base.Awake();

			// iPhone players get an iOS entry and every other platform an Android one. This must
			// happen here because OnEnable, which Unity runs after Awake, passes
			// currentConfiguration to the platform interface.
			currentConfiguration = Application.platform == RuntimePlatform.IPhonePlayer ?
				(useSandboxConfiguration ? configurations.iOSSandbox : configurations.iOS) :
				(useSandboxConfiguration ? configurations.androidSandbox : configurations.android);
			tokenCache = new TokenCache();
			account = ScriptableObject.CreateInstance<Account>();
			// Creates the balances object that later ClearData and UpdateFromJSON calls on the
			// account depend on.
			account.Initialize();

			// The web view listener prefab is loaded only for an auto-created instance; if the
			// resource is missing, nothing is created.
			if (autoCreatedInstance) {
				GameObject uniWebViewPrefab = Resources.Load("UniWebViewNativeListener") as GameObject;
				if (uniWebViewPrefab != null) {
					GameObject uniWebViewGO = Instantiate(uniWebViewPrefab);
					uniWebViewGO.name = "UniWebViewNativeListener";
				}
			}
		}

		private void Start() {
			// Second initialization step of the platform interface; InitializeOnAwake has already
			// run in OnEnable.
			platformInterface.InitializeOnStart();
			GameObject go = (GameObject)Instantiate(Resources.Load(WAGERING_PANEL_RESOURCE));
			go.transform.SetParent(transform);
			wageringPanel = go.GetComponent<WageringPanel>();
			// With the default sortingOrder of 1000 this gives 1001; the login panel's canvas
			// keeps whatever order its prefab has.
			wageringPanel.canvas.sortingOrder = guiConfiguration.sortingOrder + TorvaDorGUIConfiguration.SORTING_ORDER_OFFSET_WAGER_PANEL;
			go = (GameObject)Instantiate(Resources.Load(LOGIN_PANEL_RESOURCE));
			go.transform.SetParent(transform);
			loginPanel = go.GetComponent<LoginPanel>();
		}

		#region unity life-cycle
		private void OnApplicationFocus(bool hasFocus) {
			if (hasFocus) {
				// Sends a refresh with no handler; if nobody is logged in, UpdateAccount only logs
				// an error.
				if (autoUpdateAccountConfiguration.OnAppReopen) {
					UpdateAccount(null);
				}
			}
		}

		private void OnEnable() {
			UniWebViewNativeListener.OnWebViewDisplayed += OnWebViewDisplayed;
			UniWebViewNativeListener.OnWebViewLoading += OnWebViewLoading;

			// Adds either the iOS or the generic mobile interface component and subscribes every
			// platform callback before InitializeOnAwake is called.
			platformInterface = Application.platform == RuntimePlatform.IPhonePlayer ?
				(TorvaDorPlatformSpecificInterface<MobileLocationServicesInterface>)gameObject.AddComponent<IOSBrowserBasedInterface>() :
				gameObject.AddComponent<MobileBrowserBasedInterface>();
			platformInterface.LoginStatusChanged += OnLoginStatusChanged;
			platformInterface.UpdateAccountRequestFinished += OnAccountInformationUpdated;
			platformInterface.PlayTokenRequestFinished += OnPlayTokenRequestCompleted;
			platformInterface.RevealTokenRequestFinished += OnRevealTokenRequestCompleted;
			platformInterface.RevealTokensRequestFinished += OnRevealTokensRequestCompleted;
			platformInterface.CancelTokensRequestFinished += OnCancelTokensRequestCompleted;
			platformInterface.CurrentTokenListRequestFinished += OnGetCurrentTokenListRequestCompleted;
			platformInterface.AuthorizeLocationFinished += OnAuthorizeLocationCompleted;
			platformInterface.InitializeOnAwake(currentConfiguration);
			
			// Each enable creates fresh, empty caches, so any handlers still pending from before
			// are dropped.
			accountRequestCorrelationCache = new RequestCorrelationCache<Account>();
			tokensRequestCorrelationCache = new RequestCorrelationCache<Token[]>();
			locationAuthorizeCorrelationCache = new RequestCorrelationCache<bool>();
			tokensAdjustCorrelationCache = new RequestCorrelationCache<string[]>();
		}

		private void OnDisable() {
			// Only the web view listener subscriptions are removed; the platform interface keeps
			// its own subscriptions.
			UniWebViewNativeListener.OnWebViewDisplayed -= OnWebViewDisplayed;
			UniWebViewNativeListener.OnWebViewLoading -= OnWebViewLoading;
		}
		#endregion

	#region location request
		/// <summary>
		/// With bypass enabled, success is reported at once. Otherwise the loop polls the location
		/// service every 0.5 s while locationStatus stays WaitingOnLocationServices, and any branch
		/// that changes locationStatus ends it. Stopped and Initializing keep waiting until the
		/// timeout is exceeded, which takes about 20 polls for a timeout of 10. They then report
		/// LocationServicesError with a NetworkError-typed error.
		/// </summary>
		IEnumerator WaitForLocationServicesEnabled(TorvaDorRequestHandler<bool> authorizeLocationCallback) {
			if (currentConfiguration.locationCheck.bypassAuthorization) {
				locationStatus = LocationStatus.Bypassed;
				if (authorizeLocationCallback != null) {
					authorizeLocationCallback(true, null);
				}
			} else {
				if (platformInterface.locationServices.isEnabledByUser) {
					float startTime = Time.time;
					locationStatus = LocationStatus.WaitingOnLocationServices;
					while (locationStatus == LocationStatus.WaitingOnLocationServices) {
						switch(platformInterface.locationServices.status) {
							case LocationServiceStatus.Stopped:
								// Start is called again on every Stopped poll until the service
								// leaves that state or the timeout passes.
								platformInterface.locationServices.Start();
								if (Time.time - startTime > currentConfiguration.locationCheck.timeout) {
									locationStatus = LocationStatus.LocationServicesError;
									if (authorizeLocationCallback != null) {
										authorizeLocationCallback(false, new TorvaDorError(-1, TorvaDorError.ErrorType.NetworkError, "Could not start Location Services"));
									}
								} else {
									yield return new WaitForSeconds(0.5F);
								}
								break;
							case LocationServiceStatus.Failed:
								// Failed is reported as Unauthorized with a
								// LocationServicesDisabledError, which ends the loop at once.
								locationStatus = LocationStatus.Unauthorized;
								if (authorizeLocationCallback != null) {
									authorizeLocationCallback(false, new TorvaDorError(-1, TorvaDorError.ErrorType.LocationServicesDisabledError, "Could not start Location Services"));
								}
								break;
							case LocationServiceStatus.Initializing:
								if (Time.time - startTime > currentConfiguration.locationCheck.timeout) {
									locationStatus = LocationStatus.LocationServicesError;
									if (authorizeLocationCallback != null) {
										authorizeLocationCallback(false, new TorvaDorError(-1, TorvaDorError.ErrorType.NetworkError, "Could not start Location Services"));
									}
								} else {
									yield return new WaitForSeconds(0.5F);
								}
								break;
							case LocationServiceStatus.Running:
								// Setting this status before AuthorizeLocation ends the loop; the
								// callback is invoked later from OnAuthorizeLocationCompleted.
								locationStatus = LocationStatus.WaitingOnLocationAuthorization;
								AuthorizeLocation(authorizeLocationCallback);
								break;
						}
					}
				} else {
					// A user who disabled location services gets DisabledByUser without any
					// polling.
					locationStatus = LocationStatus.DisabledByUser;
					if (authorizeLocationCallback != null) {
						authorizeLocationCallback(false, new TorvaDorError(-1, TorvaDorError.ErrorType.LocationServicesDisabledError, "Location Services Disabled by user"));
					}
				}
			}
		}

		/// <summary>
		/// Success sets Authorized; any failure is mapped by ProcessLocationAuthorizationFailure.
		/// </summary>
		void ProcessRequiredLocationAuthorization(bool authorized, TorvaDorError error) {
			if (authorized) {
				locationStatus = LocationStatus.Authorized;
			} else {
				ProcessLocationAuthorizationFailure(error);
			}
		}

		/// <summary>
		/// Maps an error type to a location status; a null error is treated as LocationDeniedError
		/// and ends as Unauthorized. Only an unrecognized type also raises UnknownErrorEvent.
		/// </summary>
		void ProcessLocationAuthorizationFailure(TorvaDorError error) {
			if (error == null) {
				DebugManager.LogError("TorvaDorManager::AuthorizedLogin() - not authorized, but no error? create the error");
				error = new TorvaDorError(-1, TorvaDorError.ErrorType.LocationDeniedError, "Location is not authorized for real money wagers.");
			}
			
			if (error.errorType == TorvaDorError.ErrorType.LocationDeniedError) {
				locationStatus = LocationStatus.Unauthorized;
			} else if (error.errorType == TorvaDorError.ErrorType.LocationServicesDisabledError) {
				locationStatus = LocationStatus.DisabledByUser;
			} else if (error.errorType == TorvaDorError.ErrorType.NetworkError) {
				locationStatus = LocationStatus.NetworkError;
			} else {
				locationStatus = LocationStatus.Error;
				if (UnknownErrorEvent != null) {
					UnknownErrorEvent(error);
				}
			}
		}
	#endregion

	#region login/account

		public void Login() {
			// Allowed only from LoggedOut or a failure state, for example after Cancelled (-1);
			// while LoggingIn or LoggedIn it only warns. The platform login itself starts later,
			// in LocationAuthorizedLogin.
			if (loginStatus < LoginStatus.LoggingIn) {
				loginStatus = LoginStatus.LoggingIn;
				// we require the user accept permissions first; that flow will call LocationAuthorizedLogin
				StartCoroutine(WaitForLocationServicesEnabled(LocationAuthorizedLogin));
			} else {
				DebugManager.LogWarning("TorvaDorManager::Login() - received request to login, but the user is either logged in, or in the process of logging in!");
			}
		}

		public void Logout() {
			// Only LoggedIn passes this check. The session key is sent to the platform before
			// account.ClearData empties it, so this order must stay.
			if ((int)loginStatus >= LOGIN_SUCCESSFUL_MIN_VALUE) {
				tokenCache.ClearTokenCache();
				platformInterface.Logout(account.sessionKey);
				account.ClearData();
				loginStatus = LoginStatus.LoggedOut;
				upcomingWager = 0f;
			} else {
				DebugManager.LogWarning("TorvaDorManager::Logout() - received request to logout, but the user is not logged in!");
			}
		}

		/// <summary>
		/// On success the location becomes Authorized, replacing Bypassed in the bypass path, and
		/// platform login begins; its result arrives in OnLoginStatusChanged. On failure both the
		/// location status and the login status record the failure.
		/// </summary>
		void LocationAuthorizedLogin(bool authorized, TorvaDorError error) {
			DebugManager.Log("TorvaDorManager::LocationAuthorizedLogin() - location authorized = " + authorized);
			DebugManager.Log("TorvaDorManager::LocationAuthorizedLogin() - error = " + error);

			if (authorized) {
				locationStatus = LocationStatus.Authorized;
				platformInterface.Login();
			} else {
				ProcessLocationAuthorizationFailure(error);
				loginStatus = LoginStatus.FailedOnLocationAuthorization;
			}
		}

	#endregion

	#region location authorization

		public void AuthorizeLocation(TorvaDorRequestHandler<bool> authorizeLocationRequestHandler) {
			// The handler is stored under a new correlation code that travels with the platform
			// request; OnAuthorizeLocationCompleted uses that code to get it back. A null handler
			// means no request is sent.
			if (authorizeLocationRequestHandler != null) {
				string correlationCode = locationAuthorizeCorrelationCache.CacheRequestHandler(authorizeLocationRequestHandler);
				platformInterface.AuthorizeLocation(correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::AuthorizeLocation() - received request to authorize location, but request handler was null ");
			}
		}
	#endregion
	#region UI view
		public void ViewProfile() {
			// A user who is not logged in is sent into Login instead of the profile.
			if ((int)loginStatus >= LOGIN_SUCCESSFUL_MIN_VALUE) {
				platformInterface.ViewProfile();
			} else {
				Login();
			}
		}

		public void ViewHomepage() {
			platformInterface.ViewHomepage();
		}

	#endregion

	#region account data update

		public void UpdateAccount(TorvaDorRequestHandler<Account> accountRequestHandler) {
			// A null handler still sends the request with a null correlation code, which is how
			// the automatic refreshes call it; the result is applied in
			// OnAccountInformationUpdated. When not logged in, nothing is sent and the handler
			// gets a null account with InvalidSessionId.
			if ((int)loginStatus >= LOGIN_SUCCESSFUL_MIN_VALUE) {
				string correlationCode = null;
				if (accountRequestHandler != null) {
					correlationCode = accountRequestCorrelationCache.CacheRequestHandler(accountRequestHandler);
				}
				platformInterface.RequestAccountUpdate(account.sessionKey, correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::UpdateAccount() - received request to update account, but the user is not logged in");
				if (accountRequestHandler != null) {
					accountRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidSessionId, "Received request to udpate account, but the user is not logged into b Spot"));
				}
			}
		}

		public void CloseWebView() {
			// Only logs an error naming the define symbol to declare; no web view is touched.
			DebugManager.LogError("TorvaDorManager::CloseWebView() - Error: UniWebView Plugin is not configured for b Spot. Make sure the plugin is installed, and that the \"USE_UNIWEBVIEW_FOR_TORVADOR_LOGIN\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
		}
	#endregion

	#region player tokens
		public void PlayToken(float amount, int tokenCount, TorvaDorRequestHandler<Token[]> tokensRequestHandler, string tokenGroup = null) {
			// Login is checked before the parameters, so a logged-out call with bad values reports
			// InvalidSessionId. Both amount and tokenCount must be positive: 0.25 with 2 is sent,
			// while 0.25 with 0 is rejected as InvalidRequest. Results arrive in
			// OnPlayTokenRequestCompleted.
			if ((int)loginStatus >= LOGIN_SUCCESSFUL_MIN_VALUE) {
				if (amount > 0 && tokenCount > 0) {
					string correlationCode = null;
					if (tokensRequestHandler != null) {
						correlationCode = tokensRequestCorrelationCache.CacheRequestHandler(tokensRequestHandler);
					}
					platformInterface.RequestToken(account.sessionKey, amount, tokenCount, correlationCode, tokenGroup);
				} else {
					DebugManager.LogError("TorvaDorManager::PlayToken() - received request to play tokens, but with invalid parameters");
					if (tokensRequestHandler != null) {
						tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidRequest, "Received request to play tokens, but with invalid parameters"));
					}
				}
			} else {
				DebugManager.LogError("TorvaDorManager::PlayToken() - received request to play tokens, but the user is not logged in");
				if (tokensRequestHandler != null) {
					tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidSessionId, "Received request to play tokens, but the user is not logged into b Spot"));
				}
			}
		}

		public void CancelToken(string tokenId, string description, TorvaDorRequestHandler<string[]> tokensRequestHandler) {
			// Both the id and the handler must be non-null. The request carries the account's
			// current session key, the local time and the action "cancel". A null id with a
			// handler reports InvalidRequest to that handler.
			if (tokenId != null && tokensRequestHandler != null) {
				string correlationCode = null;
				if (tokensRequestHandler != null) {
					correlationCode = tokensAdjustCorrelationCache.CacheRequestHandler(tokensRequestHandler);
				}
				platformInterface.CancelToken(account.sessionKey, description, tokenId, DateTime.Now, "cancel", correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::CancelToken() - received request to cancel a token, but the given token ID was null");
				if (tokensRequestHandler != null) {
					tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidRequest, "received request to cancel a token, but the given token ID was null"));
				}
			}
		}

		public void RevealToken(string tokenId, string description, TorvaDorRequestHandler<string[]> tokensRequestHandler) {
			// Same rules as CancelToken but with the action "reveal"; results are handled in
			// OnRevealTokenRequestCompleted.
			if (tokenId != null && tokensRequestHandler != null) {
				string correlationCode = null;
				if (tokensRequestHandler != null) {
					correlationCode = tokensAdjustCorrelationCache.CacheRequestHandler(tokensRequestHandler);
				}
				platformInterface.RevealToken(account.sessionKey, description, tokenId, DateTime.Now, "reveal", correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::RevealToken() - received request to reveal a token, but the given token ID was null");
				if (tokensRequestHandler != null) {
					tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidRequest, "received request to reveal a token, but the given token ID was null"));
				}
			}
		}

		public void CancelTokens(string[] tokenIds, string description, TorvaDorRequestHandler<string[]> tokensRequestHandler) {
			// Batch form of CancelToken: the id array and the handler must both be non-null, and
			// results arrive in OnCancelTokensRequestCompleted.
			if (tokenIds != null && tokensRequestHandler != null) {
				string correlationCode = null;
				if (tokensRequestHandler != null) {
					correlationCode = tokensAdjustCorrelationCache.CacheRequestHandler(tokensRequestHandler);
				}
				platformInterface.CancelTokens(account.sessionKey, description, tokenIds, DateTime.Now, correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::RevealToken() - received request to cancel tokens, but the given token ID list was null");
				if (tokensRequestHandler != null) {
					tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidRequest, "received request to cancel tokens, but the given token ID list was null"));
				}
			}
		}

		public void RevealTokens(Dictionary<string, string> tokensAndActions, string description, TorvaDorRequestHandler<string[]> tokensRequestHandler) {
			// The dictionary is passed to the platform as it is, along with the local time; both
			// it and the handler must be non-null.
			if (tokensAndActions != null && tokensRequestHandler != null) {
				string correlationCode = null;
				if (tokensRequestHandler != null) {
					correlationCode = tokensAdjustCorrelationCache.CacheRequestHandler(tokensRequestHandler);
				}
				platformInterface.RevealTokens(account.sessionKey, description, tokensAndActions, DateTime.Now, correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::RevealToken() - received request to reveal tokens, but the given token dictionary was null");
				if (tokensRequestHandler != null) {
					tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidRequest, "received request to reveal tokens, but the given token dictionary was null"));
				}
			}
		}
		
		public void UpdateCurrentTokenList(TorvaDorRequestHandler<Token[]> tokensRequestHandler) {
			// Results replace the whole token cache in OnGetCurrentTokenListRequestCompleted.
			// OnLoginStatusChanged calls this with a null handler after a successful login.
			if ((int)loginStatus >= LOGIN_SUCCESSFUL_MIN_VALUE) {
				string correlationCode = null;
				if (tokensRequestHandler != null) {
					correlationCode = tokensRequestCorrelationCache.CacheRequestHandler(tokensRequestHandler);
				}
				platformInterface.GetCurrentTokenList(account.sessionKey, correlationCode);
			} else {
				DebugManager.LogError("TorvaDorManager::UpdateCurrentTokenList() - received request to update tokens, but the user is not logged in");
				if (tokensRequestHandler != null) {
					tokensRequestHandler(null, new TorvaDorError(-1, TorvaDorError.ErrorType.InvalidSessionId, "Received request to update tokens, but the user is not logged into b Spot"));
				}
			}
		}
	#endregion

		void OnLoginStatusChanged(TorvaDorError error, bool loggedIn) {
			// A logout or failure clears the account and the token cache. It then sets
			// FailedOnConnection for a network error, Cancelled for a cancelled login, and
			// LoggedOut otherwise, including for a null error. A success acts only when not
			// already LoggedIn, so a repeated success report does not refetch tokens.
			if (!loggedIn) {
				account.ClearData();
				tokenCache.ClearTokenCache();
				if (error != null && error.errorType == TorvaDorError.ErrorType.NetworkError) {
					loginStatus = LoginStatus.FailedOnConnection;
				} else if (error != null && error.errorType == TorvaDorError.ErrorType.LoginCancelled) {
					loginStatus = LoginStatus.Cancelled;
				} else {
					loginStatus = LoginStatus.LoggedOut;
				}
				DebugManager.Log("TorvaDorManager::OnPlatformLoginStatusChanged - error: " + error);
			} else {
				if ((int)loginStatus < LOGIN_SUCCESSFUL_MIN_VALUE) {
					loginStatus = LoginStatus.LoggedIn;
					UpdateCurrentTokenList(null);
					DebugManager.Log("TorvaDorManager::OnPlatformLoginStatusChanged - Successful Login");
				}
			}
		}

		void OnAuthorizeLocationCompleted(string correlationCode, JSONObject jsonData, TorvaDorError error) {
			// The handler is called for both outcomes. A reply whose authorized field is false
			// becomes a LocationDeniedError, which the location failure mapping turns into
			// Unauthorized. Transport errors also go through HandleError.
			TorvaDorRequestHandler<bool> requestHandler = locationAuthorizeCorrelationCache.UncacheRequestHandler(correlationCode);
			if (error != null) {
				requestHandler(false, error);
				HandleError(error);
			} else {
				bool authorized = jsonData.GetField("authorized").b;
				if (!authorized) {
					error = new TorvaDorError(-1, TorvaDorError.ErrorType.LocationDeniedError, "Location not authorized.");
				}
				requestHandler(authorized, error);
			}
		}

		void OnAccountInformationUpdated(string correlationCode, JSONObject jsonData, TorvaDorError error) {
			// The existing account is updated in place, so the handler and
			// AccountInformationUpdated receive the same instance callers already hold. The
			// handler is called only when the cache returned one.
			TorvaDorRequestHandler<Account> requestHandler = accountRequestCorrelationCache.UncacheRequestHandler(correlationCode);
			if (error == null) {
				DebugManager.Log("TorvaDorManager::OnAccountInformationUpdate - no error!");
				account.UpdateFromJSON(jsonData);
				if (requestHandler != null) {
					requestHandler(account, null);
				}
				if (AccountInformationUpdated != null) {
					AccountInformationUpdated(account);
				}
			} else {
				DebugManager.Log("TorvaDorManager::OnAccountInformationUpdate - error: " + error.ToString());
				if (requestHandler != null) {
					requestHandler(null, error);
				}
				HandleError(error);
			}
		}

		void OnSessionInactive(Account account, TorvaDorError error) {
			// Logs the user out for InvalidSessionId, passes other errors to HandleError, and
			// ignores a null error.
			if (error != null) {
				if (error.errorType == TorvaDorError.ErrorType.InvalidSessionId) {
					Logout();
				} else {
					HandleError(error);
				}
			}
		}
		
		void OnPlayTokenRequestCompleted(string correlationCode, JSONObject jsonData, TorvaDorError error) {
			// Returned tokens are added to the cache and charged against the account balances
			// before the optional server refresh, so local balances change at once. The caller's
			// handler runs before PlayedNewTokens is raised.
			TorvaDorRequestHandler<Token[]> requestHandler = tokensRequestCorrelationCache.UncacheRequestHandler(correlationCode);
			if (error == null) {
				Token[] newTokens = tokenCache.AddTokens(jsonData);
				account.PayForPlayTokens(newTokens);
				
				if (autoUpdateAccountConfiguration.OnPlayToken) { 
					UpdateAccount(null);
				}
				if (requestHandler != null) {
					requestHandler(newTokens, null);
				}
				if (PlayedNewTokens != null) {
					PlayedNewTokens(newTokens);
				}
			} else {
				if (requestHandler != null) {
					requestHandler(null, error);
				}
				HandleError(error);
			}
		}
		
		void OnRevealTokensRequestCompleted(string correlationCode, JSONObject tokenIds, TorvaDorError error) {
			TorvaDorRequestHandler<string[]> requestHandler = tokensAdjustCorrelationCache.UncacheRequestHandler(correlationCode);

			if (error == null) {
				string[] removedTokenIds = tokenCache.RemoveTokens(tokenIds);
				// The account refresh here runs only when a caller handler was found, not on every
				// success.
				if (requestHandler != null) {
					requestHandler(removedTokenIds, null);
					if (autoUpdateAccountConfiguration.OnRevealToken) {
						UpdateAccount(null);
					}
				}
			} else {
				if (requestHandler != null) {
					requestHandler(null, error);
				}
				HandleError(error);
			}
		}
		
		void OnRevealTokenRequestCompleted(string correlationCode, JSONObject tokenId, TorvaDorError error) {
			// Single-token variant: the same removal and refresh rules apply as in
			// OnRevealTokensRequestCompleted.
			TorvaDorRequestHandler<string[]> requestHandler = tokensAdjustCorrelationCache.UncacheRequestHandler(correlationCode);
			
			if (error == null) {
				string[] removedTokenIds = tokenCache.RemoveTokens(tokenId);
				if (requestHandler != null) {
					requestHandler(removedTokenIds, null);
					if (autoUpdateAccountConfiguration.OnRevealToken) {
						UpdateAccount(null);
					}
				}
			} else {
				if (requestHandler != null) {
					requestHandler(null, error);
				}
				HandleError(error);
			}
		}
		
		void OnCancelTokensRequestCompleted(string correlationCode, JSONObject tokenIds, TorvaDorError error) {
			TorvaDorRequestHandler<string[]> requestHandler = tokensAdjustCorrelationCache.UncacheRequestHandler(correlationCode);
			
			if (error == null) {
				string[] removedTokenIds = tokenCache.RemoveTokens(tokenIds);
				// Uses OnCancelToken rather than OnRevealToken to decide on the refresh. Like the
				// reveal callbacks, it refreshes only when a handler was found.
				if (requestHandler != null) {
					requestHandler(removedTokenIds, null);
					if (autoUpdateAccountConfiguration.OnCancelToken) {
						UpdateAccount(null);
					}
				}
			} else {
				if (requestHandler != null) {
					requestHandler(null, error);
				}
				HandleError(error);
			}
		}
		
		void OnGetCurrentTokenListRequestCompleted(string correlationCode, JSONObject jsonData, TorvaDorError error) {
			TorvaDorRequestHandler<Token[]> requestHandler = tokensRequestCorrelationCache.UncacheRequestHandler(correlationCode);
			if (error == null) {
				// The cache is cleared before adding, so the server's list replaces the local
				// tokens instead of merging with them.
				tokenCache.ClearTokenCache();
				Token[] tokensInCache = tokenCache.AddTokens(jsonData);

				if (requestHandler != null) {
					requestHandler(tokensInCache, null);
				}
				if (TokenListUpdated != null) {
					TokenListUpdated(tokensInCache);
				}
			} else {
				if (requestHandler != null) {
					requestHandler(null, error);
				}
				HandleError(error);
			}
		}
		
		void OnWebViewLoading( bool loading) {
			// Forwards the web view listener's loading state to WebViewLoading subscribers.
			if (WebViewLoading != null) {
				WebViewLoading(loading);
			}
		}
		
		void OnWebViewDisplayed(bool display) {
			if (WebViewDisplayed != null) {
				WebViewDisplayed(display);
			}
		}

		#region display panels
		public void DisplayWageringPanel(string tokenGroup = null) {
			// Panels are created in Start, so calls made earlier do nothing. A null tokenGroup
			// clears any group left from an earlier call.
			if (wageringPanel != null) {
				wageringPanel.tokenGroup = tokenGroup;
				wageringPanel.Display(true);
			}
		}
		
		public void DisplayLoginPanel() {
			if (loginPanel != null) {
				loginPanel.Display(true);
			}
		}
		
		public void ShowLocationLockPanel() {
			// Built on first use and reused afterwards. Its canvas sits at sortingOrder plus 3,
			// which is 1003 with the defaults, above the wagering panel at 1001.
			if (locationLockPanel == null) {
				GameObject go = (GameObject)Instantiate(Resources.Load(LOCATION_LOCKED_PANEL_RESOURCE));
				go.transform.SetParent(transform);
				locationLockPanel = go.GetComponent<LocationLockedPanel>();
				locationLockPanel.canvas.sortingOrder = guiConfiguration.sortingOrder + TorvaDorGUIConfiguration.SORTING_ORDER_OFFSET_LOCATION_LOCK_PANEL;
			}
			locationLockPanel.ShowPanel();
		}
		#endregion

		/// <summary>
		/// Only NetworkError has an effect: it raises NetworkErrorEvent and, while not LoggedIn,
		/// sets FailedOnConnection; a logged-in user stays LoggedIn. Every other listed type, and
		/// any type not listed, is ignored.
		/// </summary>
		private void HandleError(TorvaDorError error) {
			switch(error.errorType) {
				case TorvaDorError.ErrorType.NetworkError:
					if (NetworkErrorEvent != null) {
						NetworkErrorEvent(error);
					}
					if ((int)loginStatus < LOGIN_SUCCESSFUL_MIN_VALUE) {
						loginStatus = LoginStatus.FailedOnConnection;
					}
					break;
				case TorvaDorError.ErrorType.InvalidRequest:
					break;
				case TorvaDorError.ErrorType.InvalidSessionId:
					break;
				case TorvaDorError.ErrorType.JsonParsingError:
					break;
				case TorvaDorError.ErrorType.LocationDeniedError:
					break;
				case TorvaDorError.ErrorType.LocationServicesDisabledError:
					break;
				case TorvaDorError.ErrorType.LoginCancelled:
					break;
				case TorvaDorError.ErrorType.RestException:
					break;
				case TorvaDorError.ErrorType.ServiceTicketNotAuthorized:
					break;
				case TorvaDorError.ErrorType.UnexpectedServerResponse:
					break;
			}
		}

	}
}
