/*
 * Tests whether a point lies strictly inside a box placed at pos + center with the given size, so
 * points on a face count as outside.
 */
using System;
using UnityEngine;
[Serializable]
public class RenderGroupBounds
{
	public Vector3 center = Vector3.zero;

	public Vector3 size = Vector3.one;

	public bool Contains(Vector3 pos, Vector3 point)
	{
		return Mathf.Abs(point.y - (pos.y + this.center.y)) < this.size.y * 0.5f && Mathf.Abs(point.x - (pos.x + this.center.x)) < this.size.x * 0.5f && Mathf.Abs(point.z - (pos.z + this.center.z)) < this.size.z * 0.5f;
	}
}
