/*
 * Player and characters: J27 run and breath, hide and crawl, look, lighter and the TRG_* hooks
 * (walking is in GameSceneTests), J28 damage and death, J29 carrying and footsteps by zone
 * material, J30 NPC moves on the stand-in NavMesh and their save. Trigger messages are delivered by
 * the test, as the engine would.
 */
using System.Linq;
using StandIn;
using Sound;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

public class CharacterTests
{
	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// Passing false for worldPositionStays keeps the child at its parent's origin instead of
		// its current world position.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// The player's mesh prefab: an Animator, the right hand and the root node the head camera takes.
	static GameObject Mesh()
	{
		GameObject mesh = new GameObject("HeeMinMesh");
		mesh.SetActive(false);
		mesh.AddComponent<Animator>();
		Child("Bip001 Prop1", mesh);
		Child("Root", mesh).AddComponent<CharacterRootNodeBehaviour>();
		return mesh;
	}

	// A loaded game scene: the player with a mesh, the point camera, the guards waiting inactive.
	static PlayerBehaviour Scene(out GameManager gm)
	{
		Stage.Fresh();
		Global.Create();
		gm = Stage.Game();
		// The point camera and both guards are only wired into GameManager and left inactive, so
		// none of their behaviours update during these player tests.
		GameObject pc = new GameObject("PointCamera");
		pc.SetActive(false);
		gm.pointCamera = pc.AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = pc.AddComponent<Camera>();
		GameObject dalSu = new GameObject("DalSu");
		dalSu.SetActive(false);
		gm.dalSu = dalSu.AddComponent<SecurityGuardBehaviour>();
		GameObject bonGu = new GameObject("BonGu");
		bonGu.SetActive(false);
		gm.bonGu = bonGu.AddComponent<SecurityGuardBehaviour>();
		return Stage.Player(gm, Mesh());
	}

	static void Press(KeyCode key)
	{
		// The key is held for exactly one frame and released for one, so code reacting to the key
		// going down sees a single press.
		Host.SetKey(key, true);
		Host.Frame();
		Host.SetKey(key, false);
		Host.Frame();
	}

	static SoundSource[] Playing(string sound)
	{
		// Inactive children are searched too, and only sources marked used with that sound name
		// are kept, so the count is how many copies of the sound are playing now.
		return GameObject.Find("SoundManager").GetComponentsInChildren<SoundSource>(true).Where(s => s.used && s.soundName == sound).ToArray();
	}

	static EventTriggerMessage Msg(int i = 0, float f = 0f, bool b = false)
	{
		// Named arguments pick the field a trigger handler reads, for example Msg(f: 20f) for a
		// damage amount or Msg(b: true) to light the lighter.
		return new EventTriggerMessage { intParam = i, floatParam = f, boolParam = b };
	}

	[Fact]
	public void PlayerRunsOutOfBreathHidesLooksLightsAndCrawlsOnTrigger()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		Global.playerInfo.AddItem(40010, 1);
		Press(KeyCode.R);
		Assert.True(player.lighter.isOn);

		Host.SetKey(KeyCode.W, true);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Seconds(1f);
		Assert.True(player.isRun);
		Assert.InRange(Global.playerInfo.breath, 85f, 95f);
		Assert.False(player.lighter.isOn, "running puts the lighter away");
		Host.SetKey(KeyCode.LeftShift, false);
		Host.SetKey(KeyCode.W, false);

		// Left control enters hiding; a second of W held while hiding covers only 0.6 to 0.9 m.
		Press(KeyCode.LeftControl);
		Assert.Equal(PlayerBehaviour.StandingState.Hiding, player.standingState);
		float z = player.transform.position.z;
		Host.SetKey(KeyCode.W, true);
		Host.Seconds(1f);
		Host.SetKey(KeyCode.W, false);
		Assert.InRange(player.transform.position.z - z, 0.6f, 0.9f);

		// The axes are set for a single frame and then zeroed, so one frame of input is enough to
		// turn the yaw and tilt the head camera up, with its local x below 7.
		Host.SetAxis("Mouse X", 1f);
		Host.SetAxis("Mouse Y", 1f);
		Host.Frame();
		Host.SetAxis("Mouse X", 0f);
		Host.SetAxis("Mouse Y", 0f);
		Assert.NotEqual(0f, player.transform.eulerAngles.y);
		Assert.True(gm.mainCamera.localRotation.x < 7f, "looks up");

		float height = player.charController.height;
		// Trigger messages work without any input: crawling through TRG_SetStandingState makes the
		// controller 0.8 shorter than its standing height, and TRG_Lighter with b true lights the
		// lighter again.
		player.SendMessage("TRG_SetStandingState", Msg((int)PlayerBehaviour.StandingState.Crawling));
		Assert.Equal(PlayerBehaviour.StandingState.Crawling, player.standingState);
		Assert.Equal(height - 0.8f, player.charController.height, 3);
		player.SendMessage("TRG_Lighter", Msg(b: true));
		Assert.True(player.lighter.isOn);
	}

	[Fact]
	public void RunningOutOfHidingStandsUpAndTakesBackTheRootNode()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		Transform root = player.GetComponentInChildren<CharacterRootNodeBehaviour>().transform;
		Transform rootParent = root.parent;
		Global.playerInfo.breath = 50f;
		// Hiding from breath 50 leaves 47 and moves the mesh's root node under the head camera
		// node.
		Press(KeyCode.LeftControl);
		Assert.Same(player.nodeHeadCamera, root.parent);
		Assert.Equal(47f, Global.playerInfo.breath, 0);

		// Run input while hiding stands the player up within one frame; after 0.6 s of running,
		// the root node is back under its original parent.
		Host.SetKey(KeyCode.W, true);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Frame();
		Assert.Equal(PlayerBehaviour.StandingState.Standing, player.standingState);
		Host.Seconds(0.6f);
		Assert.True(player.isRun);
		Assert.Same(rootParent, root.parent);
	}

	[Fact]
	public void BreathlessPlayerWalksUntilBreathIsFullAgain()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		// Draining 100 breath sets breathless; with W and shift held the player only walks, and
		// walking lets breath climb again.
		gm.UpdateBreath(-100f);
		Assert.True(Global.playerInfo.breathless);
		Host.SetKey(KeyCode.W, true);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Seconds(1f);
		Assert.False(player.isRun);
		Assert.True(Global.playerInfo.breath > 0f, "walking recovers breath");
		// Breath is set just under full so that the next half second fills it and clears
		// breathless; one frame later the held run input runs again.
		Global.playerInfo.breath = 99.9f;
		Host.Seconds(0.5f);
		Assert.False(Global.playerInfo.breathless);
		Host.Frame();
		Assert.True(player.isRun);
	}

	[Fact]
	public void DamageByDifficultyThenDeathShowsGameOverAndReloadsAutoSave()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		// The fader and the blood overlay are built inactive and only activated once their images
		// are assigned.
		GameObject fader = new GameObject("ScreenFader");
		fader.SetActive(false);
		fader.AddComponent<ScreenFaderBehaviour>().image = fader.AddComponent<Image>();
		fader.SetActive(true);
		GameObject rect = new GameObject("BloodyRect");
		rect.SetActive(false);
		BloodyRectBehaviour bloody = rect.AddComponent<BloodyRectBehaviour>();
		bloody.images = new[] { Child("Blood0", rect).AddComponent<Image>(), Child("Blood1", rect).AddComponent<Image>() };
		rect.SetActive(true);
		gm.UI.bloodyRect = bloody;
		gm.UI.diePanel = new GameObject("DiePanel");
		gm.UI.diePanel.SetActive(false);
		gm.UI.dieDescription = new GameObject("DieText").AddComponent<Text>();
		gm.UI.dieMagicPenCount = new GameObject("PenText").AddComponent<Text>();

		Global.playerInfo.difficulty = LevelofDifficulty.Hard;
		// On Hard a 40 hit leaves 50 HP and shows only the first blood image. The second 40 takes
		// HP to 0 and kills the player; the game-over panel then appears within 600 frames, and
		// the auto save reload within 900 more.
		player.TakeDamage(40f, Vector3.forward);
		Host.Frame();
		Assert.Equal(50f, Global.playerInfo.curHP, 3);
		Assert.True(bloody.images[0].gameObject.activeSelf);
		Assert.False(bloody.images[1].gameObject.activeSelf);

		player.TakeDamage(40f, Vector3.forward);
		Assert.True(player.isDead);
		Assert.Equal(0f, Global.playerInfo.curHP);
		Assert.True(Host.Until(() => gm.UI.diePanel.activeSelf, 600), "game-over panel");
		Assert.Equal(Global.stringManager.GetString("UI_GAMEOVER_DESC"), gm.UI.dieDescription.text);
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneGame").isLoaded, 900), "auto save reloads");
		Assert.False(GameManager.isLoadingComplete);
	}

	[Fact]
	public void DamageScalesByDifficultyAndGodModeOrDeathTakesNone()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		float[] lost = new float[5];
		// Each difficulty from 1 to 5 starts at 100 HP and takes 20. The expected losses of 10,
		// 15, 20, 25 and 30 mean 0.5 to 1.5 times the damage, in steps of 0.25.
		for (int d = 1; d <= 5; d++)
		{
			Global.playerInfo.difficulty = (LevelofDifficulty)d;
			Global.playerInfo.curHP = 100f;
			player.SendMessage("TRG_Damage", Msg(f: 20f));
			lost[d - 1] = 100f - Global.playerInfo.curHP;
		}
		Assert.Equal(new[] { 10f, 15f, 20f, 25f, 30f }, lost);

		// God mode takes even 500 damage without dying. After DieSuddenly, damage is ignored even
		// once HP is set back to 100.
		player.godMode = true;
		player.TakeDamage(500f, Vector3.zero);
		Assert.False(player.isDead);
		player.godMode = false;
		player.DieSuddenly();
		Global.playerInfo.curHP = 100f;
		player.TakeDamage(20f, Vector3.zero);
		Assert.Equal(100f, Global.playerInfo.curHP);
	}

	[Fact]
	public void PlayerCarriesObjectInHandAndStepsOnZoneMaterial()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(3, 0, 3);
		BoxCollider solid = box.AddComponent<BoxCollider>();
		Rigidbody body = box.AddComponent<Rigidbody>();
		box.AddComponent<HoldableObject>();

		// Binding makes the box kinematic and disables its collider at once; parenting it to the
		// hand waits for the two animation events below.
		player.BindingObject(box, Vector3.zero, false);
		Assert.True(body.isKinematic);
		Assert.False(solid.enabled);
		// The hold animation's event reaches the player through its mesh's Animator.
		player.animator.SendMessage("ReceiveEventMessage", "HoldObjectStart");
		player.animator.SendMessage("ReceiveEventMessage", "HoldObject");
		Assert.Same(player.nodeRightHand, box.transform.parent);
		Assert.True(player.animator.GetBool("IsHoldObject"));
		Host.Frame();
		// IsHoldObject is already set by the event, but holdType is only expected after a frame
		// has run.
		Assert.Equal((int)HoldableObject.HoldObjectTypes.OneHand, player.animator.GetInteger("holdType"));

		// Unbinding reverses the binding: the collider is on again, the parent is cleared and
		// bindedObject is null.
		player.UnbindingObject();
		Assert.Null(player.bindedObject);
		Assert.True(solid.enabled);
		Assert.Null(box.transform.parent);

		ZoneTriggerBehaviour zone = new GameObject("Library").AddComponent<ZoneTriggerBehaviour>();
		zone.zone = ZoneType.ToiletMan;
		zone.zoneMaterial = ZoneTriggerBehaviour.ZoneMaterial.Wood;
		player.tag = "Player";
		// The zone receives the player's CharacterController as the entering collider. It becomes
		// the player's zoneTrigger and marks its zone visited, and a left footstep on Wood plays
		// SFX_Footstep_Wood_M_Shoes_W.
		zone.SendMessage("OnTriggerEnter", player.charController);
		Assert.Same(zone, player.zoneTrigger);
		Assert.True(Global.playerInfo.visitZones[zone.zone]);
		player.animator.SendMessage("PlaySound", "footstep_L");
		Assert.Single(Playing("SFX_Footstep_Wood_M_Shoes_W"));
	}

	[Fact]
	public void FootstepsFallBackToTheMapAndLeavingAnOldZoneKeepsTheNew()
	{
		GameManager gm;
		PlayerBehaviour player = Scene(out gm);
		Global.playerInfo.mapID = MapType.Hall;
		ZoneTriggerBehaviour hall = new GameObject("Hall").AddComponent<ZoneTriggerBehaviour>();
		ZoneTriggerBehaviour vent = new GameObject("Vent").AddComponent<ZoneTriggerBehaviour>();
		vent.zoneMaterial = ZoneTriggerBehaviour.ZoneMaterial.Vent;
		hall.SendMessage("OnTriggerEnter", player.charController);
		vent.SendMessage("OnTriggerEnter", player.charController);
		// Zones stack: leaving the hall after entering the vent keeps the vent current, and the
		// next footstep uses its Vent material.
		hall.SendMessage("OnTriggerExit", player.charController);
		Assert.Same(vent, player.zoneTrigger);
		player.PlaySound("footstep_R");
		Assert.Single(Playing("SFX_Footstep_Vent_M_Shoes_W"));

		vent.SendMessage("OnTriggerExit", player.charController);
		Assert.Null(player.zoneTrigger);
		// With no zone left, footsteps use the map's material, Carpet for the Hall. A footstep
		// straight after the previous one plays nothing, and one 0.25 s later plays.
		player.PlaySound("footstep_L");
		Assert.Empty(Playing("SFX_Footstep_Carpet_M_Shoes_W"));
		Host.Seconds(0.25f);
		player.PlaySound("footstep_L");
		Assert.Single(Playing("SFX_Footstep_Carpet_M_Shoes_W"));

		// A character with no material of its own zone takes the map's, in boots.
		NonPlayerBehaviour npc = Npc("SoYoung");
		hall.SendMessage("OnTriggerEnter", npc.GetComponent<CharacterController>());
		npc.PlaySound("footstep_L");
		// The NPC's sound name has F and Boots where the player's has M and Shoes.
		Assert.Single(Playing("SFX_Footstep_Carpet_F_Boots_W"));
	}

	static NonPlayerBehaviour Npc(string name)
	{
		GameObject go = new GameObject(name);
		// The object is built inactive so the CharacterController and NavMeshAgent exist before
		// NonPlayerBehaviour is activated with them.
		go.SetActive(false);
		go.AddComponent<CharacterController>();
		go.AddComponent<NavMeshAgent>();
		NonPlayerBehaviour npc = go.AddComponent<NonPlayerBehaviour>();
		go.SetActive(true);
		return npc;
	}

	[Fact]
	public void NpcWalksToPointAndIsSavedAndRestoredMidWay()
	{
		GameManager gm;
		Scene(out gm);
		NonPlayerBehaviour npc = Npc("SungA");
		npc.Move(new Vector3(0, 0, 10), 2f);
		Host.Seconds(1f);
		Assert.True(npc.isMoving);
		// After one second of walking toward z = 10, the NPC should be 1.5 to 2.1 m along.
		Assert.InRange(npc.transform.position.z, 1.5f, 2.1f);

		LevelInfoArgs args = new LevelInfoArgs();
		// Save writes the half-finished move into args.data. Loading that into a fresh NPC resumes
		// the walk, so both reach z = 10, where the agent is disabled and isMoving cleared.
		npc.SendMessage("Save", args);
		Assert.True(args.proceed);

		NonPlayerBehaviour copy = Npc("SungA2");
		LevelInfoArgs loaded = new LevelInfoArgs { data = args.data };
		copy.SendMessage("Load", loaded);
		Assert.True(loaded.proceed);
		Assert.True(Host.Until(() => npc.IsArrived() && copy.IsArrived(), 600), "both arrive");
		Assert.Equal(10f, copy.transform.position.z, 3);
		Assert.False(copy.GetNavMeshAgengt().enabled);
		Assert.False(copy.isMoving);
	}

	[Fact]
	public void NpcMoveRulesTurnAtArrivalPauseAndRejectBadSave()
	{
		GameManager gm;
		Scene(out gm);
		NonPlayerBehaviour npc = Npc("JiHyeon");
		// The infinite third argument makes the NPC run; after arriving it turns to 180 degrees,
		// the second argument, within 0.6 s.
		npc.Move(new Vector3(1, 0, 0), 180f, Mathf.Infinity);
		Assert.True(npc.isRun);
		Assert.True(Host.Until(() => npc.IsArrived(), 300));
		Host.Seconds(0.6f);
		// The turn ends on the heading.
		Assert.Equal(180f, npc.transform.eulerAngles.y, 2);

		// Without that third argument it walks. Pause freezes it in place for half a second
		// without counting as arrived, and Resume carries on along z.
		npc.Move(new Vector3(1, 0, 10), 0f);
		Assert.False(npc.isRun);
		Host.Seconds(0.5f);
		npc.Pause();
		float z = npc.transform.position.z;
		Host.Seconds(0.5f);
		Assert.Equal(z, npc.transform.position.z);
		Assert.False(npc.IsArrived());
		npc.Resume();
		Host.Seconds(0.5f);
		Assert.True(npc.transform.position.z > z);

		// A stopped character's save resumes nothing; a wrong-sized one is refused.
		npc.Stop();
		// A save taken after Stop loads as a stopped NPC; a 10-byte buffer is refused, leaving
		// proceed false.
		LevelInfoArgs args = new LevelInfoArgs();
		npc.SendMessage("Save", args);
		NonPlayerBehaviour copy = Npc("JiHyeon2");
		copy.SendMessage("Load", args);
		Assert.Equal(AICharacterBehaviour.MoveState.Stop, copy.moveState);
		LevelInfoArgs bad = new LevelInfoArgs { data = new byte[10] };
		copy.SendMessage("Load", bad);
		Assert.False(bad.proceed);
	}

	[Fact]
	public void CompanionGaitRunsOverDetectionAndArrivalStops()
	{
		GameManager gm;
		Scene(out gm);
		GameObject go = new GameObject("SungAAI");
		go.SetActive(false);
		go.AddComponent<NavMeshAgent>();
		CharacterAICom ai = go.AddComponent<CharacterAICom>();
		go.SetActive(true);
		// With a target detected, Move with 1 gives isWalk 3 and with infinity gives 0, and
		// clearing detection afterwards leaves 0. On arrival at z = 3 the agent is disabled.
		ai.IsTargetDetect = true;
		ai.Move(new Vector3(0, 0, 2), 1f);
		Assert.Equal(3, ai.isWalk);
		ai.Move(new Vector3(0, 0, 3), Mathf.Infinity);
		Assert.Equal(0, ai.isWalk);
		ai.IsTargetDetect = false;
		Assert.Equal(0, ai.isWalk);
		Assert.True(Host.Until(() => !ai.isMoving, 300), "arrives");
		Assert.Equal(3f, go.transform.position.z, 3);
		Assert.False(ai.GetNavMeshAgent().enabled);
	}
}
