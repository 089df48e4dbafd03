/*
 * An object the player can bind and hold (PlayerBehaviour.BindingObject). Its type is the pose the
 * player's Animator takes (the holdType parameter). When the hold animation reaches the hand
 * (animation event HoldObject) SetTarget puts the object in the hand: it becomes the hand's child
 * and snaps to positionOffset, or, after SmoothDampPosition (a carried character), glides there.
 * ClearTarget hands the object back to its own parent where it is.
 */
using UnityEngine;

public class HoldableObject : MonoBehaviour
{
	// Values are the Animator's holdType: 1 is the lighter's pose, 6 the two-handed pose that the
	// player keeps between both hands, Carried a character carried on the back.
	public enum HoldObjectTypes
	{
		None = 0,
		Lighter = 1,
		OneHand = 2,
		TwoHands = 6,
		Carried = 7,
	}

	public HoldObjectTypes holdObjectType = HoldObjectTypes.OneHand;

	// Pose in the hand's space.
	public Vector3 positionOffset = Vector3.zero;
	public Vector3 rotationOffset = Vector3.zero;

	// Seconds SmoothDampPosition takes to reach the hand, about.
	public float smoothTime = 0.3f;

	private Transform target;
	private Transform originalParent;
	private Vector3 positionBeforeTarget;
	private bool smoothing;
	private Vector3 velocity = Vector3.zero;

	public HoldObjectTypes GetHoldableObjectType()
	{
		return holdObjectType;
	}

	public void SetTarget(Transform target)
	{
		if (target == null)
		{
			return;
		}
		if (this.target == null)
		{
			originalParent = transform.parent;
		}
		this.target = target;
		positionBeforeTarget = transform.position;
		transform.SetParent(target, true);
		transform.localPosition = positionOffset;
		transform.localRotation = Quaternion.Euler(rotationOffset);
		smoothing = false;
	}

	public void ClearTarget()
	{
		if (target == null)
		{
			return;
		}
		transform.SetParent(originalParent, true);
		target = null;
		originalParent = null;
		smoothing = false;
	}

	// Starts a glide from where the object was before SetTarget to its place in the hand.
	public void SmoothDampPosition()
	{
		if (target == null)
		{
			return;
		}
		transform.position = positionBeforeTarget;
		smoothing = true;
		velocity = Vector3.zero;
	}

	void LateUpdate()
	{
		if (!smoothing || target == null)
		{
			return;
		}
		Vector3 goal = target.TransformPoint(positionOffset);
		transform.position = Vector3.SmoothDamp(transform.position, goal, ref velocity, smoothTime);
		if ((goal - transform.position).sqrMagnitude < 0.0001f)
		{
			transform.position = goal;
			smoothing = false;
		}
	}
}
