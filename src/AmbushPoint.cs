/*
 * Marks an ambush spot in the editor with an orange arrow along its forward direction and an
 * "AmbushPoint" icon. AmbushWaitTime and AnimationIndex are data for whatever uses the spot.
 */
using UnityEngine;

// 매복장소
public class AmbushPoint : MonoBehaviour {
	public float AmbushWaitTime;
	public int AnimationIndex = 0;
	
	
	public void OnDrawGizmos(){
		Gizmos.color = new Color(245f/255f, 107f/255f, 30f/255f, 1f);
		
		
		Vector3 startPosition = transform.position;
		float pointRange = 25f * 0.001f;

		// With pointRange 0.025 this gives 1.2 × 0.25 = 0.3; the clamp keeps the arrow at least
		// 0.1 long.
		float length = 1.2f * (pointRange / 0.1f);
		length = length < 0.1f ? 0.1f : length;
		Vector3 dir = transform.forward * length;
		
		Gizmos.DrawRay(startPosition, dir);
		
		Vector3 endPosition = startPosition + dir;
		Vector3 forward = transform.forward; 
		Vector3 side = Vector3.Cross(forward, Vector3.up);
		
		// Each barb reaches 0.125 back along forward and 0.1 to the side, with a slight lift to
		// stay above the ground.
		Gizmos.DrawLine(endPosition, endPosition + Vector3.up * 0.01f - forward * (0.1f * 10f / 8f) + side * 0.1f);
		Gizmos.DrawLine(endPosition, endPosition + Vector3.up * 0.01f - forward * (0.1f * 10f / 8f) - side * 0.1f);
		
		Gizmos.DrawIcon(startPosition, "AmbushPoint");
	}
}
