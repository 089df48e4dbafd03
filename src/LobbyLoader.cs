/*
 * Works like LevelLoader but for the lobby: a persistent object silences audio, clears resources
 * and loads SceneMainLobby. It then destroys itself without notifying other scene managers.
 */
using System.Collections;
using UnityEngine;

public class LobbyLoader : SceneManager
{
	public LobbyLoader()
	{
	}
	void Awake()
	{
		Global.Create();
		DontDestroyOnLoad(gameObject);
	}
	void Start()
	{
		// Started by name, so the string must match the coroutine method's name.
		StartCoroutine("CoroutineLobbyLevel");
	}
	void CompleteLoading(bool success)
	{
		Destroy(gameObject);
	}

	IEnumerator CoroutineLobbyLevel()
	{
		yield return null;

		AmbienceManager.ClearAmbienceAudio();
		AmbienceManager.isLock = true;
		BgmManager.ClearBgm();
		Global.soundManager.StopAllChannel();

		yield return StartCoroutine(ResourceLoader.Instance.ClearResourcesAsync());

		// Unlike LevelLoader, this load runs on the loader's own coroutine rather than on
		// ResourceLoader's.
		yield return StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneMainLobby", false));

		if (GameManager.instance != null)
		{
			GameManager.instance.UI.gameObject.GetComponent<Canvas>().enabled = true;
		}
		AmbienceManager.isLock = false;

		VibrationManager.Instance.SetColorLightBar(0, 0, 255);

		CompleteLoading(true);
	}
}
