// Stand-in of the game's server: HTTP/1.1 and WebSocket (RFC 6455) on a plain TCP socket. Mono's
// HttpListener cannot accept WebSockets (AcceptWebSocketAsync is not implemented there), and the
// client reaches HTTP and WebSocket at the same address, so both are read here from one listener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public class HttpRequest
	{
		public string Path, Query = "";
		public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public byte[] Body = new byte[0];
		public Stream Stream;

		public string Header(string name) { string v; return Headers.TryGetValue(name, out v) ? v : null; }

		public string QueryValue(string key)
		{
			foreach (string pair in Query.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == key) return WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return null;
		}

		public bool IsWebSocket
		{
			get { return (Header("Upgrade") ?? "").Equals("websocket", StringComparison.OrdinalIgnoreCase) && Header("Sec-WebSocket-Key") != null; }
		}

		// Reads one request; null when the connection closed first.
		public static HttpRequest Read(Stream s)
		{
			string line = ReadLine(s);
			if (string.IsNullOrEmpty(line)) return null;
			string[] parts = line.Split(' ');
			var req = new HttpRequest { Stream = s };
			string target = parts.Length > 1 ? parts[1] : "/";
			if (target.StartsWith("http://") || target.StartsWith("https://")) target = new Uri(target).PathAndQuery;
			int q = target.IndexOf('?');
			req.Path = q < 0 ? target : target.Substring(0, q);
			if (q >= 0) req.Query = target.Substring(q + 1);
			while (!string.IsNullOrEmpty(line = ReadLine(s)))
			{
				int colon = line.IndexOf(':');
				if (colon > 0) req.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
			}
			if ((req.Header("Expect") ?? "").Equals("100-continue", StringComparison.OrdinalIgnoreCase))
			{
				byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				s.Write(cont, 0, cont.Length);
			}
			int len;
			// Only a body sized by Content-Length is read. A chunked body (HTTP/1.1
			// Transfer-Encoding: chunked) is not decoded here, and its bytes stay on the stream.
			if (int.TryParse(req.Header("Content-Length"), out len) && len > 0) req.Body = ReadExactly(s, len);
			return req;
		}

		static string ReadLine(Stream s)
		{
			var sb = new List<byte>();
			int b;
			while ((b = s.ReadByte()) >= 0)
			{
				if (b == '\n') break;
				if (b != '\r') sb.Add((byte)b);
			}
			if (b < 0 && sb.Count == 0) return null;
			return Encoding.UTF8.GetString(sb.ToArray());
		}

		public static byte[] ReadExactly(Stream s, int n)
		{
			byte[] buf = new byte[n];
			int got = 0;
			while (got < n)
			{
				int r = s.Read(buf, got, n - got);
				if (r <= 0) throw new EndOfStreamException();
				got += r;
			}
			return buf;
		}

		public static void Respond(Stream s, int status, string contentType, byte[] body)
		{
			// Only 200, 401 and 404 get their HTTP reason phrases. Any other status goes out with
			// the phrase "Error".
			string reason = status == 200 ? "OK" : status == 401 ? "Unauthorized" : status == 404 ? "Not Found" : "Error";
			// Every response carries Connection: close, so the client does not reuse the
			// connection as HTTP/1.1 would by default.
			string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(head);
			s.Write(h, 0, h.Length);
			s.Write(body, 0, body.Length);
			s.Flush();
		}
	}

	// One accepted WebSocket: unmasked frames out, masked frames in.
	public class WsConnection
	{
		public const int TEXT = 1, BINARY = 2, CLOSE = 8, PING = 9, PONG = 10;
		readonly Stream s;
		readonly object writeLock = new object();
		public bool Open = true;

		public WsConnection(HttpRequest req)
		{
			s = req.Stream;
			string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(
				Encoding.ASCII.GetBytes(req.Header("Sec-WebSocket-Key") + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
			byte[] h = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
			s.Write(h, 0, h.Length);
			s.Flush();
		}

		// Next whole message (text or binary); opcode CLOSE when the peer closes.
		public int Receive(out byte[] data)
		{
			var msg = new MemoryStream();
			int opcode = 0;
			while (true)
			{
				byte[] h = HttpRequest.ReadExactly(s, 2);
				bool fin = (h[0] & 0x80) != 0;
				int op = h[0] & 0x0f;
				bool masked = (h[1] & 0x80) != 0;
				long len = h[1] & 0x7f;
				if (len == 126) { byte[] l = HttpRequest.ReadExactly(s, 2); len = (l[0] << 8) | l[1]; }
				else if (len == 127) { byte[] l = HttpRequest.ReadExactly(s, 8); len = 0; foreach (byte b in l) len = (len << 8) | b; }
				// An unmasked frame from the client is accepted here, while RFC 6455 has a server
				// close the connection on one.
				byte[] mask = masked ? HttpRequest.ReadExactly(s, 4) : null;
				byte[] payload = HttpRequest.ReadExactly(s, (int)len);
				if (masked) for (int i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
				if (op == PING) { Send(PONG, payload); continue; }
				if (op == PONG) continue;
				if (op == CLOSE) { data = payload; Close(); return CLOSE; }
				if (op != 0) opcode = op;
				msg.Write(payload, 0, payload.Length);
				if (fin) { data = msg.ToArray(); return opcode; }
			}
		}

		public void Send(int opcode, byte[] payload)
		{
			lock (writeLock)
			{
				if (!Open) return;
				var f = new MemoryStream();
				f.WriteByte((byte)(0x80 | opcode));
				if (payload.Length < 126) f.WriteByte((byte)payload.Length);
				else if (payload.Length < 0x10000) { f.WriteByte(126); f.WriteByte((byte)(payload.Length >> 8)); f.WriteByte((byte)payload.Length); }
				else { f.WriteByte(127); for (int i = 7; i >= 0; i--) f.WriteByte((byte)((long)payload.Length >> (8 * i))); }
				f.Write(payload, 0, payload.Length);
				byte[] frame = f.ToArray();
				s.Write(frame, 0, frame.Length);
				s.Flush();
			}
		}

		public void Close()
		{
			lock (writeLock)
			{
				if (!Open) return;
				// This only sends a close frame and marks the connection closed. Unlike RFC 6455's
				// closing handshake, it does not wait for the peer's close frame, and the stream
				// itself is left open.
				try { s.Write(new byte[] { 0x88, 0x02, 0x03, 0xe8 }, 0, 4); s.Flush(); } catch (Exception) { }
				Open = false;
			}
		}
	}
}
