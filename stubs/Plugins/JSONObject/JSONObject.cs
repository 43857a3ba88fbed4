// Stand-in of the JSONObject library (JSON tree of the server replies): parsing and printing are handed to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	readonly JToken token;

	JSONObject(JToken token)
	{
		this.token = token ?? JValue.CreateNull();
	}

	// Text that is not JSON gives a null node, as an empty reply does.
	public JSONObject(string str)
	{
		token = Parse(str);
	}

	public JSONObject(Dictionary<string, string> dic)
	{
		if (dic == null)
		{
			token = JValue.CreateNull();
			return;
		}
		JObject obj = new JObject();
		foreach (KeyValuePair<string, string> pair in dic)
		{
			obj[pair.Key] = pair.Value;
		}
		token = obj;
	}

	static JToken Parse(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return JValue.CreateNull();
		}
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(str)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				return JToken.ReadFrom(reader);
			}
		}
		catch (JsonException)
		{
			return ParseMembers(str);
		}
	}

	// APILocalData closes its files' comma-ended entries as "{" + entries + "{\"data\":\"0\"}}": an
	// object whose members need not have names. Such an object is read as the list of its member
	// values, in order, so that Count and [i] reach every entry.
	static JToken ParseMembers(string str)
	{
		string text = str.Trim();
		if (text.Length < 2 || text[0] != '{' || text[text.Length - 1] != '}')
		{
			return JValue.CreateNull();
		}
		JArray values = new JArray();
		foreach (string member in SplitTopLevel(text.Substring(1, text.Length - 2), ','))
		{
			if (member.Trim().Length == 0)
			{
				continue;
			}
			List<string> parts = SplitTopLevel(member, ':');
			string value = (parts.Count > 1 && parts[0].Trim().StartsWith("\"")) ? member.Substring(parts[0].Length + 1) : member;
			JToken token = Parse(value);
			if (token.Type == JTokenType.Null && value.Trim() != "null")
			{
				return JValue.CreateNull();
			}
			values.Add(token);
		}
		return values;
	}

	// Splits at the separator where it stands outside strings, brackets and braces.
	static List<string> SplitTopLevel(string text, char separator)
	{
		List<string> parts = new List<string>();
		int depth = 0;
		int start = 0;
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '\\') i++;
				else if (c == '"') quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == '{' || c == '[') depth++;
			else if (c == '}' || c == ']') depth--;
			else if (c == separator && depth == 0)
			{
				parts.Add(text.Substring(start, i - start));
				start = i + 1;
			}
		}
		parts.Add(text.Substring(start));
		return parts;
	}

	// A missing node tests false, so "if (json)" reads as "the reply has it".
	public static implicit operator bool(JSONObject o)
	{
		return o != null;
	}

	public bool IsArray { get { return token.Type == JTokenType.Array; } }

	// Entries of an array or fields of an object; 0 for a plain value.
	public int Count
	{
		get
		{
			JContainer container = token as JContainer;
			return (container != null) ? container.Count : 0;
		}
	}

	// The i-th array entry, or the value of the i-th field of an object.
	public JSONObject this[int index]
	{
		get
		{
			if (token.Type == JTokenType.Array)
			{
				return new JSONObject(token[index]);
			}
			if (token.Type == JTokenType.Object)
			{
				return new JSONObject(((JObject)token).Properties().ElementAt(index).Value);
			}
			throw new IndexOutOfRangeException();
		}
	}

	// Field names of an object in their order; null for anything else.
	public List<string> keys
	{
		get
		{
			JObject obj = token as JObject;
			if (obj == null)
			{
				return null;
			}
			List<string> names = new List<string>();
			foreach (JProperty property in obj.Properties())
			{
				names.Add(property.Name);
			}
			return names;
		}
	}

	// The entries of an array, or the field values of an object.
	public List<JSONObject> list
	{
		get
		{
			List<JSONObject> children = new List<JSONObject>();
			if (token.Type == JTokenType.Array)
			{
				foreach (JToken child in token.Children())
				{
					children.Add(new JSONObject(child));
				}
			}
			else if (token.Type == JTokenType.Object)
			{
				foreach (JProperty property in ((JObject)token).Properties())
				{
					children.Add(new JSONObject(property.Value));
				}
			}
			return children;
		}
	}

	JToken Field(string name)
	{
		JObject obj = token as JObject;
		if (obj == null || name == null)
		{
			return null;
		}
		return obj[name];
	}

	public bool HasField(string name)
	{
		return Field(name) != null;
	}

	// null when the field is absent.
	public JSONObject GetField(string name)
	{
		JToken field = Field(name);
		return (field != null) ? new JSONObject(field) : null;
	}

	public JSONObject GetJSONObject(string name)
	{
		return GetField(name);
	}

	// Numbers, numeric strings and booleans give a number; anything else gives false.
	static bool ToDouble(JToken value, out double result)
	{
		result = 0;
		if (value == null)
		{
			return false;
		}
		switch (value.Type)
		{
		case JTokenType.Integer:
		case JTokenType.Float:
			result = (double)value;
			return true;
		case JTokenType.Boolean:
			result = (bool)value ? 1 : 0;
			return true;
		case JTokenType.String:
			return double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		}
		return false;
	}

	static int ToInt(JToken value, int defaultValue)
	{
		double result;
		return ToDouble(value, out result) ? (int)(long)result : defaultValue;
	}

	// Numbers, numeric strings and booleans are read; anything else gives defaultValue.
	public int GetInt(string name, int defaultValue = 0)
	{
		return ToInt(Field(name), defaultValue);
	}

	public float GetFloat(string name, float defaultValue = 0f)
	{
		double result;
		return ToDouble(Field(name), out result) ? (float)result : defaultValue;
	}

	static string Text(JToken value)
	{
		if (value == null || value.Type == JTokenType.Null)
		{
			return string.Empty;
		}
		if (value.Type == JTokenType.String)
		{
			return (string)value;
		}
		if (value is JValue)
		{
			return Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture);
		}
		return value.ToString(Formatting.None);
	}

	// An absent or null field gives the empty string.
	public string GetString(string name)
	{
		return Text(Field(name));
	}

	// An absent field or one that is not an array gives an empty array.
	public int[] GetIntArray(string name)
	{
		return ToIntArray(Field(name));
	}

	public int[][] GetIntArray2D(string name)
	{
		JArray array = Field(name) as JArray;
		if (array == null)
		{
			return new int[0][];
		}
		int[][] result = new int[array.Count][];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = ToIntArray(array[i]);
		}
		return result;
	}

	static int[] ToIntArray(JToken value)
	{
		JArray array = value as JArray;
		if (array == null)
		{
			return new int[0];
		}
		int[] result = new int[array.Count];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = ToInt(array[i], 0);
		}
		return result;
	}

	public string[] GetStringArray(string name)
	{
		JArray array = Field(name) as JArray;
		if (array == null)
		{
			return new string[0];
		}
		string[] result = new string[array.Count];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = Text(array[i]);
		}
		return result;
	}

	// True for an array whose entries are all objects holding the field key.
	public bool IsProperArray(string key)
	{
		JArray array = token as JArray;
		if (array == null)
		{
			return false;
		}
		foreach (JToken entry in array)
		{
			JObject obj = entry as JObject;
			if (obj == null || obj[key] == null)
			{
				return false;
			}
		}
		return true;
	}

	// Plain values of an object's fields; nested arrays and objects are kept as their JSON text.
	public Dictionary<string, object> ToObjDictionary()
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		JObject obj = token as JObject;
		if (obj == null)
		{
			return result;
		}
		foreach (JProperty property in obj.Properties())
		{
			JValue value = property.Value as JValue;
			result[property.Name] = (value != null) ? value.Value : property.Value.ToString(Formatting.None);
		}
		return result;
	}

	// An object's fields as text; a string holding a JSON object is read as that object.
	public Dictionary<string, string> ToDictionary()
	{
		JToken source = token;
		if (source.Type == JTokenType.String)
		{
			source = Parse((string)source);
		}
		Dictionary<string, string> result = new Dictionary<string, string>();
		JObject obj = source as JObject;
		if (obj == null)
		{
			return result;
		}
		foreach (JProperty property in obj.Properties())
		{
			result[property.Name] = Text(property.Value);
		}
		return result;
	}

	// A string value as it stands between its quotes in JSON text (escapes kept); other values as JSON text.
	public string responsePrint()
	{
		if (token.Type == JTokenType.String)
		{
			string quoted = JsonConvert.ToString((string)token);
			return quoted.Substring(1, quoted.Length - 2);
		}
		return ToString();
	}

	public override string ToString()
	{
		return token.ToString(Formatting.None);
	}
}
