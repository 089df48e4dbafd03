/*
 * Serializable box, given as a center point and a size.
 */
using UnityEngine;

[System.Serializable]
public class Region {
	public Vector3 center = Vector3.zero;
	public Vector3 size = Vector3.zero;
}
