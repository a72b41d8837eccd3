/*
 * MonoBehaviour base for each platform layer, defining the account, token and location operations
 * and the events that report their results. InitializeOnAwake creates and configures the location
 * service of type L, then InitializeOnStart forwards to it, so the two must run in that order.
 * Derived classes start an operation through one of the abstract methods and finish it through the
 * matching protected Raise method, which passes the correlation code, the response JSON and an
 * error to subscribers. Each Raise method checks for subscribers first, since an event with none
 * is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using torvaDor.Data;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using torvaDor.Interfaces.LocationServices;

namespace torvaDor.Interfaces
{
    /// <summary>
    /// The new() constraint is what lets InitializeOnAwake build L without knowing the concrete
    /// class.
    /// </summary>
    public abstract class TorvaDorPlatformSpecificInterface<L> : MonoBehaviour
        where L : TorvaDorLocationServicesInterface, new()
    {
        /// <summary>
        /// Null until InitializeOnAwake runs.
        /// </summary>
        public L locationServices { get; protected set; }
        /// <summary>
        /// Stored after the location service has received the same configuration.
        /// </summary>
        protected Configuration configuration;
        
        // TorvaDorPlatformSpecificInterface Events
        public event Action<TorvaDorError, bool> LoginStatusChanged;
        /// <summary>
        /// Arguments are the correlation code, the response JSON and an error; HTTPBasedInterface
        /// sends a null response with a NetworkError.
        /// </summary>
        public event Action<string, JSONObject, TorvaDorError> AuthorizeLocationFinished;
        public event Action<string, JSONObject, TorvaDorError> UpdateAccountRequestFinished;
        public event Action<string, JSONObject, TorvaDorError> PlayTokenRequestFinished;
        public event Action<string, JSONObject, TorvaDorError> CurrentTokenListRequestFinished;
        public event Action<string, JSONObject, TorvaDorError> RevealTokenRequestFinished;
        public event Action<string, JSONObject, TorvaDorError> RevealTokensRequestFinished;
        public event Action<string, JSONObject, TorvaDorError> CancelTokensRequestFinished;
        /// <summary>
        /// Carries token JSON alone, with no correlation code or error, unlike the request events.
        /// </summary>
        public event Action<JSONObject> UpdateTokenCacheEvent;
        public event Action<bool> WebViewDisplayed;
        public event Action<bool> WebViewLoading;
        public event Action<TorvaDorError> ErrorEvent;
        
        public virtual void InitializeOnAwake(Configuration configuration)
        {
            // Needs L's parameterless constructor; the instance is created and set up before
            // this.configuration is assigned, so it sees only the argument.
            locationServices = new L();
            locationServices.InitializeOnAwake(configuration);
            this.configuration = configuration;
        }

        /// <summary>
        /// Throws NullReferenceException if called before InitializeOnAwake, since locationServices
        /// is still null.
        /// </summary>
        public virtual void InitializeOnStart() {
             locationServices.InitializeOnStart();
        }

        // Public Interface -- Specific platform implementations should be provided by derived classes
        public abstract void Login();
        public abstract void Logout(string sessionKey);
        public abstract void ViewProfile();
        /// <summary>
        /// HTTPBasedInterface leaves this abstract, so each of its concrete subclasses provides it.
        /// </summary>
        public abstract void ViewHomepage();
        public abstract void AuthorizeLocation(string correlationCode);
        public abstract void RequestAccountUpdate(string sessionKey, string correlationCode);
        public abstract void RequestToken (string sessionKey, float amount, int tokenCount, string correlationCode, string tokenGroup);
        public abstract void CancelToken (string sessionKey, string description, string tokenId, DateTime occurredAt, string action, string correlationCode);
        /// <summary>
        /// Takes plain ids while RevealTokens takes an id-to-action map, matching the inputs of the
        /// two CreateTokenIdList helpers.
        /// </summary>
        public abstract void CancelTokens (string sessionKey, string description, string[] tokenIds, DateTime occurredAt, string correlationCode);
        public abstract void RevealToken (string sessionKey, string description, string tokenId, DateTime occurredAt, string action, string correlationCode);
        public abstract void RevealTokens (string sessionKey, string description, Dictionary<string, string> tokensAndActions, DateTime occurredAt, string correlationCode);
        public abstract void GetCurrentTokenList (string sessionKey, string correlationCode);
        
        /// <summary>
        /// Raises the login status changed event.
        /// </summary>
        /// <param name="error">Error.</param> 
        protected void RaiseLoginStatusChangedEvent(TorvaDorError error, bool loggedIn)
        {
            // The null check skips the call when nobody subscribes; an event with no handlers is
            // null and invoking it would throw.
            if(LoginStatusChanged != null)
                LoginStatusChanged(error, loggedIn);
        }

        protected void RaiseAuthorizeLocationFinishedEvent(string correlationCode, JSONObject jsonResponse, TorvaDorError error)
        {
            // Logs every raise, unlike the other Raise methods.
            DebugManager.Log("TorvaDorPlatformSpecificInterface::RaiseAuthorizeLocationFinishedEvent");
            if (AuthorizeLocationFinished != null)
                AuthorizeLocationFinished(correlationCode, jsonResponse, error);
        }

        protected void RaiseUpdateAccountRequestFinishedEvent (string correlationCode, JSONObject jsonAccount, TorvaDorError error)
        {
            if (UpdateAccountRequestFinished != null)
                UpdateAccountRequestFinished (correlationCode, jsonAccount, error);
        }

        protected void RaisePlayTokenRequestFinishedEvent (string correlationCode, JSONObject jsonTokens, TorvaDorError error)
        {
            if (PlayTokenRequestFinished != null)
                PlayTokenRequestFinished (correlationCode, jsonTokens, error);
        }

        protected void RaiseRevealTokenRequestFinishedEvent (string correlationCode, JSONObject jsonResponse, TorvaDorError error)
        {
            if (RevealTokenRequestFinished != null)
                RevealTokenRequestFinished (correlationCode, jsonResponse, error);
        }

        protected void RaiseRevealTokensRequestFinishedEvent (string correlationCode, JSONObject jsonResponse, TorvaDorError error)
        {
            if (RevealTokensRequestFinished != null)
                RevealTokensRequestFinished (correlationCode, jsonResponse, error);
        }

        protected void RaiseCancelTokensRequestFinishedEvent (string correlationCode, JSONObject jsonResponse, TorvaDorError error)
        {
            if (CancelTokensRequestFinished != null)
                CancelTokensRequestFinished (correlationCode, jsonResponse, error);
        }
        
        /// <summary>
        /// Forwards token JSON to cache subscribers; no correlation code or error is involved.
        /// </summary>
        protected void RaiseUpdateTokenCacheEvent (JSONObject jsonData)
        {
            if (UpdateTokenCacheEvent != null)
                UpdateTokenCacheEvent (jsonData);
        }

        protected void RaiseGetCurrentTokenListRequestFinishedEvent(string correlationCode, JSONObject jsonTokens, TorvaDorError error)
        {
            if (CurrentTokenListRequestFinished != null)
                CurrentTokenListRequestFinished(correlationCode, jsonTokens, error);
        }

        protected void RaiseWebViewDisplayedEvent(bool displayingWebView)
        {
            if (WebViewDisplayed != null)
                WebViewDisplayed(displayingWebView);
        }

        protected void RaiseWebViewLoadingEvent(bool isLoading)
        {
            if (WebViewLoading != null)
                WebViewLoading(isLoading);
        }

        /// <summary>
        /// Same null-check pattern; the error is passed on as given.
        /// </summary>
        protected void RaiseErrorEvent(TorvaDorError error)
        {
            if (ErrorEvent != null) {
                ErrorEvent (error);
            }
        }
        
        /// <summary>
        /// Empty by default, so calling it on a platform without a web view has no effect; derived
        /// classes may override it.
        /// </summary>
        public virtual void CloseWebView()
        {
            
        }
    }
}
