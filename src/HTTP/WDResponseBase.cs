using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    //게임 서버의 response를 위한 Base
    public abstract class WDResponseBase
    {
        //에러 정보
        private int m_ErrorCode;
        private string m_ErrorMsg;
	    private int m_Res;
		private string m_ResMsg;
        private long m_Ts;                  //서버와 통신을 하면 무조건 나오는 값. 세션이 끊긴다던지(게임서버 자체) 할때 시간정보를 알고 싶을때 사용

        protected WDResponseBase()
        {
        }

        // 에러 여부
        //    0 - 에러 없음
        //   -1 - 패킷 에러
        public int ErrorCode { get { return m_ErrorCode; } }
        public bool IsError { get { return m_ErrorCode == 0 ? false : true; } }

        // 에러 메시지
        // 클라이언트에서 발생된 에러(-1)인 경우 이곳을 참조하면 된다.
        public string ErrorMessage { get { return m_ErrorMsg; } }
        public void SetError(string strMsg)
        {
            m_ErrorCode = -1;
            m_ErrorMsg = strMsg;
        }

	    // 응답 코드
        // 0 - 정상
        // 0 이외 - 서버 응답 에러
        public int ResultCode { get { return m_Res; } }

        // 응답 메시지
        public string ResultMessage { get { return m_ResMsg; } }
		
		// 응답결과가 typed된 후의 데이터
		abstract public void AssembleData(IDictionary<string, object> root);

        public long TimeStamp { get { return m_Ts; } }	
		
		// 메시지 파서
		public virtual void ParsingMessage(IDictionary<string, object> message)
        {
            if (message.ContainsKey("res"))
            {
                m_Res = System.Convert.ToInt32(message["res"]);
            }

            if (message.ContainsKey("resMsg"))
            {
                m_ResMsg = message["resMsg"].ToString();
            }

            if (message.ContainsKey("ts"))           
            {
                m_Ts = System.Convert.ToInt64(message["ts"]);
            }
			
			// 정상적
			if (m_Res == 0)
			{
				AssembleData(message);
			}
        }

        // 에러 메시지 파서
        public void ParsingErrorMessage(IDictionary<string, object> message)
        {
            if (message.ContainsKey("errorCode"))
            {
                m_ErrorCode = System.Convert.ToInt32(message["errorCode"]);
            }

            if (message.ContainsKey("errorMsg"))
            {
                m_ErrorMsg = message["errorMsg"].ToString();
            }
        }
    }
}
