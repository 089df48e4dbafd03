/*
 * Shows a caption in a UI Text that fades in, stays, then fades out and hides itself. Show resets
 * the text to transparent, activates it and restarts the fade coroutine. Hide stops any running
 * fade and deactivates the text at once. The colour set in the editor is captured in Awake and
 * used as the full-opacity target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameCaptionBehaviour : MonoBehaviour
{
	public Text text;

	Color defColor = Color.white;

	private void Awake()
	{
		if (text != null)
		{
			text.gameObject.SetActive(false);
			defColor = text.color;
		}
	}

	public void Show(string message)
	{
		// With the default of 5 seconds the caption fades in for about 0.5s, holds for 4s and
		// fades out for about 0.5s.
		Show(message, 5);
	}

	public void Show(string message, float time)
	{
		if (text == null) return;

		if (string.IsNullOrEmpty(message))
		{
			Hide();
			return;
		}

		Color color = defColor;
		color.a = 0;

		text.text = message;
		text.color = color;
		text.gameObject.SetActive(true);

		// Stops a fade still running from an earlier caption so two coroutines never write the
		// colour at once.
		StopAllCoroutines();

		StartCoroutine("CoroutineUpdateCaption", time);
	}

	IEnumerator CoroutineUpdateCaption(float time)
	{
		yield return null;

		Color color = defColor;
		// Alpha advances at twice real time, so each fade takes about half a second.
		for (float t = 0; (t += Time.deltaTime * 2) < 1; )
		{
			color.a = defColor.a * Mathf.Min(t, 1);

			text.color = color;

			yield return null;
		}
		text.color = defColor;

		// The hold is the requested time minus one second, with a floor of 0.5s; for example a
		// time of 1 gives max(1, 1.5) - 1 = 0.5s.
		yield return new WaitForSeconds(Mathf.Max(time, 1.5f) - 1);

		for (float t = 0; (t += Time.deltaTime * 2) < 1; )
		{
			color.a = defColor.a * (1 - Mathf.Min(t, 1));

			text.color = color;

			yield return null;
		}

		text.gameObject.SetActive(false);
	}

	public void Hide()
	{
		StopAllCoroutines();

		if (text != null) text.gameObject.SetActive(false);
	}
}
