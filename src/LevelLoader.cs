/*
 * Loads the scenes for Global.playerInfo.mapID from an object kept alive across scene loads. The
 * coroutine silences audio and clears resources, then loads the map, base and cinema scenes in
 * that order. CompleteLoading removes loadingUI, calls OnLoadingCompleted on every SceneManager
 * and destroys the loader.
 */
using System.Collections;
using SonyPS4.SaveData;
using UnityEngine;

public class LevelLoader : SceneManager
{
	public GameObject loadingUI;
	/// <summary>
	/// When false, the map scene is skipped and loading begins with SceneGameBase.
	/// </summary>
	public bool isLoadingEnvironment = true;
	void Awake()
	{
		Global.Create();
		DontDestroyOnLoad(gameObject);
		if (loadingUI != null) DontDestroyOnLoad(loadingUI);
	}
	void Start()
	{
		// Started by name, so this string must match the coroutine method's name exactly.
		StartCoroutine("CoroutineLoadLevel");
	}
	void CompleteLoading(bool success)
	{
		if (loadingUI != null)
		{
			Destroy(loadingUI);
		}
		// The loader is itself a SceneManager, so it is found here too and runs the base class's
		// empty callback.
		SceneManager[] sceneManagers = FindObjectsOfType<SceneManager>();
		foreach (SceneManager sceneManager in sceneManagers)
		{
			sceneManager.OnLoadingCompleted();
		}

		Destroy(gameObject);
	}
	IEnumerator CoroutineLoadLevel()
	{
		yield return null;
		AmbienceManager.ClearAmbienceAudio();
		// Stays locked for the whole load and is unlocked only just before CompleteLoading.
		AmbienceManager.isLock = true;
		BgmManager.ClearBgm();
		Global.soundManager.StopAllChannel();	

		yield return StartCoroutine(ResourceLoader.Instance.ClearResourcesAsync());

		if (isLoadingEnvironment)
		{
			// An empty name skips the map load; the map load passes false, while the later loads
			// pass true.
			string sceneName = GameHelper.GetMapSceneName(Global.playerInfo.mapID);
			if (!string.IsNullOrEmpty(sceneName))
				yield return ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync(sceneName, false));
		}

		// The Ending map gets no SceneGameBase scene.
		if (Global.playerInfo.mapID != MapType.Ending)
			yield return ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneGameBase", true));

		string cinemaSceneName = GameHelper.GetCinemaSceneName(Global.playerInfo.mapID);
		if (!string.IsNullOrEmpty(cinemaSceneName))
			yield return ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync(cinemaSceneName, true));


		if (GameManager.instance != null)
		{
			GameManager.instance.UI.gameObject.GetComponent<Canvas>().enabled = true;
		}
		AmbienceManager.isLock = false;
		CompleteLoading(true);
	}
}
