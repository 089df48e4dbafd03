/*
 * Chooses which world interaction icon to show, and draws it as a screen marker with an optional
 * text label. A coroutine walks the shared IconBehaviour.icons list one entry per step, passes
 * each through a chain of checks, and keeps the passing icon with the best priority in currIcon.
 * LateUpdate re-checks currIcon every frame, swaps the sprite and label when it changes, and
 * places the marker over the icon's screen position. The coroutine and LateUpdate share currIcon
 * and the priority field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InteractiveIconBehaviour : MonoBehaviour
{
	/// <summary>
	/// Score of the current icon, which any other candidate must at least equal; LateUpdate sets it
	/// back to 0 when no icon is shown.
	/// </summary>
	float priority = 0;
	LayerMask layerMask;
	Language language;

	public GameObject dummy;
	public Image image;
	public Text text;
	public RectTransform line;

	public IconBehaviour currIcon { get; private set; }

	struct Vars
	{
		public IconBehaviour lastIcon;
		public Camera camera;
		public Sprite sprite;
		public Vector3 vec;
		public float fvar;
		public Vector2 size;
	}
	/// <summary>
	/// Per-frame scratch values reused by LateUpdate; lastIcon detects when the shown icon changes.
	/// </summary>
	Vars vars;

	void Awake()
	{
		currIcon = null;

		if (dummy != null) dummy.gameObject.SetActive(false);
		
		if (line != null)
		{
			line.gameObject.SetActive(false);
			vars.size = line.sizeDelta;
		}
	}

	void Start()
	{
		// Layers that can block the view from the camera to an icon in the occlusion raycast.
		layerMask = LayerMask.GetMask(new string[] {
			"Default", "CharacterContainer", "DynamicLighting", "TouchCollision", "ExtraDynamicLighting"
		});

		language = (Language)Global.config.language;
	}

	void OnEnable()
	{
		StartCoroutine("CoroutineUpdate");
	}

	/// <summary>
	/// Runs for as long as the component is enabled and yields in batches, so the icon list is
	/// spread over frames rather than scanned in full each frame.
	/// </summary>
	IEnumerator CoroutineUpdate()
	{
		yield return null;

		IconBehaviour nextIcon = null;
		Transform camera = null;
		Sprite image = null;

		int i = 0;
		int sleepWeight = 0;
		bool valid = false;

		while (true)
		{
			// Waits a second at a time until loading is done and a player, the UI marker and at
			// least one icon exist.
			if (!GameManager.isLoadingComplete ||
				GameManager.instance.player == null || GameManager.instance.player.transform == null ||
				GameManager.instance.UI.interactiveIcon == null ||
				IconBehaviour.icons.Count == 0)
			{
				yield return new WaitForSeconds(1);
				continue;
			}

			// Wraps the index so the scan cycles over the list, which may grow or shrink between
			// steps.
			if (i >= IconBehaviour.icons.Count)
			{
				i = 0;
			}

			nextIcon = IconBehaviour.icons[i];
			camera = null;
			image = null;
			valid = true;
			float priority = 0;
			float distance = 0;
			float maxDistance = Constants.touchDistance;
			float dot = 0;
			float maxDot = 0.9f;
			Vector3 dir = Vector3.forward;

			if (valid)
			{
				// For AlwaysShow, when both cameras are enabled the point camera is checked second
				// and wins. Point-camera limits are shorter in distance but looser in angle: 2
				// units and a dot of 0.5, against the touch distance and 0.92.
				switch (nextIcon.viewType)
				{
				case IconBehaviour.ViewType.AlwaysShow:
					if (GameManager.instance.mainCamera.camera.enabled)
					{
						camera = GameManager.instance.mainCamera.camera.transform;
						maxDistance = Constants.touchDistance + 0.1f;
						maxDot = 0.92f;
					}
					if (GameManager.instance.pointCamera.camera.enabled)
					{
						camera = GameManager.instance.pointCamera.camera.transform;
						maxDistance = 2;
						maxDot = 0.5f;
					}
					break;

				case IconBehaviour.ViewType.OnlyMainCamera:
					if (GameManager.instance.mainCamera.camera.enabled)
					{
						camera = GameManager.instance.mainCamera.camera.transform;
						maxDistance = Constants.touchDistance + 0.1f;
						maxDot = 0.92f;
					}
					break;

				case IconBehaviour.ViewType.OnlyPointCamera:
					// OnlyPointCamera icons count only in observer mode with an observer depth
					// below 2.
					if (GameManager.instance.pointCamera.camera.enabled == true &&
						GameManager.instance.pointCamera.viewType == PointCameraBehaviour.ViewType.Observer &&
						GameManager.instance.pointCamera.GetObserverDepth() < 2)
					{
						camera = GameManager.instance.pointCamera.camera.transform;
						maxDistance = 2;
						maxDot = 0.5f;
					}
					break;
				}
				if (camera == null)
				{
					valid = false;
				}
			}

			if (valid)
			{
				// An icon with a difficulty level is skipped when it is above the player's
				// difficulty.
				if (nextIcon.difficulty != LevelofDifficulty.None)
				{
					if (nextIcon.difficulty > Global.playerInfo.difficulty)
					{
						valid = false;
					}
				}
				sleepWeight++;
			}

			if (valid)
			{
				// Icons flagged for localization are skipped when the configured language is
				// Korean.
				if (nextIcon.localization)
				{
					if (language == Language.Korean)
					{
						valid = false;
					}
				}
				sleepWeight++;
			}

			if (valid)
			{
				// The icon must be on the same floor as the player.
				if (GameHelper.GetCurrentFloor(GameManager.instance.player.transform.position) !=
					GameHelper.GetCurrentFloor(nextIcon.transform.position))
				{
					valid = false;
				}
				sleepWeight++;
			}

			if (valid)
			{
				dir = nextIcon.transform.position - camera.position;
				distance = dir.sqrMagnitude;
				// For an icon below the camera, only horizontal distance is limited, and the icon
				// must not be lower than the player. The icon already shown gets 0.1 extra range
				// so it does not flicker at the edge.
				if (dir.y < 0)
				{
					if (nextIcon.transform.position.y < GameManager.instance.player.transform.position.y ||
						dir.x * dir.x + dir.z * dir.z > GameHelper.Pow2(nextIcon == currIcon ? maxDistance + 0.1f : maxDistance))
					{
						valid = false;
					}
				}
				else
				{
					if (distance > GameHelper.Pow2(nextIcon == currIcon ? maxDistance + 0.1f : maxDistance))
					{
						valid = false;
					}
				}
				sleepWeight++;
			}

			if (valid)
			{
				if (nextIcon.lightController != null &&
					!nextIcon.lightController.isTurnOn &&
					!GameManager.instance.player.lighter.isOn)
				{
					valid = false;
				}
				sleepWeight++;
			}

			if (valid)
			{
				dir.Normalize();
				dot = Vector3.Dot(camera.forward, dir);
				// The shown icon also gets 0.005 of angular slack.
				if (dot < (nextIcon == currIcon ? maxDot - 0.005f : maxDot))
				{
					valid = false;
				}
				sleepWeight++;
			}

			if (valid)
			{
				// Priority starts as the facing dot. A new candidate is dropped when its dot is
				// below the stored priority, which can include the bonuses. For example, a stored
				// 0.95 + 0.2 = 1.15 rejects a candidate with a dot of 0.99.
				priority = dot;
				if (nextIcon == currIcon)
				{
					priority += 0.005f;
				}
				else if (priority < this.priority)
				{
					valid = false;
				}
				sleepWeight++;
			}			

			if (valid)
			{
				image = nextIcon.GetIconImage();
				if (image == null)
				{
					valid = false;
				}
				// An icon that needs an item and currently shows its enabled sprite gets a 0.2
				// bonus.
				if (nextIcon.requiredItemID > 0 && image == nextIcon.enabledIcon)
				{
					priority += 0.2f;
				}
				sleepWeight++;
			}

			if (valid)
			{
				RaycastHit raycastHit;
				// The icon stays valid only if the first hit along the ray is its parent object or
				// a direct child of that parent.
				if (Physics.Raycast(camera.transform.position, dir, out raycastHit, Mathf.Sqrt(distance), layerMask))
				{
					if (raycastHit.collider.gameObject != nextIcon.transform.parent.gameObject)
					{
						if (raycastHit.collider.transform.parent == null ||
							raycastHit.collider.transform.parent.gameObject != nextIcon.transform.parent.gameObject)
						{
							valid = false;
						}
					}
				}
				// The raycast alone pushes the weight past 50, so the coroutine yields after every
				// icon that reaches it.
				sleepWeight += 100;
			}

			// A passing icon replaces the current one. A failing icon clears the selection only
			// when it is the one currently shown.
			if (valid)
			{
				currIcon = nextIcon;
				this.priority = priority;
			}
			else if (currIcon == nextIcon)
			{
				currIcon = null;
				this.priority = 0;
			}

			i++;

			// Cheaply rejected icons add only 1 or a few each, so dozens of them can be checked in
			// one frame.
			if (++sleepWeight > 50)
			{
				sleepWeight = 0;
				yield return null;
			}
		}
	}

	/// <summary>
	/// Drops currIcon when it becomes inactive, loses its camera, falls more than about 60 degrees
	/// off the camera's forward (dot below 0.5), or is in an unlit place without the lighter. It
	/// then refreshes the marker. Unlike the scan, the point-camera case here does not check
	/// observer depth.
	/// </summary>
	void LateUpdate()
	{
		if (currIcon != null)
		{
			if (!currIcon.gameObject.activeInHierarchy)
			{
				currIcon = null;
			}
		}

		vars.camera = null;
		if (currIcon != null)
		{
			switch (currIcon.viewType)
			{
			case IconBehaviour.ViewType.AlwaysShow:
				vars.camera = (GameManager.instance.mainCamera.camera.enabled) ? GameManager.instance.mainCamera.camera : GameManager.instance.pointCamera.camera;
				break;

			case IconBehaviour.ViewType.OnlyMainCamera:
				if (GameManager.instance.mainCamera.camera.enabled)
				{
					vars.camera = GameManager.instance.mainCamera.camera;
				}
				break;

			case IconBehaviour.ViewType.OnlyPointCamera:
				if (GameManager.instance.pointCamera.camera.enabled == true &&
					GameManager.instance.pointCamera.viewType == PointCameraBehaviour.ViewType.Observer)
				{
					vars.camera = GameManager.instance.pointCamera.camera;
				}
				break;
			}
			if (vars.camera == null)
			{
				currIcon = null;
			}
		}

		if (currIcon != null)
		{
			vars.fvar = Vector3.Dot(vars.camera.transform.forward, (currIcon.transform.position - vars.camera.transform.position).normalized);
			if (vars.fvar < 0.5f)
			{
				currIcon = null;
			}
		}

		if (currIcon != null &&
			currIcon.lightController != null &&
			!currIcon.lightController.isTurnOn &&
			!GameManager.instance.player.lighter.isOn)
		{
			currIcon = null;
		}

		// On a change of icon, the marker and label are hidden first and then shown again only if
		// there is text or a sprite.
		if (currIcon != vars.lastIcon)
		{
			dummy.gameObject.SetActive(false);
			line.gameObject.SetActive(false);

			if (currIcon != null && !string.IsNullOrEmpty(currIcon.text))
			{
				// The label is single-line, so line-break tags become spaces.
				string __text__ = Global.stringManager.GetString(currIcon.text).Replace("<br>", " ");
				text.text = __text__;
				line.gameObject.SetActive(true);
			}

			if (currIcon != null)
			{
				vars.sprite = currIcon.GetIconImage();
				image.sprite = vars.sprite;
				dummy.gameObject.SetActive(vars.sprite != null);
			}
		}
		else if (currIcon != null)
		{
			// With the same icon, the sprite is still polled because GetIconImage can change, for
			// example when a required item is held.
			vars.sprite = currIcon.GetIconImage();
			if (vars.sprite != image.sprite)
			{
				image.sprite = vars.sprite;
				dummy.gameObject.SetActive(vars.sprite != null);
			}
		}

		if (currIcon != null)
		{
			// The marker sits at the icon's screen-space point; positions off screen are caught by
			// IsIconInScreen.
			dummy.transform.position = vars.camera.WorldToScreenPoint(currIcon.transform.position);

			vars.vec.x = vars.vec.y = vars.vec.z = 1;
			if (GameManager.instance.mainCamera.camera.enabled)
			{
				// On the main camera the label scales with distance d as min(0.45 + 0.75 × (1 −
				// min(d/3, 1)), 1). For example, d = 1.5 gives 0.825, d of 3 or more gives 0.45,
				// and d of 0.8 or less gives 1.
				vars.fvar = 1 - Mathf.Min((currIcon.transform.position - vars.camera.transform.position).magnitude / 3, 1);
				vars.vec.x = vars.vec.y = vars.vec.z = Mathf.Min(0.45f + 0.75f * vars.fvar, 1);
			}
			line.transform.localScale = vars.vec;
		}

		if (currIcon == null)
		{
			priority = 0;
			dummy.gameObject.SetActive(false);
		}

		vars.lastIcon = currIcon;
	}

	/// <summary>
	/// True only when the marker's screen position lies strictly inside the screen rectangle.
	/// </summary>
	public bool IsIconInScreen()
	{
		if (currIcon == null || dummy == null)
		{
			return false;
		}
		if (dummy.transform.position.x > 0 &&
			dummy.transform.position.x < Screen.width &&
			dummy.transform.position.y > 0 &&
			dummy.transform.position.y < Screen.height)
		{
			return true;
		}
		return false;
	}
}
