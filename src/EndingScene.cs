/*
 * Loads the shared game scene and the latest auto-save when the scene starts, then places the
 * player, hides the BlackBoard object and fires either the replay trigger or the ending judgement
 * trigger; sound is stopped on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EndingScene : MonoBehaviour {

	public EventTrigger	_judge_ending_trigger;

	//------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake () {

	}


	//------------------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	void Start () {
		// オープニング開始する
		StartCoroutine ("CoroutineOpenning" );
	}

	void OnDisable () {

		if (Global.soundManager != null) {
			Global.soundManager.StopAll(true);
			Global.soundManager.StopMusic(true);
		}
	}

	//------------------------------------------------------------
	/// <summary>
	/// オープニングを開始する
	/// </summary>
	IEnumerator CoroutineOpenning(){

		// ロードシーケンス
		yield return Global.CreateAsync ();
		// Waits for the base scene load to finish before the save data is loaded into it.
		yield return ResourceLoader.Instance.StartCoroutine (ResourceLoader.Instance.LoadLevelAsync ("SceneGameBase", true));

		SaveAndLoadManager.LoadDelegate cb = new SaveAndLoadManager.LoadDelegate(this.LoadDownCallback);
		SaveAndLoadManager.Load (int.MaxValue, cb); // 最後の自動セーブデータをロード


	}

	void LoadDownCallback(bool isSuccess, params object[] list)
	{
		GameManager.instance.player.transform.position = new Vector3(1,1,56);
		GameManager.isLoadingComplete = true;

		GameObject blackBoardObj = GameObject.Find ("BlackBoard");
		if (blackBoardObj) {
			blackBoardObj.SetActive (false);
		}

		// A pending replay takes priority; the ending judgement fires only when no replay is
		// pending and its trigger is assigned.
		if ( Singleton<ReplayChecker>.Instance.CheckReplay() ) {
			Replay ();
		} else if( _judge_ending_trigger ){
			_judge_ending_trigger.Trigger ();
		}


	}

	void Replay () {
		GameObject.Find (Singleton<ReplayChecker>.Instance.GetReplayTriggerName() ).GetComponent< EventTrigger>().Trigger (); ;
	}
}
