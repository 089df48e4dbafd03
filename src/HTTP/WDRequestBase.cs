/*
 * Base of every game server request. It keeps the request fields in m_RequestData (the device ID,
 * client version and locale here; the subclasses add theirs) and the response that Send fills.
 * Send posts the fields to the api's URI as one JSON envelope {"passphrase","data"}: data is the
 * fields' JSON sealed by CryptoWeb under a fresh passphrase, or plain under NoneCryptoWeb's
 * "None Secure Mode" passphrase when no WebClient.secureRandom is set. The answer is
 * {"data"} sealed the same way with the same passphrase, which goes to the response's
 * ParsingMessage, or {"errorCode","errorMsg"} (any HTTP status), which goes to ParsingErrorMessage.
 * Any other failure is a client error: SetError, code -1. Send never throws.
 * The concrete response is read through each subclass's own Response property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using JsonFx.Json;
using Utils;

namespace HTTP
{
	public abstract class WDRequestBase
	{
		private const int TIMEOUT = 10000;          // ms
		private readonly string UDID = "udid";
		private readonly string CLIENT_VERSION = "clientVer";
		private readonly string LOCALE = "locale";

		private string m_Api;
		private string m_ApiUri;

		protected Dictionary<string, object> m_RequestData = new Dictionary<string, object>();
		protected WDResponseBase m_Response;

		protected WDRequestBase(string api, WDResponseBase response)
		{
			m_Api = api;
			m_Response = response;
			SetApiUri(WebClient.SCHOOR_URL + "/" + api);
		}

		protected void SetApiUri(string uri)
		{
			m_ApiUri = uri;
		}

		// 단말 식별값
		public string UdID { get { return System.Convert.ToString(m_RequestData[UDID]); } set { m_RequestData[UDID] = value; } }
		// 클라이언트 버전
		public string ClientVer { get { return System.Convert.ToString(m_RequestData[CLIENT_VERSION]); } set { m_RequestData[CLIENT_VERSION] = value; } }
		// 언어 (Config.language)
		public int Locale { get { return System.Convert.ToInt32(m_RequestData[LOCALE]); } set { m_RequestData[LOCALE] = value; } }

		// 동기 전송: 결과는 m_Response 에 채워진다.
		public void Send()
		{
			try
			{
				CryptoWeb crypto = WebClient.secureRandom != null ? CryptoFactory.createCryptoForWeb() : new NoneCryptoWeb();
				string passphrase = crypto.CreatePassphrase();
				Dictionary<string, object> envelope = new Dictionary<string, object>();
				envelope["passphrase"] = passphrase;
				envelope["data"] = crypto.EncryptWithJson(passphrase, m_RequestData);

				IDictionary<string, object> root;
				try
				{
					root = JsonReader.Deserialize<Dictionary<string, object>>(Post(JsonWriter.Serialize(envelope)));
				}
				catch (WebException e)
				{
					// An error status may still carry the server's {"errorCode","errorMsg"}.
					root = ReadErrorBody(e);
					if (root == null || !root.ContainsKey("errorCode"))
						throw;
				}

				if (root.ContainsKey("errorCode"))
				{
					m_Response.ParsingErrorMessage(root);
					return;
				}
				if (!root.ContainsKey("data"))
					throw new Exception("no data in the answer");
				IDictionary<string, object> message = crypto.DecryptWithJson(passphrase, root["data"]);
				if (message == null)
					throw new Exception("undecodable data in the answer");
				m_Response.ParsingMessage(message);
			}
			catch (Exception e)
			{
				WDLogger.LogError("[{0}] {1}: {2}", m_Api, m_ApiUri, e.Message);
				m_Response.SetError(e.Message);
			}
		}

		private string Post(string body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_ApiUri);
			request.Method = "POST";
			request.ContentType = "application/json; charset=utf-8";
			request.Timeout = TIMEOUT;
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			request.ContentLength = bytes.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(bytes, 0, bytes.Length);
			}
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		private static IDictionary<string, object> ReadErrorBody(WebException e)
		{
			if (e.Response == null)
				return null;
			try
			{
				using (StreamReader reader = new StreamReader(e.Response.GetResponseStream(), Encoding.UTF8))
				{
					return JsonReader.Deserialize(reader.ReadToEnd()) as IDictionary<string, object>;
				}
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				e.Response.Close();
			}
		}
	}
}
