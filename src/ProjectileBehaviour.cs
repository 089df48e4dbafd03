/*
 * Drives a projectile aimed at the player. Launch places it at the bind point, faces the player,
 * activates it and starts a coroutine. The coroutine keeps the projectile on the bind point for
 * castTime, then starts its flight sound. It then moves flat toward the player's position at that
 * moment. Within hitRange horizontally, it stops the sound, plays the hit sound, damages the
 * player and deactivates. Otherwise it stops the sound and deactivates once lifeTime runs out.
 */
using UnityEngine;
using System.Collections;

public class ProjectileBehaviour : MonoBehaviour
{
	private Transform targetTransform;
	private Transform bindTransform;
	public string soundName = string.Empty;
	public string hitSoundName = string.Empty;
	public float hitRange = 0.5f;

	public void Launch(Transform bindTransform, float speed, float castTime, float lifeTime, float damage)
	{
		targetTransform = GameManager.instance.player.transform;
		this.bindTransform = bindTransform;
		this.transform.position = bindTransform.position;
		transform.LookAt(targetTransform.position);
		gameObject.SetActive(true);
        StartCoroutine(CoroutineUpdate(speed, castTime, lifeTime, damage));
	}

    IEnumerator CoroutineUpdate(float speed, float castTime, float lifeTime, float damage )
	{
        yield return null;

        // The alias is unique per instance, so Stop ends only this projectile's flight sound.
        string soundAliasName = this.name + "_" + this.GetInstanceID();

        float time = 0;
        while( (time += Time.deltaTime) < castTime )
        {
            transform.position = bindTransform.position;
            yield return null;
        }

        if (!string.IsNullOrEmpty(soundName))
        {
            Global.soundManager.PlayAudioSFX(soundName, soundAliasName, gameObject);
        }

        Vector3 dir = targetTransform.position - transform.position;
        // The direction is taken once and flattened, so the projectile keeps its height and does
        // not follow a moving player.
        dir.y = 0;
        dir.Normalize();

        time = 0;
        while ((time += Time.deltaTime) < lifeTime)
        {
            transform.position = transform.position + dir * speed * Time.deltaTime;
            Vector3 diff = targetTransform.position - transform.position;
            diff.y = 0;
            // Squared distances avoid a square root. With hitRange 0.5, a horizontal gap below 0.5
            // (squared 0.25) counts as a hit.
            if (diff.sqrMagnitude < hitRange * hitRange)
            {
                Global.soundManager.Stop(soundAliasName, true);
                if (!string.IsNullOrEmpty(hitSoundName))
                {
                    Global.soundManager.PlayAudioSFX(hitSoundName, string.Empty, this.transform.position );
                }
                GameManager.instance.player.TakeDamage(damage, Vector3.zero);
                this.gameObject.SetActive(false);
                yield break;
            }
            yield return null;
        }

        Global.soundManager.Stop(soundAliasName, false);
        this.gameObject.SetActive(false);
	}
}
