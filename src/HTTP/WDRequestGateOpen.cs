/*
 * Gate open request: the first call of the game, made to the gate server (not the school server)
 * with the client's CUID, device ID and version. Its answer (WDResponseGateOpen) gives the latest
 * client and asset versions, the notice, the school server's address and year and the link URLs.
 */
using UnityEngine;

using System;

using HTTP;

namespace HTTP
{
	public class WDRequestGateOpen : WDRequestBase
	{
		private static string API = "open.wd";

		private readonly string CUID = "cuid";

		public WDRequestGateOpen(string uri) : base(API, new WDResponseGateOpen())
		{
			SetApiUri(uri + "/" + API);
		}

		public WDResponseGateOpen Response { get { return m_Response as WDResponseGateOpen; } }

		public string CuID { get { return System.Convert.ToString(m_RequestData[CUID]); } set { m_RequestData[CUID] = value; } }
	}
}
