/*
 * Drives a patrolling enemy through the None, Patrol, Searching and Attack states. CoroutineFSM
 * starts the coroutine whose name matches the current state, waits for it to finish, commits the
 * pending state and starts the next one. CoroutineSight recomputes the shared targetVisibility
 * value every frame, and the state coroutines read it to move from patrol or search into attack.
 * Patrol walks between random NavMesh points near the seal chosen by TargetObjectIndex and plays
 * search animations at random distances along the way. Attack chases the player and strikes, and
 * an animation event message applies the damage. A separate timer deals 999 damage to the player
 * once walk mode 3 has lasted past LimitTime, and public hide and search-act methods play scripted
 * poses while moving the body by hand.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Text;

public class SungABehaviour : CharacterAICom
{
	/// <summary>
	/// Threat levels returned by GetSafety, ordered from SAFE up to DANGER.
	/// </summary>
	public enum SAFETY {
		SAFE,
		CAUTION,
		WARNING,
		DANGER,
	};
	/// <summary>
	/// CoroutineFSM passes each value's name to StartCoroutine, so a value must match a coroutine
	/// method of the same name. CheckPlayerAudiblePoint relies on None being the lowest value.
	/// </summary>
	public enum State {
		None,
		Patrol,
		Searching,
		Attack,
		Hide,
	};
	
	/// <summary>
	/// State coroutines loop while IsMaintainState is true and exit after TransitionState is
	/// requested; CoroutineFSM then calls ChangedState before starting the next one.
	/// </summary>
	protected FiniteStateMachine<State> fsm = new FiniteStateMachine<State>();
   /// <summary>
   /// CoroutineSight sets this to 1 while the player is seen and lets it decay toward 0 afterwards.
   /// Values above Mathf.Epsilon count as detection in the state loops, and above 0.9
   /// SetSearchingPoint ignores new points.
   /// </summary>
   public float targetVisibility;

	protected Transform headTransform;
	public string attackStateName = string.Empty;
	public float attackableDistance = 1.0f;
	public string whistleSoundName = string.Empty;

	private bool enableSight = true;
	/// <summary>
	/// These are full cone widths in degrees and CoroutineSight halves them. While moving, the
	/// player must be within 50 degrees of the look direction; while standing still, within 80.
	/// </summary>
	private float sightAngleMin = 100.0f;
	private float sightAngleMax = 160.0f;
    private float m_LimitTime = 10.0f; // 구마경 움직이지 않는 시간.


    private ColliderDetectRangeCompoent m_DetectRangeColliderCom = null; // 감지 충돌 감지 구역컴포넌트참조합니다.
    private GameObject GOChildColliderTargetDetect = null; // 감지 구역 콜라이더 오브젝트입니다.
    private SphereCollider ColliderTargetDetect = null; // 감지 구역 콜라이더 컴포넌트입니다.

    private ColliderActtackRangeCompoent m_AttackRangeColliderCom = null; // 공격 감지 충돌 감지 구역컴포넌트참조합니다.
    private GameObject GoChildColliderActiveAttack = null; // 공격 구역 콜라이더 오브젝트입니다.
    private CapsuleCollider ColliderActiveAttack = null; // 공격 구역 콜라이더 컴포넌트입니다.

    /// <summary>
    /// Ordered seal objects. TargetObjectIndex selects one of them, counting from 1.
    /// </summary>
    public GameObject[] Seals; // 봉인의 인장 펑션 pos 참조 변수
    /// <summary>
    /// One-based: GetCurrentSealPos reads Seals[TargetObjectIndex - 1], so the value must stay
    /// between 1 and the array length. OnEnabled resets it to 1.
    /// </summary>
    public int TargetObjectIndex { get; set; }
    public bool DetectPlayer { get; set; }
    
    private Vector3 CurrentPatrolPos; // 현재 순찰위치 참조

    /// <summary>
    /// Each flag latches one patrol animation for the current leg. Every trigger check requires all
    /// three flags to be false, so at most one of the three plays per leg until InitEventDistance
    /// clears them.
    /// </summary>
    private bool bPlaySearch_Walk_2 = false;
    private bool bPlaySearchRun = false;
    private bool bPlaySuddenLookBack = false;

    /// <summary>
    /// Remaining distances to the patrol point at which each animation triggers. InitEventDistance
    /// draws them as fractions of the leg length.
    /// </summary>
    private float PlaySearchWalk2Lengh;
    private float PlaySearchRunLength;
    private float PlaySuddenLookBackLength;

    public bool IsEnterGhostTrigger; // 유령 등장씬에서 사용하기 위하여 추가함. ( 유령 등장 중에는 순찰 애니메이션으로 바뀌지 않게 함. )

	private Color CurrentRayColor = Color.blue;

	/// <summary>
	/// Starts as all layers; OnStart narrows it to the three named layers used by the sight sphere
	/// casts.
	/// </summary>
	private LayerMask layerMask = -1;

    public float LimitTime
    {
        get { return m_LimitTime; }
        set { m_LimitTime = value; }
    }
    
    /// <summary>
    /// Destination for searching and chasing. SetSearchingPoint sets it, and the chase refreshes it
    /// with the player's position each frame.
    /// </summary>
    protected Vector3 targetPoint = Vector3.zero;
	Vector3 hitTest = Vector3.zero;
	
	override public void OnStart() 
	{
		base.OnStart();
		
		// Only colliders on these layers can block or register a sight cast.
		layerMask = LayerMask.GetMask(new string[]{"Default", "CharacterContainer", "DynamicLighting"});
	}
	
	override public void OnEnabled()
	{
		base.OnEnabled();

        // Creates the attack and detect trigger children under this transform.
        this.InitColliderActiveAttack();
        this.InitColliderTargetDetect();

        // Must be set before SetPatrolSpawnPos, which reads the seal at this index to place the
        // first patrol point.
        this.TargetObjectIndex = 1;

        this.SetPatrolSpawnPos();
		// InitFSM sets Patrol before CoroutineFSM starts, so the loop launches the Patrol
		// coroutine first.
		fsm.InitFSM(State.Patrol);
		StartCoroutine(CoroutineFSM());

		enableSight = true;
		// Both are started by string name so that StopCoroutine with the same string can stop them
		// later, as CoroutineAttackThink does for LayCast.
		StartCoroutine("CoroutineSight");
		StartCoroutine("LayCast");
	}

	public void InitData()
	{
		// Resets the movement and death flags and the zone reference, reloading the mesh only when
		// none is loaded.
		this.isDead = false;
		this.isMoving = false;
		this.isRun = false;
		zoneTrigger = null;

		if (this.mesh == null)
		{
			ReloadMesh();
		}
	}
	
	override public void OnDisabled()
	{
		base.OnDisabled();
		// Visibility is zeroed so GetSafety and the state loops see no detection while disabled.
		targetVisibility = 0;
		
		Global.soundManager.Stop(this.name + "*", false);
	}
	
	override public void OnLoadedMesh(GameObject meshObject)
	{
		base.OnLoadedMesh(meshObject);
		
		// headTransform becomes the sight origin and the emitter for state sounds. CoroutineSight
		// falls back to one unit above the root without it, but the sound calls use
		// headTransform.gameObject directly, so they need this bone to be found.
		GameObject headbone = GameHelper.HardFindGameObject(meshObject, "Bip001 Head", true);
		if (headbone != null)
		{
			headTransform = headbone.transform;
		}
	}
	
	public void EnableAI(bool enable)
	{
		// Coroutines do not run on an inactive object, so the request is dropped there.
		if (!gameObject.activeSelf) {
			return;
		}

		// Only toggles between None and Patrol. Enabling from any state other than None does
		// nothing, and disabling from any live state goes to None.
		if (enable && fsm.currState == State.None)
		{
			fsm.TransitionState(State.Patrol);
		}
		else if (!enable && fsm.currState != State.None)
		{
			fsm.TransitionState(State.None);
		}
	}

	public bool IsEnabledAI()
	{
		// Returns false both for an inactive hierarchy and for the None state; Save stores this
		// result.
		if (!gameObject.activeInHierarchy || fsm.currState == State.None) {
			return false;
		}
		return true;
	}
	
	public void ReceiveEventMessage( string message )
	{
		// CheckAttackHit damages the player only within 1.4 times attackableDistance, compared as
		// squared lengths. At the default of 1.0 that is 1.4 units, or 1.96 squared.
		if( string.Equals( message, "CheckAttackHit" ) )
		{
			Vector3 catpureDir = GameManager.instance.player.transform.position - this.transform.position;
			if( catpureDir.sqrMagnitude < GameHelper.Pow2( this.attackableDistance * 1.4f ) )
			{
				Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty );
				
				Global.playerInfo.damagedCount++;

                // The direction is converted to the player's local space before it is normalized,
                // so TakeDamage receives the hit direction relative to the player's facing.
                catpureDir = GameManager.instance.player.transform.InverseTransformDirection(catpureDir);
                GameManager.instance.player.TakeDamage(20.0f, catpureDir.normalized);
			}
		}
		else if( string.Equals( message, "EndAttack" ) )
		{
			// Clearing isAttack ends the hold loop in CoroutineAttackThink.
			animator.SetBool("isAttack", false);
		}
	}

	private IEnumerator LayCast()
	{
		CurrentRayColor = Color.blue;
		Vector3 lookPos = Vector3.zero;
		Vector3 lookDir = Vector3.zero;
		Vector3 targetPos = Vector3.zero;
		Vector3 targetDir = Vector3.zero;
        Vector3 Result = Vector3.zero;
		Vector3 StartPos = Vector3.zero;

		float CurrentTime = 0;
		bool ActiveDie = false;

		
		while(true)
		{
			if (!GameManager.isLoadingComplete) {
				yield return null;
				continue;
			}

			// The Attack state and a playing Attack animation both reset the timer, so time spent
			// attacking never counts toward the kill.
			if (fsm.currState == State.Attack)
			{
				CurrentTime = 0;
				yield return null;
				continue;
			}
			if( animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
			{
				CurrentTime = 0;
				yield return null;
				continue;
			}

		
			// Only uninterrupted time in walk mode 3 accumulates. With the default LimitTime of
			// 10, just over ten seconds in a row triggers the kill, and a single frame in another
			// mode restarts the count at zero.
			if( this.isWalk == 3 )
			{
				CurrentTime += Time.deltaTime;

                if (CurrentTime > LimitTime && ActiveDie == false)
                {
                    // ActiveDie guards against a second kill. The agent is disabled before 999
                    // damage is dealt to the player.
                    ActiveDie = true;
                    navMeshAgent.enabled = false;
					GameManager.instance.player.TakeDamage( 999, Vector3.zero );
                    // The coroutine ends after the kill, so this timer stays stopped until
                    // OnEnabled starts it again.
                    yield break;
                }

            }
			else
			{
				CurrentTime = 0;
			}


		
			yield return null;
		}
	}
	
	public void SetSearchingPoint(Vector3 point)
	{

		// Ignored while inactive, in None, or when visibility is above 0.9, because the sight
		// coroutine already drives the chase at that point. The Attack state falls to the default
		// case and ignores the point.
		if (!gameObject.activeSelf) {
			return;
        }

        

		if (fsm.currState == State.None) {
			return;
		}

		if( targetVisibility > 0.9f )
		{
			return;
		}

		switch (fsm.currState)
		{
		case State.Patrol:
			targetPoint = point;

            // From Patrol the point is stored before the transition, so the Searching coroutine
            // moves toward it.
            fsm.TransitionState(State.Searching);
			break;
		case State.Searching:
			targetPoint = point;
			// While standing in Searching, the search mover is restarted by name so it runs to the
			// new point. While already moving, the current run is redirected instead.
			if (!isMoving) {
				animator.SetBool("isPatrol", false);
				StopCoroutine("CoroutineSearchingThink");
				StartCoroutine("CoroutineSearchingThink");
			}
			else {
				Move(targetPoint, runSpeed);
			}
			break;
		default:
			break;
		}
	}
	
	public void CheckPlayerAudiblePoint(Vector3 point)
	{
		if (!gameObject.activeSelf || fsm.currState <= State.None) {
			return;
		}

		// Reacts only when this character shares the player's zone trigger or floor.
		bool isSameZone = (zoneTrigger != null && zoneTrigger == GameManager.instance.player.zoneTrigger) || GetCurrentFloor() == GameManager.instance.player.GetCurrentFloor();
		if (!isSameZone) {
			return;
		}
		float distance = (point - transform.position).sqrMagnitude;
		// Compares squared distance with squared range; the difficulty value is used as a
		// one-based index into the Constants table. While this character runs, the squared range
		// is halved, shrinking the radius to about 0.71 of its value, e.g. 10 units becomes about
		// 7.07.
		if (distance > GameHelper.Pow2(Constants.securityGuardAudibleDistance[(int)Global.playerInfo.difficulty - 1]) * (isRun ? 0.5f : 1.0f)) {
			return;
		}

		switch (fsm.currState)
		{
		case State.Patrol:
		case State.Searching:
			SetSearchingPoint(point);
			break;
		case State.Attack:
			// During Attack, a heard sound sets full visibility, which keeps the chase going as if
			// the player were seen.
			targetVisibility = 1.0f;
			break;
		default:
			break;
		}
	}
	
	public void TRG_ChaseToPlayer(EventTriggerMessage message)
	{
		// Sends the AI searching toward the player's current position, subject to the guards in
		// SetSearchingPoint.
		SetSearchingPoint( GameManager.instance.player.transform.position );
	}
	
	public WayPointBehaviour GetNearestWaypoint(Vector3 position, float maxDistance)
	{
		// The floor comes from the position argument, while distances are measured from this
		// object's own position and compared squared against maxDistance squared.
		int floor = GameHelper.GetCurrentFloor(position);
		WayPointBehaviour[] wayPoints = FindObjectsOfType<WayPointBehaviour>();
		WayPointBehaviour nearestFloorWayPoint = null;
		WayPointBehaviour nearestWayPoint = null;
		float nearestFloorDistance = maxDistance * maxDistance;
		float nearestDistnace = maxDistance * maxDistance;
		for (int i = 0; i < wayPoints.Length; i++) {
			// Branch waypoints are never returned.
			if (wayPoints[i].isBranch) {
				continue;
			}
			float distance = (wayPoints[i].transform.position - transform.position).sqrMagnitude;
			if (distance < nearestFloorDistance && 
			    GameHelper.GetCurrentFloor(wayPoints[i].transform.position) == floor) {
				nearestFloorWayPoint = wayPoints[i];
				nearestFloorDistance = distance;
			}
			if (distance < nearestDistnace) {
				nearestWayPoint = wayPoints[i];
				nearestDistnace = distance;
			}
		}
		// Prefers the nearest waypoint on that floor. Otherwise it returns the nearest on any
		// floor within range, or null.
		return nearestFloorWayPoint != null ? nearestFloorWayPoint : nearestWayPoint;
	}
	
	public WayPointBehaviour GetNearestZoneWaypoint(ZoneTriggerBehaviour zone)
	{
		WayPointBehaviour wayPoint = null;
		if (zone.wayPoints != null && zone.wayPoints.Length > 0) {
			// A single entry is returned without a distance or null check.
			if (zone.wayPoints.Length == 1) {
				wayPoint = zone.wayPoints[0];
			} else {
				float distance;
				// The squared bound of 1000 limits candidates to about 31.6 units; the result is
				// null when every entry is null or farther away.
				float nearestDistance = 1000.0f;
				for (int i = 0; i < zone.wayPoints.Length; i++) {
					if (zone.wayPoints[i] == null) {
						continue;
					}
					distance = (zone.wayPoints[i].transform.position - transform.position).sqrMagnitude;
					if (distance < nearestDistance) {
						wayPoint = zone.wayPoints[i];
						nearestDistance = distance;
					}
				}
			}
		}
		return wayPoint;
	}
	
	public SAFETY GetSafety()
	{
		if (!gameObject.activeSelf) {
			return SAFETY.SAFE;
		}

		// 플레이어와 너무 멀리 떨어져 있으면 안전으로 취급함.
		if((GameManager.instance.player.transform.position - this.transform.position).sqrMagnitude > 225.0f)
		{
			return SAFETY.SAFE;
		}


		// Near and sharing a floor or zone, Patrol maps to CAUTION and Searching to WARNING.
		// Attack is DANGER only while moving or with any visibility left, and WARNING otherwise.
		// None falls through to SAFE.
		if (GetCurrentFloor() == GameManager.instance.player.GetCurrentFloor() || 
			(zoneTrigger != null && zoneTrigger == GameManager.instance.player.zoneTrigger)) {
			switch (fsm.currState)
			{
			case State.Patrol:
				return SAFETY.CAUTION;
			case State.Searching:
				return SAFETY.WARNING;
			case State.Attack:
				return (isMoving || targetVisibility > Mathf.Epsilon) ? SAFETY.DANGER : SAFETY.WARNING;
			}
		}
		return SAFETY.SAFE;
	}
	
	IEnumerator CoroutineFSM()
	{
		while (true)
		{
			// Waits for the state coroutine to return before committing the pending state. A state
			// coroutine that never leaves its loop therefore blocks every later transition.
			yield return StartCoroutine(fsm.currState.ToString());
			fsm.ChangedState();
			AILog("AI 상태 변경 : " + fsm.currState.ToString());
		}
	}
	
	IEnumerator None()
	{
		yield return null;
		
		// On entering None, visibility is zeroed and movement stopped once, then the coroutine
		// idles until a transition is requested.
		targetVisibility = 0;
		Stop();

		while (fsm.IsMaintainState())
		{
			yield return null;
		}
	}

	IEnumerator Patrol()
	{
		yield return null;

		// Started by name so the StopCoroutine call at the end of this state can stop it.
		StartCoroutine("CoroutinePatrolThink");

		while (fsm.IsMaintainState())
		{
			if ( targetVisibility > Mathf.Epsilon )
			{
                // With the agent off, as during scripted hide and search poses, the pending hide
                // callbacks are cancelled and the pose flags cleared so those scripts cannot
                // reapply a pose after detection; the movement flags are then set and the agent
                // turned back on.
                if (!((Behaviour)navMeshAgent).enabled)
                {
                    CancelInvoke("StopHideAndPlayDetect");
                    CancelInvoke("StopActHide");
					if(animator.GetBool("Hide_Idle_R"))
						animator.SetBool("Hide_Idle_R", false);
					if(animator.GetBool("Hide_Idle_L"))
						animator.SetBool("Hide_Idle_L", false);
					if(animator.GetBool("Search_Act_3"))
						animator.SetBool("Search_Act_3", false);

                    IsTargetDetect = false;
			        isMoving = true;
			        isRun = true;
					((Behaviour)navMeshAgent).enabled = true;
                }

				// 플레이어를 바라보는 모션 중이면 플레이어 방향으로 곧바로 회전함.
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Search_Act_2"))
				{
					Vector3 targetDiff = GameManager.instance.player.transform.position - this.transform.position;
					targetDiff.y = 0;
					this.transform.rotation = Quaternion.LookRotation ( targetDiff );
				}

				IsTargetDetect = false;
				animator.SetBool("backRun", true);
				// backRun is held true for 0.25 seconds as a pulse to the animator before Attack
				// is requested.
				yield return new WaitForSeconds(0.25f);
				animator.SetBool("backRun", false);

				fsm.TransitionState(State.Attack); 
				break;
			}
			yield return null;
		}
		
		// Stopping the patrol mover keeps it from steering the agent during the next state.
		StopCoroutine("CoroutinePatrolThink");
		StopCoroutine("CoroutineAttackThinkLostTarget");
	}

	void MoveAIPos(Vector3 position, float speed)
	{
		if (navMeshAgent == null) {
			return;
		}
		// A request for the current destination returns early and leaves the existing path
		// untouched.
		if( position == destPosition )
		{
			return;
		}

        // Any speed below Epsilon, including negative values, means walkSpeed, and positive
        // infinity means runSpeed.
        navMeshAgent.speed = (speed < Mathf.Epsilon) ? walkSpeed : (speed == float.PositiveInfinity) ? runSpeed : speed;
		((Behaviour)navMeshAgent).enabled = true;
		moveState = MoveState.Move;
		pathStatus = PathStatus.Repathing;
		
		destPosition = position;
		isRotateAtDestination = false;
        isMoving = true;
        
        // Running means a speed above the midpoint of walk and run speeds; e.g. walk 1 and run 3
        // give a threshold of 2. Running sets isWalk 0; otherwise isWalk is 3 when istargetdetect
        // is set and 1 when it is not, and mode 3 feeds the LayCast timer.
        isRun = navMeshAgent.speed > ( ( runSpeed - walkSpeed ) * 0.5f + walkSpeed ) ? true : false;

        if (isRun)
        {
            isWalk = 0;
		}
		else
		{
            if(this.istargetdetect) 
            {
                isWalk = 3;
            } 
            else 
            { 
                isWalk = 1;
			}
        }
    }

    public void MoveSpawnPos()
    {
        this.SetPatrolSpawnPos();
        InitEventDistance();
        // Outside Attack and from the second seal onward, the character is teleported to the new
        // patrol point.
        if ( this.fsm.currState != State.Attack && TargetObjectIndex > 1 ) // 첫 순찰위치는 굳이 제외이동할필요가 없음으로..
        {
			StartCoroutine ("SetSpawn");
        }
    }

	IEnumerator SetSpawn(){

		// The agent is disabled around the teleport and re-enabled a frame later, so it does not
		// hold on to its old position.
		this.navMeshAgent.enabled = false;
		this.transform.position = new Vector3(this.CurrentPatrolPos.x, this.CurrentPatrolPos.y, this.CurrentPatrolPos.z);
		yield return null;
		this.navMeshAgent.enabled = true;
	}
	
	IEnumerator CoroutinePatrolThink()
	{
        // Each leg draws a point near the current seal and then draws its animation thresholds
        // from the new distance.
        this.SetPatrolSpawnPos();
        InitEventDistance();

        this.MoveAIPos(this.CurrentPatrolPos, walkSpeed);
        float DistanceToTarget = 0;
        while (true)
		{
            DistanceToTarget = Vector3.Distance(this.transform.position, this.CurrentPatrolPos);
            // Within 0.1 units of the point, a new point and thresholds are drawn and the next leg
            // begins. Otherwise ResumeState is called every frame.
            if ( DistanceToTarget < 0.1f)
            {
                SetPatrolSpawnPos();
                InitEventDistance();
                MoveAIPos(this.CurrentPatrolPos, walkSpeed);
            }
            else
            {
                ResumeState();
            }


            if (!istargetdetect && !IsEnterGhostTrigger)  // 등장씬 중에는 유령의 애니메이션이 순찰 애니메이션으로 바뀌어서는 안됨. 
            {
                // Example: a 10-unit leg with fractions 0.5, 0.3 and 0.4 gives thresholds of 5, 3
                // and 4. At 5 units left Search_Walk_2 plays, and its flag blocks the other two
                // for the rest of the leg.
                if (this.PlaySearchWalk2Lengh > DistanceToTarget && !bPlaySearch_Walk_2 && !bPlaySearchRun && !bPlaySuddenLookBack)
                {
                    bPlaySearch_Walk_2 = true;
                    this.animator.Play("Search_Walk_2");
                }

                if (PlaySearchRunLength > DistanceToTarget && !bPlaySearchRun && !bPlaySearch_Walk_2 && !bPlaySuddenLookBack)
                {
                    bPlaySearchRun = true;
                    this.animator.Play("Search_Run");
                }

                if (this.PlaySuddenLookBackLength > DistanceToTarget && !bPlaySuddenLookBack && !bPlaySearchRun && !bPlaySearch_Walk_2)
                {
                    bPlaySuddenLookBack = true;
                    this.animator.Play("Search_Act_2");
                }
            }

            // Speed is set every frame, overriding what MoveAIPos gave: run during Search_Run,
            // zero during any stopping pose, walk otherwise.
            if (this.animator.GetCurrentAnimatorStateInfo(0).IsName("Search_Run"))
            {
                this.navMeshAgent.speed = this.runSpeed;
            }

            else if (StopMoveCheckFromAnimation())
            {
                this.navMeshAgent.speed = 0;
            }

			else
			{
				this.navMeshAgent.speed = this.walkSpeed;
			}

			yield return null;
		}
	}

    public bool StopMoveCheckFromAnimation()
    {
        // True while base layer 0 is in any listed standing pose. Patrol uses it to halt the
        // agent, and CoSubAniCancel uses it to react to those poses.
        if (IsStopfromAnimation("Search_Act_1_R")
		    ||IsStopfromAnimation("Search_Act_1_L")
		    ||IsStopfromAnimation("Hide_Idle_R")
		    ||IsStopfromAnimation("Hide_Idle_L")
		    ||IsStopfromAnimation("Hide_Idle_R")
		    ||IsStopfromAnimation("Hide_Idle_L")
		    ||IsStopfromAnimation("Hide_Detect_2_R")
		    ||IsStopfromAnimation("Hide_Detect_2_L")
		    ||IsStopfromAnimation("Search_Act_2")
		    ||IsStopfromAnimation("Search_Act_3")
		    ||IsStopfromAnimation("Search_Decision")
            ||IsStopfromAnimation("Chase_End"))
        {
            return true;
        }
			
		return false;
    }

    private bool IsStopfromAnimation(string a_AniName)
    {
        if (this.animator.GetCurrentAnimatorStateInfo(0).IsName(a_AniName))
        {
            return true;
        }
        return false;
    }

    public void InitEventDistance()
    {
        bPlaySearch_Walk_2 = false;
        bPlaySearchRun = false;
        bPlaySuddenLookBack = false;

        // Must run after CurrentPatrolPos changes, because the thresholds are fractions of the
        // distance to it: 0.15 to 0.8 of the leg for walk and run, and 0.2 to 0.6 for the
        // look-back.
        float distance = Vector3.Distance(transform.position, CurrentPatrolPos);
        PlaySearchWalk2Lengh = distance * Random.Range(0.15f, 0.8f);
        PlaySearchRunLength = distance * Random.Range(0.15f, 0.8f);
        PlaySuddenLookBackLength = distance * Random.Range(0.2f, 0.6f);
    }


    public void MoveNew(Vector3 position, float speed)
    {
        if (navMeshAgent == null)
        {
            return;
        }

        // Same speed and run rules as MoveAIPos, but it applies even to an unchanged destination
        // and never touches isWalk.
        navMeshAgent.speed = (speed < Mathf.Epsilon) ? walkSpeed : (speed == float.PositiveInfinity) ? runSpeed : speed;
        ((Behaviour)navMeshAgent).enabled = true;
        moveState = MoveState.Move;
        pathStatus = PathStatus.Repathing;
        
        destPosition = position;
        isRotateAtDestination = false;
        isMoving = true;

        isRun = navMeshAgent.speed > ((runSpeed - walkSpeed) * 0.5f + walkSpeed) ? true : false;
    }
	
	IEnumerator CoroutinePatrolWhistling()
	{
		// Without a named sound the coroutine ends at once. Otherwise the first whistle comes
		// after 20 to 30 seconds and then one every 30 to 40 seconds, emitted from the head bone.
		if (string.IsNullOrEmpty(whistleSoundName)) {
			yield break; 
		}

		yield return new WaitForSeconds(20.0f + Random.Range(0.0f, 10.0f));
		while (true)
		{
			Global.soundManager.PlayAudioSFX(whistleSoundName, name + "_Whistle", headTransform.gameObject);
			yield return new WaitForSeconds(30.0f + Random.Range(0.0f, 10.0f));
		}
	}
	
	IEnumerator Searching()
	{
		yield return null;
		
		StartCoroutine("CoroutineSearchingThink");
		
		while (fsm.IsMaintainState())
		{
			// Any visibility above Epsilon requests Attack immediately.
			if ( targetVisibility > Mathf.Epsilon )
			{
				fsm.TransitionState(State.Attack);
				break;
			}
		
            yield return null;
		}
		
		// On exit the mover is stopped and isPatrol cleared, so the look-around pose does not
		// carry into the next state.
		StopCoroutine("CoroutineSearchingThink");
		animator.SetBool("isPatrol", false);

	}
	IEnumerator CoroutineSearchingThink()
	{
        // Runs to targetPoint and stops on arrival. It then plays the suspicion sound, pulses the
        // look-around for half a second, plays the missing sound and requests Patrol.
        Move(targetPoint, runSpeed);
        AILog("수색 목적지로 이동 " + targetPoint.ToString(), targetPoint);

		while (!IsArrived())
		{
			yield return null;
		}
		AILog("수색 목적지 도착. 주위 둘러보기");
		Stop();
		
		Global.soundManager.PlayAudioSFX("securityguard_suspect", "", headTransform.gameObject);
		yield return new WaitForSeconds(0.5f);
		animator.SetBool("isPatrol", true);
		animator.SetTrigger("patrol");
		yield return new WaitForSeconds(0.5f);
		animator.SetBool("isPatrol", false);

		Global.soundManager.PlayAudioSFX("securityguard_missing", "", headTransform.gameObject);
		fsm.TransitionState(State.Patrol);
	}
	
	IEnumerator Attack()
	{
		yield return null;
		
		// Both helpers are started by name so this state's exit can stop them.
		StartCoroutine("CoroutineAttackThink");
		StartCoroutine("CoroutineAttackSound");
		
		while (fsm.IsMaintainState())
		{
			yield return null;
		}
		
		StopCoroutine("CoroutineAttackThink");
		StopCoroutine("CoroutineAttackThinkLostTarget");
		StopCoroutine("CoroutineAttackSound");
    }
	
    /// <summary>
    /// Waits for the first stopping pose during the chase, faces the player if that pose is
    /// Search_Act_2, pulses backRun for 0.25 seconds and ends.
    /// </summary>
    IEnumerator CoSubAniCancel()
    {
        while (true)
        {
            if (StopMoveCheckFromAnimation())
            {
                // 플레이어를 바라보는 모션 중이면 플레이어 방향으로 회전함.
                if (this.animator.GetCurrentAnimatorStateInfo(0).IsName("Search_Act_2")) 
                { 
                    Vector3 targetDiffA = GameManager.instance.player.transform.position - this.transform.position;
                    targetDiffA.y = 0;
                    this.transform.rotation = Quaternion.LookRotation ( targetDiffA );
                }


                IsTargetDetect = false;
                animator.SetBool("backRun", true);
                yield return new WaitForSeconds(0.25f);
                animator.SetBool("backRun", false);

                yield break;
            }
            yield return null;
        }

    }

	IEnumerator CoroutineAttackThink()
	{
		Vector3 pos = Vector3.zero;
		Vector3 diff = Vector3.zero;

        StartCoroutine("CoSubAniCancel");
		
		while (true)
		{
			if (targetVisibility > Mathf.Epsilon)
			{
				// Distance is measured horizontally, with y zeroed.
				diff = GameManager.instance.player.transform.position - transform.position;
				diff.y = 0;
                // Example: with attackableDistance 1.0, the attack starts within 0.6 units, while
                // the hit check in ReceiveEventMessage reaches 1.4, so a player backing away
                // during the swing can still be hit.
                if (diff.sqrMagnitude < GameHelper.Pow2( attackableDistance * 0.6f ) )
				{
					// Player input is locked and LayCast is stopped by name before the attack
					// animation starts.
					GameManager.instance.player.ignoreInput = true;
					StopCoroutine("LayCast");
					
					Stop();
					animator.SetBool("isAttack", true);
					animator.SetTrigger("attack");
					AILog("공격 시작");
					
					// Holds here until the EndAttack event clears isAttack. Each frame it turns
					// the player and this character toward each other and lifts the player slowly
					// while the player is below y 0.2.
					while (animator.GetBool("isAttack"))
					{
						diff = transform.position - GameManager.instance.player.transform.position;
						diff.y = 0;
						
						GameManager.instance.player.transform.rotation = Quaternion.Lerp(GameManager.instance.player.transform.rotation,
						                                                                 Quaternion.LookRotation(diff), Time.deltaTime * 10);
						if (GameManager.instance.player.transform.position.y < 0.2f) {
							GameManager.instance.player.transform.position += Vector3.up * (Time.deltaTime * 0.2f);
						}
						
						diff = GameManager.instance.player.transform.position - transform.position;
						diff.y = 0;
						transform.rotation = Quaternion.Lerp(transform.rotation,
						                                     Quaternion.LookRotation(diff), Time.deltaTime * 10);
						yield return null;
					}
				}
				else if (targetVisibility > Mathf.Epsilon)
				{
					// Out of reach but visible, the chase aims at the player's current position at
					// run speed.
					targetPoint = GameManager.instance.player.transform.position;
					
					Move(targetPoint, runSpeed);
				}
			}
			
			// The chase gives up only after visibility is gone and the last chased point is
			// reached within 0.1.
			if (targetVisibility < Mathf.Epsilon
                && IsArrived( 0.1f ) )
            {
				AILog("플레이어를 놓침");
				Stop();
				
				StartCoroutine("CoroutineAttackThinkLostTarget");
				// If the player is never seen again, the lost-target coroutine requests Patrol
				// after 9.9 seconds, and the exit of Attack stops this loop.
				while (targetVisibility < Mathf.Epsilon) {
					yield return null;
				}
				
				animator.SetBool("isPatrol", false);
				
				SetPatrolSpawnPos();
				
				StopCoroutine("CoroutineAttackThinkLostTarget");
				AILog("플레이어 다시 발견. 추적 시작.");
			}
			yield return null;
		}
	}
	
	IEnumerator CoroutineAttackThinkLostTarget()
	{
		// Chase_End is one of the stopping poses, so movement halts while it plays.
		Global.soundManager.PlayAudioSFX("SFX_Char_MazeGhost_Miss", "", headTransform.gameObject);
		animator.Play("Chase_End");
		yield return new WaitForSeconds(9.9f);
		
		AILog("플레이어를 완전히 놓침");
		fsm.TransitionState(State.Patrol);
	}
	
	IEnumerator CoroutineAttackSound()
	{
		while (true)
		{
			// Plays the detect sound every 4 seconds while moving and checks again each frame
			// while standing.
			if (!isMoving) {
				yield return null;
				continue;
			}
			
			Global.soundManager.PlayAudioSFX("SFX_Char_MazeGhost_Detect", "", headTransform.gameObject);
			
			yield return new WaitForSeconds(4f);
		}
	}

	IEnumerator CoroutineSight()
	{
		Vector3 lookPos = Vector3.zero;
		Vector3 lookDir = Vector3.zero;
		Vector3 targetPos = Vector3.zero;
		Vector3 targetDir = Vector3.zero;
				
		while (true)
		{
			if (GameManager.instance == null) {
				yield return null;
				continue;
			}
			// Sight is off while disabled, in None, or while the player is dead, and in those
			// cases visibility is forced to 0.
			if (!enableSight || fsm.currState == State.None || GameManager.instance.player.isDead) {
				targetVisibility = 0.0f;
				yield return null;
				continue;
			}
			
			RaycastHit hitInfo;
			
			bool visible = false;
			
			// 플레이어와 같은 공간의 라이트가 꺼져 있고 플레이어의 라이터가 켜져 있으면 AI가 플레이어를 인식한다.
			if(this.zoneTrigger != null 
			   && this.zoneTrigger.zone != ZoneType.None
			   && this.zoneTrigger.lightController != null
			   && this.zoneTrigger.lightController.isTurnOn == false
			   && this.zoneTrigger == GameManager.instance.player.zoneTrigger // 1. 플레이어의 zoneTrigger와 순찰 AI이 참조하는 zoneTrigger가 같아야 한다. 
			   && GameManager.instance.player.lighter.isOn) // 2. 플레이어의 라이트가 켜져있어야 한다.
			{
				// 열린 공간에서는 인식 상태만 유지함.
				if(this.zoneTrigger.isOpenSpace)
				{
					// Raising visibility to at least Epsilon routes the check below into the
					// tracking branch, where any clear cast within far range counts as seen
					// without a cone test. Epsilon alone is not above the Epsilon thresholds the
					// state loops use.
					this.targetVisibility = Mathf.Max( this.targetVisibility, Mathf.Epsilon );
				}
				else
				{
					visible = true;
				}
			}
			
			if (!visible)
			{
				// Once the player has been seen and visibility has not decayed to zero, only line
				// of sight within far distance matters. The cone and near rules apply only when
				// starting from zero.
				if( targetVisibility > 0.0f )
				{
					lookPos = headTransform != null ? headTransform.position : transform.position + Vector3.up;
					lookDir = headTransform != null ? headTransform.up : transform.forward;
					lookDir.y = 0.0f;
					// Aims 0.8 units above the player's root when standing and 0.4 units
					// otherwise.
					targetPos = GameManager.instance.player.transform.position + 
						(GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing ?
					 Vector3.up * 0.8f : Vector3.up * 0.4f);
					targetDir = targetPos - lookPos;
					// A sphere cast with radius 0.03 against layerMask. Only a first hit on the
					// player object counts, so any collider in between blocks sight.
					if (Physics.SphereCast(lookPos, 0.03f, targetDir, out hitInfo,
					                       Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty - 1], layerMask) &&
					    hitInfo.collider.gameObject == GameManager.instance.player.gameObject) {
						visible = true;
					}
				}
				else
				{
					lookPos = headTransform != null ? headTransform.position : transform.position + Vector3.up;
					lookDir = headTransform != null ? headTransform.up : transform.forward;
					lookDir.y = 0.0f;
					targetPos = GameManager.instance.player.transform.position + 
						(GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing ?
					 Vector3.up * 0.8f : Vector3.up * 0.4f);
					targetDir = targetPos - lookPos;
					float distance = targetDir.sqrMagnitude;
					if (distance < GameHelper.Pow2(Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty - 1]) &&
					    Physics.SphereCast(lookPos, 0.03f, targetDir, out hitInfo,
					                       Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty - 1], layerMask) &&
					    hitInfo.collider.gameObject == GameManager.instance.player.gameObject) {
						// Inside near distance, being horizontally within close distance or moving
						// while standing is enough without the cone. Outside it, the cone alone
						// decides; e.g. while this character moves, a player 60 degrees off its
						// look direction is outside the 50-degree half-angle.
						bool isNear = distance < GameHelper.Pow2(Constants.securityGuardNearDistance[(int)Global.playerInfo.difficulty - 1]);
						if (isNear) {
							bool isClose = targetDir.x * targetDir.x + targetDir.z * targetDir.z < 
								GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);
							if (isClose || (GameManager.instance.player.isMoving && 
							                GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Standing) ||
							    Vector3.Angle(lookDir, targetDir) < (isMoving ? sightAngleMin : sightAngleMax) * 0.5f) {
								visible = true;
							}
						} else if(Vector3.Angle(lookDir, targetDir) < (isMoving ? sightAngleMin : sightAngleMax) * 0.5f){
							visible = true;
						}
					}
				}
			}
			
			// Example: with a drop factor of 0.5 per second, visibility falls from 1 to 0 over two
			// seconds unseen, and the tracking branch stays in use until it reaches 0.
			targetVisibility = visible ? 1.0f : 
				Mathf.Max(targetVisibility - Time.deltaTime * Constants.securityGuardVisibilityDropFactor[(int)Global.playerInfo.difficulty - 1], 0.0f);
			
			
			yield return null;
		}
	}
	
	void AILog(string str, GameObject context = null)
	{
	}
	void AILog(string str, Vector3 targetPoint, GameObject context = null)
	{
	}
	
	
	/// <summary>
	/// Shared by all instances and cleared before each use.
	/// </summary>
	static StringBuilder footstepName = new StringBuilder();
	
	public override void OnPlaySound(string sndName)
	{
		// Only events containing footstep are handled here; all others go to the base class.
		if( sndName.Contains( "footstep" ) )
		{
			if (footAudioComponent == null) {
				// Without a foot audio component, the name is built from the zone material or,
				// failing that, the map, plus a run or walk suffix; e.g. a Carpet zone while
				// running gives SFX_Footstep_Carpet_F_Boots_R.
				footstepName.Length = 0;
				footstepName.Append( "SFX_Footstep_" );
				if (zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None) {
					switch (zoneTrigger.zoneMaterial) {
					case ZoneTriggerBehaviour.ZoneMaterial.Wood:
						footstepName.Append( "Wood_" );
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Stone:
						footstepName.Append( "Stone_" );
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Tiled:
						footstepName.Append( "Tiled_" );
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Carpet:
						footstepName.Append( "Carpet_" );
						break;
					case ZoneTriggerBehaviour.ZoneMaterial.Vent:
						footstepName.Append( "Vent_" );
						break;
					default:
						footstepName.Append( "Stone_" );
						break;
					}
				} else {
					switch (Global.playerInfo.mapID) {
					case MapType.MainBuilding1:
					case MapType.MainBuilding2:
						footstepName.Append( "Wood_" );
						break;
					case MapType.NewBuilding:
						footstepName.Append( "Tiled_" );
						break;
					case MapType.Hall:
						footstepName.Append( "Carpet_" );
						break;
					case MapType.Maze:
						footstepName.Append( "Tiled_" );
						break;
					default:
						footstepName.Append( "Stone_" );
						break;
					}
				}
				footstepName.Append( isRun ? "F_Boots_R" : "F_Boots_W" );
				Global.soundManager.PlayAudioSFX(footstepName.ToString(), string.Empty, this.transform.position);
			} else {
				FootAudioType footAudioType = FootAudioType.Stone;
				FootDir footDir = FootDir.Left;
				// The event must look like name_L or name_R. Without an underscore it is logged
				// and dropped; a second part other than L means right.
				string[] footStepCompo = sndName.Split(new char[]{'_'});
				if (footStepCompo.Length == 1) {
					Utils.WDLogger.LogError("발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName);
					return;
				} else {
					if (footStepCompo[1] == "L") {
						footDir = FootDir.Left;
					} else {
						footDir = FootDir.Right;
					}
				}

				if (zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None) {
					footAudioType = CommonUtil.GetFootAudioTypeAtZoneMaterial( zoneTrigger.zoneMaterial );
				} else {
					footAudioType = CommonUtil.GetFootAudioTypeAtMapType( Global.playerInfo.mapID );
				}
				
				footAudioComponent.PlayAudio( footDir, footAudioType, this.transform.position, true, isRun, false );
			}
		}
		else
		{
			base.OnPlaySound( sndName );
		}
	}
	
	private void Save(LevelInfoArgs args)
	{
		// One byte stores whether the AI is enabled; Load expects exactly this length.
		int byteLength = 1; // active
		
		args.data = new byte[byteLength];
		int pos = 0;
		
		bool enabledAI = IsEnabledAI();
		// BitConverter.GetBytes on a bool yields a single byte, so a copy of length 1 takes it
		// whole.
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(enabledAI), 0, args.data, pos, 1); pos += 1;
		
		args.proceed = true;
	}
	
	private void Load(LevelInfoArgs args)
	{
		int byteLength = 1;
		
		// Data of any other length is logged and ignored.
		if (args.data.Length != byteLength)
		{
			Utils.WDLogger.LogError("Invalid save data.", this.gameObject);
			return;
		}
		int pos = 0;
		
		bool enabledAI = System.BitConverter.ToBoolean(args.data, pos); pos += 1;

		// A stored true requests Patrol. A stored false leaves the current state unchanged.
		if (enabledAI) {
			fsm.TransitionState(State.Patrol);
		}

		args.proceed = true;
	}
	
	// 캐릭터가 내비 매쉬 상의 위치 바로 위에 있다고 했지만, 실제로는 아닐 수 있으므로.
    public Vector3 GetRandomPosOntheNaviMesh(float a_Radious)
    {
        // Picks a random point within a_Radious of this object and snaps it to the nearest NavMesh
        // point within the same radius, using area mask 1.
        Vector3 pPosition = Random.insideUnitSphere * a_Radious;
        pPosition += transform.position;

        
        NavMeshHit hit;
        //메시 표면의 범위 내에 있는 가장 가까운 지점을 찾습니다.
        
        //Ex : 몬스터가 현재 위치에서 10의 반경을 가진 영역 안에서 재위치(SetDestination)를 하고 싶을 때.
        NavMesh.SamplePosition(pPosition, out hit, a_Radious, 1); //반지름 기존 위치에서 10 내외에서 이동가능한 위치를 찾습니다.

        return hit.position;
    }
	
	public Vector3 GetRandomPosOntheNaviMesh( Vector3 a_Position, float a_Radious = 6 )
	{
		NavMeshHit hit;
		RaycastHit raycastHit;
		// The loop has no attempt limit and returns only when a sampled point lies within 9.5
		// units of a_Position with nothing above it for 50 units. With the radius 3 that
		// SetPatrolSpawnPos uses, a sample is at most 3 plus a 3-unit snap, 6 units away, so only
		// the overhead test can reject it.
		do
		{
		Vector3 pPosition = Random.insideUnitSphere * a_Radious;
		pPosition += a_Position;

		//메시 표면의 범위 내에 있는 가장 가까운 지점을 찾습니다.
		NavMesh.SamplePosition(pPosition, out hit, a_Radious, 1);
			hitTest = hit.position;
			
		float distance = Vector3.Distance( hit.position, a_Position );
		if( distance > 9.5f )
		{
			continue;
		}
		
		// A point under any collider within 50 units, such as a ceiling, is rejected.
		if ( Physics.Raycast( hit.position, Vector3.up, out raycastHit, 50 ) )
		{
			continue;
		}
		break;
		
		}while( true );

		return hit.position;
	}
	
	private void InitColliderActiveAttack()
    {
        // A trigger capsule on the CharacterContainer layer, 0.4 in radius and 0.65 tall, centred
        // 0.72 up. Its range component is added to the same child.
        GoChildColliderActiveAttack = new GameObject("GoChildColliderActiveAttack");
        GoChildColliderActiveAttack.transform.parent = transform;
        GoChildColliderActiveAttack.layer = LayerMask.NameToLayer("CharacterContainer");

        ColliderActiveAttack =  GoChildColliderActiveAttack.AddComponent<CapsuleCollider>();
        ColliderActiveAttack.radius = 0.4f;
        ColliderActiveAttack.height = 0.65f;
        ColliderActiveAttack.center = new Vector3(0, 0.72f, 0);
        ColliderActiveAttack.isTrigger = true;


        m_AttackRangeColliderCom = GoChildColliderActiveAttack.AddComponent<ColliderActtackRangeCompoent>();

    }
	
	private void InitColliderTargetDetect()
	{
        // A trigger sphere of radius 4 on the CharacterContainer layer, with its range component
        // added to the same child.
        GOChildColliderTargetDetect = new GameObject("GOChildColliderTargetDetect");
        GOChildColliderTargetDetect.transform.parent = transform;
        GOChildColliderTargetDetect.layer = LayerMask.NameToLayer("CharacterContainer");

		ColliderTargetDetect =  GOChildColliderTargetDetect.AddComponent<SphereCollider>();
		ColliderTargetDetect.radius = 4; 
        ColliderTargetDetect.isTrigger = true;

		m_DetectRangeColliderCom = GOChildColliderTargetDetect.AddComponent<ColliderDetectRangeCompoent>();
	}

    // 현재 타켓 봉인위치 인덱스 정보
    public Vector3 GetCurrentSealPos(int a_TargetPosIndex)
    {
        // The entry is chosen by TargetObjectIndex. Vector3.zero is returned when that entry is
        // unassigned or destroyed, both of which make the GameObject test false.
        if( Seals[TargetObjectIndex-1]  )
        {
            return Seals[TargetObjectIndex - 1].transform.position;
        }
        return Vector3.zero;
        
    }

	public void SetPatrolSpawnPos()
    {
        Vector3 CurrentSealPos = this.GetCurrentSealPos(this.TargetObjectIndex); // 현재 인덱스의 봉인위치 참조
        // Every patrol point therefore lies within about 6 units of the current seal, given a
        // radius 3 sample plus a 3-unit snap.
        this.CurrentPatrolPos = this.GetRandomPosOntheNaviMesh( CurrentSealPos, 3f ); // 참조한 봉인 위치를 기반으로 순찰 위치를 지정한다.
		
    }
	
	public void CreateSealsPos( Vector3 a_Pos )
	{
		// Moves a single cube named TestPrimitive to a_Pos, creating it at 0.15 scale on first use
		// and reusing it afterwards.
		GameObject GOGizmos = GameObject.Find("TestPrimitive");
		if( GOGizmos == null )
		{
			GOGizmos = GameObject.CreatePrimitive( PrimitiveType.Cube );
			GOGizmos.transform.localScale = new Vector3( GOGizmos.transform.localScale.x * 0.15f , GOGizmos.transform.localScale.y * 0.15f, GOGizmos.transform.localScale.z * 0.15f ); 
			GOGizmos.name = "TestPrimitive";
		}
		
		GOGizmos.transform.position = a_Pos;
	}
	
	#region RoundFunction - 상태 함수
	
    public void PlaySearch_Walk_1()
    {
        SetPlayMove(1, true, false);
    }
	
	public void PlaySearch_Walk_3()
	{
        // Walk mode 3 is the mode LayCast times against LimitTime.
        SetPlayMove(3, true, false);
	}
	
	public void PlayDetect_Run()
	{
        SetPlayMove(0, true, true);
	}

    public void Base_Stand()
    {
        SetPlayMove(0, false, false);
    }

    public void SetPlayMove(int a_WalkIndex, bool a_IsMoving, bool a_IsRun)
    {
        // Writes the three animation-driving flags directly and leaves the agent untouched.
        this.isMoving = a_IsMoving;
        this.isRun = a_IsRun;
        this.isWalk = a_WalkIndex;
    }

    #endregion

    #region RoundFunction - 봉인액션 함수
    
    // a_IsLeft는 왼쪽인지 오른쪽인지 구별합니다.
    // a_IsActive는 애니메이션을 실행시키거나 멈춥니다.
    // a_PlayTime는 액션을 발동하고부터 얼마나 잇다가 멈출지 설정합니다.
    public void PlayHide(bool a_IsLeft, bool a_IsActive, float a_PlayTime, Vector3 a_TargetPos)
    {
		// StartHide_Detect2 later reads NextMovePos for its slide. When activating,
		// StopHideAndPlayDetect is scheduled after a_PlayTime seconds, and Patrol cancels it on
		// detection.
		NextMovePos = a_TargetPos; // 서서히 이동하기 위하여 
        if (a_IsLeft)
        {
            this.animator.SetBool("Hide_Idle_L", a_IsActive);
        }
        else
        {
            this.animator.SetBool("Hide_Idle_R", a_IsActive);
        }

        if(a_IsActive )
        {
            this.Invoke("StopHideAndPlayDetect", a_PlayTime);
        }
    }

    // AI감지시 캐릭터 감췸 해제합니다.
    public void StopHideAndPlayDetect()
    {
        // Ends whichever side's hide pose is set, checking left first. Visibility of exactly 1
        // selects exit variant 2; anything lower selects variant 1.
        if (this.animator.GetBool("Hide_Idle_L"))
        {
            this.animator.SetBool("Hide_Idle_L", false);
            if (this.targetVisibility == 1)
            {
                this.PlayHideAndDetect(true, 2);
            }
            else
            {
                this.PlayHideAndDetect(true, 1);
            }
            
        }
        else if (this.animator.GetBool("Hide_Idle_R"))
        {
            this.animator.SetBool("Hide_Idle_R", false);
            if (this.targetVisibility == 1)
            {
                this.PlayHideAndDetect(false, 2);
            }
            else
            {
                this.PlayHideAndDetect(false, 1);
            }
        }
    }

    // 캐릭터 감췸 상태에서 애니메이션으로 보이기 시작.
    public void PlayHideAndDetect(bool a_IsLeft, int a_Index)
    {
        // 1은 바닥에서 되돌아오고
        // 2는 후퇴하면서 돌아옵니다.
        if (a_IsLeft)
        {
            // Variant 1 re-enables the agent at once. Variant 2 leaves that to StartHide_Detect2
            // once its animation ends.
            switch (a_Index)
            {
                case 1:
                    animator.SetTrigger("Hide_Detect_1_L");
					this.navMeshAgent.enabled = true;
                    break;
                case 2:
                    animator.SetTrigger("Hide_Detect_2_L");
                    StartCoroutine(StartHide_Detect2("Hide_Detect_2_L"));
                    break;
            }

            this.animator.SetBool("Hide_Idle_L", false);
        }
        else
        {
            // 1은 바닥에서 되돌아오고
            // 2는 후퇴하면서 돌아옵니다.
            switch (a_Index)
            {
                case 1:
                    animator.SetTrigger("Hide_Detect_1_R");
					this.navMeshAgent.enabled = true;
                    break;
                case 2:
                    animator.SetTrigger("Hide_Detect_2_R");
                    StartCoroutine(StartHide_Detect2("Hide_Detect_2_R"));
                    break;
            }

            this.animator.SetBool("Hide_Idle_R", false);
        }
        
    }
	/// <summary>
	/// Target of the hand-driven slide in StartHide_Detect2; PlayHide sets it.
	/// </summary>
	public Vector3 NextMovePos = Vector3.zero; 

    private IEnumerator StartHide_Detect2(string a_AnimationName)
    {
		// Quits at once when the player is visible. Otherwise it waits for the named state; after
		// 1 second of it, it lerps toward NextMovePos at rate 3 per second, and once the state
		// ends it turns the agent back on.
		if (targetVisibility > Mathf.Epsilon) {
			yield break;
		}
        bool IsActive = false;
        bool IsMoveNextPos = false;
        // This local LimitTime of 1 second is separate from the class property.
        float LimitTime = 1;
        float CurrentTime = 0;
		
        while (true)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(a_AnimationName))
            {
                IsMoveNextPos = true; // 현재 이동의 Start flag Active 와 같은 역활
                IsActive = true; // NavMesh Agent를 컨트롤하기 위한 Active flag
            }
            else if(IsActive)
            {
                // 모션이 끝났으니 NavMesh Agent를 다시 킵니다.
				IsActive = false;
				this.navMeshAgent.enabled = true;
				yield break;
            }
            if(IsMoveNextPos)
            {
                CurrentTime += Time.deltaTime;

                if (CurrentTime > LimitTime)
                {
                    transform.position = Vector3.Lerp(transform.position, NextMovePos, Time.deltaTime * 3);
                }
            }
            yield return null;
        }
    }

    public void PlayActHide(bool a_Active, float a_PlayTime = 1)
    {
        if (a_Active)
        {
            // Search_Act_3 is set only when activating, but StopActHide is always scheduled; it
            // clears the flag and enables the agent after a_PlayTime seconds.
            this.animator.SetBool("Search_Act_3", a_Active);
        }
        this.Invoke("StopActHide", a_PlayTime);
    }

    public void StopActHide()
    {
        this.animator.SetBool("Search_Act_3", false);
        this.navMeshAgent.enabled = true;
    }

    public void PlayActSudden(bool a_IsLeft)
    {
        if (a_IsLeft)
        {
            // Sets the chosen side's flag and clears Search_Act_3.
            this.animator.SetBool("Search_Act_1_L", true);
        }
        else
        {
            this.animator.SetBool("Search_Act_1_R", true);
        }

        this.animator.SetBool("Search_Act_3", false);
    }

    public void PlaySearchAct(string a_CurrentAni, string a_NextAnim, Vector3 a_MiddlePos, Vector3 a_Direction, Vector3 a_NextMovePos)
    {
        // 검색상태 애니메이션 트리거 활성화.
        animator.SetTrigger("Search_Decision");
        // Search_Decision is fired first. The coroutine then waits for a_CurrentAni to play and
        // end before chaining the next step.
        StartCoroutine(this.Search_Decision(a_CurrentAni, a_NextAnim, a_MiddlePos, a_Direction, a_NextMovePos));
    }

    private IEnumerator Search_Decision(string a_AnimationName, string a_nextAnimation, Vector3 a_MiddlePos, Vector3 a_Direction, Vector3 a_NextMovePos)
    {
        // Each stage aborts if the player becomes visible, leaving the chase to the state machine.
        // After the animation ends, it fires the next trigger, snaps to a_MiddlePos and hands off
        // to Search_DecisionNext.
        if (targetVisibility > Mathf.Epsilon) {
			yield break;
		}
        bool IsActive = false;
        while (true)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(a_AnimationName))
            {
                IsActive = true;
            }
            else if (IsActive)
            {
                // 애니메이션 종료 후 플레이어가 보이면 처리하지 않음.
                if (targetVisibility > Mathf.Epsilon) {
					yield break;
				}

                IsActive = false;

                animator.SetTrigger(a_nextAnimation);

                // 중간 위치로 옮깁니다.
                SetPosAndRot(a_MiddlePos, a_Direction);
				
                StartCoroutine(Search_DecisionNext(a_nextAnimation, a_NextMovePos));
	
                yield break;
            }
            yield return null;
        }
    }

    private IEnumerator Search_DecisionNext(string a_Animation, Vector3 a_NextMovePos)
    {
		// After 0.6 seconds it lerps toward a_NextMovePos at rate 4 per second. Once a_Animation
		// has played and ended, the agent is re-enabled.
		if (targetVisibility > Mathf.Epsilon) {
			yield break;
		}
        bool IsActive = false;
        float delayMove = 0.6f;
        float current = 0;
		
        while (true)
        {
            current += Time.deltaTime;
            if (current > delayMove)
            {
                transform.position = Vector3.Lerp(transform.position, a_NextMovePos, Time.deltaTime * 4);
            }
            

            if (animator.GetCurrentAnimatorStateInfo(0).IsName(a_Animation))
            {
                IsActive = true;
            }
            else if (IsActive)
            {
                IsActive = false;
                this.navMeshAgent.enabled = true;
                yield break;
			}
            yield return null;
        }
        
    }

    private void SetPosAndRot(Vector3 a_pos, Vector3 a_Rot)
    {
        this.transform.position = new Vector3(a_pos.x, a_pos.y, a_pos.z);
        // a_Rot is a world point to look at, not an angle: LookAt turns toward that position.
        this.transform.LookAt(a_Rot);
    }
	
	#endregion RoundFunction

}
