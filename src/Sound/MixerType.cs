/*
 * The four groups of the game's audio mixer, used as indexes into SoundManager.audioMixer.
 * Each group carries one exposed volume: MT_UI "UIVolume", MT_BYPASS "BypassVolume",
 * MT_INGAME "SfxVolume" and MT_BGM "BGMVolume" with "AmbienceVolume". The sound manager routes
 * its channels to them: UI to MT_UI, TwoD to MT_BYPASS, ThreeD to MT_INGAME, Music and BGM to
 * MT_BGM.
 */
namespace Sound
{
	public enum MixerType
	{
		MT_UI,
		MT_BYPASS,
		MT_INGAME,
		MT_BGM
	}
}
