// Stand-in for the PayPal NVP SDK's NVPCodec: name=value pairs joined by '&', names and values URL-escaped. Decode adds the
// pairs of a reply, and the indexer reads a value by name (null when absent).
using System.Collections.Specialized;
using System.Net;

namespace PayPalLibrary
{
	public class NVPCodec : NameValueCollection
	{
		public void Decode(string nvpstring)
		{
			foreach (string pair in nvpstring.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int equals = pair.IndexOf('=');
				string name = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
				Add(WebUtility.UrlDecode(name), WebUtility.UrlDecode(value));
			}
		}
	}
}
