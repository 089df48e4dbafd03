/*
 * J31, the guard losing its target and its ambush: a player who gets out of its sight after a chase is lost
 * (searched for, then the guard patrols again); a player seen far off sends the guard to lie in wait at an ambush
 * point near it, whistling there (its wait state's script). The scene and the guard are set up by
 * GuardAndCompanionTests' helpers.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static GuardAndCompanionTests;

public class GuardAmbushTests
{
	[Fact]
	public void GuardLosesAnEscapedPlayerThenPatrols()
	{
		SecurityGuardBehaviour guard = Standing(new Vector3(0f, 0f, 5f), LevelofDifficulty.Normal);
		Transform player = GameManager.instance.player.transform;
		Assert.True(Host.Until(() => (guard.transform.position - player.position).magnitude < 1f, 900), "chases");
		// The attack clip's events: the hit lands, the player runs off, the clip ends.
		guard.ReceiveEventMessage("CheckAttackHit");
		player.position = new Vector3(0f, 0f, 30f);
		guard.ReceiveEventMessage("EndAttack");
		Assert.True(Host.Until(() => guard.TargetVisibility == 0f, 600), "out of sight");
		player.position = new Vector3(30f, 0f, 40f);
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Searching, 900), "loses the player and searches");
		player.position = new Vector3(-30f, 0f, 40f);
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Patrol, 3000), "back to patrol");
	}

	[Fact]
	public void GuardSeeingThePlayerFarOffLiesInWaitAtAnAmbushPoint()
	{
		// Seen beyond its ambush radius by a player facing it (it would be noticed walking up). Its mesh prefab's
		// controller: the pose-2 wait state (entered by isAmbushWait 2) holds the whistling state script.
		SM_SecurityGuardAmbush whistle = ScriptableObject.CreateInstance<SM_SecurityGuardAmbush>();
		Stage.Set(whistle, "audioName", "whistle");
		SecurityGuardBehaviour guard = Standing(new Vector3(0f, 0f, 12f), LevelofDifficulty.VeryHard,
			animator => Host.AddStateScript(animator, "AmbushWait2", whistle, "isAmbushWait", 2f));
		Transform player = GameManager.instance.player.transform;
		player.rotation = Quaternion.Euler(0f, 180f, 0f);
		// Its flashlight, and an ambush point (a collider on the ExtraCollider layer) near it.
		GameObject flash = new GameObject("FlashLight");
		flash.transform.SetParent(guard.transform, false);
		flash.AddComponent<FlashLightSizeController>();
		GameObject spot = new GameObject("AmbushPoint");
		spot.layer = LayerMask.NameToLayer("ExtraCollider");
		spot.transform.position = new Vector3(3f, 0f, 2f);
		spot.AddComponent<SphereCollider>();
		AmbushPoint ambush = spot.AddComponent<AmbushPoint>();
		ambush.AmbushWaitTime = 30f;
		ambush.AnimationIndex = 2;
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Ambush, 300), "goes to lie in wait");
		Assert.True(Host.Until(() => guard.animator.GetInteger("isAmbushWait") == 2, 600), "waits at the point in its pose");
		Assert.True(Host.Until(() => GameObject.Find("SoundManager").GetComponentsInChildren<Sound.SoundSource>(true)
			.Any(s => s.used && s.soundName == "whistle"), 1200), "whistles while it waits");
		Assert.True((guard.transform.position - spot.transform.position).magnitude < 0.5f);
		// The player walking up close: it springs out.
		player.position = new Vector3(3f, 0f, 5f);
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Attack, 10), "springs out");
	}
}
