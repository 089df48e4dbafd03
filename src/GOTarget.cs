/*
 * Draws a sphere gizmo with radius twice gizmo_size, so 0.1 gives 0.2.
 */
using UnityEngine;

public class GOTarget : MonoBehaviour 
{
	public float 	gizmo_size = 0.1f;
	
	private void OnDrawGizmos() 
	{
		Gizmos.color = new Color( 0.9607843f, 0.4196079f, 0.1176471f, 1.0f );
		Gizmos.DrawSphere( transform.position, 0.2f*(gizmo_size/0.1f) );
	}
}
