/*
 * Turns a ghost's eyes toward a target. While isRunning is set, each eye in eyes turns smoothly
 * (speed per second) to face target; otherwise it turns back to the local rotation it had at start.
 * GiantEunMiGhostBehaviour points target at the current camera, sets isRunning while it pursues
 * the player and plays its sounds at eyes[0].
 */
using UnityEngine;

public class LookAtEye : MonoBehaviour
{
	public Transform[] eyes;
	public Transform target;
	public bool isRunning;
	public float speed = 5.0f;

	Quaternion[] restRotations;

	void Start()
	{
		restRotations = new Quaternion[eyes != null ? eyes.Length : 0];
		for (int i = 0; i < restRotations.Length; ++i)
		{
			restRotations[i] = eyes[i].localRotation;
		}
	}

	void LateUpdate()
	{
		if (restRotations == null)
			return;

		float t = Time.deltaTime * speed;
		for (int i = 0; i < restRotations.Length; ++i)
		{
			if (isRunning && target != null)
				eyes[i].rotation = Quaternion.Slerp(eyes[i].rotation, Quaternion.LookRotation(target.position - eyes[i].position), t);
			else
				eyes[i].localRotation = Quaternion.Slerp(eyes[i].localRotation, restRotations[i], t);
		}
	}
}
