/*
 * J1: the start-up screen creates Global, shows the brightness screen on a first launch, saves
 * config.dat on Return and loads SceneSchoolBack; Global.Create gives what CreateAsync gives;
 * the debug start screen and the splash hand over to their next scenes.
 */
using System.IO;
using StandIn;
using UnityEngine;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FirstLaunchShowsBrightnessSavesConfigAndLoadsSchoolBack()
	{
		string dir = Stage.Fresh();
		UIStartUpBehaviour startUp = Program.StartUpScreen();

		// Host.Until advances frames until the condition holds or 600 frames pass; the brightness
		// panel appearing marks the first-launch path.
		Assert.True(Host.Until(() => startUp.GamMaUI.activeSelf, 600));
		Assert.True(Global.IsInitialized);
		startUp.wVertualSpeedSlider.value = 0.75f;
		Assert.Equal(0.75f, Global.config.gamma, 3);
		// The levels' input gamma follows the slider as 0.6 + value × 0.6: for 0.75 that is 0.6 +
		// 0.45 = 1.05.
		Assert.Equal(0.6f + 0.75f * 0.6f, startUp.levels.inputGammaL, 3);
		// Moving the slider alone writes nothing to disk; config.dat appears only once Return
		// confirms.
		Assert.False(File.Exists(Path.Combine(dir, "config.dat")));

		// Return is held for exactly one frame and then released, so the screen sees a single
		// press.
		Host.SetKey(KeyCode.Return, true);
		Host.Frame();
		Host.SetKey(KeyCode.Return, false);
		Assert.True(File.Exists(Path.Combine(dir, "config.dat")));
		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneSchoolBack").isLoaded, 600));
		// The string table is read after the scene change to show that the start-up's Global stays
		// in place.
		Assert.Equal("Use Bandage?", Global.stringManager.GetString("STR_USE_ITEM"));
	}

	[Fact]
	public void SecondLaunchSkipsBrightness()
	{
		Stage.Fresh();
		// Saving a default Config first puts config.dat in the fresh folder, and its presence is
		// what makes this launch skip the brightness panel.
		new Config().Save();
		UIStartUpBehaviour startUp = Program.StartUpScreen();

		Assert.True(Host.Until(() => Scenes.GetSceneByName("SceneSchoolBack").isLoaded, 600));
		Assert.False(startUp.GamMaUI.activeSelf);
	}

	[Fact]
	public void CreateGivesWhatCreateAsyncGives()
	{
		Stage.Fresh();
		Global.Create();

		Assert.True(Global.IsInitialized);
		Assert.NotNull(Global.soundManager);
		Assert.NotNull(Global.cursorManager);
		Assert.Equal("Bandage", Global.itemManager.GetItemInfo(30000).name);
		Assert.Equal("Yes", Global.stringManager.GetString("STR_YES"));
		Assert.NotEmpty(Global.documentManager.docsInfos);
	}

	[Fact]
	public void DebugStartSceneLoadsStartUpOnAnyKey()
	{
		Stage.Fresh();
		new GameObject("DebugStart").AddComponent<DebugStartScene>();
		// Three frames pass with no key down, so the scene change that follows can only come from
		// the joystick button.
		Host.Frames(3);
		Assert.NotEqual("SceneStartUp", Scenes.GetActiveScene().name);

		Host.SetKey(KeyCode.JoystickButton0, true);
		Host.Frames(2);
		Assert.Equal("SceneStartUp", Scenes.GetActiveScene().name);
	}

	[Fact]
	public void SplashShowsLogoThenImageThenFadesToLobby()
	{
		Stage.Fresh();
		Global.Create();
		GameObject ui = new GameObject("UI");
		GameObject logo = new GameObject("Image-Logo");
		logo.transform.SetParent(ui.transform, false);
		GameObject image = new GameObject("Image-Image");
		image.transform.SetParent(ui.transform, false);
		ScreenFaderBehaviour fader = new GameObject("ScreenFader").AddComponent<ScreenFaderBehaviour>();
		fader.image = fader.gameObject.AddComponent<UnityEngine.UI.Image>();
		new GameObject("Login").AddComponent<LoginManager>();

		// At two seconds the logo is up and the image hidden; after nine seconds in all the image
		// has replaced the logo but the lobby is not yet active, and it arrives within a further
		// 600 frames.
		Host.Seconds(2f);
		Assert.True(logo.activeSelf);
		Assert.False(image.activeSelf);
		Host.Seconds(7f);
		Assert.False(logo.activeSelf);
		Assert.True(image.activeSelf);
		Assert.NotEqual("SceneLobby", Scenes.GetActiveScene().name);
		Assert.True(Host.Until(() => Scenes.GetActiveScene().name == "SceneLobby", 600));
	}
}
