// Stand-in of the UniWeb HTTP library's Request: one HTTP request over HttpWebRequest, sent to the address EngineHost.MapUrl gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

namespace HTTP
{
	public class Request
	{
		readonly string method;
		readonly string uri;
		readonly byte[] bytes;
		volatile bool done;

		public Headers headers = new Headers();
		// Seconds to wait for the reply; 0 waits without limit.
		public int timeout;
		// Set when no reply came (connection or timeout failure); a reply with an error status is a response.
		public Exception exception;
		public Response response;

		public Request(string method, string uri)
		{
			this.method = method;
			this.uri = uri;
		}

		public Request(string method, string uri, byte[] bytes)
		{
			this.method = method;
			this.uri = uri;
			this.bytes = bytes;
		}

		// A POST of the form's fields, with the form's own Content-Type.
		public Request(string uri, WWWForm form)
		{
			this.method = "POST";
			this.uri = uri;
			this.bytes = form.data;
			foreach (System.Collections.DictionaryEntry header in (System.Collections.IDictionary)form.headers)
			{
				headers.Set(header.Key.ToString(), header.Value.ToString());
			}
		}

		public bool isDone { get { return done; } }

		// Starts the request on a worker thread; isDone tells when response or exception is set.
		public void Send()
		{
			done = false;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					response = Perform();
				}
				catch (Exception e)
				{
					exception = e;
				}
				done = true;
			});
		}

		Response Perform()
		{
			HttpWebRequest web = (HttpWebRequest)WebRequest.Create(EngineHost.MapUrl(uri));
			web.Method = method;
			web.Timeout = (timeout > 0) ? timeout * 1000 : Timeout.Infinite;
			web.ReadWriteTimeout = web.Timeout;
			// The server checks signatures made over the original address.
			web.Headers["X-Original-Host"] = new Uri(uri).Authority;
			foreach (KeyValuePair<string, string> header in headers)
			{
				switch (header.Key.ToLowerInvariant())
				{
				case "content-type": web.ContentType = header.Value; break;
				case "user-agent": web.UserAgent = header.Value; break;
				case "accept": web.Accept = header.Value; break;
				default: web.Headers[header.Key] = header.Value; break;
				}
			}
			if (bytes != null)
			{
				web.ContentLength = bytes.Length;
				using (Stream body = web.GetRequestStream())
				{
					body.Write(bytes, 0, bytes.Length);
				}
			}
			HttpWebResponse reply;
			try
			{
				reply = (HttpWebResponse)web.GetResponse();
			}
			catch (WebException e)
			{
				reply = e.Response as HttpWebResponse;
				if (reply == null)
				{
					throw;
				}
			}
			using (reply)
			using (Stream stream = reply.GetResponseStream())
			using (MemoryStream content = new MemoryStream())
			{
				stream.CopyTo(content);
				return new Response(content.ToArray());
			}
		}
	}

	// Request headers by name; Set replaces an earlier value of the same name.
	public class Headers : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public void Set(string name, string value)
		{
			values[name] = value;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class Response
	{
		public Response(byte[] bytes)
		{
			Bytes = bytes;
		}

		public byte[] Bytes { get; private set; }

		// The body read as UTF-8.
		public string Text { get { return System.Text.Encoding.UTF8.GetString(Bytes); } }
	}
}
