/*
 * Plays the opening cinematic. Awake creates the global services, then Start waits on a coroutine
 * that loads SceneGameBase, switches the active scene, places the player, enables the main camera,
 * triggers the cinema and shows the UI canvas. Only after that coroutine finishes are the six
 * prologue labels filled from localized strings. On disable it turns off occlusion culling on the
 * cinema cameras and silences all sound and music.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OpenningScene : MonoBehaviour
{
    public EventTrigger _openning_trigger;
	public Text[] _local_texts;

    void Awake()
    {
        Global.Create();
    }

    IEnumerator Start()
    {
        // _local_texts must hold at least six entries; with fewer, an IndexOutOfRangeException is
        // thrown after the cinema has already started.
        yield return StartCoroutine("CoroutineOpenning");
		_local_texts[0].text = Global.stringManager.GetString("UI_CINEMA_PROLOGUE_TEXT_01");
		_local_texts[1].text = Global.stringManager.GetString("UI_CINEMA_PROLOGUE_TEXT_02");
		_local_texts[2].text = Global.stringManager.GetString("UI_CINEMA_PROLOGUE_TEXT_03");
		_local_texts[3].text = Global.stringManager.GetString("UI_CINEMA_PROLOGUE_TEXT_04");
		_local_texts[4].text = Global.stringManager.GetString("UI_CINEMA_PROLOGUE_TEXT_05");
		_local_texts[5].text = Global.stringManager.GetString("UI_CINEMA_PROLOGUE_TEXT_06");
    }

    void OnDisable()
    {
        SetActiveuseOcclusionCulling(false);
        if (Global.soundManager != null) {
            Global.soundManager.dontPlayAnySound = true;
            Global.soundManager.StopAll(true);
			Global.soundManager.StopMusic(true);
        }
    }

    void SetActiveuseOcclusionCulling(bool a_Active)
    {
        // Each camera is checked separately, so a missing one does not stop the other from being
        // set.
        if (GameManager.instance && GameManager.instance.cinemaCamera1) {
            GameManager.instance.cinemaCamera1.useOcclusionCulling = a_Active;
        }
        if (GameManager.instance && GameManager.instance.cinemaCamera2) {
            GameManager.instance.cinemaCamera2.useOcclusionCulling = a_Active;
        }
    }

    void changeActiveScene()
    {
        Scene battle_back_scn = UnityEngine.SceneManagement.SceneManager.GetSceneByName("SceneSchoolBack");
        Scene canvas_scn = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        // The current active scene is unloaded and SceneSchoolBack is made active, unless the
        // active scene is invalid or is already SceneSchoolBack.
        if (canvas_scn.IsValid() && !battle_back_scn.name.Equals(canvas_scn.name)) {
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(canvas_scn.buildIndex);
            UnityEngine.SceneManagement.SceneManager.SetActiveScene(battle_back_scn);
        }
    }

    IEnumerator CoroutineOpenning()
    {
        Global.playerInfo.currentScene = SceneType.Game;
        Global.playerInfo.mapID = MapType.Openning;
        yield return ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneGameBase", true));
        changeActiveScene();

        SetActiveuseOcclusionCulling(true);
        // PhysicsObjectBehaviour checks this flag before it plays any collision sound.
        GameManager.isLoadingComplete = true;
        GameManager.instance.player.transform.position = new Vector3(0.0f, 2.0f, 0.0f);
        GameManager.instance.mainCamera.enabled = true;

        // play cinema
        _openning_trigger.Trigger();

        GameObject blackboard = GameObject.Find("BlackBoard");
        if (blackboard) {
            blackboard.SetActive(false);
        }

        GameManager.instance.UI.gameObject.GetComponent<Canvas>().enabled = true;
    }
}
