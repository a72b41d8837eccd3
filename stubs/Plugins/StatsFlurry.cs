// Stand-in for the Flurry Analytics binding (the game reaches it as iStatsService through StatsServiceFactory): a plain
// stand-in that prints each event instead of sending it to Flurry.
using System;
using System.Collections.Generic;

public class StatsFlurry : iStatsService
{
	public void LogCustomEvent(string sv, Dictionary<string, object> param)
	{
		string text = "[Flurry] " + sv;
		if (param != null)
		{
			foreach (KeyValuePair<string, object> pair in param)
			{
				text += " " + pair.Key + "=" + pair.Value;
			}
		}
		Console.WriteLine(text);
	}

	public void Transaction(string productId, decimal amount, string currency, string receipt, string signature)
	{
		Console.WriteLine("[Flurry] transaction " + productId + " " + amount + " " + currency);
	}
}
