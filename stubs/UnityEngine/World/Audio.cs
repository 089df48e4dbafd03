/* Stand-in for UnityEngine audio (engine): AudioSource, AudioClip, AudioListener, AudioSettings, AudioReverbZone, the
 * audio filters, their enums, and UnityEngine.Audio's AudioMixer, AudioMixerGroup and AudioMixerSnapshot. Nothing is
 * heard: an AudioSource plays its clip for the clip's length (isPlaying, time advancing each frame by the real frame
 * time * pitch, as audio ignores timeScale), wrapping when it loops; a mixer keeps the values set on it. A clip keeps
 * the samples SetData gives it (a loaded placeholder clip has none: silence), and a playing source's GetSpectrumData is
 * the spectrum of its clip's samples from the play position. */
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
	public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
	public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }
	public enum AudioSpeakerMode { Raw = 0, Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }
	public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }
	public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }
	public enum AudioReverbPreset
	{
		Off = 0, Generic = 1, PaddedCell = 2, Room = 3, Bathroom = 4, Livingroom = 5, Stoneroom = 6, Auditorium = 7,
		Concerthall = 8, Cave = 9, Arena = 10, Hangar = 11, CarpettedHallway = 12, Hallway = 13, StoneCorridor = 14, Alley = 15,
		Forest = 16, City = 17, Mountains = 18, Quarry = 19, Plain = 20, ParkingLot = 21, SewerPipe = 22, Underwater = 23,
		Drugged = 24, Dizzy = 25, Psychotic = 26, User = 27
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		/* Seconds; set by the asset loader (a .clip file holds it) or by Create. */
		public float length { get; internal set; } = 1f;
		public int frequency { get; internal set; } = 44100;
		public int channels { get; internal set; } = 2;
		public int samples => (int)(length * frequency);
		public bool isReadyToPlay => true;
		public AudioClipLoadType loadType { get; internal set; }
		public bool preloadAudioData { get; internal set; } = true;
		public bool loadInBackground { get; internal set; }
		public bool ambisonic => false;
		public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loaded;
		public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
		public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }
		/* Interleaved samples, wrapping at the clip's end as Unity's GetData/SetData do; null until SetData (silence). */
		float[] m_Data;
		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++) data[i] = m_Data != null ? m_Data[(offsetSamples * channels + i) % m_Data.Length] : 0f;
			return true;
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			if (m_Data == null) m_Data = new float[samples * channels];
			for (int i = 0; i < data.Length; i++) m_Data[(offsetSamples * channels + i) % m_Data.Length] = data[i];
			return true;
		}
		/* One channel's sample at sample index i; 0 outside the clip or without data. */
		internal float Sample(int i, int channel) { return m_Data != null && i >= 0 && i < samples ? m_Data[i * channels + Math.Min(channel, channels - 1)] : 0f; }

		public delegate void PCMReaderCallback(float[] data);
		public delegate void PCMSetPositionCallback(int position);
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback = null)
		{ return Create(name, lengthSamples, channels, frequency, stream); }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, bool _3D)
		{ return Create(name, lengthSamples, channels, frequency, stream); }
	}

	public class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		bool m_Playing, m_Paused;
		float m_Time, m_Delay, m_OneShot;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; m_Time = 0f; } }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }
		public bool spatialize { get; set; }
		public bool spatializePostEffects { get; set; }
		public float panStereo { get; set; }
		public float reverbZoneMix { get; set; } = 1f;
		public float dopplerLevel { get; set; } = 1f;
		public float spread { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		[Obsolete] public float panLevel { get { return spatialBlend; } set { spatialBlend = value; } }
		[Obsolete] public float pan { get { return panStereo; } set { panStereo = value; } }
		Dictionary<AudioSourceCurveType, AnimationCurve> f_Curves = new Dictionary<AudioSourceCurveType, AnimationCurve>();
		int m_Owner;
		Dictionary<AudioSourceCurveType, AnimationCurve> m_Curves
		{
			get { if (m_Owner != GetInstanceID()) { f_Curves = new Dictionary<AudioSourceCurveType, AnimationCurve>(f_Curves); m_Owner = GetInstanceID(); } return f_Curves; }
		}

		public bool isPlaying => (m_Playing && !m_Paused) || m_OneShot > 0f;
		public bool isVirtual => false;
		public float time
		{
			get { return m_Time; }
			set { m_Time = m_Clip != null ? Mathf.Clamp(value, 0f, m_Clip.length) : 0f; }
		}
		public int timeSamples
		{
			get { return m_Clip != null ? (int)(m_Time * m_Clip.frequency) : 0; }
			set { time = m_Clip != null && m_Clip.frequency > 0 ? (float)value / m_Clip.frequency : 0f; }
		}

		bool Live => this != null && isActiveAndEnabled;

		public void Play()
		{
			if (!Live || m_Clip == null) return;
			if (m_Playing && !m_Paused) m_Time = 0f;	// playing again restarts; a stopped source starts at its set time
			m_Playing = true; m_Paused = false; m_Delay = 0f;
		}
		public void Play(ulong delay) { PlayDelayed(m_Clip != null && m_Clip.frequency > 0 ? (float)delay / 44100f : 0f); }
		public void PlayDelayed(float delay) { Play(); if (m_Playing) m_Delay = Mathf.Max(0f, delay); }
		public void PlayScheduled(double time) { PlayDelayed((float)(time - AudioSettings.dspTime)); }
		/// <summary>
		/// Scheduled start and end times are ignored here, while Unity moves a scheduled source's
		/// start or end time.
		/// </summary>
		public void SetScheduledStartTime(double time) { }
		public void SetScheduledEndTime(double time) { }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// This stub ignores volumeScale and never reads the clip's samples. It only keeps
		/// isPlaying true for the clip's length divided by the absolute pitch, with a floor of
		/// 0.01. For example, a 2 s clip at pitch 0.5 counts as 4 s. Unity plays the clip mixed at
		/// the scaled volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!Live || clip == null) return;
			m_OneShot = Mathf.Max(m_OneShot, clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f));
		}
		public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; m_Delay = 0f; m_OneShot = 0f; }
		public void Pause() { if (m_Playing) m_Paused = true; }
		public void UnPause() { m_Paused = false; }
		/* The spectrum of what the source plays: 2n samples of the channel from the play position, taken at the output rate
		 * (pitch applied), windowed; bin k (k * outputSampleRate / 2n Hz) is the DFT magnitude over the window's sum, so a
		 * sine of amplitude a peaks near a / 2. A stopped source gives zeros. */
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			int n = samples.Length, m = 2 * n;
			float[] x = new float[m];
			float sum = 0f;
			for (int j = 0; j < m && m_Playing && !m_Paused; j++)
			{
				float w = Window(window, j, m);
				x[j] = w * m_Clip.Sample((int)((m_Time + j * pitch / AudioSettings.outputSampleRate) * m_Clip.frequency), channel);
				sum += w;
			}
			for (int k = 0; k < n; k++)
			{
				double re = 0, im = 0;
				for (int j = 0; j < m; j++) { re += x[j] * Math.Cos(Math.PI * k * j / n); im -= x[j] * Math.Sin(Math.PI * k * j / n); }
				samples[k] = sum > 0f ? (float)(Math.Sqrt(re * re + im * im) / sum) : 0f;
			}
		}
		public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window) { float[] s = new float[numSamples]; GetSpectrumData(s, channel, window); return s; }
		static float Window(FFTWindow window, int j, int m)
		{
			double a = 2 * Math.PI * j / (m - 1);
			switch (window)
			{
				case FFTWindow.Triangle: return 1f - Math.Abs(2f * j / (m - 1) - 1f);
				case FFTWindow.Hamming: return (float)(0.54 - 0.46 * Math.Cos(a));
				case FFTWindow.Hanning: return (float)(0.5 - 0.5 * Math.Cos(a));
				case FFTWindow.Blackman: return (float)(0.42 - 0.5 * Math.Cos(a) + 0.08 * Math.Cos(2 * a));
				case FFTWindow.BlackmanHarris: return (float)(0.35875 - 0.48829 * Math.Cos(a) + 0.14128 * Math.Cos(2 * a) - 0.01168 * Math.Cos(3 * a));
				default: return 1f;
			}
		}
		/// <summary>
		/// The output buffer is always zeros here, while Unity fills it with the samples the source
		/// is currently playing.
		/// </summary>
		public void GetOutputData(float[] samples, int channel) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
		public float[] GetOutputData(int numSamples, int channel) { return new float[numSamples]; }
		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { m_Curves[type] = curve; }
		public AnimationCurve GetCustomCurve(AudioSourceCurveType type) { AnimationCurve c; return m_Curves.TryGetValue(type, out c) ? c : null; }
		/// <summary>
		/// This always returns false, as if no spatializer plugin took the parameter. With a
		/// plugin, Unity passes the value on.
		/// </summary>
		public bool SetSpatializerFloat(int index, float value) { return false; }
		public bool GetSpatializerFloat(int index, out float value) { value = 0f; return false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip; s.spatialBlend = 1f; s.volume = volume;
			s.Play();
			Object.Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		}

		// playOnAwake plays the clip when the source is enabled; disabling stops it
		void OnEnable() { if (playOnAwake && m_Clip != null && !m_Playing) Play(); }
		void OnDisable() { m_Playing = false; m_Paused = false; m_OneShot = 0f; m_Time = 0f; }
		void LateUpdate() { Tick(Time.unscaledDeltaTime); }

		internal void Tick(float dt)
		{
			if (AudioListener.pause && !ignoreListenerPause) return;
			float step = dt * pitch;
			if (m_OneShot > 0f) m_OneShot = Mathf.Max(0f, m_OneShot - dt);
			if (!m_Playing || m_Paused) return;
			if (m_Delay > 0f) { m_Delay -= dt; if (m_Delay > 0f) return; step = -m_Delay * pitch; m_Delay = 0f; }
			float len = m_Clip != null ? m_Clip.length : 0f;
			m_Time += step;
			if (m_Time >= len || m_Time < 0f)
			{
				if (loop && len > 0f) m_Time = Mathf.Repeat(m_Time, len);
				else { m_Playing = false; m_Time = 0f; }
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
		/// <summary>
		/// The listener's output and spectrum are always zeros here, unlike Unity, which returns
		/// the mixed audio being heard.
		/// </summary>
		public static void GetOutputData(float[] samples, int channel) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { if (samples != null) Array.Clear(samples, 0, samples.Length); }
		internal static void Reset() { volume = 1f; pause = false; }
	}

	public struct AudioConfiguration
	{
		public AudioSpeakerMode speakerMode;
		public int dspBufferSize;
		public int sampleRate;
		public int numRealVoices;
		public int numVirtualVoices;
	}

	public sealed class AudioSettings
	{
		static AudioConfiguration s_Config = new AudioConfiguration { speakerMode = AudioSpeakerMode.Stereo, dspBufferSize = 1024, sampleRate = 48000, numRealVoices = 32, numVirtualVoices = 512 };
		public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);
		public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged;
		/// <summary>
		/// This is a fixed Stereo here, while Unity reports what the output device supports.
		/// </summary>
		public static AudioSpeakerMode driverCapabilities => AudioSpeakerMode.Stereo;
		public static AudioSpeakerMode speakerMode { get { return s_Config.speakerMode; } set { s_Config.speakerMode = value; } }
		public static int outputSampleRate { get { return s_Config.sampleRate; } set { s_Config.sampleRate = value; } }
		/// <summary>
		/// This follows Time.realtimeSinceStartup here, whereas Unity's dspTime is the audio
		/// system's own clock, counted from the samples it has processed.
		/// </summary>
		public static double dspTime => Time.realtimeSinceStartup;
		public static AudioConfiguration GetConfiguration() { return s_Config; }
		public static bool Reset(AudioConfiguration config)
		{
			s_Config = config;
			OnAudioConfigurationChanged?.Invoke(false);
			return true;
		}
		/// <summary>
		/// numBuffers is always 4 here, while in Unity it depends on the platform and the audio
		/// configuration.
		/// </summary>
		public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = s_Config.dspBufferSize; numBuffers = 4; }
	}

	public sealed class AudioReverbZone : Behaviour
	{
		public float minDistance { get; set; } = 10f;
		public float maxDistance { get; set; } = 15f;
		public AudioReverbPreset reverbPreset { get; set; } = AudioReverbPreset.Generic;
		public int room { get; set; } = -1000;
		public int roomHF { get; set; } = -100;
		public int roomLF { get; set; }
		public float decayTime { get; set; } = 1.49f;
		public float reverbDelay { get; set; } = 0.011f;
		public int reverb { get; set; } = 200;
	}

	public sealed class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
		public float lowpassResonanceQ { get; set; } = 1f;
		public AnimationCurve customCutoffCurve { get; set; }
	}

	public sealed class AudioHighPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
		public float highpassResonanceQ { get; set; } = 1f;
	}

	public sealed class AudioEchoFilter : Behaviour
	{
		public float delay { get; set; } = 500f;
		public float decayRatio { get; set; } = 0.5f;
		public float dryMix { get; set; } = 1f;
		public float wetMix { get; set; } = 1f;
	}

	public sealed class AudioReverbFilter : Behaviour
	{
		public AudioReverbPreset reverbPreset { get; set; } = AudioReverbPreset.User;
		public float dryLevel { get; set; }
		public float room { get; set; }
		public float roomHF { get; set; }
		public float decayTime { get; set; } = 1f;
		public float reverbLevel { get; set; }
	}
}

namespace UnityEngine.Audio
{
	public enum AudioMixerUpdateMode { Normal = 0, UnscaledTime = 1 }

	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
		readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
		readonly List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();

		public AudioMixer() { }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public AudioMixerUpdateMode updateMode { get; set; }
		internal AudioMixerSnapshot m_Current;

		/// <summary>
		/// This stub accepts and stores any non-null name. Unity's SetFloat and GetFloat return
		/// false for a name that is not an exposed parameter of the mixer.
		/// </summary>
		public bool SetFloat(string name, float value) { if (name == null) return false; m_Values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { value = 0f; return name != null && m_Values.TryGetValue(name, out value); }
		public bool ClearFloat(string name) { return name != null && m_Values.Remove(name); }

		/* Groups are found by name (a path's last part); "Master" or any asked-for name is made on first use. */
		internal AudioMixerGroup Group(string name)
		{
			AudioMixerGroup g = m_Groups.Find(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase));
			if (g == null) m_Groups.Add(g = new AudioMixerGroup { name = name, audioMixer = this });
			return g;
		}
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			if (m_Groups.Count == 0) Group("Master");
			if (string.IsNullOrEmpty(subPath)) return m_Groups.ToArray();
			string last = subPath.Substring(subPath.LastIndexOf('/') + 1);
			List<AudioMixerGroup> found = m_Groups.FindAll(x => x.name.IndexOf(last, StringComparison.OrdinalIgnoreCase) >= 0);
			// Unity returns an empty array when no group matches. This stub instead adds and
			// returns a new group named after the last part of the path.
			if (found.Count == 0) found.Add(Group(last));
			return found.ToArray();
		}
		public AudioMixerSnapshot FindSnapshot(string name)
		{
			AudioMixerSnapshot s = m_Snapshots.Find(x => x.name == name);
			// An unknown name creates and stores a new snapshot here, whereas Unity's FindSnapshot
			// returns null.
			if (s == null) m_Snapshots.Add(s = new AudioMixerSnapshot { name = name, audioMixer = this });
			return s;
		}
		public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
		{
			if (snapshots == null || snapshots.Length == 0) return;
			int best = 0;
			// Only the snapshot with the largest weight becomes current, at once. A tie keeps the
			// earlier one, and a null weights array picks the first. Unity blends all the
			// snapshots by their weights over timeToReach.
			for (int i = 1; i < snapshots.Length && weights != null && i < weights.Length; i++) if (weights[i] > weights[best]) best = i;
			m_Current = snapshots[best];
		}
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; internal set; }
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }
		/// <summary>
		/// The switch happens immediately here, and timeToReach is ignored. Unity fades to the
		/// snapshot over that time.
		/// </summary>
		public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.m_Current = this; }
	}
}
