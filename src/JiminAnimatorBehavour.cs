/*
 * Plays a cough effect on the animated object when the state is entered, then again at random
 * intervals between the min and max delay while the state runs.
 */
using UnityEngine;

public class JiminAnimatorBehavour : StateMachineBehaviour
{
    float m_RandomDelay = 0;
    float m_Time = 0;
    [SerializeField]
    private float m_MinDelay = 2f;
    [SerializeField]
    private float m_MaxDelay = 5f;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        m_RandomDelay = Random.Range( m_MinDelay, m_MaxDelay );

        Global.soundManager.PlayAudioSFX( "SFX_Event_Fire_Cough", string.Empty , animator.gameObject );
    }
    
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // m_Time counts fractions of the current delay, so a delay of 4 reaches 1 after 4 seconds.
        // It isn't reset on entry, so progress carries over.
        m_Time += Time.deltaTime / m_RandomDelay;
        if ( m_Time >= 1 )
        {
            m_RandomDelay = Random.Range(m_MinDelay, m_MaxDelay);
            m_Time = 0;
            Global.soundManager.PlayAudioSFX("SFX_Event_Fire_Cough", string.Empty, animator.gameObject);
        }
    }
}
