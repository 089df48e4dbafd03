/* Stand-in for UnityEngine.WWW (engine): an http(s):// request is a real GET (or POST when post data is given) made
 * with System.Net on a background thread; file:// reads the file. When it finishes, text/bytes/responseHeaders/error are
 * set and then isDone; a coroutine can yield the WWW (it is a CustomYieldInstruction). EscapeURL form-encodes
 * UTF-8 as Unity does (space as '+', lowercase %xx). */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		HttpWebRequest m_Request;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			var thread = new Thread(() => Run(postData, headers)) { IsBackground = true, Name = "WWW " + url };
			thread.Start();
		}

		void Run(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var uri = new Uri(m_Url);
				if (uri.IsFile)
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
				else
					Http(postData, headers);
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}

		void Http(byte[] postData, Dictionary<string, string> headers)
		{
			m_Request = (HttpWebRequest)WebRequest.Create(m_Url);
			m_Request.Method = postData != null ? "POST" : "GET";
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
						m_Request.ContentType = h.Value;
					else if (string.Equals(h.Key, "User-Agent", StringComparison.OrdinalIgnoreCase))
						m_Request.UserAgent = h.Value;
					else
						m_Request.Headers[h.Key] = h.Value;
				}
			if (postData != null)
			{
				if (m_Request.ContentType == null)
					m_Request.ContentType = "application/x-www-form-urlencoded";
				m_Request.ContentLength = postData.Length;
				using (Stream s = m_Request.GetRequestStream())
					s.Write(postData, 0, postData.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)m_Request.GetResponse();
			}
			catch (WebException e)
			{
				response = e.Response as HttpWebResponse;
				if (response == null)
					throw;
			}
			using (response)
			{
				var headersRead = new Dictionary<string, string>();
				headersRead["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.ProtocolVersion, (int)response.StatusCode, response.StatusDescription);
				foreach (string key in response.Headers.AllKeys)
					headersRead[key.ToUpperInvariant()] = response.Headers[key];
				using (var ms = new MemoryStream())
				{
					using (Stream s = response.GetResponseStream())
						s.CopyTo(ms);
					m_Bytes = ms.ToArray();
				}
				m_Headers = headersRead;
				int code = (int)response.StatusCode;
				if (code < 200 || code >= 300)
					m_Error = code + " " + response.StatusDescription;
			}
		}

		public override bool keepWaiting { get { return !m_Done; } }
		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
		public Dictionary<string, string> responseHeaders { get { return m_Done ? m_Headers : new Dictionary<string, string>(); } }

		public void Dispose()
		{
			HttpWebRequest r = m_Request;
			if (!m_Done && r != null)
				r.Abort();
		}

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null)
				return null;
			var sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!~*'()".IndexOf(c) >= 0)
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
