using torvaDor;
using torvaDor.Data;
using torvaDor.HTTPRequests;
using torvaDor.Utilities;
using Xunit;

public class TorvaDorTests
{
	[Fact]
	public void TokenCacheAndRevealAndErrorReadTheServersJson()
	{
		TestEnv.Reset();
		string tokenList = "{\"tokens\":[{\"id\":\"101\",\"tokenType\":\"TOKENA\",\"status\":\"inPlay\",\"expiration\":\"2016-01-02\",\"denomination\":\"0.25\",\"value\":\"1.5\",\"group\":\"g\"}]}";
		JSONObject parsed = new JSONObject(tokenList);

		TokenCache cache = new TokenCache();
		Token[] tokens = cache.AddTokens(parsed);
		Assert.Equal("101", tokens[0].id);
		Assert.Equal(1.5f, tokens[0].value);
		Assert.Equal(0.25f, cache.totalDenomination);

		// a reveal reply names the token by a number; the SDK turns it into {"tokens":[{"id":"101"}]}
		TokensRevealRequest reveal = new TokensRevealRequest();
		reveal.ProcessServerResponseText("cc", new JSONObject("{\"gameplay\":[{\"tokenId\":101,\"action\":\"reveal\"}]}"));
		Assert.Null(reveal.error);
		Assert.Equal("{\"tokens\":[{\"id\":\"101\"}]}", reveal.tokenIds.ToString());
		Assert.Equal(new[] { "101" }, cache.RemoveTokens(reveal.tokenIds));

		TorvaDorError error = new TorvaDorError("{\"statusCode\":401,\"errorCode\":\"InvalidSessionId\",\"message\":\"expired\"}");
		Assert.Equal(401, error.statusCode);
		Assert.Equal(TorvaDorError.ErrorType.InvalidSessionId, error.errorType);
	}
}
