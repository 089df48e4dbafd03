/*
 * A room's trigger volume. It names the room (zone), its floor material for footsteps and whether
 * it is an open space, the light controller that lights it and the way points a searcher walks to in
 * it. A character whose own collider
 * enters the volume takes it as its current zoneTrigger; on leaving, the character lets it go only
 * if it is still its current zone, so walking from one room straight into the next keeps the new
 * one. While a character without a zone stays inside, it takes this one (nested or overlapping
 * volumes). The player entering a named zone marks it in the visited zones of the save.
 */
using UnityEngine;

public class ZoneTriggerBehaviour : MonoBehaviour
{
	public enum ZoneMaterial
	{
		None = 0,	// 맵 기본 재질을 사용
		Wood,
		Stone,
		Tiled,
		Carpet,
		Vent,
		Water,
	}

	// 구역에 들어오고 나가는 캐릭터 (CharacterBehaviour가 구현)
	public interface IOccupant
	{
		ZoneTriggerBehaviour zoneTrigger { get; set; }
	}

	public ZoneType zone;
	public ZoneMaterial zoneMaterial;
	public bool isOpenSpace;
	public LightControllerBehaviour lightController;
	public WayPointBehaviour[] wayPoints;

	void OnTriggerEnter(Collider other)
	{
		IOccupant occupant = other.GetComponent<IOccupant>();
		if (occupant == null)
			return;

		occupant.zoneTrigger = this;

		if (zone != ZoneType.None && other.CompareTag("Player"))
			Global.playerInfo.visitZones[zone] = true;
	}

	void OnTriggerStay(Collider other)
	{
		IOccupant occupant = other.GetComponent<IOccupant>();
		if (occupant != null && occupant.zoneTrigger == null)
			occupant.zoneTrigger = this;
	}

	void OnTriggerExit(Collider other)
	{
		IOccupant occupant = other.GetComponent<IOccupant>();
		if (occupant != null && occupant.zoneTrigger == this)
			occupant.zoneTrigger = null;
	}
}
