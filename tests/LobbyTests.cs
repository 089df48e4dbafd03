/*
 * J12-J18: the lobby's new-game page (VeryHard locked until a hard clear, the chosen difficulty
 * starts the game), the settings shell, the sound and language pages changing Config, keyboard
 * rebinding, the support page and a collection view; J15/J20: the in-game pad page and keys and pad
 * buttons routed by the input module to the top caster; J14 the graphic pages applying the settings, J15
 * pad-button rebinding, J17 voice-pack removal.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using StandIn;
using Xunit;

/// <summary>
/// Each test builds only the components and fields the page under test touches, sets Global.config
/// where a starting value matters, and reads results back from Global.config, the wired widgets, or
/// a fresh Config loaded from disk.
/// </summary>
public class LobbyTests
{
	/// <summary>
	/// Forwards to WidgetTests.UI, which makes a named component under the optional parent; the
	/// shorter name keeps the long object setups readable.
	/// </summary>
	static T UI<T>(string name, Transform parent = null) where T : Component { return WidgetTests.UI<T>(name, parent); }

	/// <summary>
	/// Builds the CanvasGroup object first and then adds the cross fader to that same GameObject,
	/// so each fader has a CanvasGroup beside it.
	/// </summary>
	internal static WCanvasGroupCrossFader Fader(string name, Transform parent = null)
	{
		WCanvasGroupCrossFader fader = UI<CanvasGroup>(name, parent).gameObject.AddComponent<WCanvasGroupCrossFader>();
		return fader;
	}

	/// <summary>
	/// Shared lobby setup: resets the stage and builds an EventSystem, a screen fader wired to its
	/// own Image, and a LobbyBehaviour with background and main-menu faders. It then advances one
	/// frame so the lobby's start-up work has run before a test adds pages to it.
	/// </summary>
	internal static LobbyBehaviour Lobby()
	{
		Stage.Fresh();
		UI<EventSystem>("EventSystem");
		ScreenFaderBehaviour screenFader = UI<Image>("ScreenFader").gameObject.AddComponent<ScreenFaderBehaviour>();
		screenFader.image = screenFader.GetComponent<Image>();
		LobbyBehaviour lobby = new GameObject("Lobby").AddComponent<LobbyBehaviour>();
		lobby.panelBackgroundFader = Fader("Background", lobby.transform);
		lobby.mainMenuFader = Fader("MainMenu", lobby.transform);
		Host.Frame();
		return lobby;
	}

	/// <summary>
	/// Calls OnSubmit on the row directly rather than routing input through the EventSystem; the
	/// event data is bound to EventSystem.current, which Lobby() creates.
	/// </summary>
	static void Submit(SelectableEx row)
	{
		row.OnSubmit(new BaseEventData(EventSystem.current));
	}

	[Fact]
	public void NewGameLocksVeryHardAndStartsAtTheChosenDifficulty()
	{
		LobbyBehaviour lobby = Lobby();
		// Six menu rows; row 4 is the difficulty kept locked behind the hard clear, and row 3 is
		// the one chosen later.
		MenuListGroup group = WidgetTests.Rows(6);
		LobbyNewGameBehaviour page = group.gameObject.AddComponent<LobbyNewGameBehaviour>();
		page.lobby = lobby;
		page.menuListGroup = group;
		page.fader = Fader("Fader", group.transform);
		page.difficultySelectPanel = Fader("Detail", group.transform);
		page.difficultyNameText = UI<Text>("Name", group.transform);
		page.ContinueDeleteDesc = UI<Text>("Continue", group.transform);
		page.Locker = new GameObject("Locker");
		// The collection tables come with the account job (J9); the account itself is made before they are read.
		try { Singleton<AccountManager>.Instance.Init(1); } catch (System.NullReferenceException) { }
		group.gameObject.SetActive(true);
		Host.Frame();

		// Before any hard clear, the Locker object is shown and row 4 cannot be interacted with.
		Assert.True(page.Locker.activeSelf);
		Assert.False(group.selectAbles[4].IsInteractable());
		// Forcing row 4 interactable and submitting it still leaves the difficulty at Normal when
		// the game is entered.
		group.SetInteractive(4, true);
		Submit(group.selectAbles[4]);
		page.OnEnterGame();
		Assert.Equal(LevelofDifficulty.Normal, Global.playerInfo.difficulty);
		// After HardLevelClear the group is switched off and on so its enable step runs again and
		// reads the new clear state; only then do the Locker and row 4 change.
		Singleton<AccountManager>.Instance.HardLevelClear();
		group.gameObject.SetActive(false);
		group.gameObject.SetActive(true);
		Assert.False(page.Locker.activeSelf);
		Assert.True(group.selectAbles[4].IsInteractable());

		// Selecting level 3 hides the continue/delete description. Submitting row 3 then enters at
		// Hard, mutes all sound and sets the starting map to MainBuilding1.
		page.OnSelectLevel(3);
		Assert.False(page.ContinueDeleteDesc.gameObject.activeSelf);
		group.SetInteractive(true);
		group.Init();
		Submit(group.selectAbles[3]);
		page.OnEnterGame();
		Assert.Equal(LevelofDifficulty.Hard, Global.playerInfo.difficulty);
		Assert.True(Global.soundManager.dontPlayAnySound);
		Assert.Equal(MapType.MainBuilding1, Global.playerInfo.mapID);
	}

	[Fact]
	public void SettingsCancelClosesTheOpenPanelThenReturnsToTheMainMenu()
	{
		LobbyBehaviour lobby = Lobby();
		GameObject go = new GameObject("Settings");
		go.SetActive(false);
		LobbySettingsBehaviour settings = go.AddComponent<LobbySettingsBehaviour>();
		settings.lobby = lobby;
		settings.menuListGroup = WidgetTests.Rows(2);
		settings.lobbySettingDetails = new[] { new GameObject("Sound"), new GameObject("Language") };
		settings.fader = Fader("Fader", go.transform);
		go.SetActive(true);
		// CurrentPage is set to the settings page by hand so the two Cancel presses below can show
		// whether the page stays or hands back to the lobby.
		LobbyBehaviour.CurrentPage = settings;

		settings.OnSelectSetting(1);
		Assert.False(settings.lobbySettingDetails[0].activeSelf);
		Assert.True(settings.lobbySettingDetails[1].activeSelf);
		// While setting_content_active is true, a detail panel counts as open. The first Cancel
		// only closes that panel (Language, index 1), and CurrentPage stays on settings.
		EventDispatcher.Dispatch(new EventObject("setting_content_active", true));
		go.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.False(settings.lobbySettingDetails[1].activeSelf);
		Assert.Same(settings, LobbyBehaviour.CurrentPage);
		EventDispatcher.Dispatch(new EventObject("setting_content_active", false));

		// With no panel open, Cancel leaves the settings page, and the lobby becomes the current
		// page again.
		go.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.Same(lobby, LobbyBehaviour.CurrentPage);
	}

	[Fact]
	public void SoundPageChangesConfigAppliesAndSavesOnClose()
	{
		// Lobby() is called only for its setup; the comparison just makes it run before the
		// persistent data path is read. That path is later checked for config.dat.
		string dir = Lobby() == null ? null : System.Environment.GetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH");
		GameObject go = new GameObject("Sound");
		go.SetActive(false);
		UILobbySoundSettingVariable v = go.AddComponent<UILobbySoundSettingVariable>();
		v.V_EnableMaster = UI<WSelectButton>("Master", go.transform);
		v.V_EnableEffect = UI<WSelectButton>("Effect", go.transform);
		v.V_EnableBGM = UI<WSelectButton>("BGM", go.transform);
		foreach (WSelectButton b in new[] { v.V_EnableMaster, v.V_EnableEffect, v.V_EnableBGM })
			b.values = new[] { new WSelectButton.Value { userData = 0 }, new WSelectButton.Value { userData = 1 } };
		v.V_MasterVolume = UI<WSlider>("MasterVolume", go.transform);
		v.V_EffectVolume = UI<WSlider>("EffectVolume", go.transform);
		v.V_BGMVolume = UI<WSlider>("BGMVolume", go.transform);
		foreach (WSlider s in go.GetComponentsInChildren<WSlider>(true)) s.transition = Selectable.Transition.None;
		go.AddComponent<UILobbySoundSetting>();
		go.SetActive(true);

		// Turning BGM off and halving the master volume updates Global.config at once and pushes
		// MUTE_VOLUME to the BGM mixer's BGMVolume. No config.dat exists yet, so nothing has been
		// written to disk.
		v.V_EnableBGM.selected = 0;
		v.V_MasterVolume.value = 0.5f;
		Assert.False(Global.config.enableBGM);
		Assert.Equal(0.5f, Global.config.masterVolume);
		float db;
		Global.soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.GetFloat("BGMVolume", out db);
		Assert.Equal(Global.MUTE_VOLUME, db);
		Assert.False(File.Exists(Path.Combine(dir, "config.dat")));

		// Disabling the page saves the config: a new Config loaded from disk holds the changed BGM
		// flag and master volume.
		go.SetActive(false);
		Config saved = new Config();
		saved.Load();
		Assert.False(saved.enableBGM);
		Assert.Equal(0.5f, saved.masterVolume);
	}

	[Fact]
	public void LanguagePageStoresTheChosenValuesAndAppliesThem()
	{
		Lobby();
		MenuListGroup group = WidgetTests.Rows(11, "a", "b");
		UILanguageSetting page = group.gameObject.AddComponent<UILanguageSetting>();
		page.menuListGroup = group;
		page.settingCallback = new SettingEvent();
		Global.config.voice = (int)Voice.English;
		group.gameObject.SetActive(true);
		// In this 11-row page, row 2 is the voice selector and row 9 the frame-rate selector.
		// Because voice was set to English before enable, the voice label shows "English".
		var voice = (LeftRightSelectable)group.selectAbles[2];
		var frame = (LeftRightSelectable)group.selectAbles[9];
		Assert.Equal("English", voice.label.text);

		voice.SelectIndexByDataIndex = (int)Voice.Chinese;
		page.OnChangeVoice();
		Assert.Equal((int)Voice.Chinese, Global.config.voice);
		// Frame option index 0 sets Application.targetFrameRate to 30 through OnValueChangeFrame.
		frame.SelectIndex = 0;
		page.OnValueChangeFrame();
		Assert.Equal(30, Application.targetFrameRate);

		// The listener records the last value passed to settingCallback: submitting the language
		// setting reports true, and Cancel on the group reports false.
		bool adjusting = false;
		page.settingCallback.AddListener(on => adjusting = on);
		page.OnSubmitLanguageSetting();
		Assert.True(adjusting);
		group.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.False(adjusting);
	}

	[Fact]
	public void KeyboardRebindTakesTheNextKeyClearsItsOldSlotAndSaves()
	{
		string dir = Lobby() == null ? null : System.Environment.GetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH");
		GameObject go = new GameObject("Keyboard");
		go.SetActive(false);
		UILobbyKeyboard keyboard = go.AddComponent<UILobbyKeyboard>();
		keyboard.buttons = new Button[8];
		for (int i = 0; i < 8; i++)
		{
			keyboard.buttons[i] = UI<Button>("Key" + i, go.transform);
			UI<Text>("Text", keyboard.buttons[i].transform);
		}
		go.SetActive(true);
		Global.config.keyForward = (int)KeyCode.W;
		Global.config.keyRun = (int)KeyCode.LeftShift;

		// The Forward button is selected before the click. While the page waits for a key,
		// keyForward reads 0.
		keyboard.buttons[0].Select();
		keyboard.OnClickButton((int)UILobbyKeyboard.ControlKey.Forward);
		Assert.Equal(0, Global.config.keyForward);
		// LeftShift is held for one frame. It becomes the Forward key, keyRun, which held
		// LeftShift before, is cleared to 0, the button label shows the key name, and the binding
		// is already on disk.
		Host.SetKey(KeyCode.LeftShift, true);
		Host.Frame();
		Host.SetKey(KeyCode.LeftShift, false);

		Assert.Equal((int)KeyCode.LeftShift, Global.config.keyForward);
		Assert.Equal(0, Global.config.keyRun);
		Assert.Equal("LeftShift", keyboard.buttons[0].transform.Find("Text").GetComponent<Text>().text);
		Config saved = new Config();
		saved.Load();
		Assert.Equal((int)KeyCode.LeftShift, saved.keyForward);
	}

	[Fact]
	public void SupportPageAndNumberViewShowTheirValues()
	{
		Lobby();
		GameObject go = new GameObject("Support");
		go.SetActive(false);
		UILobbySurpportVariable v = go.AddComponent<UILobbySurpportVariable>();
		v.V_Text_userid = UI<Text>("Id", UI<RectTransform>("Box", go.transform));
		v.V_Text_clientVersion = UI<Text>("Version", go.transform);
		v.V_Button_inquire = UI<Button>("Inquire", go.transform);
		go.AddComponent<UILobbySurpport>();
		go.SetActive(true);
		// The version text contains CLIENT_VERSION and ASSET_VERSION joined by a dot, and the id
		// text starts at size 26 or 32 depending on whether it fits.
		Assert.Contains(WDVersion.CLIENT_VERSION + "." + WebClient.ASSET_VERSION, v.V_Text_clientVersion.text);
		Assert.Contains(v.V_Text_userid.fontSize, new[] { 26, 32 });
		// An id wider than its box at 32 stays at 26 on every enable.
		float at32 = v.V_Text_userid.preferredWidth * 32f / v.V_Text_userid.fontSize;
		((RectTransform)v.V_Text_userid.transform.parent).sizeDelta = new Vector2(at32 - 1f, 50f);
		// Two enable cycles check that the smaller size is chosen each time, not just the first
		// time.
		for (int i = 0; i < 2; i++)
		{
			go.SetActive(false);
			go.SetActive(true);
			Assert.Equal(26, v.V_Text_userid.fontSize);
		}

		UIImageNumbers numbers = UI<UIImageNumbers>("Numbers");
		numbers.imageNumbers = new[] { UI<Image>("D0", numbers.transform), UI<Image>("D1", numbers.transform), UI<Image>("D2", numbers.transform) };
		numbers.space = 30f;
		// With three digit slots and space 30, the value 42 shows two digits centred on zero at
		// -15 and +15, and the third slot is hidden.
		numbers.SetValue(42);
		Assert.False(numbers.imageNumbers[2].gameObject.activeSelf);
		Assert.Equal(-15f, numbers.imageNumbers[0].rectTransform.anchoredPosition.x, 3);
		Assert.Equal(15f, numbers.imageNumbers[1].rectTransform.anchoredPosition.x, 3);
		// 1234 has more digits than the three slots, and the first slot ends up hidden.
		numbers.SetValue(1234);
		Assert.False(numbers.imageNumbers[0].gameObject.activeSelf);
	}

	/// <summary>
	/// Stands in for a page under a caster: it records every input event type it receives and
	/// copies its consume flag into msg.proceed. The test below shows that true keeps lower casters
	/// from receiving the event.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public List<InputEventType> got = new List<InputEventType>();
		public bool consume;
		void OnInputEvent(InputEventMessage msg) { got.Add(msg.type); msg.proceed = consume; }
	}

	/// <summary>
	/// Each caster gets its own Canvas whose sortingOrder ranks it against the others; the
	/// receiving page sits on a child object under the caster.
	/// </summary>
	static Receiver Caster(int order)
	{
		GameObject go = new GameObject("Caster" + order);
		go.AddComponent<Canvas>().sortingOrder = order;
		go.AddComponent<StandaloneGameInputCaster>();
		GameObject child = new GameObject("Page");
		child.transform.SetParent(go.transform, false);
		return child.AddComponent<Receiver>();
	}

	/// <summary>
	/// Holds the key for one frame and releases it for one more, so back-to-back presses are each
	/// seen as a fresh press.
	/// </summary>
	internal static void Press(KeyCode key)
	{
		Host.SetKey(key, true);
		Host.Frame();
		Host.SetKey(key, false);
		Host.Frame();
	}

	[Fact]
	public void KeysAndPadButtonsGoToTheTopCasterUntilOneConsumesThem()
	{
		Stage.Fresh();
		Global.Create();
		new GameObject("Input").AddComponent<StandaloneGameInputModule>();
		Receiver low = Caster(1), high = Caster(5);
		Host.Frame();

		// The consuming top caster (order 5) gets Escape as Cancel, and the lower caster (order 1)
		// gets nothing.
		high.consume = true;
		Press(KeyCode.Escape);
		Assert.Equal(new[] { InputEventType.Cancel }, high.got.ToArray());
		Assert.Empty(low.got);

		// When the top caster does not consume, the pad select button reaches both casters as
		// Submit, the top one first. high.got[0] is the earlier Cancel.
		high.consume = false;
		Press((KeyCode)Global.config.joypadSelect);
		Assert.Equal(InputEventType.Submit, high.got[1]);
		Assert.Equal(new[] { InputEventType.Submit }, low.got.ToArray());

		// Deactivating the top caster's object removes it from routing: Tab reaches only the lower
		// caster, as Menu, and the top list stays at two events.
		high.transform.parent.gameObject.SetActive(false);
		Press(KeyCode.Tab);
		Assert.Equal(2, high.got.Count);
		Assert.Equal(InputEventType.Menu, low.got[1]);
	}

	[Fact]
	public void FaderDestroyedWhileFadingGivesInputBack()
	{
		Stage.Fresh();
		EventSystem events = UI<EventSystem>("EventSystem");
		WCanvasGroupCrossFader fader = Fader("Page");
		// Fading out disables the EventSystem for the length of the fade. Destroying the fader
		// mid-fade must enable it again, or input would stay off.
		fader.FadeOut();
		Assert.False(events.enabled);
		Host.Frame();
		Object.Destroy(fader.gameObject);
		Host.Frame();
		Assert.True(events.enabled);
	}

	[Fact]
	public void PadPageShowsConfigChangesItAndSavesOnClose()
	{
		Lobby();
		MenuListGroup group = WidgetTests.Rows(7, "off", "on");
		for (int i = 0; i < 3; i++)
		{
			// Rows 0 to 2 are swapped for slider rows. DestroyImmediate removes each old row at
			// once rather than at frame end, before the page is enabled and reads the group.
			Object.DestroyImmediate(group.selectAbles[i].gameObject);
			SelectableSlider row = UI<SelectableSlider>("Slider" + i, group.transform);
			row.slider = UI<SliderEx>("Slider", row.transform);
			group.selectAbles[i] = row;
		}
		UIPadSetting page = group.gameObject.AddComponent<UIPadSetting>();
		page.menuListGroup = group;
		Global.config.JoypadVertivalSpeed = 3;
		Global.config.JoyPadVibrationEnable = true;
		group.gameObject.SetActive(true);
		// Enabling the page shows the config: a vertical speed of 3 on the row 1 slider, and
		// vibration on as index 1 of row 5.
		Assert.Equal(3f, ((SelectableSlider)group.selectAbles[1]).slider.value);
		Assert.Equal(1, ((LeftRightSelectable)group.selectAbles[5]).SelectIndex);

		((SelectableSlider)group.selectAbles[1]).slider.value = 5;
		page.OnValueChangedVerticalSpeed();
		((LeftRightSelectable)group.selectAbles[3]).SelectIndex = 1;
		page.OnValueChangedHorizontalReversal();
		group.gameObject.SetActive(false);
		Config saved = new Config();
		saved.Load();
		Assert.Equal(5f, saved.JoypadVertivalSpeed);
		Assert.True(saved.JoyPadHorizontalReversal);
	}

	[Fact]
	public void GraphicPagesApplyResolutionAndQualityThroughUpdatePlayerSettings()
	{
		Stage.Fresh();
		UI<EventSystem>("EventSystem");
		Global.Create();
		// Resolution index 1 and texture quality 2 are set before enable; enabling applies them as
		// a 1366 screen width and masterTextureLimit 2.
		Global.config.resolutionIndex = 1;
		Global.config.textureQuality = 2;
		MenuListGroup group = WidgetTests.Rows(0);
		UIGraphicSetting page = group.gameObject.AddComponent<UIGraphicSetting>();
		page.selectAbleGroup = group;
		page.gammaSlider = UI<SelectableSlider>("Gamma", group.transform);
		page.gammaSlider.slider = UI<SliderEx>("Slider", page.gammaSlider.transform);
		page.levels = group.gameObject.AddComponent<CC_Levels>();
		page.gammaRender = new GameObject("GammaRender");
		group.gameObject.SetActive(true);
		// A gamma slider value of 0.25 sets the levels' inputGammaL to 0.75, and 0.25 is what gets
		// saved when the page closes.
		page.gammaSlider.slider.value = 0.25f;
		page.OnChangedGammaValue();
		Assert.Equal(0.75f, page.levels.inputGammaL, 3);
		Assert.Equal(1366, Screen.width);
		Assert.Equal(2, QualitySettings.masterTextureLimit);
		group.gameObject.SetActive(false);
		Config saved = new Config();
		saved.Load();
		Assert.Equal(0.25f, saved.gamma);

		GameObject go = new GameObject("Graphic");
		go.SetActive(false);
		UILobbyGraphicSettingVariable v = go.AddComponent<UILobbyGraphicSettingVariable>();
		// Reflection fills every public field that is not a GameObject with a new component of the
		// field's type, each on its own RectTransform child named after the field.
		foreach (System.Reflection.FieldInfo f in typeof(UILobbyGraphicSettingVariable).GetFields())
			if (f.FieldType != typeof(GameObject))
			{
				GameObject field = new GameObject(f.Name, typeof(RectTransform));
				field.transform.SetParent(go.transform, false);
				f.SetValue(v, field.AddComponent(f.FieldType));
			}
		foreach (WSlider slider in go.GetComponentsInChildren<WSlider>(true)) slider.transition = Selectable.Transition.None;
		v.GammaObject = new GameObject("GammaObject");
		UILobbyGraphicSetting lobbyPage = go.AddComponent<UILobbyGraphicSetting>();
		lobbyPage.levels = page.levels;
		lobbyPage.GammaRender = page.gammaRender;
		go.SetActive(true);
		// Changing the brightness slider to 1 sets inputGammaL to 1.2 and applies resolution index
		// 4, read from config at that moment, as 2560x1440.
		Global.config.resolutionIndex = 4;
		v.V_BrightnessforPS4.value = 1f;
		Assert.Equal(1.2f, page.levels.inputGammaL, 3);
		Assert.Equal(2560, Screen.width);
		Assert.Equal(1440, Screen.height);
	}

	[Fact]
	public void OptionsPanelKeepsAnimationBlendingOffWhenReopened()
	{
		Stage.Fresh();
		Global.Create();
		GameObject go = new GameObject("Options", typeof(RectTransform));
		go.SetActive(false);
		OptionInterfaceBehaviour options = go.AddComponent<OptionInterfaceBehaviour>();
		// Every public field that is not an array gets a component of its own type on a named
		// child. The two Toggle arrays are built separately below.
		foreach (System.Reflection.FieldInfo f in typeof(OptionInterfaceBehaviour).GetFields())
			if (!f.FieldType.IsArray)
				f.SetValue(options, UI<RectTransform>(f.Name, go.transform).gameObject.AddComponent(f.FieldType));
		// The language array has one more toggle than the current language value, so the index
		// Global.config.language has a toggle.
		options.languages = new Toggle[Global.config.language + 1];
		for (int i = 0; i < options.languages.Length; i++)
			options.languages[i] = UI<Toggle>("Language" + i, go.transform);
		options.controlTypes = new Toggle[0];
		go.SetActive(true);
		// Animation blending is switched off and the panel reopened. It must stay off after the
		// reopen, with blendWeights at 2.
		options.animationBlend.isOn = false;
		Host.Frame();
		go.SetActive(false);
		go.SetActive(true);
		Host.Frame();
		Assert.False(options.animationBlend.isOn);
		Assert.Equal(2, Global.config.blendWeights);
	}

	[Fact]
	public void PadButtonRebindTakesTheHeldButtonAndTheLobbyPageSwapsItsOldSlot()
	{
		Lobby();
		Global.config.joypadRun = (int)KeyCode.JoystickButton4;
		Global.config.joypadHide = (int)KeyCode.JoystickButton5;
		GameObject go = new GameObject("Binder");
		go.SetActive(false);
		JoystickButtonBinderBehaviour binder = go.AddComponent<JoystickButtonBinderBehaviour>();
		binder.inputType = JoystickButtonBinderBehaviour.InputType.Run;
		Button button = UI<Button>("Button", go.transform);
		Text label = UI<Text>("Text", button.transform);
		go.SetActive(true);
		Assert.Equal("JoystickButton4", label.text);
		button.Select();
		// Clicking the Run binder starts waiting for a button; meanwhile joypadHide reads 0.
		// Holding JoystickButton7 for a frame makes it the Run button, joypadHide is back to
		// JoystickButton5, and the label shows the new name.
		button.onClick.Invoke();
		Assert.Equal(0, Global.config.joypadHide);
		Host.SetKey(KeyCode.JoystickButton7, true);
		Host.Frame();
		Host.SetKey(KeyCode.JoystickButton7, false);
		Assert.Equal((int)KeyCode.JoystickButton7, Global.config.joypadRun);
		Assert.Equal((int)KeyCode.JoystickButton5, Global.config.joypadHide);
		Assert.Equal("JoystickButton7", label.text);

		// An axis binder's label names the bound axis.
		Global.config.joypadHor2 = 6;
		GameObject axis = new GameObject("AxisBinder");
		axis.SetActive(false);
		axis.AddComponent<JoystickButtonBinderBehaviour>().inputType = JoystickButtonBinderBehaviour.InputType.Horizontal2;
		Text axisLabel = UI<Text>("Text", UI<Button>("Button", axis.transform).transform);
		axis.SetActive(true);
		Assert.Equal("Axis 6", axisLabel.text);

		GameObject page = new GameObject("Joypad");
		page.SetActive(false);
		UILobbyJoypad joypad = page.AddComponent<UILobbyJoypad>();
		joypad.buttons = new Button[8];
		for (int i = 0; i < 8; i++)
			UI<Text>("Text", (joypad.buttons[i] = UI<Button>("Pad" + i, page.transform)).transform);
		joypad.wVertualSpeedSlider = UI<WSlider>("Virtual", page.transform);
		joypad.wJoypadVertivalslider = UI<WSlider>("Vertical", page.transform);
		joypad.wJoypadHorizontalslider = UI<WSlider>("Horizontal", page.transform);
		foreach (WSlider slider in page.GetComponentsInChildren<WSlider>(true)) slider.transition = Selectable.Transition.None;
		joypad.V_VertivalReversal = UI<WSelectButton>("VRev", page.transform);
		joypad.V_HorizontalReversal = UI<WSelectButton>("HRev", page.transform);
		page.SetActive(true);
		// On the lobby joypad page, rebinding Hide to JoystickButton7, which Run holds, clears
		// joypadRun to 0. The new name shows on the Hide button, and the binding is saved at once.
		int hide = (int)UILobbyJoypad.ControlKey.Hide;
		joypad.buttons[hide].Select();
		joypad.OnClickButton(hide);
		Host.SetKey(KeyCode.JoystickButton7, true);
		Host.Frame();
		Host.SetKey(KeyCode.JoystickButton7, false);
		Assert.Equal((int)KeyCode.JoystickButton7, Global.config.joypadHide);
		Assert.Equal(0, Global.config.joypadRun);
		Assert.Equal("JoystickButton7", joypad.buttons[hide].transform.Find("Text").GetComponent<Text>().text);
		Config saved = new Config();
		saved.Load();
		Assert.Equal((int)KeyCode.JoystickButton7, saved.joypadHide);

		// Closing the page while a button waits for input saves the bindings, not the blanked ones.
		joypad.OnClickButton(hide);
		page.SetActive(false);
		saved.Load();
		Assert.Equal((int)KeyCode.JoystickButton7, saved.joypadHide);
		Assert.Equal(Global.config.joypadSelect, saved.joypadSelect);
	}

	[Fact]
	public void VoicePackRemoveButtonShowsForAnotherDownloadedVoiceAndDeletesItOnConfirm()
	{
		// An empty file is placed where the Chinese sound bundle would be under
		// StreamingAssets/Windows. The environment variable points the streaming-assets path
		// there, and the finally block clears it again.
		string assets = Path.Combine(Stage.Fresh(), "StreamingAssets");
		Global.Create();
		string pack = Path.Combine(assets, "Windows", string.Format(AssetBundleConstants.SOUND_BUNDLE_NAMES[0], "_ch"));
		Directory.CreateDirectory(Path.GetDirectoryName(pack));
		File.WriteAllText(pack, "");
		System.Environment.SetEnvironmentVariable("STANDIN_STREAMING_ASSETS_PATH", assets);
		try
		{
			// The remove button stays hidden while Chinese is the current voice. It appears after
			// a re-enable with English current, because the Chinese pack is downloaded but not in
			// use.
			Global.config.voice = (int)Voice.Chinese;
			GameObject go = new GameObject("Remove");
			go.SetActive(false);
			UILanguageRemoveController remove = go.AddComponent<UILanguageRemoveController>();
			remove.language = Voice.Chinese;
			remove.uiButtonRemove = UI<Button>("Button", go.transform);
			go.SetActive(true);
			Assert.False(remove.uiButtonRemove.gameObject.activeSelf);

			Global.config.voice = (int)Voice.English;
			go.SetActive(false);
			go.SetActive(true);
			Assert.True(remove.uiButtonRemove.gameObject.activeSelf);
			bool removed = false;
			EventDispatcher.AddEventListener(UILanguageRemoveController.EVENT_REMOVE_SOUND_RESOURCES, e => removed = true);
			// Confirming the generated alert deletes the pack file, hides the remove button and
			// dispatches EVENT_REMOVE_SOUND_RESOURCES.
			remove.OnClickRemoveSound();
			Singleton<PopupManager>.Instance.Generate<UIPopupAlert>().OnClickPositive();
			Assert.False(File.Exists(pack));
			Assert.False(remove.uiButtonRemove.gameObject.activeSelf);
			Assert.True(removed);
		}
		finally { System.Environment.SetEnvironmentVariable("STANDIN_STREAMING_ASSETS_PATH", null); }
	}
}
