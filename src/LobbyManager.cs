/*
 * Controls the lobby scene. Start fades the screen in one frame plus one second after the scene
 * starts. StartGame fades out toward SceneGame after the same delay, both through the /ScreenFader
 * object.
 */
using System.Collections;
using UnityEngine;

public class LobbyManager : SceneManager
{
	public LobbyManager()
	{
	}
	void Awake()
	{
		Global.Create();
	}
	void Start()
	{
		StartCoroutine("CoroutineFadeIn");
	}
	public void StartGame()
	{
		StartCoroutine("CoroutineFadeOut", "SceneGame");
	}
	IEnumerator CoroutineFadeIn()
	{
		yield return null;
		ScreenFaderBehaviour screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
		// Ends quietly when the found object has no ScreenFaderBehaviour.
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
		yield return new WaitForSeconds(1.0f);
		// The fader receives the scene name to move on to.
		screenFader.FadeOut(nextScene);
	}
}
