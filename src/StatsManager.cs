/*
 * The game's analytics entry point. It hands each call to the back-end that StatsServiceFactory makes for Unity
 * Analytics, created on the first call.
 */
using System.Collections.Generic;

public class StatsManager
{
	private static iStatsService service = null;

	private static iStatsService Service
	{
		get
		{
			if (service == null)
			{
				service = StatsServiceFactory.Create(StatsServiceType.UNITY_ANALYTICS);
			}

			return service;
		}
	}

	public static void LogCustomEvent(string eventName, Dictionary<string, object> parameters)
	{
		Service.LogCustomEvent(eventName, parameters);
	}

	public static void Transaction(string productId, decimal amount, string currency, string receipt, string signature)
	{
		Service.Transaction(productId, amount, currency, receipt, signature);
	}
}
