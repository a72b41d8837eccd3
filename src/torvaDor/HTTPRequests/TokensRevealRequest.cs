/*
 * Mirrors the cancel request for reveals: CreateTokenIdList turns a map of token ids to actions
 * into a {"tokens":[{"id":...}]} body, and after the shared response handling the ids under
 * "gameplay" are collected into such a map and rebuilt into the same shape as tokenIds.
 */
using System.Collections.Generic;
using torvaDor.Utilities;


namespace torvaDor.HTTPRequests {
	/// <summary>
	/// Represents an create token request made to the backend.
	/// </summary>
	public class TokensRevealRequest : TorvaDorHTTPPostRequest
	{
		public JSONObject tokenIds { get; private set;}
		
		/// <summary>
		/// Only the keys are written; the action values never reach the JSON, and entries follow
		/// the dictionary's enumeration order.
		/// </summary>
		public static JSONObject CreateTokenIdList (Dictionary<string, string> tokensAndActions)
		{
			JSONObject tokenIdList = JSONObject.arr;
			
			foreach (string tokenId in tokensAndActions.Keys) {
				JSONObject entry = new JSONObject ();
				entry.AddField ("id", tokenId);
				
				tokenIdList.Add (entry);
			}
			
			JSONObject container = new JSONObject ();
			container.AddField ("tokens", tokenIdList);
			
			return container;
		}
		
		public override void ProcessServerResponseText (string correlationCode, JSONObject responseText)
		{
			base.ProcessServerResponseText (correlationCode, responseText);
			if (responseText.HasField ("gameplay")) {
				JSONObject gameplayTokens = responseText.GetField ("gameplay");
				if (gameplayTokens.IsArray) {
					// Each id is paired with "reveal" only to fit the map signature;
					// CreateTokenIdList discards it.
					Dictionary<string, string> tokensAndActions = new Dictionary<string, string>();
					
					for (int i = 0; i < gameplayTokens.Count; i++) {
						// A tokenId appearing twice in the response makes Dictionary.Add throw
						// ArgumentException.
						tokensAndActions.Add (gameplayTokens[i].GetField("tokenId").str ?? gameplayTokens[i].GetField("tokenId").ToString (), "reveal");
					}
					
					tokenIds = CreateTokenIdList (tokensAndActions);
				}
			}
		}

	}
}
