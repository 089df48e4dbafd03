/*
 * J31, the guard's full restroom search: a guard that half saw the player hide behind a stall door is handed the
 * restroom (SetRestRoomObject, as the restroom's gate door does); it walks the stalls from the last, opening each door,
 * and at the player's door turns to attack. The scene and the guard are set up by GuardAndCompanionTests' helpers.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class GuardRestroomSearchTests
{
	// A stall under the restroom: its "Door Controller" at `at` (where the guard stands to open it), its door leaf 1 m
	// behind with the "touch" on the inner side; returns the leaf.
	static Transform Stall(Transform restroom, Vector3 at)
	{
		GameObject stall = new GameObject("Stall");
		stall.transform.SetParent(restroom, false);
		stall.transform.position = at;
		Transform leaf = new GameObject("Door").transform;
		leaf.SetParent(stall.transform, false);
		leaf.localPosition = new Vector3(0f, 0f, 1f);
		DoorBehaviour door = new GameObject("Door Controller").AddComponent<DoorBehaviour>();
		door.transform.SetParent(stall.transform, false);
		door.doorLeft = leaf;
		door.openedDoorParamLeft = new Vector3(0f, 90f, 0f);
		GameObject touch = new GameObject("touch");
		touch.transform.SetParent(leaf, false);
		touch.transform.localPosition = new Vector3(0f, 0.4f, 0.4f);
		touch.AddComponent<BoxCollider>();
		return leaf;
	}

	[Fact]
	public void GuardOpensTheStallsFromTheLastAndCatchesThePlayer()
	{
		SecurityGuardBehaviour guard = GuardAndCompanionTests.Standing(new Vector3(0f, 0f, 11f), LevelofDifficulty.Normal);
		PlayerBehaviour player = GameManager.instance.player;
		player.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		player.zoneTrigger = new GameObject("ToiletMan").AddComponent<ZoneTriggerBehaviour>();
		player.zoneTrigger.zone = ZoneType.ToiletMan;
		// The stalls' front wall, its doors closed, hides the player from the guard.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0f, 1.2f, 10f);
		wall.AddComponent<BoxCollider>().size = new Vector3(20f, 2.4f, 0.1f);
		Transform restroom = new GameObject("Restroom").transform;
		// The first door under the restroom is its gate, which the search leaves out.
		Stall(restroom, new Vector3(-5f, 0f, 9f));
		Transform hiding = Stall(restroom, new Vector3(0f, 0f, 9f));
		Transform last = Stall(restroom, new Vector3(2f, 0f, 9f));
		Host.Seconds(0.5f);
		// Half seen (above its forget threshold) as the player stood up behind the door.
		Stage.Set(guard, "targetVisibility", 0.5f);
		guard.CheckTolietHide();
		guard.SetRestRoomObject(restroom);
		Assert.Equal(AISecureGuard.State.RestRoom, guard.Fsm.nextState);
		Assert.True(Host.Until(() => last.localRotation != Quaternion.identity, 1200), "opens the last stall");
		Assert.Equal(Quaternion.identity, hiding.localRotation);
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Attack, 1200), "finds the player");
		Assert.True(Host.Until(() => hiding.localRotation != Quaternion.identity, 60), "behind the opened door");

		// Chasing, he meets a door (his opener, under the scene's Actors, enters its trigger) and waits for it to open;
		// an NPC stepping into its doorway meanwhile neither keeps it shut nor him waiting.
		guard.transform.SetParent(new GameObject("Actors").transform, true);
		guard.gameObject.AddComponent<CharacterController>();
		GameObject opener = new GameObject("DoorOpener");
		opener.transform.SetParent(guard.transform, false);
		opener.layer = LayerMask.NameToLayer("DoorOpener");
		opener.tag = "Enemy";
		Collider body = opener.AddComponent<BoxCollider>();
		GameObject npc = new GameObject("NPC");
		npc.layer = LayerMask.NameToLayer("DoorOpener");
		npc.tag = "DoorOpener";
		Collider npcBody = npc.AddComponent<BoxCollider>();
		DoorBehaviour door = new GameObject("Door Controller").AddComponent<DoorBehaviour>();
		door.doorLeft = new GameObject("Door").transform;
		door.openedDoorParamLeft = new Vector3(0f, 90f, 0f);
		Host.Frame();
		door.SendMessage("OnTriggerEnter", body);
		Assert.True(guard.GetNavMeshAgengt().isStopped, "waits");
		door.SendMessage("OnTriggerEnter", npcBody);
		Host.Seconds(4.5f);
		Assert.Equal(90f, door.doorLeft.localEulerAngles.y, 1);
		Assert.False(door.isBusy);
		Assert.False(guard.GetNavMeshAgengt().isStopped, "goes on");
	}
}
