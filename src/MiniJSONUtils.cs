/*
 * Typed reads from a table decoded by MiniJSON, with a default for a missing key.
 */
using System;
using System.Collections;
using System.Globalization;

public static class MiniJSONUtils
{
	public static int GetInt32(Hashtable table, string key, int defaultValue)
	{
		if (!table.ContainsKey(key))
		{
			return defaultValue;
		}
		return Convert.ToInt32(table[key], CultureInfo.InvariantCulture);
	}

	public static string GetString(Hashtable table, string key, string defaultValue)
	{
		if (!table.ContainsKey(key))
		{
			return defaultValue;
		}
		return Convert.ToString(table[key], CultureInfo.InvariantCulture);
	}
}
