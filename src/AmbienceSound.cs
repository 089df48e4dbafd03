/*
 * Loops an ambience clip inside a trigger box and fades its volume between m_MinVolume and
 * m_MaxVolume. Start waits until GetAmbienceAudioClip gives a clip (subclasses may load it late)
 * and then plays it at the minimum. Entering with the target tag fades in, leaving fades out.
 * m_Time is the fade position from 0 (minimum) to m_FadeDuration (maximum), so a reversed fade
 * goes back from where it is; UpdateVolume steps it while m_IsUpdate is set and clears the flag
 * at either end.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class AmbienceSound : MonoBehaviour
{
	[SerializeField]
	protected string m_TriggerTargetTag = "Player";
	
	[SerializeField]
	protected float m_MinVolume = 0.0f;
	
	[SerializeField]
	protected float m_MaxVolume = 1.0f;
	
	[SerializeField]
	protected float m_FadeDuration = 2.0f;
	
	protected AudioSource m_AudioSource;
	protected bool m_IsUpdate;
	protected bool m_FadeIn;
	protected float m_Time;
	
	protected virtual void Awake()
	{
		m_AudioSource = GetComponent<AudioSource>();
	}
	
	IEnumerator Start()
	{
		AudioClip clip = GetAmbienceAudioClip();
		while (clip == null)
		{
			yield return null;
			clip = GetAmbienceAudioClip();
		}
		
		m_AudioSource.clip = clip;
		m_AudioSource.loop = true;
		m_AudioSource.volume = GetVolume();
		if (!m_AudioSource.isPlaying)
		{
			m_AudioSource.Play();
		}
	}
	
	void Update()
	{
		if (m_IsUpdate)
		{
			UpdateVolume();
		}
	}
	
	protected virtual void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag(m_TriggerTargetTag))
		{
			return;
		}
		m_FadeIn = true;
		m_IsUpdate = true;
	}
	
	protected virtual void OnTriggerExit(Collider other)
	{
		if (!other.CompareTag(m_TriggerTargetTag))
		{
			return;
		}
		m_FadeIn = false;
		m_IsUpdate = true;
	}
	
	protected virtual void OnTriggerStay(Collider other)
	{
		if (!other.CompareTag(m_TriggerTargetTag))
		{
			return;
		}
		if (!m_FadeIn)
		{
			m_FadeIn = true;
			m_IsUpdate = true;
		}
	}
	
	/// <summary>
	/// The clip set on the AudioSource; subclasses return null until theirs is ready.
	/// </summary>
	protected virtual AudioClip GetAmbienceAudioClip()
	{
		return m_AudioSource.clip;
	}
	
	/// <summary>
	/// Moves m_Time one frame toward the end m_FadeIn names and sets the volume from it. Waits
	/// while no clip is loaded.
	/// </summary>
	protected void UpdateVolume()
	{
		if (m_AudioSource.clip == null)
		{
			return;
		}
		
		float duration = Mathf.Max(m_FadeDuration, 0.0f);
		m_Time = Mathf.Clamp(m_Time + (m_FadeIn ? Time.deltaTime : -Time.deltaTime), 0.0f, duration);
		m_AudioSource.volume = GetVolume();
		
		if (m_FadeIn ? m_Time >= duration : m_Time <= 0.0f)
		{
			m_IsUpdate = false;
		}
	}
	
	private float GetVolume()
	{
		float t = (m_FadeDuration > 0.0f) ? m_Time / m_FadeDuration : (m_FadeIn ? 1.0f : 0.0f);
		return Mathf.Lerp(m_MinVolume, m_MaxVolume, t);
	}
}
