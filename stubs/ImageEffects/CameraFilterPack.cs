/*
 * Stand-in for the CameraFilterPack effect CameraFilterPack_AAA_WaterDrop (a screen water-drop
 * distortion): keeps its Distortion value and draws nothing.
 */
using UnityEngine;

public class CameraFilterPack_AAA_WaterDrop : MonoBehaviour
{
	public float Distortion;
}
