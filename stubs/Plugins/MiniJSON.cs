// Stand-in for MiniJSON, the public-domain Hashtable JSON snippet for Unity: the same static API,
// with the parsing handed on to System.Text.Json. Objects decode to Hashtable, arrays to
// ArrayList, numbers to double, and true/false, strings and null as themselves.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
	private static bool lastDecode = true;

	/// <summary>Returns the decoded value, or null when the text is not JSON.</summary>
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				object value = ToValue(doc.RootElement);
				lastDecode = true;
				return value;
			}
		}
		catch (Exception)
		{
			lastDecode = false;
			return null;
		}
	}

	public static bool lastDecodeSuccessful()
	{
		return lastDecode;
	}

	/// <summary>Encodes a Hashtable of bools and numbers.</summary>
	public static string jsonEncode(object json)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			{
				Write(writer, json);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private static object ToValue(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					table[p.Name] = ToValue(p.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(ToValue(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	private static void Write(Utf8JsonWriter writer, object value)
	{
		if (value is bool)
		{
			writer.WriteBooleanValue((bool)value);
		}
		else if (value is IDictionary)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(entry.Key.ToString());
				Write(writer, entry.Value);
			}
			writer.WriteEndObject();
		}
		else
		{
			writer.WriteNumberValue(Convert.ToDouble(value));
		}
	}
}
