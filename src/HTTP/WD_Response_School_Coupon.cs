/*
 * Declares Costume, the id and character pair used by the dressroom and enter replies. It also
 * declares a coupon reply that adds no fields, so a coupon result comes only from the inherited
 * result code, messages and suid.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public struct Costume {
        public int id;
        public int character;

        public Costume(int id, int character) {
            this.id = id;
            this.character = character;
        }
    }

    public class WDResponseSchoolCoupon : WDResponseSchoolBase
	{
        public WDResponseSchoolCoupon() { }
        public override void AssembleData(IDictionary<string, object> root) { }
    }
}
