/*
 * J5 scene flow, the parts in the build: the title (UIIntro) starts the account and loads the lobby
 * loader; the lobby and the start screen fade out to SceneGame through /ScreenFader; the replay flag.
 * LevelLoader, LobbyLoader, the cinema scenes and the cameras (J24) wait for GameManager's classes.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

public class SceneFlowTests
{
	static ScreenFaderBehaviour Fader()
	{
		GameObject go = new GameObject("ScreenFader");
		go.SetActive(false);
		ScreenFaderBehaviour fader = go.AddComponent<ScreenFaderBehaviour>();
		fader.image = go.AddComponent<Image>();
		go.SetActive(true);
		return fader;
	}

	static Animator Anim(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		return go.AddComponent<Animator>();
	}

	[Fact]
	public void TitleKeysShowStartThenLoadLobbyLoader()
	{
		Stage.Fresh();
		Global.Create();
		// The account's collection tables (Datas/CollectionEnding …) ship with the data issue; until
		// then the account counts as started, so Init returns at once.
		typeof(AccountManager).GetField("mInit", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, true);
		GameObject root = new GameObject("UIIntro");
		root.SetActive(false);
		UIIntro intro = root.AddComponent<UIIntro>();
		intro.mazeAnimator = Anim("Maze");
		intro.wlogoAniamtor = Anim("WLogo");
		Transform logos = new GameObject("Logos").transform;
		logos.gameObject.SetActive(false);
		intro.logoAnimators = new[] { Anim("LogoKr", logos), Anim("LogoGlobal", logos) };
		intro.whiteDayTitles = new[] { new GameObject("Title0"), new GameObject("Title1") };
		intro.startButton = new GameObject("Start");
		intro.startButton.SetActive(false);
		intro.eventSystem = new GameObject("EventSystem");
		intro.fader = new GameObject("Fader").AddComponent<Image>();
		intro.fader.gameObject.SetActive(false);
		root.SetActive(true);
		Host.Frames(2);

		Host.SetKey(KeyCode.Space, true);
		Host.Frame();
		Host.SetKey(KeyCode.Space, false);
		Assert.True(intro.startButton.activeSelf, "start");
		Assert.False(intro.whiteDayTitles[1].activeSelf);

		Host.SetKey(KeyCode.Space, true);
		Host.Frame();
		Host.SetKey(KeyCode.Space, false);
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneLobbyLoader").isLoaded, 600), "lobby");
		Assert.Equal(Color.black, intro.fader.color);
	}

	[Fact]
	public void LobbyFadesInThenStartGameFadesOutToSceneGame()
	{
		Stage.Fresh();
		ScreenFaderBehaviour fader = Fader();
		LobbyManager lobby = new GameObject("LobbyManager").AddComponent<LobbyManager>();
		Host.Seconds(1.2f);
		Assert.Equal(ScreenFaderBehaviour.State.FadeIn, fader.state);
		Host.Seconds(1.2f);
		Assert.False(fader.image.enabled);

		lobby.StartGame();
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneGame").isLoaded, 600));
		Assert.Equal(1f, fader.image.color.a);
	}

	[Fact]
	public void StartNewGameSetsFirstMapAndFadesOutToSceneGame()
	{
		Stage.Fresh();
		Global.Create();
		ScreenFaderBehaviour fader = Fader();
		StageManager stage = new GameObject("StageManager").AddComponent<StageManager>();
		Host.Frame();
		Global.playerInfo.mapID = MapType.Ending;

		stage.StartNewGame();
		Assert.Equal(MapType.MainBuilding1, Global.playerInfo.mapID);
		Assert.Equal(SceneType.Game, Global.playerInfo.currentScene);
		Assert.True(Global.soundManager.dontPlayAnySound);
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneGame").isLoaded, 600));
	}

	[Fact]
	public void ReplayMapsTriggerNameAndEndReplayClearsIt()
	{
		Stage.Fresh();
		ReplayChecker replay = Singleton<ReplayChecker>.Instance;
		replay.StartReplay("REPLAY_05");
		Assert.True(replay.CheckReplay());
		Assert.Equal("CN_05", replay.GetReplayTriggerName());

		replay.EndReplay();
		Assert.False(replay.CheckReplay());
	}

	[Fact]
	public void MapsNameTheirSceneAndCinemaScene()
	{
		Assert.Equal("SceneMainBuilding1", GameHelper.GetMapSceneName(MapType.MainBuilding1));
		Assert.Equal("CinemaHall", GameHelper.GetCinemaSceneName(MapType.Hall));
		Assert.Equal(MapType.Maze, GameHelper.GetMapSceneID(GameHelper.GetMapSceneName(MapType.Maze)));
		Assert.Equal(string.Empty, GameHelper.GetMapSceneName(MapType.Intro));
	}
}
