/* Stand-in for UnityEngine.Physics (engine): ray, sphere and line casts and overlap queries answered against the
 * world-space bounds (AABB) of the enabled colliders of active objects, nearest hit first, honouring the layer mask
 * (collider's GameObject layer) and triggers (QueryTriggerInteraction / queriesHitTriggers). A cast ignores colliders
 * its origin starts inside, as Unity does. Also RaycastHit, QueryTriggerInteraction, ForceMode, CollisionFlags,
 * Collision, ContactPoint, ControllerColliderHit and PhysicMaterial. Nothing is simulated. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every query enumerates the enabled colliders of active objects and filters them by layer
	/// mask and trigger setting. It then tests each collider's world bounds: casts use a slab test
	/// on bounds grown by the radius, and overlaps use closest-point distance or box intersection.
	/// </summary>
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
	public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }

	public struct RaycastHit
	{
		internal Collider m_Collider;
		Vector3 m_Point, m_Normal;
		float m_Distance;

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Vector3 barycentricCoordinate { get; set; }
		/// <summary>
		/// triangleIndex is always -1 and textureCoord and lightmapCoord are always zero, even for
		/// a MeshCollider hit, where Unity reports the struck triangle and its coordinates.
		/// </summary>
		public int triangleIndex => -1;
		public Vector2 textureCoord => Vector2.zero;
		public Vector2 lightmapCoord => Vector2.zero;
		public Collider collider => m_Collider;
		public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
		public Transform transform
		{
			get
			{
				if (m_Collider == null) return null;
				Rigidbody body = m_Collider.attachedRigidbody;
				return body != null ? body.transform : m_Collider.transform;
			}
		}
		public GameObject gameObject => m_Collider != null ? m_Collider.gameObject : null;

		internal RaycastHit(Collider c, Vector3 p, Vector3 n, float d) { m_Collider = c; m_Point = p; m_Normal = n; m_Distance = d; barycentricCoordinate = Vector3.zero; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
		public float separation { get; internal set; }
	}

	/* Delivered by the host (a test or the example acting as the engine): built with the other object's collider. */
	public class Collision
	{
		public Collision() { contacts = new ContactPoint[0]; }
		public Collision(Collider other, Vector3 relativeVelocity = default(Vector3)) : this()
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
			// The single contact is placed at the other collider's bounds centre with an upward
			// normal, whatever the real geometry; Unity fills contacts from the actual touching
			// points and surface normals.
			if (other != null)
				contacts = new[] { new ContactPoint { point = other.bounds.center, normal = Vector3.up, otherCollider = other } };
		}
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
		public Transform transform => rigidbody != null ? rigidbody.transform : (collider != null ? collider.transform : null);
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Vector3 relativeVelocity { get; internal set; }
		public Vector3 impulse { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public int contactCount => contacts.Length;
		public ContactPoint GetContact(int index) { return contacts[index]; }
	}

	/* Sent to OnControllerColliderHit by the host; built with the controller and the collider it touched. */
	public class ControllerColliderHit
	{
		public ControllerColliderHit() { }
		public ControllerColliderHit(CharacterController controller, Collider collider, Vector3 point, Vector3 normal, Vector3 moveDirection, float moveLength)
		{
			this.controller = controller; this.collider = collider; this.point = point; this.normal = normal;
			this.moveDirection = moveDirection; this.moveLength = moveLength;
		}
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static bool queriesHitTriggers = true;
		public static bool queriesHitBackfaces;
		public static bool autoSimulation = true, autoSyncTransforms = true;
		public static float sleepThreshold = 0.005f, bounceThreshold = 2f, defaultContactOffset = 0.01f;
		public static int defaultSolverIterations = 6, defaultSolverVelocityIterations = 1;
		static readonly HashSet<long> s_IgnoredLayers = new HashSet<long>();
		static readonly List<KeyValuePair<Collider, Collider>> s_IgnoredPairs = new List<KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			queriesHitTriggers = true;
			s_IgnoredLayers.Clear();
			s_IgnoredPairs.Clear();
		}

		// ---- the query core ----

		internal static IEnumerable<Collider> ActiveColliders()
		{
			foreach (GameObject go in World.AllGameObjects)
			{
				if (go == null || !go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c != null && c.enabled)
						yield return c;
			}
		}

		static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q)
		{
			if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
			if (c.isTrigger)
			{
				if (q == QueryTriggerInteraction.Ignore) return false;
				if (q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers) return false;
			}
			return true;
		}

		/* Slab test of a ray (normalized dir) against a box; enter distance and the face normal. False when the ray
		 * misses, the box is behind, or the origin is inside. */
		internal static bool RayBox(Vector3 o, Vector3 d, Bounds b, float maxDistance, out float t, out Vector3 normal)
		{
			t = 0f; normal = Vector3.zero;
			Vector3 min = b.min, max = b.max;
			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i], lo = min[i], hi = max[i];
				if (Mathf.Abs(di) < 1e-8f)
				{
					if (oi < lo || oi > hi) return false;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tEnter) { tEnter = t1; axis = i; }
				if (t2 < tExit) tExit = t2;
				if (tEnter > tExit) return false;
			}
			if (axis < 0 || tEnter < 0f || tEnter > maxDistance) return false;
			t = tEnter;
			Vector3 n = Vector3.zero;
			// Because only the bounding box is tested, a ray striking a sphere or capsule collider
			// reports a point on its box face and an axis-aligned normal, where Unity reports the
			// collider's own surface point and normal.
			n[axis] = d[axis] > 0f ? -1f : 1f;	// the face entered faces against the ray
			normal = n;
			return true;
		}

		static Bounds Expand(Bounds b, float radius)
		{
			// Growing the box on all sides gives a square-cornered shape, so a sphere cast passing
			// near a box's corner or edge reports a hit that Unity's rounded sweep would miss.
			if (radius > 0f) b.Expand(radius * 2f);
			return b;
		}

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
		{
			var hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-12f) return hits;
			Vector3 d = direction.normalized;
			if (float.IsNaN(maxDistance) || maxDistance < 0f) return hits;
			foreach (Collider c in ActiveColliders())
			{
				if (!Accepts(c, layerMask, q)) continue;
				float t; Vector3 n;
				if (!RayBox(origin, d, Expand(c.bounds, radius), maxDistance, out t, out n)) continue;
				hits.Add(new RaycastHit(c, origin + d * t - n * radius, n, t));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		static bool First(List<RaycastHit> hits, out RaycastHit hit)
		{
			hit = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		static int Fill(List<RaycastHit> hits, RaycastHit[] results)
		{
			if (results == null) return 0;
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = hits[i];
			return n;
		}

		// ---- Raycast ----

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction).Count > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return First(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction), out hitInfo); }
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction); }

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction).ToArray(); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction); }

		public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Fill(Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction), results); }
		public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Fill(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction), results); }

		// ---- Linecast ----

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ RaycastHit h; return Linecast(start, end, out h, layerMask, queryTriggerInteraction); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ Vector3 d = end - start; return Raycast(start, d, out hitInfo, d.magnitude, layerMask, queryTriggerInteraction); }

		// ---- SphereCast: the ray against bounds grown by the radius ----

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return First(Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction), out hitInfo); }
		public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction).Count > 0; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return First(Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction), out hitInfo); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction).ToArray(); }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, queryTriggerInteraction); }
		public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Fill(Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction), results); }

		// ---- overlaps ----

		static List<Collider> Overlap(Vector3 position, float radius, int layerMask, QueryTriggerInteraction q)
		{
			var list = new List<Collider>();
			float r2 = radius * radius;
			foreach (Collider c in ActiveColliders())
				if (Accepts(c, layerMask, q) && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= r2)
					list.Add(c);
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Overlap(position, radius, layerMask, queryTriggerInteraction).ToArray(); }
		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<Collider> list = Overlap(position, radius, layerMask, queryTriggerInteraction);
			int n = results == null ? 0 : Math.Min(list.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = list[i];
			return n;
		}
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return Overlap(position, radius, layerMask, queryTriggerInteraction).Count > 0; }
		/// <summary>
		/// orientation is ignored and the query box is always axis-aligned, whereas Unity rotates
		/// the box by it; CheckBox inherits this.
		/// </summary>
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			var box = new Bounds(center, halfExtents * 2f);
			var list = new List<Collider>();
			foreach (Collider c in ActiveColliders())
				if (Accepts(c, layerMask, queryTriggerInteraction) && c.bounds.Intersects(box)) list.Add(c);
			return list.ToArray();
		}
		public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{ return OverlapBox(center, halfExtents, orientation, layerMask, queryTriggerInteraction).Length > 0; }

		// ---- collision filtering is kept as values (nothing collides in the stand-in) ----

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			s_IgnoredPairs.RemoveAll(p => (p.Key == collider1 && p.Value == collider2) || (p.Key == collider2 && p.Value == collider1));
			if (ignore) s_IgnoredPairs.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
		}
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			long key = Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2);
			if (ignore) s_IgnoredLayers.Add(key); else s_IgnoredLayers.Remove(key);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{ return s_IgnoredLayers.Contains(Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2)); }
		public static void SyncTransforms() { }
		public static void Simulate(float step) { }
	}
}
