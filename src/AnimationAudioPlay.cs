/*
 * Plays a named effect at this object's position under an alias of the name plus the instance ID,
 * such as "step512", and stops that alias when the object is disabled.
 */
using UnityEngine;

public class AnimationAudioPlay : MonoBehaviour
{
    private string m_AliasName;

    public void PlayAudio(string audioName)
    {
        m_AliasName = audioName + this.GetInstanceID();

        Global.soundManager.PlayAudioSFX(audioName, m_AliasName, this.gameObject.transform.position);
    }

    public void OnDisable()
    {
        Global.soundManager.Stop(m_AliasName, true);
    }
}
