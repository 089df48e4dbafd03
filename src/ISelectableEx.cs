/// <summary>
/// A contract with one member, SetAudioMute, which takes no arguments and returns nothing.
/// </summary>
public interface ISelectableEx
{
	void SetAudioMute();
}
