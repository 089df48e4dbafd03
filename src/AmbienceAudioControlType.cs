/// <summary>
/// Chooses whether ambience audio fades in or out; Max equals 2, the count.
/// </summary>
public enum AmbienceAudioControlType
{
	FadeIn = 0,
	FadeOut,
	Max
}
