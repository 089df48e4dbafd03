/*
 * Parses the shop list reply into Product values, each with a product id, in-app id, price text, a
 * purchasable flag and an optional sale window given by start and end timestamps.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public struct Product {
        public string productID;
        public string inappID;
        public string price;
        public bool purchasable;
        public long startTs;
        public long endTs;

        public Product(string productID, string inappID, string price, bool purchasable, long startTs, long endTs) {
            this.productID = productID;
            this.inappID = inappID;
            this.price = price;
            this.purchasable = purchasable;
            this.startTs = startTs;
            this.endTs = endTs;
        }
    }

    public class WDResponseSchoolShop : WDResponseSchoolBase
	{
        private List<Product> m_ShopProducts;
        public List<Product> ShopProducts { get { return m_ShopProducts; } }

        public WDResponseSchoolShop() { }
        public override void AssembleData(IDictionary<string, object> root) {
            if (root.ContainsKey("products"))
            {
                // The list exists only when products is present; without it ShopProducts stays
                // null.
                m_ShopProducts = new List<Product>();
                var message = root["products"] as Array;
                foreach (IDictionary<string, object> product in message)
                {
                    // productId, inappId, price and purchasable must all be present in every
                    // product, or the indexer throws.
                    string productID = System.Convert.ToString(product["productId"]);
                    string inappID = System.Convert.ToString(product["inappId"]);
                    string price = System.Convert.ToString(product["price"]);
                    // Convert.ToBoolean accepts a bool, a number (where nonzero is true) or the
                    // text True or False; any other string throws FormatException.
                    bool purchasable = System.Convert.ToBoolean(product["purchasable"]);
                    // An absent timestamp becomes DateTime.MinValue.Ticks, which is 0; for
                    // example, a product with only startTs gets endTs 0.
                    long startTs = product.ContainsKey("startTs") ? System.Convert.ToInt64(product["startTs"]) : DateTime.MinValue.Ticks;
                    long endTs = product.ContainsKey("endTs") ? System.Convert.ToInt64(product["endTs"]) : DateTime.MinValue.Ticks;
                    m_ShopProducts.Add(new Product(productID, inappID, price, purchasable, startTs, endTs));
                }
            }
        }
    }
}
