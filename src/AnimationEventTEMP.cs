/*
 * Lets animation events play a named sound effect on this object.
 */
using UnityEngine;

public class AnimationEventTEMP : MonoBehaviour {
    public void PlaySound(string name)
    {
        Global.soundManager.PlayAudioSFX(name, name, gameObject);
    }
}
