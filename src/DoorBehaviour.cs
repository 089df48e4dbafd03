/*
 * Drives one door made of up to two leaves that either swing (rotated by Euler offsets) or slide
 * (moved by position offsets), animating them in coroutines while keeping the open, busy and lock
 * flags, the touch targets, a blocker object and an occlusion portal in step. Player touches
 * arrive through OnTouched, event-trigger messages through the TRG_ methods, and characters
 * through the trigger enter and exit callbacks, which record who is inside in enteredObjects. Once
 * every tracked object has left, a watcher coroutine closes the door if an "Enemy" or "DoorOpener"
 * tagged object was among them. A guard found by GetSecurityGuard can instead be paused while the
 * door opens and resumed when the animation ends. Save and Load keep three flags and snap the door
 * to the stored state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DoorBehaviour : MonoBehaviour
{
    private const float openDistance = 0.4f;

    /// <summary>
    /// PushPull rotates the leaves around their pivots; Sliding moves them by a local position
    /// offset.
    /// </summary>
    public enum Type	{ PushPull, Sliding };
    /// <summary>
    /// TwoSide picks the swing side from where the opener stands; Forward always sets openedDir to
    /// true and Reversed always sets it to false.
    /// </summary>
    public enum OpenDirection { TwoSide, Forward, Reversed };

    public Type type = Type.PushPull;
    /// <summary>
    /// Logical state, set at the start of an open or close before the animation finishes; OnEnable
    /// and Load snap the leaves to it.
    /// </summary>
    public bool isOpened = false;
    public Transform doorLeft;
    public Transform doorRight;
    public GameObject doorTouchLeft;
    public GameObject doorTouchRight;
    /// <summary>
    /// Kept active only while the door is locked, whenever an animation starts or a forced open or
    /// close runs. Awake reads its BoxCollider bounds for the non-player path test, so it must
    /// carry a BoxCollider.
    /// </summary>
    public GameObject doorBlocker;
    public OcclusionPortal occlusionPortal;
    public EventTrigger openEvent;
    public EventTrigger closeEvent;
    public string openSound;
    public string closeSound;
    public OpenDirection openDirection = OpenDirection.TwoSide;
    /// <summary>
    /// Lock and unlock spread to these doors only when this door's lock state actually changed.
    /// </summary>
    public DoorBehaviour[] linkedDoors;
    public bool isLocked = true;
    /// <summary>
    /// Length in seconds of the opening animation. OnTriggerEnter also passes it to non-players as
    /// their wait time and adds it to a guard's wait.
    /// </summary>
    public float openTime = 1f;
    public float closeTime = 1f;
    /// <summary>
    /// For PushPull these are Euler angles applied on top of the closed rotation and negated when
    /// opening the other way; for Sliding they are an offset added to the closed local position,
    /// whatever the side.
    /// </summary>
    public Vector3 openedDoorParamLeft = Vector3.zero;
    public Vector3 openedDoorParamRight = Vector3.zero;
    public bool silent = false;

    [HideInInspector]
    public bool isBusy = false;

    [HideInInspector]
    public bool openedDir = true;

    /// <summary>
    /// Resolved in Start to the "DoorOpener" layer; trigger events from objects on other layers
    /// return before any open or close logic.
    /// </summary>
    int layerMask = -1;
    Vector3 closedDoorParamLeft = Vector3.zero;
    Vector3 closedDoorParamRight = Vector3.zero;

    /// <summary>
    /// One entry per object that has entered or left the trigger; Second is true while that object
    /// is considered inside. The watcher coroutines clear the list once they finish.
    /// </summary>
    List<Pair<GameObject, bool>> enteredObjects = new List<Pair<GameObject, bool>>();
    LayerMask layerMask2 = (int) -1;	// raycast layer mask for security guard/player
    LayerMask layerMask3 = (int) -1;	// non player & security guard for occlussion portal 
    /// <summary>
    /// Set while a watcher coroutine runs so trigger callbacks do not start a second one.
    /// </summary>
    bool isUpdateCollision = false;
    GameObject childGameObject;
    BoxCollider boxCollider;
    Coroutine openDoorNewRoutine;

    /// <summary>
    /// Guard currently using this door. Several paths overwrite or null it, so code that needs the
    /// same guard later keeps its own copy.
    /// </summary>
    public SecurityGuardBehaviour CurrentOpenSecurityGuard;  // currently visible security guard
    /// <summary>
    /// Snapshot of isOpened taken when a guard enters, so the guard path does not reopen an open
    /// door and the exit path knows to leave the portal open.
    /// </summary>
    public bool IsAlreadyOpen = false;

    CharacterController SecureGuard;
    /// <summary>
    /// Computed once in Awake from the leaves' facing at that moment. DotDoorFront multiplies it
    /// onto a leaf's current forward to measure sides.
    /// </summary>
    Quaternion mDoorObjectSyncQuaternion;
    /// <summary>
    /// World-space bounds of the blocker box, captured once in Awake; they stay where they were if
    /// the door object later moves.
    /// </summary>
    Bounds mBounds;

    /// <summary>
    /// Captures the closed pose before anything animates. OnEnable runs after Awake and snaps the
    /// leaves to this pose, so it has to be recorded here rather than in Start.
    /// </summary>
    void Awake()
    {
        // setup closed door parameters

        switch (type) 
        {
            // For swinging leaves the closed pose is stored as local Euler angles.
            case Type.PushPull:
            closedDoorParamLeft = (doorLeft != null) ? doorLeft.localEulerAngles : Vector3.zero;
            closedDoorParamRight = (doorRight != null) ? doorRight.localEulerAngles : Vector3.zero;
            break;

            // For sliding leaves the closed pose is stored as a local position.
            case Type.Sliding:
            closedDoorParamLeft = (doorLeft != null) ? doorLeft.localPosition : Vector3.zero; ;
            closedDoorParamRight = (doorRight != null) ? doorRight.localPosition : Vector3.zero; ;
            break;
        }

        // The left leaf is preferred; the right leaf is used only when there is no left leaf.
        if (doorLeft)
        {
            mDoorObjectSyncQuaternion = Quaternion.FromToRotation(doorLeft.forward, transform.forward);
        }
        else if (doorRight)
        {
            mDoorObjectSyncQuaternion = Quaternion.FromToRotation(doorRight.forward, transform.forward);
        }

        if (doorBlocker)
        {
			mBounds = doorBlocker.GetComponent<BoxCollider>().bounds;
        }
    }

    /// <summary>
    /// Layer masks are resolved by name here, after the scene's layers are available.
    /// </summary>
    void Start()
    {
        layerMask = LayerMask.GetMask(new string[] { "DoorOpener" });
        layerMask2 = LayerMask.GetMask(new string[] { "Default", "CharacterContainer" , "DynamicLighting" });
		layerMask3 = LayerMask.GetMask(new string[] { "DoorOpener", "Character" });
        // Doors under a parent whose name contains "toilet" get no extra child trigger.
        if (transform.parent != null && transform.parent.name.Contains("toilet"))
            return;

        // Builds a child trigger box: 1 wide, 0.5 high and 1 deep, centred 0.5 up, so it spans
        // local height 0.25 to 0.75. The Ignore Raycast layer keeps raycasts from hitting it, and
        // the kinematic rigidbody without gravity lets it report triggers without moving.
        childGameObject = new GameObject("CrouchCollide");
        childGameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        childGameObject.transform.parent = transform;
        childGameObject.transform.localPosition = Vector3.zero;

        Rigidbody childRigidbody = childGameObject.AddComponent<Rigidbody>();
        childRigidbody.isKinematic = true;
        childRigidbody.useGravity = false;

        boxCollider = childGameObject.AddComponent<BoxCollider>();
        boxCollider.isTrigger = true;
        boxCollider.center = new Vector3(0.0f, 0.5f, 0.0f);
        boxCollider.size = new Vector3(1.0f, 0.5f, 1.0f);
    }

    /// <summary>
    /// Snaps to the stored state without animation; the forced methods also stop any running
    /// coroutines and clear tracked objects.
    /// </summary>
    void OnEnable()
    {
        if (isOpened)
        {
            ForcedOpenDoor(openedDir);
        }
        else
        {
            ForcedCloseDoor();
        }
    }

    /// <summary>
    /// Deactivating a GameObject stops its coroutines, so the busy flag and tracking list they
    /// would normally reset are cleared here.
    /// </summary>
    void OnDisable()
    {
        isBusy = false;
        enteredObjects.Clear();
    }

    /// <summary>
    /// Polls once per frame until the tracked guard is at least 1 unit from the door's centre, then
    /// drops the reference and ends. While no guard is tracked it keeps looping.
    /// </summary>
    private IEnumerator PassDoor()
    {
        float Distance;
        float CurrentDistance;

        Distance = 1.0f;
        CurrentDistance = 0.0f;

        while (true)
        {
            if(CurrentOpenSecurityGuard)
            {
                CurrentDistance = Vector3.Distance(CurrentOpenSecurityGuard.transform.position, transform.position);
                
                if (CurrentDistance >= Distance)
                {
                    CurrentOpenSecurityGuard = null;
                    yield break;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Only colliders under a root object named "Actors" are considered. The nearest
    /// CharacterController up the hierarchy is stored in SecureGuard even when its object name is
    /// not one of the two accepted names, in which case null is returned.
    /// </summary>
    SecurityGuardBehaviour GetSecurityGuard(Collider other)
    {
        SecurityGuardBehaviour securityGuard = null;
        SecureGuard = null;

        if (other.transform.root.name.Equals("Actors"))
        {
			SecureGuard = other.transform.GetComponentInParent<CharacterController>();
			if (SecureGuard)
			{
                GameObject obj = SecureGuard.gameObject;
				if (obj)
				{
                    if (obj.name.Equals("DalSu") || obj.name.Equals("BongGu"))
					{
						securityGuard = obj.GetComponent<SecurityGuardBehaviour>();
					}
				}
			}
        }

        return securityGuard;
    }

    /// <summary>
    /// Returns true when this non-player's current nav path runs through the door. It also returns
    /// true when the collider's parent has no NonPlayerBehaviour or the path is not complete. The
    /// collider's parent must not be null.
    /// </summary>
    bool CheckOpenDoorForNonPlayer(Collider other)
    {
        Transform nonPlayerTransform = other.transform.parent;       

        NonPlayerBehaviour nonPlayer = nonPlayerTransform.GetComponent<NonPlayerBehaviour>();
        
        if (nonPlayer)
        {
            LayerMask mask = LayerMask.GetMask(new string[] { "ExtraDynamicLighting" });

            UnityEngine.AI.NavMeshPath path = nonPlayer.GetNavMeshAgengt().path;

            // Walks the path corner by corner, testing each segment from the previous corner to
            // the next one.
            if (path.status == UnityEngine.AI.NavMeshPathStatus.PathComplete)
            {
                Vector3 currentPosition = new Vector3();

                for (int i = 0; i < path.corners.Length; i++)
                {
                    if (i == 0)
                    {
                        currentPosition = path.corners[i];                        
                    }
                    else
                    {
						// With a blocker, both ends are raised 0.1 and a ray is cast against the
						// cached bounds. IntersectRay takes the ray as unbounded, so a segment
						// that merely points at the box counts. For example, corners (0,0,0) and
						// (4,0,0) with the box around x=2 give a ray from (0,0.1,0) along +x,
						// which hits, so the door opens.
						if (doorBlocker)
						{
                            Vector3 start = currentPosition;
                            start.y += 0.1f;

                            Vector3 target = path.corners[i];
                            target.y += 0.1f;

                            Vector3 dir = target - start;

							Ray ray = new Ray(start, dir.normalized);

							if (mBounds.IntersectRay(ray))
							{
                                return true;
							}
						}
						else
						{
							// Without a blocker, a physics ray up to 3 units long on the
							// ExtraDynamicLighting layer must hit a collider whose transform is
							// one of the leaves themselves.
							RaycastHit hitInfo;
							Vector3 dir = (path.corners[i] - currentPosition).normalized;

							if (Physics.Raycast(currentPosition, dir, out hitInfo, 3.0f, (int)mask))
							{
								if (hitInfo.collider.transform == doorLeft || hitInfo.collider.transform == doorRight)
								{
									return true;
								}
							}
						}
                        
                        currentPosition = path.corners[i];
                    }                      
                }                
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }

		// A complete path whose segments all miss the door leaves it shut for this non-player.
		return false;
    }

    // #2834 비적대상태의 NPC가 맵에서 튕기는 문제 Fix
    public bool DotDoorFront(Transform target, Transform door)
    {
        // True when the target lies on the side that the adjusted leaf forward points to. The test
        // is strict, so a target exactly in the door plane counts as behind. Example: door at the
        // origin, adjusted forward (0,0,1), target at (0,0,2) gives a dot of 1, so true.
        Vector3 targetPos = target.position;
        Vector3 dir = targetPos - door.position;
        Vector3 doorFront = mDoorObjectSyncQuaternion * door.forward;

		float dot = Vector3.Dot(doorFront.normalized, dir.normalized);

		return dot > 0.0f;
    }

    /// <summary>
    /// Any object that is on neither the DoorOpener nor the Character layer opens the portal, even
    /// if it goes no further. Only DoorOpener-layer objects reach the tracking and opening logic
    /// below.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // 촬영으로 인해 공유하던 layer가 분리되어 코드 수정.
        // 가드가 문 뒤에 서기 시작하면 가드에 가리는 거리를 줄여주기 위해 포탈을 연다 (현실성을 무시하고 게임적으로만 접근)
        if ((1 << other.gameObject.layer & layerMask3) == 0)
        {
            if (occlusionPortal)
                occlusionPortal.open = true;
        }

        if ((1 << other.gameObject.layer & layerMask) == 0)
            return;

        // When a guard entered, a pending delayed close is cancelled first, and the guard's own
        // IsOpenReallyNew check decides whether he uses the door at all.
        CurrentOpenSecurityGuard = GetSecurityGuard(other);
        bool securityGuardIsOpenReallyFlag = false;

        if (CurrentOpenSecurityGuard)
        {
			StopCoroutine("CoroutineUpdateCollisionNew");

			securityGuardIsOpenReallyFlag = CurrentOpenSecurityGuard.IsOpenReallyNew(this.gameObject);

            // if reallyOpen state is false, then make it NULL

            if(securityGuardIsOpenReallyFlag == false)
            {
                // A refused guard is neither tracked nor recorded in enteredObjects, so his entry
                // changes nothing.
                CurrentOpenSecurityGuard = null;
                return;
            }
            else
            {
                IsAlreadyOpen = isOpened;
            }
        }

        bool needsToOpenDoor = false;
        bool opnerisNPC = false;
        
        bool alreadyEntered = false;

        // An object already in the list is marked inside again instead of added twice.
        for (int i = 0; i < enteredObjects.Count; ++i)
        {
            if (other.gameObject == enteredObjects[i].First)
            {
                enteredObjects[i].Second = true;
                alreadyEntered = true;

                break;
            }
        }

        if (alreadyEntered == false)
        {
            enteredObjects.Add(new Pair<GameObject, bool>(other.gameObject, true));
        }

        if (other.CompareTag("NonPlayer"))	// wait non-player
        {
            // Locked doors do nothing for non-players here. With openForced true the door opens
            // when it is closed or mid-animation; with it false it opens only mid-animation.
            // Example: door closed, not busy, path not crossing it, so nothing happens.
            if (isLocked == false)
            {
                // #1836 비적대N이 문에 열린 것으로 판단하는 문제 수정(진행중)
                bool openForced = CheckOpenDoorForNonPlayer(other);

                if (openForced)
                {
                    if (!isOpened || isBusy)
                        needsToOpenDoor = true;
                }
                else
                {
                    if (isBusy)
                        needsToOpenDoor = true;
                }

                if (needsToOpenDoor)
                {
                    // Tells the non-player's hierarchy to wait openTime seconds;
                    // DontRequireReceiver avoids an error when nothing handles the message.
                    other.SendMessageUpwards("StartMoveWait", openTime, SendMessageOptions.DontRequireReceiver);
                    
                    switch( type)
                    {
                        case Type.PushPull:
                        {
                            bool isFront = false;

                            // The side is measured against the leaf's adjusted forward, then
                            // flipped when CommonUtil.DotFront reports the opener behind the door
                            // root.
                            if (doorLeft)
                            {
                                isFront = DotDoorFront(other.transform.parent, doorLeft);
                            }
                            else if (doorRight)
                            {
                                isFront = DotDoorFront(other.transform.parent, doorRight);
                            }

                            if (!CommonUtil.DotFront(other.transform.parent, transform))
                            {
                                isFront = !isFront;
                            }

                            if (isFront)
                            {                                
                                // Both variants stop any running animation and restart from the
                                // current pose; the reverse one swings to the other side.
                                OpenDoorForcedIgnoreOpened(other.gameObject, opnerisNPC);
                            }
                            else
                            {                                
                                OpenDoorForcedReverse(other.gameObject, opnerisNPC);
                            }
                        }
                        break;

                        case Type.Sliding:
                        {
                            OpenDoorForcedIgnoreOpened(other.gameObject, opnerisNPC);
                        }
                        break;
                    }

                    // A non-player that opened the door returns before the watcher is started; one
                    // that did not open it falls through with needsToOpenDoor false.
                    return;
                }
            }
        }
        else if (other.CompareTag("Enemy"))	// wait security guard
        {            
            needsToOpenDoor = true;
        }
        else if (other.CompareTag("DoorOpener"))	// wait non-player
        {
            needsToOpenDoor = true;
        }
       
        // close collider check coroutine(for closing the door after reverse open)
        if (CurrentOpenSecurityGuard == null && !isUpdateCollision)
            StartCoroutine("CoroutineUpdateCollision");

        // open -> wait
        if (needsToOpenDoor)
        {
            if (CurrentOpenSecurityGuard)
            {
                if (securityGuardIsOpenReallyFlag)
                {
                    // The difficulty value is used one-based: difficulty 1 reads entry 0. Example:
                    // openTime 1 with an entry of 0.5 gives a 1.5 second wait before the door
                    // moves.
                    float openWaitTime = openTime + Constants.DoorWaitTime[(int)Global.playerInfo.difficulty - 1];
                    // PushPull / Sliding
                    if(type == Type.PushPull)
                    {
                        // An attacking guard is paused and forced idle, and the door opens after
                        // the wait; the animation's end resumes him. A guard in any other state
                        // opens it at once. Both door types follow the same steps.
                        if (IsAlreadyOpen == false)
                        {
                            if (CurrentOpenSecurityGuard.IsAttackingState())
                            {
                                CurrentOpenSecurityGuard.Pause();
                                CurrentOpenSecurityGuard.PlayForceIdle(true);

                                OpenDoorForcedNew(other.gameObject, opnerisNPC, openWaitTime);
                            }
                            // 원위치 복귀
                            else
                            {
                                OpenDoorForced(other.gameObject, opnerisNPC);
                            }
                        }
                    }
                    else
                    {
                        if (IsAlreadyOpen == false)
                        {
                            if (CurrentOpenSecurityGuard.IsAttackingState())
                            {
                                CurrentOpenSecurityGuard.Pause();
                                CurrentOpenSecurityGuard.PlayForceIdle(true);

                                OpenDoorForcedNew(other.gameObject, opnerisNPC, openWaitTime);
                            }
                            // 원위치 복귀
                            else
                            {
                                OpenDoorForced(other.gameObject, opnerisNPC);
                            }
                        }
                    }
                }

				// At a toilet gate the guard's crouch collider is switched off while he passes;
				// OnTriggerExit switches it back on when he is not searching the restroom.
				if (IsToiletGate())
				{
                    CurrentOpenSecurityGuard.CrouchAnimationCollide.enabled = false;
				}
            }            
            else
            {
				// Everyone else goes through OpenDoor, which does nothing if the door is already
				// open.
				OpenDoor(other.gameObject, opnerisNPC);
            }
        }
    }

    /// <summary>
    /// Places a coloured capsule at each DoorBehaviour under this door's grandparent. The loop runs
    /// from the last index down to 1, so index 0 gets no capsule, and indices above 6 keep the
    /// default colour. Needs a parent and a grandparent.
    /// </summary>
    void RestRoomDebug()
    {
        DoorBehaviour[] doors = transform.parent.parent.transform.GetComponentsInChildren<DoorBehaviour>();

        for(int doorIndex = (doors.Length - 1); 1 <= doorIndex; --doorIndex)
        {
            GameObject indexObj = GameObject.CreatePrimitive(PrimitiveType.Capsule);

            if (indexObj)
            {
                MeshRenderer indexMeshRender = indexObj.GetComponent<MeshRenderer>();
                
                if (indexMeshRender)
                {
                    switch (doorIndex)
                    {
                        case 0:
                            {
                                indexMeshRender.material.color = Color.black;
                            }
                            break;
                        case 1:
                            {
                                indexMeshRender.material.color = Color.red;
                            }
                            break;
                        case 2:
                            {
                                indexMeshRender.material.color = Color.yellow;
                            }
                            break;

                        case 3:
                            {
                                indexMeshRender.material.color = Color.green;
                            }
                            break;
                        case 4:
                            {
                                indexMeshRender.material.color = Color.blue;
                            }
                            break;

                        case 5:
                            {
                                indexMeshRender.material.color = Color.gray;
                            }
                            break;

                        case 6:
                            {
                                indexMeshRender.material.color = Color.white;
                            }
                            break;
                    }

                    indexObj.transform.position = doors[doorIndex].transform.position;
                }
            }
        }
    }

    // Close Rest Room Door!!
	IEnumerator CloseRestRoomDoor(SecurityGuardBehaviour a_SecurityGuard)
    {
		// After 1.5 seconds, a ray of up to 10 units is cast from the guard's pick position along
		// his direction. If the first hit is the player the door stays open; otherwise, or with no
		// hit, it closes with sound. isOpened is forced true first so CloseDoor does not return
		// early, and tracking is cleared in every case.
		if (a_SecurityGuard == null)
		{
			yield break;
		}
		
		yield return new WaitForSeconds(1.5f);

        RaycastHit hitInfo;

        if (Physics.Raycast(a_SecurityGuard.GetStartPickPos(), a_SecurityGuard.GetDirection(), out hitInfo, 10.0f, layerMask2) == true)
        {
            if (hitInfo.collider.gameObject == GameManager.instance.player.gameObject)
            {
                isOpened = true;
                enteredObjects.Clear();
            }
			else
			{
                isOpened = true;
                CloseDoor( false );
                enteredObjects.Clear();
			}
        }
		else
		{
            isOpened = true;
            CloseDoor( false );
            enteredObjects.Clear();
		}

        yield return null;
    }

    /// <summary>
    /// Exit handling mirrors entry: the portal is restored for non-DoorOpener, non-Character
    /// layers, and only DoorOpener-layer objects go further.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        // occlusion portal
		if ((1 << other.gameObject.layer & layerMask3) == 0)
		{
			if (occlusionPortal != null)
			{
				// AI 직원이 열릴 때 포탈을 인위적으로 열었다면, 다시 원래 상태로 돌려준다 (현실성을 무시하고 게임적으로만 접근)
				if (IsAlreadyOpen || isOpened == true)
					occlusionPortal.open = true;
			}
		}

		if ((1 << other.gameObject.layer & layerMask) == 0)
            return;

        CurrentOpenSecurityGuard = GetSecurityGuard(other);

        // A toilet-part gate has a "toilet" parent without a portal. When a guard leaves it, the
        // restroom close timer is restarted for him and nothing else is tracked.
        if (IsToiletPartGate())
        {
			if (CurrentOpenSecurityGuard)
			{
				StopCoroutine("CloseRestRoomDoor");
				StartCoroutine("CloseRestRoomDoor", CurrentOpenSecurityGuard);
				CurrentOpenSecurityGuard = null;
				return;
			}
		}

        if(CurrentOpenSecurityGuard != null )
        {
            // Clears the guard's front-open flag as soon as he leaves.
            CurrentOpenSecurityGuard.IsFrontOpen = false;
        }

        bool alreadyContains = false;

        // The leaving object is marked outside, or added as outside if it was never seen entering,
        // so the watcher can decide from the list alone.
        for (int i = 0; i < enteredObjects.Count; ++i)
        {
            if (other.gameObject == enteredObjects[i].First)
            {
                enteredObjects[i].Second = false;
                alreadyContains = true;

                break;
            }
        }

        if (alreadyContains == false)
        {
            enteredObjects.Add(new Pair<GameObject, bool>(other.gameObject, false));
        }

        // For a tracked guard the close is always scheduled through the delayed coroutine. At a
        // toilet gate, a guard searching the restroom gets the restroom root and his toilet light
        // on; otherwise the light goes off and his crouch collider comes back.
        if (CurrentOpenSecurityGuard)	// player who has open the door
        {
            if (CurrentOpenSecurityGuard.IsAttackingState() == true)
            {
                // Attacking guard at a locked door: close after 2 seconds.
                if (isLocked)
                {
                    // 문이 점진적으로 닫혀서 처리 보류
                    StopCoroutine("CoroutineUpdateCollisionNew");
                    StartCoroutine("CoroutineUpdateCollisionNew", 2.0f);

                    if (IsToiletGate())
                    {
                        if(CurrentOpenSecurityGuard.IsInRestRootFind())
                        {
                            CurrentOpenSecurityGuard.SetRestRoomObject(transform.parent.parent.transform);
                            CurrentOpenSecurityGuard.ActiveToiletLight(true);
                        }
                        else
                        {
							CurrentOpenSecurityGuard.ActiveToiletLight(false);
                        }

                        if (!CurrentOpenSecurityGuard.IsInRestRootFind())
                        {
                            CurrentOpenSecurityGuard.CrouchAnimationCollide.enabled = true;
                        }
                    }

                    CurrentOpenSecurityGuard = null;
                } // 플레이어도 AI직원도 열고닫지 못하게 막아야 할 문인 경우
                else
                {
					if (IsToiletGate())
					{
						if (CurrentOpenSecurityGuard.IsInRestRootFind())
						{
							CurrentOpenSecurityGuard.SetRestRoomObject(transform.parent.parent.transform);
                            CurrentOpenSecurityGuard.ActiveToiletLight(true);
						}
						else
						{
                            CurrentOpenSecurityGuard.ActiveToiletLight(false);
						}

						if (!CurrentOpenSecurityGuard.IsInRestRootFind())
						{
							CurrentOpenSecurityGuard.CrouchAnimationCollide.enabled = true;
						}
					}

                    enteredObjects.Clear();
                    CurrentOpenSecurityGuard = null;
                }
            }
            else
            {
				if (IsToiletGate())
				{
					if (CurrentOpenSecurityGuard.IsInRestRootFind())
					{
						CurrentOpenSecurityGuard.SetRestRoomObject(transform.parent.parent.transform);
                        CurrentOpenSecurityGuard.ActiveToiletLight(true);
					}
					else
					{
                        CurrentOpenSecurityGuard.ActiveToiletLight(false);
					}

					if (!CurrentOpenSecurityGuard.IsInRestRootFind())
					{
						CurrentOpenSecurityGuard.CrouchAnimationCollide.enabled = true;
					}
				}

                CurrentOpenSecurityGuard = null;

                StopCoroutine("CoroutineUpdateCollisionNew");
                StartCoroutine("CoroutineUpdateCollisionNew", 2.0f);

                ClearDoorState();
            }

            CurrentOpenSecurityGuard = null;
            return;
        }
        else if(CurrentOpenSecurityGuard != null )
        {
            CurrentOpenSecurityGuard = null;
        }
        
        // Non-guard exits start the watcher if one is not already running.
        if (isUpdateCollision == false)
            StartCoroutine("CoroutineUpdateCollision");
    }
    
    /// <summary>
    /// Waits the given delay, then behaves like CoroutineUpdateCollision, except that a
    /// "DoorOpener" tagged entry mutes the close and any tracked guard is dropped at the end.
    /// </summary>
    IEnumerator CoroutineUpdateCollisionNew(float a_delayTime)
    {
        // #31591 : 혼자 죽은 문제 수정
        // Closing Door Delay Fix.
        yield return new WaitForSeconds(a_delayTime);

        isUpdateCollision = true;

        bool exitAll = false;
        do
        {
            // Checks once per frame and skips frames while an animation runs.
            yield return null;

            if (isBusy)
                continue;

            exitAll = true;

            for (int i = 0; i < enteredObjects.Count; ++i)
            {
                // Objects deactivated while inside never send an exit, so they are counted as
                // gone. Example: [(guard, false), (npc, true)] keeps waiting until the npc leaves
                // or deactivates.
                if (enteredObjects[i].Second == true)
                {
                    if (!enteredObjects[i].First.activeInHierarchy)
                        enteredObjects[i].Second = false;
                }

                if (enteredObjects[i].Second == true)
                    exitAll = false;
            }
        }
        while (exitAll == false);
        
        bool isClose = false;
        bool mute = false;

        // Closes only if an "Enemy" or "DoorOpener" tagged object was tracked. An empty list ends
        // the wait after one frame and leaves the door as it is.
        for (int i = 0; i < enteredObjects.Count; ++i)
        {               
            if (enteredObjects[i].First.CompareTag("Enemy"))
            {
                isClose = true;
            }
            else if(enteredObjects[i].First.CompareTag("DoorOpener"))	// wait non-player
            {
                isClose = true;
                mute = true;
            }
        }

        if (isClose)
        {
            CloseDoor(mute);
        }

        if(CurrentOpenSecurityGuard != null )
        {
            CurrentOpenSecurityGuard = null;
        }

        enteredObjects.Clear();
        isUpdateCollision = false;
    }

	/// <summary>
	/// The watcher without a delay: it waits until nothing tracked is inside, closes with sound if
	/// an "Enemy" or "DoorOpener" tagged object was among them, then clears tracking.
	/// </summary>
	IEnumerator CoroutineUpdateCollision()
    {
        isUpdateCollision = true;

        bool exitAll = false;
        do
        {
            yield return null;

            if (isBusy)
                continue;

            exitAll = true;

			for (int i = 0; i < enteredObjects.Count; ++i)
			{
				if (enteredObjects[i].Second == true)
				{
					if (!enteredObjects[i].First.activeInHierarchy)
						enteredObjects[i].Second = false;
				}

				if (enteredObjects[i].Second == true)
					exitAll = false;
			}
        }
        while (exitAll == false);
        
        bool isClose = false;
        bool mute = false;

        for (int i = 0; i < enteredObjects.Count; ++i)
        {               
            if (enteredObjects[i].First.CompareTag("Enemy"))
            {
                isClose = true;
            }
            else if(enteredObjects[i].First.CompareTag("DoorOpener"))	// wait non-player
            {
                isClose = true;
            }
        }

        if (isClose)
        {
            CloseDoor(mute);
        }

        enteredObjects.Clear();
        isUpdateCollision = false;
    }

    /// <summary>
    /// True only when the parent's name contains "toilet" and the parent carries an
    /// OcclusionPortal. IsToiletPartGate is its complement among "toilet" parents; outside them
    /// both are false.
    /// </summary>
    bool IsToiletGate()
	{
		// test for toilet part
		if (transform.parent != null && transform.parent.name.Contains("toilet"))
		{
			// 변기 쪽 문 부분은 Occlusion Portal이 없으니까 단순히 이것으로 체크 - test for toilet part gate
			if (transform.parent.GetComponent<OcclusionPortal>() != null)
			{
				return true;
			}
		}

        return false;
    }

    bool IsToiletPartGate()
    {
        // test for toilet part
        if (transform.parent != null && transform.parent.name.Contains("toilet"))
        {
            // 변기 쪽 문 부분은 Occlusion Portal이 없으니까 단순히 이것으로 체크 - test for toilet part gate
            if (transform.parent.GetComponent<OcclusionPortal>() != null)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks the enemy alert radius from substrings of the object name, checked in order so the
    /// first match wins, with 4 as the default. Example: "main_toilet_door_01_a" gives 3.5.
    /// </summary>
    float GetDistanceFromNoise(GameObject a_gameobject)
    {
        float DistanceFromNoise = 4.0f;

        if( a_gameobject.name.Contains("classroom_") == true )
        {
            DistanceFromNoise = 2.5f;
        }
        else if( a_gameobject.name.Contains("corridor_") == true )
        {
            DistanceFromNoise = 5.0f;
        }
        else if (a_gameobject.name.Contains("main_toilet_door_01") == true)
        {
            DistanceFromNoise = 3.5f;
        }
        else if (a_gameobject.name.Contains("main_toilet_door_02") == true)
        {
            DistanceFromNoise = 2.0f;
        }
        else if (a_gameobject.name.Contains("new_door_") == true)
        {
            DistanceFromNoise = 3.5f;
        }
        else if (a_gameobject.name.Contains("new_toilet_door") == true)
        {
            DistanceFromNoise = 2.0f;
        }

        return DistanceFromNoise;
    }

    /// <summary>
    /// Each of the two enemies on GameManager that stands within that radius of this door gets the
    /// player's current position as a search point. The radius comes from the parent's name, so the
    /// door needs a parent.
    /// </summary>
    void DoorAggro()
    {
        float Distance;
        float DistanceFromNoise;
        DistanceFromNoise = GetDistanceFromNoise(transform.parent.gameObject);

        if (GameManager.instance.dalSu.transform)
        {
			Vector3 enemyPos = GameManager.instance.dalSu.transform.position;
			Distance = Vector3.Distance(transform.position, enemyPos);

			if (Distance <= DistanceFromNoise)
			{
				GameManager.instance.dalSu.SetSearchingPoint(GameManager.instance.player.transform.position);
			}
        }

        if (GameManager.instance.bonGu.transform)
        {
			Vector3 enemyPos = GameManager.instance.bonGu.transform.position;
			Distance = Vector3.Distance(transform.position, enemyPos);

			if (Distance <= DistanceFromNoise)
			{
                GameManager.instance.bonGu.SetSearchingPoint(GameManager.instance.player.transform.position);
			}
        }
    }

    /// <summary>
    /// Restarts a single 4 second timer by name, so repeated calls push the reset back.
    /// </summary>
    void ClearDoorState()
    {
        StopCoroutine("CoClearDoorState");
        StartCoroutine("CoClearDoorState", 4.0f);
    }


    /// <summary>
    /// Drops the guard only if his state machine is patrolling, then clears busy and tracking and
    /// shows the touch targets only when unlocked.
    /// </summary>
    public void ClearCloseState()
    {
        if (CurrentOpenSecurityGuard)
        {
			if(CurrentOpenSecurityGuard.Fsm.currState == AISecureGuard.State.Patrol)
			{
				CurrentOpenSecurityGuard = null;
			}
        }
        
        if (isBusy)
        {
            isBusy = false;
        }

        if( enteredObjects.Count > 0 )
        {
            enteredObjects.Clear();
        }

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(!isLocked);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(!isLocked);
        }
    }

    /// <summary>
    /// Like ClearCloseState, but the guard reference is always dropped.
    /// </summary>
    public void SceurityGuardVisibleSet()
    {
        if (CurrentOpenSecurityGuard)
        {
			CurrentOpenSecurityGuard = null;
        }
        
        if (isBusy)
        {
            isBusy = false;
        }

        if( enteredObjects.Count > 0 )
        {
            enteredObjects.Clear();
        }

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(!isLocked);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(!isLocked);
        }
    }

    IEnumerator CoClearDoorState(float a_DelayTime)
    {
        yield return new WaitForSeconds(a_DelayTime);

        ClearCloseState();
    }

    /// <summary>
    /// Player interaction: ignored while locked, busy or used by a guard. It toggles the door,
    /// alerting nearby enemies first and then updating the aggro spawn point by a per-difficulty
    /// factor, read with a one-based difficulty as at the guard wait.
    /// </summary>
    public void OnTouched()
    {
        if (isLocked || isBusy) return;
        if (CurrentOpenSecurityGuard) return;

        if (!isOpened)
        {    
            DoorAggro();
            OpenDoor(GameManager.instance.player.gameObject, false);
            GameManager.instance.womanHead.OnPlayerOpenTheDoor(this);
            GameManager.instance.UpdateAggroSpawnPoint(Constants.securityGuardDoorAggroPntFactor[(int)Global.playerInfo.difficulty - 1]);
        }
        else
        {
            DoorAggro();
            CloseDoor(false);
            GameManager.instance.UpdateAggroSpawnPoint(Constants.securityGuardDoorAggroPntFactor[(int)Global.playerInfo.difficulty - 1]);
        }
    }

    /// <summary>
    /// Touch targets are hidden only when idle; a running animation sets them from the lock state
    /// when it ends. The changed-state check stops recursion: when A and B link to each other, A
    /// locks B, and B's call back finds A already locked.
    /// </summary>
    public void OnLock()
    {
        bool oldState = isLocked;

        isLocked = true;

        if (!isBusy)
        {
            if (doorTouchLeft != null)
            {
                doorTouchLeft.SetActive(false);
            }

            if (doorTouchRight != null)
            {
                doorTouchRight.SetActive(false);
            }
        }

        if (doorBlocker != null)
        {
            doorBlocker.SetActive(true);
        }

        if (oldState != isLocked && linkedDoors != null)
        {
            for (int i = 0; i < linkedDoors.Length; ++i)
            {
                if (linkedDoors[i] != null)
                {
                    linkedDoors[i].OnLock();
                }
            }
        }
    }

    /// <summary>
    /// The unlock counterpart follows the same rules, hiding the blocker and showing the touch
    /// targets.
    /// </summary>
    public void OnUnlock()
    {
        bool oldState = isLocked;

        isLocked = false;

        if (!isBusy)
        {
            if (doorTouchLeft != null)
            {
                doorTouchLeft.SetActive(true);
            }

            if (doorTouchRight != null)
            {
                doorTouchRight.SetActive(true);
            }
        }

        if (doorBlocker != null)
        {
            doorBlocker.SetActive(false);
        }

        if (oldState != isLocked && linkedDoors != null)
        {
            for (int i = 0; i < linkedDoors.Length; ++i)
            {
                if (linkedDoors[i])
                {
                    linkedDoors[i].OnUnlock();
                }
            }
        }
    }
    
    // Open Door!!
    public void OpenDoorForcedNew(GameObject opener, bool mute, float a_DelayTime)
	{
        // The door is flagged open and busy at once, so other callers treat it as open during the
        // wait. The side rule: a TwoSide door with an opener at (0,0,-2) and forward (0,0,1) gets
        // a dot of -2, so openedDir is false; with no opener it is true.
        if (isOpened == true)
            return;

		isBusy = true;
		isOpened = true;
        
        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive( false );
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive( false );
        }

        // 문여는 방향 확정
        switch (openDirection)
        {
            case OpenDirection.TwoSide:
            openedDir = (opener != null) ? Vector3.Dot(transform.forward, opener.transform.position - transform.position) > 0.0f : true;
            break;

            case OpenDirection.Forward:
            openedDir = true;
            break;

            case OpenDirection.Reversed:
            openedDir = false;
            break;
        }

        // Only one delayed open is pending at a time; a new call cancels the previous one through
        // its handle.
        if (openDoorNewRoutine != null) StopCoroutine(openDoorNewRoutine);
        openDoorNewRoutine = StartCoroutine(CoroutineOpenDoorNew(openedDir, mute, a_DelayTime));
    }


    IEnumerator CoroutineOpenDoorNew(bool a_OpenDir, bool a_mute, float a_DelayTime)
    {
        // The guard paused for this door: others entering or leaving the trigger while he waits overwrite the tracked one.
        SecurityGuardBehaviour guard = CurrentOpenSecurityGuard;

        // #31591 : 혼자 죽은 문제 수정
        // Closing Door Delay Fix.
        yield return new WaitForSeconds(a_DelayTime);

        // If no guard was tracked when the wait began, no sound or animation follows.
        CurrentOpenSecurityGuard = guard;
        if (CurrentOpenSecurityGuard != null)
        {
            if (a_mute == false && string.IsNullOrEmpty(openSound) == false)
            {
                string path = "door_" + GetInstanceID().ToString();

                Global.soundManager.Stop(path, true);
                Global.soundManager.PlayAudioSFX(openSound, path, transform.position + (Vector3.up * 1.0f));
            }

            // 컷신 도어 Callback 위치 변경 해결 위해 애니매이션이 끝나도록 변경
            StartCoroutine("CoroutineOpenDoor", a_OpenDir);
        }
    }


	/// <summary>
	/// Same steps as OpenDoor; it stops a pending close, plays the sound and picks the side before
	/// animating.
	/// </summary>
	public void OpenDoorForced(GameObject opener, bool mute)
	{
        if (isOpened == true)
            return;

        StopCoroutine("CoroutineCloseDoor");

		isBusy = true;
		isOpened = true;

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(false);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(false);
        }

        if (mute == false && string.IsNullOrEmpty(openSound) == false)
        {
            string path = "door_" + GetInstanceID().ToString();

            Global.soundManager.Stop(path, true);
            Global.soundManager.PlayAudioSFX(openSound, path, transform.position + (Vector3.up * 1.0f));
        }

        switch (openDirection)
        {
            case OpenDirection.TwoSide:
                openedDir = (opener != null) ? Vector3.Dot(transform.forward, opener.transform.position - transform.position) > 0.0f : true;
                break;

            case OpenDirection.Forward:
                openedDir = true;
                break;

            case OpenDirection.Reversed:
                openedDir = false;
                break;
        }

        // 컷신 도어 Callback 위치 변경 해결 위해 애니매이션이 끝나도록 변경
        StartCoroutine("CoroutineOpenDoor", openedDir);
    }

    /// <summary>
    /// No already-open check: running animations are stopped and the swing restarts from the
    /// current pose toward the opposite side. For TwoSide the opener-side result is inverted;
    /// Forward and Reversed are swapped.
    /// </summary>
    public void OpenDoorForcedReverse(GameObject opener, bool mute)
	{
        StopCoroutine("CoroutineCloseDoor");
        StopCoroutine("CoroutineOpenDoor");

        isBusy = true;
        isOpened = true;

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(false);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(false);
        }

        if (mute == false && string.IsNullOrEmpty(openSound) == false)
        {
            string path = "door_" + GetInstanceID().ToString();

            Global.soundManager.Stop(path, true);
            Global.soundManager.PlayAudioSFX(openSound, path, transform.position + (Vector3.up * 1.0f));
        }

        switch (openDirection)
        {
            case OpenDirection.TwoSide:
            openedDir = (opener != null) ? Vector3.Dot(transform.forward, opener.transform.position - transform.position) > 0.0f : true;
            openedDir = !openedDir;
            break;

            case OpenDirection.Forward:
            openedDir = false;
            break;

            case OpenDirection.Reversed:
            openedDir = true;
            break;
        }

        // 컷신 도어 Callback 위치 변경 해결 위해 애니매이션이 끝나도록 변경
        StartCoroutine("CoroutineOpenDoor", openedDir);
    }

	/// <summary>
	/// Like OpenDoorForcedReverse, but the side follows the normal rule.
	/// </summary>
	public void OpenDoorForcedIgnoreOpened(GameObject opener, bool mute)
	{
		StopCoroutine("CoroutineCloseDoor");
		StopCoroutine("CoroutineOpenDoor");

		isBusy = true;
		isOpened = true;

		if (doorTouchLeft != null)
		{
			doorTouchLeft.SetActive(false);
		}

		if (doorTouchRight != null)
		{
			doorTouchRight.SetActive(false);
		}

		if (mute == false && string.IsNullOrEmpty(openSound) == false)
		{
			string path = "door_" + GetInstanceID().ToString();

			Global.soundManager.Stop(path, true);
			Global.soundManager.PlayAudioSFX(openSound, path, transform.position + (Vector3.up * 1.0f));
		}

		switch (openDirection)
		{
			case OpenDirection.TwoSide:
			openedDir = (opener != null) ? Vector3.Dot(transform.forward, opener.transform.position - transform.position) > 0.0f : true;
			break;

			case OpenDirection.Forward:
			openedDir = true;
			break;

			case OpenDirection.Reversed:
			openedDir = false;
			break;
		}

        // 컷신 도어 Callback 위치 변경 해결 위해 애니매이션이 끝나도록 변경
		StartCoroutine("CoroutineOpenDoor", openedDir);
    }

    /// <summary>
    /// The sound path is keyed by this component's instance ID, so stopping it cuts off only this
    /// door's previous open or close sound.
    /// </summary>
    public void OpenDoor(GameObject opener, bool mute)
    {
        if (isOpened == true)
            return;
        
        StopCoroutine("CoroutineCloseDoor");

        isBusy = true;
        isOpened = true;

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(false);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(false);
        }

        if (mute == false && string.IsNullOrEmpty(openSound) == false)
        {
            string path = "door_" + GetInstanceID().ToString();
            
            Global.soundManager.Stop(path, true);
            Global.soundManager.PlayAudioSFX(openSound, path, transform.position + (Vector3.up * 1.0f));
        }

        switch (openDirection)
        {
            case OpenDirection.TwoSide:
                openedDir = (opener != null) ? Vector3.Dot(transform.forward, opener.transform.position - transform.position) > 0.0f : true;
                break;

            case OpenDirection.Forward:
                openedDir = true;
                break;

            case OpenDirection.Reversed:
                openedDir = false;
                break;
        }

        StartCoroutine("CoroutineOpenDoor", openedDir);
    }

    /// <summary>
    /// Starts one frame after the call. In a cutscene the leaf colliders are off during the motion
    /// and come back on afterwards.
    /// </summary>
    IEnumerator CoroutineOpenDoor(bool openDir)
    {
        yield return null;

        if (doorBlocker != null)
        {
            doorBlocker.SetActive(isLocked);
        }

        if (occlusionPortal != null)
        {
            occlusionPortal.open = true;
        }

        // #7986 / #7987 / 컷신 시 문 충돌로 인한 진행 불가 수정
        bool ignoreCollision = GameManager.instance.isCinemaState;

        if (ignoreCollision)
        {
            if (doorLeft != null)
            {
                Collider[] leftDoorColliders = doorLeft.GetComponents<Collider>();

                for (int i = 0; i < leftDoorColliders.Length; ++i)
                {
                    leftDoorColliders[i].enabled = false;
                }
            }

            if (doorRight != null)
            {
                Collider[] rightDoorColliders = doorRight.GetComponents<Collider>();

                for (int i = 0; i < rightDoorColliders.Length; ++i)
                {
                    rightDoorColliders[i].enabled = false;
                }
            }
        }
        // ~ #7986 / #7987
        
        // We don't call this in the case of a ForcedOpenDoor, as it is called on
        // player input via TRG_OpenDoor.
        if (openEvent != null)
        {
            openEvent.Trigger();
        }

		bool IsActiveSecureGuard = false;

        switch (type)
        {
            case Type.PushPull:
            {
                // 개별 하나씩 문 회전
                Quaternion fromDoorLeft = (doorLeft != null) ? doorLeft.localRotation : Quaternion.identity;
                // The open offset is applied on top of the closed rotation. Example: closed
                // (0,90,0), offset (0,90,0) and openDir false give Euler(0,-90,0) * Euler(0,90,0),
                // the identity rotation.
                Quaternion destDoorLeft = Quaternion.Euler(openedDoorParamLeft * (openDir ? 1.0f : -1.0f)) * Quaternion.Euler(closedDoorParamLeft);

                Quaternion fromDoorRight = (doorRight != null) ? doorRight.localRotation : Quaternion.identity;
                Quaternion destDoorRight = Quaternion.Euler(openedDoorParamRight * (openDir ? 1.0f : -1.0f)) * Quaternion.Euler(closedDoorParamRight);
                float t = 0.0f;

                // > 회전
                do
                {
                    // 스페셜 문들의 경우 한프레임 느리게 회전하는 증상이 발생하여 아래의 변수에
                    // Time.fixedDeltaTime  -> Time.deltaTime으로 수정
                    t += Time.deltaTime;
                    // The lerp starts from the current pose, so an interrupted swing continues
                    // smoothly. The ratio is clamped at 1, and with openTime 0 the first frame
                    // gives t/0 as infinity, clamped to 1, so the door snaps open.
                    float ratio = Mathf.Min(t / openTime, 1.0f);

                    if (doorLeft != null)
                    {
                        doorLeft.localRotation = Quaternion.Lerp(fromDoorLeft, destDoorLeft, ratio);
                    }

                    if (doorRight != null)
                    {
                        doorRight.localRotation = Quaternion.Lerp(fromDoorRight, destDoorRight, ratio);
                    }

                    yield return null;
                } while (t < openTime);
            }
            break;

            case Type.Sliding:
            {
                Vector3 fromDoorLeft = (doorLeft != null) ? doorLeft.localPosition : Vector3.zero;
                // Sliding leaves ignore openDir and always move by the same offset.
                Vector3 destDoorLeft = closedDoorParamLeft + openedDoorParamLeft;

                Vector3 fromDoorRight = (doorRight != null) ? doorRight.localPosition : Vector3.zero;
                Vector3 destDoorRight = closedDoorParamRight + openedDoorParamRight;
                float t = 0.0f;

                // 개별 하나씩 문 이동
                do
                {
                    // 스페셜 문들의 경우 한프레임 느리게 회전하는 증상이 발생하여 아래의 변수에
                    // Time.fixedDeltaTime  -> Time.deltaTime으로 수정
                    t += Time.deltaTime;
                    float ratio = Mathf.Min(t / openTime, 1.0f);

                    if (doorLeft != null)
                    {
                        doorLeft.localPosition = Vector3.Lerp(fromDoorLeft, destDoorLeft, ratio);
                    }

                    if (doorRight != null)
                    {
                        doorRight.localPosition = Vector3.Lerp(fromDoorRight, destDoorRight, ratio);
                    }

                    yield return null;
                } while (t < openTime);
            }
            break;
        }

        // The guard is read after the animation, so he is resumed only if still tracked at that
        // point.
        if (CurrentOpenSecurityGuard)
        {
            IsActiveSecureGuard = true;
        }

        // #7986 / #7987 / 컷신 시 문 충돌로 인한 진행 불가 수정
        if (ignoreCollision)
        {
            if (doorLeft != null)
            {
                Collider[] leftDoorColliders = doorLeft.GetComponents<Collider>();

                for (int i = 0; i < leftDoorColliders.Length; ++i)
                {
                    leftDoorColliders[i].enabled = true;
                }
            }

            if (doorRight != null)
            {
                Collider[] rightDoorColliders = doorRight.GetComponents<Collider>();

                for (int i = 0; i < rightDoorColliders.Length; ++i)
                {
                    rightDoorColliders[i].enabled = true;
                }
            }
        }
        // ~ #7986 / #7987
       
        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(!isLocked);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(!isLocked);
        }

        // Busy clears before the guard resumes, so his next trigger or touch sees an idle door.
        isBusy = false;

		if (IsActiveSecureGuard && CurrentOpenSecurityGuard)
		{
            CurrentOpenSecurityGuard.PlayForceIdle(false);
            CurrentOpenSecurityGuard.Resume();
        }

    }

    /// <summary>
    /// The open animation is stopped, so the close lerps from wherever the leaves are.
    /// </summary>
    public void CloseDoor(bool mute)
    {
        if (isOpened == false)
            return;

        StopCoroutine("CoroutineOpenDoor");

        isBusy = true;
        isOpened = false;

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(false);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(false);
        }

        if (mute == false && string.IsNullOrEmpty(closeSound) == false)
        {
            string path = "door_" + GetInstanceID().ToString();

            Global.soundManager.Stop(path, true);
            Global.soundManager.PlayAudioSFX( closeSound, path, transform.position + (Vector3.up * 1.0f) );
        }
        
        StartCoroutine("CoroutineCloseDoor");
    }

    /// <summary>
    /// Mirrors CoroutineOpenDoor toward the stored closed pose, using closeTime; the portal stays
    /// open until the leaves finish moving.
    /// </summary>
    IEnumerator CoroutineCloseDoor()
    {
        yield return null;

        if (doorBlocker != null)
        {
            doorBlocker.SetActive(isLocked);
        }

        // #7986 / #7987 / 컷신 시 문 충돌로 인한 진행 불가 수정
        bool ignoreCollision = GameManager.instance.isCinemaState;

        if (ignoreCollision)
        {
            if (doorLeft != null)
            {
                Collider[] leftDoorColliders = doorLeft.GetComponents<Collider>();

                for (int i = 0; i < leftDoorColliders.Length; ++i)
                {
                    leftDoorColliders[i].enabled = false;
                }
            }

            if (doorRight != null)
            {
                Collider[] rightDoorColliders = doorRight.GetComponents<Collider>();

                for (int i = 0; i < rightDoorColliders.Length; ++i)
                {
                    rightDoorColliders[i].enabled = false;
                }
            }
        }
        // ~ #7986 / #7987

        if (closeEvent != null)
        {
            closeEvent.Trigger();
        }

        switch (type)
        {
            case Type.PushPull:
            {
                Quaternion fromDoorLeft = (doorLeft != null) ? doorLeft.localRotation : Quaternion.identity;
                Quaternion destDoorLeft = Quaternion.Euler(closedDoorParamLeft);

                Quaternion fromDoorRight = (doorRight != null) ? doorRight.localRotation : Quaternion.identity;
                Quaternion destDoorRight = Quaternion.Euler(closedDoorParamRight);
                float t = 0.0f;

                do
                {
                    // 스페셜 문들의 경우 한프레임 느리게 회전하는 증상이 발생하여 아래의 변수에
                    // Time.fixedDeltaTime  -> Time.deltaTime으로 수정
                    t += Time.deltaTime;
                    float ratio = Mathf.Min(t / closeTime, 1.0f);

                    if (doorLeft != null)
                    {
                        doorLeft.localRotation = Quaternion.Lerp(fromDoorLeft, destDoorLeft, ratio);
                    }
                       
                    if (doorRight != null)
                    {
                        doorRight.localRotation = Quaternion.Lerp(fromDoorRight, destDoorRight, ratio);
                    }

                    yield return null;
                } while (t < closeTime);
            }
            break;

            case Type.Sliding:
            {
                Vector3 fromDoorLeft = (doorLeft != null) ? doorLeft.localPosition : Vector3.zero;
                Vector3 destDoorLeft = closedDoorParamLeft;

                Vector3 fromDoorRight = (doorRight != null) ? doorRight.localPosition : Vector3.zero;
                Vector3 destDoorRight = closedDoorParamRight;
                float t = 0.0f;

                do
                {
                    // 스페셜 문들의 경우 한프레임 느리게 회전하는 증상이 발생하여 아래의 변수에
                    // Time.fixedDeltaTime  -> Time.deltaTime으로 수정
                    t += Time.deltaTime;
                    float ratio = Mathf.Min(t / closeTime, 1.0f);

                    if (doorLeft != null)
                    {
                        doorLeft.localPosition = Vector3.Lerp(fromDoorLeft, destDoorLeft, ratio);
                    }

                    if (doorRight != null)
                    {
                        doorRight.localPosition = Vector3.Lerp(fromDoorRight, destDoorRight, ratio);
                    }

                    yield return null;
                } while (t < closeTime);
            }
            break;
        }

        // #7986 / #7987 / 컷신 시 문 충돌로 인한 진행 불가 수정
        if (ignoreCollision)
        {
            if (doorLeft != null)
            {
                Collider[] leftDoorColliders = doorLeft.GetComponents<Collider>();

                for (int i = 0; i < leftDoorColliders.Length; ++i)
                {
                    leftDoorColliders[i].enabled = true;
                }
            }

            if (doorRight != null)
            {
                Collider[] rightDoorColliders = doorRight.GetComponents<Collider>();

                for (int i = 0; i < rightDoorColliders.Length; ++i)
                {
                    rightDoorColliders[i].enabled = true;
                }
            }
        }
        // ~ #7986 / #7987

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(!isLocked);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(!isLocked);
        }

        isBusy = false;

        // Disable the occlusion portal once the door has finished closing.
        if (occlusionPortal)
        {
            occlusionPortal.open = false;
        }
    }

    /// <summary>
    /// StopAllCoroutines also ends any watcher, guard timer or delayed open on this component. Leaf
    /// colliders are always re-enabled, because a stopped cutscene animation may have left them
    /// off.
    /// </summary>
    public void ForcedOpenDoor(bool openDir)
    {
        StopAllCoroutines();

        isOpened = true;
        isBusy = false;
        openedDir = openDir;

        enteredObjects.Clear();

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(!isLocked);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(!isLocked);
        }

        if (doorBlocker != null)
        {
            doorBlocker.SetActive(isLocked);
        }

        if (occlusionPortal != null)
        {
            occlusionPortal.open = true;
        }
         
        if (doorLeft != null)
        {
            Collider[] leftDoorColliders = doorLeft.GetComponents<Collider>();

            for (int i = 0; i < leftDoorColliders.Length; ++i)
            {
                leftDoorColliders[i].enabled = true;
            }
        }

        if (doorRight != null)
        {
            Collider[] rightDoorColliders = doorRight.GetComponents<Collider>();

            for (int i = 0; i < rightDoorColliders.Length; ++i)
            {
                rightDoorColliders[i].enabled = true;
            }
        }

        switch (type)
        {
            case Type.PushPull:
            {
                if (doorLeft != null)
                {
                    doorLeft.localRotation = Quaternion.Euler(openedDoorParamLeft * (openDir ? 1.0f : -1.0f)) * Quaternion.Euler(closedDoorParamLeft);
                }

                if (doorRight != null)
                {
                    doorRight.localRotation = Quaternion.Euler(openedDoorParamRight * (openDir ? 1.0f : -1.0f)) * Quaternion.Euler(closedDoorParamRight);
                }
            }
            break;

            case Type.Sliding:
            {
                if (doorLeft != null)
                {
                    doorLeft.localPosition = closedDoorParamLeft + openedDoorParamLeft;
                }

                if (doorRight != null)
                {
                    doorRight.localPosition = closedDoorParamRight + openedDoorParamRight;
                }
            }
            break;
        }
    }

    /// <summary>
    /// Instant close with the same reset steps; the occlusion portal is left as it is.
    /// </summary>
    public void ForcedCloseDoor()
    {
        StopAllCoroutines();

        isOpened = false;
        isBusy = false;

        enteredObjects.Clear();

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(!isLocked);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(!isLocked);
        }

        if (doorBlocker != null)
        {
            doorBlocker.SetActive(isLocked);
        }

        if (doorLeft != null)
        {
            Collider[] leftDoorColliders = doorLeft.GetComponents<Collider>();

            for (int i = 0; i < leftDoorColliders.Length; ++i)
            {
                leftDoorColliders[i].enabled = true;
            }
        }

        if (doorRight != null)
        {
            Collider[] rightDoorColliders = doorRight.GetComponents<Collider>();

            for (int i = 0; i < rightDoorColliders.Length; ++i)
            {
                rightDoorColliders[i].enabled = true;
            }
        }

        switch (type)
        {
            case Type.PushPull:
            {
                if (doorLeft != null)
                {
                    doorLeft.localEulerAngles = closedDoorParamLeft;
                }

                if (doorRight != null)
                {
                    doorRight.localEulerAngles = closedDoorParamRight;
                }
            }
            break;

            case Type.Sliding:
            {
                if (doorLeft != null)
                {
                    doorLeft.localPosition = closedDoorParamLeft;
                }

                if (doorRight != null)
                {
                    doorRight.localPosition = closedDoorParamRight;
                }
            }
            break;
        }
    }

    /// <summary>
    /// Sets only isOpened and openedDir and starts the reverse swing, with no sound, busy flag or
    /// touch target change.
    /// </summary>
    public void TRG_OpenReverseDoor(EventTriggerMessage message)
    {
        isOpened = true;
        openedDir = false;
        StartCoroutine("CoroutineOpenDoor", false);
    }

    /// <summary>
    /// For TwoSide the message flag is inverted, while TRG_ForcedOpenDoor uses it directly. The
    /// sound plays whenever one is set.
    /// </summary>
    public void TRG_OpenDoor(EventTriggerMessage message)
    {
        if (isOpened == true)
            return;

        StopCoroutine("CoroutineCloseDoor");

        isBusy = true;
        isOpened = true;

        if (doorTouchLeft != null)
        {
            doorTouchLeft.SetActive(false);
        }

        if (doorTouchRight != null)
        {
            doorTouchRight.SetActive(false);
        }

        if (string.IsNullOrEmpty(openSound) == false)
        {
            string path = "door_" + GetInstanceID().ToString();

            Global.soundManager.Stop(path, true);
            Global.soundManager.PlayAudioSFX(openSound, path, transform.position + (Vector3.up * 1.0f));
        }

        switch (openDirection)
        {
            case OpenDirection.TwoSide:
            openedDir = !message.boolParam;
            break;

            case OpenDirection.Forward:
            openedDir = true;
            break;

            case OpenDirection.Reversed:
            openedDir = false;
            break;
        }

        StartCoroutine("CoroutineOpenDoor", openedDir);
    }

    /// <summary>
    /// Runs only the animation; the open and busy flags and the touch targets are left untouched.
    /// </summary>
    public void RestRoomOpenDoor(bool a_OpenDir)
    {
        StartCoroutine("CoroutineOpenDoor",a_OpenDir);
    }

    public void TRG_CloseDoor(EventTriggerMessage message)
    {
        CloseDoor(false);
    }

    public void TRG_ForcedOpenDoor(EventTriggerMessage message)
    {
        switch (openDirection)
        {
            case DoorBehaviour.OpenDirection.TwoSide:
            openedDir = message.boolParam;
            break;

            case DoorBehaviour.OpenDirection.Forward:
            openedDir = true;
            break;

            case DoorBehaviour.OpenDirection.Reversed:
            openedDir = false;
            break;
        }

        ForcedOpenDoor(openedDir);
    }

    public void TRG_ForcedCloseDoor(EventTriggerMessage message)
    {
        ForcedCloseDoor();
    }

    public void TRG_IsOpened(EventTriggerMessage message)
    {
        // Reports the open state back through the message result.
        message.result = isOpened ? EventTriggerMessage.ResultOK : EventTriggerMessage.ResultError; 
    }

	void Save(LevelInfoArgs args)
    {
		// Three one-byte flags in the order isOpened, isLocked, openedDir; Load must read them in
		// the same order.
		int saveSize = sizeof(bool) * 3;

		args.data = new byte[saveSize];

		int index = 0;

        Buffer.BlockCopy(BitConverter.GetBytes(isOpened), 0, args.data, index, sizeof(bool));
        index += sizeof(bool);

        Buffer.BlockCopy(BitConverter.GetBytes(isLocked), 0, args.data, index, sizeof(bool));
        index += sizeof(bool);

        Buffer.BlockCopy(BitConverter.GetBytes(openedDir), 0, args.data, index, sizeof(bool));
        index += sizeof(bool);

		args.proceed = true;
    }

    /// <summary>
    /// After the flags are read the door snaps to the stored state, and the forced methods set the
    /// blocker and touch targets from the restored lock. Linked doors are not updated.
    /// </summary>
    void Load(LevelInfoArgs args)
    {
		int index = 0;

        isOpened = BitConverter.ToBoolean(args.data, index);
        index += sizeof(bool);

        isLocked = BitConverter.ToBoolean(args.data, index);
        index += sizeof(bool);

        openedDir = BitConverter.ToBoolean(args.data, index);
        index += sizeof(bool);

        if (isOpened)
        {
            ForcedOpenDoor(openedDir);
        }
        else
        {
            ForcedCloseDoor();
        }

		args.proceed = true;
    }
}
