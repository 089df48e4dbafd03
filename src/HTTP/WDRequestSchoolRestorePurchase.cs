/*
 * Sends a purchase receipt to shop/restorepurchase.wd with the inherited suid and school year; the
 * WDResponseSchoolRestorePurchase reply can then name the restored product.
 */
using UnityEngine;

using System;

using HTTP;

namespace HTTP {
    public class WDRequestSchoolRestorePurchase : WDRequestSchoolGameInBase
	{
        private static string API = "shop/restorepurchase.wd";

		private readonly string RECEIPT = "receipt";
		
        public WDRequestSchoolRestorePurchase(string uri) : base(API, new WDResponseSchoolRestorePurchase())
		{
            SetApiUri(uri + "/" + API);     
        }

        public WDResponseSchoolRestorePurchase Response { get { return m_Response as WDResponseSchoolRestorePurchase; } }

        public string Receipt { get { return System.Convert.ToString(m_RequestData[RECEIPT]); } set { m_RequestData[RECEIPT] = value; } }        
    }
}
