/*
 * Turns a box trigger volume into enter and exit events for subclasses. Unity's trigger callbacks
 * are filtered by the configured tag and by one entered flag, so OnEnter and OnExit each run once
 * per stay. Awake caches the required BoxCollider. Disabling clears the flag, so a collider still
 * inside after re-enabling fires OnEnter again. EnviormentAudioGroup holds the per-output settings
 * and the cached AudioSource that subclasses fade.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnviormentAudioGroup{
	public EnviormentAudioOutput audioOutput;	// 어디로 출력할것인가
	public float fadeTime;
	public bool use;
	public float delay;	// 사운드 지연 재생 시간
	public float maxVolume;	// 최대 볼륨 출력
	public List<AudioClip> audioClipList;	// 플레이할 오디오 클립 리스트
	public AudioSource audioSourceCache;	// 오디오 소스 캐시
}

[RequireComponent(typeof(BoxCollider))]	//박스 콜라이더 강제화
public abstract class EnviormentAudioTrigger : MonoBehaviour {
	
	[SerializeField]	// 인스펙터에서 수정하겠다
	private EnviormentAudio m_EnviormentAudio;
	#region EnviormentAudio
	public EnviormentAudio EnviormentAudio{
		get{ return m_EnviormentAudio; }
		set{ m_EnviormentAudio = value; }
	}
	#endregion
	private BoxCollider m_BoxColliderCache;
	#region Cache Box Collider
	public BoxCollider BoxColliderCache{
		get{ return m_BoxColliderCache; }
		set{ m_BoxColliderCache = value; }
	}
	#endregion
	private bool m_EnteredTrigger;
	#region EnteredTrigger
	protected bool EnteredTrigger{
		get{ return m_EnteredTrigger; }
		set{ m_EnteredTrigger = value; }
	}
	#endregion
	public abstract void OnInit ();	// 초기화
	protected abstract void OnEnter();
	protected abstract void OnExit();
	#region MonoBehaviours
	private void Awake(){
		m_BoxColliderCache = GetComponent<BoxCollider>();
	}

	private void OnDisable(){
		m_EnteredTrigger = false;
	}

	private void OnTriggerEnter(Collider other){
		if (m_EnteredTrigger){
			return;
		}
		if (!other.CompareTag(m_TriggerTargetTag)){
			return;
		}
		m_EnteredTrigger = true;
		OnEnter();
	}

	private void OnTriggerExit(Collider other){
		if (!m_EnteredTrigger){
			return;
		}
		if (!other.CompareTag(m_TriggerTargetTag)){
			return;
		}
		m_EnteredTrigger = false;
		OnExit();
	}

	/// <summary>
	/// Stay repeats the enter path, so a collider already inside when the flag was cleared (for
	/// example by OnDisable) still fires OnEnter on the next physics step.
	/// </summary>
	private void OnTriggerStay(Collider other){
		if (m_EnteredTrigger){
			return;
		}
		if (!other.CompareTag(m_TriggerTargetTag)){
			return;
		}
		m_EnteredTrigger = true;
		OnEnter();
	}
	#endregion
	
	[SerializeField]
	protected string m_TriggerTargetTag = "Player";
}
