/*
 * Rules of the world the game scene rests on: the event graph's queries, one-shot triggers, save and
 * load and the EventDispatcher (J39); doors linked in locks, forced and reversed opening, the closing
 * pose and the cinema close (J40); props and the room light controller (J44).
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class WorldTests
{
	// Answers an event graph's SendMessage query with the result it is given.
	public class Answer : MonoBehaviour
	{
		public int result;
		/// <summary>
		/// The query hands this method an EventTriggerMessage, and the result written here decides
		/// which branch the graph takes.
		/// </summary>
		public void Ask(EventTriggerMessage message) { message.result = result; }
	}

	static EventNode Node(string id, EventNodeType type, int param, params string[] next)
	{
		EventNode node = new EventNode { id = id, nodeType = type, intParam1 = param, objectParam = null };
		// nextNode always has three slots: the first two take up to two given successors in order,
		// any further ones are dropped, and the third stays null.
		node.nextNode = new[] { next.Length > 0 ? next[0] : null, next.Length > 1 ? next[1] : null, null };
		return node;
	}

	static EventNode Show(string id, GameObject target)
	{
		// Reaching this Activate node with the Active type turns the target GameObject on, which
		// is how the branch taken becomes visible.
		EventNode node = Node(id, EventNodeType.Activate, (int)EventActiveType.Active);
		node.targetObjectType = EventTargetObjectType.GameObject;
		node.objectParam = target;
		return node;
	}

	// entry -> query "Ask" on desk -> yes (0) shows lampYes, otherwise lampNo.
	static EventTrigger QueryTrigger(GameObject desk, GameObject lampYes, GameObject lampNo)
	{
		EventTrigger trigger = new GameObject("Trigger").AddComponent<EventTrigger>();
		EventNode query = Node("ask", EventNodeType.Query, (int)EventQueryType.SendMessage, "yes", "no");
		query.targetObjectType = EventTargetObjectType.GameObject;
		query.objectParam = desk;
		query.stringParam1 = "Ask";
		query.stringParam2 = "";
		// Node ids link the chain: entry leads to "ask", whose first branch is "yes" and second is
		// "no".
		trigger.nodes = new[] { Node("entry", EventNodeType.None, (int)EventHandleType.OnTrigger, "ask"), query, Show("yes", lampYes), Show("no", lampNo) };
		return trigger;
	}

	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void EventQueryBranchesOnTheReceiversAnswerAndOneShotTurnsOff()
	{
		Stage.Fresh();
		GameObject desk = new GameObject("Desk");
		Answer answer = desk.AddComponent<Answer>();
		GameObject yes = Hidden("Yes"), no = Hidden("No");
		// An error result sends the query down its second branch, to the "No" object.
		answer.result = EventTriggerMessage.ResultError;
		EventTrigger trigger = QueryTrigger(desk, yes, no);
		trigger.isOneShotTrigger = true;

		trigger.Trigger();
		Host.Frames(10);
		Assert.False(yes.activeSelf);
		Assert.True(no.activeSelf, "an error answer takes the second branch");
		Assert.False(trigger.gameObject.activeSelf, "a one-shot trigger turns itself off");

		answer.result = EventTriggerMessage.ResultOK;
		// A new trigger is built because the one-shot one has turned itself off; this one is not
		// one-shot, so it stays active after firing.
		trigger = QueryTrigger(desk, yes, Hidden("No2"));
		trigger.Trigger();
		Host.Frames(10);
		Assert.True(yes.activeSelf, "an OK answer takes the first branch");
		Assert.True(trigger.gameObject.activeSelf);
	}

	[Fact]
	public void EventTriggerSavesItsStateAndLoadReplaysTheChain()
	{
		Stage.Fresh();
		GameObject desk = new GameObject("Desk");
		// The Answer keeps its default result of 0, which takes the first branch.
		desk.AddComponent<Answer>();
		EventTrigger trigger = QueryTrigger(desk, Hidden("Yes"), Hidden("No"));
		trigger.Trigger();
		Host.Frames(10);
		LevelInfoArgs args = new LevelInfoArgs();
		// Save writes the fired trigger's state into args and sets proceed.
		trigger.SendMessage("Save", args);
		Assert.True(args.proceed);

		GameObject yes = Hidden("Yes2");
		EventTrigger restored = QueryTrigger(desk, yes, Hidden("No2"));
		// Loading those args into a new, unfired trigger marks it triggered and reruns its chain,
		// so the first branch's object is shown.
		restored.SendMessage("Load", args);
		Host.Frames(10);
		Assert.True(restored.isTriggered);
		Assert.True(yes.activeSelf, "loading a triggered state runs the chain");
	}

	[Fact]
	public void EventDispatcherCallsListenersInOrderUntilRemoved()
	{
		Stage.Fresh();
		// The dispatcher's listeners are static, so they are cleared before anything is counted.
		EventDispatcher.AllClearEventListener();
		List<string> heard = new List<string>();
		EventDispatcher.OnEventListener first = e => heard.Add("first " + e.Type);
		EventDispatcher.OnEventListener second = e => heard.Add("second");
		EventDispatcher.AddEventListener("bell", first);
		EventDispatcher.AddEventListener("bell", second);
		EventDispatcher.Dispatch("bell");
		EventDispatcher.Dispatch("other");
		EventDispatcher.RemoveEventListener("bell", first);
		EventDispatcher.Dispatch("bell");
		EventDispatcher.RemoveEventListener("bell", second);
		EventDispatcher.Dispatch("bell");
		// The first dispatch reaches both listeners in the order they were added; "other" has no
		// listener; after first is removed only second runs; after both are removed nothing runs
		// and the key is gone.
		Assert.Equal(new[] { "first bell", "second", "second" }, heard);
		Assert.False(EventDispatcher.ContainsKey("bell"));
	}

	static DoorBehaviour Door(string name, float closedY = 0f)
	{
		// The door is built inactive so its leaf, collider, touch object and open angle are all in
		// place before it wakes; closedY is the leaf's closed yaw.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		DoorBehaviour door = go.AddComponent<DoorBehaviour>();
		door.doorLeft = new GameObject("Left").transform;
		door.doorLeft.SetParent(go.transform, false);
		door.doorLeft.localEulerAngles = new Vector3(0, closedY, 0);
		door.doorLeft.gameObject.AddComponent<BoxCollider>();
		door.doorTouchLeft = new GameObject("Touch");
		door.openedDoorParamLeft = new Vector3(0, 90, 0);
		go.SetActive(true);
		return door;
	}

	static EventTriggerMessage Message(bool value) => new EventTriggerMessage { boolParam = value };

	[Fact]
	public void LinkedDoorsLockAndUnlockTogether()
	{
		Stage.Fresh();
		DoorBehaviour a = Door("A"), b = Door("B");
		a.linkedDoors = new[] { b };
		b.linkedDoors = new[] { a };
		// Unlocking A unlocks B through the link and makes B's touch object active; locking B
		// locks A back and hides A's touch object.
		a.OnUnlock();
		Assert.False(b.isLocked);
		Assert.True(b.doorTouchLeft.activeSelf, "an unlocked door can be touched");
		b.OnLock();
		Assert.True(a.isLocked);
		Assert.False(a.doorTouchLeft.activeSelf);
	}

	[Fact]
	public void ForcedAndReversedOpeningsKeepTheirDirectionThroughSaveAndLoad()
	{
		Stage.Fresh();
		Global.Create();
		Stage.Game();
		DoorBehaviour forward = Door("Forward");
		forward.openDirection = DoorBehaviour.OpenDirection.Forward;
		// The message asks for false, yet a Forward door reports a forward opening, and the leaf
		// stands at 90 with no frames run.
		forward.TRG_ForcedOpenDoor(Message(false));
		Assert.True(forward.openedDir, "a forward door opens forward whatever the message says");
		Assert.Equal(90f, forward.doorLeft.localEulerAngles.y, 1);

		DoorBehaviour reversed = Door("Reversed");
		// A reverse opening turns the leaf the other way: after 1.2 s it reads 270, that is −90
		// from the closed 0.
		reversed.TRG_OpenReverseDoor(Message(false));
		Host.Seconds(1.2f);
		Assert.Equal(270f, reversed.doorLeft.localEulerAngles.y, 1);
		LevelInfoArgs args = new LevelInfoArgs();
		reversed.SendMessage("Save", args);
		DoorBehaviour restored = Door("Restored");
		// Loading the saved state into a new door restores both its open flag and the 270 angle
		// without any frames passing.
		restored.SendMessage("Load", args);
		Assert.True(restored.isOpened, "the reversed opening was saved as open");
		Assert.Equal(270f, restored.doorLeft.localEulerAngles.y, 1);
	}

	[Fact]
	public void DoorObstacleBlocksTheNavMeshOnlyWhileItsDoorStandsOpen()
	{
		Stage.Fresh();
		DoorBehaviour door = Door("Door");
		GameObject go = Hidden("Obstacle");
		DoorObstacle obstacle = go.AddComponent<DoorObstacle>();
		// The obstacle's door field is private, so it is set by reflection before the object
		// wakes.
		Stage.Set(obstacle, "m_DoorBehaviour", door);
		go.SetActive(true);
		UnityEngine.AI.NavMeshObstacle navObstacle = go.GetComponent<UnityEngine.AI.NavMeshObstacle>();
		// The door standing open does not switch the obstacle on alone; the door_obstacle_acitve
		// event with true does, and closing the door turns it off again.
		door.ForcedOpenDoor(true);
		Host.Frame();
		Assert.False(navObstacle.enabled, "off until the event turns it on");
		EventDispatcher.Dispatch(new EventObject("door_obstacle_acitve", true));
		Assert.True(navObstacle.enabled);
		door.ForcedCloseDoor();
		Host.Frame();
		Assert.False(navObstacle.enabled);
	}

	[Fact]
	public void DoorOpensAwayFromAnNpcOpenerAndClosesOnceItHasLeft()
	{
		Stage.Fresh();
		Global.Create();
		Stage.Game();
		DoorBehaviour door = Door("Door");
		door.isLocked = false;
		GameObject npc = new GameObject("Opener");
		npc.layer = LayerMask.NameToLayer("DoorOpener");
		npc.tag = "DoorOpener";
		// The opener stands at z −1 with the DoorOpener layer and tag; the leaf swings to 270, the
		// reverse of the 90 a forward opening gives.
		npc.transform.position = new Vector3(0, 0, -1);
		Collider body = npc.AddComponent<BoxCollider>();
		Host.Frame();
		door.SendMessage("OnTriggerEnter", body);
		Host.Seconds(2f);
		Assert.True(door.isOpened);
		Assert.Equal(270f, door.doorLeft.localEulerAngles.y, 1);

		// After the opener leaves the trigger, the door is back to closed at 0 within 1.5 s.
		door.SendMessage("OnTriggerExit", body);
		Host.Seconds(1.5f);
		Assert.False(door.isOpened, "the door closes behind the NPC");
		Assert.Equal(0f, door.doorLeft.localEulerAngles.y, 1);
	}

	[Fact]
	public void CinemaCloseReturnsToTheClosedAngleWithCollidersOffUntilShut()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		gm.isCinemaState = true;
		DoorBehaviour door = Door("Door", 30f);
		Collider leaf = door.doorLeft.GetComponent<Collider>();
		// Opening from a closed yaw of 30 adds the 90 open angle, reaching 120 after 1.2 s with
		// the leaf's collider on.
		door.TRG_OpenDoor(Message(false));
		Host.Seconds(1.2f);
		Assert.Equal(120f, door.doorLeft.localEulerAngles.y, 1);
		Assert.True(leaf.enabled);

		// While cinema state is on, the close turns the leaf's collider off half a second in and
		// back on once the leaf is shut at 30.
		door.TRG_CloseDoor(Message(true));
		Host.Seconds(0.5f);
		Assert.False(leaf.enabled, "the leaf passes through actors while it closes");
		Host.Seconds(0.7f);
		Assert.True(leaf.enabled);
		Assert.Equal(30f, door.doorLeft.localEulerAngles.y, 1);
	}

	[Fact]
	public void LightControllerFlickersSpotLightsDarkThenSettlesAndSmoothLightsFade()
	{
		Stage.Fresh();
		GameObject room = new GameObject("Room");
		room.SetActive(false);
		Light bulb = new GameObject("Bulb").AddComponent<Light>();
		bulb.transform.SetParent(room.transform, false);
		Light lamp = new GameObject("Lamp").AddComponent<Light>();
		lamp.intensity = 2f;
		lamp.transform.SetParent(room.transform, false);
		lamp.gameObject.AddComponent<LightSmoothIntensityBehaviour>().smoothSpeed = 4f;
		SpotLightBehaviour spot = new GameObject("Spot").AddComponent<SpotLightBehaviour>();
		spot.transform.SetParent(room.transform, false);
		spot.light = spot.gameObject.AddComponent<Light>();
		LightControllerBehaviour controller = room.AddComponent<LightControllerBehaviour>();
		spot.lightController = controller;
		room.SetActive(true);
		Host.Seconds(1f);
		// The controller lists two lights although three Light components sit under the room;
		// before any switching all stay on and the lamp keeps its 2.
		Assert.Equal(2, controller.lights.Length);
		Assert.True(bulb.enabled && spot.light.enabled);
		Assert.Equal(2f, lamp.intensity, 2);

		// Toggle(true) starts a flickering switch: while busy the spot light is dark, and two
		// seconds later the controller is idle with bulb and lamp off and the spot light back on.
		controller.Toggle(true);
		Host.Frames(3);
		Assert.True(controller.isBusy && controller.isTurnOnWithFlicking);
		Assert.False(spot.light.enabled, "spot lights stay dark while the room flickers");
		Host.Seconds(2f);
		Assert.False(controller.isBusy);
		Assert.False(bulb.enabled || lamp.enabled);
		Assert.True(spot.light.enabled);

		// TurnOn(false) enables the bulb at once, while the lamp with a smooth-intensity component
		// starts below 2 and reaches 2 within a second.
		controller.TurnOn(false);
		Host.Frames(2);
		Assert.True(bulb.enabled);
		Assert.True(lamp.intensity < 2f, "the smooth lamp fades in");
		Host.Seconds(1f);
		Assert.Equal(2f, lamp.intensity, 2);

		// Turning on five frames into a fade-out leaves the smooth lamp on at its full 2 after a
		// second.
		controller.TurnOff(false);
		Host.Frames(5);
		controller.TurnOn(false);
		Host.Seconds(1f);
		Assert.True(lamp.enabled, "turned on during its fade-out, the lamp stays on");
		Assert.Equal(2f, lamp.intensity, 2);
	}

	[Fact]
	public void RotatorSpinsUntilAnEventStopsIt()
	{
		Stage.Fresh();
		RotatorBehaviour rotator = new GameObject("Fan").AddComponent<RotatorBehaviour>();
		rotator.speedX = rotator.speedZ = 0f;
		// At 90 degrees a second, half a second turns the fan about 45 degrees, checked within 40
		// to 50.
		rotator.speedY = 90f;
		Host.Seconds(0.5f);
		float y = rotator.transform.eulerAngles.y;
		Assert.InRange(y, 40f, 50f);
		// The event with false stops the rotation, so the yaw stays where it was for the next half
		// second.
		rotator.TRG_EnableRotation(Message(false));
		Host.Seconds(0.5f);
		Assert.Equal(y, rotator.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void FlashLightConeEasesBackToItsRestingSizeOneStepAFrame()
	{
		Stage.Fresh();
		GameObject hand = new GameObject("Hand");
		hand.AddComponent<Light>();
		GameObject cone = new GameObject("Cone");
		cone.transform.SetParent(hand.transform, false);
		cone.AddComponent<FlashLightSizeController>();
		// Two frames run before the scale is zeroed; after one more frame x is 0.1, and after
		// three seconds the cone rests at a z scale of 1.5.
		Host.Frames(2);
		cone.transform.localScale = Vector3.zero;
		Host.Frame();
		Assert.Equal(0.1f, cone.transform.localScale.x, 3);
		Host.Seconds(3f);
		Assert.Equal(1.5f, cone.transform.localScale.z, 2);
	}
}
