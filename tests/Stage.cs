/*
 * Test helpers: a fresh world for each test (engine stand-in reset, an empty persistent-data folder,
 * Global's statics cleared as at a new launch); the game scene's GameManager and its player. The start-up screen
 * comes from the start (Program.StartUpScreen).
 */
using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;

static class Stage
{
	public static string Fresh()
	{
		Host.Reset();
		Host.RethrowExceptions = true;
		string dir = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH", dir);
		foreach (FieldInfo f in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			if (!f.IsLiteral && !f.IsInitOnly && f.Name != "version")
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Global.lobbyAttenuationAudioValue = 1f;
		// Other statics a new launch starts without: the account's init flag and the save-slot cache.
		typeof(AccountManager).GetField("mInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(WDSlotDataManager).GetField("_slotDataDic", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		return dir;
	}

	// Sets a field the scene's data would hold (public or private, declared on the target's own class).
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	// The game scene's root: GameManager with its interface (a Canvas the loader turns on).
	public static GameManager Game()
	{
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		GameManager gm = go.AddComponent<GameManager>();
		GameObject ui = new GameObject("UI");
		ui.AddComponent<Canvas>().enabled = false;
		gm.UI = ui.AddComponent<GameInterface>();
		go.SetActive(true);
		return gm;
	}

	// A loaded game scene (unless `loaded` is false) with its player (body, controller, the given mesh prefab), main camera and
	// virtual pad, input released as the opening cut scene's end releases it.
	public static PlayerBehaviour Player(GameManager gm, GameObject meshPrefab = null, bool loaded = true)
	{
		GameObject go = new GameObject("Player");
		go.SetActive(false);
		go.AddComponent<CharacterController>();
		GameObject body = new GameObject("HeeMin_Body");
		body.transform.SetParent(go.transform, false);
		body.AddComponent<SkinnedMeshRenderer>();
		PlayerBehaviour player = go.AddComponent<PlayerBehaviour>();
		player.meshPrefab = meshPrefab;
		player.lighter = new GameObject("Lighter").AddComponent<LighterBehaviour>();
		player.lighter.transform.SetParent(go.transform, false);
		player.nodeHeadCamera = new GameObject("Head").transform;
		player.nodeHeadCamera.SetParent(go.transform, false);
		gm.player = player;
		gm.mainCamera = new GameObject("MainCamera").AddComponent<MainCameraBehaviour>();
		gm.mainCamera.camera = gm.mainCamera.gameObject.AddComponent<Camera>();
		gm.UI.virtualPad = new GameObject("VirtualPad").AddComponent<VirtualPadBehaviour>();
		go.SetActive(true);
		if (loaded) gm.OnLoadingCompleted();
		Cursor.visible = false;
		Host.Frame();
		player.ignoreInput = false;
		return player;
	}

	// A clear/fail trigger whose graph is a bare OnTrigger entry: firing it turns isTriggered on.
	public static EventTrigger Trigger(string name)
	{
		EventTrigger trigger = new GameObject(name).AddComponent<EventTrigger>();
		trigger.nodes = new[] { new EventNode { id = "entry", nodeType = EventNodeType.None, intParam1 = (int)EventHandleType.OnTrigger, nextNode = new string[3] } };
		return trigger;
	}

	// A take "T1" at 10 frames a second that moves the actor tagged HeeMin from x 0 to x 10 over frames 1–11.
	public static GOTake MovingTake(int frames, out GameObject actor)
	{
		actor = new GameObject("HeeMin");
		actor.tag = "HeeMin";
		GOTake take = ScriptableObject.CreateInstance<GOTake>();
		take._name = "T1";
		take._frame_rate = 10;
		take._number_of_frames = frames;
		GOTranslationTrack move = ScriptableObject.CreateInstance<GOTranslationTrack>();
		move.actor_index = 1;
		take.add_track(move);
		move.add_key(1, Vector3.zero);
		move.add_key(11, new Vector3(10, 0, 0));
		return take;
	}
}
