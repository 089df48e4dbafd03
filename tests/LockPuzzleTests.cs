/*
 * J43 lock puzzles not run in PuzzleTests, each on input that solves it and input that doesn't:
 * Locker01 (the event graph's code check), FuseBox01 (the fuses turned, its clear trigger),
 * SecretBlackboard (the lighter in a dark room shows the password) and LostChildren (the password
 * order laid out by the reference photos, saved and restored).
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LockPuzzleTests
{

	static GameObject[] Objects(string name, int n)
	{
		GameObject[] list = new GameObject[n];
		for (int i = 0; i < n; i++)
			list[i] = new GameObject(name + i);
		return list;
	}

	[Fact]
	public void Locker01AnswersOkOnlyForExactlyThePressedButtonsOfTheCode()
	{
		Stage.Fresh();
		Locker01Behaviour locker = new GameObject("Locker01").AddComponent<Locker01Behaviour>();
		locker.buttons = Objects("Button", 5);
		foreach (GameObject button in locker.buttons)
			button.transform.localPosition = new Vector3(0, 0, 0.02f);
		locker.StartPuzzle();
		EventTriggerMessage check = new EventTriggerMessage { strParam = "24" };
		// The graph pushes a button in by moving it back; 2 alone, then 2, 4 and 5, are wrong.
		locker.buttons[1].transform.localPosition = Vector3.zero;
		locker.SendMessage("CheckValidKeyNumber", check);
		Assert.Equal(EventTriggerMessage.ResultError, check.result);
		locker.buttons[3].transform.localPosition = Vector3.zero;
		locker.buttons[4].transform.localPosition = Vector3.zero;
		locker.SendMessage("CheckValidKeyNumber", check);
		Assert.Equal(EventTriggerMessage.ResultError, check.result);
		locker.buttons[4].transform.localPosition = new Vector3(0, 0, 0.02f);
		locker.SendMessage("CheckValidKeyNumber", check);
		Assert.Equal(EventTriggerMessage.ResultOK, check.result);
	}

	static void Turn(FuseBox01Behaviour box, params float[] x)
	{
		for (int i = 0; i < 3; i++)
			box.fuses[i].localRotation = Quaternion.Euler(x[i], 0f, -90f);
		Host.Frames(2);
	}

	[Fact]
	public void FuseBox01LightsByItsFusesAndClearsOnceWhenTheChainIsLitAndItsRoomActive()
	{
		Stage.Fresh();
		FuseBox01Behaviour box = new GameObject("FuseBox01").AddComponent<FuseBox01Behaviour>();
		box.fuses = Objects("Fuse", 3).Select(f => f.transform).ToArray();
		box.lamps = Objects("Lamp", 5);
		box.activeObject = new GameObject("Room");
		box.activeObject.SetActive(false);
		box.completeTrigger = Stage.Trigger("Clear");
		// Fuse 0 at 90 lights lamps 0 and 3, not the chain of lamps 2 and 3.
		Turn(box, 90f, 0f, 0f);
		Assert.Equal(new[] { true, false, false, true, false }, box.lamps.Select(l => l.activeSelf));
		Assert.False(box.completeTrigger.isTriggered);
		// 0, 180, 0 lights the chain; the clear waits for its room, then fires once.
		Turn(box, 0f, 180f, 0f);
		Assert.Equal(new[] { false, false, true, true, false }, box.lamps.Select(l => l.activeSelf));
		Assert.False(box.completeTrigger.isTriggered);
		box.activeObject.SetActive(true);
		Host.Frames(4);
		Assert.True(box.completeTrigger.isTriggered);
		// Turned off and on again (isTriggered cleared), the trigger is not fired a second time.
		box.completeTrigger.gameObject.SetActive(false);
		box.completeTrigger.gameObject.SetActive(true);
		Host.Frames(4);
		Assert.False(box.completeTrigger.isTriggered);
	}

	[Fact]
	public void SecretBlackboardShowsThePasswordOnlyToALitLighterInTheDarkRoom()
	{
		Stage.Fresh();
		GameManager gm = Stage.Game();
		PlayerBehaviour player = Stage.Player(gm);
		// A lighter with its flame and light, lit at the player's lighter node.
		GameObject go = new GameObject("Lighter");
		go.SetActive(false);
		go.transform.SetParent(player.transform, false);
		LighterBehaviour lighter = go.AddComponent<LighterBehaviour>();
		lighter.lighter = new GameObject("Flame");
		lighter.light = lighter.lighter.AddComponent<Light>();
		lighter.light.range = 3f;
		go.SetActive(true);
		player.lighter = lighter;
		player.nodeLighter = new GameObject("LighterNode").transform;
		Global.playerInfo.AddItem(40010, 1);
		LightControllerBehaviour room = new GameObject("RoomLight").AddComponent<LightControllerBehaviour>();
		GameObject board = new GameObject("Blackboard");
		board.SetActive(false);
		SecretBlackboardBehaviour secret = board.AddComponent<SecretBlackboardBehaviour>();
		secret.passwords = Objects("Password", 2);
		secret.lightControl = room;
		board.SetActive(true);
		Assert.All(secret.passwords, p => Assert.False(p.activeSelf));
		lighter.TurnOn();
		Host.Seconds(1f);
		Assert.All(secret.passwords, p => Assert.False(p.activeSelf));
		room.TurnOff(false);
		Host.Frames(2);
		Assert.All(secret.passwords, p => Assert.True(p.activeSelf));
		lighter.TurnOff();
		Host.Frames(2);
		Assert.All(secret.passwords, p => Assert.False(p.activeSelf));
	}

	static LostChildrenPuzzleReferenceBehaviour Photos(string name)
	{
		LostChildrenPuzzleReferenceBehaviour reference = new GameObject(name).AddComponent<LostChildrenPuzzleReferenceBehaviour>();
		reference.photos = Objects("Photo", 5).Select(p => p.transform).ToArray();
		reference.positions = Objects("Slot", 5).Select(p => p.transform).ToArray();
		for (int i = 0; i < 5; i++)
			reference.positions[i].position = new Vector3(i + 1, 0, 0);
		return reference;
	}

	static LostChildrenPuzzlePasswordBehaviour Password(LostChildrenPuzzleReferenceBehaviour reference)
	{
		LostChildrenPuzzlePasswordBehaviour password = new GameObject("Password").AddComponent<LostChildrenPuzzlePasswordBehaviour>();
		password.eventListener = reference.gameObject;
		return password;
	}

	static void AssertLaidOut(LostChildrenPuzzleReferenceBehaviour reference, int[] order)
	{
		for (int i = 0; i < order.Length; i++)
			Assert.Equal(reference.positions[i].position, reference.photos[order[i]].position);
	}

	static LostChildrenPuzzlePasswordBehaviour SaveInto(LostChildrenPuzzlePasswordBehaviour from, LostChildrenPuzzleReferenceBehaviour to)
	{
		LevelInfoArgs args = new LevelInfoArgs();
		from.SendMessage("Save", args);
		Assert.True(args.proceed);
		LostChildrenPuzzlePasswordBehaviour loaded = Password(to);
		args.proceed = false;
		loaded.SendMessage("Load", args);
		Assert.True(args.proceed);
		return loaded;
	}

	[Fact]
	public void LostChildrenLaysOutOneShuffledOrderThatASaveRestores()
	{
		Stage.Fresh();
		LostChildrenPuzzleReferenceBehaviour reference = Photos("Reference");
		LostChildrenPuzzlePasswordBehaviour password = Password(reference);
		// Saved before any order exists, a load leaves the photos where they lie.
		LostChildrenPuzzleReferenceBehaviour early = Photos("Early");
		SaveInto(password, early);
		Assert.All(early.photos, p => Assert.Equal(Vector3.zero, p.position));
		password.GeneratePassword();
		int[] order = (int[])password.passwords.Clone();
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, order.OrderBy(i => i));
		Assert.Equal(order, password.Passwords);
		AssertLaidOut(reference, order);
		// A second call keeps the order; a load lays the same order out and keeps it too.
		password.GeneratePassword();
		Assert.Equal(order, password.passwords);
		LostChildrenPuzzleReferenceBehaviour restored = Photos("Restored");
		LostChildrenPuzzlePasswordBehaviour loaded = SaveInto(password, restored);
		AssertLaidOut(restored, order);
		loaded.GeneratePassword();
		Assert.Equal(order, loaded.passwords);
	}
}
