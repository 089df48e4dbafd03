/*
 * The game scene (the knot of GameManager, the characters, the inventory, the event graph and the
 * cinema timeline): J5 level loading, J27 player control, J39 event-graph chains, J21 inventory,
 * J45 cinema takes, J40 doors.
 */
using StandIn;
using UnityEngine;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

public class GameSceneTests
{
	// The game scene's root: GameManager with its interface (a Canvas the loader turns on).
	static GameManager Game()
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

	[Fact]
	public void LevelLoaderLoadsMapBaseAndCinemaThenCompletes()
	{
		Stage.Fresh();
		Global.Create();
		Global.playerInfo.mapID = MapType.Hall;
		LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
		// GameManager is SceneGameBase's content: it appears once that scene is loaded.
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneGameBase").isLoaded, 600), "base");
		GameManager gm = Game();
		Assert.False(GameManager.isLoadingComplete);
		Assert.True(Host.Until(() => GameManager.isLoadingComplete, 600), "loading complete");
		foreach (string scene in new[] { "SceneHall", "SceneGameBase", "CinemaHall" })
			Assert.True(Scenes.GetSceneByName(scene).isLoaded, scene);
		Assert.True(gm.UI.GetComponent<Canvas>().enabled);
		Assert.False(AmbienceManager.isLock);
		Host.Frame();
		Assert.True(loader == null, "loader destroyed");
	}

	// A loaded game scene with its player (body mesh, controller), main camera and virtual pad,
	// input released as the opening cut scene's end releases it.
	static PlayerBehaviour Player(GameManager gm)
	{
		GameObject go = new GameObject("Player");
		go.SetActive(false);
		go.AddComponent<CharacterController>();
		GameObject body = new GameObject("HeeMin_Body");
		body.transform.SetParent(go.transform, false);
		body.AddComponent<SkinnedMeshRenderer>();
		PlayerBehaviour player = go.AddComponent<PlayerBehaviour>();
		player.lighter = new GameObject("Lighter").AddComponent<LighterBehaviour>();
		player.lighter.transform.SetParent(go.transform, false);
		player.nodeHeadCamera = new GameObject("Head").transform;
		player.nodeHeadCamera.SetParent(go.transform, false);
		gm.player = player;
		gm.mainCamera = new GameObject("MainCamera").AddComponent<MainCameraBehaviour>();
		gm.mainCamera.camera = gm.mainCamera.gameObject.AddComponent<Camera>();
		gm.UI.virtualPad = new GameObject("VirtualPad").AddComponent<VirtualPadBehaviour>();
		go.SetActive(true);
		gm.OnLoadingCompleted();
		Cursor.visible = false;
		Host.Frame();
		player.ignoreInput = false;
		return player;
	}

	[Fact]
	public void PlayerWalksAndRunsWithKeys()
	{
		Stage.Fresh();
		Global.Create();
		PlayerBehaviour player = Player(Game());
		Host.SetKey(KeyCode.W, true);
		Host.Seconds(1f);
		float walked = player.transform.position.z;
		Assert.InRange(walked, 1.3f, 1.7f);
		Assert.True(player.isMoving);
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Seconds(1f);
		Assert.True(player.isRun);
		Assert.True(player.transform.position.z - walked > walked + 0.5f, "runs faster");
		Host.SetKey(KeyCode.W, false);
		Host.SetKey(KeyCode.LeftShift, false);
		float x = player.transform.position.x;
		Host.SetKey(KeyCode.A, true);
		Host.Seconds(0.5f);
		Assert.True(player.transform.position.x < x - 0.5f, "strafes left");
	}
}
