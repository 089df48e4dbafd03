/*
 * Starts this zone's ambience while a collider with the target tag is inside its box, and stops it
 * when that collider leaves. AmbienceManager may refuse the request, and m_EnteredTrigger records
 * whether this zone currently holds the ambience.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class AmbienceAudioTrigger : AmbienceAudio
{
	public bool EnteredTrigger
	{
		get { return m_EnteredTrigger; }
	}
	
	public BoxCollider BoxColliderCache
	{
		get { return m_BoxColliderCache; }
	}
	
    [SerializeField]
    protected string m_TriggerTargetTag = "Player";

    private bool m_EnteredTrigger;
    private BoxCollider m_BoxColliderCache;

    protected override void Awake()
    {
        base.Awake();

        m_BoxColliderCache = GetComponent<BoxCollider>();
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag(m_TriggerTargetTag))
            return;

        if (m_EnteredTrigger)
        {
            TriggerStop();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        TriggerPlay(other);
    }

    /// <summary>
    /// Retrying on every physics step lets a refused zone take over later, for example after the
    /// player leaves a smaller zone nested inside it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        TriggerPlay(other);
    }

    private void TriggerPlay(Collider other)
    {
        if (m_EnteredTrigger)
            return;

        if (!other.CompareTag(m_TriggerTargetTag))
            return;

        m_EnteredTrigger = true;

        // Reset on refusal so the next stay callback asks again.
        if (AmbienceManager.PlayAmbience(this) == false)
            m_EnteredTrigger = false;
    }

    public void TriggerStop()
    {
        m_EnteredTrigger = false;
        AmbienceManager.StopAmbience(this);
    }
}
