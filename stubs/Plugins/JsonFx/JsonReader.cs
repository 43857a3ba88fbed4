// Stand-in of the JsonFx.Json library's reader: Deserialize<T> handed to Newtonsoft.Json, untyped values as JsonFx gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public class JsonReader
	{
		// Empty text gives default(T). Values typed object come back as Dictionary<string, object>
		// for objects, object[] for arrays, and int, long, double, string, bool or null.
		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return default(T);
			}
			JToken token;
			using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(value)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				token = JToken.ReadFrom(reader);
			}
			return (T)ToType(token, typeof(T));
		}

		static object ToType(JToken token, Type type)
		{
			if (token.Type == JTokenType.Null)
			{
				return null;
			}
			if (type == typeof(object))
			{
				return Untyped(token);
			}
			if (type.IsArray && token.Type == JTokenType.Array)
			{
				Type elementType = type.GetElementType();
				JArray array = (JArray)token;
				Array result = Array.CreateInstance(elementType, array.Count);
				for (int i = 0; i < array.Count; i++)
				{
					result.SetValue(ToType(array[i], elementType), i);
				}
				return result;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)
				&& type.GetGenericArguments()[0] == typeof(string) && token.Type == JTokenType.Object)
			{
				Type valueType = type.GetGenericArguments()[1];
				IDictionary result = (IDictionary)Activator.CreateInstance(type);
				foreach (JProperty property in ((JObject)token).Properties())
				{
					result[property.Name] = ToType(property.Value, valueType);
				}
				return result;
			}
			if (type == typeof(string) && token.Type != JTokenType.String)
			{
				return (token is JValue) ? Convert.ToString(((JValue)token).Value, System.Globalization.CultureInfo.InvariantCulture) : token.ToString(Formatting.None);
			}
			return token.ToObject(type);
		}

		static object Untyped(JToken token)
		{
			switch (token.Type)
			{
			case JTokenType.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					dic[property.Name] = Untyped(property.Value);
				}
				return dic;
			case JTokenType.Array:
				JArray array = (JArray)token;
				object[] list = new object[array.Count];
				for (int i = 0; i < list.Length; i++)
				{
					list[i] = Untyped(array[i]);
				}
				return list;
			case JTokenType.Integer:
				long n = (long)token;
				if (n >= int.MinValue && n <= int.MaxValue)
				{
					return (int)n;
				}
				return n;
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return ((JValue)token).Value;
			}
		}
	}
}
