/*
 * Parses the school entry reply into costumes and events, where each event has an id, icon id,
 * reference value, type and optional start and end timestamps. Each list is built only when its
 * key exists, so a reply without costumes or events leaves that property null.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTP
{
    public struct Event {
        public int id;
        public string iconID;
        public string refValue;
        public int type;
        public long startTs;
        public long endTs;
        public Event(int id, string iconID, string refValue, int type, long startTs, long endTs) {
            this.id = id;
            this.iconID = iconID;
            this.type = type;
            this.startTs = startTs;
            this.endTs = endTs;
            this.refValue = refValue;
        }
    }

    public class WDResponseSchoolEnter : WDResponseSchoolBase
	{
        private List<Costume> m_Costumes;
        public List<Costume> Costumes { get { return m_Costumes; } }
                
        private List<Event> m_Events;
        public List<Event> Events { get { return m_Events; } }

        public WDResponseSchoolEnter() { }
        public override void AssembleData(IDictionary<string, object> root) {
            if (root.ContainsKey("costumes"))
            {
                m_Costumes = new List<Costume>();
                var message = root["costumes"] as Array;
                // Each costume element must be a dictionary holding id and character; a missing
                // key throws before the list is complete.
                foreach (IDictionary<string, object> costume in message)
                {
                    int id = System.Convert.ToInt32(costume["id"]);
                    int character = System.Convert.ToInt32(costume["character"]);
                    m_Costumes.Add(new Costume(id, character));
                }
            }
            
            if (root.ContainsKey("events"))
            {
                m_Events = new List<Event>();
                var message = root["events"] as Array;
                foreach (IDictionary<string, object> _event in message)
                {
                    int id = System.Convert.ToInt32(_event["id"]);
                    // iconId and refValue are read as text through Convert.ToString, which gives
                    // an empty string for a null value.
                    string iconID = System.Convert.ToString(_event["iconId"]);
                    string refValue = System.Convert.ToString(_event["refValue"]);
                    int type = System.Convert.ToInt32(_event["type"]);
                    // A missing startTs or endTs falls back to DateTime.MinValue.Ticks, which is
                    // 0; for example, an event with only endTs gets startTs 0.
                    long startTs = _event.ContainsKey("startTs") ? System.Convert.ToInt64(_event["startTs"]) : DateTime.MinValue.Ticks;
                    long endTs = _event.ContainsKey("endTs") ? System.Convert.ToInt64(_event["endTs"]) : DateTime.MinValue.Ticks;
                    m_Events.Add(new Event(id, iconID, refValue, type, startTs, endTs));
                }
            }
        }
    }
}
