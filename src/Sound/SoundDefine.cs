/*
 * Sound channels and the play and stop callbacks, which report success as a bool.
 */
namespace Sound
{
    /// <summary>
    /// Max equals the count of channels declared before it.
    /// </summary>
    public enum Channel { TwoD, ThreeD, Music, UI, Max }
    public delegate bool PlaySoundCallback(string sndName, string aliasName, SoundSource sound);      //return true if play sound succeed
    public delegate bool StopSoundCallback(string sndName, string aliasName, SoundSource sound);       //return true if stop sound succeed
}
