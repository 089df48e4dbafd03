/*
 * Accumulates frame time and, once delay_time passes, starts the sibling Animation whenever it is
 * not playing.
 */
using UnityEngine;

public class DelayAnimation : MonoBehaviour
{
	public  float 		delay_time;
	private float 		delta = 0f;
	private Animation 	_animation;
	void Awake()
	{
		_animation = GetComponent<Animation>();
	}
	void Update()
	{
		delta += Time.deltaTime;
		if (delta >= delay_time)
		{
			if(!_animation.isPlaying)
				_animation.Play();
		}
	}
}
