using torvaDor.Utilities;


namespace torvaDor.HTTPRequests {
	public class TokenRevealRequest : TorvaDorHTTPPostRequest
	{
		public JSONObject tokenId { get; private set;}
		
		public override void ProcessServerResponseText (string correlationCode, JSONObject responseText)
		{
			base.ProcessServerResponseText (correlationCode, responseText);
			if (responseText.HasField ("gameplay")) {
				JSONObject createdToken = new JSONObject ();
				JSONObject tokens = responseText.GetField ("gameplay");
				if (tokens.IsArray) {
					createdToken.AddField ("id", tokens[0].GetField("tokenId").str ?? tokens[0].GetField("tokenId").ToString ());
				}
				
				tokenId = createdToken;
			}
		}

	}
}
