/*
 * Stand-in for the game's gate and school servers (and the crash-report collector): an HttpListener on
 * 127.0.0.1 at a free port, answering from its own small state, which a test may change.
 * Requests are POSTs of {"passphrase","data"} in the client's plain mode (passphrase "None Secure Mode",
 * data = the request fields as JSON text); an answer is {"data":{res,resMsg,ts,suid,...}}, or
 * {"errorCode","errorMsg"} when ErrorCode is set or the request cannot be read. Endpoints:
 *   open.wd (gate)          client versions, notice, school {addr = this server, year}, links
 *   enter.wd                suid, owned costumes, events
 *   dressroom.wd            dressables, owned costumes
 *   shop/list.wd            products
 *   shop/prepurchase.wd     the product echoed with a payload
 *   shop/endpurchase.wd     res 0 and the product's costumes granted only when the product is in Paid; else unpaid (res 1)
 *   shop/restorepurchase.wd receipt = product ids joined by ','; the paid ones are granted (res 0, productId), none: res 2
 *   coupon.wd               a known coupon grants its costume once (res 0); otherwise res 3
 *   reporter.jsp?error=...  (GET) a crash report, kept in CrashReports
 * Nothing is paid unless test code adds the product id to Paid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
	public class SchoolServer : IDisposable
	{
		public class Product
		{
			public string ProductId, InappId, Price;
			public bool Purchasable = true;
			public long StartTs, EndTs;          // Unix ms; 0 = no limit (left out of the answer)
			public int[] Costumes = new int[0];  // granted by a paid purchase
		}

		public class SchoolEvent
		{
			public int Id, Type = 1;
			public string IconId, RefValue;
			public long StartTs, EndTs;
		}

		public const string PlainPassphrase = "None Secure Mode";

		// State, read and changed under the server's lock.
		public long Suid = 10041004;
		public string Year = "1";
		public string LatestVersion = "1.0.0", AssetVersion = "1";
		public List<int> Costumes = new List<int>();
		public List<int> Dressables = new List<int> { 100, 200, 300, 400, 500, 600, 700 };
		public List<Product> Products = new List<Product>
		{
			new Product { ProductId = "costume_pack_01", InappId = "costume_pack_01", Price = "1.99", Costumes = new[] { 101 } },
		};
		public List<SchoolEvent> Events = new List<SchoolEvent>();
		public Dictionary<string, int> Coupons = new Dictionary<string, int> { { "ABCD1234EFGH5678", 103 } };
		public HashSet<string> Paid = new HashSet<string>();
		public int ErrorCode;                    // non-zero: every school call answers {"errorCode","errorMsg"}
		public int Res;                          // non-zero: every school call answers this res with "resMsg"
		public readonly List<string> Calls = new List<string>();
		public readonly List<string> CrashReports = new List<string>();

		readonly HttpListener mListener = new HttpListener();
		readonly Thread mThread;
		readonly HashSet<string> mUsedCoupons = new HashSet<string>();

		public string Url { get; private set; }

		public SchoolServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			mListener.Prefixes.Add(Url + "/");
			mListener.Start();
			mThread = new Thread(Serve) { IsBackground = true, Name = "SchoolServer" };
			mThread.Start();
		}

		public void Dispose()
		{
			mListener.Close();
		}

		void Serve()
		{
			while (mListener.IsListening)
			{
				HttpListenerContext context;
				try { context = mListener.GetContext(); }
				catch (Exception) { return; }
				try { Handle(context); }
				catch (Exception) { }   // the client went away, or the server was closed meanwhile
			}
		}

		void Handle(HttpListenerContext context)
		{
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			string api = context.Request.Url.AbsolutePath.TrimStart('/');
			object answer;
			lock (this)
			{
				Calls.Add(api);
				try { answer = Answer(api, context.Request.QueryString["error"], body); }
				catch (Exception e) { answer = new Dictionary<string, object> { { "errorCode", 500 }, { "errorMsg", e.Message } }; }
			}
			byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		object Answer(string api, string crash, string body)
		{
			if (api == "reporter.jsp")
			{
				CrashReports.Add(crash);
				return "ok";
			}
			JObject envelope = JObject.Parse(body);
			if ((string)envelope["passphrase"] != PlainPassphrase)
				return new Dictionary<string, object> { { "errorCode", 400 }, { "errorMsg", "only the plain mode is served" } };
			JObject request = JObject.Parse((string)envelope["data"]);
			if (ErrorCode != 0)
				return new Dictionary<string, object> { { "errorCode", ErrorCode }, { "errorMsg", "server error " + ErrorCode } };
			var data = new Dictionary<string, object> { { "res", Res }, { "ts", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() } };
			if (Res != 0)
				data["resMsg"] = "result " + Res;
			else if (!Reply(api, request, data))
				return null;
			return new Dictionary<string, object> { { "data", data } };
		}

		bool Reply(string api, JObject request, Dictionary<string, object> data)
		{
			Product product = Products.FirstOrDefault(p => p.ProductId == (string)request["productId"]);
			switch (api)
			{
				case "open.wd":
					data["client"] = new { lastestVersion = LatestVersion, assetVersion = AssetVersion };
					data["notice"] = new { url = "", type = 0, useYn = 0, content = "", platform = "steam" };
					data["school"] = new { addr = Url, year = Year };
					data["link"] = new { market = Url + "/market", cdn = Url + "/cdn", cs = Url + "/cs", agreementTextUrl = Url + "/agreement", termsTextUrl = Url + "/terms.txt", termsUrl = Url + "/terms" };
					return true;
				case "enter.wd":
					data["suid"] = Suid;
					data["costumes"] = CostumeList();
					data["events"] = Events.Select(e => Period(new Dictionary<string, object> { { "id", e.Id }, { "iconId", e.IconId }, { "refValue", e.RefValue }, { "type", e.Type } }, e.StartTs, e.EndTs)).ToArray();
					return true;
				case "dressroom.wd":
					data["dressables"] = Dressables.ToArray();
					data["costumes"] = CostumeList();
					return true;
				case "shop/list.wd":
					data["products"] = Products.Select(p => Period(new Dictionary<string, object> { { "productId", p.ProductId }, { "inappId", p.InappId }, { "price", p.Price }, { "purchasable", p.Purchasable } }, p.StartTs, p.EndTs)).ToArray();
					return true;
				case "shop/prepurchase.wd":
					if (product == null)
						return Fail(data, 4, "unknown product");
					data["productId"] = product.ProductId;
					data["inappId"] = product.InappId;
					data["price"] = product.Price;
					data["payload"] = Guid.NewGuid().ToString("N");
					return true;
				case "shop/endpurchase.wd":
					if (product == null || !Paid.Contains(product.ProductId))
						return Fail(data, 1, "unpaid");
					Costumes.AddRange(product.Costumes.Except(Costumes));
					return true;
				case "shop/restorepurchase.wd":
					string[] paid = ((string)request["receipt"] ?? "").Split(',').Where(Paid.Contains).ToArray();
					if (paid.Length == 0)
						return Fail(data, 2, "nothing to restore");
					foreach (Product p in Products.Where(p => paid.Contains(p.ProductId)))
						Costumes.AddRange(p.Costumes.Except(Costumes));
					data["productId"] = string.Join(",", paid);
					return true;
				case "coupon.wd":
					string coupon = ((string)request["couponNo"] ?? "").Replace("-", "");
					if (!Coupons.ContainsKey(coupon) || !mUsedCoupons.Add(coupon))
						return Fail(data, 3, "invalid coupon");
					Costumes.Add(Coupons[coupon]);
					return true;
			}
			return false;
		}

		static bool Fail(Dictionary<string, object> data, int res, string message)
		{
			data["res"] = res;
			data["resMsg"] = message;
			return true;
		}

		object[] CostumeList()
		{
			return Costumes.Select(id => (object)new { id = id, character = id / 100 }).ToArray();
		}

		static Dictionary<string, object> Period(Dictionary<string, object> row, long startTs, long endTs)
		{
			if (startTs != 0)
				row["startTs"] = startTs;
			if (endTs != 0)
				row["endTs"] = endTs;
			return row;
		}
	}
}
