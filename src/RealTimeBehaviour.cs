/*
 * Turns the _hour and _min objects about their local Z axis to match the local clock. It sets them
 * once at start, then again each time the summed frame time passes _update_time seconds.
 */
using UnityEngine;
using System;

public class RealTimeBehaviour:MonoBehaviour
{
	#region "Unity events"

	void Start ()
	{
		update_real_time ();
	}

	void Update ()
	{
		_time += Time.deltaTime;

		if (_time > _update_time) {
			update_real_time ();
			_time = 0.0f;
		}
	}

	#endregion

	#region Private Member

	void update_real_time ()
	{
		DateTime tl_time = DateTime.Now;

		float t_min = tl_time.Minute;
		float t_hour = tl_time.Hour % 12;

		float t_min_rotate = 360.0f * (t_min / 60);
		// At 15:30, t_hour is 3, giving 90 degrees, and t_min is 30, giving 180 degrees.
		float t_hour_rotate = 360.0f * (t_hour / 12);


		_hour.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, t_hour_rotate);
		_min.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, t_min_rotate);
	}

	#endregion

	//解像度
	//1.0は1秒おき、60.0は1分おき
	public float _update_time = 60.0f;

	public GameObject _hour;
	public GameObject _min;

	float _time;
}
