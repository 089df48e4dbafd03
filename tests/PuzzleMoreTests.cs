/*
 * The puzzles the first puzzle tests leave out, each entered as the event graph enters it and run
 * on input that solves it and input that doesn't: J41 Clock, Crane, MathSchedule, Globe; J42 Piano,
 * Metronome, Plasters, SaveMinJi (its timer through UI.timeAttack).
 */
using StandIn;
using UnityEngine;
using Xunit;
using static PuzzleTests;

public class PuzzleMoreTests
{
	/// <summary>
	/// Makes n new objects named name0, name1 and so on. With withParent each one is put under a
	/// slot object of its own, and passing false to SetParent keeps its local transform rather than
	/// its world one.
	/// </summary>
	static GameObject[] Objects(string name, int n, bool withParent = false)
	{
		GameObject[] list = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			list[i] = new GameObject(name + i);
			if (withParent)
				list[i].transform.SetParent(new GameObject(name + "Slot" + i).transform, false);
		}
		return list;
	}

	static void Show(GameObject[] list, bool on)
	{
		foreach (GameObject go in list)
			go.SetActive(on);
	}

	/// <summary>
	/// Sends the check message to the puzzle and reads back the answer. result starts at -1, so the
	/// value returned is whatever the handler wrote, or -1 if it wrote nothing.
	/// </summary>
	static int Answer(MonoBehaviour puzzle, string check)
	{
		EventTriggerMessage message = new EventTriggerMessage { result = -1 };
		puzzle.SendMessage(check, message);
		return message.result;
	}

	[Fact]
	public void ClockClearsOnlyOnceEveryHandShowsItsZoneHour()
	{
		Stage.Fresh();
		GameManager.isLoadingComplete = true;
		ClockPuzzleBehaviour clock = new GameObject("Clock").AddComponent<ClockPuzzleBehaviour>();
		clock.hours = Objects("Hand", 4);
		clock.gmtTimes = new[] { 0f, 3f, -5f, 1f };
		clock.clearTrigger = Stage.Trigger("Clear");
		clock.OnStart();
		// This is the hour that hand 0 shows after OnStart: its y angle divided by 30 degrees per
		// hour, rounded, and kept in 0 to 11. Adding 12 before the modulo below keeps negative
		// zone offsets in range. With base 3 and an offset of -5, (3 - 5 + 12) % 12 = 10, so hand
		// 2 is set to 300 degrees.
		int baseHour = Mathf.RoundToInt(clock.hours[0].transform.localEulerAngles.y / 30f) % 12;
		// Hands left at 12 never match (the base hour is rerolled so no target is 12), nor does one off by an hour.
		for (int i = 1; i < 4; i++)
			clock.hours[i].transform.localRotation = Quaternion.Euler(0f, ((baseHour + clock.gmtTimes[i] + 12f) % 12) * 30f, 0f);
		// Hand 2 is turned one hour (30 degrees) past its target, so three seconds pass with no
		// clear. Turning it back by the same 30 degrees then lets the puzzle clear.
		clock.hours[2].transform.localRotation *= Quaternion.Euler(0f, 30f, 0f);
		Host.Seconds(3f);
		Assert.False(clock.clearTrigger.isTriggered);
		clock.hours[2].transform.localRotation *= Quaternion.Euler(0f, -30f, 0f);
		Host.Seconds(3f);
		Assert.True(clock.clearTrigger.isTriggered);
	}

	[Fact]
	public void CraneCapsShownCranesByItsItemsAndClearsWithEightAndSlotFourEmpty()
	{
		Stage.Fresh();
		Global.Create();
		CranePuzzleBehaviour crane = new GameObject("Crane").AddComponent<CranePuzzleBehaviour>();
		// Nine placed cranes and nine dynamic ones. Each dynamic crane sits under a slot of its
		// own and is hidden before OnInitialize runs.
		crane.cranes = Objects("Crane", 9);
		crane.dynamicCranes = Objects("Dynamic", 9, true);
		Show(crane.dynamicCranes, false);
		crane.clearTrigger = Stage.Trigger("Clear");
		// Four of item 50080 are held for the first session. One more is added before the second
		// session.
		Global.playerInfo.AddItem(50080, 4);
		crane.OnInitialize();
		crane.OnStart();
		Assert.Equal(EventTriggerMessage.ResultOK, Answer(crane, "OnCheckCraneAttachable"));
		// Seven allowed: eight shown are cut back to seven from the lowest slot, and no more may be placed.
		Show(crane.cranes, true);
		// Slot 4 stays empty, so eight of the nine cranes are shown.
		crane.cranes[4].SetActive(false);
		Host.Frames(3);
		// The crane hidden to meet the cap is slot 0, the lowest.
		Assert.False(crane.cranes[0].activeSelf);
		Assert.Equal(EventTriggerMessage.ResultError, Answer(crane, "OnCheckCraneAttachable"));
		Assert.False(crane.clearTrigger.isTriggered);
		// OnEnd followed by OnStart begins a second session that reads the new total of five
		// items. With five held, the same eight cranes with slot 4 empty clear the puzzle.
		// Attaching is still refused once it has cleared.
		crane.OnEnd();
		Global.playerInfo.AddItem(50080, 1);
		crane.OnStart();
		Show(crane.cranes, true);
		crane.cranes[4].SetActive(false);
		Host.Frames(3);
		Assert.True(crane.clearTrigger.isTriggered);
		Assert.Equal(EventTriggerMessage.ResultError, Answer(crane, "OnCheckCraneAttachable"));
	}

	[Fact]
	public void MathScheduleClearsOnlyWithAPanelHeldForEverySlot()
	{
		Stage.Fresh();
		Global.Create();
		MathSchedulePuzzleBehaviour math = new GameObject("MathSchedule").AddComponent<MathSchedulePuzzleBehaviour>();
		math.mathTables = Objects("Panel", 3);
		math.dynamicMathTables = Objects("Dynamic", 3, true);
		Show(math.dynamicMathTables, false);
		math.clearTrigger = Stage.Trigger("Clear");
		// Two of item 50070 are held for three panels. A third is added before the second session,
		// and then all three panels shown clear the puzzle.
		Global.playerInfo.AddItem(50070, 2);
		math.OnInitialize();
		math.OnStart();
		// The answer is 0 before any panel is shown and 1 once the held count is used up. Panel 0
		// being hidden shows the extra panel is taken back from the lowest slot.
		Assert.Equal(0, Answer(math, "OnCheckMathPanelStickable"));
		Show(math.mathTables, true);
		Host.Frames(3);
		Assert.False(math.mathTables[0].activeSelf);
		Assert.Equal(1, Answer(math, "OnCheckMathPanelStickable"));
		Assert.False(math.clearTrigger.isTriggered);
		math.OnEnd();
		Global.playerInfo.AddItem(50070, 1);
		math.OnStart();
		Show(math.mathTables, true);
		Host.Frames(3);
		Assert.True(math.clearTrigger.isTriggered);
		Assert.Equal(1, Answer(math, "OnCheckMathPanelStickable"));
	}

	[Fact]
	public void GlobeCapsPinsByItsItemsAndClearsWhenEveryPinIsIn()
	{
		Stage.Fresh();
		Global.Create();
		GlobePuzzleBehaviour globe = new GameObject("Globe").AddComponent<GlobePuzzleBehaviour>();
		globe.pins = Objects("Pin", 3);
		globe.dragObject = new GameObject("Ball").AddComponent<DragObjectBehaviour>();
		globe.clearTrigger = Stage.Trigger("Clear");
		// Two of item 50000 are held for three pins.
		Global.playerInfo.AddItem(50000, 2);
		globe.OnStart();
		Assert.All(globe.pins, p => Assert.False(p.activeSelf));
		Assert.Equal("DragObject", globe.dragObject.tag);
		// A second session on the pad: holding run turns the globe 4 degrees every other frame.
		globe.OnEnd();
		// The run key is down for one frame before OnStart, so the new session begins with it
		// already held.
		Host.SetKey((KeyCode)Global.config.joypadRun, true);
		Host.Frame();
		globe.OnStart();
		Host.Frames(10);
		Host.SetKey((KeyCode)Global.config.joypadRun, false);
		// Ten frames at 4 degrees every other frame give five turns, and 5 × 4 = 20 degrees.
		// Precision 0 compares the values after rounding to whole degrees.
		Assert.Equal(20f, globe.dragObject.transform.localEulerAngles.z, 0);
		globe.pins[0].SetActive(true);
		// With two pins held, the answer is 0 after the first pin is in and 1 after the second,
		// when the held count is reached. The third pin, shown as the event graph would show it,
		// completes the set and clears the puzzle.
		Assert.Equal(0, Answer(globe, "OnCheckPinStickable"));
		globe.pins[1].SetActive(true);
		Assert.Equal(1, Answer(globe, "OnCheckPinStickable"));
		Host.Frames(3);
		Assert.False(globe.clearTrigger.isTriggered);
		globe.pins[2].SetActive(true);
		Host.Frames(3);
		Assert.True(globe.clearTrigger.isTriggered);
	}

	[Fact]
	public void PianoClearsOnTheLastNotesMatchingItsCodeAndIgnoresOthers()
	{
		Stage.Fresh();
		Game();
		PianoPuzzleBehaviour piano = new GameObject("Piano").AddComponent<PianoPuzzleBehaviour>();
		piano.pianoAudio = new GameObject("PianoAudio");
		piano.clearTrigger = Stage.Trigger("Clear");
		piano.OnStart(new EventTriggerMessage());
		Assert.False(piano.pianoAudio.activeSelf);
		// 1 3 2 4 (the 7 out of range, ignored) does not match 1234; 2 1 2 3 (9 ignored) 4 ends in it.
		foreach (int note in new[] { 1, 3, 2, 4, 7 })
			piano.SendMessage("OnPushButton", new EventTriggerMessage { intParam = note });
		Host.Frames(2);
		Assert.False(piano.clearTrigger.isTriggered);
		foreach (int note in new[] { 2, 1, 2, 3, 9, 4 })
			piano.SendMessage("OnPushButton", new EventTriggerMessage { intParam = note });
		Host.Frames(2);
		Assert.True(piano.clearTrigger.isTriggered);
		// After OnEnd and one more second, the audio object is still hidden.
		piano.OnEnd();
		Host.Seconds(1f);
		Assert.False(piano.pianoAudio.activeSelf);
	}

	[Fact]
	public void MetronomeSwingsOnlyForAHeldCodeItem()
	{
		Stage.Fresh();
		Global.Create();
		MetronomePuzzleBehaviour metronome = new GameObject("Metronome").AddComponent<MetronomePuzzleBehaviour>();
		metronome.pendulum = new GameObject("Pendulum");
		// The passwords and item IDs line up by index: "3" goes with 10420 and "7" with 10440.
		metronome.passwords = new[] { "3", "7" };
		metronome.passwordItemIDs = new[] { 10420, 10440 };
		metronome.OnStart();
		// With neither item held, six seconds leave the pendulum at rest.
		Host.Seconds(6f);
		Assert.Equal(Quaternion.identity, metronome.pendulum.transform.localRotation);
		metronome.OnEnd();
		Global.playerInfo.AddItem(10440, 1);
		metronome.OnStart();
		// Raised to one side after about five seconds, then swinging back from it.
		Host.Seconds(5.5f);
		// 315 degrees is -45 read back as an Euler angle in the 0 to 360 range. The later range of
		// 320 to 360 puts the pendulum between that point and upright, on its way back.
		Assert.Equal(315f, metronome.pendulum.transform.localEulerAngles.z, 0);
		Host.Seconds(2f);
		Assert.InRange(metronome.pendulum.transform.localEulerAngles.z, 320f, 360f);
	}

	[Fact]
	public void PlastersResetAndFireAStepAtEachTurnAwayAndEndAfterTheLast()
	{
		Stage.Fresh();
		GameManager gm = Game();
		GameObject player = gm.player.gameObject;
		Transform plaster = new GameObject("Plaster").transform;
		GameObject go = new GameObject("Plasters");
		// The puzzle's object is inactive while the component and its fields are set, and is
		// activated before OnStart. Unity runs Awake and OnEnable at activation, so those see the
		// assigned fields.
		go.SetActive(false);
		PlastersPuzzleBehaviour puzzle = go.AddComponent<PlastersPuzzleBehaviour>();
		puzzle.plasters = new[] { plaster };
		puzzle.resetObjects = Objects("Reset", 1);
		puzzle.triggers = new[] { Stage.Trigger("Step0"), Stage.Trigger("Step1") };
		puzzle.gameObject.SetActive(true);
		puzzle.OnStart();
		// The plaster is moved off zero so that a reset can be seen as its return to zero.
		plaster.localPosition = Vector3.up;
		// Looking on toward the statues (or sideways) changes nothing.
		player.transform.rotation = Quaternion.LookRotation(Vector3.right);
		Host.Frames(5);
		player.transform.rotation = Quaternion.LookRotation(Vector3.forward);
		Host.Frames(5);
		Assert.Equal(Vector3.up, plaster.localPosition);
		Assert.False(puzzle.triggers[0].isTriggered);
		// Facing left is the turn away. It puts the plaster back at zero, hides the reset object
		// and fires the first step only.
		player.transform.rotation = Quaternion.LookRotation(Vector3.left);
		Host.Frames(5);
		Assert.Equal(Vector3.zero, plaster.localPosition);
		Assert.False(puzzle.resetObjects[0].activeSelf);
		Assert.True(puzzle.triggers[0].isTriggered);
		Assert.False(puzzle.triggers[1].isTriggered);
		// Each turn back to the right and away to the left again fires the next step. After the
		// last step, one more turn to the right deactivates the puzzle's object.
		player.transform.rotation = Quaternion.LookRotation(Vector3.right);
		Host.Frames(5);
		player.transform.rotation = Quaternion.LookRotation(Vector3.left);
		Host.Frames(5);
		Assert.True(puzzle.triggers[1].isTriggered);
		player.transform.rotation = Quaternion.LookRotation(Vector3.right);
		Host.Frames(5);
		Assert.False(puzzle.gameObject.activeSelf);
	}

	[Fact]
	public void SaveMinJiTimesOutThroughTheTimeAttackUnlessEndedFirst()
	{
		Stage.Fresh();
		GameManager gm = Game();
		GameManager.isLoadingComplete = true;
		gm.UI.timeAttack = new GameObject("TimeAttack").AddComponent<TimeAttackAlarmBehaviour>();
		SaveMinJiPuzzleBehaviour puzzle = new GameObject("SaveMinJi").AddComponent<SaveMinJiPuzzleBehaviour>();
		puzzle.timeoutTrigger = Stage.Trigger("Timeout");
		// On normal difficulty the timer is 180 seconds, as the assert on maxTime checks.
		Global.playerInfo.difficulty = LevelofDifficulty.Normal;
		puzzle.OnStart(new EventTriggerMessage());
		Assert.Equal(180f, gm.UI.timeAttack.maxTime);
		Assert.False(gm.isSaveEnable);
		Assert.Equal(0, Answer(puzzle, "OnQueryStarted"));
		// At one second per frame, 170 frames are 170 of the 180 seconds. The 20 frames after
		// OnEnd would pass 180, but no timeout fires. The restart then runs 185 frames, past 180,
		// and times out.
		Host.FrameTime = 1f;
		Host.Frames(170);
		puzzle.OnEnd();
		Assert.False(gm.UI.timeAttack.isOn);
		Assert.True(gm.isSaveEnable);
		Assert.Equal(1, Answer(puzzle, "OnQueryStarted"));
		Host.Frames(20);
		Assert.False(puzzle.timeoutTrigger.isTriggered);
		// Started again and left to run out.
		puzzle.OnStart(new EventTriggerMessage());
		Host.Frames(185);
		Assert.True(puzzle.timeoutTrigger.isTriggered);
	}
}
