/*
 * One analytics back-end as StatsManager uses it: a key to start it, the session bounds, named events with up to three
 * string parameters or a dictionary of them, and store purchases.
 */
using System.Collections.Generic;

public interface iStatsService
{
	void SetApiKey(string apiKey);

	void SessionStart();

	void SessionEnd();

	void LogEvent(string sv);

	void LogEvent(string sv, string param1Type, string param1);

	void LogEvent(string sv, string param1Type, string param1, string param2Type, string param2);

	void LogEvent(string sv, string param1Type, string param1, string param2Type, string param2, string param3Type, string param3);

	void LogCustomEvent(string sv, Dictionary<string, object> param);

	void Transaction(string productId, decimal amount, string currency, string receipt, string signature);
}
