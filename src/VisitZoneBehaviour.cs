/*
 * Turns the child image on only while the zone is missing from the player's visited zones. A zone
 * of 0 or less leaves the image as it is.
 */
using UnityEngine;

public class VisitZoneBehaviour : MonoBehaviour
{
	public ZoneType zone;
	private UnityEngine.UI.Image image;

	void Awake()
	{
		image = GetComponentInChildren<UnityEngine.UI.Image>();
	}
	
	void OnEnable()
	{
		if (zone > 0 && image != null)
			image.enabled = !Global.playerInfo.visitZones.ContainsKey(zone);
	}
}
