/*
 * Mirrors trigger contact with colliders on the Default or MoveCollision layers into the
 * animator's "Collide" bool, once SetAnimator has supplied the animator.
 */
using UnityEngine;

public class SecureGuardCollsionAni : MonoBehaviour {

    Animator animator;
    bool Stay;
    public void Awake()
    {
    }

    public void SetAnimator(Animator a_Animator)
    {
        animator = a_Animator;
    }

    /// <summary>
    /// OnTriggerStay raises Stay, and each physics step consumes it, so "Collide" turns false on
    /// the first step that has no fresh stay report.
    /// </summary>
    public void FixedUpdate()
    { 
        if (Stay)
        {
            if (animator && animator.GetBool("Collide") == false)
            {
                animator.SetBool("Collide", true);
            }
            Stay = false;
        }
        else
        {
            if (animator && animator.GetBool("Collide") == true)
            {
                animator.SetBool("Collide", false);
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
        int otherLayer = other.gameObject.layer;
        if (otherLayer == LayerMask.NameToLayer("Default") || otherLayer == LayerMask.NameToLayer("MoveCollision"))
        {
            Stay = true;
        }
    }
}
