/*
 * One cut scene of the cinema timeline: its name, frame rate, length in frames and tracks. The
 * timeline plays a take frame by frame: at each frame, every action of every track that starts
 * on that frame is executed, given the time already played.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GOTake : ScriptableObject
{
	public string _name;
	public int _frame_rate = 24;
	/// <summary>
	/// The take ends once its playhead has passed this frame.
	/// </summary>
	public int _number_of_frames = 1440;
	public List<GOTrack> _tracks = new List<GOTrack>();

	public GOTake() { }

	/// <summary>
	/// Adds the track with the next id and the label TRACK #n, and makes this take its parent.
	/// </summary>
	public void add_track(GOTrack track)
	{
		track._id = _tracks.Count + 1;
		track._parent_take = this;
		track.set_name(_tracks.Count);
		_tracks.Add(track);
	}

	/// <summary>
	/// The time from frame 1 to frame, in seconds.
	/// </summary>
	public float get_time_of_frame(int frame)
	{
		return ((float)frame - 1f) / (float)_frame_rate;
	}

	/// <summary>
	/// Executes the actions that start on frame; played is the take's time already played.
	/// </summary>
	public void execute_frame(int frame, float played)
	{
		foreach (GOTrack track in _tracks)
		{
			if (track == null || track._caches == null)
				continue;
			foreach (GOAction action in track._caches)
			{
				if (action != null && action._start_frame == frame)
					action.execute(_frame_rate, played);
			}
		}
	}

	public void destroy()
	{
		foreach (GOTrack track in _tracks)
		{
			if (track != null)
				track.destroy();
		}
		_tracks.Clear();
		ScriptableObject.DestroyImmediate(this);
	}
}
