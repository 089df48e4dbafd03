/*
 * Environment sounds played by a trigger zone. EnviormentAudio gives each EnviormentAudioGroup an
 * AudioSource on this object (2D or 3D by its audioOutput, routed to the sound manager's matching
 * mixer group), hands itself to its EnviormentAudioTrigger and calls the trigger's OnInit in Start.
 * Play(true) starts every group looping after its delay; Play(false) arms the groups with a clip
 * each and leaves starting them to the trigger. Stop silences every group. The enums name the
 * trigger kinds and the outputs.
 */
using UnityEngine;
using System.Collections.Generic;

public enum EnviormentAudioType
{
    OneShot,
    LoopEnd
}

public enum EnviormentAudioOutput
{
    TwoD,
    ThreeD
}

public class EnviormentAudio : MonoBehaviour
{
	public bool IsPlaying
	{
		get { return m_IsPlaying; }
	}
	
	public List<EnviormentAudioGroup> EnviormentAudioGroupList
	{
		get { return m_EnviormentAudioGroupList; }
	}
	
	/// <summary>
	/// The trigger zone; when empty, the trigger on this object.
	/// </summary>
	[SerializeField]
	private EnviormentAudioTrigger m_Trigger;
	
	[SerializeField]
	private List<EnviormentAudioGroup> m_EnviormentAudioGroupList = new List<EnviormentAudioGroup>();
	
	private bool m_IsPlaying;
	
	void Awake()
	{
		for (int i = 0; i < m_EnviormentAudioGroupList.Count; i++)
		{
			EnviormentAudioGroup audioGroup = m_EnviormentAudioGroupList[i];
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.volume = audioGroup.maxVolume;
			source.spatialBlend = (audioGroup.audioOutput == EnviormentAudioOutput.ThreeD) ? 1.0f : 0.0f;
			
			Sound.MixerType mixerType = (audioGroup.audioOutput == EnviormentAudioOutput.ThreeD) ? Sound.MixerType.MT_INGAME : Sound.MixerType.MT_BYPASS;
			if (Global.soundManager != null && Global.soundManager.audioMixer[(int)mixerType] != null)
			{
				source.outputAudioMixerGroup = Global.soundManager.audioMixer[(int)mixerType];
			}
			audioGroup.audioSourceCache = source;
		}
		
		if (m_Trigger == null)
		{
			m_Trigger = GetComponent<EnviormentAudioTrigger>();
		}
		if (m_Trigger != null)
		{
			m_Trigger.EnviormentAudio = this;
		}
		else
		{
			Utils.WDLogger.LogWarning("EnviormentAudio : no trigger - " + gameObject.name);
		}
	}
	
	void Start()
	{
		if (m_Trigger != null)
		{
			m_Trigger.OnInit();
		}
	}
	
	/// <param name="loop">true starts every group now, looping, each after its delay. false only
	/// arms the groups (clip chosen, use cleared); the trigger starts each one after its delay.</param>
	public void Play(bool loop)
	{
		m_IsPlaying = true;
		for (int i = 0; i < m_EnviormentAudioGroupList.Count; i++)
		{
			EnviormentAudioGroup audioGroup = m_EnviormentAudioGroupList[i];
			AudioSource source = audioGroup.audioSourceCache;
			source.Stop();
			source.clip = PickClip(audioGroup);
			source.loop = loop;
			
			if (loop)
			{
				source.PlayDelayed(audioGroup.delay);
				audioGroup.use = true;
			}
			else
			{
				audioGroup.use = false;
			}
		}
	}
	
	public void Stop()
	{
		m_IsPlaying = false;
		for (int i = 0; i < m_EnviormentAudioGroupList.Count; i++)
		{
			AudioSource source = m_EnviormentAudioGroupList[i].audioSourceCache;
			if (source != null)
			{
				source.Stop();
			}
		}
	}
	
	/// <summary>
	/// One clip of the group's list at random, empty entries skipped; null when it has none.
	/// </summary>
	private static AudioClip PickClip(EnviormentAudioGroup audioGroup)
	{
		if (audioGroup.audioClipList == null)
		{
			return null;
		}
		
		List<AudioClip> clips = audioGroup.audioClipList.FindAll(clip => clip != null);
		return (clips.Count > 0) ? clips[Random.Range(0, clips.Count)] : null;
	}
}
