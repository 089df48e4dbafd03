/*
 * Moves a companion across the navigation mesh and feeds its walk and run state to the animator.
 * The Move overloads and ResumeState record a destination and set moveState to Move with
 * pathStatus Repathing. CoroutineUpdateMove, started on enable, then calls SetDestination, waits
 * for a complete path, and stops and disables the agent once the agent drops the path. isWalk
 * picks the gait: 0 when running, 3 when a target has been detected, and 1 otherwise. The
 * IsTargetDetect setter and every movement call keep it in step.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class CharacterAICom : CharacterBehaviour {
	protected NavMeshAgent			navMeshAgent;
	protected PathStatus			pathStatus;
	
	protected Vector3				destPosition = Vector3.zero;
	protected float					destRotation;
	protected bool					isRotateAtDestination = false;

	/// <summary>
	/// Writing this field directly, and not through IsTargetDetect, leaves isWalk unchanged until
	/// the next Move, Stop, Pause or Resume.
	/// </summary>
	public bool istargetdetect = false;
	

	
	
	public MoveState moveState { get; protected set; }

	public bool IsTargetDetect {
		get{ return istargetdetect; }
		set{
			istargetdetect = value;

			// Running selects gait 0; otherwise detection selects gait 3 and no detection selects
			// gait 1.
			if(isRun)
				isWalk = 0;
			else if(istargetdetect == true)
				isWalk = 3;
			else
				isWalk = 1;
		}
	}
	public int isWalk { get; protected set; }
	
	
	public NavMeshAgent GetNavMeshAgent(){
		return navMeshAgent;	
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
		
		if( headTracer != null)
			headTracer.enabled = true;
	}
	
	public void Move(Vector3 position, float speed)
	{
		Move(position, speed, false);
	}
	
	/// <summary>
	/// Restarts travel toward the stored destPosition when stopped or still waiting on a path; it
	/// does not enable the agent, and Repathing calls SetDestination only if the agent is enabled.
	/// </summary>
	public void ResumeState()
	{
		if (moveState == MoveState.Stop || pathStatus == PathStatus.Pending) {
			moveState = MoveState.Move;
			pathStatus = PathStatus.Repathing;
			isRotateAtDestination = false;
			isMoving = true;
			isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;
			// Running takes priority over detection, so a running companion gets 0 even with a
			// target detected.
			if (isRun) {
				isWalk = 0;
			} else if (istargetdetect) {
				isWalk = 3;
			} else {
				isWalk = 1;
			}
		}

	}

	public void Move(Vector3 position, float speed, bool instant)
	{
		if( navMeshAgent == null)
			return;
		
		if( !instant && position == destPosition)
			return;
		
		
		// A speed at or below Epsilon becomes walkSpeed and Infinity becomes runSpeed; isRun is
		// true above the midpoint of the walk and run speeds.
		navMeshAgent.speed = speed < Mathf.Epsilon ? walkSpeed : ( speed == Mathf.Infinity ? runSpeed : speed);
		navMeshAgent.enabled = true;
		
		moveState = MoveState.Move;
		pathStatus = PathStatus.Repathing;
		destPosition = position;
		
		isRotateAtDestination = false;
		
		isMoving = true;
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;
		if (isRun) {
			isWalk = 0;
		} else if (istargetdetect) {
			isWalk = 3;
		} else {
			isWalk = 1;
		}
	}
	
	public void Move(Vector3 position, float rotation, float speed)
	{
		// An identical position is always ignored here, even where the three-argument Move with
		// instant true would path again.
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
		if (isRun) {
			isWalk = 0;
		} else if (istargetdetect) {
			isWalk = 3;
		} else {
			isWalk = 1;
		}
	}
	
	public void Stop()
	{
		if( navMeshAgent == null)
			return;

		// Unlike the guard's Stop, the velocity is not cleared here; pathStatus is kept, but
		// moveState Stop already makes IsArrived report true.
		navMeshAgent.enabled = false;
		
		moveState = MoveState.Stop;
		isMoving = false;
		isRun = false;
		if (istargetdetect) {
			isWalk = 3;
		} else {
			isWalk = 1;
		}
	}
	
	public void Pause()
	{
		if( navMeshAgent == null || navMeshAgent.enabled == false)
			return;
		
		// Requires an enabled agent; the path is kept so that Resume carries on toward the same
		// destination.
		navMeshAgent.Stop();
		
		moveState = MoveState.Pause;
		isMoving = false;
		isRun = false;
		if (istargetdetect) {
			isWalk = 3;
		} else {
			isWalk = 1;
		}
	}
	
	public void Resume()
	{
		if( navMeshAgent == null || navMeshAgent.enabled == false)
			return;
		
		navMeshAgent.Resume();
		
		moveState = MoveState.Move;		
		isMoving = true;
		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) * 0.5f + walkSpeed ? true : false;
		if (isRun) {
			isWalk = 0;
		} else if (istargetdetect) {
			isWalk = 3;
		} else {
			isWalk = 1;
		}
	}

	public override void OnUpdateAnimatorParam()
	{
		animator.SetBool("isMoving", isMoving);
		animator.SetBool("isRun", isRun);
		animator.SetInteger("isWalk", isWalk );
		
	}

	private IEnumerator CoroutineUpdateMove()
	{
		yield return null;
		
		if( navMeshAgent == null)
			yield break;
		
		while( true){
			if(GameManager.isLoadingComplete == false){
				yield return null;
				continue;
			}
			switch( moveState){
			case	MoveState.Stop:
				navMeshAgent.enabled = false;
				isMoving = false;
				isRun = false;
				break;
				
			case	MoveState.Move:
				switch( pathStatus){
				case	PathStatus.None:
					break;
					
				case	PathStatus.Repathing:
					// The call is skipped on a disabled agent, but the status still moves to
					// Pending.
					if( navMeshAgent.enabled)
						navMeshAgent.SetDestination(destPosition);
					
					pathStatus = PathStatus.Pending;
					break;
					
				case	PathStatus.Pending:
					
					if( navMeshAgent.pathPending == false){
						// A partial or invalid path returns to Repathing and is requested again on
						// the next frame.
						pathStatus = navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete ? PathStatus.Complete : PathStatus.Repathing;
					}
					
					break;
					
				case	PathStatus.Complete:
					// Arrival is detected once the agent drops its path; the agent is then stopped
					// and disabled.
					if( navMeshAgent.hasPath == false){
						moveState = MoveState.Stop;
						pathStatus = PathStatus.None;
						
						isMoving = false;
						isRun = false;
						
						if( navMeshAgent.enabled)
							navMeshAgent.Stop();
						
						navMeshAgent.enabled = false;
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
		return IsArrived(navMeshAgent.stoppingDistance);
	}
	
	public bool IsArrived(float distance)
	{
		// Stopped or never-requested movement counts as arrived, and otherwise the distance check
		// applies only after a complete path.
		if( moveState == MoveState.Stop || pathStatus == PathStatus.None)
			return true;
		
		if( pathStatus == PathStatus.Complete && navMeshAgent.remainingDistance < distance)
			return true;
		
		return false;
	}


	public override void OnCinemaEvent(bool enable)
	{
		base.OnCinemaEvent(enable);
		
		// Forces the idle animation at once when a cinematic starts; nothing is done when it ends.
		if( enable && animator != null && gameObject.activeInHierarchy){
			isMoving = false;
			isRun = false;
			animator.SetBool("isMoving", false);
			animator.SetBool("isRun", false);
		}
		
	}

	public enum MoveState
	{
		Stop = 0,
		Move = 1,
		Pause = 2,
	}
	
	protected enum PathStatus
	{
		None = 0,
		Repathing = 1,
		Pending = 2,
		Complete = 3,		
	}
}
