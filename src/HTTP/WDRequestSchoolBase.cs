using UnityEngine;

using System;

using HTTP;

namespace HTTP {
    public abstract class WDRequestSchoolBase : WDRequestBase
    {
	    private readonly string SCHOOLE_YEAR = "schoolYear";
		
        public WDRequestSchoolBase(string api, WDResponseBase response) : base(api, response)
        {
        }

        //학교년도 (서버에서 이 숫자에 해당하는 테이블에 data 를 저장하기 위함)
        public string SchoolYear { get { return System.Convert.ToString(m_RequestData[SCHOOLE_YEAR]); } set { m_RequestData.Add(SCHOOLE_YEAR, value); } }
	}
}
