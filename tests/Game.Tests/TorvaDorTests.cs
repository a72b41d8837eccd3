/*
 * Tests that the wagering SDK reads server replies correctly. They cover the token cache, the
 * reveal and cancel requests, and error replies. They also check that server numbers and the URLs
 * built from them stay the same under a comma-decimal locale, and that the web player's token
 * request carries its code. All three tests start from TestEnv.Reset, so no singleton, listener or
 * profile value carries over from an earlier test.
 */
using System;
using System.Globalization;
using System.IO;
using torvaDor;
using torvaDor.Data;
using torvaDor.HTTPRequests;
using torvaDor.Interfaces;
using torvaDor.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Sdk = torvaDor.TorvaDorManager;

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
		// The cache holds one token with denomination 0.25, so the total it reports is that same
		// 0.25.
		Assert.Equal(0.25f, cache.totalDenomination);

		// a reveal reply names the token by a number; the SDK turns it into {"tokens":[{"id":"101"}]}
		TokensRevealRequest reveal = new TokensRevealRequest();
		// The reply gives tokenId as the number 101. The request must turn it into the string id
		// the cache keys on, or RemoveTokens below would find nothing.
		reveal.ProcessServerResponseText("cc", new JSONObject("{\"gameplay\":[{\"tokenId\":101,\"action\":\"reveal\"}]}"));
		Assert.Null(reveal.error);
		Assert.Equal("{\"tokens\":[{\"id\":\"101\"}]}", reveal.tokenIds.ToString());
		// RemoveTokens takes the normalised tokens list and returns the ids it removed, in the
		// list's order.
		Assert.Equal(new[] { "101" }, cache.RemoveTokens(reveal.tokenIds));

		TorvaDorError error = new TorvaDorError("{\"statusCode\":401,\"errorCode\":\"InvalidSessionId\",\"message\":\"expired\"}");
		Assert.Equal(401, error.statusCode);
		Assert.Equal(TorvaDorError.ErrorType.InvalidSessionId, error.errorType);

		// replies that name the token by a string keep the id as it is
		TokenRevealRequest one = new TokenRevealRequest();
		// The single-token request yields a bare {"id":...} object, not a tokens list.
		one.ProcessServerResponseText("cc", new JSONObject("{\"gameplay\":[{\"tokenId\":\"102\"}]}"));
		Assert.Equal("{\"id\":\"102\"}", one.tokenId.ToString());
		reveal.ProcessServerResponseText("cc", new JSONObject("{\"gameplay\":[{\"tokenId\":\"102\"}]}"));
		Assert.Equal("{\"tokens\":[{\"id\":\"102\"}]}", reveal.tokenIds.ToString());
		TokensCancelRequest cancel = new TokensCancelRequest();
		cancel.ProcessServerResponseText("cc", new JSONObject("{\"cancels\":[{\"tokenId\":\"102\"}]}"));
		Assert.Equal("{\"tokens\":[{\"id\":\"102\"}]}", cancel.tokenIds.ToString());

		// an error reply to a reveal or cancel is reported as an error
		string errorReply = "{\"statusCode\":400,\"errorCode\":\"InvalidRequest\",\"message\":\"no such token\"}";
		TokenRevealRequest failedOne = new TokenRevealRequest();
		// Each request type gets a reply with no gameplay or cancels array. It must fill error
		// from statusCode rather than leaving error null.
		failedOne.ProcessServerResponseText("cc", new JSONObject(errorReply));
		Assert.Equal(400, failedOne.error.statusCode);
		TokensRevealRequest failedReveal = new TokensRevealRequest();
		failedReveal.ProcessServerResponseText("cc", new JSONObject(errorReply));
		Assert.Equal(400, failedReveal.error.statusCode);
		TokensCancelRequest failedCancel = new TokensCancelRequest();
		failedCancel.ProcessServerResponseText("cc", new JSONObject(errorReply));
		Assert.Equal(400, failedCancel.error.statusCode);

		// removing ids the cache does not hold: one alone gives null, a list keeps what it removed before
		cache.AddTokens(new JSONObject(tokenList));
		// A lone id the cache lacks gives null, not an empty array.
		Assert.Null(cache.RemoveTokens(new JSONObject("{\"completed\":true,\"id\":\"999\"}")));
		// A list reports each id in place, with null for the miss. Adding and then removing 101
		// takes totalValue from 1.5 down to 0.
		Assert.Equal(new[] { "101", null }, cache.RemoveTokens(new JSONObject("{\"tokens\":[{\"id\":\"101\"},{\"id\":\"999\"}]}")));
		Assert.Equal(0f, cache.totalValue);
	}

	[Fact]
	public void ServerNumbersAndWagerLabelsReadTheSameUnderACommaDecimalLocale()
	{
		TestEnv.Reset();
		Scenes.Register();
		Engine.LoadScene("SimpleTest");
		TestEnv.Run("wait 1");
		Text label = null;
		Image button = null;
		Engine.Build(() =>
		{
			button = new GameObject("wager1").AddComponent<Image>();
			button.gameObject.AddComponent<Button>();
			label = new GameObject("label").AddComponent<Text>();
			label.transform.SetParent(button.transform);
			label.text = "$1.00";
		});
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes 0.5 as "0,5". Parsing or formatting that follows the current culture would
		// misread "0.25" or put commas into the URL.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// This confirms the culture switch took effect, so the checks below really run under
			// comma decimals.
			Assert.Equal("0,5", 0.5f.ToString());
			Token token = ScriptableObject.CreateInstance<Token>();
			token.UpdateFromJSON(new JSONObject("{\"id\":\"101\",\"tokenType\":\"TOKENA\",\"status\":\"inPlay\",\"expiration\":\"2016-01-02\",\"denomination\":\"0.25\",\"value\":\"1.5\"}"));
			Assert.Equal(0.25f, token.denomination);
			Assert.Equal(1.5f, token.value);

			AccountBalances balances = ScriptableObject.CreateInstance<AccountBalances>();
			balances.UpdateFromJSON(new JSONObject("{\"cashBalance\":\"12.50\",\"heldCashBalance\":\"0.75\",\"availableCashBalance\":\"11.75\",\"pendingGameplayBalance\":\"0.25\",\"availableGameplayBalance\":\"3.50\",\"reservedGameplayBalance\":\"1.25\"}"));
			Assert.Equal(new[] { 12.5f, 0.75f, 11.75f, 0.25f, 3.5f, 1.25f }, new[] { balances.cashBalance, balances.heldCashBalance, balances.availableCashBalance, balances.pendingGameplayBalance, balances.availableGameplayBalance, balances.reservedGameplayBalance });

			// The query must keep dot decimals both with a code and with a null code.
			Assert.Contains("&latitude=51.5&longitude=-0.25&", new Configuration().GetAuthorizeLocationURL(51.5f, -0.25f, false, "play", "cc"));
			Assert.Contains("&latitude=51.5&longitude=-0.25&", new Configuration().GetAuthorizeLocationURL(51.5f, -0.25f, false, "play", null));

			// a preset wager button above the balance is dimmed
			Sdk.Instance.wageringPanel.buttons = new[] { button };
			Sdk.Instance.DisplayWageringPanel();
			// The button's label is "$1.00", which must be read under de-DE. An alpha of 0.3 is
			// how the panel shows a wager the balance can't cover.
			Assert.Equal(0.3f, label.color.a);
		}
		finally
		{
			// The culture is restored in finally, so a failed assertion can't leave later tests
			// running in de-DE.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void WebplayerTokenRequestSendsItsCorrelationCode()
	{
		TestEnv.Reset();
		WebplayerInterface webplayer = null;
		Engine.Build(() => webplayer = new GameObject("webplayer").AddComponent<WebplayerInterface>());
		webplayer.InitializeOnAwake(new Configuration());
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The web player's request is observed through what it writes to standard output. The
		// writer is swapped back in finally so the console stays usable if the call throws.
		Console.SetOut(output);
		try
		{
			webplayer.RequestToken("session", 1f, 1, "cc7", null);
		}
		finally
		{
			Console.SetOut(console);
		}
		// The printed call ends with the callback name and then the code "cc7", which is what this
		// test checks.
		Assert.EndsWith(", OnRequestTokenFinished, cc7)", output.ToString().Trim());
	}
}
