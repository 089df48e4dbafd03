/*
 * Runs the player character on top of CharacterBehaviour. Each frame, OnUpdate reads keyboard,
 * mouse and joypad input into body yaw, camera pitch and CharacterController motion, and feeds
 * breath and aggro changes to GameManager. LateUpdate then places any bound object between the
 * hands. SetStandingState resizes the controller, swaps renderer bounds and moves the root node
 * for the standing, hiding and crawling stances. BindingObject and UnbindingObject share
 * bindedObject and mHoldableObject with the animation-event handlers, and together with those
 * handlers they set and clear ignoreInput. Damage lowers HP, and a death coroutine shows the
 * game-over panel and reloads the autosave; trigger messages (TRG_*) drive the same paths from
 * scene events.
 */
using System.Collections;
using System.Runtime;
using UnityEngine;

public class PlayerBehaviour : CharacterBehaviour
{
	public enum StandingState
	{
		Standing = 0,
		Hiding = 1,
		Crawling = 2
	}

	public GameObject minjiPrefab;

	public LighterBehaviour lighter;

	private HoldableObject mHoldableObject;

	[HideInInspector]
	public bool forcedFirstPersonView;

	private bool forcedMoving;

	[HideInInspector]
	public bool godMode;

	[HideInInspector]
	public Transform nodeHeadCamera;

	[HideInInspector]
	public Transform nodeRightHand;

	[HideInInspector]
	public Transform nodeLeftHand;

	[HideInInspector]
	public Transform nodeLighter;

	/// <summary>
	/// Changed only through SetStandingState, which also keeps the controller size, the renderer
	/// bounds and the root node parent matching the stance.
	/// </summary>
	public StandingState standingState { get; private set; }

	/// <summary>
	/// At most one object at a time; BindingObject ignores new requests until UnbindingObject
	/// clears this.
	/// </summary>
	public GameObject bindedObject { get; private set; }

	public Vector3 bindingPosition { get; private set; }

	public bool bindingCollision { get; private set; }

	/// <summary>
	/// Limit on the per-frame vertical look input; UpdateMoveControlStandAlone clamps the combined
	/// mouse and stick value to plus or minus this.
	/// </summary>
	public float maxAngularVelocity { get; private set; }

	/// <summary>
	/// Earliest Time.time at which the next footstep sound may play; OnPlaySound pushes it 0.2 s
	/// ahead on each accepted step.
	/// </summary>
	private float footstepTime;

	private Quaternion charRotation = Quaternion.identity;

	/// <summary>
	/// Both masks start at -1 (every layer) and are narrowed in OnStart.
	/// </summary>
	private LayerMask layerMask = -1;

	private LayerMask layerPhysics = -1;

	[HideInInspector]
	public bool ignoreInput = true;

	[HideInInspector]
	public bool enableMoving = true;

	private SkinnedMeshRenderer mBodyRenderer;

	private CharacterRootNodeBehaviour mCharacterRootNodeBehaviour;

	private Transform mCharacterRootNodeParent;

	[SerializeField]
	private float m_MinControllerRadius = 0.21f;

	[SerializeField]
	private float m_MaxControllerRadius = 0.25f;

	private Bounds mBodyBounds = default(Bounds);

	private Bounds mSitBodyBounds = default(Bounds);

	/// <summary>
	/// Shared by every instance and cleared before each use, so footstep names are built without
	/// allocating a new builder per step.
	/// </summary>
	private static System.Text.StringBuilder footstepName = new System.Text.StringBuilder();

	/// <summary>
	/// Finds the child lazily on first call and records its parent at that time, so
	/// AttachCharacterRootNodeAtBody can later restore that original parent.
	/// </summary>
	private CharacterRootNodeBehaviour GetCharacterRootNodeBehaviour()
	{
		if (mCharacterRootNodeBehaviour == null)
		{
			mCharacterRootNodeBehaviour = GetComponentInChildren<CharacterRootNodeBehaviour>();
			mCharacterRootNodeParent = mCharacterRootNodeBehaviour.transform.parent;
		}
		return mCharacterRootNodeBehaviour;
	}

	/// <summary>
	/// Base values: walk 1.5, run 3, and a vertical look clamp of 10 per frame.
	/// </summary>
	public override void OnAwake()
	{
		walkSpeed = 1.5f;
		runSpeed = 3f;
		angularVelocity = 50f;
		maxAngularVelocity = 10f;
		bindedObject = null;
		standingState = StandingState.Standing;
	}

	public override void OnDisabled()
	{
		base.OnDisabled();
		charRotation = Quaternion.identity;
		forcedMoving = false;
	}

	public override void OnStart()
	{
		base.OnStart();
		// Obstacles for the held-object push-back sphere cast.
		layerMask = LayerMask.GetMask("Default", "ExtraDynamicLighting", "MoveCollision");
		// Only objects on this layer get shoved in OnControllerColliderHit.
		layerPhysics = LayerMask.GetMask("PhysicsObject");
		if (charController)
		{
			charController.radius = m_MinControllerRadius;
		}
		// The body renderer is the first child whose name contains "_Body"; its bounds are kept so
		// stance changes can switch between them.
		mBodyRenderer = CommonUtil.FindChildByNameContains(base.gameObject, "_Body").GetComponent<SkinnedMeshRenderer>();
		mBodyBounds = mBodyRenderer.localBounds;
		Vector3 extents = mBodyBounds.extents;
		// The crouched bounds double the vertical extent and keep the default centre at the
		// origin; hiding and crawling use them.
		extents.y *= 2f;
		mSitBodyBounds.extents = extents;
	}

	public override void OnUpdate()
	{
		if (!GameManager.isLoadingComplete)
		{
			return;
		}
		UpdateMoveControl();
		if (animator != null)
		{
			// Any stance other than Standing (hiding or crawling) counts as hidden for the
			// animator.
			animator.SetBool("isHide", standingState != 0);
		}
		if (isRun)
		{
			// The tuning tables are indexed by difficulty minus one, so the first difficulty value
			// reads entry 0.
			GameManager.instance.UpdateBreath(Constants.breathConsumeFactor[(int)Global.playerInfo.difficulty - 1] * Time.deltaTime);
		}
		else
		{
			// Recovery runs at full rate when still and half rate when walking: with factor r it
			// adds r*dt standing still and r*dt*0.5 while moving.
			GameManager.instance.UpdateBreath(Constants.breathRecoverFactor[(int)Global.playerInfo.difficulty - 1] * Time.deltaTime * ((!isMoving) ? 1f : 0.5f));
		}
		if (isRun)
		{
			GameManager.instance.UpdateAggroSpawnPoint(Constants.securityGuardRunAggroPntFactor[(int)Global.playerInfo.difficulty - 1] * Time.deltaTime);
		}
		// Running always puts the lighter out.
		if (isRun && lighter != null && lighter.isOn)
		{
			lighter.TurnOff();
		}
	}

	/// <summary>
	/// Runs after animation has posed the hands, so the held object follows this frame's hand
	/// positions.
	/// </summary>
	private void LateUpdate()
	{
		UpdateBindedObject();
	}

	private void UpdateMoveControl()
	{
		bool moving = false;
		bool running = false;
		// Gravity is applied as a constant velocity each frame and is dropped while movement is
		// forced by a script.
		Vector3 position = ((!forcedMoving) ? Physics.gravity : Vector3.zero);
		if (!ignoreInput)
		{
			// Player input only counts when no UI panel, cursor, cinema, disabled camera, hidden
			// virtual pad or death blocks it; otherwise only gravity moves the character.
			if (!isDead && !forcedMoving && !Cursor.visible && !GameManager.instance.UI.IsActivePanel && GameManager.isLoadingComplete && !GameManager.instance.isCinemaState && GameManager.instance.mainCamera.camera.enabled && GameManager.instance.UI.virtualPad.gameObject.activeInHierarchy && !GameManager.instance.player.isDead)
			{
				UpdateControlStandAlone();
				position += UpdateMoveControlStandAlone(ref moving, ref running);
			}
			if (enableMoving)
			{
				charController.Move(position * Time.deltaTime);
			}
			if (bindedObject != null && bindingCollision)
			{
				float num = 0.2f;
				float maxDistance = 0.6f;
				RaycastHit hitInfo;
				// Casts a 0.2-radius sphere from 0.5 above the feet up to 0.6 ahead. This keeps a
				// held object, whose solid colliders are disabled, from going into walls.
				if (Physics.SphereCast(transform.position + Vector3.up * 0.5f, num, transform.forward, out hitInfo, maxDistance, layerMask))
				{
					// Offset between the contact point, pushed out by the sphere radius, and the
					// farthest point the cast reached, flattened to the ground plane.
					Vector3 a = hitInfo.point + hitInfo.normal * num - (transform.position + transform.forward * maxDistance);
					a.y = 0f;
					float magnitude = a.magnitude;
					// Pushes back along the wall normal, scaled by how directly the character
					// faces it: the dot product is 1 when facing the wall head-on and near 0 when
					// sliding along it.
					charController.Move(hitInfo.normal * magnitude * Vector3.Dot(transform.forward, -hitInfo.normal));
				}
			}
		}
		// These flags are written every frame, so they drop to false whenever input is blocked.
		isMoving = moving;
		isRun = running;
	}

	/// <summary>
	/// Resets camera pitch to 7 and yaw to 0; stance changes and the start of forced movement call
	/// it.
	/// </summary>
	public void RefreshMoveControl()
	{
		GameManager.instance.mainCamera.localRotation.x = 7f;
		GameManager.instance.mainCamera.localRotation.y = 0f;
		charRotation = Quaternion.identity;
	}

	private void UpdateControlStandAlone()
	{
		// The hide key switches only between Standing and Hiding; pressing it while crawling does
		// nothing.
		if (GameHelper.GetKeyDown(Global.config.keyHide) || GameHelper.GetJoypadDown(Global.config.joypadLetter))
		{
			switch (standingState)
			{
			case StandingState.Standing:
				SetStandingState(StandingState.Hiding);
				break;
			case StandingState.Hiding:
				SetStandingState(StandingState.Standing);
				break;
			}
		}
		if ((GameHelper.GetKeyDown(Global.config.keyLighter) || GameHelper.GetJoypadDown(Global.config.joypadLighter)) && lighter != null)
		{
			lighter.Toggle();
		}
	}

	private Vector3 UpdateMoveControlStandAlone(ref bool moving, ref bool running)
	{
		Vector3 result = Vector3.zero;
		Vector2 zero = Vector2.zero;
		// Holding the trigger axis below -0.5 halves the raw right-stick values and ignores the
		// configured stick speeds. For example, a full stick at speed 4 gives 2 normally and 0.5
		// with the trigger held.
		float num = Input.GetAxis(Global.config.JoystickAxisTrigger);
		float num2;
		float num3;
		if (num < -0.5f)
		{
			num2 = ((!Global.config.JoyPadVertivalReversal) ? (0f - Input.GetAxis(Global.config.joypadRightVertical) / 2f) : (Input.GetAxis(Global.config.joypadRightVertical) / 2f));
			num3 = ((!Global.config.JoyPadHorizontalReversal) ? (Input.GetAxis(Global.config.joypadRightHorizontal) / 2f) : (0f - Input.GetAxis(Global.config.joypadRightHorizontal) / 2f));
		}
		else
		{
			num2 = ((!Global.config.JoyPadVertivalReversal) ? (0f - Input.GetAxis(Global.config.joypadRightVertical) * Global.config.JoypadVertivalSpeed / 2f) : (Input.GetAxis(Global.config.joypadRightVertical) * Global.config.JoypadVertivalSpeed / 2f));
			num3 = ((!Global.config.JoyPadHorizontalReversal) ? (Input.GetAxis(Global.config.joypadRightHorizontal) * Global.config.JoypadHorizontalSpeed / 2f) : (0f - Input.GetAxis(Global.config.joypadRightHorizontal) * Global.config.JoypadHorizontalSpeed / 2f));
		}
		zero.Set(Input.GetAxis("Mouse X") + num3, Input.GetAxis("Mouse Y") + num2);
		// Mouse and stick deltas are summed first and then scaled by twice the sensitivity.
		zero *= Global.config.controlSensitivity * 2f;
		// Horizontal look turns the whole body around world up; only pitch goes to the camera.
		transform.rotation = Quaternion.Euler(0f, zero.x, 0f) * transform.rotation;
		float num4 = Mathf.Clamp(zero.y, 0f - maxAngularVelocity, maxAngularVelocity);
		// Pitch stays within -40 to 80 degrees when standing and -30 to 60 in any other stance.
		GameManager.instance.mainCamera.localRotation.x = ((standingState != 0) ? Mathf.Clamp(GameManager.instance.mainCamera.localRotation.x - num4 - num2, -30f, 60f) : Mathf.Clamp(GameManager.instance.mainCamera.localRotation.x - num4 - num2, -40f, 80f));
		GameManager.instance.mainCamera.localRotation.y = 0f;
		Vector2 zero2 = Vector2.zero;
		if (GameHelper.GetKey(Global.config.keyLeft))
		{
			zero2.x -= 1f;
		}
		if (GameHelper.GetKey(Global.config.keyRight))
		{
			zero2.x += 1f;
		}
		if (GameHelper.GetKey(Global.config.keyForward))
		{
			zero2.y += 1f;
		}
		if (GameHelper.GetKey(Global.config.keyBackward))
		{
			zero2.y -= 1f;
		}
		zero2.x += Input.GetAxis(Global.config.joypadHorizontal);
		zero2.y += 0f - Input.GetAxis(Global.config.joypadVertical);
		// Normalising gives any non-negligible input unit length (diagonal 1,1 becomes about 0.707
		// each), so the 0.25 threshold below is met by any real stick or key input.
		zero2.Normalize();
		moving = zero2.sqrMagnitude > 0.25f;
		if (moving)
		{
			running = moving && (GameHelper.GetKey(Global.config.keyRun) || GameHelper.GetJoypad(Global.config.joypadRun));
			// Running is refused while holding an object, while breathless, or when the move
			// points more than 45 degrees backward (y below -cos 45).
			if (bindedObject != null || Global.playerInfo.breathless || zero2.y < -0.7071f)
			{
				running = false;
			}
			// Trying to run while hiding stands the player up, so the run continues from Standing.
			if (standingState == StandingState.Hiding && running)
			{
				SetStandingState(StandingState.Standing);
			}
			if (standingState != 0)
			{
				running = false;
			}
			if (standingState == StandingState.Standing)
			{
				// The speed depends on direction: walking gives 1.5; running within 45 degrees of
				// forward gives 3; running sideways gives 1.5 + (3 - 1.5) * 0.5 = 2.25.
				result += (transform.right * zero2.x + transform.forward * zero2.y) * ((!running) ? walkSpeed : ((!(zero2.y > 0.7071f)) ? (walkSpeed + (runSpeed - walkSpeed) * 0.5f) : runSpeed));
			}
			else
			{
				// Hiding or crawling always moves at half walk speed, 0.75.
				result += (transform.right * zero2.x + transform.forward * zero2.y) * (walkSpeed * 0.5f);
			}
		}
		return result;
	}

	private void UpdateBindedObject()
	{
		// Only bind index 6 is placed here. Other hold types are not moved by this method.
		if (GetBindObjectIndex() == 6 && bindedObject != null && nodeRightHand != null && nodeLeftHand != null)
		{
			// Midpoint of the two hand nodes plus bindingPosition, with bindingPosition turned
			// into the mesh's orientation.
			bindedObject.transform.position = nodeRightHand.transform.position + (nodeLeftHand.transform.position - nodeRightHand.transform.position) * 0.5f + mesh.transform.TransformDirection(bindingPosition);
			bindedObject.transform.rotation = mesh.transform.rotation;
		}
	}

	private void AttachCharacterRootNodeAtHead()
	{
		if (GetCharacterRootNodeBehaviour())
		{
			GetCharacterRootNodeBehaviour().transform.parent = nodeHeadCamera;
			GetCharacterRootNodeBehaviour().transform.localPosition = Vector3.zero;
		}
	}

	private void AttachCharacterRootNodeAtBody()
	{
		if (GetCharacterRootNodeBehaviour())
		{
			GetCharacterRootNodeBehaviour().transform.parent = mCharacterRootNodeParent;
			GetCharacterRootNodeBehaviour().transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Does nothing when the stance is unchanged, and refuses Hiding while an object is bound.
	/// Every other accepted call ends by resetting the camera pitch.
	/// </summary>
	public void SetStandingState(StandingState state)
	{
		if (standingState == state)
		{
			return;
		}
		if (state == StandingState.Hiding && bindedObject != null)
		{
			return;
		}
		switch (standingState)
		{
		case StandingState.Standing:
		case StandingState.Hiding:
			if (state == StandingState.Crawling)
			{
				// Crawling lowers the controller by 0.8 and its centre by 0.4, half the height
				// change, so the bottom of the capsule stays where it was.
				charController.height -= 0.8f;
				Vector3 center3 = charController.center;
				center3.y -= 0.4f;
				charController.center = center3;
				mBodyRenderer.localBounds = mSitBodyBounds;
				AttachCharacterRootNodeAtHead();
			}
			if (state == StandingState.Hiding)
			{
				mBodyRenderer.localBounds = mSitBodyBounds;
				AttachCharacterRootNodeAtHead();
			}
			if (state == StandingState.Standing)
			{
				mBodyRenderer.localBounds = mBodyBounds;
				// Returning the root node to the body is delayed 0.5 s via Invoke by name, so
				// renaming that method would silently stop the call.
				Invoke("AttachCharacterRootNodeAtBody", 0.5f);
			}
			// Each stance change made from Standing or Hiding costs 3 breath.
			GameManager.instance.UpdateBreath(-3f);
			// Leaving Standing prompts the two NPCs to check for hiding, if their transforms
			// exist.
			if (standingState == StandingState.Standing)
			{
				if (GameManager.instance.dalSu.transform)
				{
					GameManager.instance.dalSu.CheckTolietHide();
				}
				if (GameManager.instance.bonGu.transform)
				{
					GameManager.instance.bonGu.CheckTolietHide();
				}
			}
			standingState = state;
			break;
		case StandingState.Crawling:
			if (state == StandingState.Standing)
			{
				// Reverses the crawl resize exactly (+0.8 height, +0.4 centre) so the controller
				// matches the standing size again.
				charController.height += 0.8f;
				Vector3 center2 = charController.center;
				center2.y += 0.4f;
				charController.center = center2;
				standingState = state;
				mBodyRenderer.localBounds = mBodyBounds;
				Invoke("AttachCharacterRootNodeAtBody", 0.5f);
			}
			else
			{
				mBodyRenderer.localBounds = mSitBodyBounds;
				AttachCharacterRootNodeAtHead();
			}
			break;
		}
		RefreshMoveControl();
	}

	/// <summary>
	/// The holdable type decides whether the player is locked in place: carried objects set
	/// ignoreInput until released or until HoldObjectEnd.
	/// </summary>
	public void BindingObject(GameObject bindObject, Vector3 position, bool bindCollision)
	{
		if (bindedObject != null)
		{
			return;
		}
		bindedObject = bindObject;
		mHoldableObject = bindedObject.GetComponent<HoldableObject>();
		if (mHoldableObject && mHoldableObject.GetHoldableObjectType() == HoldableObject.HoldObjectTypes.Carried)
		{
			ignoreInput = true;
		}
		bindingPosition = position;
		bindingCollision = bindCollision;
		Rigidbody component = bindedObject.GetComponent<Rigidbody>();
		if (component != null)
		{
			// The held body is made kinematic and weightless so physics does not fight the
			// per-frame placement.
			component.useGravity = false;
			component.isKinematic = true;
		}
		// Includes inactive children; trigger colliders stay on so trigger volumes keep working.
		Collider[] componentsInChildren = bindedObject.GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (!componentsInChildren[i].isTrigger)
			{
				componentsInChildren[i].enabled = false;
			}
		}
		lighter.TurnOff();
		// Holding forces Standing, which drops any hiding or crawling stance.
		SetStandingState(StandingState.Standing);
	}

	public void UnbindingObject()
	{
		if (bindedObject == null)
		{
			return;
		}
		if (mHoldableObject)
		{
			if (mHoldableObject.GetHoldableObjectType() == HoldableObject.HoldObjectTypes.Carried)
			{
				ignoreInput = false;
			}
			mHoldableObject.ClearTarget();
			mHoldableObject = null;
		}
		// The object is dropped 0.5 ahead of the player before its colliders come back.
		bindedObject.transform.position = transform.position + transform.forward * 0.5f;
		Collider[] componentsInChildren = bindedObject.GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (!componentsInChildren[i].isTrigger)
			{
				componentsInChildren[i].enabled = true;
			}
		}
		bindedObject = null;
		animator.SetBool("IsHoldObject", false);
	}

	/// <summary>
	/// While forced, UpdateMoveControl removes gravity and skips player input, and the animator
	/// shows walking.
	/// </summary>
	public void SetForcedMoving(bool set)
	{
		forcedMoving = set;
		if (forcedMoving)
		{
			RefreshMoveControl();
		}
	}

	public void TRG_EnableMoving(EventTriggerMessage message)
	{
		enableMoving = message.boolParam;
	}

	public void TRG_SetStandingState(EventTriggerMessage message)
	{
		SetStandingState((StandingState)message.intParam);
	}

	public void TRG_Damage(EventTriggerMessage message)
	{
		TakeDamage(message.floatParam, Vector3.zero);
	}

	public void TRG_Breath(EventTriggerMessage message)
	{
		GameManager.instance.UpdateBreath(message.floatParam);
	}

	public void TRG_Lighter(EventTriggerMessage message)
	{
		if (lighter != null)
		{
			if (message.boolParam)
			{
				lighter.TurnOn();
			}
			else
			{
				lighter.TurnOff();
			}
		}
	}

	public void TRG_RefreshMoveControl(EventTriggerMessage message)
	{
		RefreshMoveControl();
	}

	public void TRG_ForcedMoving(EventTriggerMessage message)
	{
		SetForcedMoving(message.boolParam);
	}

	public void TRG_ForcedFirstPersonView(EventTriggerMessage message)
	{
		forcedFirstPersonView = message.boolParam;
	}

	/// <summary>
	/// Damage is scaled by the difficulty factor and HP is floored at 0: with 10 HP, damage 4 and
	/// factor 1.5, HP becomes 4. Ignored while dead or in godMode.
	/// </summary>
	public override void OnDamage(float damage, Vector3 dir)
	{
		if (isDead || godMode)
		{
			return;
		}
		Global.playerInfo.curHP = Mathf.Max(Global.playerInfo.curHP - damage * Constants.damageModFactor[(int)Global.playerInfo.difficulty - 1], 0f);
		if (Global.playerInfo.curHP > 0f)
		{
			VibrationManager.Instance.StartVibrationByID(2);
		}
		VibrationManager.Instance.SetLightBar();
		// Death is tested against Epsilon, so any HP left at or below it counts as zero.
		if (Global.playerInfo.curHP < Mathf.Epsilon)
		{
			isDead = true;
			ignoreInput = true;
			Global.playerInfo.curHP = 0f;
			VibrationManager.Instance.SetLightBar();
			OnDie();
		}
		if (GameManager.instance.UI.bloodyRect != null)
		{
			GameManager.instance.UI.bloodyRect.OnDamaged();
		}
		if (GameManager.instance.mainCamera != null)
		{
			// The hit direction uses only the horizontal components; a zero direction, as
			// TRG_Damage passes, normalises to zero.
			Vector2 vector = new Vector2(dir.x, dir.z);
			GameManager.instance.mainCamera.SetHitDamageEffect(1f, vector.normalized);
		}
		if (GameManager.instance.pointCamera != null && GameManager.instance.pointCamera.camera.enabled && GameManager.instance.pointCamera.viewType == PointCameraBehaviour.ViewType.Observer)
		{
			GameManager.instance.pointCamera.EndPointCamera();
		}
	}

	/// <summary>
	/// Called from OnDamage on death; ends an active point camera, records a collection ending and
	/// starts CoroutineDie by name.
	/// </summary>
	public override void OnDie()
	{
		if (GameManager.instance.pointCamera.viewType > PointCameraBehaviour.ViewType.Stop)
		{
			GameManager.instance.pointCamera.EndPointCamera(false);
		}
		Singleton<AccountManager>.Instance.CollectionEnding.SetCollectEnding(8);
		// Returns the controller to its smaller radius in case a held object had widened it.
		charController.radius = m_MinControllerRadius;
		Global.soundManager.PlayAudioBypass("SFX_System_Die");
		VibrationManager.Instance.StartVibrationByID(1);
		StartCoroutine("CoroutineDie", false);
	}

	/// <summary>
	/// Skips the death sound, vibration and ending record of OnDie, and the coroutine skips the
	/// death animation and its 5 s wait.
	/// </summary>
	public void DieSuddenly()
	{
		isDead = true;
		StartCoroutine("CoroutineDie", true);
	}

	private IEnumerator CoroutineDie(bool sudden)
	{
		// Waits one frame before starting the death sequence.
		yield return null;
		if (!sudden)
		{
			if (animator != null)
			{
				animator.Play("Die");
			}
			// A normal death runs for about 13 s before reloading: 5 s of animation, 3 s on the
			// panel and a 5 s fade. A sudden death skips the first 5 s.
			yield return new WaitForSeconds(5f);
		}
		Global.soundManager.PlayAudioBypass("SFX_UI_Gameover_Up");
		if (Plugins.GameCenter.IsAuthenticated())
		{
			Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_24", 1);
			Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_7", 10);
			Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_8", 50);
			Plugins.GameCenter.ReportAchivement("ACHIEVEMENT_9", 100);
		}
		if (GameManager.instance.UI.dieDescription != null)
		{
			if (Global.playerInfo.difficulty == LevelofDifficulty.VeryHard)
			{
				if (Global.playerInfo.HasItem(40040))
				{
					GameManager.instance.UI.dieDescription.text = Global.stringManager.GetString("UI_GAMEOVER_VERYHARD_DESC1");
					// The count shown is the held quantity of item 40040 minus one.
					GameManager.instance.UI.dieMagicPenCount.text = string.Format(Global.stringManager.GetString("UI_GAMEOVER_VERYHARD_DESC2"), Global.playerInfo.GetItemQuantity(40040) - 1);
				}
				else
				{
					GameManager.instance.UI.dieDescription.text = Global.stringManager.GetString("UI_GAMEOVER_VERYHARD_DESC3");
					GameManager.instance.UI.dieMagicPenCount.text = string.Empty;
				}
			}
			else
			{
				if (GameManager.instance.UI.dyingMessageType == GameInterface.e_DyingMessageType.Common)
				{
					GameManager.instance.UI.dieDescription.text = Global.stringManager.GetString("UI_GAMEOVER_DESC");
				}
				else if (GameManager.instance.UI.dyingMessageType == GameInterface.e_DyingMessageType.EunMiChase)
				{
					GameManager.instance.UI.dieDescription.text = Global.stringManager.GetString("UI_GAMEOVER_DESC1");
				}
				else if (GameManager.instance.UI.dyingMessageType == GameInterface.e_DyingMessageType.BlackGhost)
				{
					GameManager.instance.UI.dieDescription.text = Global.stringManager.GetString("UI_GAMEOVER_DESC2");
				}
				GameManager.instance.UI.dieMagicPenCount.text = string.Empty;
				// The message type is cleared once shown, so the next death starts from None.
				GameManager.instance.UI.dyingMessageType = GameInterface.e_DyingMessageType.None;
			}
		}
		if (GameManager.instance.UI.diePanel != null)
		{
			GameManager.instance.UI.diePanel.SetActive(true);
			VibrationManager.Instance.StartVibrationByID(57);
		}
		yield return new WaitForSeconds(3f);
		// Looks for a root-level object named ScreenFader; the fade and its wait happen only when
		// the component is found.
		ScreenFaderBehaviour screenFaderBehaviour = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
		if (screenFaderBehaviour != null)
		{
			screenFaderBehaviour.duration = 2f;
			screenFaderBehaviour.FadeOut();
			yield return new WaitForSeconds(5f);
		}
		GameManager.instance.ReloadAutoSave();
	}

	public override GameObject OnLoadMesh()
	{
		// The costume is looked up for the character that matches the current scenario.
		AccountManager.Character character = ((!Global.playerInfo.isSubScenario) ? AccountManager.Character.LeeHeeMin : AccountManager.Character.YooMinJi);
		int clothedCostumeIndex = Singleton<AccountManager>.Instance.GetClothedCostumeIndex(character);
		if (!Global.costumeDataManager.CheckResource(Global.costumeDataManager.GetCostumeDataList(character).Find((CostumeData x) => x.ID == clothedCostumeIndex)))
		{
			Utils.WDLogger.LogError("의상 데이터가 없음 : " + character + " - " + clothedCostumeIndex);
			// If the costume resource or data is missing, the error is logged and the default mesh
			// is used.
			return meshPrefab;
		}
		CostumeData costumeData = Global.costumeDataManager.GetCostumeData(clothedCostumeIndex);
		if (costumeData == null)
		{
			Utils.WDLogger.LogError("의상 데이터가 없음 : " + character + " - " + clothedCostumeIndex);
			return meshPrefab;
		}
		GameObject result = null;
		if (result == null)
		{
			result = ((!Global.playerInfo.isSubScenario) ? meshPrefab : minjiPrefab);
		}
		return result;
	}

	public override void OnLoadedMesh(GameObject meshObject)
	{
		base.OnLoadedMesh(meshObject);
		// In the sub scenario the loaded model gets its own tag and layer; the "Bip001 Root" bone
		// is tagged Player, and dynamic bone components are removed at once.
		if (Global.playerInfo.isSubScenario)
		{
			meshObject.tag = "HeeMin";
			GameObject gameObject = GameHelper.HardFindGameObject(meshObject, "Bip001 Root", true);
			if (gameObject != null)
			{
				gameObject.tag = "Player";
			}
			int layer = LayerMask.NameToLayer("HeeMin");
			Renderer[] componentsInChildren = meshObject.GetComponentsInChildren<Renderer>();
			foreach (Renderer renderer in componentsInChildren)
			{
				renderer.gameObject.layer = layer;
			}
			DynamicBoneEx[] componentsInChildren2 = meshObject.GetComponentsInChildren<DynamicBoneEx>();
			for (int j = 0; j < componentsInChildren2.Length; j++)
			{
				Object.DestroyImmediate(componentsInChildren2[j]);
			}
			DynamicBoneColliderEx[] componentsInChildren3 = meshObject.GetComponentsInChildren<DynamicBoneColliderEx>();
			for (int k = 0; k < componentsInChildren3.Length; k++)
			{
				Object.DestroyImmediate(componentsInChildren3[k]);
			}
		}
		// Each attachment node is looked up by name, including inactive children; if a name is not
		// found, the previous node reference is kept.
		GameObject gameObject2 = GameHelper.HardFindGameObject(meshObject, "Camera", true);
		if (gameObject2 != null)
		{
			nodeHeadCamera = gameObject2.transform;
		}
		gameObject2 = GameHelper.HardFindGameObject(meshObject, "Bip001 Prop1", true);
		if (gameObject2 != null)
		{
			nodeRightHand = gameObject2.transform;
		}
		gameObject2 = GameHelper.HardFindGameObject(meshObject, "Bip001 Prop2", true);
		if (gameObject2 != null)
		{
			nodeLeftHand = gameObject2.transform;
		}
		gameObject2 = GameHelper.HardFindGameObject(meshObject, "Lighter", true);
		if (gameObject2 != null)
		{
			nodeLighter = gameObject2.transform;
		}
	}

	public override void OnUpdateHeadTracer()
	{
		if (headTracer != null)
		{
			headTracer.enabled = false;
		}
	}

	/// <summary>
	/// While movement is forced, the animator always shows walking.
	/// </summary>
	public override void OnUpdateAnimatorParam()
	{
		animator.SetBool("isMoving", forcedMoving ? true : isMoving);
		animator.SetBool("isRun", isRun);
		int bindObjectIndex = GetBindObjectIndex();
		animator.SetInteger("holdType", bindObjectIndex);
		if (charController)
		{
			// Lerp clamps t to the 0..1 range, so bind index 0 gives the minimum radius and any
			// index of 1 or more gives the maximum.
			charController.radius = Mathf.Lerp(m_MinControllerRadius, m_MaxControllerRadius, bindObjectIndex);
		}
	}

	public override void OnPlaySound(string sndName)
	{
		// Footstep events are dropped during cinema and limited to one every 0.2 s; every other
		// sound goes to the base class.
		if (sndName.Contains("footstep"))
		{
			if (GameManager.instance.isCinemaState)
			{
				return;
			}
			if (Time.time < footstepTime)
			{
				return;
			}
			footstepTime = Time.time + 0.2f;
			if (footAudioComponent == null)
			{
				footstepName.Length = 0;
				footstepName.Append("SFX_Footstep_");
				// A nonzero zone material takes priority over the map default. For example, a wood
				// zone while running gives "SFX_Footstep_Wood_M_Shoes_R".
				if (zoneTrigger != null && zoneTrigger.zoneMaterial != 0)
				{
					switch (zoneTrigger.zoneMaterial)
					{
					case ZoneTriggerBehaviour.ZoneMaterial.Wood:
						footstepName.Append("Wood_");
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Stone:
						footstepName.Append("Stone_");
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Tiled:
						footstepName.Append("Tiled_");
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Carpet:
						footstepName.Append("Carpet_");
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Vent:
						footstepName.Append("Vent_");
						break;
					default:
						footstepName.Append("Stone_");
						break;
					}
				}
				else
				{
					switch (Global.playerInfo.mapID)
					{
					case MapType.MainBuilding1:
					case MapType.MainBuilding2:
						footstepName.Append("Wood_");
						break;
					case MapType.NewBuilding:
						footstepName.Append("Tiled_");
						break;
					case MapType.Hall:
						footstepName.Append("Carpet_");
						break;
					case MapType.Maze:
						footstepName.Append("Maze_");
						break;
					default:
						footstepName.Append("Stone_");
						break;
					}
				}
				footstepName.Append(isRun ? "M_Shoes_R" : "M_Shoes_W");
				switch (standingState)
				{
				case StandingState.Standing:
				case StandingState.Crawling:
					Global.soundManager.PlayAudioBypass(footstepName.ToString());
					break;
				// Hiding steps play through a 2D source at half volume and pitch 0.7.
				case StandingState.Hiding:
				{
					Sound.SoundSource output = null;
					Global.soundManager.GetAudioSource2D(footstepName.ToString(), string.Empty, out output);
					if (output)
					{
						output.audioSource.volume *= 0.5f;
						output.audioSource.pitch = 0.7f;
						output.Play();
					}
					break;
				}
				}
			}
			else
			{
				if (!isMoving)
				{
					return;
				}
				FootAudioType fType = FootAudioType.Stone;
				FootDir foot = FootDir.Left;
				// The token after the first underscore picks the foot: "L" means left, any other
				// value means right.
				string[] array = sndName.Split('_');
				if (array[1] == "L")
				{
					foot = FootDir.Left;
				}
				else
				{
					foot = FootDir.Right;
				}
				if (zoneTrigger != null && zoneTrigger.zoneMaterial != 0)
				{
					fType = CommonUtil.GetFootAudioTypeAtZoneMaterial(zoneTrigger.zoneMaterial);
				}
				else
				{
					fType = CommonUtil.GetFootAudioTypeAtMapType(Global.playerInfo.mapID);
				}
				switch (standingState)
				{
				case StandingState.Standing:
				case StandingState.Crawling:
					footAudioComponent.PlayAudio2D(foot, fType, isRun);
					break;
				case StandingState.Hiding:
					footAudioComponent.PlayAudio2D(foot, fType, isRun, true);
					break;
				}
			}
		}
		else
		{
			base.OnPlaySound(sndName);
		}
	}

	public override void OnCinemaEvent(bool enable)
	{
		base.OnCinemaEvent(enable);
		// Entering a cinema clears the movement flags and animator at once, instead of waiting for
		// the next update.
		if (enable && animator != null && animator.gameObject.activeInHierarchy)
		{
			isMoving = false;
			isRun = false;
			animator.SetBool("isMoving", false);
			animator.SetBool("isRun", false);
		}
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Only objects on the PhysicsObject layer react to the controller bumping into them.
		if (((1 << hit.gameObject.layer) & layerPhysics) == 0)
		{
			return;
		}
		Rigidbody attachedRigidbody = hit.collider.attachedRigidbody;
		if (!(attachedRigidbody == null) && !attachedRigidbody.isKinematic)
		{
			Vector3 normalized = (hit.transform.position - transform.position).normalized;
			// Non-kinematic bodies are pushed at 2 units per second along the line from the
			// player's position to the hit object's position.
			attachedRigidbody.velocity = normalized * 2f;
		}
	}

	/// <summary>
	/// Returns 0 when nothing is held and the lighter is off, 1 when nothing is held and the
	/// lighter is on, and the holdable type's integer value when a HoldableObject is held. A held
	/// object without a HoldableObject returns 0.
	/// </summary>
	private int GetBindObjectIndex()
	{
		if (bindedObject == null)
		{
			if (lighter.isOn)
			{
				return 1;
			}
		}
		else if (mHoldableObject)
		{
			return (int)mHoldableObject.GetHoldableObjectType();
		}
		return 0;
	}

	/// <summary>
	/// Receives animation-event names; unknown names are ignored.
	/// </summary>
	public void ReceiveEventMessage(string message)
	{
		if (message == "HoldObject")
		{
			HoldObject();
		}
		else if (message == "HoldObjectStart")
		{
			HoldObjectStart();
		}
		else if (message == "HoldObjectEnd")
		{
			HoldObjectEnd();
		}
	}

	/// <summary>
	/// Sends the holdable to the right-hand node; carried objects also start their smooth position
	/// follow.
	/// </summary>
	private void HoldObject()
	{
		if (mHoldableObject)
		{
			mHoldableObject.SetTarget(nodeRightHand);
			if (mHoldableObject.GetHoldableObjectType() == HoldableObject.HoldObjectTypes.Carried)
			{
				mHoldableObject.SmoothDampPosition();
			}
		}
	}

	private void HoldObjectStart()
	{
		if (mHoldableObject)
		{
			animator.SetBool("IsHoldObject", true);
			if (mHoldableObject.GetHoldableObjectType() == HoldableObject.HoldObjectTypes.Carried)
			{
				((Component)mHoldableObject).GetComponent<NonPlayerBehaviour>().animator.SetTrigger("Carried");
				ignoreInput = true;
			}
		}
	}

	private void HoldObjectEnd()
	{
		if (mHoldableObject && mHoldableObject.GetHoldableObjectType() == HoldableObject.HoldObjectTypes.Carried)
		{
			ignoreInput = false;
		}
	}
}
