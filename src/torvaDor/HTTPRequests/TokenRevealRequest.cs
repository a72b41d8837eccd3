/*
 * Runs the shared response handling, then copies the tokenId of the first "gameplay" entry into a
 * new object under "id", exposed as tokenId.
 */
using torvaDor.Utilities;


namespace torvaDor.HTTPRequests {
	public class TokenRevealRequest : TorvaDorHTTPPostRequest
	{
		public JSONObject tokenId { get; private set;}
		
		public override void ProcessServerResponseText (string correlationCode, JSONObject responseText)
		{
			base.ProcessServerResponseText (correlationCode, responseText);
			if (responseText.HasField ("gameplay")) {
				JSONObject revealedToken = new JSONObject ();
				JSONObject tokens = responseText.GetField ("gameplay");
				if (tokens.IsArray) {
					// Only index 0 is read; when str is null the field's ToString text is used.
					revealedToken.AddField ("id", tokens[0].GetField("tokenId").str ?? tokens[0].GetField("tokenId").ToString ());
				}
				
				// Set whenever "gameplay" exists, even if it isn't an array, in which case the
				// object has no fields.
				tokenId = revealedToken;
			}
		}

	}
}
