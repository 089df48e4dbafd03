/*
 * Base of an ambience that AmbienceManager plays one at a time. It starts silent; PlayAudio starts
 * its AudioSource and fades the volume up to MaxVolume through the FadeTimeComponent, FadeOutStop
 * fades it down and stops the source, FadeOutAndDestroy also destroys the object when the fade
 * ends, and Destroy stops and destroys it at once. A fade reverses from wherever the volume is.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(FadeTimeComponent))]
public class AmbienceAudio : MonoBehaviour
{
	[SerializeField]
	private float m_MaxVolume = 1.0f;
	
	private AudioSource m_AudioSourceCache;
	private FadeTimeComponent m_FadeTimeComponent;
	private bool m_bUpdate;
	private bool m_DestroyOnFadeOut;
	
	protected virtual void Awake()
	{
		m_AudioSourceCache = GetComponent<AudioSource>();
		m_FadeTimeComponent = GetComponent<FadeTimeComponent>();
		
		// Silent until PlayAudio, even when the source was set to play on awake.
		m_AudioSourceCache.playOnAwake = false;
		m_AudioSourceCache.Stop();
		m_AudioSourceCache.volume = 0.0f;
		m_FadeTimeComponent.Init();
	}
	
	void Update()
	{
		if (!m_bUpdate)
		{
			return;
		}
		
		m_bUpdate = m_FadeTimeComponent.UpdateFadeTime();
		m_AudioSourceCache.volume = Mathf.Lerp(0.0f, m_MaxVolume, m_FadeTimeComponent.LerpTime);
		
		if (!m_FadeTimeComponent.FadeIn && !m_bUpdate)
		{
			if (m_DestroyOnFadeOut)
			{
				Destroy();
			}
			else
			{
				m_AudioSourceCache.Stop();
			}
		}
	}
	
	public void PlayAudio()
	{
		m_DestroyOnFadeOut = false;
		m_FadeTimeComponent.FadeIn = true;
		m_bUpdate = true;
		
		if (!m_AudioSourceCache.isPlaying)
		{
			m_AudioSourceCache.Play();
		}
	}
	
	public void FadeOutStop()
	{
		FadeOut(false);
	}
	
	public void FadeOutAndDestroy()
	{
		FadeOut(true);
	}
	
	/// <summary>
	/// AmbienceManager.ClearAmbienceAudio keeps its reference, which reads null once the object is
	/// gone.
	/// </summary>
	public void Destroy()
	{
		m_bUpdate = false;
		if (m_AudioSourceCache)
		{
			m_AudioSourceCache.Stop();
		}
		UnityEngine.Object.Destroy(gameObject);
	}
	
	private void FadeOut(bool destroy)
	{
		m_DestroyOnFadeOut = destroy;
		m_FadeTimeComponent.FadeIn = false;
		m_bUpdate = true;
	}
}
