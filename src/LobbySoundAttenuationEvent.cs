/*
 * Dispatches a LobbySoundAttenuation event with false when this object is enabled and true when it
 * is disabled.
 */
using UnityEngine;
using Sound;

public class LobbySoundAttenuationEvent : MonoBehaviour {
    void OnEnable()
    {
        EventDispatcher.Dispatch(new EventObject("LobbySoundAttenuation", false));
    }

    void OnDisable()
    {
        EventDispatcher.Dispatch(new EventObject("LobbySoundAttenuation", true));
    }
}
