/*
 * Fades in and loops the first audio group from OnInit, then stops the audio when the tagged
 * collider enters. OnInit zeroes the volume only when a fade time is set before calling
 * Play(true).
 */
using UnityEngine;

public class EnviormentLoopEndTrigger : EnviormentAudioTrigger {
	
	[SerializeField]
	private float m_Time;
    private float m_LerpT;

	#region MonoBehaviours
	private void Update () {
		if (EnviormentAudio.IsPlaying && m_LerpT < 1.2f){
			m_Time += Time.deltaTime;
            EnviormentAudioGroup audioGroup = EnviormentAudio.EnviormentAudioGroupList[0];
            if (audioGroup.fadeTime > 0f)
            {
                // m_LerpT runs past 1 up to the 1.2 cutoff while Mathf.Lerp clamps, so volume
                // holds at maxVolume; with fadeTime 2 full volume comes after 2 seconds.
                m_LerpT += Time.deltaTime / audioGroup.fadeTime;
                float t = Mathf.Lerp(0f, audioGroup.maxVolume, m_LerpT);
                audioGroup.audioSourceCache.volume = t;
            }
		}
	}
	#endregion
	
	#region EnviormentAudioTrigger Abstracts
	protected override void OnEnter(){
		EnviormentAudio.Stop();
	}

	protected override void OnExit(){}
	
	public override void OnInit(){
		m_Time = 0f;
        m_LerpT = 0f;
        EnviormentAudioGroup audioGroup = EnviormentAudio.EnviormentAudioGroupList[0];
        if (audioGroup.fadeTime > 0f)
        {
            audioGroup.audioSourceCache.volume = 0f;
        }
        EnviormentAudio.Play(true);
	}
	#endregion
}
