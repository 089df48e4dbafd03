/*
 * Drives a face Animator: it plays facial states by name or by clip index, and while a voice plays
 * it turns the audio spectrum into a smoothed "lipSync" float each frame. PlayVoiceSound fetches a
 * 3D source, sizes the spectrum buffer and sets isPlayingVoice. Update then calls
 * UpdateVoiceSound, which ends everything through StopVoiceSound once the source stops, is
 * released or is missing. OnReloadMesh takes the Animator of a newly loaded mesh and hooks up an
 * optional breath particle effect, found by name in that mesh.
 */
using UnityEngine;

public class FacialAnimationBehaviour : MonoBehaviour
{
    private Animator animator;
    private ParticleSystem breathEffect;
    private float breathEmissionRate = 3f;

    public AnimationClip[] facialAnimations;
    /// <summary>
    /// Spectrum buffer length; GetSpectrumData needs a power of two from 64 to 8192.
    /// </summary>
    public int samplingCount = 64;
    public string breathEffectName = string.Empty;

    private LipSyncVars lipSyncVars;
    public string voiceSoundName { get; private set; }
    public bool isPlayingVoice { get; private set; }

    /// <summary>
    /// Per-voice state; sound and spectrum are both null whenever no voice is playing.
    /// </summary>
    struct LipSyncVars
    {
        public Sound.SoundSource sound;
        public float[] spectrum;
        public float lipSyncParam;
    }

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        voiceSoundName = string.Empty;
        isPlayingVoice = false;
        lipSyncVars.sound = null;
        lipSyncVars.spectrum = null;
    }

    void OnEnable()
    {
        // Starts each enable with the mouth closed, using the Animator found in Awake.
        animator.SetFloat("lipSync", 0f);
    }

    void OnDisable()
    {
        isPlayingVoice = false;
        voiceSoundName = string.Empty;

        if (lipSyncVars.sound != null)
        {
            lipSyncVars.sound.StopImmediately();
        }
        lipSyncVars.sound = null;
        lipSyncVars.spectrum = null;

        if (breathEffect != null)
        {
            breathEffect.gameObject.SetActive(false);
        }
    }

    public void OnReloadMesh(GameObject meshObject)
    {
        animator = meshObject.GetComponentInChildren<Animator>();
        if (string.IsNullOrEmpty(breathEffectName) == false)
        {
            GameObject obj = GameHelper.HardFindGameObject(meshObject, breathEffectName, true);
            if (obj != null)
            {
                breathEffect = obj.GetComponent<ParticleSystem>();
                if (breathEffect != null)
                {
                    // The effect starts hidden with a live emission rate of zero, and its original
                    // rate is kept in breathEmissionRate.
                    breathEffect.gameObject.SetActive(false);

                    breathEmissionRate = breathEffect.emissionRate;
                    breathEffect.emissionRate = 0f;
                }
            }
        }
    }

    public void Play(string name)
    {
        if (animator != null)
        {
            animator.Play(name);
        }
    }

    public void Play(int index)
    {
        if (animator != null)
        {
            // index must be a valid position in facialAnimations; the clip's name is used as the
            // state name.
            animator.Play(facialAnimations[index].name);
        }
    }

    public void CrossFade(string name)
    {
        if (animator != null)
        {
            // A zero fade time makes the switch immediate.
            animator.CrossFade(name, 0f);
        }
    }

    public void CrossFade(int index)
    {
        if (animator != null)
        {
            animator.CrossFade(facialAnimations[index].name, 0f);
        }
    }

    public void PlayVoiceSound(string sndName)
    {
        // Any previous voice is stopped first, so each face plays only one voice at a time.
        StopVoiceSound();
        if (Global.soundManager.GetAudioSource3D(sndName, name, out lipSyncVars.sound))
        {
            lipSyncVars.sound.targetObject = gameObject.transform;
            lipSyncVars.spectrum = new float[samplingCount];            
            lipSyncVars.lipSyncParam = 0f;
            lipSyncVars.sound.Play(false);
            voiceSoundName = sndName;
            isPlayingVoice = true;          
        }
    }
    public float PlayVoiceSound( string sndName, Vector3 vtPos )
    {
        StopVoiceSound();
        if (Global.soundManager.GetAudioSource3D(sndName, name, out lipSyncVars.sound))
        {
            lipSyncVars.sound.transform.position = vtPos;
            lipSyncVars.sound.targetObject = gameObject.transform;
            lipSyncVars.spectrum = new float[samplingCount];
            lipSyncVars.lipSyncParam = 0f;
            lipSyncVars.sound.Play( false );
            voiceSoundName = sndName;
            isPlayingVoice = true;
            // Returns the clip length in seconds, or 0 when no source could be obtained.
            return lipSyncVars.sound.audioSource.clip.length;
        }
        return 0f;
    }

    public void StopVoiceSound()
    {
        isPlayingVoice = false;
        voiceSoundName = string.Empty;

        if (lipSyncVars.sound != null)
        {
            lipSyncVars.sound.StopImmediately();
        }

        lipSyncVars.sound = null;
        lipSyncVars.spectrum = null;

        animator.SetFloat("lipSync", 0f);
    }

    void Update()
    {
        if (isPlayingVoice)
        {
            UpdateVoiceSound();
        }
    }

    void UpdateVoiceSound()
    {
        if (lipSyncVars.sound == null)
        {
            StopVoiceSound();            
            return;
        }

        // While paused, the last lip value is held rather than eased toward zero.
        if (lipSyncVars.sound.pause == true)
            return;

        // Ends lip sync when playback has finished or the source is no longer in use.
        if (lipSyncVars.sound.audioSource.isPlaying == false || lipSyncVars.sound.used == false)
        {
            StopVoiceSound();            
            return;
        }

        lipSyncVars.sound.audioSource.GetSpectrumData(lipSyncVars.spectrum, 0, FFTWindow.BlackmanHarris);

        int maxSpectrum = -1;
        float maxSpectrumValue = 0.02f;
        // Skips the first and last bins so that both neighbours exist. Bins at or below 0.02 are
        // ignored, so silence leaves maxSpectrum at -1 and the target at 0.
        for (int i = 1; i < lipSyncVars.spectrum.Length - 1; i++)
        {
            if (lipSyncVars.spectrum[i] > maxSpectrumValue)
            {
                maxSpectrum = i;
                maxSpectrumValue = lipSyncVars.spectrum[i];
            }
        }

        float lipSyncTarget = 0f;

        if (maxSpectrum > 0)
        {
            // Neighbour ratios refine the peak bin, and the peak exceeds 0.02, so the division is
            // never by zero. Example: bin 10 with l 0.5 and r 0.7 gives 10 + (0.49 - 0.25) * 0.5 =
            // 10.12.
            float l = lipSyncVars.spectrum[maxSpectrum - 1] / lipSyncVars.spectrum[maxSpectrum];
            float r = lipSyncVars.spectrum[maxSpectrum + 1] / lipSyncVars.spectrum[maxSpectrum];
            float centerFreq = maxSpectrum + (r * r - l * l) * 0.5f;
            // Each bin spans half the output rate divided by the bin count. At 48000 Hz and 64
            // bins that is 375 Hz, so 10.12 becomes about 3795 Hz, whose natural log is about
            // 8.24.
            float resultFreq = centerFreq * (AudioSettings.outputSampleRate * 0.5f) / lipSyncVars.spectrum.Length;            
            lipSyncTarget = Mathf.Log(resultFreq);            
        }
        
        // At 60 frames per second t is 0.25; frame times above 1/15 s clamp t to 1, so the value
        // jumps straight to the target.
        lipSyncVars.lipSyncParam = Mathf.Lerp(lipSyncVars.lipSyncParam, lipSyncTarget, Time.deltaTime * 15f);

        animator.SetFloat("lipSync", lipSyncVars.lipSyncParam);
    }
}
