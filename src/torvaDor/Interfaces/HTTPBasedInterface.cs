/*
 * Stands in for the HTTP platform layer when the HTTP plugin is not set up: each operation it
 * overrides logs an error telling the developer to install BestHTTP and declare the
 * TORVADOR_BESTHTTP scripting define. Only Login and AuthorizeLocation also raise their completion
 * events, carrying an error, so their subscribers still get a callback. The remaining requests end
 * after logging and raise no finished event. ViewHomepage stays abstract, so a concrete platform
 * class must supply it.
 */
using System;
using System.Collections.Generic;
using torvaDor.Data;
using torvaDor.HTTPRequests;
using torvaDor.Interfaces.LocationServices;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;
using UnityEngine;


namespace torvaDor.Interfaces
{
    /// <summary>
    /// L is passed to the base, which constructs it with new() in InitializeOnAwake; the constraint
    /// lets any location service subclass with a parameterless constructor be plugged in.
    /// </summary>
    public abstract class HTTPBasedInterface<L> : TorvaDorPlatformSpecificInterface<L>
        where L : TorvaDorLocationServicesInterface, new()
    {
        /// <summary>
        /// Reports the login as failed rather than leaving listeners waiting: LoginStatusChanged
        /// fires with a LoginCancelled error and loggedIn false.
        /// </summary>
        public override void Login()
        {
            DebugManager.LogError(
                "HTTPBasedInterface::Login() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
            // Error code -1 and the same instruction text as the log line reach subscribers.
            RaiseLoginStatusChangedEvent(new TorvaDorError(-1, TorvaDorError.ErrorType.LoginCancelled, "BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\""), false);
        }

        /// <summary>
        /// Only logs; the session key is ignored and the base declares no logout event.
        /// </summary>
        public override void Logout(string sessionKey)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::Logout() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Only logs; nothing is opened.
        /// </summary>
        public override void ViewProfile()
        {
            DebugManager.LogError(
                "HTTPBasedInterface::ViewProfile() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Finishes the location check with an error and hands the caller's correlationCode back,
        /// so the finished event can be matched to its request.
        /// </summary>
        public override void AuthorizeLocation(string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::AuthorizeLocation() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
            // Typed as NetworkError, unlike Login's LoginCancelled.
            TorvaDorError error = new TorvaDorError(-1, TorvaDorError.ErrorType.NetworkError, "BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
            // The response JSON is null; subscribers must read the error instead.
            RaiseAuthorizeLocationFinishedEvent(correlationCode, null, error);
        }

        /// <summary>
        /// Only logs; UpdateAccountRequestFinished is not raised, so nothing waiting on it is
        /// notified.
        /// </summary>
        public override void RequestAccountUpdate(string sessionKey, string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::RequestAccountUpdate() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Only logs; amount, tokenCount and tokenGroup are ignored and PlayTokenRequestFinished
        /// does not fire.
        /// </summary>
        public override void RequestToken(string sessionKey, float amount, int tokenCount, string correlationCode,
            string tokenGroup)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::RequestToken() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Only logs; no cancel event fires for this single-token call.
        /// </summary>
        public override void CancelToken(string sessionKey, string description, string tokenId, DateTime occurredAt, string action, string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::CancelToken() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Only logs; CancelTokensRequestFinished does not fire.
        /// </summary>
        public override void CancelTokens(string sessionKey, string description, string[] tokenIds, DateTime occurredAt, string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::CancelTokens() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");        
        }

        /// <summary>
        /// Only logs; RevealTokenRequestFinished does not fire.
        /// </summary>
        public override void RevealToken (string sessionKey, string description, string tokenId, DateTime occurredAt, string action, string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::RevealToken() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Only logs; tokensAndActions is not read and RevealTokensRequestFinished does not fire.
        /// </summary>
        public override void RevealTokens (string sessionKey, string description, Dictionary<string, string> tokensAndActions, DateTime occurredAt, string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::RevealTokens() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");
        }

        /// <summary>
        /// Only logs; CurrentTokenListRequestFinished does not fire.
        /// </summary>
        public override void GetCurrentTokenList(string sessionKey, string correlationCode)
        {
            DebugManager.LogError(
                "HTTPBasedInterface::GetCurrentTokenList() - Error: BestHTTP Plugin is not configured for torvaDor. Make sure the plugin is installed, and that the \"TORVADOR_BESTHTTP\" Preprocessor Define Symbol has been declared in \"Player Settings -> Other Settings -> Scripting Define Symbols\"");   
        }
    }
}
