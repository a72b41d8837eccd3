// Stand-in for the asset-store "JSONObject" class embedded in the torvaDor SDK (torvaDor.Utilities.JSONObject):
// a JSON tree with the members the SDK uses. Parsing is handed on to System.Text.Json; printing writes compact JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace torvaDor.Utilities
{
	public class JSONObject
	{
		private enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

		private Type type = Type.NULL;
		private List<string> keys;
		private List<JSONObject> list;
		private double number;

		public string str;
		public bool b;

		public JSONObject()
		{
		}

		// Text that is not JSON gives a null object.
		public JSONObject(string json)
		{
			if (string.IsNullOrEmpty(json))
				return;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					Load(document.RootElement);
				}
			}
			catch (JsonException)
			{
				type = Type.NULL;
				keys = null;
				list = null;
			}
		}

		// A new empty array on each read.
		public static JSONObject arr
		{
			get
			{
				JSONObject array = new JSONObject();
				array.type = Type.ARRAY;
				array.list = new List<JSONObject>();
				return array;
			}
		}

		public float n
		{
			get { return (float)number; }
		}

		public float f
		{
			get { return (float)number; }
		}

		public bool IsArray
		{
			get { return type == Type.ARRAY; }
		}

		public int Count
		{
			get { return list == null ? 0 : list.Count; }
		}

		public JSONObject this[int index]
		{
			get { return list[index]; }
		}

		public JSONObject this[string name]
		{
			get { return GetField(name); }
		}

		public void Add(JSONObject value)
		{
			list.Add(value);
		}

		public void AddField(string name, JSONObject value)
		{
			if (type == Type.NULL)
			{
				type = Type.OBJECT;
				keys = new List<string>();
				list = new List<JSONObject>();
			}
			keys.Add(name);
			list.Add(value);
		}

		public void AddField(string name, string value)
		{
			JSONObject field = new JSONObject();
			field.type = Type.STRING;
			field.str = value;
			AddField(name, field);
		}

		public void AddField(string name, int value)
		{
			JSONObject field = new JSONObject();
			field.type = Type.NUMBER;
			field.number = value;
			AddField(name, field);
		}

		public void AddField(string name, float value)
		{
			JSONObject field = new JSONObject();
			field.type = Type.NUMBER;
			// through the float's own shortest text, so 0.1f prints as 0.1
			field.number = double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			AddField(name, field);
		}

		public void AddField(string name, bool value)
		{
			JSONObject field = new JSONObject();
			field.type = Type.BOOL;
			field.b = value;
			AddField(name, field);
		}

		// The first field of that name, or null when there is none.
		public JSONObject GetField(string name)
		{
			if (type == Type.OBJECT)
			{
				int index = keys.IndexOf(name);
				if (index >= 0)
					return list[index];
			}
			return null;
		}

		public bool HasField(string name)
		{
			return type == Type.OBJECT && keys.Contains(name);
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			Print(builder);
			return builder.ToString();
		}

		private void Load(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					type = Type.OBJECT;
					keys = new List<string>();
					list = new List<JSONObject>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						JSONObject value = new JSONObject();
						value.Load(property.Value);
						keys.Add(property.Name);
						list.Add(value);
					}
					break;
				case JsonValueKind.Array:
					type = Type.ARRAY;
					list = new List<JSONObject>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						JSONObject value = new JSONObject();
						value.Load(item);
						list.Add(value);
					}
					break;
				case JsonValueKind.String:
					type = Type.STRING;
					str = element.GetString();
					break;
				case JsonValueKind.Number:
					type = Type.NUMBER;
					number = element.GetDouble();
					break;
				case JsonValueKind.True:
				case JsonValueKind.False:
					type = Type.BOOL;
					b = element.GetBoolean();
					break;
				default:
					type = Type.NULL;
					break;
			}
		}

		private void Print(StringBuilder builder)
		{
			switch (type)
			{
				case Type.OBJECT:
					builder.Append('{');
					for (int i = 0; i < list.Count; i++)
					{
						if (i > 0)
							builder.Append(',');
						PrintString(builder, keys[i]);
						builder.Append(':');
						PrintValue(builder, list[i]);
					}
					builder.Append('}');
					break;
				case Type.ARRAY:
					builder.Append('[');
					for (int i = 0; i < list.Count; i++)
					{
						if (i > 0)
							builder.Append(',');
						PrintValue(builder, list[i]);
					}
					builder.Append(']');
					break;
				case Type.STRING:
					PrintString(builder, str);
					break;
				case Type.NUMBER:
					builder.Append(number.ToString("R", CultureInfo.InvariantCulture));
					break;
				case Type.BOOL:
					builder.Append(b ? "true" : "false");
					break;
				default:
					builder.Append("null");
					break;
			}
		}

		private static void PrintValue(StringBuilder builder, JSONObject value)
		{
			if (value == null)
				builder.Append("null");
			else
				value.Print(builder);
		}

		private static void PrintString(StringBuilder builder, string text)
		{
			if (text == null)
			{
				builder.Append("null");
				return;
			}
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						else
							builder.Append(c);
						break;
				}
			}
			builder.Append('"');
		}
	}
}
