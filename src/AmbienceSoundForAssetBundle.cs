/*
 * Supplies the ambience clip from the sound asset bundle by AudioName. It returns null while the
 * ResourceLoader is not ready, and otherwise stores the loaded clip on the AudioSource before
 * returning it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class AmbienceSoundForAssetBundle : AmbienceSound
{
	public string AudioName
	{
		get { return m_AudioName; }
		set { m_AudioName = value; }
	}
	
    [SerializeField]
    private string m_AudioName;

    protected override AudioClip GetAmbienceAudioClip()
    {
        if (!ResourceLoader.Instance.IsReady)
            return null;

        m_AudioSource.clip = ResourceLoader.Instance.Load<AudioClip>(ResourceLoader.ASSETBUNDLE.AT_SOUND, AudioName);

        return m_AudioSource.clip;
    }
}
