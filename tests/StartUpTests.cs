/*
 * J1: the start-up screen creates Global, shows the brightness screen on a first launch, saves
 * config.dat on Return and loads SceneSchoolBack; Global.Create gives what CreateAsync gives.
 */
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FirstLaunchShowsBrightnessSavesConfigAndLoadsSchoolBack()
	{
		string dir = Stage.Fresh();
		UIStartUpBehaviour startUp = Stage.StartUpScreen();

		Assert.True(Host.Until(() => startUp.GamMaUI.activeSelf, 600));
		Assert.True(Global.IsInitialized);
		startUp.wVertualSpeedSlider.value = 0.75f;
		Assert.Equal(0.75f, Global.config.gamma, 3);
		Assert.Equal(0.6f + 0.75f * 0.6f, startUp.levels.inputGammaL, 3);
		Assert.False(File.Exists(Path.Combine(dir, "config.dat")));

		Host.SetKey(KeyCode.Return, true);
		Host.Frame();
		Host.SetKey(KeyCode.Return, false);
		Assert.True(File.Exists(Path.Combine(dir, "config.dat")));
		Assert.True(Host.Until(() => SceneManager.GetSceneByName("SceneSchoolBack").isLoaded, 600));
		Assert.Equal("Use Bandage?", Global.stringManager.GetString("STR_USE_ITEM"));
	}

	[Fact]
	public void SecondLaunchSkipsBrightness()
	{
		Stage.Fresh();
		new Config().Save();
		UIStartUpBehaviour startUp = Stage.StartUpScreen();

		Assert.True(Host.Until(() => SceneManager.GetSceneByName("SceneSchoolBack").isLoaded, 600));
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
}
