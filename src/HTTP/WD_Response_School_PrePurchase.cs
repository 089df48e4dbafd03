/*
 * Collects the prepurchase reply into one Prepurchase value: product id, in-app id, price, payload
 * and the reply's own res and resMsg. Every field is optional, and a missing key leaves an empty
 * string or 0 rather than null.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public struct Prepurchase {
        public string productID;
        public string inappID;
        public string price;
        public string payload;
        public int res;
        public string resMsg;

        public Prepurchase(string productID, string inappID, string price, string payload, int res, string resMsg) {
            this.productID = productID;
            this.inappID = inappID;
            this.price = price;
            this.payload = payload;
            this.res = res;
            this.resMsg = resMsg;
        }
    }

    public class WDResponseSchoolPrepurchase : WDResponseSchoolBase
	{
        /// <summary>
        /// Because this is a struct field, Prepurchase holds null strings and res 0 until a reply
        /// is parsed, not the empty strings that AssembleData uses.
        /// </summary>
        private Prepurchase m_Prepurchase;
        public Prepurchase Prepurchase { get { return m_Prepurchase; } }
        
        public WDResponseSchoolPrepurchase() { }
        public override void AssembleData(IDictionary<string, object> root) {
            string productID = string.Empty;
            string inappID = string.Empty;

            string price = string.Empty;
            string payload = string.Empty;
            // res starts at 0, and AssembleData runs only after the base check found res 0 or
            // absent in the same dictionary, so this value is 0 on every path that reaches it.
            int res = 0;
            string resMsg = string.Empty;
            if (root.ContainsKey("productId"))
            {
                productID = System.Convert.ToString(root ["productId"]);
            }

            if (root.ContainsKey("inappId"))
            {
                inappID = System.Convert.ToString(root["inappId"]);
            }

            if (root.ContainsKey("price"))
            {
                price = System.Convert.ToString(root["price"]);
            }

            if (root.ContainsKey("payload"))
            {
                payload = System.Convert.ToString(root["payload"]);
            }

            if (root.ContainsKey("res"))
            {
                res = System.Convert.ToInt32(root["res"]);
            }

            if (root.ContainsKey("resMsg"))
            {
                resMsg = System.Convert.ToString(root["resMsg"]);
            }

            // The whole struct is replaced in one step, so a second parse discards every earlier
            // value.
            m_Prepurchase = new Prepurchase(productID, inappID, price, payload, res, resMsg);
        }
    }
}
