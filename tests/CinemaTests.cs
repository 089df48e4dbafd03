/*
 * J45 around the take: CinemaETManager puts the scene's light back when a cut scene ends, and the
 * ending credits' dummies have their actors placed and played, and a selection action reaches
 * DialogCaptionManager at its frame. J45 from the event graph: a trigger's cut scene node plays a take
 * (moving its actor and showing a caption from the shipped Dialog_Caption table) and goes on only at
 * the take's end, and a cut scene's start command shows a hidden object; CinemaObjectManager fires its listed triggers; the key, ease and wait rules.
 */
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact builds its scene in code and drives time through Host; all but the last start from
/// Stage.Fresh, while the key, ease and wait checks use bare ScriptableObject instances.
/// </summary>
public class CinemaTests
{
	[Fact]
	public void CinemaEndRestoresTheLightRecordedAtItsStart()
	{
		Stage.Fresh();
		// These values, together with the sun's 0.5 intensity, are what begin_cinema records and
		// what the end is expected to put back.
		RenderSettings.ambientLight = new Color(0.2f, 0.3f, 0.4f);
		Light sun = new GameObject("Sun").AddComponent<Light>();
		sun.intensity = 0.5f;
		CinemaETManager et = Singleton<CinemaETManager>.Instance;
		et.directionLight = sun;

		// Nothing recorded: the end leaves the cut scene's light.
		sun.intensity = 2f;
		// No begin_cinema has run yet, so nothing is recorded and the intensity of 2 is expected
		// to stay.
		et.end_cinema_lightsetting();
		Assert.Equal(2f, sun.intensity);

		sun.intensity = 0.5f;
		// The light is recorded here; the three changes after this call are the ones the end has
		// to undo.
		et.begin_cinema();
		RenderSettings.ambientLight = Color.red;
		sun.intensity = 3f;
		sun.gameObject.SetActive(false);
		et.end_cinema_lightsetting();
		// Red has a green channel of 0, so a green of 0.3 (to 3 decimals) shows that the recorded
		// ambient came back.
		Assert.Equal(0.3f, RenderSettings.ambientLight.g, 3);
		Assert.Equal(0.5f, sun.intensity);
		// The sun was switched off after recording, and the end is expected to switch it on again.
		Assert.True(sun.gameObject.activeSelf);
	}

	[Fact]
	public void EndingCreditDummyHasItsActorPlacedOnceAndPlayed()
	{
		Stage.Fresh();
		Dba.NewEndingCredit credit = new GameObject("EndingCredit").AddComponent<Dba.NewEndingCredit>();
		GameObject prefab = new GameObject("Actor");
		// The prefab starts inactive, so an active actor after the first frame shows that the
		// placed copy was switched on.
		prefab.SetActive(false);
		prefab.AddComponent<Animator>();
		Transform point = new GameObject("Point").transform;
		point.position = new Vector3(1, 0, 2);
		var info = new Dba.NewEndingCredit.SceneInfo { actorPrefab = prefab, actorPoint = point, animationState = "Bow" };
		credit.sceneInfoList.Add(info);
		// Both dummies name the same prefab, and the single Animator expected under the credit
		// shows the actor is made once rather than once per dummy.
		EndingCreditActorDummy[] dummies = new EndingCreditActorDummy[2];
		for (int i = 0; i < 2; i++)
		{
			dummies[i] = new GameObject("Dummy" + i).AddComponent<EndingCreditActorDummy>();
			dummies[i].actorObject = prefab;
		}

		Host.Frame();
		GameObject actor = info.actor;
		// The prefab is not under the credit, so only the placed actor can be found here.
		Assert.Single(credit.GetComponentsInChildren<Animator>());
		Assert.True(actor.activeSelf);
		Assert.Equal(point.position, actor.transform.position);
		// Both dummies are expected to be inactive after the first frame.
		Assert.False(dummies[0].gameObject.activeSelf || dummies[1].gameObject.activeSelf);
		// The animation state is checked only after a second frame has run.
		Host.Frame();
		Assert.True(actor.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bow"));
	}

	[Fact]
	public void SelectionActionWithNoIdsClearsTheCaptionAtItsFrame()
	{
		Stage.Fresh();
		Global.Create();
		DialogCaptionManager captions = DialogCaptionManager.Instance;
		captions._caption_text = new GameObject("Caption").AddComponent<UnityEngine.UI.Text>();
		captions._caption_text.text = "Who is there?";
		// No ids are set on the action, which is the empty case that clears the caption.
		GOSelectionAction action = new GOSelectionAction();
		action._start_frame = 10;
		// Executing at frame 10 with no delay schedules the clear: the caption is expected to
		// still show after 0.5 s and to be gone, with empty text, by 1.1 s.
		action.execute(10, 0f);
		Host.Seconds(0.5f);
		Assert.True(captions._caption_text.gameObject.activeSelf, "waits for frame 10");
		Host.Seconds(0.6f);
		Assert.False(captions._caption_text.gameObject.activeSelf);
		Assert.Equal("", captions._caption_text.text);
	}

	[Fact]
	public void CutSceneNodePlaysItsTakeWithCaptionAndWaitsForItsEnd()
	{
		Stage.Fresh();
		Global.Create();
		Stage.Player(Stage.Game());
		GameObject actor;
		GOTake take = Stage.MovingTake(20, out actor);
		DialogCaptionManager captions = DialogCaptionManager.Instance;
		captions._caption_text = new GameObject("Caption").AddComponent<UnityEngine.UI.Text>();
		GOSelectionTrack say = ScriptableObject.CreateInstance<GOSelectionTrack>();
		take.add_track(say);
		say.add_key(3);
		((GOSelectionKey)say._keys[0]).set_caption_id(1);
		// updateCache runs after the key is edited and before the take is played.
		say.updateCache();
		// The timeline object is named Cinema_Assets and holds the take that the node's "T1"
		// names.
		new GameObject("Cinema_Assets").AddComponent<GOCinemaTimeline>()._takes.Add(take);

		GameObject lamp = new GameObject("Lamp");
		lamp.SetActive(false);
		EventTrigger trigger = new GameObject("Trigger").AddComponent<EventTrigger>();
		// The first next slot of the Play node leads to the lamp's Activate node, and the
		// assertions below expect that step only once the take ends.
		EventNode play = new EventNode { id = "play", nodeType = EventNodeType.CutScene, intParam1 = (int)EventCutSceneType.Play, stringParam1 = "T1", nextNode = new[] { "on", null, null } };
		EventNode on = new EventNode { id = "on", nodeType = EventNodeType.Activate, intParam1 = (int)EventActiveType.Active, nextNode = new string[3] };
		on.targetObjectType = EventTargetObjectType.GameObject;
		on.objectParam = lamp;
		// The None node with the OnTrigger handle is the entry that Trigger starts from.
		trigger.nodes = new[] { new EventNode { id = "entry", nodeType = EventNodeType.None, intParam1 = (int)EventHandleType.OnTrigger, nextNode = new[] { "play", null, null } }, play, on };

		trigger.Trigger();
		Host.Seconds(0.6f);
		// Mid-take, the actor is between 2 and 8 on x, and the key at frame 3 has already shown
		// its caption.
		Assert.InRange(actor.transform.position.x, 2f, 8f);
		Assert.Equal("Is anyone there?", captions._caption_text.text);
		Assert.True(trigger.isBusy && !lamp.activeSelf, "waits for the take");
		Assert.True(Host.Until(() => lamp.activeSelf, 400), "goes on after the take");
		// At the end, the actor rests at x 10, the take's last position.
		Assert.Equal(10f, actor.transform.position.x, 3);
	}

	[Fact]
	public void CutSceneStartCommandShowsAHiddenObject()
	{
		Stage.Fresh();
		Global.Create();
		Stage.Player(Stage.Game());
		GameObject door = new GameObject("Door_B");
		door.transform.SetParent(new GameObject("Doors").transform, false);
		// Door_B is inactive and sits under a parent, which is the case the start command is
		// expected to reach.
		door.SetActive(false);
		EventTrigger trigger = new GameObject("Trigger").AddComponent<EventTrigger>();
		// The Start command's string names Door_B with the value true, ending in a semicolon.
		EventNode start = new EventNode { id = "start", nodeType = EventNodeType.CutScene, intParam1 = (int)EventCutSceneType.Start, stringParam1 = "Door_B=true;", nextNode = new string[3] };
		trigger.nodes = new[] { new EventNode { id = "entry", nodeType = EventNodeType.None, intParam1 = (int)EventHandleType.OnTrigger, nextNode = new[] { "start", null, null } }, start };

		trigger.Trigger();
		Host.Frames(5);
		Assert.True(door.activeSelf);
	}

	[Fact]
	public void CinemaObjectManagerFiresTheTriggerAtItsIndex()
	{
		Stage.Fresh();
		CinemaObjectManager manager = new GameObject("CinemaObjectManager").AddComponent<CinemaObjectManager>();
		EventTrigger trigger = new GameObject("Trigger").AddComponent<EventTrigger>();
		trigger.nodes = new[] { new EventNode { id = "entry", nodeType = EventNodeType.None, intParam1 = (int)EventHandleType.OnTrigger, nextNode = new string[3] } };
		// Index 0 is a plain object with no trigger, and index 1 holds the trigger.
		manager._lst_object = new System.Collections.Generic.List<GameObject> { new GameObject("Plain"), trigger.gameObject };

		GameObject target = ScriptableObject.CreateInstance<GOTrack>().get_event_target_by_index(2);
		// Index 5 is past the list's two entries and index 0 has no trigger, so neither send is
		// expected to fire anything.
		GOTween.SendMessage(target, GOTween.Hash("delay", 0f, "methodname", "PlayCinemaObject", "parameter", 5));
		GOTween.SendMessage(target, GOTween.Hash("delay", 0f, "methodname", "PlayCinemaObject", "parameter", 0));
		Host.Frames(5);
		Assert.False(trigger.isTriggered);
		GOTween.SendMessage(target, GOTween.Hash("delay", 0f, "methodname", "PlayCinemaObject", "parameter", 1));
		Host.Frames(5);
		// Only index 1 fires the trigger.
		Assert.True(trigger.isTriggered);
	}

	[Fact]
	public void KeyLookupEaseAndWaitTimeRules()
	{
		GOSelectionTrack track = ScriptableObject.CreateInstance<GOSelectionTrack>();
		// The keys are added out of order and with 20 twice; the count of 3 shows that the
		// duplicate frame is dropped.
		foreach (int frame in new[] { 30, 10, 20, 20 })
			track.add_key(frame);
		Assert.Equal(3, track._keys.Count);
		Assert.Equal(20, track.get_key_on_frame(20)._frame);
		// No key sits on frame 15, and the lookup is expected to return a key whose frame reads 0
		// rather than null.
		Assert.Equal(0, track.get_key_on_frame(15)._frame);
		Assert.Equal(30, track.get_key_frame_after_frame(25));
		// From the last key, 30, the lookup wraps to the first key, 10; passing false turns the
		// wrap off and gives -1.
		Assert.Equal(10, track.get_key_frame_after_frame(30));
		Assert.Equal(-1, track.get_key_frame_after_frame(30, false));
		// No key lies before frame 5, so the lookup wraps back to the last key, 30.
		Assert.Equal(30, track.get_key_frame_before_frame(5));

		GOKey key = ScriptableObject.CreateInstance<GOKey>();
		// Worked values at t = 0.5: linear gives 0.5, easeInQuad gives 0.5 squared = 0.25, and
		// easeOutQuad gives 1 − 0.5 squared = 0.75.
		Assert.Equal(0.5f, key.get_eased(0.5f), 3);
		key.set_ease_type(GOTween.EaseType.easeInQuad);
		Assert.Equal(0.25f, key.get_eased(0.5f), 3);
		key.set_ease_type(GOTween.EaseType.easeOutQuad);
		Assert.Equal(0.75f, key.get_eased(0.5f), 3);
		key.set_ease_type(GOTween.EaseType.custom);
		// The curve runs from (0, 0) to (1, 2) with slope 2 at both ends, a straight line y = 2t,
		// so t = 0.5 gives 1; reading it through create_clone checks that the clone keeps the
		// custom curve.
		key.set_custom_ease(new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 2f, 2f, 2f)));
		Assert.Equal(1f, key.create_clone().get_eased(0.5f), 3);

		GOAction action = ScriptableObject.CreateInstance<GOAction>();
		action._start_frame = 25;
		// From frame 24 to a start at 25 the wait is 1, a delay of 0.5 leaves 0.5, and a start of
		// 1, which has already passed, gives 0.
		Assert.Equal(1f, action.get_wait_time(24, 0f), 3);
		Assert.Equal(0.5f, action.get_wait_time(24, 0.5f), 3);
		action._start_frame = 1;
		Assert.Equal(0f, action.get_wait_time(24, 0f), 3);
	}
}
