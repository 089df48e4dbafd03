/*
 * J36 black ghosts and balls: the flying black ghost rises, flies at the player, kills on reach and vanishes;
 * SungA's magic ball rushes a player near its orbit and hits for 10, at most once per 3 s, and leaves a far one be.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class GhostFlyingTests
{
	// GhostTests' scene with a point camera, the player on its mesh.
	static PlayerBehaviour Scene()
	{
		PlayerBehaviour player = GhostTests.Scene(true);
		GameManager gm = GameManager.instance;
		gm.pointCamera = new GameObject("PointCamera").AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = gm.pointCamera.gameObject.AddComponent<Camera>();
		return player;
	}

	static SungAMagicBallBehaviour Ball(Vector3 at)
	{
		GameObject go = new GameObject("MagicBall");
		go.SetActive(false);
		go.transform.position = at;
		SungAMagicBallBehaviour ball = go.AddComponent<SungAMagicBallBehaviour>();
		ball.projectile = new GameObject("Projectile").transform;
		ball.projectile.position = at;
		ball.speed = 4;
		ball.angularSpeed = 20;
		ball.cooltime = 1;
		go.SetActive(true);
		return ball;
	}

	[Fact]
	public void FlyingGhostKillsOnReachAndMagicBallHitsOnlyNearOncePer3s()
	{
		PlayerBehaviour player = Scene();
		GameObject go = new GameObject("FlyingGhost");
		go.SetActive(false);
		go.transform.position = new Vector3(0, 0, 4);
		GameObject effect = new GameObject("Smoke");
		effect.AddComponent<ParticleSystem>();
		effect.transform.SetParent(go.transform);
		GhostBlackGhostFlyingBehaviour ghost = go.AddComponent<GhostBlackGhostFlyingBehaviour>();
		ghost.moveSpeed = 3;
		go.SetActive(true);
		Host.Frame();
		Assert.False(effect.activeSelf);
		Assert.True(Host.Until(() => effect.activeSelf, 300), "rises, effects on");
		Assert.False(player.isDead);
		Assert.True(Host.Until(() => player.isDead, 900), "flies at the player and kills");
		Assert.True(Host.Until(() => !go.activeSelf, 300), "vanishes");

		player = Scene();
		Ball(new Vector3(0, 1, 50));
		float hp = Global.playerInfo.curHP;
		Host.Seconds(4f);
		Assert.Equal(hp, Global.playerInfo.curHP);

		player = Scene();
		Ball(new Vector3(0, 1, 3));
		Assert.True(Host.Until(() => Global.playerInfo.curHP < hp, 600), "ball hits");
		Assert.Equal(hp - 10f, Global.playerInfo.curHP, 2);
		Host.Seconds(2.5f);
		Assert.True(Global.playerInfo.curHP >= hp - 10f, "no second hit within 3 s");
	}
}
