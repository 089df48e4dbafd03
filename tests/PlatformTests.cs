/*
 * J8: the Steam game centre on the Steam stand-in (achievements, counted ones through
 * AchievementCountManager, account id, DLC costumes, store overlay, language) and WDInitBehaviour;
 * J11: VibrationManager on the XInput stand-in, driven by VibrationSimulator's pad menu.
 */
using System;
using System.Collections.Generic;
using StandIn;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;
using Xunit;

/// <summary>
/// Steam and gamepad behaviour checked through the Steamworks and XInputDotNetPure types the game
/// code calls, with Host stepping input and time.
/// </summary>
public class PlatformTests
{
	[Fact]
	public void SteamGameCenterReportsAchievementsAndDlcCostumes()
	{
		Stage.Fresh();
		// StandInReset runs before Global.Create and again in finally, so owned DLC, unlocked
		// achievements and the language variable do not carry over into other facts even when an
		// assert fails.
		SteamAPI.StandInReset();
		Global.Create();
		PluginsGameCenter center = Plugins.GameCenter;
		try
		{
			Assert.Equal(SteamUser.GetSteamID().m_SteamID, center.GetAccountId());
			center.ReportAchivement("ACHIEVEMENT_26", 1);
			Assert.True(center.isAchievementUnlocked("ACHIEVEMENT_26"));

			// A counted achievement unlocks on its third report; the count is kept in AchievementInfo.wdf.
			center.ReportAchivement("ACHIEVEMENT_39", 3);
			center.ReportAchivement("ACHIEVEMENT_39", 3);
			Assert.False(center.isAchievementUnlocked("ACHIEVEMENT_39"));
			Assert.Equal(2, new AchievementCountManager().GetAchieveMentCount("ACHIEVEMENT_39"));
			center.ReportAchivement("ACHIEVEMENT_39", 3);
			Assert.True(center.isAchievementUnlocked("ACHIEVEMENT_39"));

			Assert.False(center.IsPurchasedCostume(106));
			// Owning DLC 687040 makes the purchased list exactly 106; an id with no DLC, 9999,
			// stays unpurchased.
			SteamApps.StandInOwnedDlcs.Add(687040);
			Assert.Equal(new List<int> { 106 }, center.GetPurchasedCostumeIDList());
			Assert.True(center.IsPurchasedCostume(106));
			Assert.False(center.IsPurchasedCostume(9999));

			center.OpenStore();
			Assert.Equal(SteamUtils.GetAppID(), SteamFriends.StandInLastOverlayStore);
			// The language is read when CurrentGameLanguage is called, so setting the variable
			// just before is enough; "koreana" gives Korean.
			Environment.SetEnvironmentVariable("STANDIN_STEAM_LANGUAGE", "koreana");
			Assert.Equal(Language.Korean, center.CurrentGameLanguage());

			UnityEngine.SceneManagement.SceneManager.LoadScene("DownloadAssetbundles");
			Host.Frame();
			// 687050 joins the catalog without being owned, so one of two DLCs is installed, which
			// the test UI shows as "DLC installed 1/2" one frame after WDInitBehaviour is added.
			SteamApps.StandInDlcCatalog.Add(687050);
			SteamStatsAndAchievementsTestUI ui = new GameObject("TestUI").AddComponent<SteamStatsAndAchievementsTestUI>();
			ui.m_Msg = new GameObject("Msg").AddComponent<Text>();
			for (int i = 0; i < ui.m_aText.Length; i++)
				ui.m_aText[i] = new GameObject("Text" + i).AddComponent<Text>();
			new GameObject("Init").AddComponent(Type.GetType("WDInitBehaviour, Assembly-CSharp"));
			Host.Frame();
			Assert.Equal("DLC installed 1/2", ui.m_Msg.text);
			Assert.Contains("687040 available=True installed=True", ui.m_aText[0].text);
		}
		finally
		{
			Environment.SetEnvironmentVariable("STANDIN_STEAM_LANGUAGE", null);
			SteamAPI.StandInReset();
		}
	}

	/// <summary>
	/// A row counts as selected when its child named Text is yellow.
	/// </summary>
	static bool IsYellow(GameObject row) { return row.transform.Find("Text").GetComponent<Text>().color == Color.yellow; }

	// Holds the stick down until the menu reaches the row.
	static void Down(VibrationSimulator simulator, int row)
	{
		// Until is bounded by 600, so a menu that never reaches the row fails the assert instead
		// of hanging; the axis is then released so the cursor stops there.
		Host.SetAxis("JoystickAxis2", 1f);
		Assert.True(Host.Until(() => IsYellow(simulator.menuObject[row]), 600));
		Host.SetAxis("JoystickAxis2", 0f);
	}

	[Fact]
	public void SimulatorPlaysAPatternOnTheConnectedPadUntilItEnds()
	{
		Stage.Fresh();
		Global.Create();
		GamePad.StandInReset();
		GamePad.StandInStates[0] = new GamePadState(true, GamePadButtons.Released, GamePadDPad.Released, new GamePadThumbSticks(), new GamePadTriggers());
		VibrationSimulator simulator = new GameObject("Simulator").AddComponent<VibrationSimulator>();
		simulator.Timer = new GameObject("Timer").AddComponent<Text>();
		simulator.valueText = new Text[7];
		for (int i = 0; i < 7; i++)
			simulator.valueText[i] = new GameObject("Value" + i).AddComponent<Text>();
		simulator.menuObject = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			simulator.menuObject[i] = new GameObject("Row" + i);
			new GameObject("Text").AddComponent<Text>().transform.SetParent(simulator.menuObject[i].transform, false);
		}
		Host.Frame();

		// Left motor +10 twice, both modifiers (rows 2, 3) +10, then down to the total time (row 4) and
		// +0.1 s, then down to start (row 7).
		for (int i = 0; i < 2; i++)
			LobbyTests.Press(KeyCode.JoystickButton5);
		for (int row = 2; row < 4; row++)
		{
			Down(simulator, row);
			LobbyTests.Press(KeyCode.JoystickButton5);
		}
		Down(simulator, 4);
		// One frame of axis 7 adds 0.1 s to the total time; releasing it at once keeps it to a
		// single step.
		Host.SetAxis("JoystickAxis7", 1f);
		Host.Frame();
		Host.SetAxis("JoystickAxis7", 0f);
		Down(simulator, 7);
		Assert.Equal("20", simulator.valueText[0].text);
		Assert.Equal("10", simulator.valueText[2].text);
		Assert.Equal("0.1", simulator.valueText[4].text);

		Host.SetKey(KeyCode.JoystickButton0, true);
		Host.Frame();
		Host.SetKey(KeyCode.JoystickButton0, false);
		Assert.True(VibrationManager.Instance.isPlay);
		// Levels set on a 0 to 255 scale reach the pad divided by 255: 30 on the left and 10 on
		// the right after the settings above, while pad 1 stays at 0.
		Assert.Equal(30f / 255f, GamePad.StandInVibration[0, 0], 3);
		Assert.Equal(10f / 255f, GamePad.StandInVibration[0, 1], 3);
		Assert.Equal(0f, GamePad.StandInVibration[1, 0]);
		// 0.2 s is past the 0.1 s total, so playback has ended and the left motor is back at 0.
		Host.Seconds(0.2f);
		Assert.False(VibrationManager.Instance.isPlay);
		Assert.Equal(0f, GamePad.StandInVibration[0, 0]);
	}

	[Fact]
	public void VibrationByIdPulsesStopsAndFollowsTheOption()
	{
		Stage.Fresh();
		Global.Create();
		GamePad.StandInReset();
		GamePad.StandInStates[0] = new GamePadState(true, GamePadButtons.Released, GamePadDPad.Released, new GamePadThumbSticks(), new GamePadTriggers());
		VibrationManager vibration = VibrationManager.Instance;

		// Pattern 50 (earthquake): 0.5 s on, 0.1 s off, for 2.4 s.
		vibration.StartVibrationByID(50);
		Assert.Equal(160f / 255f, GamePad.StandInVibration[0, 0], 3);
		// 0.55 s falls in the first 0.1 s gap after 0.5 s on; 0.1 s more lands in the second
		// pulse.
		Host.Seconds(0.55f);
		Assert.Equal(0f, GamePad.StandInVibration[0, 0]);
		Host.Seconds(0.1f);
		Assert.Equal(160f / 255f, GamePad.StandInVibration[0, 0], 3);
		// StopVibration ends playback at once and zeroes the right motor too.
		vibration.StopVibration();
		Assert.False(vibration.isPlay);
		Assert.Equal(0f, GamePad.StandInVibration[0, 1]);

		// An unknown id starts nothing; with the pad option off even id 1 does not play and the
		// motor stays at 0.
		vibration.StartVibrationByID(12345);
		Assert.False(vibration.isPlay);
		Global.config.JoyPadVibrationEnable = false;
		vibration.StartVibrationByID(1);
		Assert.False(vibration.isPlay);
		Assert.Equal(0f, GamePad.StandInVibration[0, 0]);
	}
}
