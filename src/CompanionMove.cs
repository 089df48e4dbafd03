/*
 * Moves a companion along a fixed list of waypoints with a per-frame state machine. It holds at
 * each waypoint until the player catches up, and reacts once the last one is reached. Update
 * dispatches on the current state: NONE starts the first leg, MOVING watches the nav agent's
 * remaining distance, WAITING compares navmesh path lengths with the player's, ARRIVAL waits for
 * the player to come close, and FINISH does nothing. m_WayPoint is consumed from the front as legs
 * start, while m_WayPointOrigin keeps the full list so ContinueCompanionMove can rebuild the
 * remaining route. Assigning eMoveState starts or stops the arrival reaction coroutine.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class CompanionMove : Companion
{
    /// <summary>
    /// Radius in world units used both to decide the player has reached the companion and to end
    /// the arrival state; e.g. a player 1.9 units away counts, one 2.1 away does not.
    /// </summary>
    const float MAX_DISTANCE_FOR_MOVE_NEXT = 2.0f;

    enum MoveState
    {
        MS_NONE,
        MS_MOVING,
        MS_WAITING,
        MS_ARRIVAL,
        MS_FINISH
    };

    /// <summary>
    /// Target of the leg in progress. It has already been removed from m_WayPoint, so
    /// ContinueMoveTarget re-issues this position rather than the list head.
    /// </summary>
    Vector3 mMoveTargetPosition;
    MoveState m_eMoveState;
    List<Vector3> m_WayPoint;
    List<Vector3> m_WayPointOrigin;


    private MoveState eMoveState
    {
        get
        {
            return m_eMoveState;
        }
        set
        {
            // Side effects run only on a real change: MovePause is cleared, entering ARRIVAL
            // starts the reaction coroutine and entering FINISH stops it, so assigning the same
            // state twice never starts a second coroutine.
            if (m_eMoveState != value)
            {
                MovePause = false;
                switch (value)
                {
                    case MoveState.MS_ARRIVAL:
                        StartCoroutine("CoArrivalReaction");
                        break;
                    case MoveState.MS_FINISH:
                        StopCoroutine("CoArrivalReaction");
                        break;
                }
            }

            m_eMoveState = value;
        }
    }

    public override void Init(NS_Companion.CompanionData kData, bool bPause)
    {
        base.Init(kData, bPause);

        // Two separate copies: m_WayPoint shrinks as legs are taken, while m_WayPointOrigin stays
        // whole for ContinueCompanionMove.
        m_WayPoint = new List<Vector3>(kData.m_Waypoints);
        m_WayPointOrigin = new List<Vector3>(kData.m_Waypoints);

        if (CompanionActor == null || NavAgent == null)
        {
            Utils.WDLogger.LogWarning("Not Found Require Component");
            // Only this component is removed, not the game object, and Init still returns
            // normally.
            Destroy(this);
        }
    }

    void MoveNextTarget()
    {
        if (m_WayPoint.Count > 0)
        {
            mMoveTargetPosition = m_WayPoint[0];
            CompanionActor.Move(mMoveTargetPosition, m_kData.m_MoveSpeed);
            // The head is removed only after Move is issued; with an empty list nothing happens,
            // so in NONE this simply retries every frame.
            m_WayPoint.RemoveAt(0);
            eMoveState = MoveState.MS_MOVING;
        }
    }

    void ContinueMoveTarget()
    {
        if (m_WayPoint.Count > 0)
        {
            CompanionActor.Move(mMoveTargetPosition, m_kData.m_MoveSpeed);
            eMoveState = MoveState.MS_MOVING;
        }
    }

    protected override void Update()
    {
        base.Update();

        switch (m_eMoveState)
        {
            case MoveState.MS_NONE: MoveNextTarget(); break;
            case MoveState.MS_MOVING: UpdateMovingState(); break;
            case MoveState.MS_WAITING: UpdateWaitingState(); break;
            case MoveState.MS_ARRIVAL: UpdateArrivalState(); break;
            case MoveState.MS_FINISH: UpdateFinishState(); break;
        }
    }
    #region ROTATION

    /// <summary>
    /// Rebuilds the route from wayPointIndex of the original list and starts its first leg at once;
    /// e.g. with 5 points and index 2 the route becomes points 2, 3 and 4. An index at or past the
    /// count leaves everything unchanged.
    /// </summary>
    public override void ContinueCompanionMove(int wayPointIndex)
    {
        if (m_WayPointOrigin.Count > wayPointIndex)
        {
            m_WayPoint.Clear();
            for (int i = wayPointIndex; i < m_WayPointOrigin.Count; i++)
            {
                m_WayPoint.Add(m_WayPointOrigin[i]);
            }
            MoveNextTarget();
        }
    }
    #endregion

    void UpdateMovingState()
    {
        // By operator precedence this reads: agent disabled, or within stopping distance, or
        // (within five times stopping distance and the player need not be waited for). With
        // stopping distance 0.5, a leg can end at 2.5 remaining only if NeedWaitPlayer is false.
        if (NavAgent.enabled == false || NavAgent.remainingDistance <= NavAgent.stoppingDistance ||
            NavAgent.remainingDistance <= (NavAgent.stoppingDistance * 5) && NeedWaitPlayer() == false)
        {
            if (m_WayPoint.Count > 0)
            {
                // Intermediate waypoints lead to WAITING; after the last one the companion goes to
                // ARRIVAL.
                eMoveState = MoveState.MS_WAITING;
            }
            else
            {
                eMoveState = MoveState.MS_ARRIVAL;
            }
        }
        else
        {
            OnActorMove();
        }
    }

    void UpdateWaitingState()
    {
        if (NeedWaitPlayer())
        {
            LookPlayer();
        }
        else
        {
            // Within 0.3 units the leg counts as complete and the next waypoint is taken;
            // otherwise a leg that was ended early is resumed toward the same target.
            if (Vector3.Distance(transform.position, mMoveTargetPosition) < 0.3f)
            {
                MoveNextTarget();
            }
            else
            {
                ContinueMoveTarget();
            }
        }
    }

    bool IsPassedWayPoint(Vector3 kPlayerPos, Vector3 vtWayPoint)
    {
        // The 1-unit height check stops a player on another level from counting as close, even
        // when near in the horizontal plane.
        if (Mathf.Abs(kPlayerPos.y - vtWayPoint.y) > 1.0f)
        {
            return false;
        }

        if ((kPlayerPos - vtWayPoint).magnitude > MAX_DISTANCE_FOR_MOVE_NEXT)
        {
            return false;
        }

        return true;
    }
    float GetPathLength(UnityEngine.AI.NavMeshPath path)
    {
        // E.g. corners (0,0,0), (3,0,0), (3,0,4) sum to 3 + 4 = 7.
        float fLength = 0.0f;

        // 경로가 없거나 경로포인트가 2개 미만이면 (이동할 필요 없으니 0 리턴, 길찾을 수 없으니 0 리턴)
        if (path.status != UnityEngine.AI.NavMeshPathStatus.PathInvalid && path.corners.Length > 1)
        {
            // 경로의 전체 길이를 fLength 에 계산
            for (int i = 1; i < path.corners.Length; ++i)
            {
                fLength += Vector3.Distance(path.corners[i - 1], path.corners[i]);
            }
        }

        return fLength;
    }
    /// <summary>
    /// Returns true while the companion should hold for the player. Waiting ends if the player is
    /// near the companion, or if the player's navmesh path to the final waypoint is more than 0.1
    /// shorter than the companion's. If either path fails, or no waypoints remain, the result
    /// depends only on proximity.
    /// </summary>
    bool NeedWaitPlayer()
    {
        Vector3 kPlayerPos = GameManager.instance.player.transform.position;
        bool bWaitMove = true;

        // 플레이어가 컴패니언 가까이 왔으면 기다리지 않는다
        if (IsPassedWayPoint(kPlayerPos, transform.position))
        {
            // 플레이어가 WayPoint 를 지났다고 판단
            bWaitMove = false;
        }

        // 지나치지 않았으면 경로를 체크
        if (bWaitMove && m_WayPoint.Count > 0)
        {
            NavMeshPath kCompanionPath = new NavMeshPath();
            // The last remaining entry is the end of the whole route, not the next waypoint.
            int iCurrWayPoint = m_WayPoint.Count - 1;

            // 컴패니언의 현재 위치에서 마지막 WayPoint까지 경로 계산
            if (NavMesh.CalculatePath(transform.position, m_WayPoint[iCurrWayPoint], NavAgent.areaMask, kCompanionPath))
            {
                // 경로길이 계산
                float fCompanionDist = GetPathLength(kCompanionPath);

                // 경로에 저장된 경로포인트 초기화
                kCompanionPath.ClearCorners();

                // Player 위치에서 마지막 WayPoint 까지의 경로 계산
                if (NavMesh.CalculatePath(kPlayerPos, m_WayPoint[iCurrWayPoint], NavAgent.areaMask, kCompanionPath))
                {
                    // 경로길이 계산
                    float fPlayerDist = GetPathLength(kCompanionPath);

                    // E.g. companion 12.0 and player 11.5 give 0.5 > 0.1, so the companion moves
                    // on; 12.0 against 11.95 keeps it waiting.
                    float fDelta = fCompanionDist - fPlayerDist;
                    if (fDelta > 0.1f)
                    {
                        bWaitMove = false;
                    }
                }
            }
        }

        return bWaitMove;
    }


    void UpdateArrivalState()
    {
        float fDistance = (GameManager.instance.player.transform.position - transform.position).magnitude;

        // 플레이어가 가까이 다가오면
        if (fDistance < MAX_DISTANCE_FOR_MOVE_NEXT)
        {
            eMoveState = MoveState.MS_FINISH;
        }
        else
        {
            LookPlayer();
        }
    }

    void UpdateFinishState()
    {
    }

    // 1초마다 도착 후 경과시간에 맞는 도착반응을 체크한다
    IEnumerator CoArrivalReaction()
    {
        // Elapsed time counts from entering ARRIVAL; the loop has no exit of its own and ends only
        // when StopCoroutine runs on FINISH or the component stops running coroutines.
        float fArrivalTime = Time.time;
        bool bActiveReaction = true;

        while (bActiveReaction)
        {
            float fElapseTime = Time.time - fArrivalTime;

            ArrivalReaction(fElapseTime);

            yield return new WaitForSeconds(1.0f);
        }
    }

    void ArrivalReaction(float fTime)
    {
        // 남은 도착 반응 시간을 체크
        NS_Companion.ReactionData kReaction =
            m_Reactions.Find(x => ((x.m_ConditionType == NS_Companion.ReactionConditionType.RC_ARRIVAL) && (x.m_fElapseTime < fTime)));

        if (kReaction != null)
        {
            // The reaction is removed only if ActiveReaction succeeds, so a failed one is tried
            // again on the next one-second tick; at most one reaction fires per tick.
            if (ActiveReaction(kReaction))
            {
                m_Reactions.Remove(kReaction);
            }
        }
    }

    // Waypoint 저장/불러오기
    // 반응이용을 했을때 남은 Waypoint 숫자 구하기
    public override int GetRemainWaypoint()
    {
        if (m_WayPoint == null)
        {
            return 0;
        }

        return m_WayPoint.Count;
    }

    // 로딩했을때 저장된 남은 Waypoint 갯수 설정하기
    public override void SetRemainWaypoint(int iCnt)
    {
        // Keeps at most iCnt + 1 entries, dropping from the front; e.g. 6 points and iCnt 2 leave
        // the last 3. A negative count clears the list.
        while (m_WayPoint.Count > Mathf.Max(0, iCnt + 1))
        {
            m_WayPoint.RemoveAt(0);
        }

        if (m_WayPoint.Count > 0 && NavAgent.enabled)
        {
            // Only the agent destination is set here; the move state is left unchanged.
            NavAgent.SetDestination(m_WayPoint[0]);
        }
    }
}
