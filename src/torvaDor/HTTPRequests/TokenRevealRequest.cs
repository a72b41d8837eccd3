using torvaDor.Utilities;


namespace torvaDor.HTTPRequests {
	public class TokenRevealRequest : TorvaDorHTTPPostRequest
	{
		public JSONObject tokenId { get; private set;}
		
		public override void ProcessServerResponseText (string correlationCode, JSONObject responseText)
		{
			if (responseText.HasField ("gameplay")) {
				base.ProcessServerResponseText (correlationCode, responseText);
				
				JSONObject createdToken = new JSONObject ();
				JSONObject tokens = responseText.GetField ("gameplay");
				if (tokens.IsArray) {
					createdToken.AddField ("id", tokens[0].GetField("tokenId").ToString ());
				}
				
				tokenId = createdToken;
			}
		}

	}
}
