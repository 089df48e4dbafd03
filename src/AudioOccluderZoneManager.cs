/*
 * Static registry of live zones, kept in registration order, used to find which zone holds a world
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public static class AudioOccluderZoneManager
{
    private static List<AudioOccluderZone> m_AudioOccluderZoneList = new List<AudioOccluderZone>();


    public static void AddOccluderZone(AudioOccluderZone zone)
    {
        // Duplicates are not checked, so a zone added twice stays listed after one Remove.
        m_AudioOccluderZoneList.Add(zone);
    }

    public static void RemoveOccluderZone(AudioOccluderZone zone)
    {
        m_AudioOccluderZoneList.Remove(zone);
    }

    public static bool FindAudioOccluderZone(Vector3 position, out AudioOccluderZone findZone)
    {
        // The first containing zone wins, so where zones overlap the earliest registered one is
        // returned.
        for(int i=0; i<m_AudioOccluderZoneList.Count; ++i)
        {
            AudioOccluderZone zone = m_AudioOccluderZoneList[i];

            if(zone.Contains(position))
            {
                findZone = zone;
                return true;
            }
        }

        findZone = null;
        return false;
    }
}
