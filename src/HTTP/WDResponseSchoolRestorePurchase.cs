/*
 * Reads res, resMsg and the restored product id from a restore-purchase reply, each only if its
 * key is present, leaving 0 or null otherwise.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public class WDResponseSchoolRestorePurchase : WDResponseSchoolBase
	{
        private int m_res;
        private string m_resMsg;
        private string m_productID;

        public int Res { get { return m_res; } }
        public string ResMsg { get { return m_resMsg; } }
        /// <summary>
        /// Returns the value read from the productId key.
        /// </summary>
        public string ProducID { get { return m_productID; } }

        public WDResponseSchoolRestorePurchase() { }
        public override void AssembleData(IDictionary<string, object> root) {
            // This is reached only after the base res check passed, so whenever AssembleData ran,
            // Res equals ResultCode, which is 0.
            if (root.ContainsKey("res"))
            {
                m_res = System.Convert.ToInt32(root["res"]);
            }

            if (root.ContainsKey("resMsg"))
            {
                m_resMsg = System.Convert.ToString(root["resMsg"]);
            }          

            if (root.ContainsKey("productId"))
            {
                m_productID = System.Convert.ToString(root["productId"]);
            }       
        }
    }
}
