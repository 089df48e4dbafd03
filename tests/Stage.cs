/*
 * Test helpers: a fresh world for each test (engine stand-in reset, an empty persistent-data folder,
 * Global's statics cleared as at a new launch) and the start-up screen built as the example builds it.
 */
using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

static class Stage
{
	public static string Fresh()
	{
		Host.Reset();
		Host.RethrowExceptions = true;
		string dir = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH", dir);
		foreach (FieldInfo f in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			if (!f.IsLiteral && !f.IsInitOnly && f.Name != "version")
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Global.lobbyAttenuationAudioValue = 1f;
		// Other statics a new launch starts without: the account's init flag and the save-slot cache.
		typeof(AccountManager).GetField("mInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(WDSlotDataManager).GetField("_slotDataDic", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		return dir;
	}

	static GameObject Blank(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// The first scene's objects, as the engine would load them, with UIStartUpBehaviour on an inactive object until Awake may run.
	public static UIStartUpBehaviour StartUpScreen()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.SetActive(false);
		GameObject screen = Blank("UIStartUp", canvas.transform);
		UIStartUpBehaviour startUp = screen.AddComponent<UIStartUpBehaviour>();
		startUp.fader = Blank("Fader", canvas.transform).AddComponent<Image>();
		startUp.Maze = Blank("Maze", canvas.transform);
		startUp.JoyStickGuide = Blank("JoyStickGuide", canvas.transform);
		startUp.GamMaUI = Blank("GamMaUI", canvas.transform);
		startUp.meshRenderer = Blank("GammaMesh", canvas.transform);
		startUp.wVertualSpeedSlider = Blank("BrightnessSlider", startUp.GamMaUI.transform).AddComponent<WSlider>();
		startUp.ButtonImg = Blank("ButtonIcon", startUp.GamMaUI.transform).AddComponent<Image>();
		startUp.wVertualSpeedSlider.fillRect = Blank("Fill", startUp.wVertualSpeedSlider.transform).AddComponent<Image>().rectTransform;
		startUp.wVertualSpeedSlider.handleRect = Blank("Handle", startUp.wVertualSpeedSlider.transform).AddComponent<Image>().rectTransform;
		startUp.IconImg = new Sprite[3];
		startUp.levels = new GameObject("Main Camera").AddComponent<CC_Levels>();
		new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
		canvas.SetActive(true);
		return startUp;
	}
}
