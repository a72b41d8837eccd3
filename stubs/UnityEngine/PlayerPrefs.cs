// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file in the folder Engine.Setting("UNITY_PREFS_DIR")
// (default: "prefs" under the current directory).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Only part of Unity's PlayerPrefs is here: there is no HasKey or DeleteKey.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.json";

		// Values are int, float or string, as Unity keeps one type per key.
		static Dictionary<string, object> values;

		// The profile's folder: the prefs file, and Application.persistentDataPath.
		internal static string Folder
		{
			get
			{
				string dir = Engine.Setting("UNITY_PREFS_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "prefs") : dir;
			}
		}

		static string FilePath { get { return Path.Combine(Folder, FileName); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		static void Load()
		{
			values = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				JsonElement root = doc.RootElement;
				foreach (JsonProperty p in root.GetProperty("ints").EnumerateObject()) values[p.Name] = p.Value.GetInt32();
				foreach (JsonProperty p in root.GetProperty("floats").EnumerateObject()) values[p.Name] = p.Value.GetSingle();
				foreach (JsonProperty p in root.GetProperty("strings").EnumerateObject()) values[p.Name] = p.Value.GetString();
			}
		}

		static void Write()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					w.WriteStartObject("ints");
					foreach (KeyValuePair<string, object> kv in Values)
						if (kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
					w.WriteEndObject();
					w.WriteStartObject("floats");
					foreach (KeyValuePair<string, object> kv in Values)
						if (kv.Value is float) w.WriteNumber(kv.Key, (float)kv.Value);
					w.WriteEndObject();
					w.WriteStartObject("strings");
					foreach (KeyValuePair<string, object> kv in Values)
						if (kv.Value is string) w.WriteString(kv.Key, (string)kv.Value);
					w.WriteEndObject();
					w.WriteEndObject();
				}
				File.WriteAllText(path, Encoding.UTF8.GetString(stream.ToArray()));
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each set goes to disk at once, while Unity keeps changes in memory until Save or a
			// normal quit.
			Write();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			if (Values.TryGetValue(key, out value) && value is T) return (T)value;
			return defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }

		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }

		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}

		public static void Save() { Write(); }

		// Stand-in hook: forgets the cached values; the next call reads the file again (from the current folder setting).
		public static void Reload() { values = null; }
	}
}
