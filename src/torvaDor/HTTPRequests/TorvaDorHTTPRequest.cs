/*
 * Shared base for backend requests that stores the parsed response, its correlation code and any
 * error. ProcessServerResponseText is the single entry point for a response, and the shown
 * subclasses call it before reading their own fields.
 */
using System;
using UnityEngine;
using torvaDor.Utilities;

namespace torvaDor.HTTPRequests
{
    public abstract class TorvaDorHTTPRequest
    {
        public JSONObject jsonResponse { get; protected set; }
        public TorvaDorError error { get; protected set; }
        public string correlationCode { get; protected set; }

        protected string requestUrl;
        protected JSONObject requestPayload;

        protected Action<TorvaDorHTTPRequest> requestFinishedHandler;

        public virtual void ProcessServerResponseText (string correlationCode, JSONObject responseText)
        {

            // The passed code wins unless it is empty or the literal "undefined"; otherwise the
            // response's own correlationCode field is used, and with neither the previous value
            // stays.
            if (!string.IsNullOrEmpty (correlationCode) && correlationCode != "undefined") {
                this.correlationCode = correlationCode;
            } else if (responseText.HasField ("correlationCode")) {
                this.correlationCode = responseText.GetField ("correlationCode").str;
            }

            // A server error payload takes priority, so ServerResponseIsValid is consulted only
            // when there is none.
            if (TorvaDorError.DataIsValid (responseText))
            {
                error = new TorvaDorError(responseText);
            }
            else if (!ServerResponseIsValid(responseText))
            {
                error = new TorvaDorError(-1, TorvaDorError.ErrorType.UnexpectedServerResponse, "Unable to parse server response");
            }

            // The response is kept even when an error was recorded, so callers can still inspect
            // it.
            jsonResponse = responseText;
        }

        /// <summary>
        /// Accepts every response by default; an override returning false turns an error-free
        /// response into an UnexpectedServerResponse error.
        /// </summary>
        public virtual bool ServerResponseIsValid(JSONObject jsonData)
        {
            return true;
        }
    }
}
