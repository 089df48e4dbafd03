/*
 * J2: Config defaults follow the system language, config.dat round-trips, and Global applies the
 * display and audio settings (resolution, frame rate, mixer volumes in dB).
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks that Config takes its language and voice defaults from the system language, which is set
/// through an environment variable. It also checks that Save and Load round-trip the settings, and
/// that Global applies the frame rate, resolution and mixer volumes from the config.
/// </summary>
public class SettingsTests
{
	[Fact]
	public void DefaultsFollowSystemLanguageAndSaveLoadRoundTrips()
	{
		Stage.Fresh();
		// The variable is read when a Config is built, so each new Config takes the language set
		// just before it; the finally clears it for the other tests.
		Environment.SetEnvironmentVariable("STANDIN_SYSTEM_LANGUAGE", "Japanese");
		try
		{
			Config japanese = new Config();
			Assert.Equal((int)Language.Japanese, japanese.language);
			Assert.Equal((int)Voice.Japanese, japanese.voice);
			Environment.SetEnvironmentVariable("STANDIN_SYSTEM_LANGUAGE", "Korean");
			Config config = new Config();
			Assert.Equal((int)Language.Korean, config.language);
			Assert.Equal((int)Voice.Korean, config.voice);
			config.masterVolume = 0.25f;
			config.keyRun = (int)KeyCode.RightShift;
			config.enableBGM = false;
			// Save writes the Korean config, and the loaded values are checked after the variable
			// is gone.
			config.Save();
		}
		finally { Environment.SetEnvironmentVariable("STANDIN_SYSTEM_LANGUAGE", null); }

		Config loaded = new Config();
		// Without the variable a fresh Config defaults to English, so Korean after Load can only
		// come from the saved file.
		Assert.Equal((int)Language.English, loaded.language);
		loaded.Load();
		Assert.Equal((int)Language.Korean, loaded.language);
		Assert.Equal(0.25f, loaded.masterVolume);
		Assert.Equal((int)KeyCode.RightShift, loaded.keyRun);
		Assert.False(loaded.enableBGM);
	}

	[Fact]
	public void PlayerAndAudioSettingsAreApplied()
	{
		Stage.Fresh();
		Global.Create();
		// A frameRates value of 20 is expected to give a target frame rate of 30.
		Global.config.frameRates = 20;
		Global.config.masterVolume = 0.5f;
		Global.config.effectVolume = 1f;
		Global.config.bgmVolume = 1f;
		Global.config.enableBGM = false;
		Global.UpdatePlayerSettings();

		Assert.Equal(30, Application.targetFrameRate);
		// The screen takes the height of the last listed resolution.
		Assert.Equal(Screen.resolutions[Screen.resolutions.Length - 1].height, Screen.height);
		float value;
		Assert.True(Global.soundManager.audioMixer[(int)Sound.MixerType.MT_UI].audioMixer.GetFloat("UIVolume", out value));
		// Master 0.5 with effect volume 1 is expected to set the UI group to -15 dB, while
		// disabled BGM sets the BGM group to MUTE_VOLUME.
		Assert.Equal(-15f, value, 3);
		Global.soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.GetFloat("BGMVolume", out value);
		Assert.Equal(Global.MUTE_VOLUME, value);

		Global.config.enableBGM = true;
		// With BGM enabled, the BGM group returns to -15 dB, while the ambience parameter with a
		// lobby attenuation of 0.5 drops to -22.5 dB.
		Global.lobbyAttenuationAudioValue = 0.5f;
		Global.UpdateAudioSettings();
		Global.soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.GetFloat("AmbienceVolume", out value);
		Assert.Equal(-22.5f, value, 3);
		Global.soundManager.audioMixer[(int)Sound.MixerType.MT_BGM].audioMixer.GetFloat("BGMVolume", out value);
		Assert.Equal(-15f, value, 3);
	}
}
