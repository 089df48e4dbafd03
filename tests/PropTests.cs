/*
 * The props of J44 each entered where the engine enters it (Awake/Start/OnEnable, frames, collision messages, the
 * lighter's Toggle), and the restroom stall door of J40 driven by the security guard: opened by him, closed behind
 * him unless the player is in his line of sight.
 */
using System.Linq;
using System.Reflection;
using Sound;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each prop is built inactive, wired, then enabled so its own start-up sees complete fields, and
/// is driven through Host time and frames or SendMessage.
/// </summary>
public class PropTests
{
	// A loaded game scene whose player stands still (his control off, so he does not fall).
	static PlayerBehaviour Scene()
	{
		Stage.Fresh();
		Global.Create();
		PlayerBehaviour player = Stage.Player(Stage.Game());
		player.enabled = false;
		return player;
	}

	static Transform Node(string name, Vector3 at)
	{
		Transform node = new GameObject(name).transform;
		node.position = at;
		return node;
	}

	/// <summary>
	/// Counts SoundSource children of SoundManager, inactive ones included, that are in use and
	/// play the given sound, so two overlapping plays count 2.
	/// </summary>
	static int Playing(string sound)
	{
		return GameObject.Find("SoundManager").GetComponentsInChildren<SoundSource>(true).Count(s => s.used && s.soundName == sound);
	}

	[Fact]
	public void LighterNeedsTheRepairedLighterThenFadesInOnThePlayersNodeAndTogglesOff()
	{
		PlayerBehaviour player = Scene();
		player.nodeLighter = Node("LighterNode", new Vector3(1f, 2f, 3f));
		GameObject go = new GameObject("Lighter");
		go.SetActive(false);
		LighterBehaviour lighter = go.AddComponent<LighterBehaviour>();
		lighter.lighter = new GameObject("Flame");
		lighter.light = lighter.lighter.AddComponent<Light>();
		lighter.light.range = 4f;
		lighter.flcking = 0f;
		go.SetActive(true);

		lighter.Toggle();
		Assert.False(lighter.isOn, "item 40010 is not held");
		Global.playerInfo.AddItem(40010, 1);
		// Once the item is held, Toggle sets isOn and shows the flame at once; the light follows
		// later, and the flame sits on the player's lighter node.
		lighter.Toggle();
		Assert.True(lighter.isOn);
		Assert.True(lighter.lighter.activeSelf);
		Assert.False(lighter.light.enabled, "lit after 0.2 s");
		Host.Seconds(0.7f);
		Assert.True(lighter.light.enabled);
		Assert.InRange(lighter.light.range, 1.6f, 2.4f);
		Assert.Equal(player.nodeLighter.position, lighter.lighter.transform.position);

		// Toggling off clears isOn immediately but keeps the flame up for the 0.3 s that follow.
		lighter.Toggle();
		Assert.False(lighter.isOn);
		Assert.True(lighter.lighter.activeSelf);
		Host.Seconds(0.3f);
		Assert.False(lighter.lighter.activeSelf);
	}

	[Fact]
	public void LRodsOpenOverNoFloorCloseOverFloorAndRideTheHands()
	{
		PlayerBehaviour player = Scene();
		player.nodeLeftHand = Node("LeftHand", new Vector3(-0.3f, 1f, 0f));
		player.nodeRightHand = Node("RightHand", new Vector3(0.3f, 1f, 0f));
		GameObject go = new GameObject("LRods");
		go.SetActive(false);
		LRodBehaviour rods = go.AddComponent<LRodBehaviour>();
		rods.leftLRod = new GameObject("Left");
		rods.rightLRod = new GameObject("Right");
		go.SetActive(true);

		// With no collider ahead the rods swing apart: the left sits near 45 degrees,
		// localEulerAngles stores the right rod's negative yaw as 300 to 305, and each rod sits on
		// its hand node.
		Host.Seconds(3f);
		Assert.InRange(rods.leftLRod.transform.localEulerAngles.y, 40f, 45.1f);
		Assert.InRange(rods.rightLRod.transform.localEulerAngles.y, 300f, 305f);
		Assert.Equal(player.nodeLeftHand.position, rods.leftLRod.transform.position);

		GameObject floor = new GameObject("Floor");
		floor.AddComponent<BoxCollider>().size = new Vector3(4f, 0.2f, 4f);
		// A 4 by 4 box 0.7 m ahead of the player counts as floor; within 3 s the left rod closes
		// back to within 2 degrees of straight.
		floor.transform.position = player.transform.position + player.transform.forward * 0.7f;
		Host.Seconds(3f);
		Assert.InRange(Quaternion.Angle(Quaternion.identity, rods.leftLRod.transform.localRotation), 0f, 2f);
	}

	[Fact]
	public void PhysicsObjectSoundsOnAMovingHitOncePerCoolTime()
	{
		Scene();
		GameObject go = new GameObject("Can");
		go.SetActive(false);
		go.AddComponent<Rigidbody>();
		PhysicsObjectBehaviour can = go.AddComponent<PhysicsObjectBehaviour>();
		can.initVelocity = new Vector3(0f, -2f, 0f);
		can.collisionSound = "whistle";
		go.SetActive(true);
		Host.Frame();
		// After one frame the rigidbody carries initVelocity, so the hits below happen while it
		// moves.
		Assert.Equal(can.initVelocity, go.GetComponent<Rigidbody>().velocity);

		// Two hits in one frame play one whistle; after 0.35 s the cool time has passed and a
		// third hit adds a second one.
		go.SendMessage("OnCollisionEnter", new Collision());
		go.SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal(1, Playing("whistle"));
		Host.Seconds(0.35f);
		go.SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal(2, Playing("whistle"));
		// With the body at rest, a hit after the cool time plays nothing.
		go.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Seconds(0.35f);
		go.SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal(2, Playing("whistle"));
	}

	[Fact]
	public void FloatingBobsWithinItsAmplitudeAndCeramicScrollsOnlyOnceLoaded()
	{
		// No Global.Create here: floating needs none, while the bowl below scrolls only after
		// globals exist and the game reports loading completed.
		Stage.Fresh();
		Transform target = Node("Jar", new Vector3(1f, 2f, 3f));
		GameObject go = new GameObject("Floating");
		go.SetActive(false);
		FloatingObjectBehaviour floating = go.AddComponent<FloatingObjectBehaviour>();
		floating.target = target;
		floating.amplitude = 0.5f;
		floating.period = 3f;
		go.SetActive(true);
		// low and high start beyond any reachable y, so the first frame replaces both; base y 2
		// and amplitude 0.5 keep y within 1.5 to 2.5 while x stays 1.
		float low = 9f, high = -9f;
		for (int i = 0; i < 180; i++)
		{
			Host.Frame();
			low = Mathf.Min(low, target.localPosition.y);
			high = Mathf.Max(high, target.localPosition.y);
			Assert.Equal(1f, target.localPosition.x);
		}
		Assert.InRange(low, 1.5f, 1.6f);
		Assert.InRange(high, 2.4f, 2.5f);

		GameObject bowl = new GameObject("Bowl");
		bowl.SetActive(false);
		Material material = bowl.AddComponent<MeshRenderer>().material;
		bowl.AddComponent<CeramicMaterialBehaviour>().speed = new Vector2(1f, 0f);
		bowl.SetActive(true);
		Host.Seconds(0.5f);
		// Before OnLoadingCompleted the offset stays zero; afterwards 0.5 s at speed (1, 0) moves
		// x to about 0.5.
		Assert.Equal(Vector2.zero, material.mainTextureOffset);
		Global.Create();
		Stage.Game().OnLoadingCompleted();
		Host.Seconds(0.5f);
		Assert.InRange(material.mainTextureOffset.x, 0.45f, 0.55f);
	}

	[Fact]
	public void ClockShowsTenOClockPlusPlayTimeStopsAtSixAndFollowsEveryFiftySeconds()
	{
		Stage.Fresh();
		Global.Create();
		Global.playerInfo.playTime = 2.5f * 3600f;
		GameObject go = new GameObject("Clock");
		go.SetActive(false);
		ClockBehaviour clock = go.AddComponent<ClockBehaviour>();
		clock.hour = new GameObject("Hour");
		clock.minute = new GameObject("Minute");
		go.SetActive(true);
		// 2.5 h of play after ten o'clock is 12:30: the minute hand at half a turn, 180, and the
		// hour hand half an hour past twelve, 0.5 × 30 = 15 degrees.
		Assert.Equal(180f, clock.minute.transform.localEulerAngles.z, 1);
		Assert.Equal(15f, clock.hour.transform.localEulerAngles.z, 1);

		Global.playerInfo.playTime = 20f * 3600f;
		// 20 h would pass six, so the clock stops at six, with the hour hand at 180 and the minute
		// hand at 0; the hands still show 12:30 after 49 s and update by 51 s, the fifty-second
		// refresh.
		Host.Seconds(49f);
		Assert.Equal(15f, clock.hour.transform.localEulerAngles.z, 1);
		Host.Seconds(2f);
		Assert.Equal(180f, clock.hour.transform.localEulerAngles.z, 1);
		Assert.Equal(0f, clock.minute.transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void VisitZoneImageShowsOnlyWhileTheZoneIsUnvisited()
	{
		Stage.Fresh();
		Global.Create();
		GameObject go = new GameObject("Zone");
		go.SetActive(false);
		VisitZoneBehaviour zone = go.AddComponent<VisitZoneBehaviour>();
		zone.zone = ZoneType.ToiletWoman;
		GameObject mark = new GameObject("Mark");
		mark.transform.SetParent(go.transform, false);
		UnityEngine.UI.Image image = mark.AddComponent<UnityEngine.UI.Image>();
		image.enabled = false;
		// The mark is enabled on enable while ToiletWoman is unvisited; after the zone is marked
		// visited, the next enable hides it.
		go.SetActive(true);
		Assert.True(image.enabled);
		go.SetActive(false);
		Global.playerInfo.visitZones[ZoneType.ToiletWoman] = true;
		go.SetActive(true);
		Assert.False(image.enabled);
	}

	[Fact]
	public void RestroomStallOpensForTheGuardAndClosesBehindHimUnlessHeSeesThePlayer()
	{
		PlayerBehaviour player = Scene();
		Transform stall = new GameObject("toilet_stall_1").transform;
		GameObject go = new GameObject("Door Controller");
		go.SetActive(false);
		go.transform.SetParent(stall, false);
		DoorBehaviour door = go.AddComponent<DoorBehaviour>();
		door.doorLeft = Node("Leaf", Vector3.zero);
		door.doorLeft.SetParent(go.transform, false);
		door.openedDoorParamLeft = new Vector3(0, 90, 0);
		go.SetActive(true);
		GameObject guardGo = new GameObject("DalSu");
		guardGo.SetActive(false);
		guardGo.transform.SetParent(new GameObject("Actors").transform, false);
		// The guard is on the DoorOpener layer with a CharacterController as its collider, and his
		// behaviour is disabled so only the values set below decide what he sees.
		guardGo.layer = LayerMask.NameToLayer("DoorOpener");
		Collider body = guardGo.AddComponent<CharacterController>();
		SecurityGuardBehaviour guard = guardGo.AddComponent<SecurityGuardBehaviour>();
		guard.enabled = false;
		guardGo.SetActive(true);
		Host.Frame();

		// RestRoomOpenDoor(true) swings the leaf to 90 degrees within 1.2 s.
		door.RestRoomOpenDoor(true);
		Host.Seconds(1.2f);
		Assert.Equal(90f, door.doorLeft.localEulerAngles.y, 1);
		// He looks from 3 m behind the player straight at him.
		typeof(AISecureGuard).GetField("lookPos2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(guard, player.transform.position + new Vector3(0f, 0.5f, -3f));
		typeof(AISecureGuard).GetField("targetDir2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(guard, Vector3.forward);
		door.SendMessage("OnTriggerExit", body);
		Host.Seconds(3f);
		Assert.True(door.isOpened);
		Assert.Equal(90f, door.doorLeft.localEulerAngles.y, 1);

		// Facing away, the exit closes the door only after a delay: still open at 1.4 s, shut at 0
		// degrees by 3 s.
		typeof(AISecureGuard).GetField("targetDir2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(guard, Vector3.back);
		door.SendMessage("OnTriggerExit", body);
		Host.Seconds(1.4f);
		Assert.Equal(90f, door.doorLeft.localEulerAngles.y, 1);
		Host.Seconds(1.6f);
		Assert.False(door.isOpened);
		Assert.Equal(0f, door.doorLeft.localEulerAngles.y, 1);
	}
}
