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
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public Hashtable headers
		{
			get
			{
				var h = new Hashtable();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		// the fields url-encoded: name=value&...
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)).ToArray())); }
		}
	}

	public sealed class WWW : IDisposable
	{
		volatile bool done;
		byte[] result;
		string failure;
		Thread worker;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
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
					string local = new Uri(url).LocalPath;
					// a sound bundle that is not here reads as a blank one (Placeholder.IsSound), and so does a
					// bundle of the game's downloads (a file with no extension; its prefab is a placeholder)
					if (!File.Exists(local) && (Placeholder.IsSound(local) || Path.GetExtension(local) == "")) { result = new byte[0]; return; }
					result = File.ReadAllBytes(local);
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
					using (var s = reply.GetResponseStream())
					using (var m = new MemoryStream())
					{
						s.CopyTo(m);
						result = m.ToArray();
					}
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
		/// <summary>
		/// progress is only 0 or 1 here, unlike Unity, which reports the fraction downloaded so
		/// far.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? result ?? new byte[0] : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return done && result != null ? new UTF8Encoding(false).GetString(result).TrimStart('\uFEFF') : ""; } }
		public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
		/// <summary>
		/// texture is always a new blank 2x2 texture here, not one decoded from the downloaded
		/// bytes as in Unity.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public AudioClip audioClip { get { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; } }
		public AssetBundle assetBundle { get { return done && failure == null ? new AssetBundle { name = Path.GetFileNameWithoutExtension(url), folder = Path.GetFileName(Path.GetDirectoryName(new Uri(url).LocalPath)), sound = Placeholder.IsSound(new Uri(url).LocalPath), prefab = result != null && result.Length == 0 } : null; } }
		public void Dispose() { }

		/// <summary>
		/// version is ignored and nothing is cached: every call downloads anew, unlike Unity's
		/// cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}
}
