/*
 * Box-collider volume that registers with AudioOccluderZoneManager in Awake and unregisters when
 * destroyed. It holds a floor level and a list of AudioOccluderPoints for its area.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
/// <summary>
/// メインカメラに掛け合わせるコンテナ.
/// 障害物のあるステージのOccludePointを保持する.
/// </summary>
public class AudioOccluderZone : MonoBehaviour
{
    string m_ZoneID;

    [SerializeField]
    List<AudioOccluderPoint> m_AudioPointList = new List<AudioOccluderPoint>();

    [SerializeField]
    int m_FloorLevel;

    BoxCollider m_BoxCollider;

    public string ZoneID{ get { return m_ZoneID; } }
    public int FloorLevel{ get { return m_FloorLevel; } }

    public List<AudioOccluderPoint> AudioPointList{get{return m_AudioPointList;}}




    void Awake()
    {
        AudioOccluderZoneManager.AddOccluderZone(this);

        m_BoxCollider = GetComponent<BoxCollider>();

        // The ID is taken once, so renaming the object later does not change ZoneID.
        m_ZoneID = this.gameObject.name;
    }

    void OnDestroy()
    {
        AudioOccluderZoneManager.RemoveOccluderZone(this);
    }

    public bool Contains(Vector3 position)
    {
        // Tests against the collider's world-space axis-aligned bounds, so a rotated box covers
        // more space than its own shape.
        return m_BoxCollider.bounds.Contains(position);
    }

    public bool FindPoint(Vector3 start, out AudioOccluderPoint occluderPoint)
    {
        for(int i=0; i<m_AudioPointList.Count; ++i)
        {
            AudioOccluderPoint p = m_AudioPointList[i];
        }

        occluderPoint = null;

        return false;
    }
}
