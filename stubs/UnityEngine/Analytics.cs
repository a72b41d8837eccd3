// Stand-in for the Unity engine: Unity Analytics (UnityEngine.Cloud.Analytics). Events are printed, not sent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	/// <summary>
	/// Only Ok exists here, unlike Unity's enum, which also has failure results.
	/// </summary>
	public enum AnalyticsResult
	{
		Ok
	}

	public static class UnityAnalytics
	{
		public static AnalyticsResult StartSDK(string appId)
		{
			Console.WriteLine("UnityAnalytics.StartSDK " + appId);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, object> p in eventData)
				pairs.Add(p.Key + "=" + p.Value);
			Console.WriteLine("UnityAnalytics.CustomEvent " + customEventName + " {" + string.Join(", ", pairs) + "}");
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Console.WriteLine("UnityAnalytics.Transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}
	}
}
