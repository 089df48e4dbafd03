/*
 * Requests the shop product list from shop/list.wd using only the inherited suid and school year;
 * the products arrive in WDResponseSchoolShop.
 */
using UnityEngine;


using HTTP;

namespace HTTP {
    public class WDRequestSchoolShop : WDRequestSchoolGameInBase
	{
        private static string API = "shop/list.wd";
        public WDRequestSchoolShop(string uri) : base(API, new WDResponseSchoolShop())
		{
            SetApiUri(uri + "/" + API);
        }

        public WDResponseSchoolShop Response { get { return m_Response as WDResponseSchoolShop; } }
    }
}
