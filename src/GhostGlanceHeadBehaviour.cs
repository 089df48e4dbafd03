/*
 * Makes a ghost head charge the player. OnEnable starts an idle sound; once OnStart is called, the
 * head switches to its attack animation and sound and flies straight at the player every frame.
 * When it is within about 0.45 units horizontally, it moves to the world origin, fires endTrigger
 * and deactivates itself. OnEnd stops everything early, and sounds are played under the object's
 * name, which is what both stop calls use.
 */
using UnityEngine;
using System.Collections;

public class GhostGlanceHeadBehaviour : MonoBehaviour
{
	public string	attackAnimation = string.Empty;
	public string	idleSoundName = string.Empty;
	public string	attackSoundName = string.Empty;

	public float	runSpeed = 2.0f;
	
	public EventTrigger endTrigger;
	
	int layerPhysics;
	
	void OnEnable()
	{
		layerPhysics = LayerMask.NameToLayer("PhysicsObject");
		
		if ( string.IsNullOrEmpty( idleSoundName ) == false ) {
			Global.soundManager.PlayAudioBypass( idleSoundName, this.name );
		}
	}
	
	public void OnStart()
	{
		StartCoroutine( "CoroutineUpdate" );
	}
	
	public void OnEnd()
	{
		StopAllCoroutines();
		Global.soundManager.Stop(this.name, false);
	}
	
	void OnCollisionEnter( Collision collision) {
		
		if ( collision.gameObject.layer != layerPhysics ) {
			return;
		}
		
		Rigidbody rigidBody = collision.gameObject.GetComponent<Rigidbody>();
		
		// Only kinematic bodies on the PhysicsObject layer are knocked away; they are made dynamic
		// so that the impulse and gravity take effect.
		if ( rigidBody == null || rigidBody.isKinematic == false ) {
			return;
		}
		
		Vector3 vForce = GameHelper.ProjectPlaneXZ( collision.transform.position - transform.position).normalized;
		// The push points horizontally away from the head, gets an upward part of 0.5 to 0.8
		// before renormalizing, and is then scaled to an impulse of 130.
		vForce.y = UnityEngine.Random.Range(0.5f, 0.8f);
		vForce = vForce.normalized * 130.0f;
		
		rigidBody.isKinematic = false;
		rigidBody.useGravity = true;
		rigidBody.AddForce( vForce, ForceMode.Impulse );
	}
	
	IEnumerator CoroutineUpdate()
	{
		yield return null;
		
		Global.soundManager.Stop(this.name, true);
		
		Animator animator = GetComponentInChildren<Animator>();
		
		if ( animator != null ) {
			animator.CrossFade( attackAnimation, 0.01f );
		}
		
		if ( string.IsNullOrEmpty( attackSoundName ) == false ) {
			Global.soundManager.PlayAudioSFX( attackSoundName, this.name, this.gameObject );
		}
		
		Vector3 dir = Vector3.zero;
		
		while (true) {
			
			dir = GameManager.instance.player.transform.position - transform.position;
			dir.Normalize();
			
			transform.position = transform.position + dir * runSpeed * Time.deltaTime;
			transform.rotation = Quaternion.LookRotation( GameHelper.ProjectPlaneXZ(dir) );
			
			float dist = GameHelper.ProjectPlaneXZ(GameManager.instance.player.transform.position - transform.position).sqrMagnitude;
			
			if ( dist < 0.2f) {
				transform.position = Vector3.zero;
				
				StopCoroutine( "CoroutineFootstep" );
				
				if ( endTrigger != null && endTrigger.gameObject.activeInHierarchy ) {
					endTrigger.Trigger();
				}
				
				break;
			}
			
			yield return null;
		}
		
		this.gameObject.SetActive(false);
	}
}
