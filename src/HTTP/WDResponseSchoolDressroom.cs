/*
 * Parses the dressroom reply into a list of dressable ids and a list of costumes, each costume
 * being an id and a character number.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public class WDResponseSchoolDressroom : WDResponseSchoolBase
	{
        private List<Costume> m_Costumes;
        public List<Costume> Costumes { get { return m_Costumes; } }
        
        private List<int> m_Dressables;       
        public List<int> Dressables { get { return m_Dressables; } }

        public WDResponseSchoolDressroom() { }
        public override void AssembleData(IDictionary<string, object> root) {
            if (root.ContainsKey("dressables"))
            {
                // Each list is created only when its key is present, so an absent key leaves the
                // property null rather than empty.
                m_Dressables = new List<int>();
                var message = root["dressables"] as Array;
                // The loop unboxes each element straight to int, so the array must hold boxed int
                // values; a boxed long would throw InvalidCastException.
                foreach (int dressable in message)
                {
                    m_Dressables.Add(dressable);
                }
            }

            if (root.ContainsKey("costumes"))
            {
                m_Costumes = new List<Costume>();
                var message = root["costumes"] as Array;
                foreach (IDictionary<string, object> costume in message)
                {
                    int id = System.Convert.ToInt32(costume["id"]);
                    int character = System.Convert.ToInt32(costume["character"]);
                    m_Costumes.Add(new Costume(id, character));
                }
            }
        }
    }
}
