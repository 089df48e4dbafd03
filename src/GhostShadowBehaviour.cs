/*
 * Drives a ghost that patrols, chases and strikes the player, built from coroutines that start and
 * stop each other by name. GhostShadowSpawn sets up components, raises the body out of the ground,
 * and starts one patrol path plus the sight and attack loops. CoroutineSight switches to
 * GhostShadowTargeting when it sees a standing player. Targeting returns to patrol when the player
 * gets far away, or hands off to CoroutineSightphase when the player stops standing, and that
 * phase can escalate to CoroutineJumpAttack. SetTargeting starts a timed GhostShadowPursuit
 * instead. A hit on the player puts the ghost back at its spawn point and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class GhostShadowBehaviour : MonoBehaviour {

	/// <summary>
	/// Only Line, Quadrangle and rectangle have a patrol coroutine; with the other values the sight
	/// and attack loops still run but the ghost does not patrol.
	/// </summary>
	public enum MovePath
	{
		NONE,
		Line,
		Triangle,
		Quadrangle,
		rectangle,
    }

	/// <summary>
	/// Pose recorded at spawn; an attack in CoroutineAttack restores it before the object is
	/// deactivated.
	/// </summary>
	private Vector3 SpawnPosition = Vector3.zero;
	private Quaternion SpawnRotation;

	public Transform headTransform;
	public MovePath eMovePath;

	/// <summary>
	/// Ends of the current patrol leg; the Line patrol swaps them, while the Quadrangle and
	/// rectangle patrols only replace EndPosition.
	/// </summary>
	Vector3 StartPosition = Vector3.zero;
	Vector3 EndPosition = Vector3.zero;

	public float movespeed = 0.5f;
	public float attackRange = 0.5f;
	public float MoveDistance = 1.0f;

	Animator animator;
	
	Vector3 MinErrorRange = Vector3.zero;
	Vector3 MaxErrorRange = Vector3.zero;

	ParticleSystem[] effects;

	private Vector3 HeadPos = Vector3.zero;

	/// <summary>
	/// Compared with a squared distance in GhostShadowTargeting, so the default 30 lets the player
	/// get about 5.5 units away before the ghost gives up.
	/// </summary>
	public float MaxTargetDistante = 30f;

	UnityEngine.AI.NavMeshPath path;
	public bool bIsTargeting = false; //타겟에 근접했는지
	LayerMask layerMask = (LayerMask)~0;
	/// <summary>
	/// Seconds spent in GhostShadowPursuit, checked against PursuitTime and reset by repeated
	/// SetTargeting calls.
	/// </summary>
	private float SetTargetingTime;
	private ParticleSystem particle;

	/// <summary>
	/// phaseTime limits CoroutineSightphase; sightAngleMin and GhostDistance drive the normal sight
	/// check, and sightAngleMin1 and GhostDistance2 drive the wider but shorter check of the search
	/// phase.
	/// </summary>
	public float phaseTime = 2.0f;
	public float sightAngleMin = 130f;
	public float sightAngleMin1 = 170f;
	public float GhostDistance = 3.0f;
	public float GhostDistanc1 = 2.5f;
	public float GhostDistance2 = 1.5f;
	public float PursuitTime = 3f;
	public float Breath;
	public float Damage;
	/// <summary>
	/// headTransform must be assigned before Awake, because its position is read here.
	/// </summary>
	void Awake()
	{
		MinErrorRange.z = -0.1f;
		MaxErrorRange.z = 0.1f;
		HeadPos = headTransform.position;

		GameObject particleObj = GameHelper.HardFindGameObject(gameObject, "Particle System_Head", true);
		if(particleObj != null)
			particle = particleObj.GetComponent<ParticleSystem>();
	}

	void OnEnable()
	{

	}
	/// <summary>
	/// Switches between a full leg and a half leg in the rectangle patrol.
	/// </summary>
	bool bIsHafe = false;
	public bool IndicatorState = false;
	/// <summary>
	/// Must run before any behaviour coroutine, because it fills animator, effects and path, which
	/// they use. The first patrol leg starts at the current position and ends MoveDistance ahead,
	/// which is 1 unit forward with the default.
	/// </summary>
	public void GhostShadowSpawn()
	{
		layerMask = LayerMask.GetMask("Default", "CharacterContainer");
		animator = GetComponent<Animator>();
		effects = GetComponentsInChildren<ParticleSystem>(true);
		
		// Effects start hidden so that CoroutineRise can show each one as it rises past the final
		// height.
		for (int i = 0; i < effects.Length; ++i)
		{
			effects[i].gameObject.SetActive(false);
		}

		path = new UnityEngine.AI.NavMeshPath();
		SpawnPosition = transform.position;
		SpawnRotation = transform.rotation;
		StartPosition = transform.position;
		EndPosition = StartPosition + transform.forward * MoveDistance;

		// The ghost starts 1.2 units below its placed position and rises up to it.
		Vector3 fStartPos = transform.position - Vector3.up * 1.2f;
		Vector3 fEndPos = transform.position;
		StartCoroutine(CoroutineRise(fStartPos, fEndPos));

		if(eMovePath == MovePath.Line)
        {
			StartCoroutine("GhostShadowPatrolforLine");
		}

		if(eMovePath == MovePath.Quadrangle)
        {
			StartCoroutine("GhostShadowPatrolforQuadrangle");
		}
		if(eMovePath == MovePath.rectangle)
		{
			StartCoroutine("GhostShadowPatrolforRectangle");
		}

		// The key includes the instance id, so stopping it later only affects this ghost's
		// footstep loop.
		Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Footstep", "SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), gameObject);
		StartCoroutine("CoroutineSight");
		StartCoroutine("CoroutineAttack");
	}

	/// <summary>
	/// f grows by 0.8 per second, so the rise takes about 1.25 seconds; afterwards the position is
	/// set exactly to fEndPos and every effect is turned on, even one that never rose above the end
	/// height.
	/// </summary>
	IEnumerator CoroutineRise(Vector3 fStartPos, Vector3 fEndPos)
	{
		float f = 0.0f;

		while ((f += Time.deltaTime * 0.8f) < 1.0f)
		{
			transform.position = Vector3.Lerp(fStartPos, fEndPos, 1.0f - GameHelper.Pow2(1.0f - f));
			for (int i = 0; i < effects.Length; ++i)
			{
				if (effects[i].transform.position.y > fEndPos.y)
				{
					effects[i].gameObject.SetActive(true);
				}
			}
			yield return null;
		}

		transform.position = fEndPos;

		for (int i = 0; i < effects.Length; ++i)
		{
			effects[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Any disable stops the footstep sound and every coroutine, and OnEnable restarts nothing, so
	/// the ghost stays idle until GhostShadowSpawn runs again.
	/// </summary>
	void OnDisable()
	{
		Global.soundManager.StopAudioSFX("SFX_Ghost_BlackGhost_Footstep" + GetInstanceID());
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	public void ShadowDestroy()
	{
		Global.soundManager.StopAudioSFX("SFX_Ghost_BlackGhost_Footstep" + GetInstanceID());
		StopAllCoroutines();
		gameObject.SetActive(false);
    }

    /// <summary>
    /// The first call replaces the patrol with GhostShadowPursuit; later calls while bIsTargeting
    /// is set only reset the timer, so the chase lasts PursuitTime seconds after the last call.
    /// </summary>
    public void SetTargeting()
	{
		if(bIsTargeting)
        { 
			SetTargetingTime = 0f;
			return;
		}
		bIsTargeting = true;

		if (eMovePath == MovePath.Line)
		{
			StopCoroutine("GhostShadowPatrolforLine");
		}

		if (eMovePath == MovePath.Quadrangle)
		{
			StopCoroutine("GhostShadowPatrolforQuadrangle");
		}

		if (eMovePath == MovePath.rectangle)
		{
			StopCoroutine("GhostShadowPatrolforRectangle");
		}

		StartCoroutine("GhostShadowPursuit");
    }


	/// <summary>
	/// Looks from the head toward the player's body, 0.8 up when standing and 0.4 otherwise. The
	/// thin sphere cast counts only when its first hit is the player, so obstacles block sight.
	/// With sightAngleMin 130 the player must be within 65 degrees of the head's flattened up axis
	/// and within GhostDistance, and only a standing player starts targeting.
	/// </summary>
	IEnumerator CoroutineSight()
	{
		yield return new WaitForSeconds(1.0f);

		Vector3 lookPos = Vector3.zero;
		Vector3 lookDir = Vector3.zero;

		Vector3 targetPos = Vector3.zero;
		Vector3 targetDir = Vector3.zero;

		while (true)
		{
			// Sight waits while the player is dead.
			if (GameManager.instance.player.isDead == true)
			{
				yield return null;
				continue;
			}
			lookPos = headTransform.position;
			lookDir = headTransform != null ? headTransform.up : transform.forward;
			lookDir.y = 0.0f;

			targetPos = GameManager.instance.player.transform.position + (GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing ? Vector3.up * 0.8f : Vector3.up * 0.4f);
			targetDir = targetPos - headTransform.position;

			RaycastHit hitInfo;
			if (Physics.SphereCast(lookPos, 0.01f, targetDir, out hitInfo, GhostDistance))
			{
                if(hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
                {
					if (Vector3.Angle(lookDir, targetDir) < sightAngleMin * 0.5f)
					{
						if(GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing)
						{
							if(eMovePath == MovePath.Line)
							{
								StopCoroutine("GhostShadowPatrolforLine");
							}
					
							if(eMovePath == MovePath.Quadrangle)
							{
								StopCoroutine("GhostShadowPatrolforQuadrangle");
							}
							if(eMovePath == MovePath.rectangle)
							{
								StopCoroutine("GhostShadowPatrolforRectangle");
							}
							// GhostShadowTargeting stops this coroutine on its first step, so this
							// loop ends at the yield below.
							StartCoroutine("GhostShadowTargeting");
							yield return null;
						}
					}
				}
			}
			
			yield return null;

		}
	}

	/// <summary>
	/// Stops the search and targeting coroutines so that only the patrol moves the ghost, waits one
	/// second, then walks back and forth between StartPosition and EndPosition.
	/// </summary>
	IEnumerator GhostShadowPatrolforLine()
	{
		StopCoroutine("CoroutineSightphase");
		StopCoroutine("GhostShadowTargeting");

		yield return new WaitForSeconds(1.0f);
		Vector3 SavePos = Vector3.zero;
		particle.startColor = Color.black;
		IndicatorState = false;
		while (true)
		{
			if (animator != null)
			{
				animator.SetBool("isWalk", true);
				animator.SetBool("isSearch", false);
				animator.SetBool("IsDetect", false);
			}

			Vector3 diff = EndPosition - transform.position;

			// Arrival means being within 0.1 of EndPosition; the ghost then turns back toward
			// where it came from, and the ends are swapped so that the next frames head for the
			// old start.
			if (diff.magnitude >= -0.1f
			&& diff.magnitude <= 0.1f )
			{
				transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff * -1.0f).normalized);
				SavePos = StartPosition;
				StartPosition = EndPosition;
				EndPosition = SavePos;


			}

			// The step is movespeed units per second along the leg and does not depend on frame
			// rate, because it is scaled by Time.deltaTime.
			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			

			yield return null;
		}
	}

	/// <summary>
	/// On each arrival the next end is set MoveDistance to the ghost's right. Because the ghost
	/// faces along its path, each leg turns 90 degrees and four legs close a square.
	/// </summary>
	IEnumerator GhostShadowPatrolforQuadrangle()
	{
		StopCoroutine("CoroutineSightphase");
		StopCoroutine("GhostShadowTargeting");
		particle.startColor = Color.black;
		IndicatorState = false;
		yield return new WaitForSeconds(1.0f);

		while (true)
		{
			if (animator != null)
			{
				animator.SetBool("isWalk", true);
				animator.SetBool("isSearch", false);
			}

			Vector3 diff = EndPosition - transform.position;

			if (diff.magnitude >= -0.1f
			&& diff.magnitude <= 0.1f )
			{
				EndPosition = transform.position + transform.right * MoveDistance;
			}



			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);
			yield return null;
		}
	}

	/// <summary>
	/// Works like the square walk, but bIsHafe makes the legs alternate between full and half
	/// MoveDistance, for example 1, 0.5, 1, 0.5 with the default, which traces a rectangle.
	/// </summary>
	IEnumerator GhostShadowPatrolforRectangle()
	{
		StopCoroutine("CoroutineSightphase");
		StopCoroutine("GhostShadowTargeting");
		particle.startColor = Color.black;
		IndicatorState = false;
		yield return new WaitForSeconds(1.0f);
		while (true)
		{
			if (animator != null)
			{
				animator.SetBool("isWalk", true);
				animator.SetBool("isSearch", false);
			}
			Vector3 diff = EndPosition - transform.position;

			if (diff.magnitude >= -0.1f
			&& diff.magnitude <= 0.1f )
			{
				if(!bIsHafe)
                {
					EndPosition = transform.position + transform.right * MoveDistance;
					bIsHafe = true;
				}
                else
                {
					float fleftdi = MoveDistance / 2.0f;
					EndPosition = transform.position + transform.right * fleftdi;
					bIsHafe = false;
				}
			}

			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);
			yield return null;
		}
	}
	/// <summary>
	/// Walks straight at the player for PursuitTime seconds. On timeout, patrol restarts from the
	/// current spot with a leg MoveDistance along world +z, and AIStart stops this coroutine.
	/// </summary>
	IEnumerator GhostShadowPursuit()
	{
		StopCoroutine("CoroutineSightphase");
		StopCoroutine("CoroutineSight");

		animator.Play("Ghost_BlackGhost_Detect_Walk");
		Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Detected", "SFX_Ghost_BlackGhost_Detected" + GetInstanceID(), gameObject);

		SetTargetingTime = 0f;
		particle.startColor = Color.red;
		IndicatorState = true;
		while (true)
		{
			animator.Play("Ghost_BlackGhost_Detect_Walk");
			if (animator != null)
			{
				animator.SetBool("isWalk", false);
				animator.SetBool("isSearch", false);
			}


			Vector3 diff = GameManager.instance.player.transform.position - transform.position;

			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);


			SetTargetingTime += Time.deltaTime;
			if (SetTargetingTime > PursuitTime)
			{
				StartPosition = transform.position;
				EndPosition = StartPosition;
				EndPosition.z += MoveDistance;
				bIsTargeting = false;
				AIStart();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Chases the player after sight contact and stops both sight loops. It ends once the squared
	/// distance reaches MaxTargetDistante, then restarts the patrol and CoroutineSight with a new
	/// leg along world +z.
	/// </summary>
	IEnumerator GhostShadowTargeting()
	{
		StopCoroutine("CoroutineSightphase");
		StopCoroutine("CoroutineSight");
		animator.Play("Ghost_BlackGhost_Detect_Walk");
		Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Detected", "SFX_Ghost_BlackGhost_Detected" + GetInstanceID(), gameObject);
		particle.startColor = Color.red;
		IndicatorState = true;
		while (true)
		{
			animator.Play("Ghost_BlackGhost_Detect_Walk");
			if (animator != null)
			{
				animator.SetBool("isWalk", false);
				animator.SetBool("isSearch", false);
			}

			Vector3 diff = GameManager.instance.player.transform.position - transform.position;

			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);
			if(diff.sqrMagnitude >= MaxTargetDistante)
            {
				StartPosition = transform.position;
				EndPosition = StartPosition;
				EndPosition.z += MoveDistance;
				if (eMovePath == MovePath.Line)
				{
					bIsTargeting = false;
					StartCoroutine("GhostShadowPatrolforLine");
				}

				if (eMovePath == MovePath.Quadrangle)
				{
					bIsTargeting = false;
					StartCoroutine("GhostShadowPatrolforQuadrangle");
				}

				if (eMovePath == MovePath.rectangle)
				{
					bIsTargeting = false;
					StartCoroutine("GhostShadowPatrolforRectangle");
				}

				StartCoroutine("CoroutineSight");
				yield break;
            }


			// If the player is not standing, control passes to CoroutineSightphase. Its first step
			// stops this coroutine, so the search phase is started only once.
			if(GameManager.instance.player.standingState != PlayerBehaviour.StandingState.Standing)
            {
				StartCoroutine("CoroutineSightphase");
				yield return null;
				continue;
            }

			yield return null;
		}
	}


	/// <summary>
	/// Each frame it compares squared distances, so an attackRange of 0.5 means hitting below 0.25.
	/// The damage is read from Constants.GhostShadowTakeHP at difficulty minus one, so difficulty 1
	/// reads entry 0.
	/// </summary>
	IEnumerator CoroutineAttack()
	{
		yield return new WaitForSeconds(0.2f);
		while (true)
		{
			
			if (GameManager.instance.player.isDead == false)
			{
				if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < attackRange * attackRange)
				{
					GameManager.instance.player.TakeDamage(Constants.GhostShadowTakeHP[(int)Global.playerInfo.difficulty - 1], Vector3.zero);
					GameManager.instance.UpdateBreath(Breath);
					Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
					Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Attack", "SFX_Ghost_BlackGhost_Attack" + GetInstanceID(), transform.position);
					Global.soundManager.StopAudioSFX("SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), true);
					transform.position = SpawnPosition;
					transform.rotation = SpawnRotation;
					// Deactivating the object also ends this loop, and OnDisable stops the sound
					// and the coroutines again.
					StopAllCoroutines();
					gameObject.SetActive(false);
					yield return null;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Runs at the player at movespeed until within attackRange, then hits like CoroutineAttack but
	/// restores only the spawn position, not the rotation.
	/// </summary>
	IEnumerator CoroutineJumpAttack()
	{
		yield return new WaitForSeconds(0.2f);
		Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Detected", "SFX_Ghost_BlackGhost_Detected" + GetInstanceID(), gameObject);

		while (true)
		{

			animator.Play("Ghost_BlackGhost_Detect_Run");
			Vector3 diff = GameManager.instance.player.transform.position - transform.position;

			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			transform.rotation = Quaternion.LookRotation(GameHelper.ProjectPlaneXZ(diff).normalized);

			if (GameManager.instance.player.isDead == false)
			{
				if ((GameManager.instance.player.transform.position - transform.position).sqrMagnitude < attackRange * attackRange)
				{
					GameManager.instance.UpdateBreath(Breath);
					GameManager.instance.player.TakeDamage(Constants.GhostShadowTakeHP[(int)Global.playerInfo.difficulty - 1], Vector3.zero);
					Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
					Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Attack", "SFX_Ghost_BlackGhost_Attack" + GetInstanceID(), transform.position);
					Global.soundManager.StopAudioSFX("SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), true);
					transform.position = SpawnPosition;
					StopAllCoroutines();
					gameObject.SetActive(false);
					yield return null;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Returns to normal behaviour after a pursuit or a search phase: stops the pursuit, then
	/// restarts the patrol for eMovePath, the sight loop and the attack loop.
	/// </summary>
	void AIStart()
	{
		StopCoroutine("GhostShadowPursuit");
		if (eMovePath == MovePath.Line)
		{
			StartCoroutine("GhostShadowPatrolforLine");
		}

		if (eMovePath == MovePath.Quadrangle)
		{
			StartCoroutine("GhostShadowPatrolforQuadrangle");
		}
		if (eMovePath == MovePath.rectangle)
		{
			StartCoroutine("GhostShadowPatrolforRectangle");
		}
		StartCoroutine("CoroutineSight");

		StartCoroutine("CoroutineAttack");
    }
	/// <summary>
	/// After one second the ghost walks along its facing and looks with a wider angle, 85 degrees
	/// to each side at the default 170, but only as far as GhostDistance2. If it sees the player in
	/// any stance it starts CoroutineJumpAttack; otherwise AIStart resumes the patrol after
	/// phaseTime seconds.
	/// </summary>
	IEnumerator CoroutineSightphase()
	{
		StopCoroutine("GhostShadowTargeting");
		
		yield return new WaitForSeconds(1.0f);

		Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Footstep", "SFX_Ghost_BlackGhost_Footstep" + GetInstanceID(), gameObject);

		Vector3 lookPos = Vector3.zero;
		Vector3 lookDir = Vector3.zero;

		Vector3 targetPos = Vector3.zero;
		Vector3 targetDir = Vector3.zero;
		Vector3 GotoPosition = Vector3.zero;

		float fTime = 0.0f;
		
		while (true)
		{
			if (GameManager.instance.player.isDead == true)
			{
				yield return null;
				continue;
			}
			if(animator)
			{
				animator.SetBool("isWalk", false);
				animator.SetBool("isSearch", true);
			}

			// The point 10 units ahead only gives the direction; the step length is movespeed
			// times deltaTime.
			GotoPosition = transform.position + transform.forward * 10;

			Vector3 diff = GotoPosition - transform.position;
			transform.position = transform.position + diff.normalized * movespeed * Time.deltaTime;
			
			lookPos = headTransform.position;
			lookDir = headTransform != null ? headTransform.up : transform.forward;
			lookDir.y = 0.0f;

			targetPos = GameManager.instance.player.transform.position + (GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing ? Vector3.up * 0.8f : Vector3.up * 0.4f);
			targetDir = targetPos - headTransform.position;

			RaycastHit hitInfo;
			if (Physics.SphereCast(lookPos, 0.01f, targetDir, out hitInfo, GhostDistance2))
			{
				if (hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
				{
					if (Vector3.Angle(lookDir, targetDir) < sightAngleMin1 * 0.5f)
					{
						StartCoroutine("CoroutineJumpAttack");
						yield break;
					}
				}
			}
			fTime += Time.deltaTime;
			if (fTime > phaseTime)
			{
				AIStart();
				
				yield break;
			}
			
			yield return null;
		}
	}
}
