// Stand-in for the Unity engine: WWW and WWWForm over HttpClient. Only hosts named in the setting UNITY_HOSTS
// ("host=addr:port;host2=addr:port") are reached, over plain http at the mapped address; any other host fails at once,
// as does every request when UNITY_INTERNET is "none" (no network).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	// The request runs in the background from the constructor; isDone polls it and never blocks the frame.
	public class WWW : IDisposable
	{
		// No proxy: a request goes straight to the mapped address.
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });

		readonly Task m_Task;
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			string target = MappedUrl(url);
			if (target == null || Engine.Setting("UNITY_INTERNET") == "none")
			{
				m_Error = "Cannot resolve destination host";
				m_Task = Task.CompletedTask;
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
			if (form != null)
			{
				request.Content = new ByteArrayContent(form.data);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			m_Task = Task.Run(() => Send(request));
		}

		public bool isDone
		{
			get { return m_Task.IsCompleted; }
		}

		// null on success; "404 Not Found" and the like for an HTTP error status; else the failure's message.
		public string error
		{
			get { return isDone ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose()
		{
			m_Cancel.Cancel();
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token).ConfigureAwait(false);
					int status = (int)response.StatusCode;
					if (status >= 400)
						m_Error = status + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}

		// http://addr:port with the url's path and query when its host is mapped, else null.
		static string MappedUrl(string url)
		{
			Uri uri;
			string hosts = Engine.Setting("UNITY_HOSTS");
			if (hosts == null || !Uri.TryCreate(url, UriKind.Absolute, out uri))
				return null;
			foreach (string entry in hosts.Split(';'))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0 && string.Equals(entry.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
					return "http://" + entry.Substring(eq + 1).Trim() + uri.PathAndQuery;
			}
			return null;
		}
	}

	// Fields are sent as application/x-www-form-urlencoded.
	public class WWWForm
	{
		List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
		}
	}
}
