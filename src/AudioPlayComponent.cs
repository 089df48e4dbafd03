/*
 * Plays a named effect when the object is enabled and stops it when disabled. The coroutine waits
 * for Global to initialize, then retries the play request every frame until it succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioPlayComponent : MonoBehaviour {

	//! プレイムで鳴らしたいサウンド名
	[SerializeField]
	string m_AudioName;

	private bool coroutineUpdate = false;

	/// <summary>
	/// 音を鳴らします
	/// </summary>
	void OnEnable()
	{
		base.StartCoroutine("PlaySoundCoroutine");
		coroutineUpdate = true;
	}

	/// <summary>
	/// 音を再生したオブジェクトの削除を検知して再生中の音を止めます
	/// </summary>
	void OnDisable()
	{
		if (coroutineUpdate)
		{
			base.StopCoroutine("PlaySoundCoroutine");
			coroutineUpdate = false;
		}
		if (!Global.IsInitialized)
			return;
		// The key is the object name plus the instance ID, the same one used to play, so only this
		// instance's sound stops.
		Global.soundManager.Stop(this.gameObject.name + this.GetInstanceID(),true);
	}

	/// <summary>
	/// 再生できるまで毎フレームサウンドのリクエストを発行して
	/// 音を鳴らします
	/// </summary>
	/// <returns>The sound coroutine.</returns>
	private IEnumerator PlaySoundCoroutine()
	{
		while (!Global.IsInitialized)
			yield return null;

		bool play = false;
		while (!play)
		{
			play = Global.soundManager.PlayAudioSFX(m_AudioName,this.gameObject.name + this.GetInstanceID(),this.gameObject.transform.position);
			yield return null;
		}
	}
}
