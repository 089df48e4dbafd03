/*
 * Scares (J37): the blackboard girl and the cursed room from OnStart/OnEnd, the trap and the
 * projectile from Launch and the skinny girl's feeding count (the book girl's reaction state: AnimatorStateScriptTests).
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ScareTests
{
	// The blackboard girl lifts her head when the player comes near, lunges, fires her clear trigger and
	// leaves; the cursed room rises on OnStart, ignores a second start and hides itself after OnEnd.
	[Fact]
	public void BlackboardGirlClearsWithItsTriggerAndCursedRoomEndsHidden()
	{
		PlayerBehaviour player = GhostTests.Scene();
		GhostBlackboardGirlBehaviour board = new GameObject("Blackboard").AddComponent<GhostBlackboardGirlBehaviour>();
		board.transform.position = player.transform.position + new Vector3(0, 0, 1f);
		board.blackboardGirl = new GameObject("Girl");
		new GameObject("Bip001 Head").transform.SetParent(board.blackboardGirl.transform, false);
		new GameObject("Bip001 Head LookAt").transform.SetParent(board.blackboardGirl.transform, false);
		board.clearTrigger = Stage.Trigger("BoardClear");
		board.OnStart();
		Host.Seconds(1f);
		Assert.False(Fired(board.clearTrigger), "still lunging");
		Assert.True(Host.Until(() => Fired(board.clearTrigger), 300), "clears");
		Assert.True(player.ignoreInput);
		Assert.True(Host.Until(() => !board.gameObject.activeSelf, 400), "leaves");

		GameObject gold = new GameObject("Gold");
		gold.SetActive(false);
		GameObject room = new GameObject("Room");
		room.SetActive(false);
		room.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
		GameObject go = new GameObject("Cursed");
		go.SetActive(false);
		CursedRoomBehaviour cursed = go.AddComponent<CursedRoomBehaviour>();
		cursed.goldEffect = gold;
		cursed.cursedRoom = room;
		cursed.objects = new Rigidbody[0];
		cursed.light = new GameObject("Light").AddComponent<Light>();
		cursed.gameObject.SetActive(true);
		cursed.OnStart();
		Host.Seconds(1f);
		Material material = room.GetComponent<Renderer>().material;
		Assert.True(room.activeSelf && gold.activeSelf);
		Assert.Equal(0.65f, material.GetFloat("_DissolvePower"), 3);
		cursed.OnEnd();
		Host.Seconds(1f);
		Assert.False(room.activeSelf || gold.activeSelf, "hidden");
		cursed.OnStart();
		Assert.False(room.activeSelf, "second start before the fade ends");
		Host.Seconds(1f);
		cursed.OnStart();
		Assert.True(room.activeSelf, "starts again");
	}

	// A trap hits once on contact and leaves after its lifetime; a projectile waits on its bind point,
	// flies at the player, hits and leaves; one that falls short leaves unhurt at its lifetime.
	[Fact]
	public void TrapAndProjectileHitOnceAndLeave()
	{
		PlayerBehaviour player = GhostTests.Scene();
		TrapBehaviour trap = new GameObject("Trap").AddComponent<TrapBehaviour>();
		trap.gameObject.SetActive(false);
		trap.transform.position = player.transform.position;
		float hp = Global.playerInfo.curHP;
		trap.Launch(1f, 10f);
		Host.Seconds(0.5f);
		Assert.Equal(hp - 10f, Global.playerInfo.curHP, 2);
		Assert.True(trap.gameObject.activeSelf);
		Host.Seconds(1f);
		Assert.Equal(hp - 10f, Global.playerInfo.curHP, 2);
		Assert.False(trap.gameObject.activeSelf, "lifetime over");

		Transform bind = new GameObject("Bind").transform;
		bind.position = player.transform.position + new Vector3(0, 1f, 5f);
		ProjectileBehaviour shot = new GameObject("Shot").AddComponent<ProjectileBehaviour>();
		shot.gameObject.SetActive(false);
		shot.Launch(bind, 10f, 0.5f, 3f, 5f);
		Host.Seconds(0.3f);
		Assert.Equal(bind.position, shot.transform.position);
		Assert.True(Host.Until(() => !shot.gameObject.activeSelf, 200), "hits and leaves");
		Assert.Equal(hp - 15f, Global.playerInfo.curHP, 2);

		shot.Launch(bind, 1f, 0f, 1f, 5f);
		Assert.True(Host.Until(() => !shot.gameObject.activeSelf, 200), "falls short");
		Assert.Equal(hp - 15f, Global.playerInfo.curHP, 2);
	}

	// The skinny girl stops appearing (result 0) once fed her limit, and her count survives a save and load.
	[Fact]
	public void SkinnyGirlStopsAfterFeeding()
	{
		GhostTests.Scene();
		GhostSkinnyGirlBehaviour skinny = new GameObject("Skinny").AddComponent<GhostSkinnyGirlBehaviour>();
		EventTriggerMessage msg = new EventTriggerMessage();
		for (int i = 0; i < 2; i++)
			skinny.SendMessage("AddEatingCount");
		skinny.SendMessage("IsAppear", msg);
		Assert.Equal(1, msg.result);
		skinny.SendMessage("AddEatingCount");
		skinny.SendMessage("IsAppear", msg);
		Assert.Equal(0, msg.result);

		LevelInfoArgs args = new LevelInfoArgs();
		skinny.SendMessage("Save", args);
		GhostSkinnyGirlBehaviour again = new GameObject("Skinny2").AddComponent<GhostSkinnyGirlBehaviour>();
		again.SendMessage("Load", args);
		again.SendMessage("IsAppear", msg);
		Assert.Equal(0, msg.result);
	}

	static bool Fired(EventTrigger trigger)
	{
		return trigger.isBusy || trigger.isTriggered;
	}
}
