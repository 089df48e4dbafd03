/*
 * Ghosts: J33 SungA and its ambush triggers, J34 the giant EunMi with safety zones and shadows, J35 the EunMi
 * chasers, J36 black ghosts and balls, J37 scares, J38 time-attack ghost puzzles.
 */
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GhostTests
{
	// A game scene with its player (on a mesh prefab if asked) standing still and the time-attack display; difficulty Normal.
	internal static PlayerBehaviour Scene(bool playerMesh = false)
	{
		Stage.Fresh();
		Global.Create();
		Global.playerInfo.difficulty = LevelofDifficulty.Normal;
		GameManager gm = Stage.Game();
		gm.UI.timeAttack = new GameObject("TimeAttack").AddComponent<TimeAttackAlarmBehaviour>();
		PlayerBehaviour player = Stage.Player(gm, playerMesh ? new GameObject("HeeMin_Mesh") : null);
		player.ignoreInput = true;
		return player;
	}

	// A character with its agent and a mesh prefab holding the Animator.
	internal static T Ghost<T>(string name, Vector3 at) where T : CharacterBehaviour
	{
		GameObject mesh = new GameObject(name + "_Mesh");
		mesh.AddComponent<Animator>();
		mesh.SetActive(false);
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = at;
		go.AddComponent<NavMeshAgent>();
		T ghost = go.AddComponent<T>();
		ghost.meshPrefab = mesh;
		go.SetActive(true);
		Host.Frame();
		return ghost;
	}

	[Fact]
	public void EunMiChasesOnlyWhenEnabledAndHitsInReach()
	{
		PlayerBehaviour player = Scene();
		EunMiBehaviour eunMi = Ghost<EunMiBehaviour>("EunMi", new Vector3(0, 0, 8));
		eunMi.attackStateName = "Attack";
		eunMi.SendMessage("EnableAI", false);
		Host.Seconds(1f);
		Assert.Equal(8f, eunMi.transform.position.z, 2);
		Assert.False(eunMi.IsEnabledAI());

		eunMi.SendMessage("EnableAI", true);
		Assert.True(Host.Until(() => eunMi.animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"), 900), "reaches and attacks");
		float hp = Global.playerInfo.curHP;
		eunMi.ReceiveEventMessage("CheckAttackHit");
		Assert.True(Global.playerInfo.curHP < hp, "hit");
	}

	// The hall's EunMi chases only while the player is in the court; outside, it walks back to its spawn.
	[Fact]
	public void GhostEunMiChasesInCourtAndReturnsOutside()
	{
		PlayerBehaviour player = Scene();
		GhostEunMiBehaviour eunMi = Ghost<GhostEunMiBehaviour>("GhostEunMi", new Vector3(0, 0, 10));
		ZoneTriggerBehaviour court = new GameObject("Court").AddComponent<ZoneTriggerBehaviour>();
		court.zone = ZoneType.Court;
		player.zoneTrigger = court;
		eunMi.SendMessage("EnableAI", true);
		Host.Seconds(2f);
		Assert.True(eunMi.transform.position.z < 8f, "chases");
		player.zoneTrigger = null;
		Host.Seconds(1f);
		float held = eunMi.transform.position.z;
		Host.Seconds(8f);
		Assert.True(eunMi.transform.position.z > held + 1f, "goes back");
		Assert.InRange(eunMi.transform.position.z, 9f, 10.5f);
	}

	// The tree-man puzzle clears when every pot is cleansed; the hall puzzle's clock runs out.
	[Fact]
	public void TimeAttackPuzzleClearsWhenPotsDieAndHallPuzzleTimesOut()
	{
		Scene();
		GhostTreeManPuzzleBehaviour treeMan = new GameObject("TreeManPuzzle").AddComponent<GhostTreeManPuzzleBehaviour>();
		treeMan.ghostTreeMan = new GameObject("TreeMan").AddComponent<GhostTreeManBehaviour>();
		treeMan.ghostTreeMan.gameObject.SetActive(false);
		treeMan.hauntedPots = new[] { new GameObject("Pot1").AddComponent<HauntedPotBehaviour>(), new GameObject("Pot2").AddComponent<HauntedPotBehaviour>() };
		treeMan.clearHauntedPotsTrigger = Stage.Trigger("Clear");
		treeMan.timeoutTrigger = Stage.Trigger("Timeout");
		treeMan.SendMessage("OnStart");
		TimeAttackAlarmBehaviour clock = GameManager.instance.UI.timeAttack;
		Assert.True(clock.isOn, "clock on");
		Assert.Equal(Constants.treeManTimeAttack[(int)Global.playerInfo.difficulty - 1], clock.maxTime);
		Assert.True(treeMan.ghostTreeMan.gameObject.activeSelf, "boss on");
		Assert.Equal(HauntedPotBehaviour.State.Polluted, treeMan.hauntedPots[0].state);
		treeMan.hauntedPots[0].OnDead();
		Host.Seconds(2f);
		Assert.False(Fired(treeMan.clearHauntedPotsTrigger), "one pot left");
		treeMan.hauntedPots[1].OnDead();
		Host.Seconds(1.5f);
		Assert.True(Fired(treeMan.clearHauntedPotsTrigger), "cleared");
		treeMan.SendMessage("OnEnd");
		Assert.False(clock.isOn);

		GhostEunMiPuzzleBehaviour hall = new GameObject("HallPuzzle").AddComponent<GhostEunMiPuzzleBehaviour>();
		hall.timeoutTrigger = Stage.Trigger("HallTimeout");
		GameManager.instance.mainCamera.bloom = GameManager.instance.mainCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Bloom>();
		GameManager.instance.pointCamera = new GameObject("PointCamera").AddComponent<PointCameraBehaviour>();
		GameManager.instance.pointCamera.bloom = GameManager.instance.pointCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Bloom>();
		hall.SendMessage("OnStart");
		Assert.Equal(hall.bloomIntensity, GameManager.instance.pointCamera.bloom.bloomIntensity);
		Host.Seconds(Constants.hallTimeAttack[(int)Global.playerInfo.difficulty - 1] + 0.5f);
		Assert.True(Fired(hall.timeoutTrigger));
		hall.SendMessage("OnRevertBloomSettings");
		Assert.Equal(0.5f, GameManager.instance.mainCamera.bloom.bloomIntensity);
	}

	// Two black ghosts walk to their destination and vanish; the last one's report kills the player.
	// A black ball orbiting near the player rushes it and hits.
	[Fact]
	public void BlackGhostsReachTheirEndThenThePuzzleKillsAndBallHits()
	{
		PlayerBehaviour player = Scene();
		GhostBlackPuzzleBehaviour puzzle = new GameObject("BlackPuzzle").AddComponent<GhostBlackPuzzleBehaviour>();
		Transform end = new GameObject("End").transform;
		end.position = new Vector3(6, 0, 0);
		for (int i = 0; i < 2; i++)
		{
			GameObject go = new GameObject("BlackGhost" + i);
			go.SetActive(false);
			go.transform.position = new Vector3(0, 0, 4 + i);
			go.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
			GhostBlackGhostBehaviour ghost = go.AddComponent<GhostBlackGhostBehaviour>();
			ghost.BlackPuzzle = puzzle;
			ghost.destination = end;
			puzzle.BlackGhostList.Add(ghost);
		}
		puzzle.BlackGhostList[0].gameObject.SetActive(true);
		Assert.True(Host.Until(() => !puzzle.BlackGhostList[0].gameObject.activeSelf, 900), "first vanishes");
		Assert.False(player.isDead);
		puzzle.BlackGhostList[1].gameObject.SetActive(true);
		Assert.True(Host.Until(() => player.isDead, 900), "second kills");
		Assert.Equal(GameInterface.e_DyingMessageType.BlackGhost, GameManager.instance.UI.dyingMessageType);

		Scene(true);
		GameObject ball = new GameObject("BlackBall");
		ball.SetActive(false);
		ball.transform.position = new Vector3(0, 1, 3);
		GhostBlackBallBehaviour orbit = ball.AddComponent<GhostBlackBallBehaviour>();
		orbit.projectile = new GameObject("Projectile").transform;
		orbit.projectile.position = ball.transform.position;
		orbit.speed = 4;
		orbit.angularSpeed = 20;
		orbit.cooltime = 1;
		float hp = Global.playerInfo.curHP;
		ball.SetActive(true);
		Assert.True(Host.Until(() => Global.playerInfo.curHP < hp, 600), "ball hits");
	}

	// The dummy man chases for its event time: a catch hits and skips the clear trigger; outrun, it clears.
	// The glancing head rushes the player and ends with its trigger.
	[Fact]
	public void ScaresEndWithTheirTriggersAndDummyManClearsOnlyOutrun()
	{
		Scene();
		GhostDummyManBehaviour caught = DummyMan(new Vector3(0, 0, 3), 5f);
		float hp = Global.playerInfo.curHP;
		Assert.True(Host.Until(() => Fired(caught.endTrigger), 600), "ends");
		Assert.True(Global.playerInfo.curHP < hp, "hit");
		Assert.False(Fired(caught.clearTrigger));

		GhostDummyManBehaviour outrun = DummyMan(new Vector3(0, 0, 30), 1f);
		Assert.True(Host.Until(() => Fired(outrun.endTrigger), 600), "ends");
		Assert.True(Fired(outrun.clearTrigger));

		GhostGlanceHeadBehaviour head = new GameObject("GlanceHead").AddComponent<GhostGlanceHeadBehaviour>();
		head.transform.position = new Vector3(0, 0, 5);
		head.endTrigger = Stage.Trigger("HeadEnd");
		head.SendMessage("OnStart");
		Host.Seconds(1f);
		Assert.False(Fired(head.endTrigger), "still rushing");
		Assert.True(Host.Until(() => Fired(head.endTrigger), 300), "reaches the player");
		Assert.False(head.gameObject.activeSelf);
	}

	static GhostDummyManBehaviour DummyMan(Vector3 at, float eventTime)
	{
		GameObject go = new GameObject("DummyMan");
		go.SetActive(false);
		go.transform.position = at;
		go.AddComponent<NavMeshAgent>();
		GhostDummyManBehaviour dummy = go.AddComponent<GhostDummyManBehaviour>();
		dummy.eventTime = eventTime;
		dummy.clearTrigger = Stage.Trigger("Clear");
		dummy.endTrigger = Stage.Trigger("End");
		go.SetActive(true);
		return dummy;
	}

	// SungA patrols, sees the player standing before it, chases and hits; EnableAI(false) stops it.
	[Fact]
	public void SungAPatrolsSeesChasesAndHits()
	{
		Scene();
		GameObject seal = new GameObject("Seal");
		GameObject mesh = new GameObject("SungA_Mesh");
		mesh.AddComponent<Animator>();
		new GameObject("Bip001 Head").transform.SetParent(mesh.transform, false);
		mesh.transform.Find("Bip001 Head").localPosition = new Vector3(0, 1.5f, 0);
		mesh.SetActive(false);
		GameObject go = new GameObject("SungA");
		go.SetActive(false);
		go.transform.position = new Vector3(0, 0, 4);
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		go.AddComponent<NavMeshAgent>();
		SungABehaviour sungA = go.AddComponent<SungABehaviour>();
		sungA.meshPrefab = mesh;
		sungA.Seals = new[] { seal };
		sungA.attackStateName = "Attack";
		go.SetActive(true);
		Assert.True(Host.Until(() => sungA.animator.GetBool("isAttack"), 600), "chases and attacks");
		Assert.True(sungA.targetVisibility > 0f, "sees");
		float hp = Global.playerInfo.curHP;
		sungA.SendMessage("ReceiveEventMessage", "CheckAttackHit");
		Assert.True(Global.playerInfo.curHP < hp, "hit");
		sungA.SendMessage("EnableAI", false);
		Host.Frames(2);
		Assert.False(sungA.IsEnabledAI(), "stopped");
		Assert.Equal(0f, sungA.targetVisibility);

		// Unseen, SungA entering an ambush corner (30 %) takes the ambush; leaving the trigger resumes.
		GhostTrigger ambush = new GameObject("GhostTrigger").AddComponent<GhostTrigger>();
		Collider body = go.AddComponent<CapsuleCollider>();
		GhostSubTrigger corner = ambush.PosObject[0].GetComponent<GhostSubTrigger>();
		Random.InitState(7);
		for (int i = 0; i < 40 && !sungA.IsEnterGhostTrigger; i++)
			corner.OnTriggerEnter(body);
		Assert.True(sungA.IsEnterGhostTrigger, "ambush");
		Assert.False(sungA.GetNavMeshAgent().enabled, "agent off");
		Host.Seconds(1f);
		ambush.OnTriggerExit(body);
		Assert.False(sungA.IsEnterGhostTrigger, "resumed");

		// Spawned again with its seal away from the world's origin, it takes a patrol point by the seal.
		seal.transform.position = new Vector3(20, 0, 0);
		go.SetActive(false);
		go.SetActive(true);
		Assert.True(sungA.IsEnabledAI(), "patrols again");
	}

	// The giant EunMi comes to the waypoint of the danger zone the player entered: it looks, attacks and
	// sets the near shadows on the player, which hit; a perfect zone ends the pursuit.
	[Fact]
	public void GiantEunMiPursuesIntoDangerZoneAndShadowsHit()
	{
		PlayerBehaviour player = Scene();
		player.tag = "Player";
		GameManager.currentCamera = GameManager.instance.mainCamera.camera;
		GiantEunMiGhostBehaviour giant = new GameObject("GiantEunMi").AddComponent<GiantEunMiGhostBehaviour>();
		giant.EunMi = new GameObject("EunMi");
		giant.lookAtEye = giant.EunMi.AddComponent<LookAtEye>();
		giant.lookAtEye.eyes = new[] { new GameObject("Eye").transform };
		giant.ChoiEunMi_Gaint = new GameObject("ChoiEunMi_Gaint");
		Animator animator = giant.ChoiEunMi_Gaint.AddComponent<Animator>();
		giant.WayPointGroup = new GameObject("WayPoints");
		GameObject point = new GameObject("Point1");
		point.transform.SetParent(giant.WayPointGroup.transform, false);
		point.transform.position = new Vector3(0, 0, 6);
		point.AddComponent<GiantGhostEunMiPuzzlePoint>().TriggerIndex = 1;
		giant.GhostShadowGroup = new GameObject("Shadows");
		GameObject shadowGo = new GameObject("Shadow");
		shadowGo.SetActive(false);
		shadowGo.transform.SetParent(giant.GhostShadowGroup.transform, false);
		shadowGo.transform.position = new Vector3(0, 0, 2);
		shadowGo.AddComponent<Animator>();
		GhostShadowBehaviour shadow = shadowGo.AddComponent<GhostShadowBehaviour>();
		shadow.headTransform = new GameObject("Head").transform;
		shadow.headTransform.SetParent(shadowGo.transform, false);
		GameObject head = new GameObject("Particle System_Head");
		head.transform.SetParent(shadowGo.transform, false);
		head.AddComponent<ParticleSystem>();
		shadowGo.SetActive(true);
		giant.SendMessage("OnStart", new EventTriggerMessage());

		GhostGiantEunMiPuzzleSafetyzoneBehaviour zone = new GameObject("Zone").AddComponent<GhostGiantEunMiPuzzleSafetyzoneBehaviour>();
		zone.giantEunMi = giant;
		zone.TriggerIndex = 1;
		zone.safetyType = GhostGiantEunMiPuzzleSafetyzoneBehaviour.SafetyType.Danger;
		// The event graph raises the shadow the giant put down.
		shadowGo.SetActive(true);
		shadow.SendMessage("GhostShadowSpawn");
		float hp = Global.playerInfo.curHP;
		zone.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.True(Host.Until(() => animator.GetBool("isAttack"), 600), "pursues");
		Assert.True(giant.lookAtEye.isRunning);
		Assert.True(shadow.bIsTargeting, "shadow set on the player");
		Assert.True(Host.Until(() => Global.playerInfo.curHP < hp, 900), "shadow hits");

		zone.safetyType = GhostGiantEunMiPuzzleSafetyzoneBehaviour.SafetyType.Perfect;
		Host.Frames(3);
		Assert.False(animator.GetBool("isAttack"), "hidden");
		giant.SendMessage("OnEnd");
		Assert.False(giant.lookAtEye.isRunning);

		// Raised again on its own (no path), the shadow sights the standing player and follows; once he is out
		// of its range it stands and watches.
		Vector3 at = shadowGo.transform.position;
		player.transform.position = at + new Vector3(0, 0, -2.5f);
		shadowGo.SetActive(true);
		shadow.SendMessage("GhostShadowSpawn");
		Host.Seconds(1.5f);
		Assert.True(shadowGo.transform.position.z < at.z, "sights and follows him");
		player.transform.position += new Vector3(0, 0, -8f);
		Host.Frames(2);
		at = shadowGo.transform.position;
		Host.Seconds(1f);
		Assert.Equal(at, shadowGo.transform.position);

		// Back within sight he is followed; crouching sends it searching, and a search that does not spot him ends
		// with the shadow standing again.
		player.transform.position = at + new Vector3(0, 0, -2.9f);
		Assert.True(Host.Until(() => shadowGo.transform.position != at, 60), "follows him");
		typeof(PlayerBehaviour).GetProperty("standingState").SetValue(player, PlayerBehaviour.StandingState.Crawling);
		Host.Seconds(3.5f);
		at = shadowGo.transform.position;
		Host.Seconds(1f);
		Assert.Equal(at, shadowGo.transform.position);

		// Standing near, he is followed again; once the search spots him crouching, one jump attack runs at him at the
		// shadow's speed.
		player.transform.position = at + new Vector3(0, 0, -1.3f);
		typeof(PlayerBehaviour).GetProperty("standingState").SetValue(player, PlayerBehaviour.StandingState.Standing);
		Assert.True(Host.Until(() => shadowGo.transform.position != at, 60), "follows him again");
		typeof(PlayerBehaviour).GetProperty("standingState").SetValue(player, PlayerBehaviour.StandingState.Crawling);
		hp = Global.playerInfo.curHP;
		Host.Seconds(1.5f);
		Assert.Equal(hp, Global.playerInfo.curHP);
		Assert.True(Host.Until(() => Global.playerInfo.curHP < hp, 120), "the jump attack hits");
	}


	static bool Fired(EventTrigger trigger)
	{
		return trigger.isBusy || trigger.isTriggered;
	}
}
