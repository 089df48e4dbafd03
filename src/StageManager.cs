/*
 * Controls the start screen. Start resets player info, plays the rain music and fades in.
 * StartNewGame deletes the autosave and, in its callback, sets the first map, stops sounds, plays
 * the start cue, blocks further sound and fades out to SceneGame.
 */
using System.Collections;
using SonyPS4.SaveData;
using UnityEngine;

public class StageManager : SceneManager
{
	public StageInterface UI;
	void Awake()
	{
		Global.Create();
	}
	void Start()
	{
		Global.playerInfo.Reset();
		// Clears the block that StartNewGameCallback sets before leaving this scene.
		Global.soundManager.dontPlayAnySound = false;
		Global.soundManager.PlayMusic("rain", string.Empty);
		StartCoroutine("CoroutineFadeIn");
	}
	public void StartNewGame()
	{
		SaveAndLoadManager.DeleteDelegate deleteCallback = new SaveAndLoadManager.DeleteDelegate(StartNewGameCallback);
		SaveAndLoadManager.DeleteAutoSave(deleteCallback);
	}
	
	/// <summary>
	/// Neither isSuccess nor list is read, so the new game starts the same way whatever the delete
	/// reports.
	/// </summary>
	void StartNewGameCallback(bool isSuccess, params object[] list)
	{
		// LevelLoader reads this mapID to pick the map and cinema scenes.
		Global.playerInfo.currentScene = SceneType.Game;
		Global.playerInfo.mapID = MapType.MainBuilding1;

    	Global.soundManager.StopAll(false);
		Global.soundManager.StopMusic(false);
		Global.soundManager.PlayAudioUI("start_game", string.Empty);
	
		// Set only after the start cue has been played.
		Global.soundManager.dontPlayAnySound = true;
		StartCoroutine("CoroutineFadeOut", "SceneGame");
	}


	IEnumerator CoroutineFadeIn()
	{
		yield return null;
		ScreenFaderBehaviour screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
		if (screenFader == null)
			yield break;
		yield return new WaitForSeconds(1.0f);
		screenFader.FadeIn();
	}
	IEnumerator CoroutineFadeOut(string nextScene)
	{
		yield return null;
		ScreenFaderBehaviour screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
		if (screenFader == null)
			yield break;
		// Unlike the fade-in, this fades out with no one-second wait.
		screenFader.FadeOut(nextScene);
	}
}
