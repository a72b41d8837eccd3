/*
 * Pairs asynchronous requests with their handlers. CacheRequestHandler stores a handler under a
 * fresh GUID string and returns that string as the correlation code to send with the request.
 * UncacheRequestHandler later returns and removes the handler, so each handler can be retrieved at
 * most once.
 */
using System;
using System.Collections.Generic;

using torvaDor.Utilities.Debugging;

namespace torvaDor
{
    public class RequestCorrelationCache<T>
    {
        private Dictionary<string, TorvaDorRequestHandler<T>> handlerDictionary = new Dictionary<string, TorvaDorRequestHandler<T>>();

        public RequestCorrelationCache()
        {

        }

        public string CacheRequestHandler(TorvaDorRequestHandler<T> handler)
        {
            String correlationCode = Guid.NewGuid().ToString();
            DebugManager.Log("RequestCorrelationCache::CacheRequestHandler - Generated GUID: " + correlationCode);
            handlerDictionary[correlationCode] = handler;

            return correlationCode;
        }

        public TorvaDorRequestHandler<T> UncacheRequestHandler(String correlationCode)
        {
            TorvaDorRequestHandler<T> ret = null;

            // Null or empty codes are logged. Those codes and unknown ones all return null, so
            // callers must check before invoking the result.
            if (String.IsNullOrEmpty(correlationCode))
            {
                DebugManager.Log("RequestCorrelationCache::UncacheRequestHandler - correlationCode is null or empty");
            }

            if (!String.IsNullOrEmpty(correlationCode) &&
                handlerDictionary.ContainsKey(correlationCode))
            {
                ret = handlerDictionary[correlationCode];
                handlerDictionary.Remove(correlationCode);
            }

            return ret;
        }
    }
}
