/*
 * Keeps a reference count of audio mixers in use and writes the player's volume settings into each
 * one as exposed parameters. Adding a mixer or group registers it and sets its volumes at once.
 * Removing one lowers its count and drops it at zero. UpdateAudioMixer re-applies the current
 * settings to every registered mixer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class AudioMixerControl
{
    /// <summary>
    /// Each value is the number of Add calls not yet matched by a Remove; the mixer stays
    /// registered and updated while it is above zero.
    /// </summary>
    static Dictionary<AudioMixer, int> mMixers = new Dictionary<AudioMixer, int>();

    public static void AddAudioMixer(AudioMixer audioMixer)
    {
        if (!mMixers.ContainsKey(audioMixer))
        {
            mMixers.Add(audioMixer, 1);
        }
        else
        {
            mMixers[audioMixer]++;
        }

        UpdateVolume(audioMixer);
    }

    public static void AddAudioMixer(AudioMixerGroup audioMixerGroup)
    {
        // The second test uses Unity's object truth check, so a missing or destroyed mixer is
        // skipped.
        if(audioMixerGroup != null && audioMixerGroup.audioMixer)
        {
            AudioMixerControl.AddAudioMixer(audioMixerGroup.audioMixer);
        }
    }

    public static void RemoveAudioMixer(AudioMixer audioMixer)
    {
        // Removing a mixer that was never registered does nothing.
        if (mMixers.ContainsKey(audioMixer))
        {
            mMixers[audioMixer]--;

            if(mMixers[audioMixer] <= 0)
            {
                mMixers.Remove(audioMixer);
            }
        }
    }

    public static void RemoveAudioMixer(AudioMixerGroup audioMixerGroup)
    {
        if (audioMixerGroup != null && audioMixerGroup.audioMixer)
        {
            AudioMixerControl.RemoveAudioMixer(audioMixerGroup.audioMixer);
        }
    }

    public static void UpdateAudioMixer()
    {
        var enumerator = mMixers.GetEnumerator();
        while(enumerator.MoveNext())
        {
            AudioMixerControl.UpdateVolume(enumerator.Current.Key);
        }
    }

    static void UpdateVolume(AudioMixer audioMixer)
    {
        // With no sound manager nothing is written, and the mixer keeps whatever values it already
        // had.
        if (Global.soundManager == null)
            return;

        if(audioMixer != null)
        {
            // Lerp clamps its weight to 0..1 and maps it onto -30..0 dB. For example, effect 0.5
            // times master 0.8 gives 0.4, and -30 + 30 × 0.4 = -18 dB. A disabled channel gets
            // -80.
            float uiVolume = (Global.config.enableMaster&&Global.config.enableEffect)?Mathf.Lerp(-30, 0, Global.config.effectVolume * Global.config.masterVolume):-80;
            audioMixer.SetFloat("UIVolume", uiVolume);

            // Bypass, SFX and Ambience are also scaled by the lobby damping value; UI and BGM are
            // not.
            float bypassVolume = (Global.config.enableMaster&&Global.config.enableEffect)?Mathf.Lerp(-30, 0, Global.config.effectVolume * Global.config.masterVolume * Global.lobbyAttenuationAudioValue):-80;
            audioMixer.SetFloat("BypassVolume", bypassVolume);

            float sfxVolume = (Global.config.enableMaster&&Global.config.enableEffect)?Mathf.Lerp(-30, 0, Global.config.effectVolume * Global.config.masterVolume * Global.lobbyAttenuationAudioValue):-80;
            audioMixer.SetFloat("SfxVolume", sfxVolume);

            if (Global.config.enableMaster)
            {
                if (Global.config.enableBGM)
                {
                    audioMixer.SetFloat("BGMVolume", Mathf.Lerp(-30, 0, Global.config.bgmVolume * Global.config.masterVolume));
                    audioMixer.SetFloat("AmbienceVolume", Mathf.Lerp(-30, 0, Global.config.bgmVolume * Global.config.masterVolume * Global.lobbyAttenuationAudioValue));
                }
                else
                {
                    audioMixer.SetFloat("AmbienceVolume", -80);
                    audioMixer.SetFloat("BGMVolume", -80);
                }
            }
            else
            {
                audioMixer.SetFloat("AmbienceVolume", -80);
                audioMixer.SetFloat("BGMVolume", -80);
            }
        }
    }
}
