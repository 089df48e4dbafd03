/*
 * The game scene (the knot of GameManager, the characters, the inventory, the event graph and the
 * cinema timeline): J5 level loading, J27 player control, J39 event-graph chains, J21 inventory,
 * J45 cinema takes, J40 doors.
 */
using StandIn;
using static Stage;
using UnityEngine;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

/// <summary>
/// The facts build the game scene from GameManager, the player, the inventory, event triggers, the
/// cinema timeline and doors, driving input and time through Host.
/// </summary>
public class GameSceneTests
{
	[Fact]
	public void LevelLoaderLoadsMapBaseAndCinemaThenCompletes()
	{
		Stage.Fresh();
		Global.Create();
		// With the map set to Hall, the loader is expected to load SceneHall and CinemaHall along
		// with SceneGameBase.
		Global.playerInfo.mapID = MapType.Hall;
		// Adding the LevelLoader is all it takes to start loading.
		LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
		// GameManager is SceneGameBase's content: it appears once that scene is loaded.
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneGameBase").isLoaded, 600), "base");
		GameManager gm = Stage.Game();
		// Right after the base scene is loaded, loading is not yet complete; the flag turns true
		// only later.
		Assert.False(GameManager.isLoadingComplete);
		Assert.True(Host.Until(() => GameManager.isLoadingComplete, 600), "loading complete");
		foreach (string scene in new[] { "SceneHall", "SceneGameBase", "CinemaHall" })
			Assert.True(Scenes.GetSceneByName(scene).isLoaded, scene);
		Assert.True(gm.UI.GetComponent<Canvas>().enabled);
		Assert.False(AmbienceManager.isLock);
		Host.Frame();
		// Unity's == treats a destroyed object as null, so this shows that the loader removed
		// itself a frame after loading finished.
		Assert.True(loader == null, "loader destroyed");
	}

	[Fact]
	public void PlayerWalksAndRunsWithKeys()
	{
		Stage.Fresh();
		Global.Create();
		PlayerBehaviour player = Stage.Player(Stage.Game());
		// Holding W for 1 s is expected to cover 1.3 to 1.7 along z.
		Host.SetKey(KeyCode.W, true);
		Host.Seconds(1f);
		float walked = player.transform.position.z;
		Assert.InRange(walked, 1.3f, 1.7f);
		Assert.True(player.isMoving);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Seconds(1f);
		Assert.True(player.isRun);
		// Running counts only if the distance covered in the second second exceeds the first
		// second's distance plus 0.5.
		Assert.True(player.transform.position.z - walked > walked + 0.5f, "runs faster");
		Host.SetKey(KeyCode.W, false);
		Host.SetKey(KeyCode.LeftShift, false);
		float x = player.transform.position.x;
		// Pressing A is expected to strafe toward negative x by more than 0.5 in 0.5 s.
		Host.SetKey(KeyCode.A, true);
		Host.Seconds(0.5f);
		Assert.True(player.transform.position.x < x - 0.5f, "strafes left");
	}

	/// <summary>
	/// Builds a node with up to two next ids; the third next slot is always null.
	/// </summary>
	static EventNode Node(string id, EventNodeType type, int param, string next0 = null, string next1 = null)
	{
		EventNode node = new EventNode { id = id, nodeType = type, intParam1 = param };
		node.nextNode = new[] { next0, next1, null };
		return node;
	}

	[Fact]
	public void EventChainTogglesThroughItsBranchesAndBreakKeepsState()
	{
		Stage.Fresh();
		GameObject lamp = new GameObject("Lamp");
		lamp.SetActive(false);
		EventTrigger trigger = new GameObject("Trigger").AddComponent<EventTrigger>();
		EventNode on = Node("on", EventNodeType.Activate, (int)EventActiveType.Active, "wait");
		EventNode wait = Node("wait", EventNodeType.Delay, 0);
		wait.floatParam = 0.5f;
		EventNode off = Node("off", EventNodeType.Activate, (int)EventActiveType.Disabled, "break");
		on.targetObjectType = off.targetObjectType = EventTargetObjectType.GameObject;
		on.objectParam = off.objectParam = lamp;
		// Slot 0 of the entry leads to on, then to the 0.5 s wait, then to the end; slot 1 leads
		// to off, then to a Break node.
		trigger.nodes = new[] { Node("entry", EventNodeType.None, (int)EventHandleType.OnTrigger, "on", "off"), on, wait, off, Node("break", EventNodeType.None, (int)EventHandleType.Break) };

		trigger.Trigger();
		Host.Frames(5);
		Assert.True(lamp.activeSelf);
		// The trigger stays busy while the delay runs; after it, the chain ends with the trigger
		// marked as triggered.
		Assert.True(trigger.isBusy, "waits on the delay");
		Host.Seconds(0.6f);
		Assert.False(trigger.isBusy);
		Assert.True(trigger.isTriggered);

		// Triggered, the entry takes its second branch, which ends on a Break: the state stays.
		trigger.Trigger();
		Host.Frames(10);
		Assert.False(lamp.activeSelf);
		Assert.False(trigger.isBusy);
		Assert.True(trigger.isTriggered);
	}

	/// <summary>
	/// SetParent with false keeps the child's local position, rotation and scale as they were set.
	/// </summary>
	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	[Fact]
	public void MenuOpensInventoryOnMenuBarWhilePlayingPausesAndCancelClosesIt()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		new GameObject("Input").AddComponent<StandaloneGameInputModule>();
		gm.UI.gameObject.AddComponent<StandaloneGameInputCaster>();
		gm.pointCamera = new GameObject("PointCamera").AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = gm.pointCamera.gameObject.AddComponent<Camera>();
		// The inventory root starts inactive; the menu bar under it holds two tabs, each with On
		// and Off children, and each page lives in its own container under the root.
		GameObject root = Child("Inventory", gm.UI.transform);
		root.SetActive(false);
		GameObject bar = Child("MainMenu", root.transform);
		// The Menu_bar Animator is added disabled.
		Child("Menu_bar", bar.transform).AddComponent<Animator>().enabled = false;
		InventoryMenu menu = bar.AddComponent<InventoryMenu>();
		menu.menuSubmitCallback = new TabEvent();
		menu.menus = new GameObject[2];
		MonoBehaviour[] pages = new MonoBehaviour[2];
		for (int i = 0; i < 2; i++)
		{
			menu.menus[i] = Child("Tab" + i, bar.transform);
			Child("On", menu.menus[i].transform);
			Child("Off", menu.menus[i].transform);
			pages[i] = Child("Page" + i, Child("Container" + i, root.transform).transform).AddComponent<UnityEngine.UI.Image>();
		}
		InventoryBehaviour inventory = root.AddComponent<InventoryBehaviour>();
		inventory.mainMenu = menu;
		inventory.pages = pages;
		gm.UI.inventory = inventory;
		// One frame lets the new components start before any key is pressed.
		Host.Frame();

		// Still loading: the Menu key does nothing. Loaded: it opens the menu bar and pauses.
		LobbyTests.Press(KeyCode.Tab);
		// With no player yet, the Menu key is expected to leave the inventory closed.
		Assert.False(root.activeSelf);
		Stage.Player(gm);
		LobbyTests.Press(KeyCode.Tab);
		// Opening the menu pauses time by setting the time scale to 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(bar.activeSelf);
		// The second page's container stays hidden while only the menu bar shows.
		Assert.False(pages[1].transform.parent.gameObject.activeSelf);

		// The configured right key moves to the second tab, and Return opens its page, hiding the
		// bar and leaving the first page hidden.
		LobbyTests.Press((KeyCode)Global.config.keyRight);
		LobbyTests.Press(KeyCode.Return);
		Assert.False(bar.activeSelf);
		Assert.True(pages[1].gameObject.activeInHierarchy);
		Assert.False(pages[0].gameObject.activeInHierarchy);

		// The plain page leaves Cancel to the shell, which closes and resumes time.
		LobbyTests.Press(KeyCode.Escape);
		Assert.False(root.activeSelf);
		// Closing the inventory brings the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);

		// No menu in a cut scene or a point camera view.
		gm.isCinemaState = true;
		LobbyTests.Press(KeyCode.Tab);
		Assert.False(root.activeSelf);
		gm.isCinemaState = false;
		// StartPointCameraToFlying puts the point camera into its view, the second state that
		// blocks the menu.
		gm.pointCamera.StartPointCameraToFlying();
		LobbyTests.Press(KeyCode.Tab);
		Assert.False(root.activeSelf);
	}

	[Fact]
	public void CinemaTakePlaysToItsEndAndSkipStopsIt()
	{
		Stage.Fresh();
		GameManager gm = Stage.Game();
		GameObject actor;
		// MovingTake gives a take named T1 whose actor ends at x 10, and the take is registered on
		// a Cinema_Assets timeline.
		GOTake take = Stage.MovingTake(30, out actor);
		GOCinemaTimeline timeline = new GameObject("Cinema_Assets").AddComponent<GOCinemaTimeline>();
		timeline._takes.Add(take);

		// The message's result is polled and leaves ResultNone only when the take ends.
		EventTriggerMessage msg = new EventTriggerMessage { strParam = "T1" };
		gm.PlayCinemaTake(msg);
		Host.Seconds(0.5f);
		Assert.True(gm.isCinemaPlaying);
		Assert.InRange(actor.transform.position.x, 2f, 8f);
		Assert.True(Host.Until(() => msg.result != EventTriggerMessage.ResultNone, 400), "take ends");
		Assert.Equal(EventTriggerMessage.ResultOK, msg.result);
		// After the end, the actor rests at x 10 and the game leaves cinema playback.
		Assert.Equal(10f, actor.transform.position.x, 3);
		Assert.False(gm.isCinemaPlaying);

		EventTriggerMessage again = new EventTriggerMessage { strParam = "T1" };
		gm.PlayCinemaTake(again);
		Host.Seconds(0.5f);
		// Skipping sets ResultOK at once; the actor then stays where it was, and the timeline has
		// no playing take.
		gm.SkipCurrentCinemaTake();
		Assert.Equal(EventTriggerMessage.ResultOK, again.result);
		Vector3 held = actor.transform.position;
		Host.Seconds(1f);
		Assert.Equal(held, actor.transform.position);
		Assert.Null(timeline.playingTake);

		EventTriggerMessage missing = new EventTriggerMessage { strParam = "NoSuchTake" };
		// An unknown take name sets ResultError without waiting a frame.
		gm.PlayCinemaTake(missing);
		Assert.Equal(EventTriggerMessage.ResultError, missing.result);
	}

	[Fact]
	public void DoorOpensOnTouchAndClosesOnNextTouchUnlessLocked()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		PlayerBehaviour player = Stage.Player(gm);
		// The player stands 1 unit along z from the room's origin, where the door is.
		player.transform.position = new Vector3(0, 0, 1);
		// The guards and the woman's head wait elsewhere in the map, inactive.
		foreach (string name in new[] { "DalSu", "BonGu" })
		{
			// Each guard is made inactive and placed at x 100 before its behaviour is assigned to
			// GameManager.
			GameObject guard = new GameObject(name);
			guard.SetActive(false);
			guard.transform.position = new Vector3(100, 0, 0);
			if (name == "DalSu") gm.dalSu = guard.AddComponent<SecurityGuardBehaviour>();
			else gm.bonGu = guard.AddComponent<SecurityGuardBehaviour>();
		}
		GameObject head = new GameObject("WomanHead");
		head.SetActive(false);
		gm.womanHead = head.AddComponent<WomanHeadBehaviour>();

		GameObject room = new GameObject("classroom_1");
		GameObject go = Child("Door", room.transform);
		// The door is kept inactive while DoorBehaviour is added, so its left leaf and open angle
		// are set before the component first runs on activation.
		go.SetActive(false);
		DoorBehaviour door = go.AddComponent<DoorBehaviour>();
		door.doorLeft = Child("Left", go.transform).transform;
		door.openedDoorParamLeft = new Vector3(0, 90, 0);
		go.SetActive(true);
		// One frame lets the door start before it is touched.
		Host.Frame();

		door.SendMessage("OnTouched");
		// isLocked was never set here, yet the touch is expected not to open the door, so the door
		// starts locked.
		Assert.False(door.isOpened, "locked");

		door.isLocked = false;
		door.SendMessage("OnTouched");
		Assert.True(door.isOpened);
		Host.Seconds(1.2f);
		Assert.False(door.isBusy);
		// About 1.2 s is enough for the swing to finish: the leaf reaches 90° around y, and the
		// door is no longer busy.
		Assert.Equal(90f, door.doorLeft.localEulerAngles.y, 1);

		door.SendMessage("OnTouched");
		Assert.False(door.isOpened);
		Host.Seconds(1.2f);
		Assert.False(door.isBusy);
		// The next touch closes the door back to 0°.
		Assert.Equal(0f, door.doorLeft.localEulerAngles.y, 1);
	}
}
