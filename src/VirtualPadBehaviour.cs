/*
 * On a left click or the configured joypad select key, casts a ray 5 units along the main camera's
 * forward direction. If the hit is close enough, it sends Trigger to EventTrigger-tagged
 * colliders, or OnTouched with the hit point to colliders on the CharacterContainer layer. Start
 * resolves the layer mask once.
 */
using UnityEngine;

public class VirtualPadBehaviour : MonoBehaviour
{
	LayerMask layerMask;
	int layerCharacterContainer;

    // Use this for initialization
    void Start()
    {
        layerMask = LayerMask.GetMask("Default", "CharacterContainer", "DynamicLighting", "TouchCollision", "ExtraDynamicLighting");
		layerCharacterContainer = LayerMask.NameToLayer("CharacterContainer");	
    }
	
	// Update is called once per frame
	void Update ()
	{
		// The press is ignored while the cursor is visible, before loading completes, while the
		// main camera is disabled or while the player is dead.
		if (Input.GetMouseButtonDown(0) || Input.GetKeyDown((KeyCode)Global.config.joypadSelect)) {
			// This just needs to wait for 1 frame to complete its setup
			if (Cursor.visible
				|| GameManager.instance == null
				|| !GameManager.isLoadingComplete
				|| !GameManager.instance.mainCamera.camera.enabled
				|| GameManager.instance.player.isDead) {
				return;
			}

			RaycastHit hit;
			if (Physics.Raycast(GameManager.instance.mainCamera.camera.transform.position, GameManager.instance.mainCamera.camera.transform.forward, out hit, 5, layerMask)) {
				bool isValid = false;
				
				Vector3 vector3 = hit.point - GameManager.instance.mainCamera.camera.transform.position;

				// A hit below the camera must also be above the player's transform y, and only its
				// horizontal distance is measured. Other hits use the full 3D distance. Both are
				// squared lengths compared against GameHelper.Pow2 of touchDistance.
				if (vector3.y < 0) {
					if (hit.point.y > GameManager.instance.player.transform.position.y)
						if (vector3.x * vector3.x + vector3.z * vector3.z < GameHelper.Pow2(Constants.touchDistance))
							isValid = true;
				} else {
					if (vector3.sqrMagnitude < GameHelper.Pow2(Constants.touchDistance))
						isValid = true;
				}

				if (isValid) {
					if (hit.collider.CompareTag("EventTrigger")) {
						// We need to send message to ANY GameObject that is set to the "EventTrigger" tag.
						hit.collider.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
						
					} else if (hit.collider.gameObject.layer == layerCharacterContainer) {
						hit.collider.SendMessage("OnTouched", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
}
