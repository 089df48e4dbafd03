/*
 * Builds the school entry request, which carries cuid, agreement timestamp, country and language
 * plus the school year. It derives from WDRequestSchoolBase rather than WDRequestSchoolGameInBase,
 * so it sends no suid, because the server assigns that at entry.
 */
using UnityEngine;

using System;

using HTTP;

namespace HTTP {
    internal class WDRequestSchoolEnter : WDRequestSchoolBase
	{
        private static string API = "enter.wd";
		
		private readonly string CUID = "cuid";
        private readonly string AGREE_TIMESTAMP = "agreeTs";
        private readonly string COUNTRY = "country";
        private readonly string LANGUAGE = "lang";

        public WDRequestSchoolEnter(string uri) : base(API, new WDResponseSchoolEnter())
		{
            SetApiUri(uri + "/" + API);     
        }

        public WDResponseSchoolEnter Response { get { return m_Response as WDResponseSchoolEnter; } }

        public string CuID { get { return System.Convert.ToString(m_RequestData[CUID]); } set { m_RequestData.Add(CUID, value); } }
        /// <summary>
        /// Stored as a long and read back through Convert.ToInt64, unlike the string-valued fields
        /// beside it.
        /// </summary>
        public long AgreeTimeStamp { get { return System.Convert.ToInt64(m_RequestData[AGREE_TIMESTAMP]); } set { m_RequestData.Add(AGREE_TIMESTAMP, value); } }
        public string Country { get { return System.Convert.ToString(m_RequestData[COUNTRY]); } set { m_RequestData.Add(COUNTRY, value); } }
        public string Language { get { return System.Convert.ToString(m_RequestData[LANGUAGE]); } set { m_RequestData.Add(LANGUAGE, value); } }
    }
}
