/*
 * Reports the end of a purchase to shop/endpurchase.wd, sending the product id and purchase result
 * as strings along with the inherited suid and school year, and reads the reply as a
 * WDResponseSchoolEndPurchase.
 */
using UnityEngine;

using System;

using HTTP;

namespace HTTP {
    public class WDRequestSchoolEndPurchase : WDRequestSchoolGameInBase
	{
        private static string API = "shop/endpurchase.wd";

        public WDRequestSchoolEndPurchase(string uri) : base(API, new WDResponseSchoolEndPurchase())
		{
            // The endpoint is the given base uri, a slash, then API; for example, base "srv" gives
            // "srv/shop/endpurchase.wd".
            SetApiUri(uri + "/" + API);     
        }

        private readonly string PRODUCT_ID = "productId";
        private readonly string PRODUCT_RESULT = "purchaseResult";

        public WDResponseSchoolEndPurchase Response { get { return m_Response as WDResponseSchoolEndPurchase; } }

        public string ProductID { get { return System.Convert.ToString(m_RequestData[PRODUCT_ID]); } set { m_RequestData[PRODUCT_ID] = value; } }
        public string PurchaseResult { get { return System.Convert.ToString(m_RequestData[PRODUCT_RESULT]); } set { m_RequestData[PRODUCT_RESULT] = value; } }
    }
}
