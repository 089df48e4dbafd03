/*
 * More of J31, the security guard: a searching point sends it to search and back to its patrol.
 * The scene and the guard are set up by GuardAndCompanionTests' helpers.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class GuardMoreTests
{
	[Fact]
	public void GuardSearchesAPointThenPatrolsAgain()
	{
		GuardAndCompanionTests.Scene(new Vector3(40f, 0f, 40f));
		WayPointBehaviour[] ring;
		SecurityGuardBehaviour guard = GuardAndCompanionTests.Guard(new[] { Vector3.zero, new Vector3(6f, 0f, 0f) }, out ring);
		Host.Seconds(1f);
		Vector3 point = new Vector3(3f, 0f, -5f);
		guard.SetSearchingPoint(point);
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Searching, 10), "searches");
		Assert.True(Host.Until(() => (guard.transform.position - point).magnitude < 1f, 600), "runs to the point");
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Patrol, 1200), "back to patrol");
	}
}
