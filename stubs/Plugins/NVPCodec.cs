// Stand-in for the PayPal NVP SDK's NVPCodec: name=value pairs joined by '&', names and values URL-escaped. Decode adds the
// pairs of a reply, the indexer reads a value by name (null when absent), and Encode writes the pairs back.
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace PayPalLibrary
{
	public class NVPCodec : NameValueCollection
	{
		public string Encode()
		{
			StringBuilder text = new StringBuilder();
			foreach (string name in AllKeys)
			{
				if (text.Length > 0)
					text.Append('&');
				text.Append(WebUtility.UrlEncode(name)).Append('=').Append(WebUtility.UrlEncode(this[name]));
			}
			return text.ToString();
		}

		public void Decode(string nvpstring)
		{
			Clear();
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
