/*
 * Reads the suid from every school reply before the shared res, resMsg and ts parsing. As a result
 * StudentID is set even when res is nonzero, and it is already available when AssembleData runs.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP {
    public abstract class WDResponseSchoolBase : WDResponseBase
	{
        private long m_SuID;
        public long StudentID { get { return m_SuID; } }       
		
		protected WDResponseSchoolBase() {
        }
		
		// 메시지 파서
		public override void ParsingMessage(IDictionary<string, object> message)
		{
            if (message.ContainsKey("suid"))
            {
                m_SuID = System.Convert.ToInt64(message["suid"].ToString());
            }
			
			base.ParsingMessage(message);
		}
	}		
}
