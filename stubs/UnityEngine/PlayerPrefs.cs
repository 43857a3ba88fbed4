// Stand-in of the Unity engine: PlayerPrefs, kept in a file under the persistent data path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.txt"); } }

		// one line per key: kind (i for int, s for string), key and value, tab-separated, with key and value base64-encoded
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (var line in File.ReadAllLines(FilePath))
				{
					var parts = line.Split('\t');
					if (parts.Length != 3) continue;
					var key = Decode(parts[1]);
					var text = Decode(parts[2]);
					if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
					else values[key] = text;
				}
				return values;
			}
		}
		static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string Decode(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

		internal static void Reload() { values = null; }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
			{
				string kind = kv.Value is int ? "i" : "s";
				lines.Add(kind + "\t" + Encode(kv.Key) + "\t" + Encode(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			}
			Directory.CreateDirectory(EngineHost.PersistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>
		/// Every change is written to the file at once here, while Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
