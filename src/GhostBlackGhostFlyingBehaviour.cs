/*
 * A flying variant of the black ghost. It rises from below like the walking one, then flies
 * straight at the player in 3D without a navmesh. On reaching attackRange it kills the player if
 * still alive, then disappears. Particle systems are cached in Awake and hidden in OnEnable, so
 * each re-enable replays the full appearance. There is no puzzle callback; the object simply
 * deactivates itself 1 s after Disappear.
 */
using System.Collections;
using UnityEngine;

public class GhostBlackGhostFlyingBehaviour : MonoBehaviour {
    private Animator            animator;
    private ParticleSystem[]    effects;
    public float        moveSpeed = 1.0f;
    public float        attackRange = 0.5f;

    void Awake() {
        animator = GetComponent<Animator>();
        effects = GetComponentsInChildren<ParticleSystem>(true);
    }
    void OnEnable() {
        Vector3 diff = GameManager.instance.player.transform.position - transform.position;
        // Faces the player on the XZ plane before the first frame, so the rise starts already
        // turned toward the player.
        transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);
        for(int i = 0; i < effects.Length; i++) {
            effects[i].gameObject.SetActive(false);
        }
        StartCoroutine("CoroutineUpdate");
    }
    IEnumerator CoroutineUpdate() {
        yield return null;

        Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Appear", string.Empty, gameObject);
        Vector3 p1 = transform.position - 1.2f * Vector3.up;
        Vector3 p2 = transform.position;
        float time = 0;
        // Same rise as the walking ghost: 1.25 s, with an ease-out over 1.2 units.
        while ((time += Time.deltaTime * 0.8f) < 1) {
            transform.position = Vector3.Lerp(p1, p2, (1 - GameHelper.Pow2(1 - time)));

            for (int i = 0; i < effects.Length; i++) {
                if (effects[i].transform.position.y > p2.y)
                    effects[i].gameObject.SetActive(true);
            }
            yield return null;
        }
        transform.position = p2;
        for (int i = 0; i < effects.Length; i++) {
            effects[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);

        Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Footstep", "SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), gameObject);
        while (true) {
            Vector3 diff = GameManager.instance.player.transform.position - transform.position;
            // Moves along the full 3D direction, so height differences are closed as well. At
            // moveSpeed 1 and 60 fps that is about 0.017 units per frame.
            transform.position = transform.position + diff.normalized * moveSpeed * Time.deltaTime;
            transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);
            // Reaching range ends the chase whether or not the player was already dead; the hit is
            // dealt only once.
            if (diff.sqrMagnitude < attackRange * attackRange) {
                if (!GameManager.instance.player.isDead) {
                    GameManager.instance.player.TakeDamage(99999.0f, Vector3.zero);
                    Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
                }
                break;
            }
            if (animator != null) {
                animator.SetBool("isWalk", true);
            }
            yield return null;
        }
        Disappear();
    }

    /// <summary>
    /// Unlike the walking ghost, the footstep loop stops and the vanish sound plays immediately,
    /// not after a delay.
    /// </summary>
    public void Disappear() {
        StopAllCoroutines();
        Global.soundManager.Stop("SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), true);
        Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_venish", string.Empty, gameObject);
        if (animator != null) {
            animator.SetBool("isWalk", false);
        }

        StartCoroutine("CoroutineDisappear");
    }
    IEnumerator CoroutineDisappear() {
        yield return null;
        // Stopped particles finish on their own during the one-second wait before deactivation.
        for (int i = 0; i < effects.Length; i++) {
            effects[i].Stop();
        }
        yield return new WaitForSeconds(1.0f);
        gameObject.SetActive(false);
    }
}
