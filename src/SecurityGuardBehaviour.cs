/*
 * Runs a security guard NPC as a state machine built from coroutines on top of AISecureGuard.
 * CoroutineFSM starts the coroutine whose name matches fsm.currState and calls fsm.ChangedState
 * when it ends. CoroutineSight and CoroutineHear are started in OnEnabled and loop every frame.
 * Each frame they raise or lower targetVisibility (0 to 1) and Hearability (0 to React_H) from
 * distance, sphere casts and difficulty constants. The state coroutines read these values and the
 * visible and NowClose flags to pick their transitions. Patrol movement walks a waypoint graph
 * that InitWayPoint builds from scene object names and splits by floor, while door, restroom and
 * animation-event callers enter through the public methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Utils;

public class SecurityGuardBehaviour : AISecureGuard
{
	/// <summary>
	/// Raised by the ActiveSuspect setter and not cleared when ActiveSuspect goes false. Ambush
	/// reads it to jump straight to Attack. Searching and Ambush reset it once they have acted on
	/// it.
	/// </summary>
	private bool _isUpateSuspect = false;

	private bool _activeSuspect = false;
	public bool ActiveSuspect
	{
		get {return _activeSuspect;}
		// Setting true also raises _isUpateSuspect, _beforeSearching and
		// _isActivebeforeSearchingFlag. Each inner check works the same as a plain assignment to
		// true. Setting false clears only _activeSuspect, so those three flags stay raised until
		// their readers reset them. CoroutineHear sets this property true and back to false in the
		// same iteration, so the side-effect flags are what other coroutines actually see.
		set	
		{
			_activeSuspect = value;
			if(_activeSuspect)
			{
				if(_isUpateSuspect == false)
				{
					_isUpateSuspect = true;
				}
				
				if(_beforeSearching == false)
				{
					_beforeSearching = true;
				}
				if(_isActivebeforeSearchingFlag == false)
				{
					_isActivebeforeSearchingFlag = true;
				}
			}
		}
	}

	/// <summary>
	/// These two flags together make CoroutinePatrolThink first walk to the nearest waypoint after
	/// a suspicion, before it resumes stepping along the chain. Approach, Searching, Attack and
	/// Ambush clear _beforeSearching on entry.
	/// </summary>
	private bool _beforeSearching = false;
	private bool _isActivebeforeSearchingFlag = false;

	/// <summary>
	/// Sight meter, clamped to 0..1 by CoroutineSight. A value of exactly 1 means the player is
	/// fully spotted, and many transitions test for equality with 1.
	/// </summary>
	private float targetVisibility = 0.0f;
	public float TargetVisibility
	{
		get {return targetVisibility;}
	}
	
	/// <summary>
	/// Hearing meter, clamped by CoroutineHear to [0, React_H] for the current difficulty. Reaching
	/// React_H triggers suspicion, and several states compare it to React_H with ==.
	/// </summary>
	private float Hearability = 0.0f;

	/// <summary>
	/// Set by CheckTolietHide. 0 means no restroom door is known. 1 means visibility is at or above
	/// CurrentCancel_V, or Hearability is exactly 1. 2 means visibility is below that threshold.
	/// SetRestRoomObject and ActiveToiletLight act only on 1.
	/// </summary>
	private int TolietState = 0;
	private WayPointBehaviour[] wayPointsPool;
	public bool isNear;
	public DoorBehaviour RestRoomDoorController;
	private DoorBehaviour CurrentDoor;
	public float MinAcceleration;
	/// <summary>
	/// Copied from the agent's configured acceleration in OnStart, so MoveAcceleration can switch
	/// back to it after using MinAcceleration.
	/// </summary>
	private float MaxAcceleration;
	public float MinSpeed;
	private GameObject ChildGO;
	public BoxCollider CrouchAnimationCollide;
	private SecureGuardCollsionAni secureGuardCollisionAni;
	public GameObject IndicatorNext;
	public float ambushRadius = 6.5f;

	public bool IsFrontOpen { get; set; }

	/// <summary>
	/// Returns true for Attack or Searching and false for every other state.
	/// </summary>
	public bool IsAttackingState()
	{
		if(fsm.currState== State.Attack || fsm.currState == State.Searching)
		{
			return true;
		}

		return false;
	}

	public string attackStateName = string.Empty;
	/// <summary>
	/// Squared against the horizontal-and-vertical offset in ReceiveEventMessage: the player takes
	/// the hit only when closer than this many units.
	/// </summary>
	public float attackableDistance = 1.0f;
	/// <summary>
	/// When left empty, CoroutinePatrolWhistling exits at once and the guard never whistles on
	/// patrol.
	/// </summary>
	public string whistleSoundName = string.Empty;
	
	public Transform GetHead()
	{
		return headTransform;
	}

	/// <summary>
	/// The destination shared by Searching, CoroutineSearchingThink, Attack and LostTarget.
	/// SetSearchingPoint and the patrol light and zone logic also write it.
	/// </summary>
	protected Vector3 targetPoint = Vector3.zero;
	public Vector3 GetDestPos()
	{
		return this.navMeshAgent.destination;
	}

	/// <summary>
	/// sightAngleMin and sightAngleMax are full cone widths. Every test halves them, giving a 50°
	/// half-angle while the guard moves and an 80° half-angle while it stands.
	/// </summary>
	private bool enableSight = true;
	private float sightAngleMin = 100.0f;
	private float sightAngleMax = 160.0f;

	#region waypoint

	/// <summary>
	/// wayPoint is the guard's current route node. TargetWayPoint is the player's node recorded by
	/// IsForwardMove, and it is cleared once the route reaches it.
	/// </summary>
	private WayPointBehaviour wayPoint;
	private WayPointBehaviour TargetWayPoint;
	/// <summary>
	/// Visibility threshold, computed in OnStart as Cancle_V / React_V for the current difficulty.
	/// At or below it, the target counts as lost. For example, 0.3 / 1.5 gives 0.2.
	/// </summary>
	private float CurrentCancel_V = 0.0f;

	/// <summary>
	/// Takes a random point inside a sphere of radius a_Radious around a_Position and snaps it to
	/// the closest NavMesh point on area mask 1 within the same radius. It returns that point's x
	/// and z with the input's y, so the result stays at the caller's height.
	/// </summary>
	public Vector3 GetRandomPosOntheNaviMesh(Vector3 a_Position, float a_Radious = 6.0f)
	{		
		UnityEngine.AI.NavMeshHit CurrentNavMeshHit = new UnityEngine.AI.NavMeshHit();
		Vector3 finalPosition = Vector3.zero;
		Vector3 randomPosition = Random.insideUnitSphere * a_Radious;
		randomPosition += a_Position;
		UnityEngine.AI.NavMesh.SamplePosition(randomPosition, out CurrentNavMeshHit, a_Radious, 1);
		return new Vector3(CurrentNavMeshHit.position.x, a_Position.y, CurrentNavMeshHit.position.z);
	}

	/// <summary>
	/// WayPointsAllByIndex maps the index parsed from a waypoint's name to the waypoint.
	/// wayPointFloorPoolMap maps a floor number to that floor's waypoints, keyed 0..n-1 by their
	/// order in GetComponentsInChildren, and GetNewNearestWaypoint relies on that key order.
	/// </summary>
	private Dictionary<int, WayPointBehaviour> WayPointsAllByIndex = new Dictionary<int, WayPointBehaviour>();
	private Dictionary<int, Dictionary<int, WayPointBehaviour>> wayPointFloorPoolMap = new Dictionary<int, Dictionary<int, WayPointBehaviour>>();

	/// <summary>
	/// Builds the waypoint lookups once. The early return on a non-empty floor map means later
	/// OnEnabled calls reuse the first result.
	/// </summary>
	private void InitWayPoint()
    {
        if (wayPointsPool == null)
        {
            // Fallback pool with every WayPointBehaviour in the scene. It is used if no named root
            // is found below.
            wayPointsPool = GameObject.FindObjectsOfType<WayPointBehaviour>();
        }

        if (wayPointFloorPoolMap.Count > 0)
        {
            return;
        }
        
        GameObject _WayPointPool = null;
        GameObject FirstFloorWayPoint = null;
        // The root is the grandparent of one of two known waypoint objects. Each child of the root
        // is a floor group.
        FirstFloorWayPoint = GameObject.Find("100_WayPoint");
        if (FirstFloorWayPoint == null)
        {
            FirstFloorWayPoint = GameObject.Find("1000_WayPoint");
        }
        if (FirstFloorWayPoint)
        {
            _WayPointPool = FirstFloorWayPoint.transform.parent.parent.gameObject;
        }

        if (_WayPointPool)
        {
            // When a root is found, the pool is narrowed to the waypoints under it.
            wayPointsPool = _WayPointPool.GetComponentsInChildren<WayPointBehaviour>();
            int ChildCount = _WayPointPool.transform.childCount;


            Transform CurrentChild = null;
            int FloorValue = 0;
            WayPointBehaviour[] child;
            Dictionary<int, WayPointBehaviour> FloorWay;
            for (int i = 0; i < ChildCount; i++)
            {
                CurrentChild = _WayPointPool.transform.GetChild(i);
                // int.TryParse allows leading and trailing spaces, so replacing F with a space
                // turns a floor name like "F3" or "3F" into 3. Children whose names do not parse
                // are ignored.
                string CurrentFloor = CurrentChild.name.Replace('F', ' ');
                if (int.TryParse(CurrentFloor, out FloorValue))
                {
                    FloorWay = new Dictionary<int, WayPointBehaviour>();
                    child = CurrentChild.gameObject.GetComponentsInChildren<WayPointBehaviour>();
                    for (int Way = 0; Way < child.Length; Way++)
                    {
                        // Strips the suffix and then the first character. For example,
                        // "1012_WayPoint" becomes "1012", then "012", which parses to 12.
                        // Dictionary.Add throws if two waypoints share an index, or if two floor
                        // groups parse to the same floor.
                        string CurrentIndex = child[Way].name.Replace("_WayPoint", string.Empty);
                        CurrentIndex = CurrentIndex.Remove(0, 1);
                        int Index = 0;
                        if (int.TryParse(CurrentIndex, out Index))
                        {
                            child[Way].Floor = FloorValue;
                            child[Way].Index = Index;
                            FloorWay.Add(Way, child[Way]);
                            WayPointsAllByIndex.Add(Index, child[Way]);
                        }
                    }

                    wayPointFloorPoolMap.Add(FloorValue, FloorWay);

                }
            }
        }
    }

	private bool IsSearchingMoveForward = true;
	private bool ActiveSearchingSystem = true;

	/// <summary>
	/// Chooses a travel direction around the waypoint loop. It finds the waypoints nearest the
	/// player and the guard, and compares the forward gap |player - guard| with the gap the other
	/// way round, |gap - total|. Note that the values named Floor hold the waypoints' Index.
	/// Example with 40 waypoints, guard at 5 and player at 30: the gap is 25 and the way back is
	/// 15. Since guard &lt;= player and 25 &gt; 15, it returns false and the guard steps via
	/// preWayPoint. a_TargetWayPoint returns the player's waypoint.
	/// </summary>
	private bool IsForwardMove(Vector3 a_PlayerPosition, out WayPointBehaviour a_TargetWayPoint)
	{
		a_TargetWayPoint = null;
		bool retValue = false;
		
		int PlayerIndex = 0;
		int PlayerFloor = 0;

		// The 50 is compared with a squared distance, so this searches about 7.07 units on the
		// same floor first, then widens to the whole pool. The code assumes at least one waypoint
		// exists.
		WayPointBehaviour CurrentWayPoint = GetNewNearestWaypoint(a_PlayerPosition, 50.0f);
		if(CurrentWayPoint == null)
        {
            CurrentWayPoint = GetNearestWaypoint(a_PlayerPosition, 1000.0f);
        }

		string CurrentPlayerIndex = CurrentWayPoint.name.Replace("_WayPoint", string.Empty);
		CurrentPlayerIndex = CurrentPlayerIndex.Remove(0, 1);

		if(int.TryParse(CurrentPlayerIndex, out PlayerIndex))
		{
			if(WayPointsAllByIndex.TryGetValue(PlayerIndex, out a_TargetWayPoint ))
			{
				PlayerFloor = a_TargetWayPoint.Index;
			}
		}


		int SecurityGuardIndex = 0;
		int SecurityGuardFloor = 0;
		// Also fills in the guard's current route waypoint if it has none yet.
		if(wayPoint == null)
		{
			wayPoint = GetNewNearestWaypoint(transform.position, 50.0f);
		}
		if(wayPoint == null)
        {
            wayPoint = GetNearestWaypoint(transform.position, 1000.0f);
        }

		string CurrentGuardIndex =  wayPoint.name.Replace("_WayPoint", string.Empty);
		CurrentGuardIndex = CurrentGuardIndex.Remove(0, 1);
		WayPointBehaviour SecurityGuardWayPoint = null;
		if(int.TryParse(CurrentGuardIndex, out SecurityGuardIndex))
		{
			if(WayPointsAllByIndex.TryGetValue(SecurityGuardIndex, out SecurityGuardWayPoint ))
			{
				SecurityGuardFloor = SecurityGuardWayPoint.Index;
				
			}
		}

		int TotalWayPoints = WayPointsAllByIndex.Count;

		int OrderMovableCount = 0;
		int BackCount = 0;

		OrderMovableCount = Mathf.Abs(PlayerFloor - SecurityGuardFloor);
		BackCount =  Mathf.Abs(OrderMovableCount - TotalWayPoints);
		if(SecurityGuardFloor <= PlayerFloor)
		{
			if(OrderMovableCount > BackCount)
			{
				retValue = false;
			}
			else
			{
				retValue = true;
			}
		}
		else
		{
			if(OrderMovableCount > BackCount)
			{
				retValue = true;
			}
			else
			{
				retValue = false;
			}
		}
		
		return retValue;	
	}

	/// <summary>
	/// 랜덤 포지션
	/// </summary>
	private void InitRandomPos()
	{
		if(Global.playerInfo.IsOverTime)
		{
			if(wayPointsPool != null)
			{
				if(wayPointsPool.Length > 0)
				{
					this.transform.position = wayPointsPool[Random.Range(0, wayPointsPool.Length)].transform.position;
				}
			}
		}

	}

	/// <summary>
	/// Event-trigger handler that teleports the guard to a random pool waypoint. It does nothing if
	/// the pool is null or empty.
	/// </summary>
	public void SetRandomPostion(EventTriggerMessage _message)
	{
		if(wayPointsPool != null)
		{
			if(wayPointsPool.Length > 0)
			{
				this.transform.position = wayPointsPool[Random.Range(0, wayPointsPool.Length)].transform.position;
			}
		}
	}

	public override void OnStart()
	{
		base.OnStart();

		// Shared by the sight, toilet and door raycasts. Until this line runs, layerMask is -1,
		// which means every layer.
		layerMask = LayerMask.GetMask("Default", "CharacterContainer", "DynamicLighting", "ExtraDynamicLighting");
		m_Flash = transform.GetComponentInChildren<FlashLightSizeController>();
		m_HeadTrace = transform.GetComponentInChildren<HeadTraceBehaviour>();
		// Difficulty values start at 1, because every constant table is indexed with difficulty -
		// 1.
		CurrentCancel_V = Constants.Cancle_V[(int)Global.playerInfo.difficulty - 1] / Constants.React_V[(int)Global.playerInfo.difficulty - 1];
		MaxAcceleration = navMeshAgent.acceleration;
		ActiveSearchingSystem = true;

		InitCrouchAnimationCollide();

		// OnEnabled also starts SubCoroutine. Stopping it by name first keeps only one copy
		// running.
		StopCoroutine("SubCoroutine");
		StartCoroutine("SubCoroutine");
	}

	/// <summary>
	/// Builds a child trigger box at the guard's feet and gives it to SecureGuardCollsionAni along
	/// with the animator. The kinematic Rigidbody lets Unity send trigger events for this collider.
	/// The Ignore Raycast layer keeps it out of this class's layerMask casts. The public
	/// CrouchAnimationCollide field is overwritten with the new box.
	/// </summary>
	private void InitCrouchAnimationCollide()
	{
		ChildGO = new GameObject("CrouchCollide");
		ChildGO.layer = LayerMask.NameToLayer("Ignore Raycast");
		ChildGO.transform.parent = transform;
		ChildGO.transform.localPosition = Vector3.zero;

		secureGuardCollisionAni = ChildGO.AddComponent<SecureGuardCollsionAni>();

		Rigidbody CrouchRigidbody = ChildGO.AddComponent<Rigidbody>();
		CrouchRigidbody.isKinematic = true;
		CrouchRigidbody.useGravity = false;

		CrouchAnimationCollide = ChildGO.AddComponent<BoxCollider>();
		CrouchAnimationCollide.isTrigger = true;
		CrouchAnimationCollide.center = new Vector3(0.0f, 0.5f, 0.0f);
		CrouchAnimationCollide.size = new Vector3(0.6f, 0.5f, 0.2f);

		secureGuardCollisionAni.SetAnimator(animator);
	}

	/// <summary>
	/// Returns the animator and sight to neutral, and stops the patrol, search and whistle
	/// coroutines along with the whistle sound. Patrol calls it before every transition it makes.
	/// </summary>
	private void ResetAnimation()
	{
		animator.SetBool("isPatrol", false);
		enableSight = true;
		animator.SetBool("islookback", false);
		StopCoroutine("CoroutinePatrolThink");
		StopCoroutine("CoroutineSearchingThink");
		StopCoroutine("CoroutinePatrolWhistling");
		Global.soundManager.Stop(this.name + "_Whistle", true);
	}

	/// <summary>
	/// While running below MinSpeed, the agent uses MinAcceleration. At or above MinSpeed, or while
	/// simply moving, it goes back to the cached MaxAcceleration. The inequality checks avoid
	/// writing the same value again.
	/// </summary>
	private void MoveAcceleration()
	{
		if(navMeshAgent)
		{
			if(isRun)
			{
				if(navMeshAgent.velocity.magnitude < MinSpeed)
				{
					if(navMeshAgent.acceleration != MinAcceleration)
					{
						navMeshAgent.acceleration = MinAcceleration;
					}
				}
				else if(navMeshAgent.acceleration != MaxAcceleration)
				{
					navMeshAgent.acceleration = MaxAcceleration;
				}
			}
			else if(isMoving && navMeshAgent.acceleration != MaxAcceleration)
			{
				navMeshAgent.acceleration = MaxAcceleration;
			}
		}
	}

	/// <summary>
	/// Turns only around the vertical axis, because direction.y is dropped. The slerp rate is
	/// deltaTime × runSpeed per frame.
	/// </summary>
	private void RotateTowards(Vector3 a_targetPoint)
	{
		if(navMeshAgent)
		{
			Vector3 direction = (a_targetPoint - transform.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0.0f, direction.z));
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * runSpeed);
		}
	}

	/// <summary>
	/// Creates the path object that IsOpenReally reuses, so door checks depend on this coroutine
	/// having started. After that, every frame it tests the look-back interrupt and the special
	/// NavMesh area check.
	/// </summary>
	IEnumerator SubCoroutine()
	{
		doorPathCheck = new UnityEngine.AI.NavMeshPath();
		while(true)
		{
			LookBackToAttack();
			UpdateCheckActiveAiSight();
			yield return null;
		}
	}

	/// <summary>
	/// Casts 1.5 units forward from 0.4 above the player's feet. If it hits a collider named
	/// "touch" that has a grandparent, the "Door Controller" under that grandparent becomes
	/// RestRoomDoorController. A miss keeps any controller found earlier.
	/// </summary>
	public void CheckTolietHide()
	{
		Vector3 PcPosition = GameManager.instance.player.transform.position;
		Vector3 PcForward = GameManager.instance.player.transform.forward;
		RaycastHit hitInfo;
		if(Physics.Raycast(new Vector3(PcPosition.x, PcPosition.y + 0.4f, PcPosition.z), PcForward, out hitInfo, 1.5f, (int)layerMask) &&
			hitInfo.collider.name.Equals("touch") &&
			hitInfo.collider.transform.parent &&
			hitInfo.collider.transform.parent.parent)
		{
			Transform DoorController = hitInfo.collider.transform.parent.parent.Find("Door Controller");
			if(DoorController)
			{
				RestRoomDoorController = DoorController.gameObject.GetComponent<DoorBehaviour>();
			}
		}

		if(RestRoomDoorController == null)
		{
			TolietState = 0;
			return;
		}

		// Example with CurrentCancel_V = 0.2: visibility 0.5 gives state 1, and 0.1 gives state 2.
		// State 2 is raised to 1 only when Hearability is exactly 1.
		float CheckVisibility = CurrentCancel_V * 1.0f;
		if(targetVisibility >= CheckVisibility)
		{
			TolietState = 1;
		}
		else if(targetVisibility < CheckVisibility)
		{
			TolietState = 2;
		}
		else
		{
			TolietState = 0;
		}

		if(TolietState == 2 || TolietState == 0)
		{
			if(Hearability == 1.0f)
			{
				TolietState = 1;
			}
		}
	}

	/// <summary>
	/// Builds the waypoints, then moves a guard that is still at the world origin onto the last
	/// pool waypoint. The FSM starts in None while a cinematic plays and in Patrol otherwise.
	/// </summary>
	public override void OnEnabled()
	{
		base.OnEnabled();

		InitWayPoint();

		if(wayPointsPool != null && wayPointsPool.Length > 0 && transform.position == Vector3.zero)
		{
			destPosition = wayPointsPool[wayPointsPool.Length - 1].transform.position;
			transform.position = destPosition;
		}

		if(GameManager.instance.isCinemaPlaying)
		{
			fsm.InitFSM(State.None);
		}
		else
		{
			fsm.InitFSM(State.Patrol);
		}

		// Started from an IEnumerator rather than by name, so the StopCoroutine calls that take
		// strings do not reach it.
		StartCoroutine(CoroutineFSM());

		enableSight = true;

		StopCoroutine("SubCoroutine");
		StartCoroutine("SubCoroutine");
		StartCoroutine("CoroutineSight");
		StartCoroutine("CoroutineHear");
	}

	/// <summary>
	/// Ignored while the object is inactive or the FSM is in None. Patrol, Approach and Ambush
	/// switch to Searching toward point. In Searching, the point is updated: a standing guard
	/// restarts CoroutineSearchingThink and a moving guard is redirected at run speed. Attack and
	/// the other states ignore the call.
	/// </summary>
	public void SetSearchingPoint(Vector3 point)
	{
		if(!gameObject.activeSelf || fsm.currState == State.None)
		{
			return;
		}

		switch(fsm.currState)
		{
		case State.Patrol:
		case State.Approach:
		case State.Ambush:
			this.targetPoint = point;
			this.fsm.TransitionState(State.Searching);
			break;
		case State.Searching:
			this.targetPoint = point;
			if(!isMoving)
			{
				animator.SetBool("isPatrol",false);
				StopCoroutine("CoroutineSearchingThink");
				StartCoroutine("CoroutineSearchingThink");
			}
			else
			{
				this.Move(targetPoint, runSpeed);
			}
			break;
		}
	}

	/// <summary>
	/// The &lt;= None check relies on State's ordering. Only the four listed states forward the
	/// point. CoroutineHear calls this once the hearing meter is full.
	/// </summary>
	public void CheckPlayerAudiblePoint(Vector3 point)
	{
		if(!gameObject.activeSelf || fsm.currState <= State.None)
		{
			return;
		}

		switch(fsm.currState)
		{
			case State.Patrol:
			case State.Searching:
			case State.Approach:
			case State.Ambush:
				SetSearchingPoint(point);
				break;
		}
	}

	/// <summary>
	/// Event-trigger handler that starts a search at the player's current position.
	/// </summary>
	public void TRG_ChaseToPlayer(EventTriggerMessage message)
	{
		SetSearchingPoint(GameManager.instance.player.transform.position);
	}
	#endregion

	#region  GETTER

	
	/// <summary>
	/// Searches only the map entry for the position's floor. maxDistance is compared with squared
	/// distance, so 50 reaches about 7.07 units and 1000 about 31.6 units. The SortedDictionary
	/// keeps the nearest waypoint first, and when two share a distance the first one found wins. It
	/// returns null when the floor has no entry or nothing is in range.
	/// </summary>
	public WayPointBehaviour GetNewNearestWaypoint(Vector3 position, float maxDistance)
	{
		int CurrentFloor = GameHelper.GetCurrentFloor(position);
		Dictionary<int, WayPointBehaviour> TargetFloor = null;
		float distance = 0;		
		SortedDictionary<float, WayPointBehaviour> ShortList = new SortedDictionary<float, WayPointBehaviour>();
		if(wayPointFloorPoolMap.TryGetValue(CurrentFloor, out TargetFloor))
		{
			for (int i = 0; i < TargetFloor.Count; i++)
			{
				distance = (TargetFloor[i].transform.position - position).sqrMagnitude;
				if (distance < maxDistance && !ShortList.ContainsKey(distance))
				{
						ShortList.Add(distance, TargetFloor[i]);
				}
			}

		}
		
		if(ShortList.Count > 0)
		{
			List<WayPointBehaviour> CurrentList = new List<WayPointBehaviour>(ShortList.Values);
			if(CurrentList[0])
			{
				return CurrentList[0];
			}
		}

		return null;	
	}
	/// <summary>
	/// Here maxDistance is squared before comparing, so 1000 reaches a true 1000 units, unlike
	/// GetNewNearestWaypoint. Branch waypoints are skipped. It tracks the nearest waypoint on the
	/// position's floor and the nearest on any floor, and prefers the first. wayPointsPool must not
	/// be null.
	/// </summary>
	public WayPointBehaviour GetNearestWaypoint(Vector3 position, float maxDistance)
	{
		int CurrentFloor = GameHelper.GetCurrentFloor(position);
		
		WayPointBehaviour retPoint = null;
		WayPointBehaviour retSecondPoint = null;
		float distance = maxDistance * maxDistance;
		float distanceSecond = maxDistance * maxDistance;
		for (int i = 0; i < wayPointsPool.Length; i++)
		{
			if (wayPointsPool[i].isBranch)
				continue;

			WayPointBehaviour wp = wayPointsPool[i];
			var dist = (wp.transform.position - position).sqrMagnitude;
			if (dist < distance && GameHelper.GetCurrentFloor(wp.transform.position) == CurrentFloor)
			{
				retPoint = wp;
				distance = dist;
			}
			if (dist < distanceSecond)
			{
				retSecondPoint = wp;
				distanceSecond = dist;
			}
		}
		
		return retPoint != null ? retPoint : retSecondPoint;
	}

	/// <summary>
	/// A zone with a single waypoint returns it directly. With more than one, it returns the
	/// nearest non-null waypoint within a squared distance of 1000 (about 31.6 units) of the guard,
	/// or null if none is that close.
	/// </summary>
	public WayPointBehaviour GetNearestZoneWaypoint(ZoneTriggerBehaviour zone)
	{
		WayPointBehaviour retPoint = null;

		if(zone.wayPoints != null && zone.wayPoints.Length > 0)
		{
			if(zone.wayPoints.Length == 1)
			{
				retPoint = zone.wayPoints[0];
			}
			else
			{
				float distance;
				float minDistance = 1000.0f;
				
				for(int i=0; i<zone.wayPoints.Length; ++i)
				{
					if(zone.wayPoints[i] == null)
					{
						continue;
					}

					distance = (zone.wayPoints[i].transform.position - this.transform.position).sqrMagnitude;
					if(distance < minDistance)
					{
						retPoint		= zone.wayPoints[i];
						minDistance	= distance;
					}
				}
			}
		}

		return retPoint;
	}
	
	/// <summary>
	/// Danger levels reported to the player side, from lowest to highest.
	/// </summary>
	public enum SAFETY
	{
		SAFE = 0,
		CAUTION,
		WARNING,
		DANGER
	}
	
	/// <summary>
	/// Anything more than 15 units away is SAFE, since 225 = 15². Nearer, on the same floor or in
	/// the same zone: Patrol gives CAUTION and Searching gives WARNING. Attack gives DANGER while
	/// the guard moves or has any visibility, and WARNING otherwise. Other states and other floors
	/// are SAFE.
	/// </summary>
	public SAFETY GetSafety()
	{
		if(!gameObject.activeSelf)
		{
			return SAFETY.SAFE;
		}

		float distance = (GameManager.instance.player.transform.position - transform.position).sqrMagnitude;

		if(distance > 225.0f)
		{
			return SAFETY.SAFE;
		}

		if(GetCurrentFloor() == GameManager.instance.player.GetCurrentFloor() ||
			(zoneTrigger != null && zoneTrigger == GameManager.instance.player.zoneTrigger))
		{
			switch(fsm.currState)
			{
				case State.Patrol:
					return SAFETY.CAUTION;
				case State.Searching:
					return SAFETY.WARNING;
				case State.Attack:
					return isMoving || this.targetVisibility > Mathf.Epsilon ? SAFETY.DANGER : SAFETY.WARNING;
			}
		}

		return SAFETY.SAFE;
	}
	#endregion

	#region STATE

	IEnumerator CoroutineFSM()
	{
		while( true )
		{
			// Runs the coroutine named by the state's ToString, so each State value needs a method
			// in this class with exactly that name. When it ends, ChangedState moves the FSM to
			// whatever transition was requested.
			yield return StartCoroutine(fsm.currState.ToString());
			fsm.ChangedState();
		}
	}


	/// <summary>
	/// Waits a frame, clears sight, stops the agent, and idles until another state is requested.
	/// </summary>
	IEnumerator None()
	{
		yield return null;
		
		this.targetVisibility = 0.0f;

		Stop();
		
		while( fsm.IsMaintainState() )
		{
			yield return null;
		}
	}


	/// <summary>
	/// Public hooks that let other systems force the FSM into Attack or Patrol.
	/// </summary>
	public void PlayFSMAttack()
	{
		fsm.TransitionState(State.Attack);
	}

	public void PlayFSMPatrol()
	{
		fsm.TransitionState(State.Patrol);
	}

	/// <summary>
	/// With the flashlight off, the guard walks at the player. ActiveApproach is refreshed each
	/// frame from SubActiveApproach and may be cleared by EndSightRecognition. The state lasts only
	/// while the approach flag holds, the player is seen or fully visible, and the player is not
	/// close. Every other frame result ends in Attack.
	/// </summary>
	IEnumerator Approach()
	{
		_beforeSearching = false;
		ActiveFlashLight(false);
		
		IgronPosMove(GameManager.instance.player.transform.position, walkSpeed);
		while(fsm.IsMaintainState())
		{
			SightPcRecognition();
			ActiveApproach = SubActiveApproach;
			EndSightRecognition();		

			if(ActiveApproach)
			{
				#region 걷기 알고리즘

				Move(GameManager.instance.player.transform.position, walkSpeed);
				if(targetVisibility < 1.0f && !visible)
				{
					ActiveApproach = false;					
					fsm.TransitionState(State.Attack);
					break;
				}

				if(NowClose)
				{
					ActiveApproach = false;					
					fsm.TransitionState(State.Attack);
					break;
				}
				#endregion
			}
			else
			{
				
				if(NowClose)
				{
					ActiveApproach = false;
					fsm.TransitionState(State.Attack);
					break;
				}

				ActiveApproach = false;
				fsm.TransitionState(State.Attack);
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Restarts the patrol helpers. Stopping them by name first keeps only one copy of each.
	/// </summary>
	public void RePatrol()
	{
		StopCoroutine("CoroutinePatrolThink");
        StopCoroutine("CoroutinePatrolWhistling");
		StartCoroutine("CoroutinePatrolThink");
		StartCoroutine("CoroutinePatrolWhistling");
	}

	/// <summary>
	/// Starts the route and whistle helpers, then checks exits once per frame in fixed priority.
	/// The order is approach, ambush, suspicion, full sight, a close player confirmed by a cast,
	/// and a full hearing meter.
	/// </summary>
	IEnumerator Patrol()
	{
		yield return null;

		StartCoroutine("CoroutinePatrolThink");
		StartCoroutine("CoroutinePatrolWhistling");
        animator.SetBool("isPatrol", false);
        Resume();
        ActiveFlashLight(true);
        while (fsm.IsMaintainState())
		{
			SightPcRecognition();

            if (ActiveApproach)
			{
				ResetAnimation();
				fsm.TransitionState(State.Approach);
                break;
			}

			if(ActiveAmbush)
			{
				ResetAnimation();
				fsm.TransitionState(State.Ambush);
                break;
			}

			if(ActiveSuspect == true)
			{
				ResetAnimation();
				fsm.TransitionState(State.Searching);
				break;
			}

			if(targetVisibility == 1 && visible)
			{
				ResetAnimation();
				fsm.TransitionState(State.Attack);
                break;
			}
			else if(NowClose == true)
			{
				// A thin cast up to the close distance must hit the player's own object before
				// Attack. Otherwise the route is re-anchored to the nearest waypoint.
				RaycastHit hitInfo;
				Ray NowClosePlayer = new Ray(lookPos2, targetDir2);
				if (Physics.SphereCast(NowClosePlayer, 0.01f, out hitInfo, Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty-1]))
				{
					if (hitInfo.collider.gameObject ==  GameManager.instance.player.gameObject)
					{
						ResetAnimation();
						fsm.TransitionState(State.Attack);
						break;
					}
				}

				wayPoint = GetNearestWaypoint(transform.position, 1000.0f);
			}
			else if(this.Hearability ==  Constants.React_H[(int)Global.playerInfo.difficulty - 1])
			{
				ResetAnimation();
				fsm.TransitionState(State.Searching);
				break;
			}			
			
            yield return null;
		}

		StopCoroutine("CoroutinePatrolThink");
        StopCoroutine("CoroutinePatrolWhistling");

        animator.SetBool("isPatrol", false);
		// Exits to Approach, Ambush or Searching return here. Other exits cut a running look-back
		// animation to Idle and turn the guard toward the player.
		if(ActiveApproach || ActiveAmbush || ActiveSuspect)
		{
			yield break;
		}

		if(animator.GetCurrentAnimatorStateInfo(0).IsName("lookBack"))
		{
			animator.Play("Idle");
			Vector3 diff = GameManager.instance.player.transform.position - transform.position;
			diff.y = 0.0f;
			transform.rotation = Quaternion.LookRotation(diff);
		}
		Global.soundManager.Stop(this.name + "_Whistle", true);
	}

	private bool IsSameFloorWithPlayer()
	{
		int FloorPosition = GetCurrentFloor();
		int PcPosition = GameManager.instance.player.GetCurrentFloor();

		if(FloorPosition == PcPosition)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rolls 0 to 100 against the difficulty's TraceCheckRate. A rate of 25 succeeds about a
	/// quarter of the time, and a rate of 100 always succeeds.
	/// </summary>
	private bool TraceCheck()
	{
		float currDifficultyRate = Constants.TraceCheckRate[(int)Global.playerInfo.difficulty-1];

		float result = Random.Range(0.0f, 100.0f);
		if (result <= currDifficultyRate)
		{

			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when the player's current zone is one of the two toilet zone types.
	/// </summary>
	public bool IsInPlayerRestRoom()
	{
		if(GameManager.instance.player.zoneTrigger)
		{
			if(GameManager.instance.player.zoneTrigger.zone == ZoneType.ToiletMan ||
				GameManager.instance.player.zoneTrigger.zone == ZoneType.ToiletWoman)
			{
				return true;
			}
			
		}
		return false;
	}

	/// <summary>
	/// True only when the guard's own zone is a toilet zone that is not flagged as open space.
	/// </summary>
	public bool IsInRestRootFind()
	{
		bool retValue = zoneTrigger != null && zoneTrigger.zone != ZoneType.None && !zoneTrigger.isOpenSpace;

		if(retValue == false)
		{
			return false;
		}

		if(zoneTrigger)
		{
			if(zoneTrigger.zone == ZoneType.ToiletMan || 
				zoneTrigger.zone == ZoneType.ToiletWoman)
			{
				return true;
			}
			
		}

		return false;

	}


	/// <summary>
	/// Drives the route while Patrol holds, and idles while an approach, ambush or suspicion is
	/// pending. Outside an enclosed zone, it chooses the next waypoint, waits to arrive, then
	/// reacts once. The reactions, in priority order, are a lit zone, an open door on the waypoint,
	/// a waypoint delay, or a 30% look-back. Inside an enclosed zone, it may sweep the zone's
	/// waypoints, turns off a lit light, and walks back onto the route.
	/// </summary>
	IEnumerator CoroutinePatrolThink()
	{
		// Combined with _isActivebeforeSearchingFlag, this sends the first pass after a suspicion
		// to the nearest waypoint rather than the next one on the chain.
		_beforeSearching = true;
		WayPointBehaviour AttackAfterWayPoint = null;
		while(true) // 경비원 순찰
		{
			yield return null;
			if(ActiveApproach || ActiveAmbush || ActiveSuspect)
			{
				yield return null;
				continue;
			}
			bool innerZone = this.zoneTrigger != null && this.zoneTrigger.zone != ZoneType.None && !this.zoneTrigger.isOpenSpace;

			if(!innerZone) // 구역에 없을때
			{
				ZoneTriggerBehaviour watchingZone = this.wayPoint != null && this.wayPoint.isWatchingZone ? this.wayPoint.zoneTrigger : null;

				// After a search or chase, the guard re-anchors on the nearest waypoint once, and
				// clearing the flag makes it happen only once. This skipped step applies only when
				// the guard is not in a restroom.
				if(_beforeSearching == true && IsInRestRootFind() == false && _isActivebeforeSearchingFlag == true)
				{
					// 이전 위치 체크

					AttackAfterWayPoint = GetNewNearestWaypoint(transform.position, 1000.0f);
					if(AttackAfterWayPoint == null)
					{
						AttackAfterWayPoint = GetNearestWaypoint(transform.position, 1000.0f);
					}
					wayPoint = AttackAfterWayPoint;
				
					Move(wayPoint.transform.position, walkSpeed);
					_isActivebeforeSearchingFlag = false;
				}
				else
				{
					// AttackAfterWayPoint is local and stays set until the guard arrives within
					// 0.1. Until then, no new chain waypoint is chosen.
					if(AttackAfterWayPoint == null)
					{
						// The direction is re-evaluated only after a successful TraceCheck and
						// once the previous target has been cleared. Otherwise the guard keeps its
						// last direction.
						if(TraceCheck() && TargetWayPoint == null)
						{
							IsSearchingMoveForward = IsForwardMove(GameManager.instance.player.transform.position, out TargetWayPoint);
						}

						if(IsSearchingMoveForward)
						{
							// Steps one node along the chain. At the end of the chain, or with no
							// current node, it falls back to the nearest waypoint.
							wayPoint = wayPoint != null ? wayPoint.nextWayPoint : GetNewNearestWaypoint(transform.position, 1000.0f);
							if(wayPoint == null)
							{
								wayPoint = GetNearestWaypoint(transform.position, 1000.0f);
							}
						}
						else
						{
							
							wayPoint = wayPoint != null ? wayPoint.preWayPoint : GetNewNearestWaypoint(transform.position, 1000.0f);
							if(wayPoint == null)
							{
								wayPoint = GetNearestWaypoint(transform.position, 1000.0f);
							}
						}
					}
				}



				if(AttackAfterWayPoint)
				{
					if(IsArrived(0.1f))
					{
						AttackAfterWayPoint = null;
						if(_beforeSearching == true)
						{
							_beforeSearching = false;
						}
					}
				}
				else
				{
					Move(wayPoint.transform.position, walkSpeed);
					
					// The recorded player waypoint is dropped as soon as it becomes the current
					// waypoint, so the next TraceCheck success can choose a direction again.
					if(TargetWayPoint &&  wayPoint == TargetWayPoint)
					{
						TargetWayPoint = null;
					}

					if(IsArrived(0.1f) && TargetWayPoint &&  wayPoint == TargetWayPoint)
					{
						TargetWayPoint = null;	
					}
				}
				// With no waypoint to go to, the guard switches its AI off.
				if(wayPoint == null)
				{
					fsm.TransitionState(State.None);
					break;
				}

				// Waypoints that have a delay need a 0.01 arrival, while pass-through ones accept
				// 1.0. Waiting stops early if the watched zone's light comes on.
				while(!IsArrived(wayPoint.delayTimeAfterArrived > Mathf.Epsilon ? 0.01f : 1.0f)) // 웨이포인트에 도착할때가지 반복
				{
					if(watchingZone != null && watchingZone.lightController != null && watchingZone.lightController.isTurnOn == true)
					{
						break;
					}
					
					yield return null;
				}

				ZoneTriggerBehaviour zone = wayPoint != null && wayPoint.zoneTrigger != null ? wayPoint.zoneTrigger : watchingZone;

				if(zone != null && zone.lightController != null && zone.lightController.isTurnOn == true)
				{
					PlaySecuritySuspectAudio();
					
					WayPointBehaviour zoneWayPoint = GetNearestZoneWaypoint(zone);
					if(zoneWayPoint != null)
					{
						targetPoint = zoneWayPoint.transform.position;
					}
					else
					{
						// Targets a spot 0.7 units in front of the light and sets y to (floor - 1)
						// × 3. For example, floor 1 gives y 0 and floor 3 gives y 6.
						targetPoint = zone.lightController.transform.position + zone.lightController.transform.TransformDirection(0.0f, 0.0f, 0.7f);
          				targetPoint.y = (GameHelper.GetCurrentFloor(targetPoint) - 1) * 3.0f;
        
					}

					Move(targetPoint, runSpeed);

				    while(!IsArrived(0.01f))
					{
						yield return null;
					}

					yield return new WaitForSeconds(0.5f);

                    animator.SetBool("isPatrol", true);
                    animator.SetTrigger("patrol"); // idle
					yield return new WaitForSeconds(5.0f);
					animator.SetBool("isPatrol", false);
				}
				else if(wayPoint.door != null && wayPoint.door.isOpened)
				{
					PlaySecuritySuspectAudio();
					Move(wayPoint.door.transform.position, runSpeed);

					while(!IsArrived(0.01f))
					{
						yield return null;
					}
					Stop();

					yield return new WaitForSeconds(0.5f);

					animator.SetBool("isPatrol", true);
                    animator.SetTrigger("patrol"); // idle
					yield return new WaitForSeconds(8.0f);
					animator.SetBool("isPatrol", false);
					
					Move(wayPoint.transform.position, walkSpeed);
                    
					while(!IsArrived(0.01f) && wayPoint.door.isOpened)
					{
						yield return null;
					}
				}
				else if(wayPoint.delayTimeAfterArrived > Mathf.Epsilon && !ActiveApproach)
				{
					Stop();
					
					yield return new WaitForSeconds(0.5f);
					
					animator.SetBool("isPatrol", true);
                    animator.SetTrigger("patrol");  // idle
					yield return new WaitForSeconds(wayPoint.delayTimeAfterArrived);
					animator.SetBool("isPatrol", false);
				}
				else if(Random.Range(0, 100) < 30 && !ActiveApproach)
				{
					Stop();

                    animator.SetBool("islookback", true);
                    animator.SetTrigger("lookback");
					yield return new WaitForSeconds(2.0f);

                    enableSight = false;
                    yield return new WaitForSeconds(1.5f);

                    enableSight = true;
                    yield return new WaitForSeconds(5.0f);
				}
			}
			else if(innerZone)
			{
				// A SupposeRate of 0 never looks around. Otherwise a roll of 0..100 at or below
				// the rate does. Searching reads the same roll the other way round.
				bool ActiveLookAround = false;
                float CurrentSupposeRate = Constants.SupposeRate[(int)Global.playerInfo.difficulty-1];
				float FollowPercentage = 0.0f;
                if(CurrentSupposeRate == 0f)
                {
                    ActiveLookAround = false;
                }
                else
                {
                    FollowPercentage = UnityEngine.Random.Range(0f, 100f);
                    if (FollowPercentage <= CurrentSupposeRate)
                    {
                        ActiveLookAround = true;
                    }
                    else 
                    {
                        ActiveLookAround = false;
                    }
                }
                
				if(IsInPlayerRestRoom())
				{
					ActiveLookAround = true;
				}

				// The guard sweeps the zone's waypoint chain only when it shares the player's
				// zone.
				if(this.zoneTrigger == GameManager.instance.player.zoneTrigger && ActiveLookAround)
				{
					WayPointBehaviour zoneWayPoint = GetNearestZoneWaypoint(zoneTrigger);
					
					while(zoneWayPoint != null)
					{
						if(IsInRestRootFind())
						{
							Move(zoneWayPoint.transform.position, walkSpeed);
							if(isMoving == false)
							{
								isMoving = true;
							}
						}
						else
						{
							Move(zoneWayPoint.transform.position, walkSpeed);
						}

						while(!IsArrived(0.1f)) // 웨이포인트에 도착할때가지 반복
						{
                            
							yield return null;
						}

						if(zoneWayPoint.delayTimeAfterArrived > Mathf.Epsilon)
						{
							if(IsInRestRootFind())
							{
                                // While the guard pauses at the waypoint, CoroutineRotationBack
                                // turns it to face the way it came.
                                StartCoroutine("CoroutineRotationBack");
								Stop();
								yield return new WaitForSeconds(0.5f);
                                animator.SetBool("isPatrol", true);
                                animator.SetTrigger("patrol");  // idle
								yield return new WaitForSeconds(zoneWayPoint.delayTimeAfterArrived);
								animator.SetBool("isPatrol", false);
								Resume();
							}
							else
							{
								Stop();
								yield return new WaitForSeconds(0.5f);

								animator.SetBool("isPatrol", true);
                                animator.SetTrigger("patrol");  // idle
								yield return new WaitForSeconds(zoneWayPoint.delayTimeAfterArrived);
								animator.SetBool("isPatrol", false);
								Resume();

							}
						}

						zoneWayPoint = zoneWayPoint.nextWayPoint;
						yield return null;
					}
				}

				// Walks to the spot in front of a lit light in the zone and switches the light
				// off.
				if(zoneTrigger.lightController != null && zoneTrigger.lightController.isTurnOn == true)
				{
					Vector3 pos = zoneTrigger.lightController.transform.position + zoneTrigger.lightController.transform.TransformDirection(0.0f, 0.0f, 0.7f);
          			pos.y = (GameHelper.GetCurrentFloor(pos) - 1) * 3.0f;

					if(IsInRestRootFind())
					{
						Move(pos, walkSpeed);
					}
					else
					{
						Move(pos, walkSpeed);
					}

					while(!IsArrived(0.01f))
					{
						yield return null;
					}

					zoneTrigger.lightController.TurnOff(false);
				}

				// 웨이포인트에서 존안으로 이동시 방향 체크 하여 이동 추가
				if(this.wayPoint != null)
				{
					float currentWayDistance =  (wayPoint.transform.position - this.transform.position).sqrMagnitude;
					float currentNextWayDistance =  wayPoint.nextWayPoint != null ? (wayPoint.nextWayPoint.transform.position - this.transform.position).sqrMagnitude : float.MaxValue;
					
					// Moves on to the next waypoint if it is nearer than the current one, so the
					// guard does not walk back along the route it came from.
					if(currentNextWayDistance < currentWayDistance)
					{
						wayPoint = wayPoint.nextWayPoint;
					}
				}
				else
				{
					wayPoint = GetNearestWaypoint(transform.position, 1000.0f);
				}

				Move(wayPoint.transform.position, walkSpeed);
				
				while(!IsArrived(0.01f))
				{
					yield return null;
				}
			}
			
		} // while
	}
	/// <summary>
	/// After two frames it captures the direction behind the guard once, then lerps toward it at 5
	/// × deltaTime. It stops early if Attack starts, or once Unity's approximate Vector3 equality
	/// treats forward as matching that direction.
	/// </summary>
	IEnumerator CoroutineRotationBack()
	{
		yield return null;
		yield return null;
		Vector3 Back = transform.forward * -1.0f;
		while(true)
		{
			if(fsm.currState == State.Attack)
			{
				yield break;
			}
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Back), Time.deltaTime * 5.0f);
			if(transform.forward == Back)
			{
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Turns only around the vertical axis toward the given position, at 20 × deltaTime per frame,
	/// until forward approximately matches.
	/// </summary>
	IEnumerator CoroutineRotationTarget(Vector3 a_CharacterPos)
	{
		Vector3 TargetPos = a_CharacterPos;
		TargetPos.y = 0.0f;
		Vector3 OwnPos = this.transform.position;
		OwnPos.y = 0.0f;
		Vector3 direction = (TargetPos - OwnPos).normalized;
		while(true)
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * 20.0f);
			if(transform.forward == direction)
			{
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// The first whistle comes after 20 to 30 seconds, then one every 30 to 40 seconds, paused
	/// during Approach and Ambush. The name+"_Whistle" id lets ResetAnimation stop it.
	/// </summary>
	IEnumerator CoroutinePatrolWhistling()
	{
		if(string.IsNullOrEmpty(whistleSoundName))
		{
			yield break;
		}

		yield return new WaitForSeconds(20.0f + Random.Range(0.0f, 10.0f));

		while(true)
		{
			if(fsm.currState == State.Approach || fsm.currState == State.Ambush)
			{
				yield return null;
				continue;
			}

			Global.soundManager.PlayAudioSFX(whistleSoundName, this.name + "_Whistle", headTransform.gameObject);

			yield return new WaitForSeconds(30.0f + Random.Range(0.0f, 10.0f));
		}
	}

	/// <summary>
	/// Shuffles the integers from 0 or 1 up to count inclusive by repeatedly moving a random
	/// remaining item into the result. For example, (3, false) returns some order of 1, 2, 3.
	/// </summary>
	public List<int> RandomWithoutDuplicate(int count, bool startAtZero)
	{
		var list = new List<int>();
     	for(int i = System.Convert.ToInt32(!startAtZero); i <= count; i++)list.Add(i);
 
     	var returnList = new List<int>();
      
 		System.Random random = new System.Random();  
     	int index = 0;
 
     	while (list.Count>0)
		{
       
       	index = random.Next(0, list.Count);
      	returnList.Add(list[index]);
       	list.RemoveAt(index);
    	}

     	return returnList;
	}

	/// <summary>
	/// Comparison for descending sorts. Sorting [2, 5, 1] with it gives [5, 2, 1].
	/// </summary>
	private static int CompareInt(int c1, int c2)
    {
        if (c1 < c2) return 1;
        if (c1 > c2) return -1;

        return 0;
    }

	/// <summary>
	/// Doors to inspect, keyed 1..N in visiting order. RestRoom walks them by key.
	/// </summary>
	private Dictionary<int, DoorBehaviour> m_RestRoomDoor = new Dictionary<int, DoorBehaviour>();

	/// <summary>
	/// Only TolietState 1 starts a restroom sweep, and otherwise the guard returns to Patrol. Door
	/// index 0 is never used. Example with 6 doors and ScanPoint 3: indices 1..5 are shuffled, the
	/// first 2 are removed, and the 3 left are sorted descending and stored under keys 1..3. With
	/// ScanPoint 5 or more, all of 1..5 are kept.
	/// </summary>
	public void SetRestRoomObject(Transform a_Root)
	{
		var RestroomMagnitude = CurrentCancel_V * 1.5f;
		if(TolietState == 1)
		{

		m_RestRoomDoor.Clear();
		int PossibleActice = Constants.ScanPoint[(int)Global.playerInfo.difficulty - 1];

		DoorBehaviour[] DoorObjects = a_Root.GetComponentsInChildren<DoorBehaviour>();
		int RandomLength = DoorObjects.Length - 1;
		List<int> ListRand = new List<int>();
		if(RandomLength > PossibleActice)
		{
			int GabCount = System.Math.Abs(PossibleActice - RandomLength);
			ListRand = RandomWithoutDuplicate(RandomLength, false);
			ListRand.RemoveRange(0, GabCount);
		}
		else
		{
			for(int i = 1; i < RandomLength + 1; i++)
			{
				ListRand.Add(i);
			}
		}

		
			ListRand.Sort(SecurityGuardBehaviour.CompareInt);

		for(int i = 0; i <ListRand.Count; i++)
		{
			m_RestRoomDoor.Add(i+1, DoorObjects[ListRand[i]]);
			
		}

		CheckChangeRestRoom();
		}
		else
		{
			fsm.TransitionState(State.Patrol);
			return;
		}


	}
	/// <summary>
	/// Requests the RestRoom state, which walks m_RestRoomDoor.
	/// </summary>
	public void CheckChangeRestRoom()
	{
		fsm.TransitionState(State.RestRoom);
	}

	public void ClearRestRoomObject()
	{
		m_RestRoomDoor.Clear();
	}

	/// <summary>
	/// The guard runs to targetPoint. Full visibility ends in Attack, or in Patrol if the guard
	/// stands in a restroom. The first arrival without a full hearing meter decides whether the
	/// guard stays or heads for the player. It then enters the IsOutWalk phase, which waits 0.5
	/// seconds, plays the idle-look animation, and after about 8 seconds returns to Patrol.
	/// </summary>
	IEnumerator Searching()
	{
		yield return null;
		_beforeSearching = false;
	
		PlaySecuritySuspectAudio();
		ResetAnimation();
		ActiveFlashLight(true);

		animator.SetInteger("isAmbushWait", 0);
		Resume();
		PlayForceIdle(false);
		float result = CurrentCancel_V;
		bool IsOutWalk = false;

		float CurrentTime = 0.0f;
		float LimitFirst = 0.5f;
		float LimitSecond = 8.0f;
		bool ActiveFirst = false;
		bool ActiveSecond = false;
		isRun = true;
		isMoving = true;

		while(fsm.IsMaintainState())
		{
			SightPcRecognition();
			if(ActiveApproach)
			{
				result = CurrentCancel_V;
			}
			else
			{
				result = Mathf.Epsilon;
			}
			EndSightRecognition();


			if(targetVisibility == 1)
			{
				Move(targetPoint, runSpeed);
				if(IsInRestRootFind())
				{
					ResetAnimation();
					Resume();
					fsm.TransitionState(State.Patrol);
					_isUpateSuspect = false;
					ActiveSuspect = false;				
				}
				else
				{
					fsm.TransitionState(State.Attack);
					_isUpateSuspect = false;
					ActiveSuspect = false;				
				
				}
			}
			else
			{
				bool ActiveLookAround = false;
				Move(targetPoint, runSpeed);
	
				if(IsArrived(0.1f) && Hearability != Constants.React_H[(int)Global.playerInfo.difficulty - 1] && IsOutWalk == false)
				{
					
					float SupposeRate = Constants.SupposeRate[(int)Global.playerInfo.difficulty - 1];
					float FollowPercentage = 0f;
					// A SupposeRate of 0 means the guard always holds its position. Otherwise a
					// roll at or below the rate sends it toward the player's current position.
					if(SupposeRate == 0f)
					{
						ActiveLookAround = true;
					}
					else
					{
						FollowPercentage = UnityEngine.Random.Range(0f, 100f);
						if(FollowPercentage <= SupposeRate)
						{
							ActiveLookAround = false;
						}
						else
						{
							ActiveLookAround = true;
						}
					}
					if(ActiveLookAround)
					{
						targetPoint = this.transform.position;
					}
					else
					{
						targetPoint = GameManager.instance.player.transform.position;
					}


					// If the player stands in a toilet zone and a restroom door is already known,
					// the guard leaves for Patrol. If the player has no zone, the toilet tracking
					// is reset.
					if(GameManager.instance.player.zoneTrigger)
					{
						if(GameManager.instance.player.zoneTrigger.zone == ZoneType.ToiletMan ||
						GameManager.instance.player.zoneTrigger.zone == ZoneType.ToiletWoman)
						{
							if(RestRoomDoorController)
							{		
								fsm.TransitionState(State.Patrol);

								yield break;
							}


						}
					}
					else
					{
						TolietState = 0;
						RestRoomDoorController = null;
					}

					IsOutWalk = true;
					PlaySecuritySuspectAudio();
					_isUpateSuspect = false;
					ActiveSuspect = false;				
				}
				else
				{
					if(targetVisibility == 1 && visible)
					{
						ResetAnimation();
						fsm.TransitionState(State.Attack);
						_isUpateSuspect = false;
						ActiveSuspect = false;				
						yield break;
					}
					else if(NowClose == true)
					{
						ActiveSuspect = false;	
						_isUpateSuspect = false;	
						ResetAnimation();
						fsm.TransitionState(State.Attack);
						yield break;
					}
				}

				// Post-arrival phase: sight or closeness still interrupts into Attack. CurrentTime
				// counts only while the guard is within 0.1 of targetPoint.
				if(IsOutWalk)
				{
					if(targetVisibility == 1 && visible)
 					{
						animator.SetBool("isPatrol", false);
						fsm.TransitionState(State.Attack);
						yield break;
					}
					else if(NowClose == true)
					{
						
						animator.SetBool("isPatrol", false);
						fsm.TransitionState(State.Attack);
						yield break;
					}

					Move(targetPoint, walkSpeed);
					
					if(IsArrived(0.1f))
					{
						CurrentTime += Time.deltaTime;

						if(targetVisibility == 1 && visible)
 						{
							 animator.SetBool("isPatrol", false);
							 fsm.TransitionState(State.Attack);
							 yield break;
						}
						else if(NowClose == true)
						{	
							animator.SetBool("isPatrol", false);
							fsm.TransitionState(State.Attack);
							yield break;
						}

						if(!ActiveFirst && CurrentTime > LimitFirst)
						{
							Stop();
							ActiveFirst = true;
							CurrentTime = 0.0f;

							animator.SetBool("isPatrol", true);
							animator.SetTrigger("patrol");
						}

						if(ActiveFirst && !ActiveSecond && CurrentTime > LimitSecond)
						{			
							ActiveSecond = true;
							animator.SetBool("isPatrol", false);
							fsm.TransitionState(State.Patrol);
							yield break;
						}
					}
					yield return null;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// If the player is visible right now, it returns to Patrol at once. Otherwise it waits to
	/// arrive, where a restroom location also leads straight back to Patrol. Elsewhere it stops,
	/// plays the suspect line, idles for 8.5 seconds, plays the missing line, and returns to
	/// Patrol.
	/// </summary>
	IEnumerator CoroutineSearchingThink()
	{
		Move(targetPoint, runSpeed);
		
		if(visible)
		{
			fsm.TransitionState(State.Patrol);
		}
		else
		{
			while(!IsArrived(0.1f))
			{
				yield return null;
			}

			if(IsInRestRootFind())
			{
				fsm.TransitionState(State.Patrol);
				yield break;
			}

			Stop();

			PlaySecuritySuspectAudio();

			yield return new WaitForSeconds(0.5f);

			animator.SetBool("isPatrol", true);
			animator.SetTrigger("patrol");

			yield return new WaitForSeconds(8.0f);
			
			animator.SetBool("isPatrol", false);

			
			PlaySecurityMissingAudio();
			fsm.TransitionState(State.Patrol);
		}		
	}
	/// <summary>
	/// Hands movement to CoroutineAttackThink and voice lines to CoroutineAttackSound, then waits.
	/// On leaving, it stops those helpers and CoroutineAttackThinkLostTarget.
	/// </summary>
	IEnumerator Attack()
	{
		ActiveAmbush = false;
		_beforeSearching = false;
		ActiveFlashLight(true);
		ResetAnimation();
		PlayForceIdle(false);
		StopCoroutine("CoroutineRotationBack");
		StartCoroutine("CoroutineAttackThink");
		StartCoroutine("CoroutineAttackSound");
		while(fsm.IsMaintainState())
		{
			
			yield return null;
		}
		StopCoroutine("CoroutineAttackThink");
		StopCoroutine("CoroutineAttackThinkLostTarget");
		StopCoroutine("CoroutineAttackSound");
	}
	/// <summary>
	/// SightPcRecognition picks m_CurrentAmbushPoint. m_PostAmbushPoint remembers the last pick so
	/// GetAmbushPos skips it next time.
	/// </summary>
	private AmbushPoint m_CurrentAmbushPoint = null;
	private AmbushPoint m_PostAmbushPoint = null;
	/// <summary>
	/// The guard walks to the chosen ambush point at its own height. An aggro value of 100 or more
	/// sends it Searching toward the player. A close player or a raised suspicion flag sends it to
	/// Attack at full visibility. Arrival turns it to the point's forward, turns the light off and
	/// plays the wait animation. If AmbushWaitTime passes first, it returns to Patrol.
	/// </summary>
	IEnumerator Ambush()
	{
		_beforeSearching = false;
		ActiveFlashLight(false);
		if(m_CurrentAmbushPoint == null)
		{	
			ActiveAmbush = false;
			fsm.TransitionState(State.Patrol);
			
			yield break;
		}

		float CurrentTime = 0.0f;

		float Height = this.transform.position.y;
		ResetAnimation();

		if(navMeshAgent)
		{
			navMeshAgent.enabled = true;
		}

		Resume();
		
		Vector3 ambushPoint = new Vector3(m_CurrentAmbushPoint.transform.position.x, Height, m_CurrentAmbushPoint.transform.position.z);
		ambushPoint.x += 0.001f;

		IgronPosMoveNew(ambushPoint, walkSpeed);


		Vector3 AbmushDirection = m_CurrentAmbushPoint.transform.forward.normalized;

					
		Vector3 targetDirection = m_CurrentAmbushPoint.transform.position + (m_CurrentAmbushPoint.transform.forward* 2);
		targetDirection.y = transform.position.y;

		bool ArriveTargtPos = false;

		float AmbushWaitTime = m_CurrentAmbushPoint.AmbushWaitTime;
		int AnmbushWaitIndex = m_CurrentAmbushPoint.AnimationIndex;
		bool isClose = false;
		// Twice the squared close distance. For a close distance of 2 that is 8, or about 2.83
		// units horizontally.
		float CloseLimit = GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty-1]) * 2.0f;
		float CurrentClose = 0.0f;
		while(fsm.IsMaintainState())
		{
			CurrentClose = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z;
			// Whenever the movement state is Pause or Stop, the move to the ambush point is issued
			// again.
			if(this.moveState == MoveState.Pause || this.moveState == MoveState.Stop)
			{
				IgronPosMove(ambushPoint, walkSpeed);
			}

			if(isMoving == false)
			{
				isMoving = true;
			}

			if(CurrentClose <= CloseLimit)
			{
				isClose = true;
			}
			else
			{
				isClose = false;
			}
			
			#region Aggro
			if(Global.playerInfo.aggroSpawnPoint >= 100)
			{
				targetPoint = GameManager.instance.player.transform.position;
				this.fsm.TransitionState(State.Searching);
				ActiveAmbush = false;
				m_CurrentAmbushPoint = null;
				yield break;
			}
			#endregion

			if(isClose || _isUpateSuspect)
			{
				_isUpateSuspect = false;
				if(ArriveTargtPos)
				{
					Resume();
					animator.SetInteger("isAmbushWait", 0);
				}

				m_Flash.SetActiveLight(true);
				ActiveAmbush = false;
				m_CurrentAmbushPoint = null;
				targetVisibility = 1.0f;
				fsm.TransitionState(State.Attack);				
				yield break;
			}

			if(IsArrived(0.1f) && !ArriveTargtPos)
			{
				transform.rotation = Quaternion.LookRotation(AbmushDirection, Vector3.up);
				
				m_Flash.SetActiveLight(false);
				Pause();
				animator.SetInteger("isAmbushWait", AnmbushWaitIndex);

				ArriveTargtPos = true;
			}
			
			if(ArriveTargtPos)
			{
				//idle 대기
				CurrentTime += Time.deltaTime;

				if(CurrentTime > AmbushWaitTime)
				{
					m_Flash.SetActiveLight(true);
					Resume();
					animator.SetInteger("isAmbushWait", 0);
					m_CurrentAmbushPoint = null;
					ActiveAmbush = false;
					fsm.TransitionState(State.Patrol);
					yield break;
				}
				
			}


			
			yield return null;
		}
		yield return null;

	}

	/// <summary>
	/// A speed below epsilon maps to walkSpeed, and infinity maps to runSpeed. isRun is true above
	/// the walk/run midpoint. For walk 2 and run 6, that midpoint is 4.
	/// </summary>
	void ForceRun(float Speed)
	{
		if(navMeshAgent == null)
		{
			return;
		}

		navMeshAgent.speed = Speed < Mathf.Epsilon ? walkSpeed : ( Speed == Mathf.Infinity ? runSpeed : Speed);
		navMeshAgent.enabled = true;
		
		this.isMoving = true;

		isRun = navMeshAgent.speed > (runSpeed - walkSpeed) *0.5f +walkSpeed ? true : false;

		InitApproach(ActiveApproach);
	}


	private void ActiveFlashLight(bool a_Active)
	{
		if(m_Flash)
		{
			m_Flash.SetActiveLight(a_Active);
		}
	}


	/// <summary>
	/// While the player is at all visible, the guard chases, and within 0.6 horizontal units it
	/// stops and plays the attack. It keeps facing the player until the EndAttack event clears
	/// isAttack. Once visibility falls to CurrentCancel_V or below at the destination, it leaves
	/// for Searching at the player's position, or for LostTarget when the searching system is off.
	/// </summary>
	IEnumerator CoroutineAttackThink()
	{
		Vector3 pos = Vector3.zero;
		Vector3 diff = Vector3.zero;
		ZoneTriggerBehaviour zone = zoneTrigger;
		float result = CurrentCancel_V;
		ActiveFlashLight(true);

		ForceRun(runSpeed);
		animator.SetInteger("isAmbushWait", 0);
		while(fsm.IsMaintainState())
		{
			if(targetVisibility > Mathf.Epsilon)
			{
				diff = GameManager.instance.player.transform.position - transform.position;
				diff.y = 0.0f;

				if (diff.sqrMagnitude < GameHelper.Pow2(0.6f))
				{
					Stop();

					animator.SetBool("isAttack", true);
					animator.SetTrigger("attack");

					while(animator.GetBool("isAttack"))
					{
						diff = GameManager.instance.player.transform.position - transform.position;
						diff.y = 0.0f;
						transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(diff), Time.deltaTime * 10.0f);
						yield return null;
					}
				}
				else if(targetVisibility > Mathf.Epsilon)
				{
					// While the special NavMesh area check has searching disabled, the chase is
					// redirected to the fixed LostTarget point.
					if(!ActiveSearchingSystem)
					{
						targetPoint = new Vector3(-42.875f, 3.0f, -51.0f );
						fsm.TransitionState(State.LostTarget);
						yield break;
					}
					targetPoint = GameManager.instance.player.transform.position;
					Move(targetPoint, runSpeed);
            		
				}
			}

			if(zone != zoneTrigger)
			{
				zone = zoneTrigger;
			}

			if(targetVisibility <= result && IsArrivedNew(0.1f) && IsInRestRootFind() == false)
			{
                if(!ActiveSearchingSystem)
                { 
					targetPoint = new Vector3(-42.875f, 3.0f, -51.0f );
					fsm.TransitionState(State.LostTarget);
                }
                else
                {
                    targetPoint = GameManager.instance.player.transform.position;
                    fsm.TransitionState(State.Searching);
                }

				yield break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Runs to a fixed point. A close player, while searching is on, or full visibility sends the
	/// guard back to Attack. After arriving it waits 0.5 seconds, faces the player, plays the
	/// idle-look, and after 8 more seconds returns to Patrol. If another transition ends the state
	/// first, it plays the missing line and requests Patrol.
	/// </summary>
	IEnumerator LostTarget()
	{
		
        PlaySecuritySuspectAudio();

		float CurrentTime = 0.0f;
		float LimitFirst = 0.5f;
		float LimitSecond = 8.0f;
		bool ActiveFirst = false;
		bool ActiveSecond = false;
		targetPoint = new Vector3(-42.875f, 3.0f, -51.0f );
        IgronPosMove(targetPoint, runSpeed);

		while(fsm.IsMaintainState())
		{
            bool isClose = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z < GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);
			if(isClose && ActiveSearchingSystem)
			{
				Resume();
                animator.SetBool("isPatrol", false);
				fsm.TransitionState(State.Attack);
				yield break;
			}

			if(targetVisibility == 1.0f  && visible)
			{
                Resume();
                animator.SetBool("isPatrol", false);
				fsm.TransitionState(State.Attack);
				yield break;
			}


            if(IsArrived(0.1f) )
            {
                CurrentTime += Time.deltaTime;
				if(!ActiveFirst && CurrentTime > LimitFirst)
				{
					transform.LookAt(GameManager.instance.player.transform);
					ActiveFirst = true;
					CurrentTime = 0.0f;

					animator.SetBool("isPatrol", true);
					animator.SetTrigger("patrol");
				}

				if(ActiveFirst && !ActiveSecond && CurrentTime > LimitSecond)
				{
					ActiveSecond = true;
					animator.SetBool("isPatrol", false);
					fsm.TransitionState(State.Patrol);
					yield break;
				}
            }

			yield return null;
		}

		PlaySecurityMissingAudio();
		fsm.TransitionState(State.Patrol);
	}

	/// <summary>
	/// Same 0.5 second plus 8 second idle timer as LostTarget, but the guard does not move. Full
	/// sight returns it to Attack, and a full hearing meter sends it to Searching.
	/// </summary>
	IEnumerator CoroutineAttackThinkLostTarget()
	{
		PlaySecuritySuspectAudio();

		float CurrentTime = 0.0f;
		float LimitFirst = 0.5f;
		float LimitSecond = 8.0f;
		bool ActiveFirst = false;
		bool ActiveSecond = false;

		while(fsm.IsMaintainState())
		{
			if(targetVisibility == 1.0f && visible)
			{
				animator.SetBool("isPatrol", false);
				fsm.TransitionState(State.Attack);
				yield break;
			}
			else if(Hearability == Constants.React_H[(int)Global.playerInfo.difficulty - 1])
			{
				animator.SetBool("isPatrol", false);
				fsm.TransitionState(State.Searching);
				yield break;
			}

			CurrentTime += Time.deltaTime;

			if(!ActiveFirst && CurrentTime > LimitFirst)
			{
				ActiveFirst = true;
				CurrentTime = 0.0f;

				animator.SetBool("isPatrol", true);
				animator.SetTrigger("patrol");
			}

			if(ActiveFirst && !ActiveSecond && CurrentTime > LimitSecond)
			{
				ActiveSecond = true;
				animator.SetBool("isPatrol", false);
				fsm.TransitionState(State.Patrol);
				yield break;
			}

			yield return null;
		}

		PlaySecurityMissingAudio();
		fsm.TransitionState(State.Patrol);
	}

	/// <summary>
	/// Whistles at once, waits 2 to 4 seconds, then while the guard moves picks with a 50% chance a
	/// chase line plus 3 seconds or a whistle plus 2 seconds, followed by 0 to 3 more seconds.
	/// </summary>
	IEnumerator CoroutineAttackSound()
	{
		Global.soundManager.PlayAudioSFX("whistle", string.Empty, headTransform.gameObject);

		yield return new WaitForSeconds(2.0f + Random.Range(0.0f, 2.0f));

		while(true)
		{
			if(!isMoving)
			{
				yield return null;

				continue;
			}

			if(Random.Range(0, 100) < 50)
			{
				PlaySecurityChaseAudio();

				yield return new WaitForSeconds(3.0f);
			}
			else
			{
				Global.soundManager.PlayAudioSFX("whistle", string.Empty, headTransform.gameObject);
				
				yield return new WaitForSeconds(2.0f);
			}

			yield return new WaitForSeconds(Random.Range(0.0f, 3.0f));
		}
	}

	/// <summary>
	/// The character field picks between the two voice variants. The name+"_Chase" id is covered by
	/// OnDisabled's name+"*" stop.
	/// </summary>
	void PlaySecurityChaseAudio()
	{
		string secName = "SFX_Char_Guard_Chase_BG";
		
		if(character == AccountManager.Character.SonDalSu)
		{
			secName = "SFX_Char_Guard_Chase_DS";
		}

		Global.soundManager.PlayAudioSFX(secName, name + "_Chase", headTransform.gameObject);
	}

	public void PlaySecuritySuspectAudio()
	{
		string secName = "SFX_Char_Guard_Suspect_BG";
		
		if(character == AccountManager.Character.SonDalSu)
		{
			secName = "SFX_Char_Guard_Suspect_DS";
		}

		Global.soundManager.PlayAudioSFX(secName, string.Empty, headTransform.gameObject);
	}

	void PlaySecurityMissingAudio()
	{
		string secName = "SFX_Char_Guard_Missing_BG";
		
		if(character == AccountManager.Character.SonDalSu)
		{
			secName = "SFX_Char_Guard_Missing_DS";
		}

		Global.soundManager.PlayAudioSFX(secName, string.Empty, headTransform.gameObject);
	}

	/// <summary>
	/// Static, so every guard shares one builder. Its length is reset to 0 before each use.
	/// </summary>
	private static StringBuilder footstepName = new StringBuilder();

	/// <summary>
	/// Footstep events without a foot audio component build a clip name. For example, a running
	/// guard in a Wood zone gives "SFX_Footstep_Wood_M_Boots_R", and with no zone material the map
	/// type picks the surface. With a component, the second underscore token is read: "L" means the
	/// left foot and anything else the right. A name with no underscore is logged and dropped.
	/// Non-footstep events go to the base class.
	/// </summary>
	public override void OnPlaySound(string sndName)
	{
		if(sndName.Contains("footstep"))
		{
			if(footAudioComponent == null)
			{
				footstepName.Length = 0;
				footstepName.Append("SFX_Footstep_");

				if(zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None)
				{
					switch(zoneTrigger.zoneMaterial)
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
					switch(Global.playerInfo.mapID)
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
							footstepName.Append("Tiled_");
						break;
						default:
							footstepName.Append("Stone_");
						break;
					}
				}

				footstepName.Append(isRun ? "M_Boots_R" : "M_Boots_W");

				Global.soundManager.PlayAudioSFX(footstepName.ToString(), string.Empty, transform.position);
			}
			else
			{
				FootAudioType footAudioType = FootAudioType.Stone;
				FootDir footDir = FootDir.Left;

				string[] footstepEvt = sndName.Split('_');

				if(footstepEvt.Length == 1)
				{
					WDLogger.LogError("발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName);
					return;
				}

				if(footstepEvt[1] == "L")
				{
					footDir = FootDir.Left;
				}
				else
				{
					footDir = FootDir.Right;
				}

				if(zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None)
				{
					footAudioType = CommonUtil.GetFootAudioTypeAtZoneMaterial(zoneTrigger.zoneMaterial);
				}
				else
				{
					footAudioType = CommonUtil.GetFootAudioTypeAtMapType(Global.playerInfo.mapID);
				}

				footAudioComponent.PlayAudio(footDir, footAudioType, transform.position, true, isRun, false);
			}
		}
		else
		{
			base.OnPlaySound(sndName);
		}
		
	}

	/// <summary>
	/// Releases the door reference, zeroes both meters, stops the helpers, and stops every sound
	/// whose id starts with this guard's name.
	/// </summary>
	public override void OnDisabled()
	{
		base.OnDisabled();
		ResetCurrentDoor();
		targetVisibility = 0f;
		Hearability = 0f;
		StopCoroutine("SubCoroutine");
		StopCoroutine("CoroutineSearchingThink");
		Global.soundManager.Stop(this.name + "*", true);
	}	
	
	/// <summary>
	/// Finds the head bone that GetHead and the voice and whistle sounds are attached to.
	/// </summary>
	public override void OnLoadedMesh(GameObject meshObject) 
	{
		base.OnLoadedMesh(meshObject);

		GameObject head = GameHelper.HardFindGameObject(meshObject, "Bip001 Head");

		if(head != null)
		{
			headTransform = head.transform;
		}
    }

	/// <summary>
	/// True in Attack or Approach.
	/// </summary>
	public bool IsSkipAgroPoint()
	{
		if(fsm.currState == State.Attack || fsm.currState == State.Approach)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tells the remembered door to clear its close state, then forgets the door.
	/// </summary>
	private void ResetCurrentDoor()
	{
		if(CurrentDoor)
		{
			CurrentDoor.ClearCloseState();
			CurrentDoor = null;
		}
	}
	
	/// <summary>
	/// Reports the visible state to the remembered door once, then forgets the door.
	/// </summary>
	public void StateisVisible()
	{
		if(CurrentDoor)
		{
			CurrentDoor.SceurityGuardVisibleSet();
			CurrentDoor = null;
		}
	}
	/// <summary>
	/// Only switches on: a guard in None moves to Patrol. Passing false, or calling it on an
	/// inactive object, changes nothing.
	/// </summary>
	public void EnableAI(bool enable)
	{
		if(gameObject.activeSelf  == false)
		{
			return;
		}

		if(enable)
		{

			if(fsm.currState == State.None )
			{
				fsm.TransitionState(State.Patrol);
			}
		}
	}

	public bool IsEnabledAI()
	{
		if(fsm.currState == State.None )
		{
			return false;
		}

		return true;
	}

	public void ReceiveEventMessage(string message)
	{
		if(message == "CheckAttackHit")
		{
			Vector3 diff = GameManager.instance.player.transform.position - transform.position;

			if (diff.sqrMagnitude < GameHelper.Pow2(attackableDistance))
			{
				Global.soundManager.PlayAudioBypass("SFX_Char_Hit", string.Empty);
				
				Global.playerInfo.damagedCount++;

				diff = GameManager.instance.player.transform.InverseTransformDirection(diff);
				GameManager.instance.player.TakeDamage(20.0f, diff.normalized);
			}
		}
		else if(message == "EndAttack")
		{
			animator.SetBool("isAttack", false);
		}
	}

	/// <summary>
	/// Writes one byte: BitConverter encodes true as 1 and false as 0, giving whether the AI is out
	/// of None.
	/// </summary>
	private void Save(LevelInfoArgs args)
	{
		int byteLength = 1;

		args.data = new byte[byteLength];

		int dataIndex = 0;

		bool ActiveAI = IsEnabledAI();
		System.Buffer.BlockCopy(System.BitConverter.GetBytes(ActiveAI), 0, args.data, dataIndex, 1);
		dataIndex += 1;

		args.proceed = true;
	}

	/// <summary>
	/// Rejects data that is not exactly one byte long. A saved true restarts Patrol, and false
	/// leaves the current state as it is.
	/// </summary>
	private void Load(LevelInfoArgs args)
	{
		int length = 1;
		
		if(args.data.Length != length)
		{
			WDLogger.LogError("Invalid save data.", gameObject);
			return;
		}

		int dataIndex = 0;

		bool ActiveAI = System.BitConverter.ToBoolean(args.data, dataIndex);
		dataIndex += 1;

		if(ActiveAI == true)
		{
			fsm.TransitionState(State.Patrol);
		}

		args.proceed = true;
	}

	/// <summary>
	/// Adds up the NavMesh path length from guard to player along the corners. It stays 0 when
	/// CalculatePath fails.
	/// </summary>
	float NaviDistance()
	{
		float distance = 0f;
		UnityEngine.AI.NavMeshPath path = new UnityEngine.AI.NavMeshPath();
		if (UnityEngine.AI.NavMesh.CalculatePath(transform.position, GameManager.instance.player.transform.position, -1, path))
		{
			for (int i = 1; i < path.corners.Length; i++)
			{
				distance += Vector3.Distance(path.corners[i - 1], path.corners[i]);
			}
		}

		return distance;
	}

	/// <summary>
	/// Because a failed path yields 0, this also returns true when no path to the player is found.
	/// </summary>
	public bool IsAudibleAreaOpenDoor()
	{
		float distance = NaviDistance();
		float constatntDistance = Constants.securityGuardAudibleDistance[(int)Global.playerInfo.difficulty-1];
		if(distance <= constatntDistance)
		{
			return true;
		}

		return false;
	}
	private bool IsCheckState = false;
	
	/// <summary>
	/// Skips frames while searching is off or the inventory is open, and resets suspicion while the
	/// player is dead. The player counts as heard if within the audible path distance and running.
	/// A player walking within the near distance also counts, unless hiding, when a thin cast
	/// reaches them. NearDistance is squared because Recognitiondistance is compared squared
	/// throughout.
	/// </summary>
	IEnumerator CoroutineHear()
	{
		// 현재 난이도에 대해서 주어진 거리안에 있는지 확인
		// 있다면 주어진 환경에 대해서 범위 설졍
		float AudibleDistace = Constants.securityGuardAudibleDistance[(int)Global.playerInfo.difficulty - 1];
		float NearDistance = Constants.securityGuardNearDistance[(int)Global.playerInfo.difficulty - 1] * Constants.securityGuardNearDistance[(int)Global.playerInfo.difficulty - 1];
		float React_H = Constants.React_H[(int)Global.playerInfo.difficulty - 1];
		float PostDistance = 0.0f;
		float lng = 0f;
		UnityEngine.AI.NavMeshPath pathTest = new UnityEngine.AI.NavMeshPath();


		while(true)
		{

			if(ActiveSearchingSystem == false)
			{
					yield return null;
					continue;
			}
			if(GameManager.instance.UI.inventory.gameObject.activeSelf)
			{
				yield return null;
				continue;
			}

            if (GameManager.instance.player.isDead)
            {
                ActiveSuspect = false;
                Hearability = 0f;
                yield return null;
                continue;
            }

			lng = 0f;
			// If CalculatePath fails, lng stays 0 and the player counts as within the audible
			// distance.
			if (UnityEngine.AI.NavMesh.CalculatePath(transform.position, GameManager.instance.player.transform.position, -1, pathTest))
			{
				for (int i = 1; i < pathTest.corners.Length; i++)
				{
					lng += Vector3.Distance(pathTest.corners[i - 1], pathTest.corners[i]);
				}
			}
			float CurrentDistance = Vector3.Distance(GameManager.instance.player.transform.position, transform.position);
			IsCheckState = false;
			if(AudibleDistace >= lng)
			{
				if(GameManager.instance.player.isRun)
				{
					IsCheckState = true;
	
				}

				if(NearDistance >= this.Recognitiondistance && IsCheckState == false)
				{
					if(GameManager.instance.player.standingState == PlayerBehaviour.StandingState.Hiding)
					{
						IsCheckState = false;
					}
					else if(GameManager.instance.player.isMoving)
					{
						RaycastHit HitHearInfo;
						Ray Checksightray = new Ray(lookPos2, targetDir2);
						if(Physics.SphereCast(Checksightray, 0.01f, out HitHearInfo, Constants.securityGuardNearDistance[(int)Global.playerInfo.difficulty - 1]))
						{
							if(HitHearInfo.collider.gameObject == GameManager.instance.player.gameObject)
							{
								IsCheckState = true;
							}
							else
							{
								IsCheckState = false;
							}
						}
					}
				}
			}
			
			float tempValue = 0f;
			if(IsCheckState)
			{
				
				// Gain per second is React_H_Add / (d² + React_H_Add) × 300. With React_H_Add = 10
				// at 5 units, that is 10/35 × 300, about 85.7.
				tempValue = Constants.React_H_Add / (GameHelper.Pow2(CurrentDistance) + Constants.React_H_Add ) * 300f;
				H_Current = Time.deltaTime * tempValue;
				Hearability += Time.deltaTime * tempValue;
				Hearability = Mathf.Clamp(Hearability, 0f, React_H);
			}
			else
			{
				// Decay per second is √d / React_H_Sub × 50. At 16 units with React_H_Sub = 5,
				// that is 4/5 × 50 = 40.
				tempValue = Mathf.Sqrt(CurrentDistance) / Constants.React_H_Sub * 50f;

				H_Current = Time.deltaTime * tempValue;
				Hearability -= Time.deltaTime * tempValue;
				Hearability = Mathf.Clamp(Hearability, 0f, React_H);
			}
			
			if(this.Hearability >= React_H && targetVisibility != 1 && ActiveSuspect == false)
			{
				ActiveSuspect = true;
			}

			// Pins the meter at React_H, sends the player's position as a search point, and lowers
			// ActiveSuspect again. The helper flags raised by the setter stay set.
			if(ActiveSuspect == true)
			{
				this.Hearability = React_H;
				CheckPlayerAudiblePoint(GameManager.instance.player.transform.position);
				ActiveSuspect = false;
			}
			
			PostDistance = CurrentDistance;
			yield return null;
		}
	}

	/// <summary>
	/// Reused for each query and cleared at the start, keyed by distance so the first value is the
	/// nearest point.
	/// </summary>
	private SortedDictionary<float, AmbushPoint> ambushPointDic = new SortedDictionary<float, AmbushPoint>();
	/// <summary>
	/// Looks for AmbushPoint components on the ExtraCollider layer within the difficulty's ambush
	/// radius. Points on another floor and the previous pick are skipped, and the nearest one left
	/// is returned.
	/// </summary>
	private bool GetAmbushPos(Vector3 a_CenterPos, out AmbushPoint a_ambushPoint)
	{
		a_ambushPoint = null;

		Collider[] ambushColliders = Physics.OverlapSphere(a_CenterPos,  Constants.securityGuardAmbushRadius[(int)Global.playerInfo.difficulty-1], 1 << LayerMask.NameToLayer("ExtraCollider"));
		ambushPointDic.Clear();
		if(ambushColliders != null && ambushColliders.Length > 0)
		{
			AmbushPoint tempAmbushPoint = null;
			float currentDistance = 0f;
			int CurrentFloor = GetCurrentFloor();
			for(int i=0; i< ambushColliders.Length;++i)
			{
				tempAmbushPoint = ambushColliders[i].GetComponent<AmbushPoint>();
				if(tempAmbushPoint)
				{
					if(CurrentFloor != GameHelper.GetCurrentFloor(tempAmbushPoint.transform.position))
					{
						continue;
					}
					
					if(m_PostAmbushPoint != null && m_PostAmbushPoint == tempAmbushPoint)
					{
						continue;
					}
					currentDistance = Vector3.Distance(transform.position,  tempAmbushPoint.transform.position);
					ambushPointDic.Add(currentDistance, tempAmbushPoint);
				}
			}

			if(ambushPointDic.Count > 0)
			{
				List<AmbushPoint> CurrentList = new List<AmbushPoint>(ambushPointDic.Values);
				if(CurrentList.Count > 0)
				{

					for(int i=0;i<CurrentList.Count;++i)
					{
						if(m_PostAmbushPoint == null)
						{
							a_ambushPoint = CurrentList[0];
							
							return true;
						}

						if(m_PostAmbushPoint != CurrentList[i])
						{
							a_ambushPoint = CurrentList[i];
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// When the player is visible and close on the same floor, an approach is cancelled and the
	/// light comes back on. When visible but not close, the light is on unless an approach is
	/// active. When not visible, any approach is cancelled.
	/// </summary>
	private void EndSightRecognition()
	{
		if(visible)
		{
			bool Checkclose = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z < GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);
			if(GetCurrentFloor() != GameManager.instance.player.GetCurrentFloor())
			{
				Checkclose = false;
			}
			if(Checkclose)
			{
				if(ActiveApproach)
				{
					ActiveApproach = false;
					ActiveFlashLight(!ActiveApproach);
				}
			}
			else
			{
				if(!ActiveApproach)
				{
					ActiveFlashLight(!ActiveApproach);
				}
			}
			

		}
		else
		{
			if(ActiveApproach)
			{
				ActiveApproach = false;
				ActiveFlashLight(!ActiveApproach);
			}
		}
	}

	/// <summary>
	/// Acts only when visibility is 1 and the player is visible. Within the far distance, inside
	/// the view cone and outside the ambush radius, it either rolls ApproachRate, if the base
	/// approach flag is set, or finds an ambush point and rolls AmbushRate. The point is recorded
	/// as previous even when the roll fails.
	/// </summary>
	private void SightPcRecognition()
	{
		bool isCheckFar = false;
		bool isCheckAmbush = false;
		bool isCheckClose = false;
		bool isTargetVisibilty = false;
		if(Recognitiondistance < GameHelper.Pow2(Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty - 1]))
		{
			isCheckFar = true;
		}

		if(Recognitiondistance < GameHelper.Pow2(Constants.securityGuardAmbushRadius[(int)Global.playerInfo.difficulty-1]))
		{
			isCheckAmbush = true;
		}

		if(Recognitiondistance < GameHelper.Pow2(Constants.securityGuardNearDistance[(int)Global.playerInfo.difficulty - 1]))
		{
			isCheckClose = true;
		}

		// Horizontal closeness, which does not count across floors.
		this.isCloseDistance = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z < GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);
		if(GetCurrentFloor() != GameManager.instance.player.GetCurrentFloor())
		{
			this.isCloseDistance = false;
		}

		if(targetVisibility == 1)
		{
			isTargetVisibilty = true;
		}

		if(isTargetVisibilty && visible)
		{
			if(isCheckFar)
			{
				if(Vector3.Angle(lookDir2, targetDir2) < ((isMoving) ? sightAngleMin : sightAngleMax) * 0.5f)
				{
					isCheckFar= true;
				}
				else
				{
					isCheckFar= false;
				}
			}
			if(isCheckFar && !isCheckAmbush)
			{
				if(SubActiveApproach) // Approach
				{
					Vector3 Target = Vector3.zero;
					float Percentage = Random.Range(0f, 100f);
					if(Percentage <= Constants.ApproachRate[(int)Global.playerInfo.difficulty - 1])
					{
						if(ActiveApproach == false)
						{
							ActiveAmbush = false;
							ActiveApproach = true;
							ActiveFlashLight(false);
						}
					}					
				}
				else if(SubActiveApproach == false && GetAmbushPos(transform.position, out m_CurrentAmbushPoint)) // Ambush
				{
					m_PostAmbushPoint = m_CurrentAmbushPoint;
					float Percentage = Random.Range(0f, 100f);
					if(Percentage <= Constants.AmbushRate[(int)Global.playerInfo.difficulty - 1])
					{
						ActiveApproach = false;
						ActiveAmbush = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs every frame: it resets visible and NowClose, decides visibility with 0.15 radius sphere
	/// casts along the precomputed look vectors, and raises or lowers targetVisibility. A state of
	/// None or a dead player forces None and clears sight.
	/// </summary>
	IEnumerator CoroutineSight()
	{
		Vector3 lookPos = Vector3.zero;
		Vector3 lookDir = Vector3.zero;
		Vector3 targetPos = Vector3.zero;
		Vector3 targetDir = Vector3.zero;
		Vector3 TargetDir2 = Vector3.zero;
		Vector3 PcOrginDir2 = Vector3.zero;
		float TwiceAdder = 1.0f;
		float PostDistance = 0.0f;
		float CurrentVisible = 0f;
		while(true)
		{
			if(ActiveSearchingSystem == false)
			{
					yield return null;
					continue;
			}
			if(GameManager.instance.UI.inventory.gameObject.activeSelf)
			{
				yield return null;
				continue;
			}

			if(fsm.currState == State.None || GameManager.instance.player.isDead)
			{
				fsm.TransitionState(AISecureGuard.State.None);
				targetVisibility = 0.0f;
				yield return null;
				continue;
			}

			this.visible = false;
			TwiceAdder = 1f;
			NowClose = false;
			float RaycastValue = 0.15f;
			float CurrentDistance = Vector3.Distance(GameManager.instance.player.transform.position, this.transform.position);
            RaycastHit hitInfo;
            Ray checkVisibleObject;
			
			// Above the cancel threshold, the cast must hit the player and the player must be
			// inside the cone. Below it, a player within the close distance counts even outside
			// the cone.
			if(visible == false)
			{
				if(targetVisibility > CurrentCancel_V)
				{
					if(Recognitiondistance < GameHelper.Pow2(Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty-1]))
					{
						checkVisibleObject = new Ray(lookPos2, targetDir2);
						if(Physics.SphereCast(checkVisibleObject, RaycastValue, out hitInfo, Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty -1], (int)layerMask))
						{
							if(hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
							{
								visible = true;
							}
						}
						if(visible)
						{
							if(Vector3.Angle(lookDir2, targetDir2) < ((isMoving) ? sightAngleMin : sightAngleMax) * 0.5f)
							{
								visible = true;
							}
							else
							{
								visible = false;
							}
						}
					}
				}
				else
				{
					if(Recognitiondistance < GameHelper.Pow2(Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty-1]))
					{
						checkVisibleObject = new Ray(lookPos2, targetDir2);
						if(Physics.SphereCast(checkVisibleObject, RaycastValue, out hitInfo, Constants.securityGuardFarDistance[(int)Global.playerInfo.difficulty -1], (int)layerMask))
						{
							if(hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
							{
								bool CheckClose = false;
								
								CheckClose = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z < GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);
								if(CheckClose || Vector3.Angle(lookDir2, targetDir2) < ((isMoving) ? sightAngleMin : sightAngleMax) * 0.5f)
								{
									visible = true;
								}
							}
							else
							{
								visible = false;
							}
							
						}
						else
						{
							visible = false;
						}
						
					}
				}

			}	

			
			if(visible == true)
			{
				
				// A lit lighter, or sharing a lit open-space zone with the guard, doubles the
				// gain.
				if(GameManager.instance.player.lighter.isOn)
				{
					TwiceAdder = 2;
				}
				else if(zoneTrigger != null && zoneTrigger.zone != ZoneType.None && zoneTrigger == GameManager.instance.player.zoneTrigger && zoneTrigger.lightController != null && zoneTrigger.lightController.isTurnOn && zoneTrigger.isOpenSpace)
				{
					TwiceAdder = 2;
				}
			}

			// In a shared dark zone with the player's lighter on, an enclosed zone makes the
			// player visible, while an open one only lifts visibility just above zero.
			if(zoneTrigger != null && zoneTrigger.zone != ZoneType.None && zoneTrigger.lightController != null && zoneTrigger.lightController.isTurnOn == false && zoneTrigger == GameManager.instance.player.zoneTrigger && GameManager.instance.player.lighter.isOn)
			{
				if(zoneTrigger.isOpenSpace)
				{
					targetVisibility = Mathf.Max(targetVisibility, Mathf.Epsilon); // 시각 0보다 크대 해줌
				}
				else
				{
					visible = true;
				}
				
			}

			if(visible == true)
			{
				if(CurrentDistance <= PostDistance)
				{
					IsDecreaseDistance = false;
				}
				else if(CurrentDistance > PostDistance)
				{
					IsDecreaseDistance = true;
				}

				float CurrentReactV = Constants.React_V[(int)Global.playerInfo.difficulty - 1];
				float dis = CurrentDistance;
				float SumValue = Constants.React_V_Add;

				// Gain per second is React_V_Add / (d² + React_V_Add) × 300 × TwiceAdder /
				// React_V. With React_V_Add = 10, d = 5 and React_V = 2, that is about 42.9.
				CurrentVisible = SumValue / (GameHelper.Pow2(dis) + SumValue ) * 300f;
				
				CurrentVisible *= TwiceAdder;

				if(CurrentVisible != 0)
				{
					CurrentVisible /= CurrentReactV;
				}
			
				V_Current = Time.deltaTime * CurrentVisible;

				targetVisibility += Time.deltaTime * CurrentVisible;
				targetVisibility = Mathf.Clamp(targetVisibility, 0.0f, 1.0f);
				NowClose = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z < GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);

				if(NowClose)
				{
					if(GetCurrentFloor() != GameManager.instance.player.GetCurrentFloor())
					{
						NowClose = false;
					}
				}
				
				// A close player confirmed by a sphere cast sets visibility to 1 at once.
				if(NowClose == true)
				{
					Ray NowClosePlayer = new Ray(lookPos2, targetDir2);
					if(Physics.SphereCast(NowClosePlayer, RaycastValue, out hitInfo, Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty -1], (int)layerMask))
					{
						if(hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
						{
							CurrentVisible = Constants.React_V[(int)Global.playerInfo.difficulty - 1];
							targetVisibility = 1.0f;
						}
						else
						{
							NowClose = false;
						}
					}
					else
					{
						NowClose = false;
					}
				}
			}
			else
			{
				float CurrentTraceV = CurrentCancel_V;
				// Decay per second is √d / React_V_Sub × 50 / React_V, multiplied by
				// RestRoomMoveSpeed while the player is in a restroom. At or below CurrentCancel_V
				// the meter drops straight to 0.
				CurrentVisible = Mathf.Sqrt(CurrentDistance) / Constants.React_V_Sub * 50;
				if(CurrentVisible == 0)
				{
					CurrentVisible = 0;
				}
				else
				{
					CurrentVisible /= Constants.React_V[(int)Global.playerInfo.difficulty - 1];
				}
				V_Current = Time.deltaTime * CurrentVisible;
			
				if(IsInPlayerRestRoom())
				{
					targetVisibility -= Time.deltaTime * (CurrentVisible * Constants.RestRoomMoveSpeed);
					targetVisibility = Mathf.Clamp(targetVisibility, 0.0f, 1.0f);
					if(targetVisibility <= CurrentTraceV)
					{
						targetVisibility = 0;
						CurrentVisible = 0;
					}
				}
				else
				{
					targetVisibility -= Time.deltaTime * CurrentVisible;
					targetVisibility = Mathf.Clamp(targetVisibility, 0.0f, 1.0f);
					if(targetVisibility <= CurrentTraceV)
					{
						targetVisibility = 0;
						CurrentVisible = 0;
					}
				}
				
				NowClose = targetDir2.x * targetDir2.x + targetDir2.z * targetDir2.z < GameHelper.Pow2(Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty - 1]);
				
				if(NowClose)
				{
					if(GetCurrentFloor() != GameManager.instance.player.GetCurrentFloor())
					{
						NowClose = false;
					}
				}

				if(NowClose == true)
				{
					Ray NowClosePlayer = new Ray(lookPos2, targetDir2);
					if(Physics.SphereCast(NowClosePlayer, RaycastValue, out hitInfo, Constants.securityGuardCloseDistance[(int)Global.playerInfo.difficulty -1], (int)layerMask))
					{
						if(hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
						{
							CurrentVisible = Constants.React_V[(int)Global.playerInfo.difficulty - 1];
							targetVisibility = 1.0f;
						}
						else
						{
							NowClose = false;
						}
					}
					else
					{
						NowClose = false;
					}
				}
			}
			PostDistance = CurrentDistance;
			yield return null;
		}
	}

	IEnumerator LookAround()
	{
		while(true)
		{
			yield return null;
		}
	}

	IEnumerator LookLookBack()
	{
		while(true)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Uses the guard's zone, or the player's if the guard has none. With false, it switches a lit
	/// light off and exits. With true, it keeps the light off until more than one second has passed
	/// on frames that have a light controller, then switches it on and exits.
	/// </summary>
	IEnumerator coLight(bool a_Active)
	{
		float delayTime = 1.0f;
		float CurrentTime = 0.0f;
		ZoneTriggerBehaviour CurrentZone = zoneTrigger;
		if(CurrentZone == null)
		{
			CurrentZone = GameManager.instance.player.zoneTrigger;
		}

		if(!a_Active)
		{
			if(CurrentZone != null && CurrentZone.lightController != null && CurrentZone.lightController.isTurnOn)
			{
				CurrentZone.lightController.TurnOff(true);
			}
			yield break;
		}

		while(true)
		{
			if(CurrentZone != null && CurrentZone.lightController != null)
			{
				if(CurrentZone.lightController.isTurnOn)
				{
					CurrentZone.lightController.TurnOff(true);
				}

				CurrentTime += Time.deltaTime;
				if(CurrentTime > delayTime)
				{
					CurrentZone.lightController.TurnOn(true);
					yield break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// A true request runs only in TolietState 1. A false request always restarts coLight on the
	/// turn-off path.
	/// </summary>
	public void ActiveToiletLight(bool a_Active)
	{
		if(TolietState == 1)
		{
			StopCoroutine("coLight");
			StartCoroutine("coLight", a_Active);
		}

		if(!a_Active)
		{
			StopCoroutine("coLight");
			StartCoroutine("coLight", a_Active);
		}
	}

	/// <summary>
	/// Full visibility goes straight to Attack. Otherwise the guard holds a forced idle for 1.5
	/// seconds, then walks door by door in key order. At each door within 0.3 it opens that door.
	/// The door the player is behind triggers Attack, and after the last door it returns to Patrol.
	/// An empty door map returns to Patrol at once.
	/// </summary>
	IEnumerator RestRoom()
	{
		if(targetVisibility == 1.0f)
		{
			fsm.TransitionState(State.Attack);
			yield break;
		}

		Stop();
		PlayForceIdle(true);
		yield return new WaitForSeconds(1.5f);
		PlayForceIdle(false);
		Resume();
		yield return null;

		int MaxCount = m_RestRoomDoor.Count;
		if(isRun)
		{
			isRun = false;
		}

		int CurrentCount = 1;
		DoorBehaviour CurrentTargetObject = null;
		if(!m_RestRoomDoor.TryGetValue(CurrentCount, out CurrentTargetObject))
		{
			fsm.TransitionState(State.Patrol);
			yield break;
		}

		while(fsm.IsMaintainState())
		{
			// Clears the toilet tracking once the player has no zone.
			ZoneTriggerBehaviour PlayerZone = GameManager.instance.player.zoneTrigger;
			if(PlayerZone == null)
			{
				TolietState = 0;
				RestRoomDoorController = null;
			}

			if(targetVisibility == 1.0f)
			{
				RestRoomDoorController = null;
				TolietState = 0;
				fsm.TransitionState(State.Attack);
				yield break;
			}

			if(CurrentTargetObject)
			{
				Move(CurrentTargetObject.transform.position, walkSpeed);
			}

			if(IsArrived(0.3f))
			{
				if(m_RestRoomDoor.TryGetValue(CurrentCount, out CurrentTargetObject))
				{
					CurrentTargetObject.RestRoomOpenDoor(true);
					if(RestRoomDoorController != null && CurrentTargetObject == RestRoomDoorController)
					{
						fsm.TransitionState(State.Attack);
						TolietState = 0;
						RestRoomDoorController = null;
						yield break;
					}
				}

				if(MaxCount == CurrentCount)
				{
					fsm.TransitionState(State.Patrol);
					TolietState = 0;
					yield break;
				}

				CurrentCount++;
				m_RestRoomDoor.TryGetValue(CurrentCount, out CurrentTargetObject);
			}

			yield return null;
		}
	}

	/// <summary>
	/// visible and NowClose are recomputed every frame by CoroutineSight. isCloseDistance comes
	/// from SightPcRecognition. IsDecreaseDistance is true when the player moved farther away since
	/// the last frame.
	/// </summary>
	private bool visible = false;
	private FlashLightSizeController m_Flash;
	private HeadTraceBehaviour m_HeadTrace;
	private UnityEngine.AI.NavMeshPath doorPathCheck;
	private bool NowClose = false;
	private bool isCloseDistance = false;
	private bool IsDecreaseDistance = false;
	/// <summary>
	/// V_Current and H_Current hold the latest per-frame change of the sight and hearing meters.
	/// </summary>
	private float V_Current;


	private float H_Current;

	/// <summary>
	/// If the guard is in its look-back animation and sees the player at full visibility, it cuts
	/// to Idle facing the player, turns sight back on, and cancels the search-idle helper.
	/// </summary>
	private void LookBackToAttack()
	{
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("lookBack") && visible && targetVisibility == 1)
		{
			
			animator.Play("Idle");
			Vector3 diff = GameManager.instance.player.transform.position - transform.position;
			diff.y = 0.0f;
			transform.rotation = Quaternion.LookRotation(diff);
			enableSight = true;
			StopCoroutine("CoroutineSearchingThink");
        	animator.SetBool("isPatrol", false);
		}
	}

	public bool ActiveToiletSearch = false;
	public bool ActiveToiletAttack = false;

	/// <summary>
	/// Once the guard is at least a_Distance from the remembered door, the door's guard reference
	/// is cleared.
	/// </summary>
	void UpDateCheckDoorDisappearDistance(float a_Distance)
	{
		if(CurrentDoor != null)
		{
			if(CurrentDoor.CurrentOpenSecurityGuard != null)
			{
				float Checkdistance = Vector3.Distance(transform.position, CurrentDoor.transform.position);
				if(Checkdistance >= a_Distance)
				{
					if(CurrentDoor.CurrentOpenSecurityGuard)
					{
					CurrentDoor.CurrentOpenSecurityGuard = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// When the player is within 0.5 units of the NavMesh area with this name, searching is turned
	/// off and both meters are zeroed. CoroutineSight and CoroutineHear then idle and Attack
	/// reroutes to LostTarget.
	/// </summary>
	private void UpdateCheckActiveAiSight()
	{
		Vector3 PosPc = GameManager.instance.player.transform.position;
		UnityEngine.AI.NavMeshHit PcPositionInfo;
		const string WEAPON_AREA_NAME = "EunMi";
		int area = 1 << UnityEngine.AI.NavMesh.GetAreaFromName(WEAPON_AREA_NAME);
		if(UnityEngine.AI.NavMesh.SamplePosition(PosPc, out PcPositionInfo, 0.5f, area))
		{
			ActiveSearchingSystem = false;
		}
		else
		{
			ActiveSearchingSystem = true;
		}


		if(ActiveSearchingSystem == false)
		{
			Hearability = 0f;
			targetVisibility = 0f;

			
		}
		
		
	}
	/// <summary>
	/// Decides IsFrontOpen for a door, depending on the state, and remembers the door. It returns
	/// false without an agent or with an infinite destination. Attack casts toward the player: a
	/// hit on a door opens it, and a hit on the player keeps it shut unless the guard and player
	/// are in different zones or only one has a zone. Searching casts forward: hitting the player
	/// keeps it shut, and sharing a zone keeps it shut. Patrol, Ambush and Approach keep it shut
	/// only while the player is visible.
	/// </summary>
	public bool IsOpenReallyNew(GameObject a_Door)
	{
		CurrentDoor = a_Door.GetComponent<DoorBehaviour>();
		IsFrontOpen = false;
		if(GetNavMeshAgengt() == null)
		{
			return IsFrontOpen;
		}

		if(GetNavMeshAgengt().destination.x == Mathf.Infinity)
		{
			return IsFrontOpen;
		}
		ZoneTriggerBehaviour CurrentLightZone = GameManager.instance.player.zoneTrigger;
		if(fsm.currState == State.Attack)
		{

			RaycastHit HitInfo;
			bool ActiveHide = false;
			Ray CheckOrder = new Ray(lookPos2, targetDir2);
			if(Physics.Raycast(CheckOrder, out HitInfo, Mathf.Infinity, (int)layerMask))
			{
				if(HitInfo.collider.gameObject == GameManager.instance.player.gameObject)
				{
					ActiveHide = true;
				}
				else if(HitInfo.collider.name.Contains("door"))
				{
					IsFrontOpen = true;
					return IsFrontOpen;
					
				}
				else if(HitInfo.collider.transform.parent != null && HitInfo.collider.transform.parent.name.Contains("door"))
				{
					IsFrontOpen = true;
					return IsFrontOpen;
				}
			}
			
			if(ActiveHide == true && CurrentDoor && CurrentDoor.IsAlreadyOpen)
			{
				IsFrontOpen = false;
			}
			
			if(CurrentLightZone == null && zoneTrigger == null)
			{
				if(ActiveHide)
				{
					IsFrontOpen = false;
				}
				else
				{
					IsFrontOpen = true;
				}
			}
			else if(CurrentLightZone != null && zoneTrigger != null)
			{
				if(CurrentLightZone.zone == zoneTrigger.zone)
				{
					if(ActiveHide)
					{
						IsFrontOpen = false;
					}
					else
					{
						IsFrontOpen = true;
					}
				}
				else
				{
					IsFrontOpen = true;
				}

			}
			else
			{
				IsFrontOpen = true;
			}
		}
		else if(fsm.currState == State.Searching)
		{

			RaycastHit HitInfo;
			bool ActiveHide = false;
			Ray CheckOrder = new Ray(lookPos2, transform.forward);
			if(Physics.Raycast(CheckOrder, out HitInfo, Mathf.Infinity, (int)layerMask))
			{
				if(HitInfo.collider.gameObject == GameManager.instance.player.gameObject)
				{
					ActiveHide = true;
				}
				else if(HitInfo.collider.name.Contains("door"))
				{
					IsFrontOpen = true;
					return IsFrontOpen;
					
				}
				else if(HitInfo.collider.transform.parent != null && HitInfo.collider.transform.parent.name.Contains("door"))
				{
					IsFrontOpen = true;
					return IsFrontOpen;
				}
			}

			if(ActiveHide == true && CurrentDoor && CurrentDoor.IsAlreadyOpen)
			{
				IsFrontOpen = false;
			}

			if(ActiveHide)
			{
				IsFrontOpen = false;
				return IsFrontOpen;
			}

			WayPointBehaviour doorWayPoint = GetNewNearestWaypoint(targetPoint, 1000.0f);
			if(doorWayPoint == null)
			{
				doorWayPoint = GetNearestWaypoint(targetPoint, 1000.0f);
			}

			if(CurrentLightZone == null && zoneTrigger == null)
			{
				IsFrontOpen = true;
			}
			else if(CurrentLightZone != null && zoneTrigger != null)
			{
				if(CurrentLightZone.zone == zoneTrigger.zone)
				{
					IsFrontOpen = false;
				}
				else
				{
					IsFrontOpen = true;
				}
			}
			else if(CurrentLightZone != null || zoneTrigger != null)
			{
				IsFrontOpen = true;
			}
		}
		else if(fsm.currState == State.Patrol || fsm.currState == State.Ambush ||
						fsm.currState == State.Approach)
		{
			WayPointBehaviour doorWayPoint = wayPoint;
			if(doorWayPoint == null)
			{
				doorWayPoint = GetNearestWaypoint(targetPoint, 1000.0f);
			}

			
			if(CurrentLightZone == null && zoneTrigger == null)
			{
				if(visible)
				{
					IsFrontOpen = false;
				}
				else
				{
					IsFrontOpen = true;
				}
			}
			else if(CurrentLightZone != null && zoneTrigger != null)
			{
				if(CurrentLightZone.zone == zoneTrigger.zone)
				{
					if(visible)
					{
						IsFrontOpen = false;
					}
					else
					{
						IsFrontOpen = true;
					}
				}
				else
				{
					IsFrontOpen = true;
				}

			}
			else if(CurrentLightZone != null || zoneTrigger != null)
			{
				if(visible)
				{
					IsFrontOpen = false;
				}
				else
				{
					IsFrontOpen = true;
				}
			}
		}
		return IsFrontOpen;
	}

	private LayerMask layerMask = -1;

	/// <summary>
	/// Measures along the path to the agent's destination. At the first corner at least one unit
	/// away, it casts from that corner back toward the guard: hitting the guard returns false and
	/// hitting a door returns true. It then casts 0.8 units ahead: either of two specific named
	/// colliders returns false and a door returns true. After that the path scan ends.
	/// </summary>
	public bool IsOpenReally(GameObject a_Door)
	{
		IsFrontOpen = false;
		if(GetNavMeshAgengt() == null)
		{
			return IsFrontOpen;
		}

		Vector3 DoorPos = GetNavMeshAgengt().destination;
		if(DoorPos.x == Mathf.Infinity)
		{
			return IsFrontOpen;
		}

		float CurrentDistance = 0.0f;
		float overLimit = 1.0f;
		

		RaycastHit hitInfo;
		if(UnityEngine.AI.NavMesh.CalculatePath(transform.position, DoorPos, -1, doorPathCheck))
		{
			for(int i = 1; i < doorPathCheck.corners.Length; i++)
			{
				CurrentDistance += Vector3.Distance(doorPathCheck.corners[i - 1], doorPathCheck.corners[i]);
				if(CurrentDistance >= overLimit)
				{
					Vector3 ForwardObject = transform.position;
					Vector3 BackObject = doorPathCheck.corners[i];
					Vector3 VectorDirection = (ForwardObject - BackObject).normalized;
					float PointDistance = Vector3.Distance(BackObject, ForwardObject);
					Ray FirstCheckRay = new Ray(new Vector3(BackObject.x , BackObject.y + 0.4f, BackObject.z), VectorDirection);
					if(Physics.Raycast(FirstCheckRay, out hitInfo, PointDistance, (int)layerMask))
					{
						if(hitInfo.collider.gameObject == gameObject)
						{
							return IsFrontOpen;
						}
						else if(hitInfo.collider.name.Contains("door"))
						{
							IsFrontOpen = true;
							return IsFrontOpen;
						}
						else if(hitInfo.collider.transform.parent != null && hitInfo.collider.transform.parent.name.Contains("door"))
						{
							IsFrontOpen = true;
							return IsFrontOpen;
						}
					}

					RaycastHit[] hits;
					hits = Physics.RaycastAll(new Vector3(ForwardObject.x , ForwardObject.y + 0.4f, ForwardObject.z), transform.forward, 0.8f, (int)layerMask);
					bool ActiveCheking = false;

					for(int j = 0; j < hits.Length; j++)
					{
						if(hits[j].collider.name.Equals("DalSu") || hits[j].collider.name.Equals("BongGu"))
						{
							ActiveCheking = true;
						}
						else if(hits[j].collider == null)
							{
								IsFrontOpen = false;
							}
						else
						{
							if(hits[j].collider.name.Contains("door"))
							{
								IsFrontOpen = true;
							}
							else if(hits[j].collider.transform.parent != null && hits[j].collider.transform.parent.name.Contains("door"))
							{
								IsFrontOpen = true;
							}

						}
					}

					if(ActiveCheking == true)
					{
						IsFrontOpen = false;
						return IsFrontOpen;
					}
					if(IsFrontOpen)
					{
						return IsFrontOpen;
					}
					break;

				}
				
			}
		}

		Vector3 DoorPosNormal = (a_Door.transform.position - transform.position).normalized;
		float DotValue = Vector3.Dot(DoorPosNormal , transform.forward);
		
		// A dot product above 0.3 means the door lies within about 72.5° of the guard's facing,
		// and the method returns false.
		if(DotValue > 0.3f)
		{
			IsFrontOpen = false;
			return IsFrontOpen;
		}

		
		// A door within 1.5 units in the door's direction, at 0.4 units height, returns true, and
		// otherwise the result is false.
		if(Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y + 0.4f, this.transform.position.z), DoorPosNormal, out hitInfo, 1.5f, (int)layerMask))
		{
			if(hitInfo.collider.name.Contains("door"))
			{
				IsFrontOpen = true;
				return IsFrontOpen;
			}
			else if(hitInfo.collider.transform.parent != null && hitInfo.collider.transform.parent.name.Contains("door"))
			{
				IsFrontOpen = true;
				return IsFrontOpen;
			}

		}

		IsFrontOpen = false;
		return IsFrontOpen;
	}

	/// <summary>
	/// Holds a forced idle for a_delayTime seconds, then releases it and resumes the agent.
	/// </summary>
	public void ResumeSG(float a_delayTime)
	{
		StartCoroutine("ResumeCharacter", a_delayTime);
	}

	public void PlayForceIdle(bool a_Active)
	{
		this.animator.SetBool("ForceIdle", a_Active);
	}


	IEnumerator ResumeCharacter(float a_DelayTime)
	{
		this.animator.SetBool("ForceIdle", true);
		yield return new WaitForSeconds(a_DelayTime);
		this.animator.SetBool("ForceIdle", false);
		Resume();
	}
	#endregion
}
