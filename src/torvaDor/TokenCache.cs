/*
 * Keeps the client's tokens in a list and in a dictionary keyed by id, with running totals of
 * denomination and value. AddTokens and RemoveTokens read server JSON, update both collections and
 * adjust the totals token by token; ClearTokenCache empties everything. Token objects are
 * ScriptableObject instances reused through a bounded pool of cleared objects, filled by
 * ReturnToPool and drained by GetEmptyTokenObject.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using torvaDor.Utilities.Debugging;

using torvaDor.Data;

namespace torvaDor
{
    public class TokenCache
    {
        /// <summary>
        /// JSON keys for the array of token objects and for the id field read from each token.
        /// </summary>
        private const string JSON_KEY_TOKEN_LIST = "tokens";
        private const string JSON_KEY_TOKEN_ID = "id";


        [SerializeField]
        public List<Token> tokenList;

        private List<Token> emptyTokenPool;


        /// <summary>
        /// The largest number of cleared tokens kept for reuse; tokens beyond this limit are not
        /// pooled.
        /// </summary>
        public int emptyTokenPoolSizeLimit = 10;

        /// <summary>
        /// Kept in step with tokenDictionary by adding amounts on insert and subtracting them on
        /// update and removal.
        /// </summary>
        public float totalDenomination { get; private set; }
        public float totalValue { get; private set; }

        public Dictionary<String, Token> tokenDictionary
        {
            get;
            private set;
        }


        public TokenCache()
        {
            tokenDictionary = new Dictionary<string, Token>();
            tokenList = new List<Token>();
            emptyTokenPool = new List<Token>();
        }


        public Token[] AddTokens(Utilities.JSONObject jsonData)
        {
            if (!jsonData.HasField(JSON_KEY_TOKEN_LIST))
            {
                DebugManager.LogError("TokenCache::AddTokens - Could not find tokens in: " + 
                    jsonData.ToString());
                return null;
            }

            Utilities.JSONObject tokenArray = jsonData.GetField(JSON_KEY_TOKEN_LIST);
            if (!tokenArray.IsArray)
            {
                DebugManager.LogError("TokenCache::AddTokens - Invalid list of tokens: " + 
                    tokenArray.ToString());
            }

            Token token;
            Utilities.JSONObject tokenData;
			
            // The result has one slot per array element, and entries that fail Token.DataIsValid
            // stay null. For example, three entries with the second invalid return [t0, null, t2].
            Token[] addedTokens = new Token[tokenArray.Count];

            for (int i = 0; i < tokenArray.Count; i++)
            {
                tokenData = tokenArray[i];
                if (Token.DataIsValid(tokenData))
                {
                    string tokenId = tokenData.GetField(JSON_KEY_TOKEN_ID).str;

                    // An id that is already cached is updated in place. Its old amounts come off
                    // the totals before UpdateFromJSON and the new ones go back on, so a
                    // denomination updated from 5 to 8 moves the total by +3, not +8.
                    if (tokenDictionary.ContainsKey(tokenId))
                    {
                        token = tokenDictionary[tokenId];

                        totalDenomination -= token.denomination;
                        totalValue -= token.value;
                    }
                    else
                    {
                        token = GetEmptyTokenObject();
                    }
					
                    token.UpdateFromJSON(tokenData);
                    tokenDictionary[tokenId] = token;

                    // The Contains check keeps an updated token from being appended to the list a
                    // second time.
                    if (!tokenList.Contains(token))
                    {
                        tokenList.Add(token);
                    }
                    addedTokens[i] = token;

                    totalDenomination += token.denomination;
                    totalValue += token.value;
                }
            }

            return addedTokens;
        }

        public String[] RemoveTokens(Utilities.JSONObject jsonData)
        {
            // A reply without a token array is treated as a single-token reply, handled in this
            // block, and returns a one-element id array.
            if (!jsonData.HasField(JSON_KEY_TOKEN_LIST))
            {
                // if the payload is only a single token, the response structure
                // is {"completed": true, "id": "999999"}
                if (!jsonData.HasField(JSON_KEY_TOKEN_ID))
                {
                    DebugManager.LogError("TokenCache::RemoveTokens - could not find tokens in: " + 
                        jsonData.ToString());
                    return null;
                }

                String tokenId = jsonData.GetField(JSON_KEY_TOKEN_ID).str;

                Token thisToken;
                tokenDictionary.TryGetValue(tokenId, out thisToken);
                // The list is updated first, then the dictionary, then the totals. A failure in
                // either removal logs an error and returns null before the totals change.
                if (!tokenList.Remove(thisToken))
                {
                    DebugManager.LogError("TokenCache::RemoveTokens - could not find token in tokenList");
                    return null;
                }
                if (!tokenDictionary.Remove(tokenId))
                {
                    DebugManager.LogError("TokenCache::RemoveTokens - could not find token in tokenDictionary");
                    return null;
                }

                totalDenomination -= thisToken.denomination;
                totalValue -= thisToken.value;

                // The cleared object goes to the pool, where a later AddTokens can reuse it.
                ReturnToPool(thisToken);

                return new String[] { tokenId };
            }

            Utilities.JSONObject tokenArray = jsonData.GetField(JSON_KEY_TOKEN_LIST);

            if (!tokenArray.IsArray)
            {
                DebugManager.LogError("TokenCache::RemoveTokens - Invalid list of tokens: " + 
                    tokenArray.ToString());
            }

            // One slot per array entry. A failed lookup stops the loop and returns the ids removed
            // so far, leaving the later slots null.
            String[] removedTokens = new String[tokenArray.Count];

            for (int i = 0; i < tokenArray.Count; i++)
            {
                Utilities.JSONObject tokenData = tokenArray[i];
                if (tokenData != null)
                {
                    string tokenId = tokenData.GetField(JSON_KEY_TOKEN_ID).str;

                    Token thisToken;
                    tokenDictionary.TryGetValue(tokenId, out thisToken);

                    if (!tokenList.Remove(thisToken))
                    {
                        DebugManager.LogError("TokenCache::RemoveTokens - could not find token " + tokenId + " in tokenList");
                        return removedTokens;
                    }
                    if (!tokenDictionary.Remove(tokenId))
                    {
                        DebugManager.LogError("TokenCache::RemoveTokens - could not find token " + tokenId + " in tokenDictionary");
                        return removedTokens;
                    }

                    totalDenomination -= thisToken.denomination;
                    totalValue -= thisToken.value;

                    removedTokens[i] = tokenId;
                }
            }
            return removedTokens;
        }


        public void ClearEmptyTokenPool()
        {
            // Drops pooled objects only; cached tokens and the totals are untouched.
            while (emptyTokenPool.Count > 0)
            {
                emptyTokenPool.RemoveAt(0);
            }
        }

        public void ClearTokenCache()
        {
            // Each token is taken off the list and out of the dictionary by its own id, then
            // cleared and offered to the pool. The totals are then reset to zero rather than
            // subtracted.
            while (tokenList.Count > 0)
            {
                Token token = tokenList[0];
                tokenList.RemoveAt(0);
                tokenDictionary.Remove(token.id);

                ReturnToPool(token);
            }

            totalDenomination = 0;
            totalValue = 0;
        }

        private Token GetEmptyTokenObject()
        {
            Token ret;
            // Reuses the first pooled object when one is available; otherwise creates a new Token
            // ScriptableObject.
            if (emptyTokenPool.Count > 0)
            {
                ret = emptyTokenPool[0];
                emptyTokenPool.Remove(ret);
            }
            else
            {
                ret = ScriptableObject.CreateInstance<Token>();
            }

            return ret;
        }

        private void ReturnToPool(Token tokenToReturn)
        {
            // Data is cleared before the size check, so a token that a full pool refuses is still
            // left cleared.
            tokenToReturn.ClearData();

            if (emptyTokenPool.Count < emptyTokenPoolSizeLimit)
            {
                emptyTokenPool.Add(tokenToReturn);
            }
        }
    }
}
