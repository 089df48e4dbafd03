/*
 * Plays every audio group once when the tagged collider enters, each after its own delay, with
 * volumes fading up. OnEnter resets the timer and counters and calls Play(false). Update starts
 * groups whose delay has passed, marks them used, and counts the sources that are silent.
 */
using UnityEngine;

public class EnviormentOneshotTrigger : EnviormentAudioTrigger {
	
	[SerializeField]
	private float m_Time;
    private int m_PlayCnt;

	#region MonoBehaviours
	private void Update () {
		if (EnviormentAudio.IsPlaying){
			m_Time += Time.deltaTime;
			int endAudioCount = 0;
			for(int i = 0; i < EnviormentAudio.EnviormentAudioGroupList.Count; i++){
				EnviormentAudioGroup audioGroup = EnviormentAudio.EnviormentAudioGroupList[i];
				if (!audioGroup.use){
					if (m_Time > audioGroup.delay){
						audioGroup.audioSourceCache.Play();
						audioGroup.use = true;
                        m_PlayCnt++;
					}
				}
                if (audioGroup.use && m_Time - Time.deltaTime - audioGroup.delay < 1.2f * audioGroup.fadeTime)
                {
                    if (audioGroup.fadeTime > 0f)
                    {
                        // Each group fades in from the moment its own delay has passed; the frame it
                        // starts always sets its volume, however long that frame was.
                        float lerpT = (m_Time - audioGroup.delay) / audioGroup.fadeTime;
                        float t = Mathf.Lerp(0f, audioGroup.maxVolume, lerpT);
                        audioGroup.audioSourceCache.volume = t;
                    }
                }
				if(!audioGroup.audioSourceCache.isPlaying){
					++endAudioCount;
				}
			}
			// Groups still waiting for their delay are silent but not counted in m_PlayCnt, so
			// Stop waits until every group has started and finished.
			if(m_PlayCnt == endAudioCount && endAudioCount == EnviormentAudio.EnviormentAudioGroupList.Count){
				EnviormentAudio.Stop();
			}
		}
	}
	#endregion
	
	#region EnviormentAudioTrigger Abstracts
	/// <summary>
	/// Entering again while playing is ignored, so a running sequence isn't restarted.
	/// </summary>
	protected override void OnEnter () {
		if (EnviormentAudio.IsPlaying){
			return;
		}
		m_Time = 0f;
        m_PlayCnt = 0;
		for(int i = 0; i < EnviormentAudio.EnviormentAudioGroupList.Count; i++){
			EnviormentAudioGroup audioGroup = EnviormentAudio.EnviormentAudioGroupList[i];
                if (audioGroup.fadeTime > 0f)
                {
                    audioGroup.audioSourceCache.volume = 0f;
                }
		}
		EnviormentAudio.Play(false);	// 출력
	}

	protected override void OnExit () {}
	
	public override void OnInit(){
		m_Time = 0f;
        m_PlayCnt = 0;
	}
	#endregion
}
