// Stand-in of the OAuth library (namespace OAuth): an OAuth 1.0 Authorization header signed with HMAC-SHA1 (RFC 5849).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace OAuth
{
	// Request parameters that take part in the signature, in the form they are sent.
	public class WebParameterCollection
	{
		internal readonly List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

		public void Add(string name, string value)
		{
			pairs.Add(new KeyValuePair<string, string>(name, value));
		}
	}

	public class OAuthRequest
	{
		public string Method { get; set; }
		public string ConsumerKey { get; set; }
		public string ConsumerSecret { get; set; }
		// May carry a query string; the signature uses the address without it, and the query's
		// parameters come in through the parameter collection.
		public string RequestUrl { get; set; }
		public string Token { get; set; }
		public string TokenSecret { get; set; }

		public string GetAuthorizationHeader(NameValueCollection parameters)
		{
			WebParameterCollection values = new WebParameterCollection();
			foreach (string name in parameters.AllKeys)
			{
				foreach (string value in parameters.GetValues(name))
				{
					values.Add(name, value);
				}
			}
			return GetAuthorizationHeader(values);
		}

		// "OAuth oauth_consumer_key=..., oauth_signature=..." with a fresh nonce and timestamp.
		public string GetAuthorizationHeader(WebParameterCollection parameters)
		{
			SortedDictionary<string, string> oauth = new SortedDictionary<string, string>(StringComparer.Ordinal);
			oauth["oauth_consumer_key"] = ConsumerKey;
			oauth["oauth_nonce"] = Guid.NewGuid().ToString("N");
			oauth["oauth_signature_method"] = "HMAC-SHA1";
			oauth["oauth_timestamp"] = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
			if (!string.IsNullOrEmpty(Token))
			{
				oauth["oauth_token"] = Token;
			}
			oauth["oauth_version"] = "1.0";

			// Names and values are read as sent (URL-decoded), then encoded the RFC 3986 way.
			List<KeyValuePair<string, string>> all = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, string> pair in oauth)
			{
				all.Add(new KeyValuePair<string, string>(Encode(pair.Key), Encode(pair.Value)));
			}
			foreach (KeyValuePair<string, string> pair in parameters.pairs)
			{
				all.Add(new KeyValuePair<string, string>(Encode(Uri.UnescapeDataString(pair.Key ?? "")), Encode(Uri.UnescapeDataString(pair.Value ?? ""))));
			}
			string normalized = string.Join("&", all
				.OrderBy(p => p.Key, StringComparer.Ordinal)
				.ThenBy(p => p.Value, StringComparer.Ordinal)
				.Select(p => p.Key + "=" + p.Value).ToArray());

			string url = RequestUrl;
			int query = url.IndexOf('?');
			if (query >= 0)
			{
				url = url.Substring(0, query);
			}
			string baseString = Method.ToUpperInvariant() + "&" + Encode(url) + "&" + Encode(normalized);
			string key = Encode(ConsumerSecret ?? "") + "&" + Encode(TokenSecret ?? "");
			using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
			{
				oauth["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
			}
			return "OAuth " + string.Join(",", oauth.Select(p => p.Key + "=\"" + Encode(p.Value) + "\"").ToArray());
		}

		// RFC 3986 percent-encoding of UTF-8 bytes: only A-Z a-z 0-9 - . _ ~ stay as they are.
		static string Encode(string value)
		{
			StringBuilder result = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(value ?? ""))
			{
				char c = (char)b;
				if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~')
				{
					result.Append(c);
				}
				else
				{
					result.Append('%').Append(((int)b).ToString("X2"));
				}
			}
			return result.ToString();
		}
	}
}
