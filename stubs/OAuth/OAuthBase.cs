// Stand-in for OAuth.OAuthBase, the OAuth 1.0 helper that CancelBid was built with and that no
// package serves. Written from its callers in Form1.cs and from RFC 5849, with only the members
// they call: the time stamp, the nonce and the PLAINTEXT and HMAC-SHA1 signatures.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace OAuth
{
	public class OAuthBase
	{
		public enum SignatureTypes
		{
			HMACSHA1, PLAINTEXT
		}

		public string GenerateTimeStamp()
		{
			return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
		}

		public string GenerateNonce()
		{
			return Guid.NewGuid().ToString("N");
		}

		// PLAINTEXT: the key, encoded once more for the form body it is pasted into.
		// HMACSHA1: base64 of HMAC-SHA1 over METHOD&enc(url)&enc(parameters) (RFC 5849 3.4).
		public string GenerateSignature(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret, string httpMethod, string timeStamp, string nonce, SignatureTypes signatureType, out string normalizedUrl, out string normalizedRequestParameters)
		{
			normalizedUrl = "";
			normalizedRequestParameters = "";

			string key = Encode(consumerSecret) + "&" + Encode(tokenSecret);
			if (signatureType == SignatureTypes.PLAINTEXT)
				return Encode(key);

			List<KeyValuePair<string, string>> prm = new List<KeyValuePair<string, string>>();
			foreach (string pair in url.Query.TrimStart('?').Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int pos = pair.IndexOf('=');
				string name = pos < 0 ? pair : pair.Substring(0, pos);
				string value = pos < 0 ? "" : pair.Substring(pos + 1);
				prm.Add(new KeyValuePair<string, string>(Encode(Uri.UnescapeDataString(name)), Encode(Uri.UnescapeDataString(value))));
			}
			prm.Add(new KeyValuePair<string, string>("oauth_consumer_key", Encode(consumerKey)));
			prm.Add(new KeyValuePair<string, string>("oauth_nonce", Encode(nonce)));
			prm.Add(new KeyValuePair<string, string>("oauth_signature_method", "HMAC-SHA1"));
			prm.Add(new KeyValuePair<string, string>("oauth_timestamp", Encode(timeStamp)));
			if (!string.IsNullOrEmpty(token))
				prm.Add(new KeyValuePair<string, string>("oauth_token", Encode(token)));
			prm.Add(new KeyValuePair<string, string>("oauth_version", "1.0"));
			prm.Sort(delegate(KeyValuePair<string, string> a, KeyValuePair<string, string> b)
			{
				int c = string.CompareOrdinal(a.Key, b.Key);
				return c != 0 ? c : string.CompareOrdinal(a.Value, b.Value);
			});

			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> p in prm)
				sb.Append(sb.Length > 0 ? "&" : "").Append(p.Key).Append('=').Append(p.Value);

			normalizedUrl = url.Scheme + "://" + url.Host + (url.IsDefaultPort ? "" : ":" + url.Port) + url.AbsolutePath;
			normalizedRequestParameters = sb.ToString();

			string basestring = httpMethod.ToUpperInvariant() + "&" + Encode(normalizedUrl) + "&" + Encode(normalizedRequestParameters);
			using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(basestring)));
		}

		// RFC 3986 percent-encoding: unreserved characters kept, the rest as %XX in capitals.
		private static string Encode(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(value ?? ""))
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
