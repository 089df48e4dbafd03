/*
 * The light switch of a room: turns the room's lights on and off, with or without flicking.
 * isTurnOn changes at once when a turn is asked for, and the lights follow: without flicking they
 * switch at once (a light with a LightSmoothIntensityBehaviour fades instead), with flicking they
 * first blink on and off at random for flickerTime seconds. isBusy stays set until the lights have
 * reached the new state, and isTurnOnWithFlicking while they blink, during which spot lights
 * (SpotLightBehaviour) stay dark. Lights are taken from the children when none are set, leaving out
 * those a SpotLightBehaviour drives; FlickingLightBehaviour lights flicker by themselves while
 * enabled. At Start the lights take isTurnOn without flicking; asking for the state already asked
 * for does nothing.
 */
using UnityEngine;
using System.Collections;

public class LightControllerBehaviour : MonoBehaviour
{
	public Light[] lights;
	public bool isTurnOn = true;
	public float flickerTime = 1.0f;

	public bool isTurnOnWithFlicking { get; private set; }
	public bool isBusy { get; private set; }

	Coroutine turning;

	void Awake()
	{
		if (lights == null || lights.Length == 0)
		{
			System.Collections.Generic.List<Light> found = new System.Collections.Generic.List<Light>(GetComponentsInChildren<Light>(true));
			foreach (SpotLightBehaviour spotLight in GetComponentsInChildren<SpotLightBehaviour>(true))
			{
				found.Remove(spotLight.light);
			}
			lights = found.ToArray();
		}
	}

	void Start()
	{
		SetLights(isTurnOn, true);
	}

	void OnDisable()
	{
		// Unity stops the coroutines of a disabled object, so the lights are left at the state asked for.
		if (isBusy)
		{
			SetLights(isTurnOn, false);
		}
		turning = null;
		isBusy = false;
		isTurnOnWithFlicking = false;
	}

	public void Toggle(bool withFlicking)
	{
		if (isTurnOn)
		{
			TurnOff(withFlicking);
		}
		else
		{
			TurnOn(withFlicking);
		}
	}

	public void TurnOn(bool withFlicking)
	{
		Turn(true, withFlicking);
	}

	public void TurnOff(bool withFlicking)
	{
		Turn(false, withFlicking);
	}

	void Turn(bool on, bool withFlicking)
	{
		if (isTurnOn == on)
		{
			return;
		}

		isTurnOn = on;

		if (turning != null)
		{
			StopCoroutine(turning);
			turning = null;
		}

		if (!gameObject.activeInHierarchy)
		{
			// No coroutine runs on an inactive object; the lights take the state at once.
			SetLights(on, false);
			isBusy = false;
			isTurnOnWithFlicking = false;
			return;
		}

		isBusy = true;
		turning = StartCoroutine(CoroutineTurn(on, withFlicking));
	}

	IEnumerator CoroutineTurn(bool on, bool withFlicking)
	{
		if (withFlicking)
		{
			isTurnOnWithFlicking = true;
			bool lit = !on;
			for (float time = 0.0f; time < flickerTime; )
			{
				lit = !lit;
				SetLights(lit, false);
				float wait = Random.Range(0.03f, 0.15f);
				yield return new WaitForSeconds(wait);
				time += wait;
			}
			isTurnOnWithFlicking = false;
		}

		SetLights(on, true);
		yield return null;

		turning = null;
		isBusy = false;
	}

	void SetLights(bool on, bool smooth)
	{
		if (lights == null)
		{
			return;
		}

		for (int i = 0; i < lights.Length; ++i)
		{
			if (lights[i] == null)
			{
				continue;
			}

			LightSmoothIntensityBehaviour smoothLight = smooth ? lights[i].GetComponent<LightSmoothIntensityBehaviour>() : null;
			if (smoothLight != null && smoothLight.isActiveAndEnabled)
			{
				if (on)
				{
					smoothLight.TurnOn();
				}
				else
				{
					smoothLight.TurnOff();
				}
			}
			else
			{
				lights[i].enabled = on;
			}
		}
	}
}
