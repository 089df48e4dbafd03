/*
 * Builds the dressroom request; the school year and suid come from the base classes, and the reply
 * is parsed into a WDResponseSchoolDressroom.
 */
using UnityEngine;


using HTTP;

namespace HTTP
{
	public class WDRequestSchoolDressroom : WDRequestSchoolGameInBase
	{
        private static string API = "dressroom.wd";

        public WDRequestSchoolDressroom(string uri) : base(API, new WDResponseSchoolDressroom())
		{
            SetApiUri(uri + "/" + API);     
        }

        public WDResponseSchoolDressroom Response { get { return m_Response as WDResponseSchoolDressroom; } }
    }
}
