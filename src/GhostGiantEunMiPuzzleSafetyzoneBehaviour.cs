/*
 * One zone of the giant EunMi chase. When the player enters it, the zone tells the giant
 * (GiantEunMiGhostBehaviour.OnPlayerSafetyZoneEnter) that the player is now here. The giant compares
 * TriggerIndex with its waypoint's and reads safetyType: a Safe zone hides only a crouching player,
 * a Perfect zone always hides the player, a Danger zone never does.
 */
using UnityEngine;

public class GhostGiantEunMiPuzzleSafetyzoneBehaviour : MonoBehaviour
{
	public enum SafetyType
	{
		Safe,
		Perfect,
		Danger,
	}

	public int TriggerIndex;
	public SafetyType safetyType = SafetyType.Safe;
	public GiantEunMiGhostBehaviour giantEunMi;

	void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("Player"))
			return;

		if (giantEunMi != null)
			giantEunMi.OnPlayerSafetyZoneEnter(this);
	}
}
