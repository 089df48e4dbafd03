/*
 * Moves a giant ghost along the children of waypointGroup so that it stays near the player. One
 * coroutine picks the waypoint on the player's floor that is horizontally closest to the player.
 * The other eases this object toward that waypoint's position and rotation, and hides eunMi when
 * no waypoint lies on the player's floor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostEunMiGiantBehaviour : MonoBehaviour
{
	public GameObject eunMi;
	public GameObject waypointGroup;
	public HeadTraceBehaviour HeadTrace;
	
	List<Transform> waypoints = new List<Transform>();
	Transform waypoint;
	
	Vector3 EunMiPos = new Vector3();
	
	void Start()
	{
		if ( waypointGroup != null ) {
			foreach(Transform child in waypointGroup.transform) {
				waypoints.Add(child);
			}
		}
		
		if (HeadTrace != null) {
			HeadTrace._target_transfom = GameManager.currentCamera != null ? GameManager.currentCamera.transform : null;
		}
		
		EunMiPos.x = 0.0f;
		EunMiPos.y = -28.0f;
		EunMiPos.z = -2.5f;
	}
	
	void OnEnable()
	{
		StartCoroutine("CoroutineUpdate");
		StartCoroutine("CoroutineUpdateWaypoint");
	}
	
	IEnumerator CoroutineUpdate()
	{
		yield return null;
		
		while (true) {
			
			if ( waypoint == null ) {
				eunMi.SetActive(false);
			} else {
				eunMi.SetActive(true);
				
				if ( Global.playerInfo.mapID == MapType.MainBuilding2 )
					eunMi.transform.localPosition = EunMiPos;
				
				// A factor of deltaTime * 2 closes about a thirtieth of the gap per frame at 60
				// frames per second.
				transform.position = Vector3.Lerp(transform.position, waypoint.position, Time.deltaTime*2.0f);
				transform.rotation = Quaternion.Lerp(transform.rotation, waypoint.rotation, Time.deltaTime*2.0f);
			}
			
			yield return null;
		}
	}
	
	IEnumerator CoroutineUpdateWaypoint()
	{
		yield return null;
		
		Transform target = GameManager.instance.player.transform;
		Transform next = null;
		
		Vector3 diff = Vector3.zero;
		float dist = 0.0f;
		
		float maxDist = Mathf.Infinity;
		
		while (true) {
			
			next = null;
			maxDist = Mathf.Infinity;
			
			// The scan yields after every waypoint, so a full pass takes one frame per waypoint
			// plus one, and the chosen waypoint changes only when a pass ends.
			for (int i = 0; i < waypoints.Count; ++i) {
				if (GameHelper.GetCurrentFloor(waypoints[i].position) == GameManager.instance.player.GetCurrentFloor() ) {
					diff = target.position - waypoints[i].position;
					diff.y = 0;
					dist = diff.sqrMagnitude;
					
					if (next == null || dist < maxDist) {
						next = waypoints[i];
						maxDist = dist;
					}
				}
				
				yield return null;
			}
			
			waypoint = next;
			
			yield return null;
		}
		
	}
}
