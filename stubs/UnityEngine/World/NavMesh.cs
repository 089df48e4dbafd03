/* Stand-in for UnityEngine.AI (engine): NavMesh, NavMeshAgent, NavMeshPath, NavMeshHit, NavMeshObstacle and their enums.
 * The walkable world is open and flat: every point is on the mesh (area 0, Walkable), SamplePosition answers the point itself
 * when its mask takes area 0 (and nothing otherwise), and CalculatePath a straight two-corner path. A NavMeshAgent walks straight toward its destination at its speed each
 * frame (in the frame's LateUpdate phase, after scripts' Update and coroutines, as Unity's AI update), facing its move direction when updateRotation is set, and stops at
 * its stoppingDistance; reaching the destination itself ends its path (hasPath false). */
using System.Collections.Generic;

namespace UnityEngine.AI
{
	/// <summary>
	/// Much of this stub returns fixed answers where Unity computes them. Agents never have a
	/// pending or stale path and never sit on off-mesh links. They also ignore acceleration,
	/// angularSpeed, autoBraking and avoidance, so velocity jumps straight to speed and facing
	/// snaps to the move direction.
	/// </summary>
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
	public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
	public enum NavMeshObstacleShape { Capsule = 0, Box = 1 }
	public enum OffMeshLinkType { LinkTypeManual = 0, LinkTypeDropDown = 1, LinkTypeJumpAcross = 2 }

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public int mask { get; set; }
		public bool hit { get; set; }
	}

	public struct NavMeshQueryFilter
	{
		public int areaMask { get; set; }
		public int agentTypeID { get; set; }
	}

	public struct OffMeshLinkData
	{
		public bool valid => false;
		public bool activated => false;
		public OffMeshLinkType linkType => OffMeshLinkType.LinkTypeManual;
		public Vector3 startPos => Vector3.zero;
		public Vector3 endPos => Vector3.zero;
	}

	public sealed class NavMeshPath
	{
		internal Vector3[] m_Corners = new Vector3[0];
		public NavMeshPath() { }
		public Vector3[] corners => (Vector3[])m_Corners.Clone();
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
		public void ClearCorners() { m_Corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
		public int GetCornersNonAlloc(Vector3[] results)
		{
			int n = Mathf.Min(results.Length, m_Corners.Length);
			for (int i = 0; i < n; i++) results[i] = m_Corners[i];
			return n;
		}
		internal void SetStraight(Vector3 from, Vector3 to) { m_Corners = new[] { from, to }; status = NavMeshPathStatus.PathComplete; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		static readonly string[] s_Areas = { "Walkable", "Not Walkable", "Jump" };
		static readonly float[] s_Costs = new float[32];
		public static float avoidancePredictionTime = 2f;
		public static int pathfindingIterationsPerFrame = 100;

		static NavMesh() { for (int i = 0; i < s_Costs.Length; i++) s_Costs[i] = 1f; }

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// All of the mesh is the Walkable area (0): a mask without it finds nothing.
			if ((areaMask & 1) == 0) { hit = new NavMeshHit { position = Vector3.positiveInfinity, distance = float.PositiveInfinity }; return false; }
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = 1, hit = true };
			return true;
		}
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, NavMeshQueryFilter filter)
		{ return SamplePosition(sourcePosition, out hit, maxDistance, filter.areaMask); }

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			if (path == null) return false;
			path.SetStraight(sourcePosition, targetPosition);
			return true;
		}
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, NavMeshQueryFilter filter, NavMeshPath path)
		{ return CalculatePath(sourcePosition, targetPosition, filter.areaMask, path); }

		/* No walls: a ray over the mesh never meets an edge. */
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition, normal = Vector3.zero, distance = Vector3.Distance(sourcePosition, targetPosition), mask = 1, hit = false };
			return false;
		}
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.zero, distance = float.PositiveInfinity, hit = false };
			return false;
		}

		public static int GetAreaFromName(string areaName)
		{
			int i = System.Array.IndexOf(s_Areas, areaName);
			if (i >= 0) return i;
			if (string.IsNullOrEmpty(areaName)) return -1;
			// Names not in the table get an index from the string's hash, unlike Unity, which
			// returns -1 for an area name it does not know.
			return 3 + (int)((uint)areaName.GetHashCode() % 29u);	// a stable user area index 3..31
		}
		public static float GetAreaCost(int areaIndex) { return areaIndex >= 0 && areaIndex < 32 ? s_Costs[areaIndex] : 1f; }
		public static void SetAreaCost(int areaIndex, float cost) { if (areaIndex >= 0 && areaIndex < 32) s_Costs[areaIndex] = cost; }
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 m_Destination, m_NextPosition, m_Velocity;
		bool m_HasPath, m_HasSim, m_HasDestination;

		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public bool autoBraking { get; set; } = true;
		public bool autoRepath { get; set; } = true;
		public bool autoTraverseOffMeshLink { get; set; } = true;
		public bool isStopped { get; set; }
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public bool updateUpAxis { get; set; } = true;
		public float baseOffset { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int areaMask { get; set; } = NavMesh.AllAreas;
		public int agentTypeID { get; set; }
		public int avoidancePriority { get; set; } = 50;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

		bool Live => this != null && isActiveAndEnabled;
		Vector3 SimPosition => updatePosition || !m_HasSim ? transform.position : m_NextPosition;

		/// <summary>
		/// True whenever the agent is active and enabled, while Unity also needs the agent to be
		/// placed on a baked mesh.
		/// </summary>
		public bool isOnNavMesh => Live;
		public bool isOnOffMeshLink => false;
		public bool isPathStale => false;
		public bool pathPending => false;
		public bool hasPath => m_HasPath && Live;
		public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
		public OffMeshLinkData currentOffMeshLinkData => default(OffMeshLinkData);
		public OffMeshLinkData nextOffMeshLinkData => default(OffMeshLinkData);

		public Vector3 destination
		{
			get { return m_HasDestination ? m_Destination : SimPosition; }
			set { SetDestination(value); }
		}
		public Vector3 pathEndPosition => destination;
		public Vector3 steeringTarget => destination;
		public float remainingDistance => m_HasPath ? Vector3.Distance(SimPosition, m_Destination) : 0f;
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 desiredVelocity => hasPath && !isStopped && remainingDistance > stoppingDistance ? (m_Destination - SimPosition).normalized * speed : Vector3.zero;
		public Vector3 nextPosition
		{
			get { return SimPosition; }
			set { m_NextPosition = value; m_HasSim = true; if (updatePosition) transform.position = value; }
		}

		public NavMeshPath path
		{
			get
			{
				var p = new NavMeshPath();
				if (m_HasPath) p.SetStraight(SimPosition, m_Destination);
				return p;
			}
			set
			{
				Vector3[] c = value != null ? value.m_Corners : null;
				if (c != null && c.Length > 0) SetDestination(c[c.Length - 1]); else ResetPath();
			}
		}

		public bool SetDestination(Vector3 target)
		{
			if (!Live) return false;
			m_Destination = target;
			m_HasPath = m_HasDestination = true;
			return true;
		}
		public bool SetPath(NavMeshPath path) { this.path = path; return m_HasPath; }
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) { return NavMesh.CalculatePath(SimPosition, targetPosition, areaMask, path); }
		public void ResetPath() { m_HasPath = false; m_Velocity = Vector3.zero; }
		public void Stop() { isStopped = true; m_Velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { isStopped = false; }
		public bool Warp(Vector3 newPosition)
		{
			m_NextPosition = newPosition; m_HasSim = true;
			transform.position = newPosition;
			m_HasPath = false; m_Velocity = Vector3.zero;
			return true;
		}
		public void Move(Vector3 offset) { nextPosition = SimPosition + offset; }
		public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit)
		{
			// Always reports no hit at the agent's current position, while Unity samples along the
			// path up to maxDistance.
			hit = new NavMeshHit { position = SimPosition, normal = Vector3.up, mask = 1, hit = false, distance = remainingDistance };
			return false;
		}
		public bool Raycast(Vector3 targetPosition, out NavMeshHit hit) { return NavMesh.Raycast(SimPosition, targetPosition, out hit, areaMask); }
		public bool FindClosestEdge(out NavMeshHit hit) { return NavMesh.FindClosestEdge(SimPosition, out hit, areaMask); }
		public void CompleteOffMeshLink() { }
		public void ActivateCurrentOffMeshLink(bool activated) { }
		public float GetAreaCost(int areaIndex) { return NavMesh.GetAreaCost(areaIndex); }
		/// <summary>
		/// The cost is dropped, and GetAreaCost reads the global table instead, while Unity keeps a
		/// cost per agent.
		/// </summary>
		public void SetAreaCost(int areaIndex, float areaCost) { }

		// a disabled agent leaves the mesh and loses its path; enabling it again starts fresh
		void OnDisable() { m_HasPath = false; isStopped = false; m_Velocity = Vector3.zero; m_HasSim = false; }
		void LateUpdate() { Tick(Time.deltaTime); }

		/* One frame of walking: straight toward the destination at speed, stopping at stoppingDistance. */
		internal void Tick(float dt)
		{
			if (!Live) return;
			Vector3 pos = SimPosition;
			if (!m_HasPath || isStopped || dt <= 0f)
			{
				if (!m_HasPath || isStopped) m_Velocity = Vector3.zero;
				return;
			}
			Vector3 diff = m_Destination - pos;
			float dist = diff.magnitude;
			Vector3 dir = dist > 1e-6f ? diff / dist : Vector3.zero;
			float step = speed * dt;
			float stopAt = Mathf.Max(stoppingDistance, 0f);
			if (dist <= stopAt || dist <= 1e-4f)
			{
				m_Velocity = Vector3.zero;
				if (dist <= 1e-4f) m_HasPath = false;
				return;
			}
			bool arrives = step >= dist;
			Vector3 next = arrives ? m_Destination : pos + dir * step;
			m_Velocity = dir * speed;
			m_NextPosition = next; m_HasSim = true;
			if (updatePosition) transform.position = next;
			if (updateRotation)
			{
				Vector3 flat = new Vector3(dir.x, 0f, dir.z);
				if (flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
			}
			if (arrives) { m_HasPath = false; m_Velocity = Vector3.zero; }
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public bool carving { get; set; }
		public bool carveOnlyStationary { get; set; } = true;
		public float carvingMoveThreshold { get; set; } = 0.1f;
		public float carvingTimeToStationary { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Box;
		public Vector3 velocity { get; set; }
	}
}
