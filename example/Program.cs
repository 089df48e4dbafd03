/*
 * The start. Plays the engine's part for the first scene (SceneStartUp): builds the start-up
 * screen's objects in code as blank objects, adds UIStartUpBehaviour and runs frames until the
 * start-up has loaded SceneSchoolBack, printing what happened. On a first launch (no config.dat)
 * it moves the brightness slider and presses Return, as a player would.
 * Saves and settings go to STANDIN_PERSISTENT_DATA_PATH (a fresh folder when it is not set).
 */
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using UnityEngine.UI;

public static class Program
{
	static GameObject Blank(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// The first scene's objects as the engine would load them: UIStartUpBehaviour's fields are set before it wakes.
	public static UIStartUpBehaviour StartUpScreen()
	{
		// The first scene: a canvas holding the fader, the maze backdrop and the brightness panel.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.SetActive(false);
		GameObject screen = Blank("UIStartUp", canvas.transform);
		UIStartUpBehaviour startUp = screen.AddComponent<UIStartUpBehaviour>();
		startUp.fader = Blank("Fader", canvas.transform).AddComponent<Image>();
		startUp.fader.color = Color.black;
		startUp.Maze = Blank("Maze", canvas.transform);
		startUp.JoyStickGuide = Blank("JoyStickGuide", canvas.transform);
		startUp.GamMaUI = Blank("GamMaUI", canvas.transform);
		startUp.meshRenderer = Blank("GammaMesh", canvas.transform);
		startUp.wVertualSpeedSlider = Blank("BrightnessSlider", startUp.GamMaUI.transform).AddComponent<WSlider>();
		startUp.ButtonImg = Blank("ButtonIcon", startUp.GamMaUI.transform).AddComponent<Image>();
		startUp.wVertualSpeedSlider.fillRect = Blank("Fill", startUp.wVertualSpeedSlider.transform).AddComponent<Image>().rectTransform;
		startUp.wVertualSpeedSlider.handleRect = Blank("Handle", startUp.wVertualSpeedSlider.transform).AddComponent<Image>().rectTransform;
		startUp.IconImg = new Sprite[] { Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) };
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		startUp.levels = camera.AddComponent<CC_Levels>();
		new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
		canvas.SetActive(true);
		return startUp;
	}

	static int Main(string[] args)
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH")))
			Environment.SetEnvironmentVariable("STANDIN_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "startup-" + Guid.NewGuid().ToString("N")));
		Host.Echo = Array.IndexOf(args, "-v") >= 0;
		Console.WriteLine("persistent data: " + Application.persistentDataPath);

		UIStartUpBehaviour startUp = StartUpScreen();

		Host.Until(() => Global.IsInitialized, 600);
		Console.WriteLine("Global created: " + Global.IsInitialized + ", language " + (Language)Global.config.language + ", " + Global.stringManager.strings.Count + " strings, " + Global.itemManager.itemInfos.Count + " items");
		Host.Frames(2);
		if (startUp.GamMaUI.activeSelf)
		{
			Console.WriteLine("first launch: brightness screen shown");
			startUp.wVertualSpeedSlider.value = 0.75f;
			Console.WriteLine("slider 0.75 -> config.gamma " + Global.config.gamma + ", CC_Levels.inputGammaL " + startUp.levels.inputGammaL);
			Host.SetKey(KeyCode.Return, true);
			Host.Frame();
			Host.SetKey(KeyCode.Return, false);
			Console.WriteLine("Return pressed: config.dat saved " + File.Exists(Path.Combine(Application.persistentDataPath, "config.dat")));
		}
		else
			Console.WriteLine("config.dat found: brightness screen skipped");

		bool loaded = Host.Until(() => Scenes.GetSceneByName("SceneSchoolBack").isLoaded, 600);
		Console.WriteLine(loaded ? "SceneSchoolBack loaded after " + Time.frameCount + " frames" : "SceneSchoolBack was not loaded");
		return loaded ? 0 : 1;
	}
}
