/*
 * Plays the game's sounds by name. The constructor reads the sound table (one SoundInfo per sound
 * name) from the data bundle, finds the group of each MixerType in the game's audio mixer and
 * builds a pool of SoundSource slots per Channel from the channel's prefab, or in code when the
 * prefab is missing. A play takes a free slot of its channel, gets the clip from the AudioClipPool,
 * sets the slot's clip, volume, pitch, position and alias, and starts it; the slot then runs and
 * frees itself. Stops find slots by alias, where a trailing "*" matches every alias with that
 * prefix. PlayBGM makes a BGMAudio object named after the sound for BgmManager.
 * dontPlayAnySound refuses every play, dontPlaySound the in-game effects (ThreeD and TwoD).
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using System.Globalization;

namespace Sound
{
	public class SoundManager
	{
		private const string ROOT_GAMEOBJECT_NAME	= "SoundManager";
		private const string AUDIO_MIXER_PATH		= "Sound/GameAudioMixer";
		
		/// <summary>
		/// The mixer group of each MixerType, in MixerType order.
		/// </summary>
		private static readonly string[] MIXER_GROUP_NAMES = { "UI", "Bypass", "SFX", "BGM" };
		
		/// <summary>
		/// The sound table has these columns, separated by tabs: name, path, is3D, loop, volume,
		/// volumeRandom, pitch, pitchRandom, minDistance, maxDistance, occlusion, and an optional
		/// voice flag.
		/// </summary>
		private const int SOUND_TABLE_COLUMNS = 11;
		
		public static SoundManager instance
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Indexed by (int)MixerType. A group missing from the mixer, or every group when the mixer
		/// is missing, stays null.
		/// </summary>
		public AudioMixerGroup[] audioMixer
		{
			get;
			private set;
		}
		
		public AudioClipPool AudioClipPool
		{
			get;
			private set;
		}
		
		public bool					dontPlayAnySound;
		public bool					dontPlaySound;
		public PlaySoundCallback	playCallback;
		public StopSoundCallback	stopCallback;
		
		/// <summary>
		/// Set by PlayMusic; SoundSource clears it when playingMusic stops or starts fading out.
		/// </summary>
		public bool					isPlayingMusic;
		public SoundSource			playingMusic;
		
		private GameObject[]		prefabs;
		private SoundSource[][]		sources;
		private GameObject			root;
		private string				soundRootPath;
		private string[]			voiceSuffixes;
		private string				dataPath;
		private bool				dontDestroyOnLoad;
		private bool				soundTableRead;
		private bool				destroyed;
		private BGMAudio			replaceBgm;
		
		private Dictionary<string, SoundInfo>	soundInfos		= new Dictionary<string, SoundInfo>();
		private HashSet<string>					voiceSounds		= new HashSet<string>();
		private HashSet<string>					missingSounds	= new HashSet<string>();
		
		/// <param name="soundRootPath">Folder of the sound files; the table's paths are under it.</param>
		/// <param name="voiceSuffixes">File name suffixes of the voice languages after the first:
		/// voice 1 takes voiceSuffixes[0], voice 2 voiceSuffixes[1], and voice 0 none.</param>
		/// <param name="dataPath">The sound table, loaded from the data bundle by its file name.</param>
		/// <param name="dontDestroyOnLoad">Keeps the sound objects through scene loads.</param>
		public SoundManager(
			string prefab2D,
			string prefab3D,
			string prefabMusic,
			string prefabUI,
			int size2D,
			int size3D,
			int sizeMusic,
			int sizeUI,
			string soundRootPath,
			string[] voiceSuffixes,
			string dataPath,
			bool dontDestroyOnLoad
		)
		{
			instance = this;
			
			this.soundRootPath		= soundRootPath;
			this.voiceSuffixes		= voiceSuffixes;
			this.dataPath			= dataPath;
			this.dontDestroyOnLoad	= dontDestroyOnLoad;
			this.AudioClipPool		= new AudioClipPool();
			
			this.LoadAudioMixer();
			this.LoadSoundTable();
			
			// Prefabs and sizes come in Channel order.
			string[] prefabPaths = new string[] { prefab2D, prefab3D, prefabMusic, prefabUI };
			int[] sizes = new int[] { size2D, size3D, sizeMusic, sizeUI };
			
			this.prefabs = new GameObject[(int)Channel.Max];
			this.sources = new SoundSource[(int)Channel.Max][];
			for (int channel = 0; channel < (int)Channel.Max; channel++)
			{
				if (!string.IsNullOrEmpty(prefabPaths[channel]))
				{
					this.prefabs[channel] = Resources.Load(prefabPaths[channel], typeof(GameObject)) as GameObject;
				}
				
				this.sources[channel] = new SoundSource[Mathf.Max(sizes[channel], 0)];
				for (int i = 0; i < this.sources[channel].Length; i++)
				{
					this.sources[channel][i] = this.CreateSource((Channel)channel);
				}
			}
		}
		
		#region Play
		
		/// <summary>
		/// Plays a sound on the ThreeD channel at a fixed position.
		/// </summary>
		/// <returns>true if the sound started.</returns>
		public bool PlayAudioSFX(string sndName, string aliasName, Vector3 position)
		{
			if (!this.CanPlay(Channel.ThreeD))
			{
				return false;
			}
			
			SoundSource source = this.TakeSource(Channel.ThreeD, sndName, aliasName);
			if (source == null)
			{
				return false;
			}
			
			source.gameObject.transform.position = position;
			return this.StartSource(source, false);
		}
		
		/// <summary>
		/// Plays a sound on the ThreeD channel that follows the target while it plays.
		/// </summary>
		/// <returns>true if the sound started.</returns>
		public bool PlayAudioSFX(string sndName, string aliasName, GameObject target)
		{
			if (target == null)
			{
				Utils.WDLogger.LogWarning("SoundManager : no target for " + sndName);
				return false;
			}
			
			if (!this.CanPlay(Channel.ThreeD))
			{
				return false;
			}
			
			SoundSource source = this.TakeSource(Channel.ThreeD, sndName, aliasName);
			if (source == null)
			{
				return false;
			}
			
			source.targetObject = target.transform;
			source.gameObject.transform.position = target.transform.position;
			return this.StartSource(source, false);
		}
		
		/// <summary>
		/// Plays a sound on the TwoD channel, which bypasses the 3D position.
		/// </summary>
		/// <returns>true if the sound started.</returns>
		public bool PlayAudioBypass(string sndName, string aliasName = "")
		{
			if (!this.CanPlay(Channel.TwoD))
			{
				return false;
			}
			
			SoundSource source = this.TakeSource(Channel.TwoD, sndName, aliasName);
			return source != null && this.StartSource(source, false);
		}
		
		/// <summary>
		/// Plays an interface sound on the UI channel.
		/// </summary>
		/// <returns>true if the sound started.</returns>
		public bool PlayAudioUI(string sndName, string aliasName = "")
		{
			if (!this.CanPlay(Channel.UI))
			{
				return false;
			}
			
			SoundSource source = this.TakeSource(Channel.UI, sndName, aliasName);
			return source != null && this.StartSource(source, false);
		}
		
		/// <summary>
		/// Plays music on the Music channel with a fade-in, fading out the music that played
		/// before. The same music already playing goes on without restarting.
		/// </summary>
		/// <returns>true if the music is playing.</returns>
		public bool PlayMusic(string sndName, string aliasName)
		{
			if (!this.CanPlay(Channel.Music))
			{
				return false;
			}
			
			if (this.isPlayingMusic && this.playingMusic != null && this.playingMusic.used
				&& this.playingMusic.state == SoundSource.PlayState.Playing && this.playingMusic.soundName == sndName)
			{
				this.playingMusic.aliasName = aliasName ?? string.Empty;
				return true;
			}
			
			this.StopMusic(true);
			
			SoundSource source = this.TakeSource(Channel.Music, sndName, aliasName);
			if (source == null || !this.StartSource(source, true))
			{
				return false;
			}
			
			this.isPlayingMusic = true;
			this.playingMusic = source;
			return true;
		}
		
		/// <summary>
		/// Plays a background track as a BGMAudio object named sndName, which registers itself
		/// with BgmManager. A Stack track whose name is already stacked goes on; any other type
		/// takes the single current slot and first removes the track this manager put there.
		/// </summary>
		/// <returns>true if the track is playing.</returns>
		public bool PlayBGM(string sndName, bool useFade, eBgmType bgmType)
		{
			if (this.destroyed || this.dontPlayAnySound || string.IsNullOrEmpty(sndName))
			{
				return false;
			}
			
			// BgmManager keeps only the first stacked track of a name, so a second one would be
			// out of its reach.
			if (bgmType == eBgmType.Stack && BgmManager.ContainsPlayingStackBgm(sndName))
			{
				return true;
			}
			
			SoundInfo info = this.GetSoundInfo(sndName);
			if (info == null)
			{
				return false;
			}
			
			AudioClip clip = this.AudioClipPool.GetAudioClip(sndName, this.GetAssetPath(sndName, info));
			if (clip == null)
			{
				return false;
			}
			
			if (bgmType != eBgmType.Stack && this.replaceBgm != null)
			{
				// Stopped without fade so that it leaves the current slot before its successor
				// takes it.
				this.replaceBgm.UseFade = false;
				this.replaceBgm.Stop();
			}
			
			GameObject bgmObject = new GameObject(sndName);
			if (this.dontDestroyOnLoad)
			{
				UnityEngine.Object.DontDestroyOnLoad(bgmObject);
			}
			
			// BGMAudio finds its AudioSource and FadeTimeComponent in Awake, so they come first.
			AudioSource audioSource = bgmObject.AddComponent<AudioSource>();
			bgmObject.AddComponent<FadeTimeComponent>();
			BGMAudio bgm = bgmObject.AddComponent<BGMAudio>();
			
			audioSource.playOnAwake		= false;
			audioSource.clip			= clip;
			audioSource.loop			= info.loop;
			audioSource.pitch			= info.pitch + RandomRange(info.pitchRandom);
			audioSource.spatialBlend	= 0.0f;
			if (this.audioMixer[(int)MixerType.MT_BGM] != null)
			{
				audioSource.outputAudioMixerGroup = this.audioMixer[(int)MixerType.MT_BGM];
			}
			
			bgm.MaxVolume	= Mathf.Clamp01(info.volume + RandomRange(info.volumeRandom));
			bgm.UseFade		= useFade;
			bgm.BgmType		= bgmType;
			bgm.Play();
			
			if (bgmType != eBgmType.Stack)
			{
				this.replaceBgm = bgm;
			}
			return true;
		}
		
		/// <summary>
		/// Fills a free TwoD slot with the sound without playing it; the caller plays it with
		/// SoundSource.Play, or frees it with StopImmediately.
		/// </summary>
		public bool GetAudioSource2D(string sndName, string aliasName, out SoundSource sound)
		{
			sound = this.CanPlay(Channel.TwoD) ? this.TakeSource(Channel.TwoD, sndName, aliasName) : null;
			return sound != null;
		}
		
		/// <summary>
		/// Fills a free ThreeD slot with the sound without playing it; the caller places it, sets
		/// targetObject, and plays it with SoundSource.Play, or frees it with StopImmediately.
		/// </summary>
		public bool GetAudioSource3D(string sndName, string aliasName, out SoundSource sound)
		{
			sound = this.CanPlay(Channel.ThreeD) ? this.TakeSource(Channel.ThreeD, sndName, aliasName) : null;
			return sound != null;
		}
		
		#endregion
		
		#region Stop
		
		/// <summary>
		/// Stops every sound of every channel played under the alias, or under any alias starting
		/// with it when it ends in "*". A null or empty alias stops nothing.
		/// </summary>
		public void Stop(string aliasName, bool fadeOut = false)
		{
			if (string.IsNullOrEmpty(aliasName))
			{
				return;
			}
			
			for (int channel = 0; channel < (int)Channel.Max; channel++)
			{
				this.StopAlias((Channel)channel, aliasName, fadeOut);
			}
		}
		
		/// <summary>
		/// Stop for the ThreeD channel only.
		/// </summary>
		public void StopAudioSFX(string aliasName, bool fadeOut = false)
		{
			if (string.IsNullOrEmpty(aliasName))
			{
				return;
			}
			
			this.StopAlias(Channel.ThreeD, aliasName, fadeOut);
		}
		
		/// <summary>
		/// Stops every sound except music: the TwoD, ThreeD and UI channels.
		/// </summary>
		public void StopAll(bool fadeOut)
		{
			this.StopChannel(Channel.TwoD, fadeOut);
			this.StopChannel(Channel.ThreeD, fadeOut);
			this.StopChannel(Channel.UI, fadeOut);
		}
		
		/// <summary>
		/// Stops the Music channel.
		/// </summary>
		public void StopMusic(bool fadeOut)
		{
			this.StopChannel(Channel.Music, fadeOut);
			this.isPlayingMusic = false;
			this.playingMusic = null;
		}
		
		/// <summary>
		/// Cuts every sound of every channel at once, releasing their clips, as a level load does
		/// before it unloads the asset bundles.
		/// </summary>
		public void StopAllChannel()
		{
			if (this.sources == null)
			{
				return;
			}
			
			for (int channel = 0; channel < (int)Channel.Max; channel++)
			{
				SoundSource[] list = this.sources[channel];
				for (int i = 0; i < list.Length; i++)
				{
					if (list[i] != null && list[i].used)
					{
						list[i].StopImmediately();
					}
				}
			}
			
			this.isPlayingMusic = false;
			this.playingMusic = null;
		}
		
		/// <summary>
		/// Cuts every sound, destroys the sound objects and empties the clip pool. The manager
		/// plays nothing afterwards.
		/// </summary>
		public void Destroy()
		{
			if (this.destroyed)
			{
				return;
			}
			
			this.StopAllChannel();
			this.destroyed = true;
			
			if (this.root != null)
			{
				UnityEngine.Object.Destroy(this.root);
			}
			this.root = null;
			
			this.AudioClipPool.Clear();
			this.playCallback = null;
			this.stopCallback = null;
			
			if (instance == this)
			{
				instance = null;
			}
		}
		
		#endregion
		
		#region Slots
		
		private bool CanPlay(Channel channel)
		{
			if (this.destroyed || this.dontPlayAnySound)
			{
				return false;
			}
			
			if (this.dontPlaySound && (channel == Channel.ThreeD || channel == Channel.TwoD))
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Takes a free slot of the channel and fills it with the sound, ready to play. Returns null
		/// when the sound is unknown, its clip is missing or the channel has no slot left.
		/// </summary>
		private SoundSource TakeSource(Channel channel, string sndName, string aliasName)
		{
			if (string.IsNullOrEmpty(sndName))
			{
				return null;
			}
			
			SoundInfo info = this.GetSoundInfo(sndName);
			if (info == null)
			{
				return null;
			}
			
			SoundSource source = this.FindFreeSource(channel);
			if (source == null)
			{
				Utils.WDLogger.LogWarning("SoundManager : no free " + channel + " source for " + sndName);
				return null;
			}
			
			AudioClip clip = this.AudioClipPool.GetAudioClip(sndName, this.GetAssetPath(sndName, info));
			if (clip == null)
			{
				return null;
			}
			
			source.soundManager	= this;
			source.soundInfo	= info;
			source.soundName	= sndName;
			source.aliasName	= aliasName ?? string.Empty;
			source.is3D			= (channel == Channel.ThreeD) && info.is3D;
			source.pause		= false;
			source.targetObject	= null;
			source.volume		= Mathf.Clamp01(info.volume + RandomRange(info.volumeRandom));
			source.used			= true;
			
			AudioSource audioSource = source.audioSource;
			audioSource.clip			= clip;
			audioSource.loop			= info.loop;
			audioSource.volume			= source.volume;
			audioSource.pitch			= info.pitch + RandomRange(info.pitchRandom);
			audioSource.spatialBlend	= source.is3D ? 1.0f : 0.0f;
			audioSource.minDistance		= info.minDistance;
			audioSource.maxDistance		= info.maxDistance;
			
			// An occluded 3D sound hands its volume and position to the emitter when it plays.
			if (info.occlusion && source.is3D && source.audioEmitter == null)
			{
				source.audioEmitter = source.GetComponent<AudioEmitter>();
				if (source.audioEmitter == null)
				{
					source.audioEmitter = source.gameObject.AddComponent<AudioEmitter>();
				}
			}
			
			source.gameObject.name = sndName;
			return source;
		}
		
		/// <returns>true if the slot is playing after Play, which playCallback may veto.</returns>
		private bool StartSource(SoundSource source, bool fadeIn)
		{
			source.Play(fadeIn);
			return source.used && source.state != SoundSource.PlayState.Stopped;
		}
		
		/// <summary>
		/// Returns the first slot not in use. When every slot is in use, the quietest slot that is
		/// fading out is cut and returned. A slot destroyed with its scene is built again.
		/// </summary>
		private SoundSource FindFreeSource(Channel channel)
		{
			SoundSource[] list = this.sources[(int)channel];
			SoundSource fading = null;
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] == null)
				{
					list[i] = this.CreateSource(channel);
				}
				
				if (!list[i].used)
				{
					return list[i];
				}
				
				if (list[i].state == SoundSource.PlayState.FadeOut
					&& (fading == null || list[i].audioSource.volume < fading.audioSource.volume))
				{
					fading = list[i];
				}
			}
			
			if (fading != null)
			{
				fading.StopImmediately();
			}
			return fading;
		}
		
		/// <summary>
		/// Builds one inactive slot under the root object: an instance of the channel's prefab, or
		/// an empty object, given an AudioSource and a SoundSource if it has none, and routed to
		/// the channel's mixer group.
		/// </summary>
		private SoundSource CreateSource(Channel channel)
		{
			GameObject prefab = this.prefabs[(int)channel];
			GameObject sourceObject;
			if (prefab != null)
			{
				sourceObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
				// Activated once so that SoundSource.Awake runs before the slot is used.
				sourceObject.SetActive(true);
			}
			else
			{
				sourceObject = new GameObject(channel.ToString());
			}
			sourceObject.transform.SetParent(this.GetRoot());
			
			AudioSource audioSource = sourceObject.GetComponent<AudioSource>();
			if (audioSource == null)
			{
				audioSource = sourceObject.AddComponent<AudioSource>();
			}
			
			SoundSource source = sourceObject.GetComponent<SoundSource>();
			if (source == null)
			{
				source = sourceObject.AddComponent<SoundSource>();
			}
			
			source.soundManager	= this;
			source.audioSource	= audioSource;
			source.is3D			= (channel == Channel.ThreeD);
			source.used			= false;
			
			AudioMixerGroup group = this.audioMixer[(int)GetMixerType(channel)];
			if (group != null)
			{
				audioSource.outputAudioMixerGroup = group;
			}
			audioSource.spatialBlend = source.is3D ? 1.0f : 0.0f;
			// SoundSource.Play starts the clip itself after activating the slot.
			audioSource.playOnAwake = false;
			
			sourceObject.SetActive(false);
			return source;
		}
		
		private Transform GetRoot()
		{
			if (this.root == null)
			{
				this.root = new GameObject(ROOT_GAMEOBJECT_NAME);
				if (this.dontDestroyOnLoad)
				{
					UnityEngine.Object.DontDestroyOnLoad(this.root);
				}
			}
			return this.root.transform;
		}
		
		private void StopChannel(Channel channel, bool fadeOut)
		{
			if (this.sources == null)
			{
				return;
			}
			
			SoundSource[] list = this.sources[(int)channel];
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] != null && list[i].used)
				{
					list[i].Stop(fadeOut);
				}
			}
		}
		
		private void StopAlias(Channel channel, string aliasName, bool fadeOut)
		{
			if (this.sources == null)
			{
				return;
			}
			
			SoundSource[] list = this.sources[(int)channel];
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] != null && list[i].used && MatchAlias(list[i].aliasName, aliasName))
				{
					list[i].Stop(fadeOut);
				}
			}
		}
		
		/// <summary>
		/// "Guard*" matches "Guard_Whistle" and "Guard_Chase"; anything else must be equal. Sounds
		/// played without an alias never match.
		/// </summary>
		private static bool MatchAlias(string slotAlias, string aliasName)
		{
			if (string.IsNullOrEmpty(slotAlias))
			{
				return false;
			}
			
			if (aliasName[aliasName.Length - 1] == '*')
			{
				return slotAlias.StartsWith(aliasName.Substring(0, aliasName.Length - 1), System.StringComparison.Ordinal);
			}
			return slotAlias == aliasName;
		}
		
		private static MixerType GetMixerType(Channel channel)
		{
			switch (channel)
			{
				case Channel.TwoD:
					return MixerType.MT_BYPASS;
				case Channel.ThreeD:
					return MixerType.MT_INGAME;
				case Channel.Music:
					return MixerType.MT_BGM;
				default:
					return MixerType.MT_UI;
			}
		}
		
		private static float RandomRange(float range)
		{
			return (range > 0.0f) ? Random.Range(-range, range) : 0.0f;
		}
		
		#endregion
		
		#region Data
		
		private void LoadAudioMixer()
		{
			this.audioMixer = new AudioMixerGroup[MIXER_GROUP_NAMES.Length];
			
			AudioMixer mixer = Resources.Load(AUDIO_MIXER_PATH, typeof(AudioMixer)) as AudioMixer;
			if (mixer == null)
			{
				Utils.WDLogger.LogWarning("SoundManager : AudioMixer not found - " + AUDIO_MIXER_PATH);
				return;
			}
			
			for (int i = 0; i < MIXER_GROUP_NAMES.Length; i++)
			{
				AudioMixerGroup[] groups = mixer.FindMatchingGroups(MIXER_GROUP_NAMES[i]);
				if (groups == null || groups.Length == 0)
				{
					Utils.WDLogger.LogWarning("SoundManager : AudioMixerGroup not found - " + MIXER_GROUP_NAMES[i]);
					continue;
				}
				
				// FindMatchingGroups also returns the groups below a match, so the one with the
				// exact name is preferred.
				this.audioMixer[i] = groups[0];
				for (int j = 0; j < groups.Length; j++)
				{
					if (groups[j] != null && groups[j].name == MIXER_GROUP_NAMES[i])
					{
						this.audioMixer[i] = groups[j];
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Reads the sound table once the ResourceLoader is ready; until then each play tries again.
		/// </summary>
		private void LoadSoundTable()
		{
			if (this.soundTableRead)
			{
				return;
			}
			
			if (ResourceLoader.Instance == null || !ResourceLoader.Instance.IsReady)
			{
				return;
			}
			this.soundTableRead = true;
			
			TextAsset table = null;
			try
			{
				table = ResourceLoader.Instance.Load<TextAsset>(ResourceLoader.ASSETBUNDLE.AT_DATAS, this.dataPath);
			}
			catch (System.Exception e)
			{
				Utils.WDLogger.LogError("SoundManager : Failed to load " + this.dataPath + " - " + e.Message);
			}
			
			if (table == null)
			{
				Utils.WDLogger.LogError("SoundManager : sound table not found - " + this.dataPath);
				return;
			}
			
			this.ParseSoundTable(table.text);
		}
		
		/// <summary>
		/// One sound a line, its columns separated by tabs; blank lines and lines starting with '#'
		/// are skipped. Flags are 1/0 or true/false, numbers use '.' as the decimal point. A later
		/// line with the same name replaces an earlier one.
		/// </summary>
		private void ParseSoundTable(string text)
		{
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}
				
				string[] columns = line.Split('\t');
				if (columns.Length < SOUND_TABLE_COLUMNS)
				{
					Utils.WDLogger.LogWarning("SoundManager : " + this.dataPath + " line " + (i + 1) + " has " + columns.Length + " columns");
					continue;
				}
				
				try
				{
					string name = columns[0].Trim();
					SoundInfo info = new SoundInfo(
						columns[1].Trim().Replace('\\', '/'),
						ParseBool(columns[2]),
						ParseBool(columns[3]),
						ParseFloat(columns[4]),
						ParseFloat(columns[5]),
						ParseFloat(columns[6]),
						ParseFloat(columns[7]),
						ParseFloat(columns[8]),
						ParseFloat(columns[9]),
						ParseBool(columns[10])
					);
					
					this.soundInfos[name] = info;
					if (columns.Length > SOUND_TABLE_COLUMNS && columns[SOUND_TABLE_COLUMNS].Trim().Length > 0 && ParseBool(columns[SOUND_TABLE_COLUMNS]))
					{
						this.voiceSounds.Add(name);
					}
					else
					{
						this.voiceSounds.Remove(name);
					}
				}
				catch (System.FormatException)
				{
					Utils.WDLogger.LogWarning("SoundManager : " + this.dataPath + " line " + (i + 1) + " is not valid");
				}
			}
		}
		
		private static bool ParseBool(string value)
		{
			value = value.Trim();
			if (value == "1" || string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			if (value == "0" || string.Equals(value, "false", System.StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			throw new System.FormatException(value);
		}
		
		private static float ParseFloat(string value)
		{
			return float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		
		private SoundInfo GetSoundInfo(string sndName)
		{
			this.LoadSoundTable();
			
			SoundInfo info;
			if (this.soundInfos.TryGetValue(sndName, out info))
			{
				return info;
			}
			
			// Reported once a name: AudioPlayComponent asks again every frame.
			if (this.missingSounds.Add(sndName))
			{
				Utils.WDLogger.LogWarning("SoundManager : unknown sound - " + sndName);
			}
			return null;
		}
		
		/// <summary>
		/// The clip's path under the sound root. A voice sound's file name takes the suffix of the
		/// current voice language: "Voice/VO_01.wav" becomes "Voice/VO_01_EN.wav" for voice 1.
		/// </summary>
		private string GetAssetPath(string sndName, SoundInfo info)
		{
			string path = info.path;
			if (this.voiceSounds.Contains(sndName))
			{
				string suffix = this.GetVoiceSuffix();
				int dot = path.LastIndexOf('.');
				if (dot > path.LastIndexOf('/'))
				{
					path = path.Substring(0, dot) + suffix + path.Substring(dot);
				}
				else
				{
					path = path + suffix;
				}
			}
			
			if (string.IsNullOrEmpty(this.soundRootPath))
			{
				return path;
			}
			return this.soundRootPath + "/" + path;
		}
		
		private string GetVoiceSuffix()
		{
			if (global::Global.config == null || this.voiceSuffixes == null)
			{
				return string.Empty;
			}
			
			// Voice 0 (Korean and Japanese) is the original recording and has no suffix.
			int index = global::Global.config.voice - 1;
			if (index < 0 || index >= this.voiceSuffixes.Length)
			{
				return string.Empty;
			}
			return this.voiceSuffixes[index];
		}
		
		#endregion
	}
}
