/*
 * J5 scene flow, the parts in the build: the title (UIIntro) starts the account, opens the gate (on
 * the school server stand-in; unreached, its error popup stays up) and loads the lobby loader; the lobby
 * loader loads SceneMainLobby; the lobby and the start screen fade out to SceneGame through
 * /ScreenFader; the replay flag. LevelLoader (map, base and cinema scenes) is tested with the game
 * scene in GameSceneTests, its Ending case (no base scene) here. The cinema scenes (intro, opening,
 * ending) load SceneGameBase over themselves and start their take.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

public class SceneFlowTests
{
	internal static ScreenFaderBehaviour Fader()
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

	// The title screen (UIIntro and its fields); a first key shows the start button, a second one starts.
	static UIIntro Title()
	{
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
		return intro;
	}

	[Fact]
	public void TitleKeysShowStartThenOpenTheGateAndLoadLobbyLoader()
	{
		using (SchoolServer server = ServerTests.Serve())
		{
			server.AssetVersion = "7";
			UIIntro intro = Title();
			Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneLobbyLoader").isLoaded, 600), "lobby");
			Assert.Equal(Color.black, intro.fader.color);
			// AccountManager.Init ran for real: the account file is written and its collections are read.
			Assert.True(AccountManager.Initialized);
			Assert.True(System.IO.File.Exists(CommonUtil.GetSaveFilePath(CollectionEndingMananger.FILE_NAME)));
			Assert.NotEmpty(Singleton<AccountManager>.Instance.CollectionEnding.GetDataArray());
			// The gate answered: the support page's asset version and the school server's year.
			Assert.Equal("7", WebClient.ASSET_VERSION);
			Assert.Equal(server.Year, WebClient.SCHOOR_YEAR);
		}

		// Gate unreached: the lobby loads with Request's error popup still up, closed there by its keys.
		ServerTests.Serve().Dispose();
		Title();
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneLobbyLoader").isLoaded, 600), "lobby");
		Assert.NotNull(Object.FindObjectOfType<UIPopupAlert>());
		new GameObject("EventSystem").AddComponent<StandaloneGameInputModule>();
		LobbyTests.Press(KeyCode.Escape);
		Assert.Null(Object.FindObjectOfType<UIPopupAlert>());
	}

	// The lobby loader, unlike LevelLoader, loads only SceneMainLobby (in place of the game scene, so
	// the GameManager goes) and tells no SceneManager it is done; the ambience is locked meanwhile.
	[Fact]
	public void LobbyLoaderLoadsMainLobbyInPlaceOfTheGame()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		LobbyLoader loader = new GameObject("LobbyLoader").AddComponent<LobbyLoader>();
		Host.Frames(2);
		Assert.True(AmbienceManager.isLock, "locked while loading");
		Assert.True(Host.Until(() => loader == null, 600), "loader destroyed");
		Assert.True(Scenes.GetSceneByName("SceneMainLobby").isLoaded, "lobby");
		Assert.False(Scenes.GetSceneByName("SceneGameBase").isLoaded, "no base");
		Assert.True(gm == null, "game scene unloaded");
		Assert.False(AmbienceManager.isLock, "unlocked");
		Assert.False(GameManager.isLoadingComplete, "no OnLoadingCompleted");
	}

	// The Ending map loads its map and cinema scenes but no SceneGameBase.
	[Fact]
	public void LevelLoaderForEndingLoadsNoBaseScene()
	{
		Stage.Fresh();
		Global.Create();
		Global.playerInfo.mapID = MapType.Ending;
		LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
		Assert.True(Host.Until(() => loader == null, 600), "loader destroyed");
		Assert.True(Scenes.GetSceneByName(GameHelper.GetMapSceneName(MapType.Ending)).isLoaded, "map");
		Assert.True(Scenes.GetSceneByName(GameHelper.GetCinemaSceneName(MapType.Ending)).isLoaded, "cinema");
		Assert.False(Scenes.GetSceneByName("SceneGameBase").isLoaded);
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
	// SceneGameBase's content as the cinema scenes use it: GameManager, its interface, an inactive
	// player and main camera; and a trigger whose one entry node marks it triggered when it runs.
	static GameManager Base()
	{
		GameManager gm = Stage.Game();
		GameObject player = new GameObject("Player");
		player.SetActive(false);
		gm.player = player.AddComponent<PlayerBehaviour>();
		gm.mainCamera = player.AddComponent<MainCameraBehaviour>();
		gm.mainCamera.enabled = false;
		return gm;
	}

	static EventTrigger Take(string name)
	{
		EventTrigger trigger = new GameObject(name).AddComponent<EventTrigger>();
		trigger.nodes = new[] { new EventNode { id = "entry", nodeType = EventNodeType.None, intParam1 = (int)EventHandleType.OnTrigger, nextNode = new string[3] } };
		return trigger;
	}

	static Text[] Captions(int n)
	{
		Text[] texts = new Text[n];
		for (int i = 0; i < n; ++i)
			texts[i] = new GameObject("Caption" + i).AddComponent<Text>();
		return texts;
	}

	[Fact]
	public void IntroLoadsBasePlacesPlayerAndStartsItsTake()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Base();
		GameObject blackboard = new GameObject("BlackBoard");
		GameObject go = new GameObject("SchoolNightScene");
		go.SetActive(false);
		SchoolNightScene intro = go.AddComponent<SchoolNightScene>();
		intro._intro_trigger = Take("Intro");
		intro._local_texts = Captions(4);
		go.SetActive(true);
		Assert.True(Host.Until(() => GameManager.isLoadingComplete, 600), "loaded");
		Assert.True(Scenes.GetSceneByName("SceneGameBase").isLoaded);
		Assert.Equal(MapType.Intro, Global.playerInfo.mapID);
		Assert.Equal(new Vector3(0f, 0f, 69.2f), gm.player.transform.position);
		Assert.True(gm.UI.GetComponent<Canvas>().enabled);
		Assert.False(blackboard.activeSelf);
		Assert.True(Host.Until(() => intro._intro_trigger.isTriggered, 10), "take");
		Assert.Equal(Global.stringManager.GetString("UI_CINEMA_INTRO_TEXT_04"), intro._local_texts[3].text);
	}

	[Fact]
	public void OpeningLoadsBaseTurnsOnMainCameraAndStartsItsTake()
	{
		Stage.Fresh();
		// The opening plays in SceneSchoolBack, the scene it keeps active.
		Scenes.LoadScene("SceneSchoolBack");
		Host.Frame();
		GameManager gm = Base();
		GameObject go = new GameObject("OpenningScene");
		go.SetActive(false);
		OpenningScene opening = go.AddComponent<OpenningScene>();
		opening._openning_trigger = Take("Openning");
		opening._local_texts = Captions(6);
		go.SetActive(true);
		Assert.True(Host.Until(() => opening._openning_trigger.isTriggered, 600), "take");
		Assert.Equal(MapType.Openning, Global.playerInfo.mapID);
		Assert.True(gm.mainCamera.enabled);
		Assert.Equal(new Vector3(0f, 2f, 0f), gm.player.transform.position);
		Assert.False(string.IsNullOrEmpty(opening._local_texts[5].text));
	}

	// The ending loads the last autosave, then judges the ending, or during a replay plays the
	// replayed take's trigger instead.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EndingLoadsAutosaveThenJudgesOrReplays(bool replay)
	{
		Stage.Fresh();
		Global.Create();
		SaveAndLoadManager.Save(SaveAndLoadManager.AutoSaveSlotIndex, (ok, list) => { });
		Base();
		EventTrigger replayed = Take("CN_05");
		if (replay)
			Singleton<ReplayChecker>.Instance.StartReplay("REPLAY_05");
		GameObject go = new GameObject("EndingScene");
		go.SetActive(false);
		EndingScene ending = go.AddComponent<EndingScene>();
		ending._judge_ending_trigger = Take("Judge");
		go.SetActive(true);
		Assert.True(Host.Until(() => GameManager.isLoadingComplete, 600), "loaded");
		Host.Frames(3);
		Assert.Equal(replay, replayed.isTriggered);
		Assert.Equal(!replay, ending._judge_ending_trigger.isTriggered);
	}
}
