/*
 * Forwards analytics calls to Unity Analytics. Up to three string key-value pairs are packed into
 * a dictionary and sent as one custom event. Purchases are passed straight to Transaction, and
 * SetApiKey starts the SDK with the given project id.
 */
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class StatsUnityAnalytics : iStatsService {
	public void SetApiKey(string projectId)
	{
		UnityAnalytics.StartSDK (projectId);
	}
	
	public void SessionStart()
	{
	}
	
	public void SessionEnd()
	{
	}
	
	public void LogEvent( string sv )
	{
		// With no parameters, the event is sent with a null dictionary.
		LogCustomEvent (sv, null);
	}
	
	public void LogEvent( string sv, string param1Type, string param1 )
	{
		var param = new Dictionary<string, object> ();
		param [param1Type] = param1;

		LogCustomEvent (sv, param);
	}
	
	public void LogEvent( string sv, string param1Type, string param1, string param2Type ,string param2)
	{
		var param = new Dictionary<string, object> ();
		// The indexer assigns rather than adds, so a repeated key overwrites the earlier value
		// instead of throwing; if param1Type equals param2Type, only param2 is sent.
		param [param1Type] = param1;
		param [param2Type] = param2;

		LogCustomEvent (sv, param);
	}
	
	public void LogEvent( string sv, string param1Type, string param1, string param2Type ,string param2, string param3Type, string param3)
	{		
		var param = new Dictionary<string, object> ();
		param [param1Type] = param1;
		param [param2Type] = param2;
		param [param3Type] = param3;

		LogCustomEvent (sv, param);
	}
	
	public void LogCustomEvent( string sv, Dictionary<string, object> param)
	{
		UnityAnalytics.CustomEvent (sv, param);
	}

	public void Transaction( string productId, decimal amount, string currency, string receipt, string signature)
	{
		UnityAnalytics.Transaction(productId, amount, currency, receipt, signature);
	}
}
