/*
 * Holds replay state that lasts across scene loads. StartReplay records a trigger name, and the
 * flag and name are read back by other code.
 */
using UnityEngine;

public class ReplayChecker : Singleton<ReplayChecker> 
{
	public bool replayStart = false;

	public string replay_trigger = string.Empty;

	void Awake()
	{
		DontDestroyOnLoad (this.gameObject);
	}

	public void StartReplay(string triggerName)
	{
		replayStart = true;
		// Maps a replay trigger to its normal name, e.g. "REPLAY_05" becomes "CN_05".
		triggerName = triggerName.Replace("REPLAY", "CN");
		replay_trigger = triggerName;
	}

	public void EndReplay()
	{
		// The flag becomes the native call's result read as a boolean, where nonzero means true;
		// the current flag is passed in as an argument.
		replayStart = Native.dll.sa.dllf_338_0(-24, 113, 3479.4f, 197, 4065.7193605683838, 2438.8f, 110, 72.46891651865009, 72.46891651865009, 47, 224, 72.46891651865009, 1450.2f, 2438.8f, 976.7318f, -24, 4065.7193605683838, 1450.2f, 47, 113, 47, 72.46891651865009, 192, 197, 28, 4065.7193605683838, 72.46891651865009, 110, 224, 3479.4f, 237, 47, 520.9591474245116, 28, 237, -24, 224, 237, 207, 3146d, 207, 110, 113, -24, 197, 110, 192, -24, 28, replayStart, 1450.2f, 47, 72.46891651865009, 78, 197, 4065.7193605683838, 224, 207, 78, 1450.2f, 1450.2f, 1450.2f, 4065.7193605683838, 192, 1450.2f, 237, 976.7318f, 4065.7193605683838, 192, 47, 28, 224, 72.46891651865009, 3479.4f, 224, 207, 31, 2530.4f, 1450.2f, replayStart) != 0;
	}

	public bool CheckReplay()
	{
		return replayStart;
	}

	public string GetReplayTriggerName()
	{
		return replay_trigger;
	}
}
