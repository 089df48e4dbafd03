/*
 * Shows or hides a ghost model each frame by difficulty, an activation object, its render group
 * and a light, and switches the touch trigger to match. A polling coroutine started on enable
 * makes the model when needed and destroys it after 60 seconds hidden. OnTouched swaps in the
 * alternate model, locks input and starts a coroutine that pulls the model to a camera-relative
 * pose. OnDisable frees the model and unlocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GhostLyingGirlBehaviour : MonoBehaviour {
	public GameObject meshPrefab;
	public GameObject meshPrefabEx;
	public GameObject touchTrigger;
	public GameObject activedObject;
	public LightControllerBehaviour lightController;
	public Vector3 cameraLocalPosition = Vector3.zero;
	public Vector3 cameraLocalRotation = Vector3.zero;
	
	private GameObject mesh;
	
	private RenderGroupBehaviour renderGroup;
	
	/// <summary>
	/// Cached once; a null group skips the render check.
	/// </summary>
	void Awake() {
		renderGroup = GetComponentInParent<RenderGroupBehaviour>();
	}
	
	void OnEnable() {
		StartCoroutine("CoroutineUpdate");
	}
	
	/// <summary>
	/// Unlocks input because the lunge coroutine loops forever and never clears ignoreInput itself.
	/// </summary>
	void OnDisable() {
		StopCoroutine("CoroutineUpdate");
		
		if(mesh != null) Destroy(mesh);
		mesh = null;
		
		if(GameManager.instance != null && GameManager.instance.player != null) {
			GameManager.instance.player.ignoreInput = false;
		}
	}
	
	public void OnStartEvent() {
		StopAllCoroutines();
	}
	
	public void OnTouched() {
		// Stops the visibility poll so it cannot hide or free the new model; input is locked only
		// when meshPrefabEx is set.
		StopAllCoroutines();
		
		if(mesh != null) {
			Destroy(mesh);
			mesh = null;
		}
		
		if(meshPrefabEx != null) {
			mesh = Instantiate(meshPrefabEx) as GameObject;
			if(mesh != null) {
				mesh.transform.SetParent(transform);
				mesh.transform.localPosition = Vector3.zero;
				mesh.transform.localRotation = Quaternion.identity;
			}
			
			GameManager.instance.player.ignoreInput = true;
			
			StartCoroutine("CoroutineUpdateEvent");
		}
	}
	
	public void OnPlayEffect(EventTriggerMessage message) {
		if(mesh != null) mesh.SendMessage("StartEffect", message.floatParam, SendMessageOptions.DontRequireReceiver);
		GameManager.instance.mainCamera.SetHitDamageEffect(1f, Vector2.zero);
	}
	
	IEnumerator CoroutineUpdate() {
		float time = 0f;
		while(true) {
			yield return null;
			
			if(!GameManager.isLoadingComplete) continue;
			
			bool visible = true;
			
			// The first failing check hides the ghost; every check must pass for it to appear.
			if(Global.playerInfo.difficulty < LevelofDifficulty.Hard) {
				visible = false;
			}
			else if(activedObject != null && !activedObject.activeSelf) {
				visible = false;
			}
			else if(renderGroup != null && renderGroup.renderState != RenderGroupBehaviour.RenderState.Renderable) {
				visible = false;
			}
			else if(lightController != null && lightController.isTurnOn) {
				visible = false;
			}
			
			if(visible && mesh == null && meshPrefab != null) {
				mesh = Instantiate(meshPrefab) as GameObject;
				if(mesh != null) {
					mesh.transform.SetParent(transform);
					mesh.transform.localPosition = Vector3.zero;
					mesh.transform.localRotation = Quaternion.identity;
				}
			}
			
			if(mesh != null) mesh.SetActive(visible);
			if(touchTrigger != null) touchTrigger.SetActive(visible);
			
			if(mesh != null) {
				// Resets while visible; at 60 fps the model is freed after about 3600 hidden
				// frames in a row.
				time = visible ? 0f : time + Time.deltaTime;
				if(time > 60f) {
					Destroy(mesh);
					mesh = null;
				}
			}
		}
	}
	
	IEnumerator CoroutineUpdateEvent() {
		// Waits one frame, then records the start pose; needs mesh from OnTouched.
		yield return null;
		
		Transform t = mesh.transform;
		Vector3 pos1 = t.position;
		Quaternion rot1 = t.rotation;
		
		bool playEffect = false;
		
		float time = 0f;
		float ratio = 0f;
		while(true) {
			time += Time.deltaTime;
			// Reaches 1 after about 0.29 s; time 0.1 gives 0.35. The shake fires once on arrival.
			ratio = Mathf.Min(time * 3.5f, 1f);
			
			if(ratio == 1f && !playEffect) {
				GameManager.instance.mainCamera.SetEarthQuakeEffect(1.3f, 2f);
				playEffect = true;
			}
			
			// Recomputed every frame so the ghost follows the moving camera, offset along camera
			// axes.
			Vector3 pos2 = GameManager.instance.mainCamera.transform.position + GameManager.instance.mainCamera.transform.TransformDirection(cameraLocalPosition);
			Quaternion rot2 = GameManager.instance.mainCamera.transform.rotation * Quaternion.Euler(cameraLocalRotation);
			
			t.position = Vector3.Lerp(pos1, pos2, ratio);
			t.rotation = Quaternion.Lerp(rot1, rot2, ratio);
			
			yield return null;
		}
	}
}
