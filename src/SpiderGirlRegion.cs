/*
 * Describes a box offset from a caller-given position and tests whether a point lies strictly
 * inside it.
 */
using System;
using UnityEngine;

[Serializable]
public class SpiderGirlRegion
{
    public Vector3 center = Vector3.zero;
    public Vector3 size = Vector3.one;
    public float rotation = 0;

    public bool Contains(Vector3 pos, Vector3 point)
    {
        // Example: pos.y 0, center.y 1 and size.y 2 accept y strictly between 0 and 2.
        return Mathf.Abs(point.y - (pos.y + center.y)) < size.y * 0.5f &&
               Mathf.Abs(point.x - (pos.x + center.x)) < size.x * 0.5f &&
               Mathf.Abs(point.z - (pos.z + center.z)) < size.z * 0.5f;
    }
}
