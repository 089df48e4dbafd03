/* Stand-in for UnityEngine.Collider and its kinds (BoxCollider, SphereCollider, CapsuleCollider, MeshCollider,
 * CharacterController) and Rigidbody (engine). A collider's world bounds come from its local shape put through the
 * transform (position, rotation, scale) - what Physics queries test against. CharacterController.Move moves the
 * transform by the motion and reports being grounded; Rigidbody keeps its values (forces change velocity, MovePosition
 * and MoveRotation move the transform) and simulates nothing. */
using System;

namespace UnityEngine
{
	/// <summary>
	/// Every collider kind is reduced to a box. Raycast and ClosestPoint test the world bounds of
	/// that box and not the shape itself, so a sphere or capsule answers like the box around it,
	/// while Unity tests the real shape.
	/// </summary>
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get; set; }
		public float contactOffset { get; set; } = 0.01f;
		public PhysicMaterial sharedMaterial { get; set; }
		/// <summary>
		/// Returns the shared material itself, creating and storing a new one if there is none;
		/// Unity's material getter instead hands each collider its own copy of the shared material.
		/// </summary>
		public PhysicMaterial material { get { return sharedMaterial ?? (sharedMaterial = new PhysicMaterial()); } set { sharedMaterial = value; } }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		/* The shape in the transform's local space, as a box (center, size). */
		internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);

		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox;
				Transform t = transform;
				Vector3 c = local.center, e = local.extents;
				Bounds world = new Bounds(t.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z);
					world.Encapsulate(t.TransformPoint(corner));
				}
				return world;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float t; Vector3 n;
			Vector3 d = ray.direction.normalized;
			if (!enabled || !Physics.RayBox(ray.origin, d, bounds, maxDistance, out t, out n)) return false;
			hitInfo = new RaycastHit(this, ray.origin + d * t, n, t);
			return true;
		}

		internal static float MaxAbs(Vector3 v) { return Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z))); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox => new Bounds(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds LocalBox => new Bounds(center, Vector3.one * (radius * 2f));
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;	// 0 = X, 1 = Y, 2 = Z
		internal override Bounds LocalBox
		{
			get
			{
				Vector3 s = Vector3.one * (radius * 2f);
				s[Mathf.Clamp(direction, 0, 2)] = Mathf.Max(height, radius * 2f);
				return new Bounds(center, s);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
		public bool inflateMesh { get; set; }
		public float skinWidth { get; set; } = 0.01f;
		internal override Bounds LocalBox => sharedMesh != null && sharedMesh.bounds.size != Vector3.zero ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public float skinWidth { get; set; } = 0.08f;
		public float minMoveDistance { get; set; } = 0.001f;
		public bool detectCollisions { get; set; } = true;
		public bool enableOverlapRecovery { get; set; } = true;
		public Vector3 velocity { get; private set; }
		/// <summary>
		/// Always true in this stub, unlike Unity, which reports whether the last Move touched the
		/// ground.
		/// </summary>
		public bool isGrounded => true;
		public CollisionFlags collisionFlags { get; private set; } = CollisionFlags.Below;

		internal override Bounds LocalBox => new Bounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));

		/* Moves the transform by the motion (no collision resolution); grounded. A disabled controller does not move. */
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			collisionFlags = CollisionFlags.Below;
			return collisionFlags;
		}

		/* Moves by speed (units per second, y ignored as Unity does) times deltaTime; gravity keeps it grounded. */
		public bool SimpleMove(Vector3 speed)
		{
			// Only the horizontal part moves and no gravity is applied, unlike Unity's SimpleMove,
			// which adds gravity.
			Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public bool detectCollisions { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 centerOfMass { get; set; }
		public Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);
		public Vector3 inertiaTensor { get; set; } = Vector3.one;
		public float maxAngularVelocity { get; set; } = 7f;
		public float maxDepenetrationVelocity { get; set; } = 1e10f;
		public float sleepThreshold { get; set; } = 0.005f;
		public int solverIterations { get; set; } = 6;
		bool m_Sleeping;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		/// <summary>
		/// Sets the transform at once, while Unity applies the move during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
		public bool IsSleeping() { return m_Sleeping; }

		Vector3 Change(Vector3 v, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Impulse: return v / m;
				case ForceMode.VelocityChange: return v;
				case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
				default: return v / m * Time.fixedDeltaTime;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) { velocity += Change(force, mode); m_Sleeping = false; } }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity, where a force off the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 diff = transform.position - explosionPosition;
			float dist = diff.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = dist > 0f ? diff / dist : Vector3.up;
			AddForce((dir + Vector3.up * upwardsModifier).normalized * explosionForce * scale, mode);
		}
		/// <summary>
		/// Angular velocity is ignored here, while Unity adds the spin's contribution at the point.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }
		public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return velocity; }
		public void ResetCenterOfMass() { centerOfMass = Vector3.zero; }
		public void ResetInertiaTensor() { inertiaTensor = Vector3.one; }
		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Collider c = GetComponentInChildren<Collider>();
			return c != null ? c.ClosestPointOnBounds(position) : transform.position;
		}
	}
}
