/*
 * Ghosts, more: J35 the crazy EunMis acting by range and attacking, J38 the big-baby and lookback-girl
 * time-attack puzzles.
 */
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static GhostTests;

public class GhostMoreTests
{
	// GhostTests' scene with a point camera.
	static PlayerBehaviour Scene()
	{
		PlayerBehaviour player = GhostTests.Scene();
		GameManager gm = GameManager.instance;
		if (gm.pointCamera == null)
		{
			gm.pointCamera = new GameObject("PointCamera").AddComponent<PointCameraBehaviour>();
			gm.pointCamera.camera = gm.pointCamera.gameObject.AddComponent<Camera>();
		}
		return player;
	}

	static int InRange(MonoBehaviour ghost, float range)
	{
		EventTriggerMessage msg = new EventTriggerMessage();
		msg.floatParam = range;
		ghost.SendMessage("TRG_IsPlayerInRange", msg);
		return msg.result;
	}

	// The event graph asks each crazy EunMi whether the player is in range (0 yes, 1 no), then sends it
	// walking past the player (TRG_MoveTo): it sees the player ahead, runs it down and kills it.
	[Fact]
	public void CrazyEunMisAnswerRangeAndKillOnSight()
	{
		EventTriggerMessage past = new EventTriggerMessage { vector3Param = new Vector3(0, 0, -4) };
		PlayerBehaviour player = Scene();
		CrazyEunMiBehaviour crazy = Ghost<CrazyEunMiBehaviour>("CrazyEunMi", new Vector3(0, 0, 4));
		Assert.Equal(EventTriggerMessage.ResultOK, InRange(crazy, 5f));
		Assert.Equal(EventTriggerMessage.ResultError, InRange(crazy, 3f));
		crazy.SendMessage("TRG_MoveTo", past);
		Assert.True(Host.Until(() => player.isDead, 900), "crazy EunMi kills");

		player = Scene();
		NewCrazyEunMiBehaviour fresh = Ghost<NewCrazyEunMiBehaviour>("NewCrazyEunMi", new Vector3(0, 0, 6));
		Assert.Equal(EventTriggerMessage.ResultOK, InRange(fresh, 7f));
		Assert.Equal(EventTriggerMessage.ResultError, InRange(fresh, 5f));
		fresh.SendMessage("TRG_MoveTo", past);
		Assert.True(Host.Until(() => player.isDead, 900), "new crazy EunMi kills");
	}

	// The big-baby puzzle runs its difficulty's clock from OnStart and fires its timeout trigger when
	// the clock runs out; OnEnd hides the clock.
	// The lookback-girl puzzle binds the talisman to the player only when the player holds item 10230.
	[Fact]
	public void BigBabyPuzzleTimesOutAndLookbackGirlPuzzleBindsTalismanWithItem()
	{
		PlayerBehaviour player = Scene();
		GhostBigBabyPuzzleBehaviour baby = new GameObject("BigBabyPuzzle").AddComponent<GhostBigBabyPuzzleBehaviour>();
		baby.timeoutTrigger = Stage.Trigger("BabyTimeout");
		baby.SendMessage("OnStart", new EventTriggerMessage());
		TimeAttackAlarmBehaviour clock = GameManager.instance.UI.timeAttack;
		float time = Constants.saveMinJiTimeAttack[(int)Global.playerInfo.difficulty - 1];
		Assert.True(clock.isOn);
		Assert.Equal(time, clock.maxTime);
		Host.Seconds(time - 1f);
		Assert.False(Fired(baby.timeoutTrigger), "still running");
		Host.Seconds(1.5f);
		Assert.True(Fired(baby.timeoutTrigger), "times out");
		baby.SendMessage("OnStart", new EventTriggerMessage());
		baby.SendMessage("OnEnd");
		Assert.False(clock.isOn);

		GhostLookbackGirlPuzzleBehaviour girl = new GameObject("LookbackPuzzle").AddComponent<GhostLookbackGirlPuzzleBehaviour>();
		girl.talismanTaegeuk = new GameObject("Talisman").AddComponent<TalismanTaegeukBehaviour>();
		girl.SendMessage("OnStart");
		Assert.Null(player.bindedObject);
		Global.playerInfo.AddItem(10230, 1);
		girl.SendMessage("OnStart");
		Assert.Same(girl.talismanTaegeuk.gameObject, player.bindedObject);
	}

	static bool Fired(EventTrigger trigger)
	{
		return trigger.isBusy || trigger.isTriggered;
	}
}
