/*
 * Scene point with an optional linked point and a layer mask, caching its own Transform for
 * repeated reads.
 */
using UnityEngine;


public class AudioOccluderPoint : MonoBehaviour
{
    Transform m_TransformCache;

    [SerializeField]
    AudioOccluderPoint m_LinkedPoint;


    [SerializeField]
    LayerMask m_LayerMask = 0;

    public Transform TransformCache{get{return m_TransformCache;}set{m_TransformCache = value;}}
    public AudioOccluderPoint LinkedPoint{get{return m_LinkedPoint;}set{m_LinkedPoint = value;}}
    public LayerMask LayerMask{get{return m_LayerMask;}set{m_LayerMask = value;}}


    void Awake()
    {
        // TransformCache stays null until Awake runs, unless it is assigned through the setter.
        m_TransformCache = transform;
    }
}
