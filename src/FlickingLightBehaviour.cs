/*
 * Makes the attached Light flicker around the intensity it had at Awake. Random.Range(0,100) gives
 * 0 to 99, so about 10% of frames go dark, 10% jump to 2.5 to 3 times the base, and the rest
 * jitter within ±5%.
 */
using UnityEngine;

public class FlickingLightBehaviour : MonoBehaviour {
	private Light light;
	private float intensity;

	void Awake() {
		light = GetComponent<Light>();

		if (light != null) {
			intensity = light.intensity;
		}
	}

	void Update() {
		if (light != null && light.enabled) {
			int rand = Random.Range(0,100);
			if (rand < 10) {
				light.intensity = 0.0f;
			} else if(rand < 20) {
				light.intensity = intensity + Random.Range(intensity * 1.5f, intensity * 2.0f);
			} else {
				float range = intensity * 0.05f;
				light.intensity = intensity + Random.Range(-range, range);
			}
		}
	}
}
