// Stand-in for the Flurry Analytics binding (the game reaches it as iStatsService through StatsServiceFactory): a plain
// stand-in that prints each event instead of sending it to Flurry.
using System;
using System.Collections.Generic;

public class StatsFlurry : iStatsService
{
	public void SetApiKey(string apiKey)
	{
		Console.WriteLine("[Flurry] api key " + apiKey);
	}

	public void SessionStart()
	{
		Console.WriteLine("[Flurry] session start");
	}

	public void SessionEnd()
	{
		Console.WriteLine("[Flurry] session end");
	}

	public void LogEvent(string sv)
	{
		Console.WriteLine("[Flurry] " + sv);
	}

	public void LogEvent(string sv, string param1Type, string param1)
	{
		Console.WriteLine("[Flurry] " + sv + " " + param1Type + "=" + param1);
	}

	public void LogEvent(string sv, string param1Type, string param1, string param2Type, string param2)
	{
		Console.WriteLine("[Flurry] " + sv + " " + param1Type + "=" + param1 + " " + param2Type + "=" + param2);
	}

	public void LogEvent(string sv, string param1Type, string param1, string param2Type, string param2, string param3Type, string param3)
	{
		Console.WriteLine("[Flurry] " + sv + " " + param1Type + "=" + param1 + " " + param2Type + "=" + param2 + " " + param3Type + "=" + param3);
	}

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
