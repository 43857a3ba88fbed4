// Stand-in of the game's server: the MessagePack form of the WebSocket messages (APISocket's MSGPACK
// format), read into and written from the same JSON tree as the text messages.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class MsgPack
	{
		public static JToken Unpack(byte[] data)
		{
			int pos = 0;
			return Read(data, ref pos);
		}

		public static byte[] Pack(JToken token)
		{
			MemoryStream ms = new MemoryStream();
			Write(ms, token);
			return ms.ToArray();
		}

		static JToken Read(byte[] b, ref int p)
		{
			byte t = b[p++];
			if (t <= 0x7f) return new JValue((long)t);
			if (t >= 0xe0) return new JValue((long)(sbyte)t);
			if ((t & 0xf0) == 0x80) return ReadMap(b, ref p, t & 0x0f);
			if ((t & 0xf0) == 0x90) return ReadArray(b, ref p, t & 0x0f);
			if ((t & 0xe0) == 0xa0) return ReadStr(b, ref p, t & 0x1f);
			switch (t)
			{
				case 0xc0: return JValue.CreateNull();
				case 0xc2: return new JValue(false);
				case 0xc3: return new JValue(true);
				// A bin payload of any size comes back as a base64 string, so the tree cannot tell
				// it apart from a str.
				case 0xc4: return new JValue(Convert.ToBase64String(Bytes(b, ref p, (int)Uint(b, ref p, 1))));
				case 0xc5: return new JValue(Convert.ToBase64String(Bytes(b, ref p, (int)Uint(b, ref p, 2))));
				case 0xc6: return new JValue(Convert.ToBase64String(Bytes(b, ref p, (int)Uint(b, ref p, 4))));
				case 0xca: { byte[] f = Bytes(b, ref p, 4); if (BitConverter.IsLittleEndian) Array.Reverse(f); return new JValue((double)BitConverter.ToSingle(f, 0)); }
				case 0xcb: { byte[] f = Bytes(b, ref p, 8); if (BitConverter.IsLittleEndian) Array.Reverse(f); return new JValue(BitConverter.ToDouble(f, 0)); }
				case 0xcc: return new JValue((long)Uint(b, ref p, 1));
				case 0xcd: return new JValue((long)Uint(b, ref p, 2));
				case 0xce: return new JValue((long)Uint(b, ref p, 4));
				case 0xcf: return new JValue((long)Uint(b, ref p, 8));
				case 0xd0: return new JValue((long)(sbyte)Uint(b, ref p, 1));
				case 0xd1: return new JValue((long)(short)Uint(b, ref p, 2));
				case 0xd2: return new JValue((long)(int)Uint(b, ref p, 4));
				case 0xd3: return new JValue((long)Uint(b, ref p, 8));
				case 0xd9: return ReadStr(b, ref p, (int)Uint(b, ref p, 1));
				case 0xda: return ReadStr(b, ref p, (int)Uint(b, ref p, 2));
				case 0xdb: return ReadStr(b, ref p, (int)Uint(b, ref p, 4));
				case 0xdc: return ReadArray(b, ref p, (int)Uint(b, ref p, 2));
				case 0xdd: return ReadArray(b, ref p, (int)Uint(b, ref p, 4));
				case 0xde: return ReadMap(b, ref p, (int)Uint(b, ref p, 2));
				case 0xdf: return ReadMap(b, ref p, (int)Uint(b, ref p, 4));
			}
			// The ext and fixext types that MessagePack defines (0xc7–0xc9, 0xd4–0xd8) are not
			// read here and end in this exception.
			throw new InvalidDataException("msgpack type 0x" + t.ToString("x2"));
		}

		static ulong Uint(byte[] b, ref int p, int n)
		{
			ulong v = 0;
			for (int i = 0; i < n; i++) v = (v << 8) | b[p++];
			return v;
		}

		static byte[] Bytes(byte[] b, ref int p, int n)
		{
			byte[] r = new byte[n];
			Array.Copy(b, p, r, 0, n);
			p += n;
			return r;
		}

		static JToken ReadStr(byte[] b, ref int p, int n)
		{
			string s = Encoding.UTF8.GetString(b, p, n);
			p += n;
			return new JValue(s);
		}

		static JToken ReadArray(byte[] b, ref int p, int n)
		{
			JArray a = new JArray();
			for (int i = 0; i < n; i++) a.Add(Read(b, ref p));
			return a;
		}

		static JToken ReadMap(byte[] b, ref int p, int n)
		{
			JObject o = new JObject();
			for (int i = 0; i < n; i++)
			{
				string key = Read(b, ref p).ToString();
				o[key] = Read(b, ref p);
			}
			return o;
		}

		static void Write(Stream s, JToken t)
		{
			switch (t == null ? JTokenType.Null : t.Type)
			{
				case JTokenType.Object:
					JObject o = (JObject)t;
					Head(s, 0x80, 0xde, 0xdf, o.Count);
					foreach (var pair in o) { WriteStr(s, pair.Key); Write(s, pair.Value); }
					break;
				case JTokenType.Array:
					JArray a = (JArray)t;
					Head(s, 0x90, 0xdc, 0xdd, a.Count);
					foreach (JToken e in a) Write(s, e);
					break;
				case JTokenType.Integer:
					long v = t.Value<long>();
					if (v >= 0 && v <= 0x7f) s.WriteByte((byte)v);
					else if (v < 0 && v >= -32) s.WriteByte((byte)(sbyte)v);
					else if (v >= int.MinValue && v <= int.MaxValue) { s.WriteByte(0xd2); Big(s, (ulong)v, 4); }
					else { s.WriteByte(0xd3); Big(s, (ulong)v, 8); }
					break;
				case JTokenType.Float:
					// Every float goes out as float64, even one that came in as float32.
					byte[] d = BitConverter.GetBytes(t.Value<double>());
					if (BitConverter.IsLittleEndian) Array.Reverse(d);
					s.WriteByte(0xcb); s.Write(d, 0, 8);
					break;
				case JTokenType.Boolean:
					s.WriteByte(t.Value<bool>() ? (byte)0xc3 : (byte)0xc2);
					break;
				case JTokenType.Null:
				case JTokenType.Undefined:
					s.WriteByte(0xc0);
					break;
				default:
					WriteStr(s, t.ToString());
					break;
			}
		}

		static void WriteStr(Stream s, string str)
		{
			byte[] b = Encoding.UTF8.GetBytes(str);
			if (b.Length < 32) s.WriteByte((byte)(0xa0 | b.Length));
			else if (b.Length < 0x100) { s.WriteByte(0xd9); Big(s, (ulong)b.Length, 1); }
			else if (b.Length < 0x10000) { s.WriteByte(0xda); Big(s, (ulong)b.Length, 2); }
			else { s.WriteByte(0xdb); Big(s, (ulong)b.Length, 4); }
			s.Write(b, 0, b.Length);
		}

		static void Head(Stream s, byte fix, byte t16, byte t32, int n)
		{
			if (n < 16) s.WriteByte((byte)(fix | n));
			else if (n < 0x10000) { s.WriteByte(t16); Big(s, (ulong)n, 2); }
			else { s.WriteByte(t32); Big(s, (ulong)n, 4); }
		}

		static void Big(Stream s, ulong v, int n)
		{
			for (int i = n - 1; i >= 0; i--) s.WriteByte((byte)(v >> (8 * i)));
		}
	}
}
