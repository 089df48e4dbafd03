/*
 * The lobby scene's controller, a StageManager (Awake creates Global, Start fades the scene in and
 * plays the rain). The lobby pages reach it through their lobby field or LobbyBehaviour.instance:
 * FadeInMainMenu brings the main menu back when a page closes, StartNewGame sets the chosen
 * difficulty and starts a new game as StageManager does, and LanguageChange redraws every label
 * of the lobby after the language changed. CurrentPage is the page shown last (the lobby itself
 * while the main menu is up); a page reads it to know where it was opened from.
 */
using UnityEngine;

public class LobbyBehaviour : StageManager
{
	public static LobbyBehaviour instance;
	public static MonoBehaviour CurrentPage;

	/// <summary> The darkened backdrop the pages fade in behind a detail panel. </summary>
	public WCanvasGroupCrossFader panelBackgroundFader;
	public WCanvasGroupCrossFader mainMenuFader;
	public MenuListGroup mainMenuListGroup;

	void OnEnable()
	{
		instance = this;
		CurrentPage = this;
	}

	void OnDisable()
	{
		if (instance == this)
			instance = null;
	}

	public void FadeInMainMenu()
	{
		CurrentPage = this;

		if (mainMenuFader != null)
			mainMenuFader.FadeIn();

		if (mainMenuListGroup != null)
		{
			mainMenuListGroup.SetInteractive(true);
			mainMenuListGroup.Init();
		}
	}

	public void StartNewGame(LevelofDifficulty level)
	{
		Utils.WDLogger.Log("Lobby: new game, difficulty " + level);
		Global.playerInfo.difficulty = level;
		StartNewGame();
	}

	/// <summary> Called after the language changed (the event is unused and may be null). </summary>
	public void LanguageChange(EventObject e)
	{
		foreach (WText text in GetComponentsInChildren<WText>(true))
			text.StringTranslation();
		foreach (WButton button in GetComponentsInChildren<WButton>(true))
			button.WButtonTranslation();
		foreach (WSlider slider in GetComponentsInChildren<WSlider>(true))
			slider.WSliderTranslation();
		foreach (WSelectButton selectButton in GetComponentsInChildren<WSelectButton>(true))
			selectButton.WSelectButtonTranslation();
		foreach (LeftRightSelectable selectable in GetComponentsInChildren<LeftRightSelectable>(true))
			selectable.UpdateLabel();
	}
}
