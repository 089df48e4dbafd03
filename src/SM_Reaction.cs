/*
 * Same facing handling as SM_Attack, for a reaction state: cancel direction restore on entry, look
 * at the player on each update, and restore direction on exit.
 */
using UnityEngine;

public class SM_Reaction : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Sent with the default RequireReceiver option, unlike the enter and exit messages.
        animator.SendMessageUpwards("LookPlayer");
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SendMessageUpwards("CancelRestoreDirection", SendMessageOptions.DontRequireReceiver);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SendMessageUpwards("RestoreDirection", SendMessageOptions.DontRequireReceiver);
    }
}
