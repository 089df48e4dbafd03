/*
 * A coroutine polls every frame. The light is enabled only when the controller isn't doing a
 * flicker turn-on and the render group is Renderable. A missing controller or group doesn't block
 * it.
 */
using UnityEngine;
using System.Collections;

public class SpotLightBehaviour : MonoBehaviour 
{

    public Light light;
    public LightControllerBehaviour lightController;
    public RenderGroupBehaviour renderGroup;

    void OnEnable()
    {
        // Unity stops this coroutine on disable, so each enable starts one fresh loop.
        StartCoroutine("CoroutineUpdate");
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;
        bool isOn = false;
        while (true)
        {
            yield return null;

            if (light == null)
                continue;

            isOn = true;
            if (lightController != null && lightController.isTurnOnWithFlicking)
                isOn = false;

            if (renderGroup != null && renderGroup.renderState != RenderGroupBehaviour.RenderState.Renderable)
                isOn = false;

            light.enabled = isOn;
        }
    }
}
