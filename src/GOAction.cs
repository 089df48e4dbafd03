/*
 * The base of every timeline action: what a track does from its start frame on. A take executes
 * an action when its playhead reaches _start_frame, passing the take's frame rate and the time
 * already played (delay); get_wait_time is then what remains until the action's frame, so an
 * action executed early waits and one executed on its frame or late starts at once. The base
 * action does nothing.
 */
using UnityEngine;

[System.Serializable]
public class GOAction : ScriptableObject
{
	public int _start_frame;

	public GOAction() { }

	public virtual void execute(int frameRate, float delay)
	{
	}

	/// <summary>
	/// Frame 1 is at time 0: at 24 frames a second, start frame 25 with a delay of 0.5 gives 0.5.
	/// </summary>
	public float get_wait_time(int frameRate, float delay)
	{
		return ((float)_start_frame - 1f) / (float)frameRate - delay;
	}

	public virtual void destroy()
	{
		ScriptableObject.DestroyImmediate(this);
	}
}
