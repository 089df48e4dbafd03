/*
 * Moves a guard across the navigation mesh and feeds its walk, run and approach state to the
 * animator. The Move overloads only record a destination and set moveState to Move with pathStatus
 * Repathing. CoroutineUpdateMove, started on enable, then calls SetDestination, waits for the
 * path, and stops and disables the agent once it no longer has a path, turning to a stored heading
 * if one was requested. Callers poll the IsArrived variants to learn when the guard has arrived.
 * Each animator update also measures the player against the head transform, and the head tracer
 * follows the current camera only in the Approach and Attack states.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class AISecureGuard : CharacterBehaviour {
	protected NavMeshAgent			navMeshAgent;
	protected PathStatus			pathStatus;
	
	/// <summary>
	/// The last requested destination; Move compares new requests against it so that a repeated
	/// target does not restart pathing.
	/// </summary>
	protected Vector3				destPosition = Vector3.zero;
	protected float					destRotation;
	/// <summary>
	/// Set only by the rotation overload of Move; on arrival the coroutine then turns the guard to
	/// destRotation.
	/// </summary>
	protected bool					isRotateAtDestination = false;


	public float Recognitiondistance;
	public float distanceLog;
	
	protected FiniteStateMachine<State> fsm = new FiniteStateMachine<State>();
	protected Transform headTransform = null;
	
	protected Vector3 lookPos2 = Vector3.zero;
	
	protected Vector3 lookDir2 = Vector3.zero;
	
	protected Vector3 targetPos2 = Vector3.zero;
	
	protected Vector3 targetDir2 = Vector3.zero;

	protected Vector3 TargetDir2 = Vector3.zero;
	
	protected Vector3 PcOrginDir2 = Vector3.zero;
	
	
	public MoveState moveState { get; protected set; }
	/// <summary>
	/// Set to 1 while ActiveApproach is true and to 0 otherwise, then sent to the animator as the
	/// "isWalk" integer.
	/// </summary>
	public int isWalk { get; protected set; }
	public bool ActiveApproach { get; protected set; }
	public bool SubActiveApproach { get; protected set; }
	public bool ActiveAmbush { get; protected set; }
	
	
	public FiniteStateMachine<State> Fsm{
		get{ return fsm; }
	}

	public NavMeshAgent GetNavMeshAgengt()
	{
		return  navMeshAgent;
	}

	public Vector3 GetStartPickPos()
	{
		return lookPos2;
	}
	
	public Vector3 GetDirection()
	{
		return targetDir2;
	}


	
	
	public override void OnAwake()
	{
		base.OnAwake();
		
		navMeshAgent = GetComponent<NavMeshAgent>();
		if( navMeshAgent == null){
			Utils.WDLogger.LogError("ERROR : Not exist NavMeshAgent component.");
			return;
		}
		
		navMeshAgent.enabled = false;		
		moveState = MoveState.Stop;
		
	}
	
	public override void OnEnabled()
	{
		base.OnEnabled();
		
		if( navMeshAgent != null){
			navMeshAgent.enabled = false;	
		}
		
		moveState = MoveState.Stop;
		pathStatus = PathStatus.None;
		
		destPosition = transform.position;
		destRotation = transform.eulerAngles.y;
		isRotateAtDestination = false;
		
		StartCoroutine("CoroutineUpdateMove");
	}
	
	public override void OnDisabled()
	{	
		base.OnDisabled();
		
		if( navMeshAgent != null){
			navMeshAgent.enabled = false;	
		}
		
		moveState = MoveState.Stop;
		pathStatus = PathStatus.None;
	}
	
	public override void OnLoadedMesh(GameObject meshObject)
	{
		base.OnLoadedMesh(meshObject);
		
		if( headTracer != null){
			headTracer.enabled = true;
		}
	}
	
	/// <summary>
	/// While ActiveApproach is set, any requested speed is replaced by walkSpeed, and a repeat of
	/// the current destination is ignored.
	/// </summary>
	public void Move(Vector3 position, float speed)
	{
		if(ActiveApproach) speed = walkSpeed;		
		
		Move(position, speed, false);
	}
	
	public void Move(Vector3 position, float speed, bool instant)
	{
		if( navMeshAgent == null)
			return;
		
		// A repeat of the current destination is skipped unless instant is true, which forces a
		// fresh path request.
		if( !instant && position == destPosition)
			return;

		
		// A speed at or below Epsilon (zero or negative) becomes walkSpeed and Infinity becomes
		// runSpeed; any other value is used as given.
		navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : ( speed == Mathf.Infinity ? runSpeed : speed);
		navMeshAgent.enabled = true;
		
		moveState = MoveState.Move;
		pathStatus = PathStatus.Repathing;
		destPosition = position;
		
		isRotateAtDestination = false;
		
		isMoving = true;
		// Running means faster than the midpoint of the walk and run speeds; with walk 2 and run 6
		// the midpoint is 4, so speed 5 runs and speed 3 walks.
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;

		// When ActiveApproach is set, this overrides the isRun just computed and forces a walk.
		InitApproach (ActiveApproach);
	}

	/// <summary>
	/// Same as Move, but without the duplicate-destination check, so the same point can be
	/// requested again.
	/// </summary>
	public void IgronPosMove(Vector3 position, float speed)
	{
		
		if( navMeshAgent == null)
			return;
		
		navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : ( speed == Mathf.Infinity ? runSpeed : speed);
		navMeshAgent.enabled = true;
		
		moveState = MoveState.Move;
		pathStatus = PathStatus.Repathing;
		destPosition = position;
		
		isRotateAtDestination = false;
		
		isMoving = true;
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;

		InitApproach (ActiveApproach);

	}

	public void IgronPosMoveNew(Vector3 position, float speed)
	{
		
		if( navMeshAgent == null)
			return;
		
		navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : ( speed == Mathf.Infinity ? runSpeed : speed);
		navMeshAgent.enabled = true;
		
		moveState = MoveState.Move;
		pathStatus = PathStatus.Repathing;
		destPosition = position;
		
		isRotateAtDestination = false;
		
		isMoving = true;
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;
		// Sets the destination at once and marks the path Pending, so the coroutine goes straight
		// to waiting on the path and skips its Repathing step.
		navMeshAgent.SetDestination(destPosition);
		pathStatus = PathStatus.Pending;
		
		InitApproach (ActiveApproach);
		
	}
	
	
	
	/// <summary>
	/// With a_Active true the guard walks (isWalk 1, isRun false) at any speed; otherwise isRun
	/// comes from the agent's speed threshold and isWalk is 0.
	/// </summary>
	public void InitApproach(bool a_Active)
	{
		if (a_Active) 		{
			isMoving = true;
			isRun = false; 
			isWalk = 1;
		}
		else 
		{
			isWalk = 0;
			isMoving = true;
			isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;
		}
	}
	
	/// <summary>
	/// Unlike the two-argument Move, an identical position is always ignored here, and the guard
	/// will turn to rotation (a Y angle in degrees) after arriving.
	/// </summary>
	public void Move(Vector3 position, float rotation, float speed)
	{
		if( navMeshAgent == null || position == destPosition)
			return;
					
		navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : ( speed == Mathf.Infinity ? runSpeed : speed);
		navMeshAgent.enabled = true;
		
		moveState = MoveState.Move;
		pathStatus = PathStatus.Repathing;
		destPosition = position;
		destRotation = rotation;
		isRotateAtDestination = true;
		
		isMoving = true;
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;

		InitApproach (ActiveApproach);
	}
	
	/// <summary>
	/// Disables the agent and clears its velocity but leaves pathStatus as it is; moveState Stop
	/// alone makes IsArrived report true.
	/// </summary>
	public void Stop()
	{
		if( navMeshAgent == null)
			return;
		
		navMeshAgent.enabled = false;
		navMeshAgent.velocity = Vector3.zero;
		
		moveState = MoveState.Stop;
		isMoving = false;
		isRun = false;
		isWalk = 0;
	}
	
	/// <summary>
	/// Works only while the agent is enabled; the destination and path state are kept, so Resume
	/// continues along the same path.
	/// </summary>
	public void Pause()
	{
		if( navMeshAgent == null || navMeshAgent.enabled == false)
			return;
		
		navMeshAgent.velocity = Vector3.zero;
		navMeshAgent.Stop();
		
		moveState = MoveState.Pause;
		isMoving = false;
		isRun = false;
	}
	
	public void Resume()
	{
		if( navMeshAgent == null || navMeshAgent.enabled == false)
			return;
		
		navMeshAgent.Resume();
		
		moveState = MoveState.Move;		
		isMoving = true;
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;
	}

	
	private IEnumerator CoroutineUpdateMove()
	{
		// Waits one frame before the first check.
		yield return null;
		
		if( navMeshAgent == null)
			yield break;
		
		while( true){
			// Nothing runs until the level has finished loading.
			if(GameManager.isLoadingComplete == false){
				yield return null;
				continue;
			}
			switch( moveState){
			case	MoveState.Stop:
				// The agent is disabled every frame while stopped, so any Move must re-enable it,
				// as each Move overload does.
				navMeshAgent.enabled = false;
				isMoving = false;
				isRun = false;
				break;
				
			case	MoveState.Move:
				switch( pathStatus){
				case	PathStatus.None:
					break;
				
				case	PathStatus.Repathing:
					navMeshAgent.SetDestination(destPosition);
					pathStatus = PathStatus.Pending;
					break;
					
				case	PathStatus.Pending:
									
					if( navMeshAgent.pathPending == false){
						// A partial or invalid path goes back to Repathing, which reissues
						// SetDestination on the next frame until a complete path is found.
						pathStatus = navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete ? PathStatus.Complete : PathStatus.Repathing;
					}
					break;
					
				case	PathStatus.Complete:
					// Arrival is detected once the agent no longer has a path, not by distance.
					if( navMeshAgent.hasPath == false){
						moveState = MoveState.Stop;
						pathStatus = PathStatus.None;
						
						isMoving = false;
						isRun = false;
							
						navMeshAgent.Stop();
						navMeshAgent.enabled = false;
					
						if( isRotateAtDestination){
							float deltaTime = 0.0f;
							Quaternion startRotation = transform.rotation;
							Quaternion endRotation = Quaternion.Euler(0,destRotation,0);
							
							// Turns over 0.5 seconds, for example halfway at deltaTime 0.25; the
							// loop handles no other move state until the turn ends.
							while( (deltaTime += Time.deltaTime) < 0.5f/1.0f){
								transform.rotation = Quaternion.Lerp(startRotation, endRotation, Mathf.Min(deltaTime / (0.5f/1.0f), 1.0f));
								yield return null;
							}
							transform.rotation = endRotation;
						}
					}
					break;
				}
				break;
				
			case	MoveState.Pause:
				isMoving = false;
				isRun = false;
				break;
			}
			
			yield return null;
		}
	}
	
	public bool IsArrived()
	{
		
		// Uses the agent's own stoppingDistance as the arrival threshold.
		return IsArrived(navMeshAgent.stoppingDistance);
	}
	
	public bool IsArrived(float distance)
	{
		
		// A stopped guard, or one with no path request, counts as arrived, so callers polling
		// after Stop get true.
		if( moveState == MoveState.Stop || pathStatus == PathStatus.None)
			return true;
			
		// The remaining distance is trusted only after a complete path was found; while pending it
		// can describe an old path.
		if( pathStatus == PathStatus.Complete && navMeshAgent.remainingDistance < distance)
			return true;
		
		return false;
	}

	/// <summary>
	/// Checks the remaining distance alone, whatever the move or path state.
	/// </summary>
	public bool IsArrived2(float distance)
	{
		if( navMeshAgent.remainingDistance < distance)
			return true;
		
		return false;
	}

	/// <summary>
	/// Like IsArrived, but it also accepts the remaining distance while the path is not yet
	/// Complete.
	/// </summary>
	public bool IsArrivedNew(float distance)
	{
		
		if( moveState == MoveState.Stop || pathStatus == PathStatus.None)
			return true;
		
		if( navMeshAgent.remainingDistance < distance)
			return true;
		
		return false;
	}

	
	public override void OnCinemaEvent(bool enable)
	{
		base.OnCinemaEvent(enable);
		
		// Entering a cinematic forces the idle animation at once, without waiting for the next
		// animator update.
		if( enable && animator != null && gameObject.activeInHierarchy){
			isMoving = false;
			isRun = false;
			animator.SetBool("isMoving", false);
			animator.SetBool("isRun", false);
		}
	}
	
	public override void OnUpdateAnimatorParam()
	{

		// The player measurements below are made only when a head transform is set.
		if(headTransform)
		{
			lookPos2 = headTransform != null ? headTransform.position : (transform.forward + Vector3.up);
		
			lookDir2 = headTransform != null ? headTransform.up : transform.forward; lookDir2.y = 0;
			
			// The aim point sits 0.8 above the player's feet when standing and 0.4 in any other
			// stance.
			targetPos2 = GameManager.instance.player.transform.position + ( GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing ? Vector3.up * 0.8f : Vector3.up * 0.4f);
			
			targetDir2 = targetPos2 - headTransform.position;

			// This is the squared distance, while distanceLog is the plain one; a head 3 units
			// from the aim point gives 9 here and 3 there.
			Recognitiondistance =  targetDir2.sqrMagnitude;
			
			distanceLog = Vector3.Distance(targetPos2,headTransform.position);

		TargetDir2 = (headTransform.position-targetPos2).normalized;
			
		PcOrginDir2 = GameManager.instance.player.transform.forward.normalized;

		// TargetDir2 points from the player toward the guard's head; a dot of 0.9 or more means
		// the guard is within about 26 degrees of where the player faces, so SubActiveApproach is
		// true when the guard is outside that cone.
		if(Vector3.Dot(PcOrginDir2,TargetDir2) < 0.9f)
		{
			SubActiveApproach = true;
		}
		else
		{
			SubActiveApproach = false;
		}
		
		}
		
		animator.SetBool("isMoving", isMoving);
		animator.SetBool("isRun", isRun);
		
		
		// isWalk is rebuilt from ActiveApproach on every update, so the 0 that Stop writes lasts
		// only until the next update.
		if (ActiveApproach) 		{
			isWalk = 1;
		}
		else 
		{
			isWalk = 0;
		}
		animator.SetInteger("isWalk", isWalk );
	}
	
	public override void OnUpdateHeadTracer()
	{
		// During loading or a cinematic the tracer is switched off and its target cleared.
		if( !GameManager.isLoadingComplete || GameManager.instance.isCinemaPlaying){
			headTracer.enabled = false;
			headTracer._target_transfom = null;
			return;
		}

		if(fsm.currState == State.Approach)
		{
			
			// A target is assigned only when none is set, so a target taken earlier is kept even
			// if the current camera changes.
			if( headTracer._target_transfom == null){
				
				headTracer._target_transfom = GameManager.currentCamera != null ? GameManager.currentCamera.transform : null;
			}
		}

		else if(fsm.currState == State.Attack)
		{
			
			if( headTracer._target_transfom == null){
				
				headTracer._target_transfom = GameManager.currentCamera != null ? GameManager.currentCamera.transform : null;
			}
		}

		else{
					
			// Every other state clears the target.
			headTracer._target_transfom = null;
		}
	}
	
	
	
	/// <summary>
	/// The fsm is typed on these states; the head tracer reacts only to Approach and Attack.
	/// </summary>
	public enum State
	{
		None = 0x00,
		Patrol = 0x01,
		Searching = 0x02,
		Attack  = 0x03,
		Approach  = 0x04,  
		Ambush = 0x05,
		RestRoom = 0x06,
		LostTarget  = 0x07,
	}
	
	public enum MoveState
	{
		Stop = 0,
		Move = 1,
		Pause = 2,
	}
	
	/// <summary>
	/// Repathing asks for a path, Pending waits for it, and Complete waits for the agent to drop
	/// the path on arrival.
	/// </summary>
	protected enum PathStatus
	{
		None = 0,
		Repathing = 1,
		Pending = 2,
		Complete = 3,		
	}
}
