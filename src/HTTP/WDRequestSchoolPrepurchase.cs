/*
 * Asks shop/prepurchase.wd to start a purchase, sending product id, in-app id and price as strings
 * along with the inherited suid and school year, and reads the reply as a
 * WDResponseSchoolPrepurchase.
 */
using UnityEngine;

using System;

using HTTP;

namespace HTTP
{
	public class WDRequestSchoolPrepurchase : WDRequestSchoolGameInBase
	{
        private static string API = "shop/prepurchase.wd";

        public WDRequestSchoolPrepurchase(string uri) : base(API, new WDResponseSchoolPrepurchase())
		{
            SetApiUri(uri + "/" + API);        
        }

        private readonly string PRODUCT_ID = "productId";
		private readonly string INAPP_ID = "inappId";
        private readonly string PRICE = "price";

        public WDResponseSchoolPrepurchase Response { get { return m_Response as WDResponseSchoolPrepurchase; } }

        public string ProductID { get { return System.Convert.ToString(m_RequestData[PRODUCT_ID]); } set { m_RequestData[PRODUCT_ID] = value; } }
		public string InAppID { get { return System.Convert.ToString(m_RequestData[INAPP_ID]); } set { m_RequestData[INAPP_ID] = value; } }
        /// <summary>
        /// Price travels as a string, matching the string price that the shop list returns in
        /// Product.
        /// </summary>
        public string Price { get { return System.Convert.ToString(m_RequestData[PRICE]); } set { m_RequestData[PRICE] = value; } }
    }
}
