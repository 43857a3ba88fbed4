// Stand-in of the MsgPack library's BoxingPacker: boxed values to and from MessagePack bytes, handed to the MessagePack package.
using System.Collections.Generic;
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack
{
	public class BoxingPacker
	{
		// Dictionaries become maps, lists and arrays become arrays, and strings, numbers, booleans
		// and null their MessagePack forms.
		public byte[] Pack(object o)
		{
			return MessagePackSerializer.Serialize<object>(o, ContractlessStandardResolver.Options);
		}

		// Maps come back as Dictionary<string, object> (keys as text), arrays as object[], and
		// integers as the smallest integral type that holds them.
		public object Unpack(byte[] buf)
		{
			return Boxed(MessagePackSerializer.Deserialize<object>(buf, ContractlessStandardResolver.Options));
		}

		static object Boxed(object value)
		{
			IDictionary<object, object> map = value as IDictionary<object, object>;
			if (map != null)
			{
				Dictionary<string, object> result = new Dictionary<string, object>();
				foreach (KeyValuePair<object, object> pair in map)
				{
					result[System.Convert.ToString(pair.Key, System.Globalization.CultureInfo.InvariantCulture)] = Boxed(pair.Value);
				}
				return result;
			}
			object[] array = value as object[];
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = Boxed(array[i]);
				}
			}
			return value;
		}
	}
}
