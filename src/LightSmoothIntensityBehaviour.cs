/*
 * Fades the Light on this GameObject between zero and its Awake intensity, stepping by smoothSpeed
 * per second each frame in coroutines started by TurnOn and TurnOff.
 */
using System.Collections;
using UnityEngine;

public class LightSmoothIntensityBehaviour : MonoBehaviour
{
	[HideInInspector]
	public new Light light;

	private float maxIntensity;

	public bool smoothTurnOn = true;

	public float smoothSpeed = 1f;

	private void Awake()
	{
		light = GetComponent<Light>();
		if (light != null)
		{
			// Captured before zeroing, so it is the fade-in target; a value of 2 at smoothSpeed 1
			// takes about two seconds.
			maxIntensity = light.intensity;
			if (smoothTurnOn)
			{
				light.enabled = false;
				light.intensity = 0f;
			}
		}
	}

	private void OnEnable()
	{
		// When smoothTurnOn is false, the fade-in starts on every enable; otherwise it waits for a
		// TurnOn call.
		if (light != null && !smoothTurnOn)
		{
			light.enabled = true;
			light.intensity = 0f;
			TurnOn();
		}
	}

	public void TurnOn()
	{
		if (light)
		{
			StopCoroutine("CoroutineUpdateTurnOff");
			light.intensity = 0f;
			StartCoroutine("CoroutineUpdateTurnOn");
		}
	}

	private IEnumerator CoroutineUpdateTurnOn()
	{
		yield return null;
		light.enabled = true;
		float intensity;
		do
		{
			intensity = light.intensity + Time.deltaTime * smoothSpeed;
			// The clamp makes the last step land exactly on maxIntensity, and that final step ends
			// the loop.
			light.intensity = Mathf.Min(intensity, maxIntensity);
			yield return null;
		}
		while (intensity < maxIntensity);
	}

	public void TurnOff()
	{
		if (light && light.enabled)
		{
			StartCoroutine("CoroutineUpdateTurnOff");
		}
	}

	private IEnumerator CoroutineUpdateTurnOff()
	{
		yield return null;
		float intensity;
		do
		{
			intensity = light.intensity - Time.deltaTime * smoothSpeed;
			light.intensity = Mathf.Max(intensity, 0f);
			yield return null;
		}
		while (intensity > 0f);
		light.enabled = false;
	}
}
