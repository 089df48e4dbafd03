/*
 * A companion that follows the player, but only while the player stands inside one of its
 * configured triangular areas. Update stores the player's position as the target whenever it lies
 * in an area, and faces the player when nearly still. It then fires trigger reactions during a
 * timed move wait or otherwise steps movement, and finally pushes itself out of the player's way.
 * ChasePlayer, invoked every half second, issues the actual move with a walk or run speed and
 * clears the push flag.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

// 추격모드 컴패니언 스크립트
// 컴패니언은 플레이어를 찾아 움직이며 허용된 지역에 한해 플레이어에게 접근한다
public class CompanionChase : Companion
{
    private const float PATH_RESUME_DISTANCE = 1.0f;
    private const float RUN_DISTANCE_MIN = 1.7f;
    private const float RUN_DISTANCE_MAX = 3.0f;

    private bool m_bReady = false;
    /// <summary>
    /// Last player position seen inside an area; it is kept after the player leaves, so the
    /// companion heads to where the player left.
    /// </summary>
    private Vector3 m_MoveTarget;      // 타겟 위치
    private bool isMoveWait = false;

    /// <summary>
    /// SmoothDamp state for push movement, reset to zero whenever a new push point is chosen.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private float movetime = 0.2f;

    /// <summary>
    /// Triangle from three configured points; edges run 0 to 1 to 2 to 0, and the plane uses the
    /// same vertex order.
    /// </summary>
    private class ChaseableTriangle
    {
        private Plane kPlane;
        private Vector3[] vtPos = new Vector3[3];
        private Vector3[] vtEdge = new Vector3[3];

        public ChaseableTriangle()
        {
        }

        public ChaseableTriangle(NS_Companion.ChaseableArea kArea)
        {
            vtPos[0] = kArea.vtTryPoint0;
            vtPos[1] = kArea.vtTryPoint1;
            vtPos[2] = kArea.vtTryPoint2;

            vtEdge[0] = vtPos[1] - vtPos[0];
            vtEdge[1] = vtPos[2] - vtPos[1];
            vtEdge[2] = vtPos[0] - vtPos[2];

            kPlane = new Plane(vtPos[0], vtPos[1], vtPos[2]);
        }

        public bool IsMovablePosition(Vector3 vtTarget)
        {
            // Casts down from 1 unit above the target; a hit closer than 1.5 accepts a surface
            // from 1 unit above to 0.5 below it, e.g. a surface 0.4 below gives 1.4 and passes,
            // 0.6 below gives 1.6 and fails.
            Ray kRay = new Ray(vtTarget + Vector3.up, Vector3.down);

            float fEnter;
            if (kPlane.Raycast(kRay, out fEnter) && (fEnter < 1.5f))
            {
                Vector3 vtHitPoint = kRay.GetPoint(fEnter);

                // The hit must lie on the inner side of all three edges relative to the plane
                // normal, with points exactly on an edge counted inside. Because the normal comes
                // from the same vertex order, the test works for either winding.
                if ((Vector3.Dot(Vector3.Cross(vtEdge[0], vtHitPoint - vtPos[0]), kPlane.normal) >= 0) &&
                    (Vector3.Dot(Vector3.Cross(vtEdge[1], vtHitPoint - vtPos[1]), kPlane.normal) >= 0) &&
                    (Vector3.Dot(Vector3.Cross(vtEdge[2], vtHitPoint - vtPos[2]), kPlane.normal) >= 0))
                {
                    return true;
                }
            }

            return false;
        }
    }

    private List<ChaseableTriangle> m_ChaseableArea = new List<ChaseableTriangle>();

    public override void Init(NS_Companion.CompanionData kData, bool bPause)
    {
        base.Init(kData, bPause);

        foreach (NS_Companion.ChaseableArea kArea in kData.m_ChaseableArea)
        {
            m_ChaseableArea.Add(new ChaseableTriangle(kArea));
        }

        // Starts in walk mode, so the first run needs a distance beyond RUN_DISTANCE_MAX.
        mStarRunDistance = RUN_DISTANCE_MAX;
        // Moves are issued first after 0.1 s and then every 0.5 s, not every frame.
        InvokeRepeating("ChasePlayer", 0.1f, 0.5f);
    }

    /// <summary>
    /// Sets both isMoveWait and MovePause; after openTime seconds StopMoveWait clears isMoveWait
    /// only.
    /// </summary>
    public void StartMoveWait(float openTime)
    {
        isMoveWait = true;
        MovePause = true;

        Invoke("StopMoveWait", openTime);
    }

    private void StopMoveWait()
    {
        isMoveWait = false;
    }

    protected override void Update()
    {
        base.Update();

        Vector3 vtPlayerPos = GameManager.instance.player.transform.position;

        // m_bReady is never reset here, so once the player has been seen in an area ChasePlayer
        // keeps heading for the stored target.
        if (IsMovableArea(vtPlayerPos))
        {
            m_bReady = true;
            m_MoveTarget = vtPlayerPos;
        }

        if (NavAgent.velocity.magnitude < 0.1f)
        {
            // 가만히 있을때는 플레이어를 바라보도록..
            LookPlayer();
        }

        if (isMoveWait)
        {
            // During a move wait, trigger reactions are checked at the companion's own position
            // instead of moving.
            TriggerReaction(this.transform.position);
        }
        else
        {
            OnActorMove();
        }

        UpdatePush();

        if (mPushMove)
        {
            // Eases toward the sampled point over about movetime seconds and continues each frame
            // until ChasePlayer clears mPushMove.
            this.gameObject.transform.position = Vector3.SmoothDamp(this.gameObject.transform.position, mPushMovePosition, ref velocity, movetime);
        }
    }

    private void ChasePlayer()
    {
        // 추격대상 감지 준비가 안되어 있거나 이동가능한 상태가 아니면 아무일도 하지 않는다
        if (m_bReady && IsMovableAniState() && !MovePause)
        {
            float fDistance = (m_MoveTarget - transform.position).magnitude;

            CompanionActor.Move(m_MoveTarget, MoveSpeed(fDistance));
            mPushMove = false;
        
            // BlockMove is released only once the target is more than 1 unit away.
            if (fDistance > PATH_RESUME_DISTANCE)
            {
                BlockMove = false;
            }
        }
    }

    #region Slow/Run WalkMotion
    float mStarRunDistance = RUN_DISTANCE_MAX;

    /// <summary>
    /// Hysteresis between walking and running. Past the current threshold it returns speed 2 and
    /// lowers the threshold to 1.7; otherwise it returns 0 and raises it back to 3. E.g. distance
    /// 3.5 runs, 2.5 still runs, 1.5 returns 0, and then 2.5 returns 0.
    /// </summary>
    float MoveSpeed(float fDistance)
    {
        float fSpeed = 0;

        if (fDistance > mStarRunDistance)
        {
            mStarRunDistance = RUN_DISTANCE_MIN;
            fSpeed = 2.0f;
        }
        else
        {
            mStarRunDistance = RUN_DISTANCE_MAX;
        }

        return fSpeed;
    }
    #endregion


    bool IsMovableArea(Vector3 vtPos)
    {
        // With no areas configured the player is never chaseable.
        for (int i = 0; i < m_ChaseableArea.Count; i++)
        {
            if (m_ChaseableArea[i].IsMovablePosition(vtPos))
            {
                return true;
            }
        }

        return false;
    }
	#region Push

	CharacterController m_kPlayerController = null;
	CharacterController m_kCompanionController = null;
	private CharacterController PlayerController
	{
		get
		{
			// Fetched on first use and cached in the field.
			if (null == m_kPlayerController)
			{
				m_kPlayerController = GameManager.instance.player.GetComponent<CharacterController>();
			}
			return m_kPlayerController;
		}
	}

	private CharacterController CompanionController
	{
		get
		{
			if (null == m_kCompanionController)
			{
				m_kCompanionController = GetComponent<CharacterController>();
			}
			return m_kCompanionController;
		}
	}

	private Vector3 mPushMovePosition;
	private bool mPushMove = false;

	private void UpdatePush()
	{
		Vector3 kPlayerToWolf = CompanionController.transform.position - PlayerController.transform.position;
		// Minimum gap is both capsule radii plus 24%; e.g. radii 0.3 and 0.4 give 0.868.
		float fMinDistance = (PlayerController.radius + CompanionController.radius) * 1.24f;

		if (kPlayerToWolf.magnitude < fMinDistance)
		{
			// Pushes by the overlap, but at least Time.deltaTime, directly away from the player;
			// e.g. an overlap of 0.2 moves the companion 0.2 away.
			float fMagnitude = Mathf.Max(fMinDistance - kPlayerToWolf.magnitude, Time.deltaTime);
			Vector3 kVelocity = kPlayerToWolf.normalized * fMagnitude;
			NavMeshHit kNavMeshHitInfo;
			// The pushed point is snapped to the navmesh within the push distance; if no point is
			// found, nothing changes this frame.
			if (NavMesh.SamplePosition(transform.position + kVelocity, out kNavMeshHitInfo, fMagnitude, (int)UnityEngine.AI.NavMesh.AllAreas))
			{
				velocity = Vector3.zero;
                mPushMovePosition = kNavMeshHitInfo.position;
				mPushMove = true;
			}
		}
	}
	#endregion
}

namespace NS_Companion
{
    [System.Serializable]
    public class ChaseableArea
    {
        public Vector3 vtTryPoint0;
        public Vector3 vtTryPoint1;
        public Vector3 vtTryPoint2;

        /// <summary>
        /// Compares the three points in order with Vector3.Equals, which is exact, not
        /// tolerance-based.
        /// </summary>
        public bool Equals(ChaseableArea kArea)
        {
            if (!vtTryPoint0.Equals(kArea.vtTryPoint0))
            {
                return false;
            }

            if (!vtTryPoint1.Equals(kArea.vtTryPoint1))
            {
                return false;
            }

            if (!vtTryPoint2.Equals(kArea.vtTryPoint2))
            {
                return false;
            }

            return true;
        }
    }
}
