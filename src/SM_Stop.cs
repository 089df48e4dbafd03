/*
 * Idle state behaviour that fires a random extra idle animation once the state has run for more
 * than 5 seconds, then waits another 5 seconds before the next. Entering the state resets the
 * timer, so each visit begins with a full wait.
 */
using UnityEngine;
using System;

public class SM_Stop : StateMachineBehaviour
{
    /// <summary>
    /// Hashed once so each SetTrigger call avoids a string lookup.
    /// </summary>
    static readonly int ANI_PARAM_IDLE_0 = Animator.StringToHash("Idle0");
    static readonly int ANI_PARAM_IDLE_1 = Animator.StringToHash("Idle1");
    static readonly int ANI_PARAM_IDLE_2 = Animator.StringToHash("Idle2");

    const float SUDDEN_IDLE_ACTION_COOLTIME = 5.0f;
    float m_fSuddenIdlePlayTime;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        m_fSuddenIdlePlayTime = Time.time;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove()
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Time.time - m_fSuddenIdlePlayTime > SUDDEN_IDLE_ACTION_COOLTIME)
        {
            // The int overload of Random.Range excludes its upper bound, so iIndex is 0, 1 or 2
            // with equal chance.
            int iIndex = UnityEngine.Random.Range(0, 3);
            switch (iIndex)
            {
                case 0: animator.SetTrigger( ANI_PARAM_IDLE_0 ); break;
                case 1: animator.SetTrigger( ANI_PARAM_IDLE_1 ); break;
                case 2: animator.SetTrigger( ANI_PARAM_IDLE_2 ); break;
            }
            // Resetting after firing spaces triggers at least 5 seconds apart.
            m_fSuddenIdlePlayTime = Time.time;
        }
    }
}
