/*
 * A sphere that DynamicBoneEx bones cannot enter: Collide pushes a bone's simulated position out
 * to the sphere's surface. The sphere sits at center in this object's space, its radius scaled by
 * the object's x scale.
 */
using UnityEngine;

public class DynamicBoneColliderEx : MonoBehaviour
{
	public Vector3 center = Vector3.zero;
	public float radius = 0.1f;

	public void Collide(ref DynamicBoneEx.Bone bone)
	{
		float scaledRadius = radius * Mathf.Abs(transform.lossyScale.x);
		Vector3 sphereCenter = transform.TransformPoint(center);
		Vector3 offset = bone.position - sphereCenter;
		float sqrDistance = offset.sqrMagnitude;
		if (sqrDistance > 0f && sqrDistance < scaledRadius * scaledRadius)
		{
			bone.position = sphereCenter + offset * (scaledRadius / Mathf.Sqrt(sqrDistance));
		}
	}
}
