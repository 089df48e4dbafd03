/*
 * Adds the server-assigned suid to the school request fields; the coupon, dressroom, shop and
 * purchase requests all derive from it.
 */
using UnityEngine;

using System;

using HTTP;

namespace HTTP
{
	public class WDRequestSchoolGameInBase : WDRequestSchoolBase
	{
         private readonly string STUDENT_ID = "suid";

        public WDRequestSchoolGameInBase(string api, WDResponseBase response) : base(api, response)
        {
        }

        //SUID
        //게임 진입시 서버에서 부여한 식별값
        public UInt64 StudentID { get { return System.Convert.ToUInt64(m_RequestData[STUDENT_ID]); } set { m_RequestData.Add(STUDENT_ID, value); } }
    }
}
