/*
 * A masking wipe over the screen: play() fills the mask image from empty to full over _duration
 * along _curve (a fade out), or, with _flip set, from full to empty (a fade in). MaskingFaderManager
 * plays two of them together and sets _flip for a fade in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MaskingFaderBehaviour : MonoBehaviour
{
	public Image _image;
	public float _duration = 1.0f;
	public AnimationCurve _curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

	/// <summary> Plays the wipe backwards, from covered to clear. </summary>
	public bool _flip;

	public void play()
	{
		StopCoroutine("CoroutinePlay");
		StartCoroutine("CoroutinePlay");
	}

	IEnumerator CoroutinePlay()
	{
		float time = 0.0f;
		while (true)
		{
			float t = Mathf.Clamp01(_duration > 0.0f ? time / _duration : 1.0f);
			float value = _curve.Evaluate(t);
			_image.fillAmount = _flip ? 1.0f - value : value;
			if (t >= 1.0f)
				break;
			yield return null;
			time += Time.deltaTime;
		}
	}
}
