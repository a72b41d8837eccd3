/*
 * Builds the {"tokens":[{"id":...}]} body for cancelling several tokens and, after the shared
 * response handling, rebuilds the same shape from the ids the server lists under "cancels",
 * exposing it as tokenIds.
 */
using torvaDor.Utilities;


namespace torvaDor.HTTPRequests {
	/// <summary>
	/// Represents an Cancel Token request made to the backend.
	/// </summary>
	public class TokensCancelRequest : TorvaDorHTTPPostRequest
	{
		public JSONObject tokenIds { get; private set;}
		
		/// <summary>
		/// Keeps input order; for example ["a","b"] gives {"tokens":[{"id":"a"},{"id":"b"}]}, and
		/// an empty array gives an empty tokens list.
		/// </summary>
		public static JSONObject CreateTokenIdList (string[] tokenIds)
		{
			JSONObject tokenIdList = JSONObject.arr;
			
			for (int i = 0; i < tokenIds.Length; i++) {
				JSONObject entry = new JSONObject ();
				entry.AddField ("id", tokenIds[i]);
				
				tokenIdList.Add (entry);
			}
			
			JSONObject container = new JSONObject ();
			container.AddField ("tokens", tokenIdList);
			
			return container;
		}
		
		public override void ProcessServerResponseText (string correlationCode, JSONObject responseText)
		{
			base.ProcessServerResponseText (correlationCode, responseText);
			// tokenIds stays unchanged unless "cancels" is present and is an array.
			if (responseText.HasField ("cancels")) {
				JSONObject canceledIds = responseText.GetField ("cancels");
				if (canceledIds.IsArray) {
					string[] canceledTokenIds = new string[canceledIds.Count];
					
					for (int i = 0; i < canceledIds.Count; i++) {
						// The str value is used when present; otherwise the field's ToString text.
						canceledTokenIds[i] = canceledIds[i].GetField("tokenId").str ?? canceledIds[i].GetField("tokenId").ToString ();
					}
					
					tokenIds = CreateTokenIdList (canceledTokenIds);
				}
			}
		}

	}
}
