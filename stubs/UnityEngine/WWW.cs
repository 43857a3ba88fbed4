// Stand-in of the Unity engine: WWW and WWWForm over real HTTP (HttpWebRequest), sent to the address EngineHost.MapUrl gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<string> names = new List<string>();
		readonly List<byte[]> contents = new List<byte[]>();
		readonly List<string> fileNames = new List<string>();
		readonly List<string> mimeTypes = new List<string>();
		readonly string boundary = "----UnityForm" + Guid.NewGuid().ToString("N").Substring(0, 16);
		bool multipart;

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e)
		{
			names.Add(fieldName); contents.Add(e.GetBytes(value ?? "")); fileNames.Add(null); mimeTypes.Add("text/plain; charset=\"utf-8\"");
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			multipart = true;
			names.Add(fieldName); this.contents.Add(contents); fileNames.Add(fileName ?? "file.dat"); mimeTypes.Add(mimeType ?? "application/octet-stream");
		}

		public Hashtable headers
		{
			get
			{
				var h = new Hashtable();
				h["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		// url-encoded fields, or a multipart body once binary data is added
		public byte[] data
		{
			get
			{
				if (!multipart)
				{
					var parts = names.Select((n, i) => WWW.EscapeURL(n) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(contents[i])));
					return Encoding.UTF8.GetBytes(string.Join("&", parts.ToArray()));
				}
				var body = new MemoryStream();
				Action<string> write = s => { var b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
				for (int i = 0; i < names.Count; i++)
				{
					write("--" + boundary + "\r\n");
					write("Content-Disposition: form-data; name=\"" + names[i] + "\"" + (fileNames[i] != null ? "; filename=\"" + fileNames[i] + "\"" : "") + "\r\n");
					write("Content-Type: " + mimeTypes[i] + "\r\n\r\n");
					body.Write(contents[i], 0, contents[i].Length);
					write("\r\n");
				}
				write("--" + boundary + "--\r\n");
				return body.ToArray();
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		volatile bool done;
		byte[] result;
		string failure;
		Dictionary<string, string> replyHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		Thread worker;

		public WWW(string url) : this(url, null, (IDictionary)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (IDictionary)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers) { }

		WWW(string url, byte[] postData, IDictionary headers)
		{
			this.url = url;
			var sent = new List<KeyValuePair<string, string>>();
			if (headers != null)
				foreach (DictionaryEntry e in headers) sent.Add(new KeyValuePair<string, string>(e.Key.ToString(), e.Value == null ? "" : e.Value.ToString()));
			worker = new Thread(() => Perform(postData, sent)) { IsBackground = true };
			worker.Start();
		}

		void Perform(byte[] postData, List<KeyValuePair<string, string>> headers)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					result = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				var web = (HttpWebRequest)WebRequest.Create(EngineHost.MapUrl(url));
				web.Method = postData != null ? "POST" : "GET";
				// the server checks signatures made over the original address
				web.Headers["X-Original-Host"] = new Uri(url).Authority;
				foreach (var h in headers)
				{
					switch (h.Key.ToLowerInvariant())
					{
						case "content-type": web.ContentType = h.Value; break;
						case "user-agent": web.UserAgent = h.Value; break;
						case "accept": web.Accept = h.Value; break;
						case "content-length": break;
						default: web.Headers[h.Key] = h.Value; break;
					}
				}
				if (postData != null)
				{
					if (web.ContentType == null) web.ContentType = "application/x-www-form-urlencoded";
					web.ContentLength = postData.Length;
					using (var s = web.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				HttpWebResponse reply;
				try { reply = (HttpWebResponse)web.GetResponse(); }
				catch (WebException e)
				{
					reply = e.Response as HttpWebResponse;
					if (reply == null) throw;
				}
				using (reply)
				{
					var headersRead = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					headersRead["STATUS"] = "HTTP/" + reply.ProtocolVersion + " " + (int)reply.StatusCode + " " + reply.StatusDescription;
					foreach (string key in reply.Headers.AllKeys) headersRead[key.ToUpperInvariant()] = reply.Headers[key];
					using (var s = reply.GetResponseStream())
					using (var m = new MemoryStream())
					{
						s.CopyTo(m);
						result = m.ToArray();
					}
					replyHeaders = headersRead;
					if ((int)reply.StatusCode >= 400) failure = (int)reply.StatusCode + " " + reply.StatusDescription;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				result = result ?? new byte[0];
			}
			finally { done = true; }
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public float uploadProgress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? result ?? new byte[0] : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return done && result != null ? new UTF8Encoding(false).GetString(result).TrimStart('\uFEFF') : ""; } }
		public Dictionary<string, string> responseHeaders { get { return done ? replyHeaders : new Dictionary<string, string>(); } }
		public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public Texture2D textureNonReadable { get { return texture; } }
		public AudioClip audioClip { get { return GetAudioClip(false); } }
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
		public AssetBundle assetBundle { get { return done && failure == null ? new AssetBundle { name = Path.GetFileNameWithoutExtension(url) } : null; } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (var b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			var bytes = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '+') bytes.Add((byte)' ');
				else if (s[i] == '%' && i + 2 < s.Length) { bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
				else bytes.AddRange(e.GetBytes(s[i].ToString()));
			}
			return e.GetString(bytes.ToArray());
		}
	}
}
