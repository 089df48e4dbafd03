/*
 * Launch caches the player, activates the trap and starts a coroutine. After one frame, the
 * coroutine starts the trap sound and checks horizontal distance to the player every frame. The
 * first contact plays the hit sound and deals damage once. When lifeTime has passed, it stops the
 * trap sound and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class TrapBehaviour : MonoBehaviour 
{
    public string soundName = string.Empty;
    public string hitSoundName = string.Empty;
	public float hitRange = 0.5f;
	
    private Transform targetTransform;

    public void Launch( float lifeTime, float damage )
    {
        targetTransform = GameManager.instance.player.transform;

        gameObject.SetActive( true );
        StartCoroutine( CoroutineUpdate( lifeTime, damage ) );
    }

    IEnumerator CoroutineUpdate( float lifeTime, float damage )
    {
        yield return null;

        // The instance ID makes the alias unique, so the Stop call at the end silences only this
        // trap's sound.
        string soundAliasName = this.gameObject.name + "_" + this.gameObject.GetInstanceID().ToString();

        if ( string.IsNullOrEmpty( soundName ) == false )
            Global.soundManager.PlayAudioSFX( soundName, soundAliasName, gameObject );
        
        float time = 0.0f;
        bool isCollisioned = false;
        // deltaTime is added before the comparison, so the lifetime counts from the first frame
        // after the start.
        while ( ( time += Time.deltaTime ) < lifeTime )
        {
            if ( isCollisioned )
            {
                yield return null;
                continue;
            }

            Vector3 diff = targetTransform.position - this.transform.position;
            // Height is ignored, so the hit test is a circle of hitRange on the ground plane.
            diff.y = 0.0f;
            if ( diff.sqrMagnitude < hitRange * hitRange )
            {
                if ( string.IsNullOrEmpty( hitSoundName ) == false )
                    Global.soundManager.PlayAudioSFX( hitSoundName, string.Empty, transform.position );

                GameManager.instance.player.TakeDamage( damage, Vector3.zero );
                isCollisioned = true;
            }
            
			yield return null;
        }

        Global.soundManager.Stop( soundAliasName, false );
        gameObject.SetActive( false );
    }
}
