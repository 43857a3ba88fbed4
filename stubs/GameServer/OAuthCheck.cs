// Stand-in of the game's server: checks the OAuth 1.0 HMAC-SHA1 signature that NpOAuthController puts
// in the Authorization header (RFC 5849), over the original URL (host from X-Original-Host) and the
// form fields as sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public static class OAuthCheck
	{
		public const string ConsumerKey = "YOUR_CONSUMER_KEY";
		public const string ConsumerSecret = "YOUR_CONSUMER_SECRET";

		// Reads the oauth_* values of an "OAuth k="v", ..." header; null when it is not one.
		public static Dictionary<string, string> ParseHeader(string header)
		{
			if (header == null || !header.StartsWith("OAuth ", StringComparison.Ordinal)) return null;
			var d = new Dictionary<string, string>();
			foreach (string part in header.Substring(6).Split(','))
			{
				int eq = part.IndexOf('=');
				if (eq < 0) continue;
				string k = part.Substring(0, eq).Trim();
				string v = part.Substring(eq + 1).Trim().Trim('"');
				d[Uri.UnescapeDataString(k)] = Uri.UnescapeDataString(v);
			}
			return d;
		}

		// True when the signature matches; the token secret is "" for the first (token-less) request.
		public static bool Verify(string method, string url, Dictionary<string, string> oauth,
			IEnumerable<KeyValuePair<string, string>> signedParams, string tokenSecret)
		{
			string sig;
			if (oauth == null || !oauth.TryGetValue("oauth_signature", out sig)) return false;
			string key;
			if (!oauth.TryGetValue("oauth_consumer_key", out key) || key != ConsumerKey) return false;
			return Signature(method, url, oauth, signedParams, tokenSecret) == sig;
		}

		public static string Signature(string method, string url, Dictionary<string, string> oauth,
			IEnumerable<KeyValuePair<string, string>> signedParams, string tokenSecret)
		{
			var all = new List<KeyValuePair<string, string>>();
			foreach (var p in oauth)
				if (p.Key != "oauth_signature" && p.Key != "realm") all.Add(p);
			int q = url.IndexOf('?');
			if (q >= 0)
			{
				foreach (string pair in url.Substring(q + 1).Split('&'))
				{
					string[] kv = pair.Split('=');
					all.Add(new KeyValuePair<string, string>(kv[0], kv.Length > 1 ? kv[1] : ""));
				}
				url = url.Substring(0, q);
			}
			if (signedParams != null) all.AddRange(signedParams);
			string norm = string.Join("&", all
				.Select(p => new KeyValuePair<string, string>(Encode(p.Key), Encode(p.Value)))
				.OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal)
				.Select(p => p.Key + "=" + p.Value));
			string baseString = method.ToUpperInvariant() + "&" + Encode(url) + "&" + Encode(norm);
			var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode(ConsumerSecret) + "&" + Encode(tokenSecret ?? "")));
			return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
		}

		// RFC 3986 percent-encoding: everything but A-Z a-z 0-9 - . _ ~
		public static string Encode(string s)
		{
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
			{
				char c = (char)b;
				if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~')
					sb.Append(c);
				else
					sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
