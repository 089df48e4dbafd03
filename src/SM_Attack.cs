/*
 * Animator behaviour for an attack state. On entry it cancels any direction restore, on each
 * update it keeps the companion facing the player, and on exit it starts the restore again. All
 * three are sent by method name up the hierarchy, reaching CompanionWait or other companions on a
 * parent object.
 */
using UnityEngine;

public class SM_Attack : StateMachineBehaviour
{
    class ActionStateEvent
    {
        public enum EventType
        {
            ET_ATTACK,
        };

        public ActionStateEvent()
        {
        }

        public ActionStateEvent(EventType eType, float fTime)
        {
            m_eType = eType;
            m_EventTime = fTime;
        }

        public EventType m_eType;
        public float m_EventTime;
    }

    private const float EVENT_ATTACK = 2.0f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SendMessageUpwards("CancelRestoreDirection", SendMessageOptions.DontRequireReceiver);
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove()
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Unlike the enter and exit messages, this one uses the default RequireReceiver option, so
        // Unity reports an error if no object up the hierarchy has LookPlayer.
        animator.SendMessageUpwards("LookPlayer");
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SendMessageUpwards("RestoreDirection", SendMessageOptions.DontRequireReceiver);
    }
}
