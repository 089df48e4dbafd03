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
}
