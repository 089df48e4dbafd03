/*
 * On entering its animator state, this sets changeMaterial as the shared material of the first
 * child Renderer, if a material is assigned.
 */
using UnityEngine;

public class GhostBookGirlReactionSM : StateMachineBehaviour
{
    public Material changeMaterial;
	
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if ( changeMaterial == null ) {
			return;
		}
		
		Renderer renderer = animator.gameObject.GetComponentInChildren<Renderer>();
		
		if ( renderer != null ) {
			renderer.sharedMaterial = changeMaterial;
		}
    }
}
