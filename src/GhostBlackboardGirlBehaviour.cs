/*
 * Runs a scripted scare. After OnStart, the girl idles with writing and idle sounds while the
 * player's distance is checked every frame. When the player comes within closedDistance,
 * CoroutineReaction stops those sounds, disables the animator and raises her head by hand. Getting
 * within reactionDistance sets off the scare, while stepping back past closedDistance + 1 returns
 * her to idle. The scare places her in front of the player's face, locks input, shakes the camera
 * and her head, dissolves her and fires clearTrigger, then restores input and deactivates this
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostBlackboardGirlBehaviour : MonoBehaviour
{
	public GameObject blackboardGirl;
	public EventTrigger clearTrigger;
	
	/// <summary>
	/// Both distances are compared as squared distances to the player. With the defaults, the
	/// reaction starts inside 3 units, the scare fires inside 1.5, and the reaction is abandoned
	/// beyond 4 (closedDistance + 1).
	/// </summary>
	public float closedDistance = 3.0f;
	public float reactionDistance = 1.5f;
	
	public string idleAnimation = string.Empty;
	public string reactionAnimation = string.Empty;
	
	public string writingSound = string.Empty;
	public string idleSound = string.Empty;
	public string reactionSound = string.Empty;
	public string endSound = string.Empty;
	
	Animator animator;
	Transform head;
	Transform lookat;
	GameObject charLight;
	bool isShakingHead;
	/// <summary>
	/// Rest pose of the head, captured in OnStart; LateUpdate jitters the head around this pose
	/// rather than around the raised pose.
	/// </summary>
	Quaternion headLocalRotation = Quaternion.identity;
	
	/// <summary>
	/// Nothing runs until OnStart is called, and with no blackboardGirl assigned it returns before
	/// any coroutine starts.
	/// </summary>
	public void OnStart()
	{
		if (blackboardGirl == null) {
			return;
		}
		
		animator = GetComponentInChildren<Animator>();
		head = GameHelper.HardFindGameObject( blackboardGirl, "Bip001 Head", true).transform;
		lookat = GameHelper.HardFindGameObject( blackboardGirl, "Bip001 Head LookAt", true).transform;
		
		if ( head != null && lookat != null ) {
			headLocalRotation = head.localRotation;
		}
		
		charLight = GameHelper.HardFindGameObject( blackboardGirl, "Point light", true);
		if ( charLight != null ) {
			charLight.SetActive(false);
		}
		
		StartCoroutine( "CoroutineIdle" );
	}
	
	public void OnEnd()
	{
		StopAllCoroutines();
		Global.soundManager.Stop(this.name, false);
	}
	
	IEnumerator CoroutineIdle()
	{		
		yield return null;
		
		if ( animator != null ) {
			animator.enabled = true;
			animator.CrossFade( idleAnimation, 0.1f );
		}
		
		if ( string.IsNullOrEmpty( writingSound ) == false ) {
			Global.soundManager.PlayAudioSFX( writingSound, this.name, transform.position);
		}
		
		if ( string.IsNullOrEmpty( idleSound ) == false ) {
			Global.soundManager.PlayAudioSFX( idleSound, this.name, transform.position);
		}
		
		while(true) {
			
			float dist = (GameManager.instance.player.transform.position - transform.position).sqrMagnitude;
			
			if (dist < closedDistance*closedDistance) {
				StartCoroutine( "CoroutineReaction" );
				break;
			}
			
			yield return null;
		}
	}
	
	IEnumerator CoroutineReaction()
	{
		yield return null;
		
		if ( animator != null ) {
			// The animator is switched off so that it does not overwrite the manual head rotation
			// below every frame.
			animator.enabled = false;
		}
		
		Global.soundManager.Stop(this.name, false);
		
		Quaternion startRot = head.localRotation;
		Quaternion endRot = startRot * Quaternion.Euler(-120.0f,0,0);
		
		// 가까이 가면 고개를 든다.
		float lerp = 0;
		
		while (true) {
			// Lerp grows by 1 per second but is capped at 0.5, so after half a second the head
			// holds halfway to the -120 degree pitch, about -60 degrees.
			lerp = Mathf.Min(lerp + (Time.deltaTime * 1.0f), 0.5f);
			head.localRotation = Quaternion.Lerp (startRot, endRot, lerp);
			float dist = (GameManager.instance.player.transform.position - transform.position).sqrMagnitude;
			
			if (dist < GameHelper.Pow2(reactionDistance)) {
				break;
			}

			// Leaving idle needs closedDistance but returning needs one unit more, which keeps the
			// ghost from flipping between states at the boundary; the head stays raised until
			// CoroutineIdle re-enables the animator.
			if (dist > GameHelper.Pow2(closedDistance + 1.0f)) {
				StartCoroutine( "CoroutineIdle" );
				yield break;
			}
			
			yield return null;
		}
		
		if (string.IsNullOrEmpty(reactionSound) == false) {
			Global.soundManager.PlayAudioBypass( reactionSound, string.Empty );
		}
		
		yield return new WaitForSeconds( 0.5f );
		
		if ( animator != null ) {
			animator.enabled = true;
			// The reaction state starts at normalized time 0.2, skipping its first fifth.
			animator.Play( reactionAnimation, 0, 0.2f );
		}
		
		if ( charLight != null ) {
			charLight.SetActive(true);
		}
		
		GameManager.instance.player.ignoreInput = true;
		
		GameManager.instance.mainCamera.localRotation = Vector3.zero;
		GameManager.instance.mainCamera.RefreshCameraPosition();
		GameManager.instance.mainCamera.SetHitDamageEffect(1.0f, Vector2.zero);
		GameManager.instance.mainCamera.SetEarthQuakeEffect(1.0f, 1.0f);
		
		isShakingHead = true;
		
		Vector3 pos = Vector3.zero;

		float time = 0;
		while ((time += Time.deltaTime) < 0.15f) {
			// Over 0.15 seconds she slides toward the player's face, 0.15 up and from 0.38 to 0.28
			// forward in player space, always turned toward the player; at time 0.075 the forward
			// offset is 0.33.
			blackboardGirl.transform.position = GameManager.instance.player.transform.position + GameManager.instance.player.transform.TransformDirection(0, 0.15f, 0.28f + 0.1f * (1.0f - time/0.15f));
			blackboardGirl.transform.rotation = Quaternion.LookRotation(-GameManager.instance.player.transform.forward);
			yield return null;
		}

		blackboardGirl.transform.position = GameManager.instance.player.transform.position + GameManager.instance.player.transform.TransformDirection(0, 0.15f, 0.28f);
		blackboardGirl.transform.rotation = Quaternion.LookRotation(-GameManager.instance.player.transform.forward);
		
		yield return new WaitForSeconds(2.0f);
		
		if ( string.IsNullOrEmpty( endSound ) == false ) {
			Global.soundManager.PlayAudioSFX( endSound, this.name, transform.position);
		}
		
		DynamicMeshBehaviour _DynamicMeshBehaviour = blackboardGirl.GetComponent<DynamicMeshBehaviour>();
		
		if (_DynamicMeshBehaviour != null) {
			DissolveEffectBehaviour _DissolveShaderBehaviour = _DynamicMeshBehaviour.mesh.GetComponent<DissolveEffectBehaviour>();
			if (_DissolveShaderBehaviour != null) {
				_DissolveShaderBehaviour.StartEffect( 3.0f );
			}
		}
		
		// 이벤트 클리어 trigger
		if ( clearTrigger != null && clearTrigger.gameObject.activeInHierarchy ) {
			clearTrigger.Trigger();
		}
		
		yield return new WaitForSeconds(3.0f);
		GameManager.instance.player.ignoreInput = false;
		GameManager.instance.mainCamera.RefreshCameraPosition();
		
		isShakingHead = false;
		this.gameObject.SetActive(false);
	}
	
	void LateUpdate()
	{
		if (isShakingHead) {
			// The integer Range excludes 100, so values 91 to 99 give a strong twitch of up to 15
			// degrees of pitch on about 9 percent of frames, and the rest give a small tremor.
			// Running in LateUpdate lets this override the animator's head pose.
			if (UnityEngine.Random.Range( 0, 100) > 90) {
				
				head.localRotation = headLocalRotation * Quaternion.Euler(
					UnityEngine.Random.Range(-15.0f, 15.0f),
					0,
					UnityEngine.Random.Range(-2.0f, 2.0f)
				);
				
			} else {
				head.localRotation = headLocalRotation * Quaternion.Euler(
					UnityEngine.Random.Range(-2.0f, 2.0f),
					0,
					UnityEngine.Random.Range(-0.8f, 0.8f)
				);
			}
		}
		
	}
	
}
