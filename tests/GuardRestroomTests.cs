/*
 * J31, the guard's restroom search: the player standing up facing a stall door ("touch" under a stall holding its
 * "Door Controller") tells the guard which door hides the player; unseen, the restroom opening sends it back to patrol.
 * The scene and the guard are set up by GuardAndCompanionTests' helpers.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class GuardRestroomTests
{
	[Fact]
	public void GuardFindsTheStallThePlayerHidesInButUnseenPatrols()
	{
		SecurityGuardBehaviour guard = GuardAndCompanionTests.Standing(new Vector3(20f, 0f, 20f), LevelofDifficulty.Normal);
		Transform restroom = new GameObject("Restroom").transform;
		GameObject stall = new GameObject("Stall");
		stall.transform.SetParent(restroom, false);
		GameObject controller = new GameObject("Door Controller");
		controller.transform.SetParent(stall.transform, false);
		DoorBehaviour door = controller.AddComponent<DoorBehaviour>();
		GameObject leaf = new GameObject("Door");
		leaf.transform.SetParent(stall.transform, false);
		GameObject touch = new GameObject("touch");
		touch.transform.SetParent(leaf.transform, false);
		touch.transform.position = new Vector3(20f, 0.4f, 21f);
		touch.AddComponent<BoxCollider>();
		Host.Seconds(0.5f);
		guard.CheckTolietHide();
		Assert.Same(door, guard.RestRoomDoorController);
		guard.SetRestRoomObject(restroom);
		Host.Seconds(0.1f);
		Assert.Equal(AISecureGuard.State.Patrol, guard.Fsm.currState);
	}
}
