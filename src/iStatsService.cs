/*
 * One analytics back-end as StatsManager uses it: named events with a dictionary of parameters, and store purchases.
 */
using System.Collections.Generic;

public interface iStatsService
{
	void LogCustomEvent(string sv, Dictionary<string, object> param);

	void Transaction(string productId, decimal amount, string currency, string receipt, string signature);
}
