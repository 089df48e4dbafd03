/*
 * A floating projectile that drifts around its spawn point and periodically homes in on the
 * player. A charge timer fills only while the player's root node is within maxDistance of the
 * spawn point. Once it exceeds cooltime, the projectile chases the player for 3.5 s and then
 * returns to drifting. Movement always steers the facing toward the current target and then
 * advances along that facing. Contact within attackRange deals 10 damage, at most once every 3
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class GhostBlackBallBehaviour : MonoBehaviour {
    public Transform    projectile;
    public float        speed = 1;
    public float        angularSpeed = 1;
    /// <summary>
    /// Per-axis angular frequencies of the drift around the spawn point; size holds the matching
    /// amplitudes.
    /// </summary>
    public Vector3      N = Vector3.one;
    public Vector3      size = Vector3.one;
    public float        maxDistance = 10;
    public float        attackRange = 1;
    public float        cooltime = 10;

    void OnEnable() {
        StartCoroutine("CoroutineUpdate");
    }
    IEnumerator CoroutineUpdate() {
        yield return null;
        while (!GameManager.isLoadingComplete) {
            yield return null;
        }

        Transform   target = GameManager.instance.player.rootNode;
        Vector3     centerPos = transform.position;
        Vector3     pos = Vector3.zero;
        Vector3     diff = Vector3.zero;
        // The random head start staggers the first charge: with cooltime 10, the first attack
        // comes after 5 to 10 seconds of the player being in range.
        float       time = Random.Range(0.0f, (cooltime * 0.5f));
        float       lastHitted = 0;
        bool        isAttack = false;
        while (true) {
            if (!isAttack) {
                // Each axis follows its own sine. With size 1 and N 1 the offset swings ±1 unit
                // with a period of 2π seconds, about 6.3 s.
                pos.x = centerPos.x + size.x * Mathf.Sin(N.x * Time.time);
                pos.y = centerPos.y + size.y * Mathf.Sin(N.y * Time.time);
                pos.z = centerPos.z + size.z * Mathf.Sin(N.z * Time.time);
                if ((target.position - centerPos).sqrMagnitude < maxDistance * maxDistance) {
                    time += Time.deltaTime;
                }
                if (time > cooltime) {
                    isAttack = true;
                    time = 0.0f;
                }
            }
            else {
                // While attacking, the target is the player's live position, and the charge time
                // is reused to count the 3.5 s attack window.
                pos = target.position;
                if ((time += Time.deltaTime) > 3.5f) {
                    isAttack = false;
                    time = 0.0f;
                }
            }
            diff = pos - projectile.position;
            // Turning is limited by angularSpeed, so the projectile curves toward the target
            // instead of snapping.
            projectile.rotation = Quaternion.Slerp(projectile.rotation, Quaternion.LookRotation(diff), Time.deltaTime * angularSpeed);
            // Advances speed × deltaTime along the current facing, for example about 0.017 units
            // per frame at speed 1 and 60 fps. The step is capped at the distance to the target
            // point.
            projectile.position = Vector3.MoveTowards(projectile.position, projectile.position + projectile.forward * Time.deltaTime * speed, diff.magnitude);

            // lastHitted starts at 0, so no hit can land until at least 3 seconds into play time.
            if (Time.time - lastHitted > 3) {
                if ((target.position - projectile.position).sqrMagnitude < attackRange * attackRange) {
                    GameManager.instance.player.TakeDamage(10, Vector2.zero);
                    Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
                    lastHitted = Time.time;
                }
            }
            yield return null;
        }
    }
}
