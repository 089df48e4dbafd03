/*
 * Plays one background track on its AudioSource, optionally fading the volume between zero and
 * MaxVolume through the FadeTimeComponent. While playing, the track registers itself with
 * BgmManager: eBT_PLAYING tracks take the single current slot, and other types join the name-keyed
 * stack. Stop either fades out, with Update destroying the object when the fade ends, or destroys
 * it at once. Destroy returns the clip to the sound manager's pool and unregisters the track.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(FadeTimeComponent))]
public class BGMAudio : MonoBehaviour
{
    public AudioSource AudioSourceCache
    {
        get
        {
            return m_AudioSourceCache;
        }
    }

    public float MaxVolume //声音大小
    {
        get
        {
            return m_MaxVolume;
        }
        set
        {
            m_MaxVolume = value;
        }
    }

    public FadeTimeComponent FadeTimeComponent
    {
        get
        {
            return m_FadeTimeComponent; 
        }
    }

    public eBgmType BgmType
    {
        get
        {
            return m_BgmType;
        }
        set
        {
            m_BgmType = value;
        }
    }

    public bool UseFade //是否使用渐变效果
    {
        get
        {
            return m_UseFade; 
        }
        set
        {
            m_UseFade = value;
        }
    }

    [SerializeField]
    private eBgmType m_BgmType;

    [SerializeField]
    private bool m_UseFade;

    [SerializeField]
    private float m_MaxVolume = 1.0f;

    private AudioSource m_AudioSourceCache;
    private bool m_bUpdate = false;
    private FadeTimeComponent m_FadeTimeComponent;
    void OnDisable()
    {
        if (m_AudioSourceCache)
        {
            m_AudioSourceCache.Stop();
            if (m_AudioSourceCache.clip)
            {
                m_AudioSourceCache.clip.UnloadAudioData();
                m_AudioSourceCache.clip = null;
            }
        }
    }
    protected virtual void Awake()
    {
        m_FadeTimeComponent = GetComponent<FadeTimeComponent>();
        m_AudioSourceCache = GetComponent<AudioSource>();

        // Start silent so nothing is heard before Play sets a fade or the full volume.
        m_AudioSourceCache.volume = 0.0f;
    }

    protected virtual void Update()
    {
        if (m_bUpdate)
        {
            // UpdateFadeTime reports whether the fade is still running. The volume follows
            // LerpTime between 0 and MaxVolume, and a finished fade-out destroys the object.
            m_bUpdate = FadeTimeComponent.UpdateFadeTime();

            m_AudioSourceCache.volume = Mathf.Lerp(0.0f, MaxVolume, FadeTimeComponent.LerpTime);

            if (!FadeTimeComponent.FadeIn && !m_bUpdate)
            {
                Destroy();
            }
        }
        else
        {
            // Non-looping clips start their fade-out early so it ends with the clip: a 60 s clip
            // with FadeTime 2 calls Stop at 58 s.
            if (!m_AudioSourceCache.loop && m_AudioSourceCache.isPlaying 
                && m_AudioSourceCache.time >= (m_AudioSourceCache.clip.length - FadeTimeComponent.FadeTime))
            {
                Stop();
            }
        }
    }
    public void RePlay()
    {
        m_AudioSourceCache.Play();
        Play();
    }
    //播放
    public void Play()
    {
        if (m_UseFade)
        {
            m_bUpdate = true;
            FadeTimeComponent.LerpTime = 0.0f;
            FadeTimeComponent.FadeIn = true;
        }
        else
        {
            m_bUpdate = false;
            m_AudioSourceCache.volume = MaxVolume;
            // LerpTime 1 makes a later fade-out begin from full volume rather than from silence.
            FadeTimeComponent.LerpTime = 1.0f;
        }

        if (m_BgmType != eBgmType.Repalce)
        {
            BgmManager.AddStackBgm(this);
        }
        else
        {
            BgmManager.SetPlayBgm(this);
        }

        m_AudioSourceCache.Play();
    }

    //停止
    public void Stop()
    {
        if (m_UseFade)
        {
            m_bUpdate = true;
            // LerpTime is not reset here, unlike in Play.
            FadeTimeComponent.FadeIn = false;
        }
        else
        {
            m_bUpdate = false;
            Destroy();
        }
    }

    //消除
    public void Destroy()
    {
        if (m_AudioSourceCache)
        {
            m_AudioSourceCache.Stop();
            if (m_AudioSourceCache.clip)
            {
                // Hands the clip back to the pool by name instead of unloading it, then
                // unregisters so the manager no longer points at this object.
                Global.soundManager.AudioClipPool.ReleaseAudioClip(m_AudioSourceCache.clip.name);
                m_AudioSourceCache.clip = null;
            }
        }

        if (m_BgmType != eBgmType.Repalce)
        {
            BgmManager.RemovePlayStackBgm(this);
        }
        else
        {
            BgmManager.SetPlayBgm(null);
        }
        
        UnityEngine.Object.Destroy(gameObject);
    }
}
