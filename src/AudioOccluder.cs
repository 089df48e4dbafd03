/*
 * Marks a box-collider object as a sound blocker for the occlusion checks, and stores a permeation
 * value.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class AudioOccluder : MonoBehaviour
{
    [SerializeField]
    float m_Permeation;

    public float Permeation
    {
        get{return m_Permeation;}
        set{m_Permeation = value;}
    }
}
