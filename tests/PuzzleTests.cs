/*
 * The puzzles, entered as the event graph and the touch panel enter them: J41 held-item puzzles
 * (Typewriter), J42 sequence puzzles (SoundsFloor), J43 lock puzzles (DialLock), then the rules
 * they rest on: a wrong code (DigitalDoorLock), a partial placement (PiecesOfPicture), a time out
 * (Maze).
 */
using StandIn;
using UnityEngine;
using Xunit;

public class PuzzleTests
{

	// The puzzle's save record, read back into a second copy of the puzzle.
	static void SaveInto(MonoBehaviour from, MonoBehaviour to)
	{
		LevelInfoArgs args = new LevelInfoArgs();
		from.SendMessage("Save", args);
		Assert.True(args.proceed);
		args.proceed = false;
		to.SendMessage("Load", args);
		Assert.True(args.proceed);
	}

	static GameObject[] Objects(int n)
	{
		GameObject[] list = new GameObject[n];
		for (int i = 0; i < n; i++)
			list[i] = new GameObject("Key" + i);
		return list;
	}

	[Fact]
	public void TypewriterClearsWhenEveryKeyIsPlacedAndRestoresSolved()
	{
		Stage.Fresh();
		TypewritterPuzzleBehaviour puzzle = new GameObject("Typewriter").AddComponent<TypewritterPuzzleBehaviour>();
		puzzle.keys = Objects(5);
		puzzle.clearTrigger = Stage.Trigger("Clear");
		puzzle.OnStart();
		Assert.All(puzzle.keys, k => Assert.False(k.activeSelf));
		// The event graph shows a key as each held key is placed; four of five do not clear.
		for (int i = 0; i < 4; i++)
			puzzle.keys[i].SetActive(true);
		Host.Frames(3);
		Assert.False(puzzle.clearTrigger.isTriggered);
		puzzle.keys[4].SetActive(true);
		Host.Frames(3);
		Assert.True(puzzle.clearTrigger.isTriggered);
		TypewritterPuzzleBehaviour loaded = new GameObject("Typewriter2").AddComponent<TypewritterPuzzleBehaviour>();
		loaded.keys = Objects(5);
		loaded.OnInitialize();
		Assert.False(loaded.keys[0].activeSelf);
		SaveInto(puzzle, loaded);
		Assert.All(loaded.keys, k => Assert.True(k.activeSelf));
	}

	[Fact]
	public void SoundsFloorClearsOnTheFifthTreadAndALoadedClearTurnsItOff()
	{
		Stage.Fresh();
		SoundsFloorPuzzleBehaviour puzzle = new GameObject("SoundsFloor").AddComponent<SoundsFloorPuzzleBehaviour>();
		puzzle.floor = new GameObject("Floor");
		puzzle.clearTrigger = Stage.Trigger("Clear");
		puzzle.OnInitialize();
		Assert.False(puzzle.floor.activeSelf);
		for (int i = 0; i < 4; i++)
			puzzle.SendMessage("OnTread");
		Host.Frames(2);
		Assert.False(puzzle.clearTrigger.isTriggered);
		puzzle.SendMessage("OnTread");
		Host.Frames(2);
		Assert.True(puzzle.floor.activeSelf);
		Assert.True(puzzle.clearTrigger.isTriggered);
		SoundsFloorPuzzleBehaviour loaded = new GameObject("SoundsFloor2").AddComponent<SoundsFloorPuzzleBehaviour>();
		SaveInto(puzzle, loaded);
		loaded.OnInitialize();
		Assert.False(loaded.gameObject.activeSelf);
	}

	static EventTriggerMessage Check(DigitalDoorLockBehaviour lockBehaviour, params int[] presses)
	{
		foreach (int digit in presses)
			lockBehaviour.SendMessage("PushButton", new EventTriggerMessage { intParam = digit });
		EventTriggerMessage check = new EventTriggerMessage();
		lockBehaviour.SendMessage("CheckValidKeyNumber", check);
		return check;
	}

	static DigitalDoorLockBehaviour DoorLock()
	{
		DigitalDoorLockBehaviour lockBehaviour = new GameObject("DoorLock").AddComponent<DigitalDoorLockBehaviour>();
		lockBehaviour.digits = Objects(10);
		lockBehaviour.panels = new Transform[4];
		for (int i = 0; i < 4; i++)
			lockBehaviour.panels[i] = new GameObject("Panel" + i).transform;
		lockBehaviour.key = "2580";
		lockBehaviour.StartPuzzle();
		return lockBehaviour;
	}

	// Turns the dial by one-degree drags (as the touch panel drags it) until it shows the angle.
	static void TurnTo(DragObjectBehaviour dial, float angle)
	{
		while (Mathf.Abs(angle - dial.rotation.y) > 0.5f)
		{
			Vector3 hit = dial.transform.position + dial.transform.rotation * Vector3.right;
			float step = Mathf.Sign(angle - dial.rotation.y) * Mathf.Deg2Rad;
			dial.DragObject(true, Vector3.Cross(Vector3.up, hit - dial.transform.position) * step, hit);
			Host.Frame();
		}
	}

	[Fact]
	public void DialLockOpensForTheCodeOfItsItemsEnteredAtTurnReversals()
	{
		Stage.Fresh();
		Global.Create();
		DialLockBehaviour dialLock = new GameObject("DialLock").AddComponent<DialLockBehaviour>();
		dialLock.dialObject = new GameObject("Dial").AddComponent<DragObjectBehaviour>();
		dialLock.dialObject.bIsDial = true;
		dialLock.passwordBook1 = new[] { 10, 11 };
		dialLock.passwordBook2 = new[] { 40, 41 };
		dialLock.passwordBook3 = new[] { 5, 6 };
		dialLock.passwordBook4 = new[] { 25, 26 };
		dialLock.clearTrigger = Stage.Trigger("Clear");
		// Without the code's items the untouched dial is no valid code.
		dialLock.OnStart();
		EventTriggerMessage check = new EventTriggerMessage();
		dialLock.SendMessage("OnCheckValid", check);
		Assert.Equal(EventTriggerMessage.ResultError, check.result);
		dialLock.OnEnd();
		foreach (int id in new[] { 10420, 10440, 10430, 10450 })
			Global.playerInfo.AddItem(id, 1);
		dialLock.OnStart();
		Host.Frame();
		// 10, reverse to 40, reverse to 5, reverse to 25 (a turn of -6 degrees reads 1, of +6 reads 59).
		TurnTo(dialLock.dialObject, -63f);
		TurnTo(dialLock.dialObject, 120.5f);
		TurnTo(dialLock.dialObject, -33f);
		TurnTo(dialLock.dialObject, 204.5f);
		Host.Frames(3);
		Assert.False(dialLock.clearTrigger.isTriggered, "stopped at 26");
		// Turning on the same way overwrites the last number.
		TurnTo(dialLock.dialObject, 210.5f);
		Host.Frames(3);
		Assert.True(dialLock.clearTrigger.isTriggered);
	}

	[Fact]
	public void DigitalDoorLockRefusesAWrongCodeAndClearsOnANegativePress()
	{
		Stage.Fresh();
		DigitalDoorLockBehaviour lockBehaviour = DoorLock();
		Assert.Equal(EventTriggerMessage.ResultError, Check(lockBehaviour, 2, 5, 8, 1).result);
		// A fifth press is ignored; the wrong entry stays wrong until wiped.
		Assert.Equal(EventTriggerMessage.ResultError, Check(lockBehaviour, 0).result);
		Assert.Equal(EventTriggerMessage.ResultOK, Check(lockBehaviour, -1, 2, 5, 8, 0).result);
	}

	// The game scene's root with a resting player (the event graph asks whether the player died).
	internal static GameManager Game()
	{
		Global.Create();
		GameManager gm = Stage.Game();
		GameObject player = new GameObject("Player");
		player.SetActive(false);
		gm.player = player.AddComponent<PlayerBehaviour>();
		return gm;
	}

	[Fact]
	public void PiecesOfPictureClearsOnlyOnceEveryHeldPieceIsDraggedIntoPlace()
	{
		Stage.Fresh();
		GameManager gm = Game();
		gm.pointCamera = new GameObject("PointCamera").AddComponent<PointCameraBehaviour>();
		GameObject panel = new GameObject("TouchPanel");
		panel.SetActive(false);
		gm.pointCamera.touchPanel = panel.AddComponent<TouchPanelBehaviour>();
		PiecesOfPictureBehaviour puzzle = new GameObject("Picture").AddComponent<PiecesOfPictureBehaviour>();
		puzzle.itemIDs = new[] { 10500, 10510, 10520 };
		puzzle.pieces = new DragObjectBehaviour[3];
		puzzle.piecePositions = new Vector3[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = new GameObject("Piece" + i);
			piece.transform.SetParent(puzzle.transform, false);
			piece.AddComponent<BoxCollider>();
			puzzle.pieces[i] = piece.AddComponent<DragObjectBehaviour>();
			puzzle.pieces[i].minPosition = new Vector3(-1, -1, 0);
			puzzle.pieces[i].maxPosition = new Vector3(1, 1, 0);
			puzzle.piecePositions[i] = new Vector3(0.5f * i - 0.5f, 0.2f, 0);
		}
		puzzle.clearTrigger = Stage.Trigger("Clear");
		Host.Frame();
		Global.playerInfo.AddItem(10500, 1);
		Global.playerInfo.AddItem(10511, 1);
		Global.playerInfo.AddItem(10522, 1);
		puzzle.SendMessage("OnStart", new EventTriggerMessage());
		Assert.All(puzzle.pieces, p => Assert.True(p.gameObject.activeSelf));
		// Held but still scattered, then two of three laid in place: no clear.
		Host.Seconds(2f);
		Assert.False(puzzle.clearTrigger.isTriggered);
		for (int i = 0; i < 2; i++)
			puzzle.pieces[i].DragObject(true, puzzle.piecePositions[i] - puzzle.pieces[i].transform.localPosition, Vector3.zero);
		puzzle.pieces[2].DragObject(true, puzzle.piecePositions[2] + Vector3.right * 0.1f - puzzle.pieces[2].transform.localPosition, Vector3.zero);
		Host.Seconds(2f);
		Assert.False(puzzle.clearTrigger.isTriggered);
		puzzle.pieces[2].DragObject(true, Vector3.left * 0.1f, Vector3.zero);
		Host.Seconds(2f);
		Assert.True(puzzle.clearTrigger.isTriggered);
		Assert.All(puzzle.pieces, p => Assert.False(p.GetComponent<Collider>().enabled));
	}

	[Fact]
	public void MazeFiresItsFailedTriggerWhenTheTimeRunsOut()
	{
		Stage.Fresh();
		GameManager gm = Game();
		gm.UI.timeAttack = new GameObject("TimeAttack").AddComponent<TimeAttackAlarmBehaviour>();
		MazePuzzleBehaviour maze = new GameObject("Maze").AddComponent<MazePuzzleBehaviour>();
		maze.failedTrigger = Stage.Trigger("Failed");
		Global.playerInfo.difficulty = LevelofDifficulty.Normal;
		maze.OnStart();
		Assert.Equal(360f, gm.UI.timeAttack.maxTime);
		Host.FrameTime = 1f;
		Host.Frames(355);
		Assert.False(maze.failedTrigger.isTriggered);
		Host.Frames(10);
		Assert.True(maze.failedTrigger.isTriggered);
		Assert.False(gm.UI.timeAttack.isOn);
	}
}
