/*
 * An object of a close-up puzzle that the touch panel drags (tag "DragObject"). TouchPanelBehaviour
 * calls DragObject with the drag as a world-space velocity and the point where the pointer last hit
 * the object; nothing moves while the pointer is off the object. A dial (bIsDial) turns about its
 * local dialAxis by the angle the hit point is carried round its centre, and rotation keeps the
 * signed degrees turned about each local axis since the start (DialLockBehaviour reads rotation.y).
 * Any other object slides in its parent's space, kept between minPosition and maxPosition (local
 * positions). initPosition is the local position at Awake or at the last Refresh; the touch panel
 * puts a picture piece (bPictureDepth) back to its z when released.
 */
using UnityEngine;

public class DragObjectBehaviour : MonoBehaviour
{
	public bool bIsDial = false;
	public bool bPictureDepth = false;
	public Vector3 dialAxis = Vector3.up;
	public Vector3 minPosition = Vector3.zero;
	public Vector3 maxPosition = Vector3.zero;

	[HideInInspector]
	public Vector3 rotation = Vector3.zero;
	[HideInInspector]
	public Vector3 initPosition = Vector3.zero;

	Quaternion initRotation = Quaternion.identity;
	float turned = 0.0f;

	void Awake()
	{
		Refresh();
	}

	/// <summary>
	/// Takes the present pose as the start: initPosition and the rotation counted from.
	/// </summary>
	public void Refresh()
	{
		initPosition = transform.localPosition;
		initRotation = transform.localRotation;
		rotation = Vector3.zero;
		turned = 0.0f;
	}

	public void DragObject(bool touched, Vector3 velocity, Vector3 hit)
	{
		if (!touched)
			return;

		if (bIsDial)
		{
			Vector3 axis = transform.TransformDirection(dialAxis.normalized);
			Vector3 arm = hit - transform.position;
			arm -= axis * Vector3.Dot(arm, axis);
			if (arm.sqrMagnitude < 0.000001f)
				return;

			// The hit point moves by velocity; its sweep about the axis is the turn.
			turned += Vector3.Dot(Vector3.Cross(arm, velocity), axis) / arm.sqrMagnitude * Mathf.Rad2Deg;
			rotation = dialAxis.normalized * turned;
			transform.localRotation = initRotation * Quaternion.AngleAxis(turned, dialAxis);
		}
		else
		{
			Vector3 delta = (transform.parent != null) ? transform.parent.InverseTransformDirection(velocity) : velocity;
			Vector3 position = transform.localPosition + delta;
			position.x = Mathf.Clamp(position.x, Mathf.Min(minPosition.x, maxPosition.x), Mathf.Max(minPosition.x, maxPosition.x));
			position.y = Mathf.Clamp(position.y, Mathf.Min(minPosition.y, maxPosition.y), Mathf.Max(minPosition.y, maxPosition.y));
			position.z = Mathf.Clamp(position.z, Mathf.Min(minPosition.z, maxPosition.z), Mathf.Max(minPosition.z, maxPosition.z));
			transform.localPosition = position;
		}
	}
}
