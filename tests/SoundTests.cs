/*
 * J46 sound playback (SoundManager slots, AnimationAudioPlay, AudioPlayComponent), J47 music and
 * ambience (BGMAudio/BgmManager, AmbienceManager zones, EnviormentAudio triggers) and J48 occlusion
 * (AudioEmitter with AudioOccluder), played from the sound table and the sound bundles.
 */
using System.Linq;
using System.Reflection;
using StandIn;
using Sound;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays sounds through Global.soundManager and the sound components. It checks the pooled
/// SoundSource slots under the SoundManager object, the BGM stack, the ambience zones, the timed
/// environment groups and occlusion. Fresh resets the stage and the static registries before
/// creating Global. Playing finds the slots in use for a sound name, which several tests use to see
/// a sound start and end. Many components are built inactive and given their fields before
/// activation, and Host advances frames or seconds so that fades and delays can run.
/// </summary>
public class SoundTests
{
	/// A fresh world with Global created; the static sound registries are emptied as at a new launch.
	static void Fresh()
	{
		Stage.Fresh();
		((System.Collections.IDictionary)typeof(BgmManager).GetField("mStackPlayingBgmMap", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		// isLock is static too, and if a lock were left on, the zones would refuse to play.
		AmbienceManager.isLock = false;
		Global.Create();
	}

	internal static SoundSource[] Playing(string sound)
	{
		// Inactive children are included, and a slot counts only while used is set, so a freed
		// slot drops out even if its object remains.
		return GameObject.Find("SoundManager").GetComponentsInChildren<SoundSource>(true).Where(s => s.used && s.soundName == sound).ToArray();
	}

	[Fact]
	public void AnimationEventAndEnabledObjectPlayTheirSoundAndStopItOnDisable()
	{
		Stage.Fresh();
		GameObject guard = new GameObject("Guard");
		guard.SetActive(false);
		// Stage.Set writes the private audio name before activation, which is when the component
		// plays it.
		Stage.Set(guard.AddComponent<AudioPlayComponent>(), "m_AudioName", "whistle");
		guard.SetActive(true);
		Host.Frames(2);
		// Without Global, the enabled component plays nothing.
		Assert.False(Global.IsInitialized);

		Global.Create();
		Host.Frames(2);
		SoundSource whistle = Assert.Single(Playing("whistle"));
		// The alias is the object's name followed by the component's instance id.
		Assert.Equal("Guard" + guard.GetComponent<AudioPlayComponent>().GetInstanceID(), whistle.aliasName);
		Assert.True(whistle.audioSource.isPlaying);

		GameObject ghost = new GameObject("Ghost");
		ghost.transform.position = new Vector3(3f, 0f, 4f);
		ghost.AddComponent<AnimationAudioPlay>().PlayAudio("SFX_Char_Hit");
		SoundSource hit = Assert.Single(Playing("SFX_Char_Hit"));
		// The animation sound plays at its object's position.
		Assert.Equal(new Vector3(3f, 0f, 4f), hit.transform.position);

		guard.SetActive(false);
		ghost.SetActive(false);
		// Disabling the objects starts a fade-out, and both slots are free after three seconds.
		Assert.Equal(SoundSource.PlayState.FadeOut, whistle.state);
		Host.Seconds(3f);
		Assert.Empty(Playing("whistle"));
		Assert.Empty(Playing("SFX_Char_Hit"));
	}

	[Fact]
	public void FollowedSoundMovesWithItsTargetAndEndsWithItsClip()
	{
		Fresh();
		GameObject head = new GameObject("Head");
		// Passing a GameObject makes the slot follow it each frame; the clip ends and frees the
		// slot within 1.6 seconds, and an unknown sound name returns false.
		Assert.True(Global.soundManager.PlayAudioSFX("whistle", string.Empty, head));
		SoundSource whistle = Assert.Single(Playing("whistle"));
		head.transform.position = new Vector3(5f, 1f, 0f);
		Host.Frame();
		Assert.Equal(head.transform.position, whistle.transform.position);
		Host.Seconds(1.6f);
		Assert.False(whistle.used);
		Assert.False(Global.soundManager.PlayAudioSFX("no_such_sound", string.Empty, head));
	}

	[Fact]
	public void StopMatchesTheAliasOrATrailingWildcardAndANullAliasStopsNothing()
	{
		Fresh();
		Global.soundManager.PlayAudioSFX("whistle", "SungA_1", Vector3.zero);
		Global.soundManager.PlayAudioBypass("SFX_Char_Hit", "SungA_2");
		Global.soundManager.PlayAudioUI("button_click1", "Guard");

		// A null alias, a bare prefix without the wildcard, and StopAudioSFX on a UI sound's alias
		// each stop nothing here.
		Global.soundManager.Stop(null);
		Global.soundManager.Stop("SungA");
		Global.soundManager.StopAudioSFX("Guard");
		Assert.Single(Playing("whistle"));
		Assert.Single(Playing("SFX_Char_Hit"));
		Assert.Single(Playing("button_click1"));

		// A trailing * matches every alias that starts with the prefix, so both sounds stop and
		// the UI click keeps playing.
		Global.soundManager.Stop("SungA*");
		Assert.Empty(Playing("whistle"));
		Assert.Empty(Playing("SFX_Char_Hit"));
		Assert.Single(Playing("button_click1"));
	}

	[Fact]
	public void MusicFadesInAndAFadeOutEndsTheSlotWithOneStopCallbackAndReleasesTheClip()
	{
		Fresh();
		int stops = 0;
		// The callback counts stops, so the test can show that the fade-out fires it once.
		Global.soundManager.stopCallback = (snd, alias, source) => { stops++; return true; };
		Assert.True(Global.soundManager.PlayMusic("rain", string.Empty));
		SoundSource rain = Assert.Single(Playing("rain"));
		Host.Seconds(1f);
		// After one second of fade-in the volume is near 0.4.
		Assert.InRange(rain.audioSource.volume, 0.35f, 0.45f);
		// Playing the same music again still leaves one slot.
		Assert.True(Global.soundManager.PlayMusic("rain", "again"));
		Assert.Single(Playing("rain"));

		AudioClip clip = rain.audioSource.clip;
		// A fading stop keeps the slot used at 0.5 s and frees it by 1.5 s, with one stop callback
		// and the clip unloaded.
		Global.soundManager.StopMusic(true);
		Assert.False(Global.soundManager.isPlayingMusic);
		Assert.Equal(SoundSource.PlayState.FadeOut, rain.state);
		Host.Seconds(0.5f);
		Assert.True(rain.used);
		Host.Seconds(1f);
		Assert.False(rain.used);
		Assert.Equal(1, stops);
		Assert.Equal(AudioDataLoadState.Unloaded, clip.loadState);
	}

	[Fact]
	public void BgmTracksStackByNameAndAReplaceTrackTakesTheCurrentSlot()
	{
		Fresh();
		// Two Stack plays of the same name share one BGMAudio, which GetPlayStackBgm finds by
		// name.
		Assert.True(Global.soundManager.PlayBGM("SFX_UI_EndingCollection_Puzzle", false, eBgmType.Stack));
		Assert.True(Global.soundManager.PlayBGM("SFX_UI_EndingCollection_Puzzle", false, eBgmType.Stack));
		Assert.Single(Object.FindObjectsOfType<BGMAudio>());
		BGMAudio stacked = BgmManager.GetPlayStackBgm("SFX_UI_EndingCollection_Puzzle");
		Assert.True(stacked.AudioSourceCache.isPlaying);

		// A Replace track gets a GameObject named after it, and after 2 s its fade-in has reached
		// full volume.
		Global.soundManager.PlayBGM("main_logo", true, eBgmType.Repalce);
		BGMAudio logo = GameObject.Find("main_logo").GetComponent<BGMAudio>();
		Host.Seconds(2f);
		Assert.Equal(1f, logo.AudioSourceCache.volume);
		Global.soundManager.PlayBGM("rain", false, eBgmType.Repalce);
		Host.Frame();
		// Replacing the logo with rain destroys the logo's object within a frame; comparing with
		// == null uses Unity's check for destroyed objects.
		Assert.True(logo == null);
		Assert.Equal(0.8f, GameObject.Find("rain").GetComponent<BGMAudio>().AudioSourceCache.volume);

		// StopBgm(true) fades first, so rain still exists a frame later, and every BGMAudio,
		// including the stacked one, is gone after two seconds.
		BgmManager.StopBgm(true);
		Host.Frame();
		Assert.NotNull(GameObject.Find("rain"));
		Host.Seconds(2f);
		Assert.Empty(Object.FindObjectsOfType<BGMAudio>());
		Assert.False(BgmManager.IsPlayingStackBgm());
	}

	/// <summary>
	/// Builds an inactive trigger zone, sets its box size and a looping clip of 44100 * 10 samples
	/// at 44100 Hz, which is ten seconds, then activates it; the BoxCollider and AudioSource come
	/// with the AmbienceAudioTrigger.
	/// </summary>
	static AmbienceAudioTrigger Zone(string name, Vector3 size)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		AmbienceAudioTrigger zone = go.AddComponent<AmbienceAudioTrigger>();
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		go.GetComponent<AudioSource>().clip = AudioClip.Create(name, 44100 * 10, 2, 44100, false);
		go.GetComponent<AudioSource>().loop = true;
		go.SetActive(true);
		return zone;
	}

	[Fact]
	public void AmbienceZonesPlayOneAtATimeTheSmallerOverlapWinsAndLockRefuses()
	{
		Fresh();
		Collider player = new GameObject("Player") { tag = "Player" }.AddComponent<BoxCollider>();
		AmbienceAudioTrigger hall = Zone("Hall", new Vector3(10f, 4f, 10f));
		AmbienceAudioTrigger room = Zone("Room", new Vector3(2f, 2f, 2f));

		// Entering the hall plays it at full volume after 2 s.
		hall.SendMessage("OnTriggerEnter", player);
		Host.Seconds(2f);
		Assert.Same(hall, AmbienceManager.GetPlayedAmbienceAudio());
		Assert.Equal(1f, hall.GetComponent<AudioSource>().volume);

		// Entering the smaller room takes over at once, and the hall has stopped once the fade
		// ends.
		room.SendMessage("OnTriggerEnter", player);
		Assert.Same(room, AmbienceManager.GetPlayedAmbienceAudio());
		Host.Seconds(2f);
		Assert.False(hall.GetComponent<AudioSource>().isPlaying);
		Assert.True(room.GetComponent<AudioSource>().isPlaying);

		// Staying in the larger hall does not take back the room; after leaving the room, a stay
		// in the hall plays it again unless isLock is set.
		hall.SendMessage("OnTriggerStay", player);
		Assert.Same(room, AmbienceManager.GetPlayedAmbienceAudio());
		room.SendMessage("OnTriggerExit", player);
		Assert.Null(AmbienceManager.GetPlayedAmbienceAudio());
		AmbienceManager.isLock = true;
		hall.SendMessage("OnTriggerStay", player);
		Assert.Null(AmbienceManager.GetPlayedAmbienceAudio());
		AmbienceManager.isLock = false;
		hall.SendMessage("OnTriggerStay", player);
		Assert.Same(hall, AmbienceManager.GetPlayedAmbienceAudio());

		// ClearAmbienceAudio clears the played zone by the next frame.
		AmbienceManager.ClearAmbienceAudio();
		Host.Frame();
		Assert.True(AmbienceManager.GetPlayedAmbienceAudio() == null);
	}

	[Fact]
	public void AmbienceSoundLoadsItsBundleClipAndFadesWithThePlayer()
	{
		Fresh();
		GameObject go = new GameObject("RainAmbience");
		go.SetActive(false);
		AmbienceSoundForAssetBundle ambience = go.AddComponent<AmbienceSoundForAssetBundle>();
		ambience.AudioName = "rain";
		// The private minimum volume is set before activation, which is when the bundle clip loads
		// and the volume starts at that minimum.
		Stage.Set(ambience, "m_MinVolume", 0.2f);
		go.SetActive(true);
		Host.Frame();
		AudioSource source = go.GetComponent<AudioSource>();
		Assert.Equal("rain", source.clip.name);
		Assert.Equal(0.2f, source.volume);

		Collider player = new GameObject("Player") { tag = "Player" }.AddComponent<BoxCollider>();
		go.SendMessage("OnTriggerEnter", player);
		Host.Seconds(1f);
		// Entering raises the volume to about 0.6 after one second, and leaving fades it back to
		// 0.2 within 1.1 s.
		Assert.InRange(source.volume, 0.55f, 0.65f);
		go.SendMessage("OnTriggerExit", player);
		Host.Seconds(1.1f);
		Assert.Equal(0.2f, source.volume, 3);
	}

	/// <summary>
	/// Builds an inactive object with trigger type T and one group per delay, each with a 0.5 s
	/// fade, full volume and a clip of 44100 samples at 44100 Hz, which is one second, then
	/// activates it.
	/// </summary>
	static EnviormentAudio Environment<T>(params float[] delays) where T : EnviormentAudioTrigger
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		go.AddComponent<T>();
		EnviormentAudio audio = go.AddComponent<EnviormentAudio>();
		audio.EnviormentAudioGroupList.AddRange(delays.Select(d => new EnviormentAudioGroup
		{
			delay = d, fadeTime = 0.5f, maxVolume = 1f,
			audioClipList = new System.Collections.Generic.List<AudioClip> { AudioClip.Create("env", 44100, 2, 44100, false) },
		}));
		go.SetActive(true);
		return audio;
	}

	[Fact]
	public void EnvironmentOneshotPlaysEachGroupAfterItsDelayAndLoopEndStopsOnEnter()
	{
		Fresh();
		Collider player = new GameObject("Player") { tag = "Player" }.AddComponent<BoxCollider>();
		// The groups start at 0 and 1.5 s; each is near half volume 0.25 s into its 0.5 s fade,
		// and the sound has ended once the second one-second clip finishes at 2.5 s.
		EnviormentAudio oneshot = Environment<EnviormentOneshotTrigger>(0f, 1.5f);
		Host.Frame();
		// A oneshot waits for the player to enter before it plays.
		Assert.False(oneshot.IsPlaying);
		oneshot.SendMessage("OnTriggerEnter", player);
		Host.Seconds(0.25f);
		Assert.InRange(oneshot.EnviormentAudioGroupList[0].audioSourceCache.volume, 0.4f, 0.6f);
		Host.Seconds(0.25f);
		Assert.True(oneshot.EnviormentAudioGroupList[0].audioSourceCache.isPlaying);
		Assert.False(oneshot.EnviormentAudioGroupList[1].audioSourceCache.isPlaying);
		Host.Seconds(1.25f);
		Assert.InRange(oneshot.EnviormentAudioGroupList[1].audioSourceCache.volume, 0.4f, 0.6f);
		Host.Seconds(0.25f);
		Assert.True(oneshot.IsPlaying);
		Assert.True(oneshot.EnviormentAudioGroupList[1].audioSourceCache.isPlaying);
		Host.Seconds(1f);
		Assert.False(oneshot.IsPlaying);

		// A loop-end sound plays from activation and reaches full volume within three seconds;
		// entering its trigger stops it at once.
		EnviormentAudio loop = Environment<EnviormentLoopEndTrigger>(0f);
		Host.Seconds(3f);
		AudioSource source = loop.EnviormentAudioGroupList[0].audioSourceCache;
		Assert.True(loop.IsPlaying);
		Assert.True(source.isPlaying);
		Assert.Equal(1f, source.volume);
		loop.SendMessage("OnTriggerEnter", player);
		Assert.False(loop.IsPlaying);
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void AnOccludedSoundIsDimmedByThePermeationOfTheWallOnTheLine()
	{
		Fresh();
		new GameObject("Listener").AddComponent<AudioListener>();
		GameObject wall = new GameObject("Wall");
		// The wall sits between the listener at the origin and the sound at x = 10.
		wall.transform.position = new Vector3(5f, 0f, 0f);
		wall.AddComponent<AudioOccluder>().Permeation = 0.25f;

		Assert.True(Global.soundManager.PlayAudioSFX("SFX_Ghost_BlackGhost_Footstep", "BlackGhost", new Vector3(10f, 0f, 0f)));
		SoundSource steps = Assert.Single(Playing("SFX_Ghost_BlackGhost_Footstep"));
		// With permeation 0.25 the sound starts at 0.2, which is 0.25 of the unblocked 0.8; once
		// the wall is gone it passes about 0.4 at 0.1 s and reaches 0.8 by 0.6 s.
		Assert.Equal(0.2f, steps.audioSource.volume, 3);

		wall.SetActive(false);
		Host.Seconds(0.1f);
		Assert.InRange(steps.audioSource.volume, 0.35f, 0.45f);
		Host.Seconds(0.5f);
		Assert.Equal(0.8f, steps.audioSource.volume, 3);
	}
}
