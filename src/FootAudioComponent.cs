/*
 * A character's footstep sounds. Each step plays SFX_Footstep_<surface>_<shoes>_<W|R>: the surface
 * from the FootAudioType (Tile is the "Tiled" set), shoes from this component (M_Shoes, F_Boots,
 * M_Boots), W walking and R running. PlayAudio plays at a point in the world (spatial) or flat;
 * PlayAudio2D plays flat. A quiet step (the player hiding) plays at half volume and 0.7 pitch.
 * Both feet play the same sound set.
 */
using UnityEngine;

public class FootAudioComponent : MonoBehaviour
{
	public string shoes = "M_Shoes";

	private static System.Text.StringBuilder soundName = new System.Text.StringBuilder();

	public void PlayAudio(FootDir foot, FootAudioType type, Vector3 position, bool spatial, bool run, bool quiet)
	{
		string name = GetSoundName(type, run);
		Sound.SoundSource source = null;
		if (spatial)
		{
			if (!quiet)
			{
				Global.soundManager.PlayAudioSFX(name, string.Empty, position);
				return;
			}
			Global.soundManager.GetAudioSource3D(name, string.Empty, out source);
			if (source)
			{
				source.transform.position = position;
			}
		}
		else
		{
			if (!quiet)
			{
				Global.soundManager.PlayAudioBypass(name);
				return;
			}
			Global.soundManager.GetAudioSource2D(name, string.Empty, out source);
		}
		if (source)
		{
			source.audioSource.volume *= 0.5f;
			source.audioSource.pitch = 0.7f;
			source.Play(false);
		}
	}

	public void PlayAudio2D(FootDir foot, FootAudioType type, bool run, bool quiet = false)
	{
		PlayAudio(foot, type, Vector3.zero, false, run, quiet);
	}

	private string GetSoundName(FootAudioType type, bool run)
	{
		soundName.Length = 0;
		soundName.Append("SFX_Footstep_");
		soundName.Append(type == FootAudioType.Tile ? "Tiled" : type.ToString());
		soundName.Append('_');
		soundName.Append(shoes);
		soundName.Append(run ? "_R" : "_W");
		return soundName.ToString();
	}
}
