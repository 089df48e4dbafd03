/*
 * Drives a crosshair image that swaps sprite and pulses when the main camera looks at something
 * the player can touch. A coroutine started on enable waits for loading to finish, then raycasts
 * forward from the camera each frame. A hit counts when it is a companion collider on the
 * character-container layer or any collider tagged EventTrigger, and also passes the
 * touch-distance checks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AimBehaviour : MonoBehaviour
{
	private Image image;
	public Sprite aimOff;
	public Sprite aimOn;
	public Sprite aimOnUntouchable;
    /// <summary>
    /// Filled in Start. The raycast only sees these five layers.
    /// </summary>
    private LayerMask layerMask;
    private int layerCharacterContainer;
	
	// Use this for initialization
	void Start ()
	{
		image = GetComponent<Image>();
        layerMask = LayerMask.GetMask("Default", "CharacterContainer", "DynamicLighting", "TouchCollision", "ExtraDynamicLighting");
        layerCharacterContainer = LayerMask.NameToLayer("CharacterContainer");
	}

	private void OnEnable()
	{
		StartCoroutine("CoroutineUpdateAim");
	}

	IEnumerator CoroutineUpdateAim()
	{
		// Start runs before this coroutine resumes, so waiting one frame lets image be set before
		// the null check.
		yield return null;

		if(image == null) yield break;

		while(GameManager.instance == null || GameManager.isLoadingComplete == false)
		{
			yield return null;	
		}

		Transform trans = GetComponent<Transform>();
        Transform camera = GameManager.instance.mainCamera.transform;
		Vector3 offScale = Vector3.one;

		float loop = 0f;

		while(true)
		{
			image.enabled = !Cursor.visible;

			bool isOn = false;
            RaycastHit rh;
			if (Physics.Raycast(camera.position, camera.forward, out rh, Constants.touchDistance * 1.41f, layerMask))
			{
				bool aimActive = false;
				if (rh.collider.gameObject.layer == layerCharacterContainer)
				{
					if(rh.collider.GetComponent<Companion>() != null)
					{
						aimActive = true;
					}
				}
				else if(rh.collider.CompareTag("EventTrigger"))
				{
					aimActive = true;
				}
				if(aimActive)
				{
					Vector3 dir = rh.point - camera.transform.position;
					// Looking down only counts when the hit point is above the player's position
					// and its horizontal distance is within touch distance. Otherwise the full 3D
					// distance is used. Squared lengths avoid a square root.
					if(dir.y < 0f)
					{
						if(rh.point.y > GameManager.instance.player.transform.position.y)
						{
							if(GameHelper.ProjectPlaneXZ(dir).sqrMagnitude < GameHelper.Pow2(Constants.touchDistance))
							{
								isOn = true;
							}
						}
					}
					else if(dir.sqrMagnitude < GameHelper.Pow2(Constants.touchDistance))
					{
						isOn = true;
					}
				}
			}
			if(isOn)
			{
				image.sprite = aimOn;
			}
			else
			{
				image.sprite = aimOff;
			}

			if(isOn)
			{
				loop += Time.deltaTime;
				// The scale shrinks from 1 toward 0.6 over each second, then snaps back. At loop
				// 1.5, f2 is 0.5 and the scale is 0.8.
				float f2 = loop / 1.0f;
				if(f2 > 1.0f)
				{
					f2 -= Mathf.Floor(f2);
				}
				trans.localScale = offScale * (1.0f - (f2 * 0.4f));
			}
			else
			{
				trans.localScale = offScale;
				loop = 0f;
			}
			yield return null;
		}
	}
}
