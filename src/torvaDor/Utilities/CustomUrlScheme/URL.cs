/*
 * A URL as received through the app's custom URL scheme. query maps each name of the query string
 * (after '?', up to any '#') to its unescaped value; a name without '=' maps to an empty string.
 */
using System;
using System.Collections.Generic;

namespace torvaDor.Utilities.CustomUrlScheme {
	public class URL {
		public Dictionary<string, string> query { get; private set; }

		public URL(string url) {
			query = new Dictionary<string, string>();

			int start = url.IndexOf('?');
			if (start < 0) {
				return;
			}
			string queryString = url.Substring(start + 1);
			int fragment = queryString.IndexOf('#');
			if (fragment >= 0) {
				queryString = queryString.Substring(0, fragment);
			}

			foreach (string pair in queryString.Split('&')) {
				if (pair.Length == 0) {
					continue;
				}
				int equals = pair.IndexOf('=');
				string name = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
				query[Unescape(name)] = Unescape(value);
			}
		}

		private static string Unescape(string text) {
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}
	}
}
