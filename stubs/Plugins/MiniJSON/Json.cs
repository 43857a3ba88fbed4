// Stand-in of the MiniJSON library: JSON text to and from Dictionary<string, object> and List<object>, handed to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double;
		// text that is not JSON gives null.
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)))
				{
					reader.DateParseHandling = DateParseHandling.None;
					reader.FloatParseHandling = FloatParseHandling.Double;
					return ToObject(JToken.ReadFrom(reader));
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JToken token)
		{
			switch (token.Type)
			{
			case JTokenType.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					dic[property.Name] = ToObject(property.Value);
				}
				return dic;
			case JTokenType.Array:
				List<object> list = new List<object>();
				foreach (JToken entry in token.Children())
				{
					list.Add(ToObject(entry));
				}
				return list;
			case JTokenType.Integer:
				return (long)token;
			case JTokenType.Float:
				return (double)token;
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return ((JValue)token).Value;
			}
		}

		// Dictionaries, lists and arrays, strings, numbers, booleans and null, as compact JSON text.
		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj, Formatting.None);
		}
	}
}
