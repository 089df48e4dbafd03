/*
 * Shares the audio clips that the sound manager plays. GetAudioClip loads a sound's clip from the
 * sound asset bundles through ResourceLoader the first time and counts one use per call;
 * ReleaseAudioClip gives one use back, by sound name or by clip name, and when the last use ends
 * the clip's audio data is unloaded and the clip is dropped, so the next play loads it again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Sound
{
	public class AudioClipPool
	{
		private class PooledClip
		{
			public string		assetPath;
			public AudioClip	clip;
			public int			refCount;
		}
		
		/// <summary>
		/// Keyed by sound name. A clip is found here by its own name too, because BGMAudio releases
		/// by clip name while SoundSource releases by sound name.
		/// </summary>
		private Dictionary<string, PooledClip> clips = new Dictionary<string, PooledClip>();
		
		/// <summary>
		/// Returns the clip of soundName, loading it from assetPath (a path under the sound root;
		/// ResourceLoader keeps only its file name) when it is not pooled yet, and counts one use.
		/// Returns null, counting nothing, when the loader is not ready or the clip is missing.
		/// </summary>
		public AudioClip GetAudioClip(string soundName, string assetPath)
		{
			PooledClip pooled;
			if (this.clips.TryGetValue(soundName, out pooled) && pooled.assetPath == assetPath && pooled.clip != null)
			{
				pooled.refCount++;
				return pooled.clip;
			}
			
			AudioClip clip = LoadAudioClip(assetPath);
			if (clip == null)
			{
				return null;
			}
			
			if (pooled == null)
			{
				pooled = new PooledClip();
				this.clips.Add(soundName, pooled);
			}
			
			// A clip of another path (the voice language changed) takes the place of the old one.
			// The sources still playing the old clip keep their count, which is given back under
			// the same sound name.
			pooled.assetPath = assetPath;
			pooled.clip = clip;
			pooled.refCount++;
			return clip;
		}
		
		/// <summary>
		/// Gives back one use of the clip named by a sound name or a clip name. Names that are not
		/// pooled are ignored.
		/// </summary>
		public void ReleaseAudioClip(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			
			string key = FindKey(name);
			if (key == null)
			{
				return;
			}
			
			PooledClip pooled = this.clips[key];
			pooled.refCount--;
			if (pooled.refCount <= 0)
			{
				this.clips.Remove(key);
				if (pooled.clip != null)
				{
					pooled.clip.UnloadAudioData();
				}
			}
		}
		
		/// <summary>
		/// Drops every pooled clip without unloading it.
		/// </summary>
		public void Clear()
		{
			this.clips.Clear();
		}
		
		private string FindKey(string name)
		{
			if (this.clips.ContainsKey(name))
			{
				return name;
			}
			
			foreach (KeyValuePair<string, PooledClip> kv in this.clips)
			{
				if (kv.Value.clip != null && kv.Value.clip.name == name)
				{
					return kv.Key;
				}
			}
			return null;
		}
		
		private static AudioClip LoadAudioClip(string assetPath)
		{
			if (ResourceLoader.Instance == null || !ResourceLoader.Instance.IsReady)
			{
				Utils.WDLogger.LogWarning("AudioClipPool : ResourceLoader is not ready - " + assetPath);
				return null;
			}
			
			AudioClip clip = null;
			try
			{
				clip = ResourceLoader.Instance.Load<AudioClip>(ResourceLoader.ASSETBUNDLE.AT_SOUND, assetPath);
			}
			catch (System.Exception e)
			{
				// A name missing from the sound split info has no bundle, and the bundle manager
				// throws on the empty bundle name; the sound is then skipped like a missing clip.
				Utils.WDLogger.LogError("AudioClipPool : Failed to load " + assetPath + " - " + e.Message);
				return null;
			}
			
			if (clip == null)
			{
				Utils.WDLogger.LogWarning("AudioClipPool : AudioClip not found - " + assetPath);
			}
			return clip;
		}
	}
}
