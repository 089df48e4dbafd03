/*
 * Runs a one-shot countdown and draws it on whichever UI pieces are assigned. Show starts it with
 * a duration and a callback. Each Update then drains the remaining time, shrinks the mask fill and
 * writes m:ss text. When the time hits zero, Update invokes the callback and calls Hide, which
 * clears the state and deactivates every assigned image and the text. Awake calls Hide so the
 * widgets start hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAttackAlarmBehaviour : MonoBehaviour
{
	public Image maskImage;
    public Image fillImage;
    public Image backgrndImage;
    public Image icon;
	public Text text;
	/// <summary>
	/// Held only between Show and the countdown's end; Hide nulls it, so a stopped alarm never
	/// fires.
	/// </summary>
	private Callback callback;

	public bool isOn { get; private set; }
	public float maxTime { get; private set; }
	public float remainedTime { get; private set; }
	public float timeRatio { get; private set; }

	void Awake()
	{
		Hide();
	}

	public void Show(float maxTime, Callback callback)
	{
		isOn = true;
		this.maxTime = maxTime;
		this.remainedTime = maxTime;
		this.timeRatio = 1.0f;
		this.callback = callback;

		if (maskImage != null)
		{
			maskImage.gameObject.SetActive(true);
			maskImage.fillAmount = timeRatio;
		}

        if (fillImage != null)
        {
            fillImage.gameObject.SetActive(true);
        }

        if (backgrndImage != null)
        {
            backgrndImage.gameObject.SetActive(true);
        }

        if (icon != null)
        {
            icon.gameObject.SetActive(true);
        }

        if (text != null)
		{
			text.gameObject.SetActive(true);
			text.text = string.Empty;
		}
	}

	public void Hide()
	{
		isOn = false;
		this.maxTime = 0;
		this.remainedTime = 0;
		this.timeRatio = 0;
		this.callback = null;

		if (maskImage != null)
		{
			maskImage.gameObject.SetActive(false);
		}

        if (fillImage != null)
        {
            fillImage.gameObject.SetActive(false);
        }

        if (backgrndImage != null)
        {
            backgrndImage.gameObject.SetActive(false);
        }

        if (icon != null)
        {
            icon.gameObject.SetActive(false);
        }

        if (text != null)
		{
			text.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (!isOn) return;

		// Clamped at zero so the exact equality test below can fire, e.g. 0.3 s left with a 0.5 s
		// frame gives 0 rather than -0.2.
		remainedTime = Mathf.Max(remainedTime - Time.deltaTime, 0.0f);
		timeRatio = remainedTime / maxTime;

		if (maskImage != null)
		{
			maskImage.fillAmount = timeRatio;
		}

		if (text != null)
		{
			// Minutes wrap at 60 and seconds at 60, e.g. 125.7 s left shows "2:05".
			var minutes = (int)(remainedTime / 60) % 60;
			var seconds = (int)remainedTime % 60;
			text.text = string.Format("{0}:{1:D02}", minutes, seconds);
		}

		if (remainedTime == 0.0f)
		{
			// The callback runs before Hide, so during the call remainedTime is 0 and maxTime
			// still holds the started duration.
			isOn = false;
			if (callback != null)
			{
				callback();
			}
			Hide();
		}
	}

	public delegate void Callback();
}
