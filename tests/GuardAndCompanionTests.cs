/*
 * The security guard and the companions: J31 the guard's patrol of its waypoint tree, its sight, chase and hit;
 * J32 a companion made by Companion.AddCompanion walking its waypoints and reacting to a touch, a voice on a
 * mesh loaded later, and lip sync following the voice's spectrum; then the rules they rest on (sight by difficulty
 * and cone, hearing distance, the nearest waypoint to a given point, friendliness and its touch cool time).
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GuardAndCompanionTests
{
	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	// A game scene's GameManager with its interface (inventory closed), main camera (its view, not its following) and a player's body standing at `at`.
	internal static GameManager Scene(Vector3 at)
	{
		Stage.Fresh();
		Global.Create();
		GameObject root = new GameObject("GameManager");
		root.SetActive(false);
		GameManager gm = root.AddComponent<GameManager>();
		gm.UI = new GameObject("UI").AddComponent<GameInterface>();
		GameObject inventory = new GameObject("Inventory");
		inventory.SetActive(false);
		gm.UI.inventory = inventory.AddComponent<InventoryBehaviour>();
		root.SetActive(true);
		GameObject player = new GameObject("Player");
		player.SetActive(false);
		player.transform.position = at;
		player.AddComponent<CharacterController>();
		gm.player = player.AddComponent<PlayerBehaviour>();
		gm.player.lighter = Child("Lighter", player.transform).AddComponent<LighterBehaviour>();
		// Its body stands (a collider the guard's eyes hit); its control is off.
		gm.player.enabled = false;
		player.SetActive(true);
		gm.mainCamera = new GameObject("MainCamera").AddComponent<MainCameraBehaviour>();
		gm.mainCamera.camera = gm.mainCamera.gameObject.AddComponent<Camera>();
		gm.mainCamera.enabled = false;
		gm.OnLoadingCompleted();
		return gm;
	}

	// The guard DalSu (NavMeshAgent, its mesh and head bone already its child) beside a waypoint ring on the first floor;
	// given a controller, its mesh is a prefab whose Animator the controller sets up.
	internal static SecurityGuardBehaviour Guard(Vector3[] points, out WayPointBehaviour[] ring, System.Action<Animator> controller = null)
	{
		Transform floor = Child("1F", new GameObject("WayPoints").transform).transform;
		ring = new WayPointBehaviour[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			ring[i] = Child("1" + i.ToString("00") + "_WayPoint", floor).AddComponent<WayPointBehaviour>();
			ring[i].transform.position = points[i];
		}
		for (int i = 0; i < ring.Length; i++)
		{
			ring[i].nextWayPoint = ring[(i + 1) % ring.Length];
			ring[i].preWayPoint = ring[(i + ring.Length - 1) % ring.Length];
		}
		GameObject mesh = new GameObject("DalSu_Mesh");
		Animator animator = mesh.AddComponent<Animator>();
		// A biped's head bone: 1.6 m up, its up axis looking forward.
		Transform head = Child("Bip001 Head", mesh.transform).transform;
		head.localPosition = new Vector3(0f, 1.6f, 0f);
		head.localRotation = Quaternion.Euler(90f, 0f, 0f);
		GameObject go = new GameObject("DalSu");
		go.SetActive(false);
		go.transform.position = new Vector3(0.5f, 0f, 0f);
		go.AddComponent<NavMeshAgent>();
		SecurityGuardBehaviour guard = go.AddComponent<SecurityGuardBehaviour>();
		if (controller == null) mesh.transform.SetParent(go.transform, false);
		else
		{
			mesh.SetActive(false);
			controller(animator);
			guard.meshPrefab = mesh;
		}
		go.SetActive(true);
		return guard;
	}

	[Fact]
	public void GuardPatrolsItsWaypointRing()
	{
		GameManager gm = Scene(new Vector3(40f, 0f, 40f));
		WayPointBehaviour[] ring;
		SecurityGuardBehaviour guard = Guard(new[] { Vector3.zero, new Vector3(6f, 0f, 0f), new Vector3(6f, 0f, 6f) }, out ring);
		Host.Seconds(1f);
		Assert.Equal(AISecureGuard.State.Patrol, guard.Fsm.currState);
		Assert.Equal(ring[1].transform.position, guard.GetDestPos());
		Assert.True(Host.Until(() => guard.GetDestPos() == ring[2].transform.position, 600), "goes on to the third");
		Assert.True((guard.transform.position - ring[1].transform.position).magnitude < 1f, "after reaching the second");
		Assert.Equal(ring[2], guard.GetNearestWaypoint(new Vector3(5f, 0f, 7f), 1000f));
		// Its chain ending at the third waypoint, the guard entering a room (as the room's trigger sets it) goes on to that waypoint.
		ring[2].nextWayPoint = null;
		guard.zoneTrigger = new GameObject("ClassRoom").AddComponent<ZoneTriggerBehaviour>();
		guard.zoneTrigger.zone = ZoneType.ClassRoom2_1;
		Assert.True(Host.Until(() => (guard.transform.position - ring[2].transform.position).magnitude < 0.1f, 600), "reaches the last waypoint in the room");
		Assert.Equal(ring[2].transform.position, guard.GetDestPos());
		guard.zoneTrigger = null;
		ring[2].nextWayPoint = ring[0];
		// The first waypoint's own room, not a watched one, has its light on and no waypoints: the guard runs to the light.
		ring[0].zoneTrigger = new GameObject("Room").AddComponent<ZoneTriggerBehaviour>();
		ring[0].zoneTrigger.lightController = new GameObject("Light").AddComponent<LightControllerBehaviour>();
		ring[0].zoneTrigger.lightController.transform.position = new Vector3(0f, 0f, -2f);
		Assert.True(Host.Until(() => guard.GetDestPos() == new Vector3(0f, 0f, -1.3f), 1200), "runs to the lit room's light");
	}

	// A guard standing at its one waypoint (the origin, facing +z) and a player at `player`.
	internal static SecurityGuardBehaviour Standing(Vector3 player, LevelofDifficulty difficulty, System.Action<Animator> controller = null)
	{
		GameManager gm = Scene(player);
		Global.playerInfo.difficulty = difficulty;
		WayPointBehaviour[] ring;
		SecurityGuardBehaviour guard = Guard(new[] { Vector3.zero }, out ring, controller);
		guard.transform.position = Vector3.zero;
		return guard;
	}

	[Fact]
	public void GuardSeesPlayerAheadChasesAndHits()
	{
		SecurityGuardBehaviour guard = Standing(new Vector3(0f, 0f, 5f), LevelofDifficulty.Normal);
		Assert.True(Host.Until(() => guard.Fsm.currState == AISecureGuard.State.Attack, 300), "sees and attacks");
		Assert.True(Host.Until(() => (guard.transform.position - GameManager.instance.player.transform.position).magnitude < 1f, 600), "runs up");
		int hits = Global.playerInfo.damagedCount;
		guard.ReceiveEventMessage("CheckAttackHit");
		Assert.Equal(hits + 1, Global.playerInfo.damagedCount);
	}

	// Sight reaches farther on harder levels (8 m very easy, 16 m very hard) and only within the cone ahead.
	[Fact]
	public void GuardSightByDifficultyAndCone()
	{
		foreach (var c in new[] {
			new { at = new Vector3(0f, 0f, 10f), level = LevelofDifficulty.VeryEasy, seen = false },
			new { at = new Vector3(0f, 0f, 10f), level = LevelofDifficulty.VeryHard, seen = true },
			new { at = new Vector3(0f, 0f, -4f), level = LevelofDifficulty.VeryHard, seen = false } })
		{
			SecurityGuardBehaviour guard = Standing(c.at, c.level);
			Host.Seconds(4f);
			Assert.True(c.seen == (guard.TargetVisibility > 0f), c.level + " " + c.at);
		}
		// Visibility builds by game time at any frame rate: 10 m off, very hard, 25 / (10² + 25) * 300 / 100 = 0.6 a second.
		foreach (float frame in new[] { 1f / 30f, 1f / 120f })
		{
			SecurityGuardBehaviour guard = Standing(new Vector3(0f, 0f, 10f), LevelofDifficulty.VeryHard);
			Host.FrameTime = frame;
			Host.Seconds(1f);
			Assert.InRange(guard.TargetVisibility, 0.55f, 0.65f);
		}
	}

	// Behind it, the guard hears a running player within its audible distance (8 m very easy, 12 m normal) and searches;
	// hearing builds by game time, here at 30 frames a second (10 m off, normal: 16 / (10² + 16) * 300 a second up to 150).
	[Fact]
	public void GuardHearsRunningPlayerWithinAudibleDistance()
	{
		foreach (var c in new[] { new { level = LevelofDifficulty.VeryEasy, heard = false }, new { level = LevelofDifficulty.Normal, heard = true } })
		{
			SecurityGuardBehaviour guard = Standing(new Vector3(0f, 0f, -10f), c.level);
			typeof(CharacterBehaviour).GetProperty("isRun").SetValue(GameManager.instance.player, true);
			Host.FrameTime = 1f / 30f;
			Host.Seconds(4f);
			Assert.True(c.heard == (guard.Fsm.currState == AISecureGuard.State.Searching), c.level + " " + guard.Fsm.currState);
		}
	}

	// A companion GO as the scene has them: NonPlayerBehaviour, NavMeshAgent, controller, face and Animator.
	internal static GameObject Companion(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<CharacterController>();
		// Its controller stands in its locomotion state.
		Child(name + "_Mesh", go.transform).AddComponent<Animator>().Play("Base Layer.Locomotion.Normal");
		go.AddComponent<NonPlayerBehaviour>();
		go.AddComponent<FacialAnimationBehaviour>();
		return go;
	}

	[Fact]
	public void CompanionWalksItsWaypointsAndTouchLowersFriendliness()
	{
		GameManager gm = Scene(new Vector3(0f, 0f, -1f));
		GameObject sungA = Companion("SungA");
		Companion companion = global::Companion.AddCompanion(sungA, "SungA_Move.asset", false);
		Assert.IsType<CompanionMove>(companion);
		Host.Seconds(6f);
		Assert.True(sungA.transform.position.z > 3f, "walks to its first waypoint");
		// Its touch reaction is a hate: one touch lowers its friendliness, a second within the cool time is ignored.
		float before = Global.playerInfo.friendlyPoint[(int)PlayerInfo.FriendlyPoint.SungA];
		gm.player.transform.position = sungA.transform.position + Vector3.back * 0.5f;
		sungA.SendMessage("OnTouched", sungA.transform.position + Vector3.up);
		Assert.Equal(before - 1f, Global.playerInfo.friendlyPoint[(int)PlayerInfo.FriendlyPoint.SungA]);
		Host.Seconds(1f);
		sungA.SendMessage("OnTouched", sungA.transform.position + Vector3.up);
		Assert.Equal(before - 1f, Global.playerInfo.friendlyPoint[(int)PlayerInfo.FriendlyPoint.SungA]);
	}

	[Fact]
	public void VoicePlaysOnTheFaceOfAMeshLoadedLater()
	{
		Scene(Vector3.zero);
		GameObject soYoung = Companion("SoYoung");
		soYoung.SetActive(true);
		GameObject later = new GameObject("SoYoung_Costume");
		Animator face = later.AddComponent<Animator>();
		NonPlayerBehaviour npc = soYoung.GetComponent<NonPlayerBehaviour>();
		npc.ReloadMesh(later);
		FacialAnimationBehaviour facial = soYoung.GetComponent<FacialAnimationBehaviour>();
		facial.PlayVoiceSound("whistle");
		Assert.True(facial.isPlayingVoice);
		Host.Seconds(2f);
		Assert.False(facial.isPlayingVoice, "ends with its clip");
		facial.Play("Smile");
		Assert.Equal(Animator.StringToHash("Smile"), npc.animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
	}

	// A blank placeholder voice leaves the face's mouth shut; a voice of a 3 kHz tone (a clip made with SetData in
	// its place) opens it to the tone's pitch (lipSync eases to the log of the spectrum's peak frequency, ln 3000 = 8).
	[Fact]
	public void LipSyncFollowsTheSpectrumOfTheVoice()
	{
		Scene(Vector3.zero);
		GameObject soYoung = Companion("SoYoung");
		soYoung.SetActive(true);
		Animator face = soYoung.GetComponentInChildren<Animator>();
		soYoung.GetComponent<FacialAnimationBehaviour>().PlayVoiceSound("whistle");
		Host.Seconds(0.2f);
		Assert.Equal(0f, face.GetFloat("lipSync"));
		AudioClip tone = AudioClip.Create("voice", 44100, 1, 44100, false);
		tone.SetData(Enumerable.Range(0, 44100).Select(i => 0.5f * Mathf.Sin(2f * Mathf.PI * 3000f * i / 44100f)).ToArray(), 0);
		AudioSource voice = Object.FindObjectsOfType<AudioSource>().First(s => s.isPlaying && s.clip.name == "whistle");
		voice.clip = tone;
		Host.Seconds(0.3f);
		Assert.InRange(face.GetFloat("lipSync"), 7.5f, 8.5f);
	}
}
