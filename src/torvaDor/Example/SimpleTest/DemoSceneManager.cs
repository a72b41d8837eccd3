/*
 * Drives a demo scene for the wagering manager. Button handlers forward user actions to
 * TorvaDorManager.Instance, and handlers for its login, token-list, played-token and location
 * events switch between the login, loading and gameplay panels and open modal messages. Event
 * subscriptions are added in OnEnable and removed in OnDisable, so the handlers run only while
 * this component is enabled. Token results go to the gameplay panel, which adds, replaces or
 * removes entries. SetPanelsToStartingState returns the scene to showing only the login panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

using torvaDor.Data;
using torvaDor.Example.SimpleTest.GUI;
using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest {
	public class DemoSceneManager : PersistentSingleton<DemoSceneManager> {
		
		/// <summary>
		/// Shown by OnLearnMoreAboutWageringButtonClicked in a modal with no return handler.
		/// </summary>
		private const string ABOUT_WAGERING_TEXT = "\"Automatic Wager\" can be enabled or disabled in the TorvaDorManager Configuration Settings." +
													"\n\n" +
													"When enabled, wager tokens are reserved from the server immediately after the user submits the b Spot Wagering Panel. " +
													"This is useful when the game is designed to jump immediately into gameplay after the Wager Panel is submitted." +
													"\n\n" +
													"When disabled, wager tokens are not immediately reserved after the user submits the b Spot Wager Panel. Instead, another call " +
													"must be made to the TorvaDorManager to start the token reservation. This is useful when the game is designed to have additional " +
													"steps between the wager and gameplay. The tokens should not be reserved until the user commits to playing.";

		/// <summary>
		/// {1:C2} and {2:C2} format as currency with two decimals in the current culture.
		/// </summary>
		private const string PREVIOUS_TOKENS_MESSAGE_FORMAT = "We found {0} previously reserved tokens, worth a wager value of {1:C2}, with associated winnings of {2:C2}!";
		private const string REVEALED_TOKENS_FORMAT = "Congratulations!\n\n{0} tokens were revealed, worth a wager value of {1:C2}, with associated winnings of {1:C2}!";
		public Canvas guiCanvas;
		public DemoPanelCache panels;
		
		/// <summary>
		/// Resets the panels first. When the configuration requires location authorization and the
		/// location status, compared as an integer, is below LOCATION_AUTHORIZED_MIN_VALUE, it
		/// shows a loading panel that OnLocationStatusChanged hides once a settled status arrives.
		/// </summary>
		private void Start () {
			SetPanelsToStartingState();
			if(TorvaDorManager.Instance.currentConfiguration.locationCheck.requireAuthorizationToPlay) {
				if((int)TorvaDorManager.Instance.locationStatus < TorvaDorManager.Instance.LOCATION_AUTHORIZED_MIN_VALUE) {
					ShowLoadingPanel("Authorizing Location");
				}
			}
		}
		
		private void OnEnable() {
			TorvaDorManager.Instance.LoginStatusChanged += OnLoginStatusChanged;
			TorvaDorManager.Instance.TokenListUpdated += OnUpdateCurrentTokenList;
			TorvaDorManager.Instance.PlayedNewTokens += OnPlayedNewTokens;
			TorvaDorManager.Instance.LocationStatusChanged += OnLocationStatusChanged;
		}
		
		/// <summary>
		/// Unsubscribes only when the manager instance is non-null. Each removal mirrors an
		/// addition in OnEnable, so no handler stays attached after this object is disabled.
		/// </summary>
		private void OnDisable() {
			TorvaDorManager mg = TorvaDorManager.Instance;
			if(mg != null) {
				TorvaDorManager.Instance.LoginStatusChanged -= OnLoginStatusChanged;
				TorvaDorManager.Instance.TokenListUpdated -= OnUpdateCurrentTokenList;
				TorvaDorManager.Instance.PlayedNewTokens -= OnPlayedNewTokens;
				TorvaDorManager.Instance.LocationStatusChanged -= OnLocationStatusChanged;
			}
		}
		
		/// <summary>
		/// Shows loading and hides the login panel before calling Login, so the login button is
		/// inactive while the request runs.
		/// </summary>
		public void OnLoginButtonClicked() {
			panels.loading.gameObject.SetActive(true);
			panels.loading.StartLoadingPanel("Logging In To b Spot");
			panels.login.gameObject.SetActive(false);	
			
			TorvaDorManager.Instance.Login();
		}

		public void OnDisplayLoginPanel() {
			TorvaDorManager.Instance.DisplayLoginPanel();
		}
		
		public void OnLogoutButtonClicked() {
			TorvaDorManager.Instance.Logout();
		}

		public void OnUpdateAccountButtonClicked() {
			TorvaDorManager.Instance.UpdateAccount(OnAccountUpdate);
		}
		
		public void OnLearnMoreAboutWageringButtonClicked() {
			ShowModal(ABOUT_WAGERING_TEXT, null);
		}
		
		public void OnShowWageringPanelButtonClicked(string tokenGroup) {
			TorvaDorManager.Instance.DisplayWageringPanel(tokenGroup);
		}
		
		public void OnPlaceWagerButtonClicked(string tokenGroup) {
			// Plays the manager's current upcomingWager. The result, or an error, arrives in
			// OnPlayTokensFinished.
			TorvaDorManager.Instance.PlayToken(TorvaDorManager.Instance.upcomingWager, 1, OnPlayTokensFinished, tokenGroup);
		}

		public void OnRevealAllTokensButtonClicked() {
			// Dictionary.Add throws if two cached tokens share an id. An empty cache still passes
			// an empty map to RevealTokens.
			Dictionary<string, string> tokenActions = new Dictionary<string, string>();
			foreach(Token token in TorvaDorManager.Instance.tokenCache.tokenList) {
				tokenActions.Add(token.id, torvaDor.Configuration.TOKEN_ACTION_REVEAL);
			}
			TorvaDorManager.Instance.RevealTokens(tokenActions, "Test GUI Reveal All Tokens button pressed", OnBulkRemoveTokenActionFinished);
		}
		
		public void OnCancelAllTokensButtonClicked() {
			List<string> tokenIds = new List<string>();
			foreach(Token token in TorvaDorManager.Instance.tokenCache.tokenList) {
				tokenIds.Add(token.id);
			}
			TorvaDorManager.Instance.CancelTokens(tokenIds.ToArray(), "Test GUI Cancel All Tokens button pressed", OnBulkRemoveTokenActionFinished);
		}
		
		/// <summary>
		/// Every failure status and LoggedOut opens a modal whose return handler resets the panels,
		/// and the panels are also reset immediately. LoggedIn hides loading and shows gameplay.
		/// Statuses not listed only hide loading and reset the panels.
		/// </summary>
		private void OnLoginStatusChanged(TorvaDorManager.LoginStatus loginStatus) {
			Debug.Log("DemoSceneManager::OnLoginStatusChanged - login status = " + loginStatus);
			switch(loginStatus) {
			case TorvaDorManager.LoginStatus.LoggingIn:
				ShowLoadingPanel("Logging In");
				break;
			case TorvaDorManager.LoginStatus.LoggedIn:
				HideLoadingPanel();
				ShowGameplayPanel();
				break;
			case TorvaDorManager.LoginStatus.FailedOnConnection:
				ShowModal("Lost connection to b Spot servers.", SetPanelsToStartingState);
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			case TorvaDorManager.LoginStatus.Cancelled:
				ShowModal("Login Cancelled by User.", SetPanelsToStartingState);
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			case TorvaDorManager.LoginStatus.FailedForUnknownReason:
				ShowModal("Login Failed. Not sure why.", SetPanelsToStartingState);
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			case TorvaDorManager.LoginStatus.FailedOnLocationAuthorization:
				ShowModal("Login Failed. Location not authorized.", SetPanelsToStartingState);
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			case TorvaDorManager.LoginStatus.FailedOnLogin:
				ShowModal("Login Failed from within torvaDor CAS.", SetPanelsToStartingState);
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			case TorvaDorManager.LoginStatus.LoggedOut:
				ShowModal("User is now logged out.", SetPanelsToStartingState);
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			default:
				HideLoadingPanel();
				SetPanelsToStartingState();
				break;
			}
		}
		
		private void OnAccountUpdate(Account account, TorvaDorError error) {
			if(error != null) {
				ShowModal(error.errorDescription, null);
			}
		}
		
		/// <summary>
		/// Sums denomination and value across the tokens. For example, denominations 1.00 and 2.50
		/// with values 0 and 5 give "We found 2 ... $3.50 ... $5.00" under en-US. An empty array
		/// shows nothing and leaves the gameplay list unchanged.
		/// </summary>
		private void OnUpdateCurrentTokenList(Token[] tokens) {
			Debug.Log("DemoSceneManager::OnUpdateCurrentTokenList - token count:" + tokens.Length);
			if(tokens.Length > 0) {
				float totalDenomination = 0;
				float totalValue = 0;
				for(int i = 0; i < tokens.Length; i++) {
					totalDenomination += tokens[i].denomination;
					totalValue += tokens[i].value;
				}
				string tokenText = string.Format(PREVIOUS_TOKENS_MESSAGE_FORMAT, tokens.Length, totalDenomination, totalValue);
				ShowModal(tokenText, null);
				
				panels.gameplay.SetTokenList(tokens);
			}
		}
		
		/// <summary>
		/// Only single-step mode adds tokens here. The two-step place-wager button adds its tokens
		/// in OnPlayTokensFinished instead.
		/// </summary>
		private void OnPlayedNewTokens(Token[] tokens) {
			if(TorvaDorManager.Instance.guiConfiguration.wagerPanel.singleStepWagering) {
				panels.gameplay.AddTokens(tokens);
			}
		}
		
		private void OnPlayTokensFinished(Token[] tokens, TorvaDorError error) {
			if(error == null) {
				panels.gameplay.AddTokens(tokens);
			} else {
				ShowModal(error.errorDescription, null);
			}
		}
		
		/// <summary>
		/// An id list and an error can arrive together, so two modals may open, with the removal
		/// notice first. One id gets singular wording.
		/// </summary>
		public void OnBulkRemoveTokenActionFinished(string[] tokenIds, TorvaDorError error) {
			Debug.Log("DemoSceneManager::OnBulkRemoveTokenActionFinished - token count:" + tokenIds.Length);
			if(tokenIds.Length > 0) {
				if(tokenIds.Length == 1) {
					ShowModal("Removing 1 token from Test GUI", null);
				} else {
					ShowModal(string.Format("Removing {0} tokens from Test GUI", tokenIds.Length), null);
				}
			
				panels.gameplay.RemoveTokens(tokenIds);
			}
			if(error != null) {
				ShowModal(error.errorDescription, null);
			}
		}
		
		/// <summary>
		/// The first switch picks a message for failure statuses only. The second switch hides
		/// loading on every settled status, including Bypassed and Authorized, and leaves it
		/// showing for Unchecked and the two waiting states.
		/// </summary>
		public void OnLocationStatusChanged(TorvaDorManager.LocationStatus locationStatus) {
			Debug.Log("DemoSceneManager::OnLocationStatusChanged - locationStatus = " + locationStatus);
			switch(locationStatus) {
			case TorvaDorManager.LocationStatus.DisabledByUser:
				ShowModal("Location Services seem to be disabled on your device. Please allow this application to access location services. Restart app to try again.", null);
				break;
			case TorvaDorManager.LocationStatus.LocationServicesError:
				ShowModal("Timed out while trying to access GPS. Please make sure you are on a GPS enabled device and that the application has access to location services. Restart app to try again.", null);
				break;
			case TorvaDorManager.LocationStatus.Unauthorized:
				ShowModal("Your location is not authorized to play.", null);
				break;
			case TorvaDorManager.LocationStatus.NetworkError:
				ShowModal("Could not authorize location with server. Please check your internet connection and try again.", null);
				break;
			case TorvaDorManager.LocationStatus.Error:
				ShowModal("Location authorization failed. Not sure why.", null);
				break;
			default:
				break;
			}
			switch(locationStatus) {
			case TorvaDorManager.LocationStatus.Error:
			case TorvaDorManager.LocationStatus.NetworkError:
			case TorvaDorManager.LocationStatus.LocationServicesError:
			case TorvaDorManager.LocationStatus.DisabledByUser:
			case TorvaDorManager.LocationStatus.Unauthorized:
			case TorvaDorManager.LocationStatus.Bypassed:
			case TorvaDorManager.LocationStatus.Authorized:
				HideLoadingPanel();
				break;
			case TorvaDorManager.LocationStatus.Unchecked:
			case TorvaDorManager.LocationStatus.WaitingOnLocationServices:
			case TorvaDorManager.LocationStatus.WaitingOnLocationAuthorization:
				break;
			}
		}
		
		private void SetPanelsToStartingState() {
			panels.login.gameObject.SetActive(true);
			panels.loading.gameObject.SetActive(false);
			panels.gameplay.gameObject.SetActive(false);
		}
		
		private void ShowModal(string message, System.Action ReturnHandler) {
			// Each call instantiates a new copy of the prefab, so several messages can be open at
			// once. The return handler is passed straight to the modal.
			ModalPanel modalPanel = Instantiate(panels.modalPanelPrefab);
			modalPanel.ShowModal(message, ReturnHandler);
		}
		
		private void ShowLoadingPanel(string loadingMessage) {
			panels.loading.gameObject.SetActive(true);
			panels.loading.StartLoadingPanel(loadingMessage);
		}
		
		/// <summary>
		/// Stops the panel before deactivating its object, reversing the steps of ShowLoadingPanel.
		/// </summary>
		private void HideLoadingPanel() {
			panels.loading.StopLoadingPanel();
			panels.loading.gameObject.SetActive(false);
		}
		
		private void ShowGameplayPanel() {
			panels.gameplay.gameObject.SetActive(true);
		}
	}
	
	[System.Serializable]
	public class DemoPanelCache {
		public ModalPanel modalPanelPrefab;
		public LoginPanel login;
		public LoadingPanel loading;
		public GameplayPanel gameplay;
	}
}
