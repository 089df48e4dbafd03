/*
 * Plays the splash sequence. After one frame and one second the logo fades in and then fades out
 * after three seconds. Four seconds later the second image replaces it and fades in, and five
 * seconds after that the fader fades out with SceneLobby as the next scene.
 */
using System.Collections;
using UnityEngine;

public class LoginManager : SceneManager
{
	public LoginManager()
	{
	}
	void Start()
	{
		StartCoroutine("CoroutineShowLogin");
	}
	IEnumerator CoroutineShowLogin()
	{
		yield return null;
		GameObject logo = GameObject.Find("/UI/Image-Logo");
		GameObject image = GameObject.Find("/UI/Image-Image");
		GameObject screenFaderObject = GameObject.Find("/ScreenFader");
		ScreenFaderBehaviour screenFader = screenFaderObject != null ? screenFaderObject.GetComponent<ScreenFaderBehaviour>() : null;
		// If any of the three objects is missing, the whole sequence is skipped.
		if (logo == null || image == null || screenFader == null)
			yield break;
		yield return new WaitForSeconds(1.0f);
		logo.SetActive(true);
		image.SetActive(false);
		screenFader.FadeIn();
		yield return new WaitForSeconds(3.0f);
		screenFader.FadeOut();
		yield return new WaitForSeconds(4.0f);
		logo.SetActive(false);
		image.SetActive(true);
		screenFader.FadeIn();
		yield return new WaitForSeconds(5.0f);
		screenFader.FadeOut("SceneLobby");
	}
}
