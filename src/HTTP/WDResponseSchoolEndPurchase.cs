/*
 * Copies the res and resMsg of an end-purchase reply into fields of its own, separate from the
 * inherited ones.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public class WDResponseSchoolEndPurchase : WDResponseSchoolBase
	{
        private int m_res;
        private string m_resMsg;       

        public int Res { get { return m_res; } }
        public string ResMsg { get { return m_resMsg; } }

        public WDResponseSchoolEndPurchase() { }
        public override void AssembleData(IDictionary<string, object> root) {
            // AssembleData runs only after the base parser found res 0 or absent in this same
            // dictionary, so Res is 0 whenever it is set; a failing res appears only in
            // ResultCode.
            if (root.ContainsKey("res"))
            {
                m_res = System.Convert.ToInt32(root["res"]);
            }

            if (root.ContainsKey("resMsg"))
            {
                m_resMsg = System.Convert.ToString(root["resMsg"]);
            }        
        }
    }
}
