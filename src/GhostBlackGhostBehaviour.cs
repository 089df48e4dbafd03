/*
 * A ghost that rises out of the floor and walks on the navmesh toward a destination, or toward the
 * player when no destination is set. It vanishes when it arrives. CoroutineUpdate handles the
 * rise, waits out cinematics and then drives the walk. CoroutineAttack runs in parallel and kills
 * the player on contact. Disappear stops both coroutines and the agent, fades out the particles,
 * reports to BlackPuzzle and deactivates the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class GhostBlackGhostBehaviour : MonoBehaviour {
    public GhostBlackPuzzleBehaviour BlackPuzzle;

    private NavMeshAgent    navMeshAgent;
    private Animator        animator;
    public Transform        destination;
    public float            attackRange = 0.3f;

    void Awake() {
        navMeshAgent = GetComponent<NavMeshAgent>();
        if (navMeshAgent != null) {
            // The integer Random.Range gives a priority from 0 to 99, spreading avoidance
            // priorities among several ghosts.
            navMeshAgent.avoidancePriority = Random.Range(0, 100);
        }
        animator = GetComponent<Animator>();
    }
    void OnEnable() {
        StartCoroutine("CoroutineUpdate");
        StartCoroutine("CoroutineAttack");
    }

    public void Disappear() {
        StopAllCoroutines();
        navMeshAgent.Stop();
        if (animator != null) {
            animator.SetBool("isWalk", false);
        }

        StartCoroutine("CoroutineDisappear");
    }
    IEnumerator CoroutineUpdate() {
        yield return null;
        // The true argument includes inactive children, so particles hidden here can be re-enabled
        // later.
        ParticleSystem[] effects = GetComponentsInChildren<ParticleSystem>(true);

        foreach(var e in effects)
        {
            e.gameObject.SetActive(false);
        }

        Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Appear", string.Empty, gameObject);
        Vector3 p1 = transform.position - 1.2f * Vector3.up;
        Vector3 p2 = transform.position;
        float time = 0;
        // Time advances at 0.8 per second, so the rise lasts 1.25 s. The ease-out 1 − (1 − t)²
        // covers 75% of the 1.2-unit rise by t = 0.5.
        while ((time += Time.deltaTime * 0.8f) < 1) {
            transform.position = Vector3.Lerp(p1, p2, (1 - GameHelper.Pow2(1 - time)));

            foreach(var e in effects)
            {
                // A particle child switches on once its own height passes the ghost's final
                // height.
                if(e.transform.position.y > p2.y)
                    e.gameObject.SetActive(true);
            }
            yield return null;
        }
        transform.position = p2;
        foreach (var e in effects)
        {
            e.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        while (GameManager.instance.isCinemaPlaying) {
            yield return null;
        }
        // Including the instance ID in the key lets each ghost's footstep loop be stopped on its
        // own in CoroutineDisappear.
        Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Footstep", "SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), gameObject);
        while (true) {
            // Re-targets every frame unless a path is still being computed, so a player target is
            // followed as it moves.
            if (!navMeshAgent.pathPending) {
                navMeshAgent.SetDestination(destination != null ? destination.position : GameManager.instance.player.transform.position);
            }
            // Arrival needs an existing path; before the first path is ready, remainingDistance is
            // not used.
            bool isArrived = navMeshAgent.hasPath && navMeshAgent.remainingDistance < navMeshAgent.stoppingDistance;
            if (isArrived) {
                Disappear();
                break;
            }
            if (animator != null) {
                animator.SetBool("isWalk", true);
            }
            yield return null;
        }
    }
    IEnumerator CoroutineAttack() {
        yield return new WaitForSeconds(0.2f);
        while (true) {
            if (!GameManager.instance.player.isDead) {
                // Checked every frame while the player is alive, so contact within attackRange
                // kills at once.
                if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < attackRange * attackRange) {
                    GameManager.instance.player.TakeDamage(99999.0f, Vector3.zero);
                    Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// Stopping the particles lets existing ones fade out during the final second before the puzzle
    /// is notified and the object is disabled.
    /// </summary>
    IEnumerator CoroutineDisappear() {
        yield return new WaitForSeconds(1.0f);
        Global.soundManager.Stop("SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), true);
        Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_venish", string.Empty, gameObject);
        ParticleSystem[] effects = GetComponentsInChildren<ParticleSystem>(true);
        foreach (var e in effects) {
            e.Stop();
        }
        yield return new WaitForSeconds(1.0f);
        BlackPuzzle.GhostBlackDestoryed(this);
        gameObject.SetActive(false);
    }
}
