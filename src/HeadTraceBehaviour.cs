/*
 * Turns a character's spine and neck toward a target (_target_transfom: the camera, a sound), after
 * the animation has posed them. The target's direction is taken from the eye bone in the body
 * bone's space; each bending segment takes its share of it (_bending_multiplier), never more than
 * _max_bending_angle, moving toward it at _responsiveness per second, at most _max_angle_difference
 * degrees a frame, and ignoring changes under _threshold_angle_difference. A target behind the
 * character (more than 90 degrees aside) or none brings the segments back to the animated pose.
 * The turn is laid on the segment's start bone; when nothing (no animation) has posed the bone
 * since the last frame, the last turn is taken off first, so turns never add up.
 */
using UnityEngine;

public class HeadTraceBehaviour : MonoBehaviour
{
	public Transform _target_transfom;
	public GameObject _body_bone;
	public GameObject _eye_bone;
	public bending_segement[] _neck_bones;

	private Quaternion[] writtenRotations;

	void LateUpdate()
	{
		if (_neck_bones == null)
		{
			return;
		}
		if (writtenRotations == null || writtenRotations.Length != _neck_bones.Length)
		{
			writtenRotations = new Quaternion[_neck_bones.Length];
		}
		Transform body = (_body_bone != null) ? _body_bone.transform : transform;
		Transform eye = (_eye_bone != null) ? _eye_bone.transform : transform;

		float angleH = 0f;
		float angleV = 0f;
		if (_target_transfom != null)
		{
			Vector3 dir = body.InverseTransformDirection(_target_transfom.position - eye.position);
			angleH = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
			angleV = -Mathf.Atan2(dir.y, new Vector2(dir.x, dir.z).magnitude) * Mathf.Rad2Deg;
			if (Mathf.Abs(angleH) > 90f)
			{
				angleH = 0f;
				angleV = 0f;
			}
		}

		for (int i = 0; i < _neck_bones.Length; i++)
		{
			bending_segement segment = _neck_bones[i];
			if (segment == null || segment._start_transform == null)
			{
				continue;
			}
			Transform bone = segment._start_transform;
			if (segment._original_rotations == null)
			{
				segment._original_rotations = new Quaternion[1];
			}
			else if (bone.localRotation == writtenRotations[i])
			{
				bone.localRotation = segment._original_rotations[0];
			}
			segment._original_rotations[0] = bone.localRotation;

			segment._angle_h = Follow(segment._angle_h, angleH, segment);
			segment._angle_v = Follow(segment._angle_v, angleV, segment);
			bone.rotation = Quaternion.AngleAxis(segment._angle_h, body.up) * Quaternion.AngleAxis(segment._angle_v, body.right) * bone.rotation;
			writtenRotations[i] = bone.localRotation;
		}
	}

	void OnDisable()
	{
		if (_neck_bones == null || writtenRotations == null)
		{
			return;
		}
		for (int i = 0; i < _neck_bones.Length && i < writtenRotations.Length; i++)
		{
			bending_segement segment = _neck_bones[i];
			if (segment == null || segment._start_transform == null || segment._original_rotations == null)
			{
				continue;
			}
			if (segment._start_transform.localRotation == writtenRotations[i])
			{
				segment._start_transform.localRotation = segment._original_rotations[0];
			}
			segment._angle_h = 0f;
			segment._angle_v = 0f;
			segment._original_rotations = null;
		}
	}

	private static float Follow(float current, float angle, bending_segement segment)
	{
		float wanted = Mathf.Clamp(angle * segment._bending_multiplier, -segment._max_bending_angle, segment._max_bending_angle);
		float difference = wanted - current;
		if (Mathf.Abs(difference) <= segment._threshold_angle_difference)
		{
			return current;
		}
		float step = difference * Mathf.Clamp01(Time.deltaTime * segment._responsiveness);
		return current + Mathf.Clamp(step, -segment._max_angle_difference, segment._max_angle_difference);
	}
}
