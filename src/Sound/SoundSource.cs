/*
 * Drives one pooled sound slot through Stopped, Playing and FadeOut. The owner fills used,
 * soundInfo, audioSource and its clip, then calls Play, which the manager's playCallback may veto.
 * Update then ramps the volume, runs fade-outs, follows targetObject and stops when the clip ends.
 * Every exit ends in StopImmediately, which frees the slot, releases the clip to the manager's
 * pool, reports stopCallback once and deactivates the object.
 */
using UnityEngine;

namespace Sound
{
	public class SoundSource : MonoBehaviour
	{
		public enum PlayState
		{
			Stopped,
			Playing,
			FadeOut
		}
		
		private const string STOP_AUDIO_GAMEOBJECT_NAME = "(stopped)";
		
		public SoundManager	soundManager;
		public SoundInfo	soundInfo;
		
		public AudioSource	audioSource;
		public Transform	transform;
		public Transform	targetObject;
		/// <summary>
		/// Marks the slot as taken; while false, Update deactivates the object and Play, Stop and
		/// StopImmediately do nothing.
		/// </summary>
		public bool			used;
		public bool			is3D;
		public bool			pause;
		
		public AudioEmitter audioEmitter;
		
		public float	volume		= 1.0f;
		
		public string	soundName	= string.Empty;
		public string	aliasName	= string.Empty;
		
		public PlayState state
		{
			get;
			private set;
		}
		
		private void Awake()
		{
			this.state = PlayState.Stopped;
			this.gameObject.name = STOP_AUDIO_GAMEOBJECT_NAME;
			this.transform = this.gameObject.GetComponent<Transform>();
		}
		
		private void OnDisable()
		{
			this.StopImmediately();
		}
		
		private void Update()
		{
			if (!this.used)
			{
				this.gameObject.SetActive(false);
				return;
			}
			
			if (!this.pause)
			{
				switch (this.state)
				{
					case PlayState.Playing:
						if (this.audioSource == null || this.audioSource.clip == null || !this.audioSource.isPlaying)
						{
							this.StopImmediately();
						}
						else
						{
							// The volume moves toward the target at 0.4 per second in either
							// direction, so going from 0 to 1 takes 2.5 seconds, about 0.0067 per
							// frame at 60 fps. Occluded sounds skip this because the emitter
							// handles their volume.
							if (this.volume != this.audioSource.volume && !this.soundInfo.occlusion)
							{
								if (this.volume > this.audioSource.volume)
								{
									this.audioSource.volume = Mathf.Min(
										this.audioSource.volume + Time.deltaTime * 0.4f,
										this.volume
									);
								}
								else
								{
									this.audioSource.volume = Mathf.Max(
										this.audioSource.volume - Time.deltaTime * 0.4f,
										this.volume
									);
								}
							}
						}
						break;
						
					case PlayState.FadeOut:
						if (this.audioSource == null || this.audioSource.clip == null || !this.audioSource.isPlaying)
						{
							this.StopImmediately();
						}
						else
						{
							// Fade-out uses the same rate of 0.4 per second, so full volume
							// reaches 0 in 2.5 seconds and the slot is then released.
							this.audioSource.volume = Mathf.Max(this.audioSource.volume - Time.deltaTime * 0.4f, 0.0f);
							if (this.audioSource.volume == 0.0f)
							{
								this.StopImmediately();
							}
						}
						break;
				}
			}
			
			if (this.targetObject != null && !this.soundInfo.occlusion)
			{
				this.transform.position = this.targetObject.position;
			}
		}
		
		public void Play(bool fadeIn = false)
		{
			if (!this.used)
			{
				return;
			}
			
			if (this.state != PlayState.Stopped)
			{
				return;
			}
			
			// A false return from playCallback vetoes the sound and frees the slot.
			if (this.soundManager != null && this.soundManager.playCallback != null && !this.soundManager.playCallback(this.soundName, this.aliasName, this))
			{
				this.StopImmediately();
				return;
			}
			
			// A clip that is already playing counts as an invalid slot, so the slot is released
			// rather than restarted.
			if (this.audioSource == null || this.audioSource.clip == null || this.audioSource.isPlaying)
			{
				this.StopImmediately();
				return;
			}
			
			this.gameObject.SetActive(true);
			this.state = PlayState.Playing;
			
			if (this.soundInfo.occlusion && this.is3D)
			{
				this.audioSource.volume = volume;
				if (this.targetObject != null)
				{
					audioEmitter.ParentTransformCache = targetObject.transform;
				}
				this.audioEmitter.EnableEmitter();
			}
			else
			{
				this.audioSource.volume = (fadeIn) ? 0.0f : this.volume;
			}
			this.audioSource.Play();
		}
		
		public void Stop(bool fadeOut)
		{
			if (!this.used)
			{
				return;
			}
			
			if (this.audioSource == null || this.audioSource.clip == null)
			{
				this.StopImmediately();
				return;
			}
			
			// A looping clip always fades out, because it would never end on its own. A one-shot
			// clip stopped without fadeOut is cut at once.
			bool isLoop = (fadeOut || this.audioSource.loop);
			if (this.state == PlayState.Stopped || !isLoop)
			{
				this.StopImmediately();
				return;
			}
			
			// stopCallback fires only on the step from Playing to FadeOut. A second Stop during
			// the fade, and the later StopImmediately that sees FadeOut, both skip it.
			bool wasPlaying = (this.state == PlayState.Playing);
			this.state = PlayState.FadeOut;
			
			if (this.soundManager != null && this.soundManager.isPlayingMusic && this.soundManager.playingMusic == this)
			{
				this.soundManager.isPlayingMusic = false;
			}
			
			if ((this.soundManager != null) && (this.soundManager.stopCallback != null) && wasPlaying)
			{
				this.soundManager.stopCallback(this.soundName, this.aliasName, this);
			}
		}
		
		public void StopAndUloadAudioData()
		{
			// The clip is read first because StopImmediately clears audioSource.clip.
			AudioClip clip = this.audioSource.clip;
			this.StopImmediately();
			if (clip)
			{
				clip.UnloadAudioData();
			}
		}
		
		public void StopImmediately()
		{
			if (!this.used)
			{
				return;
			}
			
			bool wasPlaying = (this.state == PlayState.Playing);
			// used is cleared before the callbacks and before SetActive(false). The OnDisable that
			// SetActive triggers, or a callback that stops this source again, then returns at the
			// first check.
			this.used = false;
			this.state = PlayState.Stopped;
			this.soundManager.AudioClipPool.ReleaseAudioClip(this.soundName);
			
			if (this.soundManager != null && this.soundManager.isPlayingMusic && this.soundManager.playingMusic == this)
			{
				this.soundManager.isPlayingMusic = false;
			}
			
			if (this.soundManager != null && this.soundManager.stopCallback != null && wasPlaying)
			{
				this.soundManager.stopCallback(this.soundName, this.aliasName, this);
			}
			
			if (this.audioSource != null)
			{
				if (this.audioSource.isPlaying)
				{
					this.audioSource.Stop();
				}
				if (this.audioSource.clip != null)
				{
					this.audioSource.clip = null;
				}
			}
			
			this.gameObject.name = STOP_AUDIO_GAMEOBJECT_NAME;
			this.gameObject.SetActive(false);
		}
	}
}
