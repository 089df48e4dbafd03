/*
 * Bobs target up and down around the local position captured at Awake, following a sine of time.
 * Period multiplies time, so a larger value bobs faster. A random phase offset keeps props out of
 * step.
 */
using UnityEngine;
using System;

public class FloatingObjectBehaviour : MonoBehaviour {
	public float amplitude = 0.1f;
	public float period = 1.0f;
	public Transform target;

	private Vector3 localPosition = Vector3.zero;
	private float randSeed;

	void Awake() {
		if (target != null) {
			localPosition = target.localPosition;
		}

		randSeed = UnityEngine.Random.Range(0.0f, 1000.0f);
	}

	void Update() {
		if (target != null) {
			target.localPosition = localPosition + Vector3.up * amplitude * Mathf.Sin((Time.time+randSeed) * period);
		}
	}
}
