using UnityEngine;

using System;

using HTTP;

namespace HTTP
{
	public class WDRequestSchoolCoupon : WDRequestSchoolGameInBase
	{
        private static string API = "coupon.wd";

        private readonly string COUPON_NO = "couponNo";

        public WDRequestSchoolCoupon(string uri) : base(API, new WDResponseSchoolCoupon())
		{
            SetApiUri(uri + "/" + API);
        }

        public WDResponseSchoolCoupon Response { get { return m_Response as WDResponseSchoolCoupon; } }

        //쿠폰코드
        //XXXX-XXXX-XXXX-XXXX (16자리리 영문대소문자[U][V]을 제외한 숫자로만 구성)
        //하이픈(-)은 UI 상에서 표현되는 부분으로 서버 체크시에는 하이픈을 뺀 16자리값만 검사한다.
        public string CouponNo { get { return System.Convert.ToString(m_RequestData[COUPON_NO]); } set { m_RequestData[COUPON_NO] = value; } }
    }
}
