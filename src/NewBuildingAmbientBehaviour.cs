/*
 * Brightens the scene's ambient light by increase units per second between OnStart and OnEnd, then
 * restores the intensity saved at OnStart.
 */
using UnityEngine;
using System.Collections;

public class NewBuildingAmbientBehaviour : MonoBehaviour
{

    [HideInInspector] private float ambientIntensity;
    public float increase = 0.1f;

    public void OnStart()
    {
        ambientIntensity = RenderSettings.ambientIntensity;
        StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        StopAllCoroutines();
        // Stopping the coroutine first ensures no later frame adds to the restored value.
        RenderSettings.ambientIntensity = ambientIntensity;
    }

    // coroutine
    IEnumerator CoroutineUpdate()
    {
        yield return null;
        while (true) {
            RenderSettings.ambientIntensity += Time.deltaTime * increase;
            yield return null;
        }
    }
}
