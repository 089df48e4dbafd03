/*
 * Switches between normal and heavy rain objects on each rain state change event. The new rain is
 * switched on at once and the previous rain's particles are stopped. Three seconds later the
 * previous object is deactivated unless the latest state has turned back to it.
 */
using UnityEngine;
using System.Collections;

public class RainEffectManager : MonoBehaviour
{
    public GameObject normalRain;
    public GameObject heavyRain;
    public GameObject commonRain;

    ERainState mRainState;

    void Awake()
    {
        normalRain.SetActive(false);
        heavyRain.SetActive(false);
        commonRain.SetSaftyActive(false);
    }

    void OnEnable()
    {
        EventDispatcher.AddEventListener("rain_state_change_event", OnRainStateChange);
    }

    void OnDisable()
    {
        EventDispatcher.RemoveEventListener("rain_state_change_event", OnRainStateChange);
    }

    public void OnRainStateChange(EventObject e)
    {
        var rainState = (ERainState)e.Data;

        mRainState = rainState;
        // The coroutine is started by name and earlier runs are not stopped, so overlapping
        // changes each run their own three-second wait.
        StartCoroutine("ChangeRainEffect", rainState);
    }

    IEnumerator ChangeRainEffect(ERainState rainState)
    {
        // For Normal the previous rain is heavy, and for Heavy it is normal. Any other state picks
        // whichever rain is active, heavy winning if both are, and falls back to normal.
        Transform prevRainTransform = normalRain.transform;
        switch (rainState)
        {
            case ERainState.Normal:
                commonRain.SetSaftyActive(false);
                normalRain.SetActive(true);
                prevRainTransform = heavyRain.transform;
                break;
            case ERainState.Heavy:
                heavyRain.SetActive(true);
                commonRain.SetSaftyActive(false);
                prevRainTransform = normalRain.transform;
                break;
            default:
                if(normalRain.activeInHierarchy)
                {
                    prevRainTransform = normalRain.transform;
                }
                if(heavyRain.activeInHierarchy)
                {
                    prevRainTransform = heavyRain.transform;
                }
                commonRain.SetSaftyActive(false);
                break;
        }

        RainEffect[] rainEffects = prevRainTransform.GetComponentsInChildren<RainEffect>();
        for (int i = 0; i < rainEffects.Length; i++)
        {
            rainEffects[i].StopEffect();
        }

        yield return new WaitForSeconds(3.0f);

        // A later change may have turned this rain on again; only a rain the last state doesn't show goes.
        if (!(mRainState == ERainState.Normal && prevRainTransform == normalRain.transform) &&
            !(mRainState == ERainState.Heavy && prevRainTransform == heavyRain.transform))
        {
            prevRainTransform.gameObject.SetActive(false);
        }
    }

}
