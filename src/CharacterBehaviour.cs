/*
 * The base of every character: the player, the NPCs, the security guard and the ghosts.
 * Awake takes the CharacterController and loads the mesh (the prefab that OnLoadMesh names, as a child
 * at the character's origin; without one, the child already holding an Animator) unless one is already
 * loaded, then calls OnAwake, so every subclass finds its mesh from its first OnEnable, even one whose
 * own Start hides this one. Start calls OnStart. OnEnable and OnDisable call OnEnabled and
 * OnDisabled. Update calls OnUpdate, then OnUpdateAnimatorParam when there is an animator and
 * OnUpdateHeadTracer when there is a head tracer. OnLoadedMesh picks up the mesh's Animator, head
 * tracer, foot audio and root node, tells the facial animation about the new mesh, and puts a
 * relay on the Animator's object so its animation events (PlaySound, ReceiveEventMessage) reach the
 * character. TakeDamage hands on to OnDamage. ZoneTriggerBehaviour sets zoneTrigger while the
 * character stands in a zone.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBehaviour : MonoBehaviour, ZoneTriggerBehaviour.IOccupant
{
	public GameObject meshPrefab;

	// Which character of the account this is (e.g. SonDalSu for the guard DalSu).
	public AccountManager.Character character;

	// Walk and run speeds in metres per second, turn speed in degrees per second (the player's values).
	public float walkSpeed = 1.5f;
	public float runSpeed = 3f;
	public float angularVelocity = 50f;

	// Filled by the editor's costume builder.
	[HideInInspector]
	public List<SkinnedMeshRenderer> meshRenderers = new List<SkinnedMeshRenderer>();

	[HideInInspector]
	public AnimatorExtend animatorExtend;

	[HideInInspector]
	public Animator animator;

	[HideInInspector]
	public HeadTraceBehaviour headTracer;

	[HideInInspector]
	public FootAudioComponent footAudioComponent;

	public GameObject mesh { get; protected set; }

	public bool isMeshLoaded { get; private set; }

	public CharacterController charController { get; protected set; }

	public ZoneTriggerBehaviour zoneTrigger { get; set; }

	// The mesh's CharacterRootNodeBehaviour transform (the mesh itself when it has none).
	public Transform rootNode { get; protected set; }

	public bool isMoving { get; protected set; }

	public bool isRun { get; protected set; }

	public bool isDead { get; protected set; }

	#region Mono
	void Awake()
	{
		charController = GetComponent<CharacterController>();
		if (mesh == null)
		{
			ReloadMesh();
		}
		OnAwake();
	}

	void Start()
	{
		OnStart();
	}

	void OnEnable()
	{
		OnEnabled();
	}

	void OnDisable()
	{
		OnDisabled();
	}

	void Update()
	{
		OnUpdate();
		if (animator != null)
		{
			OnUpdateAnimatorParam();
		}
		if (headTracer != null)
		{
			OnUpdateHeadTracer();
		}
	}
	#endregion

	#region Mesh
	public void ReloadMesh()
	{
		ReloadMesh(OnLoadMesh());
	}

	public void ReloadMesh(GameObject prefab)
	{
		// A character without a mesh prefab keeps its mesh, or takes the one under it that holds its Animator.
		if (prefab == null)
		{
			Animator child = GetComponentInChildren<Animator>(true);
			if (mesh == null && child != null && child.gameObject != gameObject)
			{
				mesh = child.gameObject;
				isMeshLoaded = true;
				OnLoadedMesh(mesh);
			}
			return;
		}
		if (mesh != null)
		{
			Destroy(mesh);
			mesh = null;
		}
		isMeshLoaded = false;
		animator = null;
		headTracer = null;
		rootNode = null;

		GameObject meshObject = Instantiate(prefab) as GameObject;
		if (meshObject == null)
		{
			Utils.WDLogger.LogError("Invalid mesh prefab", gameObject);
			return;
		}
		meshObject.SetActive(true);
		meshObject.transform.parent = transform;
		meshObject.transform.localPosition = Vector3.zero;
		meshObject.transform.localRotation = Quaternion.identity;
		meshObject.transform.localScale = Vector3.one;
		mesh = meshObject;
		isMeshLoaded = true;
		OnLoadedMesh(meshObject);
	}
	#endregion

	#region Public
	public void TakeDamage(float damage, Vector3 dir)
	{
		OnDamage(damage, dir);
	}

	public int GetCurrentFloor()
	{
		return GameHelper.GetCurrentFloor(transform.position);
	}

	// Animation event: a sound name (footstep_L/R or a clip name) to play for this character.
	public void PlaySound(string sndName)
	{
		OnPlaySound(sndName);
	}
	#endregion

	#region Virtual
	public virtual void OnAwake()
	{
	}

	public virtual void OnStart()
	{
	}

	public virtual void OnEnabled()
	{
	}

	public virtual void OnDisabled()
	{
	}

	public virtual void OnUpdate()
	{
	}

	public virtual void OnUpdateAnimatorParam()
	{
	}

	public virtual void OnUpdateHeadTracer()
	{
	}

	public virtual void OnCinemaEvent(bool enable)
	{
	}

	public virtual void OnDamage(float damage, Vector3 dir)
	{
	}

	public virtual void OnDie()
	{
	}

	public virtual GameObject OnLoadMesh()
	{
		return meshPrefab;
	}

	public virtual void OnLoadedMesh(GameObject meshObject)
	{
		animator = meshObject.GetComponentInChildren<Animator>(true);
		headTracer = meshObject.GetComponentInChildren<HeadTraceBehaviour>(true);
		footAudioComponent = meshObject.GetComponentInChildren<FootAudioComponent>(true);
		if (footAudioComponent == null)
		{
			footAudioComponent = GetComponent<FootAudioComponent>();
		}
		CharacterRootNodeBehaviour rootNodeBehaviour = meshObject.GetComponentInChildren<CharacterRootNodeBehaviour>(true);
		rootNode = (rootNodeBehaviour != null) ? rootNodeBehaviour.transform : meshObject.transform;

		FacialAnimationBehaviour facial = GetComponent<FacialAnimationBehaviour>();
		if (facial != null)
		{
			facial.OnReloadMesh(meshObject);
		}

		// Animation events go to the Animator's object; the relay hands them to this character.
		if (animator != null && animator.gameObject != gameObject)
		{
			CharacterAnimationEventRelay relay = animator.GetComponent<CharacterAnimationEventRelay>();
			if (relay == null)
			{
				relay = animator.gameObject.AddComponent<CharacterAnimationEventRelay>();
			}
			relay.character = this;
		}
	}

	public virtual void OnPlaySound(string sndName)
	{
		Global.soundManager.PlayAudioSFX(sndName, string.Empty, transform.position);
	}
	#endregion
}
