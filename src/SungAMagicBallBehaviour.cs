/*
 * Waits for loading, then every frame steers the projectile toward a point orbiting the spawn
 * position. A timer grows only while the player is within maxDistance of that centre. After
 * cooltime, the projectile chases the player for 3.5 s, then goes back to orbiting. Contact within
 * attackRange deals 10 damage, at most once per 3 s.
 */
using UnityEngine;
using System.Collections;

public class SungAMagicBallBehaviour : MonoBehaviour
{
    public Transform projectile;
    public float speed = 1.0f;
    public float angularSpeed = 1.0f;
    public Vector3 N = Vector3.one;
    public float range = 5.0f;
    public float maxDistance = 10.0f;
    public float attackRange = 1.0f;
    public float cooltime = 10.0f;

    void OnEnable()
    {
        StartCoroutine("CoroutineUpdate");
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;

        while ( GameManager.isLoadingComplete == false )
            yield return null;

        Transform target = GameManager.instance.player.rootNode;
        // The centre is captured once, so moving this object later doesn't move the orbit.
        Vector3 centerPos = transform.position;
        Vector3 pos = Vector3.zero;
        Vector3 diff = Vector3.zero;

        // A random head start of up to half the cooltime staggers the attacks of several balls.
        float time = Random.Range( 0.0f, cooltime * 0.5f );
        float lastHitted = 0.0f;

        bool isAttack = false;
        while (true)
        {
            if ( isAttack == false )
            {
                // Each axis has its own frequency from N, so the target traces a curve inside a
                // cube of ±range around the centre.
                pos.x = centerPos.x + range * Mathf.Sin( N.x * Time.time );
                pos.y = centerPos.y + range * Mathf.Sin( N.y * Time.time );
                pos.z = centerPos.z + range * Mathf.Sin( N.z * Time.time );

                if ( ( target.position - centerPos ).sqrMagnitude < maxDistance * maxDistance )
                    time += Time.deltaTime;

                if ( time > cooltime )
                {
                    isAttack  = true;
                    time      = 0;
                }
            }
            else 
            {
                pos = target.position;
                // The timer is reset when the chase ends, so the next cooldown starts from zero.
                if ( ( time += Time.deltaTime ) > 3.5f )
                {
                    isAttack = false;
                    time     = 0;
                }
            }
            
            diff = pos - projectile.position;
            projectile.rotation = Quaternion.Slerp( projectile.rotation, Quaternion.LookRotation( diff ), Time.deltaTime * angularSpeed );
            // The step is forward × deltaTime × speed, capped at the distance to the target: with
            // speed 1 and deltaTime 0.02 it moves 0.02 along the current heading.
            projectile.position = Vector3.MoveTowards( projectile.position, projectile.position + projectile.forward * Time.deltaTime * speed, diff.magnitude );
            
            // lastHitted starts at 0, so a hit is possible once Time.time passes 3.
            if ( ( Time.time - lastHitted ) > 3.0f )
            {
                if ( ( target.position - projectile.position ).sqrMagnitude < attackRange * attackRange )
                {
                    GameManager.instance.player.TakeDamage( 10.0f, Vector2.zero );
                    lastHitted = Time.time;
                }
            }

            yield return null;
        }
    }
}
