/*
 * Runs the night-school intro. Start fills four captions with translated strings and launches a
 * coroutine that loads the base game scene, marks the intro map, turns on culling for both cinema
 * cameras, places the player, fires the intro trigger, shows the UI canvas and hides the
 * blackboard. Disabling the component turns culling off again and silences all sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SchoolNightScene : MonoBehaviour
{
	public EventTrigger _intro_trigger;

	public Text[] _local_texts;

	void Awake()
	{
	}

	void Start()
	{
		// The coroutine runs until its first yield and then pauses, so the captions below are
		// still set in this same frame.
		StartCoroutine("CoroutineIntro");

		//로컬라이징
		_local_texts[0].text = Global.stringManager.GetString("UI_CINEMA_INTRO_TEXT_01");
		// _local_texts must hold at least four elements, or these assignments throw.
		_local_texts[1].text = Global.stringManager.GetString("UI_CINEMA_INTRO_TEXT_02");
		_local_texts[2].text = Global.stringManager.GetString("UI_CINEMA_INTRO_TEXT_03");
		_local_texts[3].text = Global.stringManager.GetString("UI_CINEMA_INTRO_TEXT_04");
	}

	void SetActiveuseOcclusionCulling(bool a_Active)
	{
		// Each camera is checked on its own, so if one is missing the other is still set.
		if(GameManager.instance && GameManager.instance.cinemaCamera1)
		{
			GameManager.instance.cinemaCamera1.useOcclusionCulling = a_Active;
		}
		
		if(GameManager.instance && GameManager.instance.cinemaCamera2)
		{
			GameManager.instance.cinemaCamera2.useOcclusionCulling = a_Active;
		}
	}
	
	void OnDisable()
	{
		SetActiveuseOcclusionCulling ( false );

		if (Global.soundManager != null )
		{
			Global.soundManager.dontPlayAnySound = true;
			Global.soundManager.StopAll ( true );
			Global.soundManager.StopMusic( true );
		}
	}
	
	private IEnumerator CoroutineIntro()
	{
		yield return Global.CreateAsync ();
		
		// Everything after this line waits until the scene load coroutine has finished.
		yield return ResourceLoader.Instance.StartCoroutine( ResourceLoader.Instance.LoadLevelAsync ( "SceneGameBase" , true ) );
		
		Global.playerInfo.currentScene = SceneType.Game;
		Global.playerInfo.mapID = MapType.Intro;
		
		SetActiveuseOcclusionCulling ( true );

		GameManager.instance.player.transform.position = new Vector3(0.0f, 0.0f, 69.2f);
		
		GameManager.isLoadingComplete = true;

		_intro_trigger.Trigger();

		GameManager.instance.UI.gameObject.GetComponent<Canvas>().enabled = true;

		// GameObject.Find only returns active objects, so a blackboard that is already hidden is
		// left as it is.
		GameObject blackboard = GameObject.Find("BlackBoard");
		if( blackboard != null )
		{
			blackboard.SetActive(false);
		}
	}

}
