/*
 * Plays the cinema takes of the scene (GOCinemaTimeline.Play(name, loop)). The component holds
 * the takes; the playing one advances by the frame time each engine frame and executes the
 * actions of every take frame it reaches, none skipped. When the playhead passes the take's last
 * frame the take starts again if looping, or else ends and tells GameManager
 * (EndCinemaTake(ResultOK)), which hands the result to the event trigger that asked for it.
 * Stop ends the take at once, with its tweens, and reports nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GOCinemaTimeline : MonoBehaviour
{
	static GOCinemaTimeline instance;

	public List<GOTake> _takes = new List<GOTake>();

	GOTake _playing_take;
	bool _loop;
	float _played;
	int _last_frame;

	public static GOCinemaTimeline Instance
	{
		get
		{
			if (instance == null)
				instance = Object.FindObjectOfType<GOCinemaTimeline>();
			return instance;
		}
	}

	public GOTake playingTake
	{
		get { return _playing_take; }
	}

	/// <summary>
	/// The last take frame executed; 0 before the first.
	/// </summary>
	public int currentFrame
	{
		get { return _last_frame; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public GOTake get_take(string take_name)
	{
		foreach (GOTake take in _takes)
		{
			if (take != null && take._name == take_name)
				return take;
		}
		return null;
	}

	/// <summary>
	/// Starts the named take from frame 1, stopping any take still playing; its first frame is
	/// executed at once. A missing timeline or take is logged and the take counts as ended at once
	/// with ResultError, so the waiting trigger goes on.
	/// </summary>
	public static void Play(string take_name, bool loop = false)
	{
		GOCinemaTimeline timeline = Instance;
		GOTake take = timeline != null ? timeline.get_take(take_name) : null;
		if (take == null)
		{
			Utils.WDLogger.LogError("GOCinemaTimeline: take not found : " + take_name);
			if (GameManager.instance != null)
				GameManager.instance.EndCinemaTake(EventTriggerMessage.ResultError);
			return;
		}
		timeline.stop_take();
		timeline._playing_take = take;
		timeline._loop = loop;
		timeline._played = 0f;
		timeline._last_frame = 0;
		timeline.advance();
	}

	public static void Stop()
	{
		if (instance != null)
			instance.stop_take();
	}

	void stop_take()
	{
		if (_playing_take == null)
			return;
		_playing_take = null;
		GOTween.Stop();
	}

	void Update()
	{
		if (_playing_take == null)
			return;
		_played += Time.deltaTime;
		advance();
	}

	/// <summary>
	/// Executes each take frame up to the one the played time has reached, then ends or loops
	/// the take when that frame is past its last.
	/// </summary>
	void advance()
	{
		GOTake take = _playing_take;
		int frame = Mathf.FloorToInt(_played * take._frame_rate) + 1;
		while (_last_frame < frame && _last_frame < take._number_of_frames)
		{
			_last_frame++;
			take.execute_frame(_last_frame, _played);
			if (_playing_take != take)
				return;
		}
		if (frame <= take._number_of_frames)
			return;
		if (_loop)
		{
			_played = 0f;
			_last_frame = 0;
			advance();
			return;
		}
		_playing_take = null;
		if (GameManager.instance != null)
			GameManager.instance.EndCinemaTake(EventTriggerMessage.ResultOK);
	}
}
