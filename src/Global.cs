/*
 * Global is a static holder for the game's shared services and settings, filled once at start-up.
 * Create runs CreateAsync to the end in one call. CreateAsync runs CreateCommon only the first
 * time. CreateCommon prepares system settings, the system manager and the config, then waits for
 * the resource loader before building every data manager. It then loads each manager's data in the
 * configured language and applies the player's display, frame-rate and audio settings. Destroy
 * releases only the sound manager and player info and clears the flag, so a later CreateAsync runs
 * CreateCommon again while keeping the existing config and system manager.
 */
using UnityEngine;
using System.Collections;
using System;
using static Plugins;
using Native;
using System.Collections.Generic;
using System.Linq;

/// <summary> 게임 전역 변수. </summary>
public static class Global {
	//! 멤버 변수.
	static bool isInitialized = false;					///< < 초기화 유무.
	public static PlayerInfo playerInfo { get; private set; }	///< < 플레이어 정보.
	public static SystemManager systemManager { get; private set; }		///< < 시스템 정보.
	public static Config config { get; private set; }			///< 환경설정.
	public static Sound.SoundManager soundManager { get; private set; } ///< < 사운드 관리.
	public static StringManager stringManager { get; private set; } ///< < 스트링 관리.
	public static SubtitleManager subtitleManager { get; private set; } ///< < 자막 관리.
	public static ItemManager itemManager { get; private set; } ///< < 아이템 관리.
	public static MailManager mailManager { get; private set; } ///< < 메일 관리.
	public static MailTimeManager mailTimeManager { get; private set; } ///< < 메일 타임 관리.
	public static DocumentManager documentManager { get; private set; } ///< < 문서 관리.
	public static TutorialManager tutorialManager { get; private set; } ///< < 튜토리얼 팁 관리.
	public static MarketDataManager marketDataManager { get; private set; } ///< < market 데이터 관리.
	public static CostumeDataManager costumeDataManager { get; private set; } ///< < 코스튬 데이터 관리.
	public static EventDataManager eventDataManager { get; private set; } ///< < 이벤트 데이터 관리.

	public static CursorManager cursorManager { get; private set; }

	public static string version = "N/A";

	public static bool showDebugInfo = false;

	public const float MUTE_VOLUME = -80f;
	public const float MIN_VOLUME = -30f;
	public const float MAX_VOLUME = 0f;

	/// < 초기화 유무 프로퍼티.
	public static bool IsInitialized {
		get { return isInitialized; }
	}

	/// <summary> 게임 전역 변수 인스턴스 생성. </summary>
	public static void Create () {
		// Steps into each nested enumerator, as a coroutine would, so CreateCommon really runs.
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		// The stack top is always the innermost running enumerator. For example, CreateAsync
		// yields CreateCommon, which is pushed; CreateCommon yields the resource loader's
		// enumerator, which is pushed; when that one ends it is popped and CreateCommon resumes.
		// Yielded null values are stepped over with no frame wait.
		stack.Push(CreateAsync());
		while (stack.Count > 0) {
			IEnumerator ret = stack.Peek();
			if (!ret.MoveNext())
				stack.Pop();
			else if (ret.Current is IEnumerator)
				stack.Push((IEnumerator)ret.Current);
		}
	}
	/// <summary> 게임 전역 변수 인스턴스 생성. </summary>
	public static IEnumerator CreateAsync () {
		// The flag is set only after CreateCommon has finished, so it marks completed runs only.
		if (isInitialized)
			yield break;

		yield return CreateCommon();

		isInitialized = true;

		yield return null;
	}

    private static void InitSystem()
    {
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        // NeverSleep keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private static void InitVibration()
    {
        // Reads both Instance properties, so whatever their getters do on first access happens at
        // this point in start-up.
        var v = VibrationManager.Instance;
        var w = WDStandaloneInputCheckup.Instance;
    }

    private static void WarmupAllShaders()
    {
        Shader.WarmupAllShaders();
    }

    private static void InitGameCenter()
    {
        GameCenter.Init();
    }

    private static void InitSaveAndLoad()
    {
        SaveAndLoad.Init();
    }

    private static IEnumerator InitAsyncResourceLoader()
    {
        // Returns the enumerator without running it; CreateCommon yields it so that the caller
        // steps it to completion.
        return ResourceLoader.Instance.Initialize();
    }

	/// <summary> 게임 전역 변수 공통 인스턴스 생성. </summary>
	static IEnumerator CreateCommon () {
        // Order matters: config must be loaded before LoadDataFiles (language) and
        // UpdatePlayerSettings, and the system manager must exist before UpdatePlayerSettings or
        // it returns early.
        InitSystem();
        InitSystemManager();
        InitConfig();

        // Under a Unity coroutine each yield null lets a frame pass; under Create it only
        // continues the loop.
        yield return null;

        yield return InitAsyncResourceLoader();

        InitGameCenter();
        InitSaveAndLoad();

        yield return null;

		playerInfo = new PlayerInfo ();
		// soundManager must exist before UpdatePlayerSettings below, because its final
		// UpdateAudioSettings call skips every mixer update while soundManager is null.
		soundManager = new Sound.SoundManager(
			"Prefabs/Game/Sound2D",
			"Prefabs/Game/Sound3D",
			"Prefabs/Game/SoundMusic",
			"Prefabs/Game/SoundUI",
			8,
			34,
			4,
			4,
			"Assets/WD_Resources/Sound",
			new string[] { "_EN", "_CH" },
			"Assets/WD_Resources/Sound/sound_data.txt",
			true
		);

		// LoadDataFile picks the entry at (int)language, so every name array here must follow the
		// Language enum's order. Each array has ten entries, so a language value of 10 or more
		// would index past the end.
		stringManager = new StringManager (new string[] {
			"StringsKR",
			"StringsEN",
			"StringsFR",
			"StringsDE",
			"StringsJP",
			"StringsES",
			"StringsIT",
			"StringsCN",
			"StringsTW",
			"StringsRU" });

		subtitleManager = new SubtitleManager (new string[] {
			"SubtitleKR",
			"SubtitleEN",
			"SubtitleFR",
			"SubtitleDE",
			"SubtitleJP",
			"SubtitleES",
			"SubtitleIT",
			"SubtitleCN",
			"SubtitleTW",
			"SubtitleRU" });

		itemManager = new ItemManager (new string[] {
			"ItemsKR",
			"ItemsEN",
			"ItemsFR",
			"ItemsDE",
			"ItemsJP",
			"ItemsES",
			"ItemsIT",
			"ItemsCN",
			"ItemsTW",
			"ItemsRU" });

		mailManager = new MailManager (new string[] {
			"MailsKR",
			"MailsEN",
			"MailsFR",
			"MailsDE",
			"MailsJP",
			"MailsES",
			"MailsIT",
			"MailsCN",
			"MailsTW",
			"MailsRU" });

		// Unlike the other managers, this one loads from Resources in its constructor and is not
		// reloaded by LoadDataFiles when the language changes.
		mailTimeManager = new MailTimeManager (
			"Datas/MailTimes");

		documentManager = new DocumentManager (new string[] {
			"DocumentsKR",
			"DocumentsEN",
			"DocumentsFR",
			"DocumentsDE",
			"DocumentsJP",
			"DocumentsES",
			"DocumentsIT",
			"DocumentsCN",
			"DocumentsTW",
			"DocumentsRU" });

		tutorialManager = new TutorialManager (new string[] {
			"TutorialKR",
			"TutorialEN",
			"TutorialFR",
			"TutorialDE",
			"TutorialJP",
			"TutorialES",
			"TutorialIT",
			"TutorialCN",
			"TutorialTW",
			"TutorialRU" });

		marketDataManager = new MarketDataManager(new string[] {
			"MarketKR",
			"MarketEN",
			"MarketFR",
			"MarketDE",
			"MarketJP",
			"MarketES",
			"MarketIT",
			"MarketCN",
			"MarketTW",
			"MarketRU" });

		costumeDataManager = new CostumeDataManager(new string[] {
			"CostumeKR",
			"CostumeEN",
			"CostumeFR",
			"CostumeDE",
			"CostumeJP",
			"CostumeES",
			"CostumeIT",
			"CostumeCN",
			"CostumeTW",
			"CostumeRU" });

		eventDataManager = new EventDataManager(new string[] {
			"EventIconKR",
			"EventIconEN",
			"EventIconFR",
			"EventIconDE",
			"EventIconJP",
			"EventIconES",
			"EventIconIT",
			"EventIconCN",
			"EventIconTW",
			"EventIconRU" });

		cursorManager = new CursorManager();

        yield return null;

        // Uses config.language, which InitConfig loaded earlier in this method.
        LoadDataFiles();

        yield return null;

        UpdatePlayerSettings();
       
        yield return null;

		WarmupAllShaders();

		InitVibration();
	}

	/// <summary>
	/// 데이터 파일을 로드.
	/// </summary>
	public static void LoadDataFiles()
	{
		// Each manager clears and refills its own table, so calling this again after a language
		// change swaps all localized data. mailTimeManager and cursorManager are not touched.
		Language language = (Language)config.language;
		stringManager.LoadDataFile(language);
		subtitleManager.LoadDataFile(language);
		itemManager.LoadDataFile(language);
		mailManager.LoadDataFile(language);
		documentManager.LoadDataFile(language);
		tutorialManager.LoadDataFile(language);
		marketDataManager.LoadDataFile(language);
		costumeDataManager.LoadDataFile(language);
		eventDataManager.LoadDataFile(language);
	}

	/// <summary> 시스템 매니저를 생성. </summary>
	/// @return 생성 유무.
	static bool InitSystemManager () {
		// A second call keeps the existing instance and returns false, so Initialize(true) runs
		// only on first creation.
		if (systemManager == null) {
			systemManager = new SystemManager ();
			systemManager.Initialize(true);

			return true;
		}

		return false;
	}

	/// <summary> 환경설정 인스턴스를 생성. </summary>
	/// @return	이미 생성되었는지 결과.
	static bool InitConfig () {
		// A second call keeps the existing instance and its loaded values and returns false.
		if (config == null) {
			config = new Config();
			config.Load();
			return true;
		}

		return false;
	}
	public static void UpdatePlayerSettings()
	{
		// Returns early when Create has not yet built these objects.
		if (systemManager == null || config == null)
			return;

        // SD, HD, FHD and any unknown value all call SetResolutionFHD; only Native and QHD differ.
        // SetResolutionBySystem then runs in every case.
        switch ((Resolution)config.resolution)
        {
            case Resolution.Native:
                systemManager.SetResolutionNative();
                break;
            case Resolution.SD:
                systemManager.SetResolutionFHD();
                break;
            case Resolution.HD:
                systemManager.SetResolutionFHD();
                break;
            case Resolution.FHD:
                systemManager.SetResolutionFHD();
                break;
            case Resolution.QHD:
                systemManager.SetResolutionQHD();
                break;
            default:
                systemManager.SetResolutionFHD();
                break;
        }

        systemManager.SetResolutionBySystem();

		QualitySettings.vSyncCount = 0;
		// The frame rate is floored at 30: a stored value of 0 or 24 gives 30, while 60 stays 60.
		systemManager.SetFrameRate(Mathf.Max(config.frameRates,30));
        // Unity's masterTextureLimit drops mipmap levels, so 0 is full resolution and 1 is half.
        QualitySettings.masterTextureLimit = config.textureQuality;
        QualitySettings.antiAliasing = 1;
        QualitySettings.anisotropicFiltering = (AnisotropicFiltering)config.anisotropicFiltering;
		QualitySettings.blendWeights = (BlendWeights)config.blendWeights;
        UpdateAudioSettings();
    }



	/// <summary>
	/// 프레임 설정을 변경함.
	/// </summary>
	public static void SetFrame()
	{
		// Uses the same 30 floor as UpdatePlayerSettings. There are no null checks here, so Create
		// must have run first.
		systemManager.SetFrameRate(Mathf.Max(config.frameRates,30));
	}

    /// <summary>
    /// This factor scales the bypass, in-game SFX and ambience volumes, but not UI or BGM. A value
    /// of 1 means no attenuation. After changing it, call UpdateAudioSettings again.
    /// </summary>
    public static float lobbyAttenuationAudioValue = 1f;

	/// <summary>
	/// 사운드 설정을 변경.
	/// </summary>
	public static void UpdateAudioSettings()
	{
		if (soundManager != null)
		{
			if(soundManager.audioMixer[(int)Sound.MixerType.MT_UI] != null ) {
				// The product of the two volumes is the Lerp factor, clamped to 0..1, mapping to
				// -30..0 dB. For example, effect 0.5 and master 1 give -15 dB. A zero volume gives
				// -30, not the -80 mute; only the disable flags give MUTE_VOLUME.
				float uiVolume = config.enableMaster && config.enableEffect ? Mathf.Lerp(MIN_VOLUME, MAX_VOLUME, config.effectVolume * config.masterVolume) : MUTE_VOLUME;
				soundManager.audioMixer[(int)Sound.MixerType.MT_UI].audioMixer.SetFloat("UIVolume", uiVolume);
			}

            if (soundManager.audioMixer[(int)Sound.MixerType.MT_BYPASS] != null) {
                // With effect 1, master 1 and lobby factor 0.5, the factor is 0.5, which gives -15
                // dB.
                float bypassVolume = config.enableMaster && config.enableEffect ? Mathf.Lerp(MIN_VOLUME, MAX_VOLUME, config.effectVolume * config.masterVolume * lobbyAttenuationAudioValue ) : MUTE_VOLUME;
                soundManager.audioMixer[(int)Sound.MixerType.MT_BYPASS].audioMixer.SetFloat("BypassVolume", bypassVolume);
            }

			if(soundManager.audioMixer[(int)Sound.MixerType.MT_INGAME] != null ) {
                float inGameVolume = config.enableMaster && config.enableEffect ? Mathf.Lerp(MIN_VOLUME, MAX_VOLUME, config.effectVolume * config.masterVolume * lobbyAttenuationAudioValue) : MUTE_VOLUME;
				soundManager.audioMixer[(int)Sound.MixerType.MT_INGAME].audioMixer.SetFloat("SfxVolume", inGameVolume);
			}

			// Both parameters live on the BGM mixer. Both are muted when either master or BGM is
			// disabled. Ambience includes the lobby factor and BGM does not.
			if(soundManager.audioMixer[(int)Sound.MixerType.MT_BGM] != null) {
				if(config.enableMaster) {
					if(config.enableBGM) {
						soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.SetFloat("BGMVolume", Mathf.Lerp(MIN_VOLUME, MAX_VOLUME, config.bgmVolume * config.masterVolume));
                        soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.SetFloat("AmbienceVolume", Mathf.Lerp(MIN_VOLUME, MAX_VOLUME, config.bgmVolume * config.masterVolume * lobbyAttenuationAudioValue));

					}
					else {
                        soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.SetFloat("AmbienceVolume", MUTE_VOLUME);
                        soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.SetFloat("BGMVolume", MUTE_VOLUME);
                    }
				}
				
				else {
					soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.SetFloat("AmbienceVolume", MUTE_VOLUME);
					soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.SetFloat("BGMVolume", MUTE_VOLUME);
				}
			}

		}

        // Runs even when soundManager is null.
        AudioMixerControl.UpdateAudioMixer();
	}



	/// <summary> 게임 전역 변수 메모리 해제. <returns>전체 해제 유무.</returns> </summary>
	public static bool Destroy () {
		// Calling this before initialization logs an error and changes nothing.
		if (!isInitialized) {
			Utils.WDLogger.LogError("ERROR : Failed to destroy.");
			return false;
		}

		// The other managers, config and systemManager stay assigned.
		soundManager.Destroy ();
		soundManager = null;

		playerInfo = null;

		isInitialized = false;

		return true;
	}

	/// <summary>
	/// 게임 버전 정보를 가져옴.
	/// </summary>
	static void LoadVersion()
	{
		// Falls back to the preset "N/A" when no "version" text asset exists; ToString on a
		// TextAsset yields its text.
		UnityEngine.Object tor = Resources.Load ("version", typeof(TextAsset));
		if (tor != null) {
			version = tor.ToString();
		}
	}

	public static bool IsExistConfigFile()
	{
		// config.dat is looked up directly under persistentDataPath.
		return System.IO.File.Exists( Application.persistentDataPath + "/config.dat" );
	}

	static void CreateDefaultConfigFile(Language language, float Gamma)
	{
		// The new config is saved but not assigned to Global.config. Fields other than language,
		// voice and gamma keep Config's defaults.
		Config newConfig = new Config ();
		newConfig.language 				= (int)language;
		newConfig.voice 				= (int)Config.GetVoice(language);
		newConfig.gamma					= Gamma;
		
		newConfig.Save();
	}

	public static void SetPlayerPrefsTitle()
	{
	}
}
