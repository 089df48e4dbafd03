/*
 * More of J32: SungA's reactions (from its shipped SungA_Move data) to the player as its own update sees
 * them: arriving at its last waypoint (timed reactions that end once the player comes up), the player
 * sitting down in front of it, and a touch while crawling; each sets its animation trigger and a hate
 * lowers SungA's friendliness.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class CompanionReactionTests
{
	[Fact]
	public void ArrivalReactionsEndWhenPlayerComesAndSitOrCrawlingTouchIsHated()
	{
		GameManager gm = GuardAndCompanionTests.Scene(new Vector3(5f, 0f, 6f));
		GameObject sungA = GuardAndCompanionTests.Companion("SungA");
		Companion.AddCompanion(sungA, "SungA_Move.asset", false);
		Animator animator = sungA.GetComponentInChildren<Animator>();
		float[] friendly = Global.playerInfo.friendlyPoint;
		int i = (int)PlayerInfo.FriendlyPoint.SungA;
		float before = friendly[i];
		// The player is ahead, so it walks on to its last waypoint and, 2 s after, speaks.
		Assert.True(Host.Until(() => animator.GetBool("Speak0"), 900), "arrival reaction at " + sungA.transform.position);
		Assert.True((sungA.transform.position - new Vector3(4f, 0f, 4f)).magnitude < 0.5f);
		// The player comes up: its 8 s arrival reaction (annoyed, a hate) never comes.
		gm.player.transform.position = sungA.transform.position + sungA.transform.forward * 0.8f;
		Host.Seconds(10f);
		Assert.False(animator.GetBool("Annoyed1"));
		Assert.Equal(before, friendly[i]);
		// The player sits down in front of it, then crawls and touches its legs.
		typeof(PlayerBehaviour).GetProperty("standingState").SetValue(gm.player, PlayerBehaviour.StandingState.Hiding);
		Host.Frame();
		Assert.True(animator.GetBool("Annoyed0"), "sit reaction");
		Assert.Equal(before - 1f, friendly[i]);
		typeof(PlayerBehaviour).GetProperty("standingState").SetValue(gm.player, PlayerBehaviour.StandingState.Crawling);
		sungA.SendMessage("OnTouched", sungA.transform.position + Vector3.up * 0.3f);
		Assert.True(animator.GetBool("Angry"), "crawling touch reaction");
		Assert.Equal(before - 2f, friendly[i]);
	}
}
