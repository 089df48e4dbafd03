/*
 * Fades an ambience with a ghost's target detection. When SungABehaviour's detection flag changes,
 * the fade direction flips and the fade length becomes half its LimitTime. The trigger overrides
 * only switch updating: entering the tagged volume turns it on, and leaving resets the volume to
 * the minimum. m_IsUpdate gates the UpdateVolume call.
 */
using UnityEngine;

public class GhostSungaAmbience : AmbienceSound {
    public SungABehaviour sungaBehaviour;

    /// <summary>
    /// Starting true means a ghost that isn't detecting on the first frame counts as a change and
    /// starts a fade-in.
    /// </summary>
    private bool m_Detected = true;

    #region AmbienceSound Override
    protected override void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag(m_TriggerTargetTag))
        {
            return;
        }
        m_IsUpdate = true;
    }

    protected override void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag(m_TriggerTargetTag))
        {
            return;
        }
        m_IsUpdate = false;
        if (m_AudioSource.clip != null)
        {
            m_AudioSource.volume = m_MinVolume;
        }
        m_Time = 0;
        m_FadeIn = false;
    }

    protected override void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag(m_TriggerTargetTag))
        {
            return;
        }
        if (!m_IsUpdate)
            m_IsUpdate = true;
    }

    #endregion

    void Update()
    {
        var sungaTarget = sungaBehaviour.IsTargetDetect;
        if(m_Detected != sungaTarget)
        {
            // A LimitTime of 6 gives a 3-second fade. Detection sets m_FadeIn false, and losing
            // detection sets it true.
            m_FadeDuration = sungaBehaviour.LimitTime * 0.5f;
            m_IsUpdate = true;
            if(sungaTarget)
            {
                m_FadeIn = false;
            }
            else
            {
                m_FadeIn = true;
            }
            m_Detected = sungaTarget;
        }

        // While the player is dead this overrides the frame: volume is zero, and m_Detected is
        // reset to true so that a non-detecting ghost registers as a change again.
        if(GameManager.instance != null && GameManager.instance.player != null && GameManager.instance.player.isDead)
        {
            m_Detected = true;
            m_IsUpdate = false;
            m_FadeIn = false;
            m_AudioSource.volume = 0f;
        }

        if(m_IsUpdate)
        {
            UpdateVolume();
        }
    }
}
