/*
 * Runs one timed button prompt at a time: a caller starts it with OnStartQTE, which resets every
 * prompt widget and starts the coroutine whose name is "Coroutine" plus the chosen Type. Each
 * prompt coroutine polls keyboard keys and joypad axes every frame while a gauge drains from full
 * to empty over maxTime seconds, and stops on success, on a wrong input or on timeout. EndQTE then
 * plays the result sound, reports the result once through the stored callback, and plays Success
 * or Fail on whichever widgets are visible. Last, CoroutineEndQTE fades out the pulsing backdrop
 * for three seconds before it hides the whole object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
public class QteEventBehaviour : MonoBehaviour
{
	/// <summary>
	/// The names PressLeft to Pounding must match the coroutine methods exactly, because OnStartQTE
	/// finds them by building a string from the enum value.
	/// </summary>
	public enum Type
	{
		None,
		PressLeft,
		PressRight,
		PressForward,
		PressBackward,
		Pounding
	}

	public delegate void QteResultCallback(bool success);

	public Animator leftButton;

	public Animator rightButton;

	public Animator upButton;

	public Animator downButton;

	public Animator Pounding;

	/// <summary>
	/// Index 0 is used when a joypad is detected and index 1 otherwise; OnStartQTE copies the
	/// chosen entry into Pounding, so any Pounding set in the inspector is replaced.
	/// </summary>
	public Animator[] Poundings;

	public Image[] gauges;

	public Image background;

	/// <summary>
	/// Time limit in seconds; OnStartQTE never leaves it at zero, so the gauge division by it stays
	/// finite.
	/// </summary>
	private float maxTime;

	/// <summary>
	/// Number of alternating presses the Pounding prompt needs; a value of 0 or less succeeds on
	/// its first checked frame.
	/// </summary>
	private int maxPounding;

	private QteEventBehaviour.QteResultCallback callback;

	/// <summary>
	/// Holds the backdrop's own RGB plus the alpha that UpdateBackground raises and lowers; the
	/// on-screen pulse is applied to a copy, so this value stays smooth.
	/// </summary>
	private Color backgroundColor = Color.white;

	public bool isRun
	{
		get;
		private set;
	}

	public QteEventBehaviour.Type type
	{
		get;
		private set;
	}

	public bool result
	{
		get;
		private set;
	}

	private void Start()
	{
		// Keeps the inspector colour so that later alpha changes leave its hue as it was.
		if (background != null)
		{
			this.backgroundColor = this.background.color;
		}
	}

	public void OnStartQTE(QteEventBehaviour.Type type, float maxTime, int maxPounding, QteEventBehaviour.QteResultCallback callback)
	{
		// Stopping everything first cancels a running prompt or end fade, so a new start wins over
		// whatever was in progress.
		base.StopAllCoroutines();
		if (type == QteEventBehaviour.Type.None)
		{
			base.StopAllCoroutines();
			this.isRun = false;
			this.type = QteEventBehaviour.Type.None;
			this.result = false;
			base.gameObject.SetActive(false);
			return;
		}
		this.isRun = true;
		// A zero or negative limit becomes 60 seconds.
		this.maxTime = ((maxTime < Mathf.Epsilon) ? 60f : maxTime);
		this.maxPounding = maxPounding;
		this.result = false;
		this.callback = callback;
		if (this.leftButton != null)
		{
			this.leftButton.gameObject.SetActive(false);
			this.leftButton.speed = 1f;
		}
		if (this.rightButton != null)
		{
			this.rightButton.gameObject.SetActive(false);
			this.rightButton.speed = 1f;
		}
		if (this.upButton != null)
		{
			this.upButton.gameObject.SetActive(false);
			this.upButton.speed = 1f;
		}
		if (this.downButton != null)
		{
			this.downButton.gameObject.SetActive(false);
			this.downButton.speed = 1f;
		}
		if (this.background != null)
		{
			// The backdrop starts invisible and fades in through UpdateBackground while the prompt
			// runs.
			this.backgroundColor.a = 0f;
			this.background.color = this.backgroundColor;
		}
		if (WDStandaloneInputCheckup.Instance.IsJoyPadState)
		{
			if (this.Poundings[0] != null)
			{
				this.Pounding = this.Poundings[0];
			}
			if (this.Poundings[1] != null)
			{
				this.Poundings[1].gameObject.SetActive(false);
			}
		}
		else
		{
			if (this.Poundings[0] != null)
			{
				this.Poundings[0].gameObject.SetActive(false);
			}
			if (this.Poundings[1] != null)
			{
				this.Pounding = this.Poundings[1];
			}
		}
		// The selected pounding widget starts hidden at speed 2, which is its normal rate in
		// UpdateGauge.
		if (this.Pounding != null)
		{
			this.Pounding.gameObject.SetActive(false);
			this.Pounding.speed = 2f;
		}
		// A zero amount hides all gauges until the coroutine fills them on its next frame.
		this.UpdateGauge(0f, false);
		// The object must be active before the coroutine starts, because Unity refuses to start
		// coroutines on an inactive GameObject.
		base.gameObject.SetActive(true);
		base.StartCoroutine("Coroutine" + type.ToString());
	}

	public void EndQTE()
	{
		global::Global.soundManager.PlayAudioBypass((!this.result) ? "SFX_UI_QTE_Fail" : "SFX_UI_QTE_Success", string.Empty);
		// The callback fires only for a prompt that is still running, and it runs before the state
		// below is cleared.
		if (this.isRun && this.callback != null)
		{
			this.callback(this.result);
		}
		if (this.leftButton != null && this.leftButton.gameObject.activeInHierarchy)
		{
			this.leftButton.GetComponent<Animator>().Play((!this.result) ? "Fail" : "Success");
		}
		if (this.rightButton != null && this.rightButton.gameObject.activeInHierarchy)
		{
			this.rightButton.GetComponent<Animator>().Play((!this.result) ? "Fail" : "Success");
		}
		if (this.upButton != null && this.upButton.gameObject.activeInHierarchy)
		{
			this.upButton.GetComponent<Animator>().Play((!this.result) ? "Fail" : "Success");
		}
		if (this.downButton != null && this.downButton.gameObject.activeInHierarchy)
		{
			this.downButton.GetComponent<Animator>().Play((!this.result) ? "Fail" : "Success");
		}
		if (this.Pounding != null && this.Pounding.gameObject.activeInHierarchy)
		{
			this.Pounding.GetComponent<Animator>().Play((!this.result) ? "Fail" : "Success");
		}
		// With isRun false, UpdateBackground switches from fading in to fading out.
		this.isRun = false;
		this.type = QteEventBehaviour.Type.None;
		this.callback = null;
		base.StartCoroutine("CoroutineEndQTE");
	}

	private IEnumerator CoroutineEndQTE()
	{
		float time = 0f;
		// UpdateBackground lowers alpha by one unit per second, so a full 0.8 backdrop is gone
		// after about 0.8 s; the object stays active until the three seconds end.
		while ((time += Time.deltaTime) < 3f)
		{
			this.UpdateBackground();
			yield return null;
		}
		base.gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Callers pass hurryup as "more than 0.5 s remain", so for most of the prompt the gauge is
	/// white and the buttons run at speed 1. In the last half second it turns red and the buttons
	/// speed up to 3 (pounding to 3 from 2). Example: maxTime 2, time 1.6 gives fill 0.2 with 0.4 s
	/// left, so red at speed 3.
	/// </summary>
	private void UpdateGauge(float amount, bool hurryup)
	{
		// An amount below epsilon hides the gauges and leaves the animator speeds as they are.
		if (amount < Mathf.Epsilon)
		{
			foreach (Image image in this.gauges)
			{
				image.gameObject.SetActive(false);
			}
		}
		else
		{
			foreach (Image image2 in this.gauges)
			{
				image2.gameObject.SetActive(true);
				image2.color = ((!hurryup) ? Color.red : Color.white);
				image2.fillAmount = amount;
			}
			if (this.leftButton != null)
			{
				this.leftButton.speed = ((!hurryup) ? 3f : 1f);
			}
			if (this.rightButton != null)
			{
				this.rightButton.speed = ((!hurryup) ? 3f : 1f);
			}
			if (this.upButton != null)
			{
				this.upButton.speed = ((!hurryup) ? 3f : 1f);
			}
			if (this.downButton != null)
			{
				this.downButton.speed = ((!hurryup) ? 3f : 1f);
			}
			if (this.Pounding != null)
			{
				this.Pounding.speed = ((!hurryup) ? 3f : 2f);
			}
		}
	}

	private void UpdateBackground()
	{
		if (this.background == null)
		{
			return;
		}
		// While running, alpha rises 5 per second up to 0.8, reaching it in about 0.16 s; after
		// the end it falls 1 per second down to 0.
		this.backgroundColor.a = ((!this.isRun) ? Mathf.Max(this.backgroundColor.a - Time.deltaTime, 0f) : Mathf.Min(this.backgroundColor.a + Time.deltaTime * 5f, 0.8f));
		Color color = this.backgroundColor;
		// Sin minus one lies between -2 and 0, so the shown alpha dips by up to 40 percent at
		// roughly 4.8 pulses per second, e.g. from 0.8 down to 0.48.
		color.a += (Mathf.Sin(Time.time * 30f) - 1f) * (color.a * 0.2f);
		this.background.color = color;
	}

	private IEnumerator CoroutinePressLeft()
	{
		// Waiting one frame means the prompt's checks begin on the frame after OnStartQTE.
		yield return null;
		this.leftButton.gameObject.SetActive(true);
		this.UpdateGauge(1f, false);
		WGUI.PlaySound("SFX_UI_Selection_Up");
		float time = 0f;
		while (true)
		{
			time += Time.deltaTime;
			// Timeout is checked before any input, and result keeps the false value set at start,
			// so a timeout always counts as failure.
			if (time > this.maxTime)
			{
				this.UpdateGauge(0f, false);
				break;
			}
			// The correct key is tested before the wrong keys, so pressing it together with a
			// wrong key still succeeds.
			if (GameHelper.GetKey(global::Global.config.keyLeft))
			{
				this.result = true;
				break;
			}
			if (GameHelper.GetKey(global::Global.config.keyRight) || GameHelper.GetKey(global::Global.config.keyForward) || GameHelper.GetKey(global::Global.config.keyBackward) || GameHelper.GetKey(global::Global.config.keyRun) || GameHelper.GetKey(global::Global.config.keyHide) || GameHelper.GetKey(global::Global.config.keyLighter))
			{
				this.result = false;
				break;
			}
			// The stick must pass half deflection: leftwards at -0.5 or less succeeds, and any
			// other direction past 0.5 fails.
			float joypadAxisHor = Input.GetAxis(global::Global.config.joypadHorizontal);
			float joypadAxisVer = Input.GetAxis(global::Global.config.joypadVertical);
			if (joypadAxisHor <= -0.5f)
			{
				this.result = true;
				break;
			}
			if (joypadAxisVer >= 0.5f || joypadAxisVer <= -0.5f || joypadAxisHor >= 0.5f)
			{
				this.result = false;
				break;
			}
			this.UpdateBackground();
			// The fill falls linearly from 1 to 0 as time nears maxTime.
			this.UpdateGauge(1f - time / this.maxTime, this.maxTime - time > 0.5f);
			yield return null;
		}
		this.EndQTE();
		yield break;
	}

	private IEnumerator CoroutinePressRight()
	{
		yield return null;
		this.rightButton.gameObject.SetActive(true);
		this.UpdateGauge(1f, false);
		WGUI.PlaySound("SFX_UI_Selection_Up");
		float time = 0f;
		while (true)
		{
			time += Time.deltaTime;
			if (time > this.maxTime)
			{
				this.UpdateGauge(0f, false);
				break;
			}
			// Mirror of the left prompt: the right key and a stick at +0.5 or more succeed, and
			// every other listed key or direction fails.
			if (GameHelper.GetKey(global::Global.config.keyRight))
			{
				this.result = true;
				break;
			}
			if (GameHelper.GetKey(global::Global.config.keyLeft) || GameHelper.GetKey(global::Global.config.keyForward) || GameHelper.GetKey(global::Global.config.keyBackward) || GameHelper.GetKey(global::Global.config.keyRun) || GameHelper.GetKey(global::Global.config.keyHide) || GameHelper.GetKey(global::Global.config.keyLighter))
			{
				this.result = false;
				break;
			}
			float joypadAxisHor = Input.GetAxis(global::Global.config.joypadHorizontal);
			float joypadAxisVer = Input.GetAxis(global::Global.config.joypadVertical);
			if (joypadAxisHor >= 0.5f)
			{
				this.result = true;
				break;
			}
			if (joypadAxisVer >= 0.5f || joypadAxisVer <= -0.5f || joypadAxisHor <= -0.5f)
			{
				this.result = false;
				break;
			}
			this.UpdateBackground();
			this.UpdateGauge(1f - time / this.maxTime, this.maxTime - time > 0.5f);
			yield return null;
		}
		this.EndQTE();
		yield break;
	}

	private IEnumerator CoroutinePressForward()
	{
		yield return null;
		this.upButton.gameObject.SetActive(true);
		this.UpdateGauge(1f, false);
		WGUI.PlaySound("SFX_UI_Selection_Up");
		float time = 0f;
		while (true)
		{
			time += Time.deltaTime;
			if (time > this.maxTime)
			{
				this.UpdateGauge(0f, false);
				break;
			}
			// For this prompt, success on the stick is a vertical axis at -0.5 or less, and a
			// vertical axis at +0.5 or more counts as a wrong direction.
			if (GameHelper.GetKey(global::Global.config.keyForward))
			{
				this.result = true;
				break;
			}
			if (GameHelper.GetKey(global::Global.config.keyLeft) || GameHelper.GetKey(global::Global.config.keyRight) || GameHelper.GetKey(global::Global.config.keyBackward) || GameHelper.GetKey(global::Global.config.keyRun) || GameHelper.GetKey(global::Global.config.keyHide) || GameHelper.GetKey(global::Global.config.keyLighter))
			{
				this.result = false;
				break;
			}
			float joypadAxisHor = Input.GetAxis(global::Global.config.joypadHorizontal);
			float joypadAxisVer = Input.GetAxis(global::Global.config.joypadVertical);
			if (joypadAxisVer <= -0.5f)
			{
				this.result = true;
				break;
			}
			if (joypadAxisHor >= 0.5f || joypadAxisHor <= -0.5f || joypadAxisVer >= 0.5f)
			{
				this.result = false;
				break;
			}
			this.UpdateBackground();
			this.UpdateGauge(1f - time / this.maxTime, this.maxTime - time > 0.5f);
			yield return null;
		}
		this.EndQTE();
		yield break;
	}

	private IEnumerator CoroutinePressBackward()
	{
		yield return null;
		this.downButton.gameObject.SetActive(true);
		this.UpdateGauge(1f, false);
		WGUI.PlaySound("SFX_UI_Selection_Up");
		float time = 0f;
		while (true)
		{
			time += Time.deltaTime;
			if (time > this.maxTime)
			{
				this.UpdateGauge(0f, false);
				break;
			}
			if (GameHelper.GetKey(global::Global.config.keyBackward))
			{
				this.result = true;
				break;
			}
			if (GameHelper.GetKey(global::Global.config.keyLeft) || GameHelper.GetKey(global::Global.config.keyRight) || GameHelper.GetKey(global::Global.config.keyForward) || GameHelper.GetKey(global::Global.config.keyRun) || GameHelper.GetKey(global::Global.config.keyHide) || GameHelper.GetKey(global::Global.config.keyLighter))
			{
				this.result = false;
				break;
			}
			float joypadAxisHor = Input.GetAxis(global::Global.config.joypadHorizontal);
			float joypadAxisVer = Input.GetAxis(global::Global.config.joypadVertical);
			// Backward uses the opposite vertical sign: +0.5 or more succeeds and -0.5 or less
			// fails.
			if (joypadAxisVer >= 0.5f)
			{
				this.result = true;
				break;
			}
			if (joypadAxisHor >= 0.5f || joypadAxisHor <= -0.5f || joypadAxisVer <= -0.5f)
			{
				this.result = false;
				break;
			}
			this.UpdateBackground();
			this.UpdateGauge(1f - time / this.maxTime, this.maxTime - time > 0.5f);
			yield return null;
		}
		this.EndQTE();
		yield break;
	}

	private IEnumerator CoroutinePounding()
	{
		yield return null;
		this.Pounding.gameObject.SetActive(true);
		this.UpdateGauge(1f, false);
		WGUI.PlaySound("SFX_UI_Selection_Up");
		float time = 0f;
		// The parity of count says which side is expected next: even means left, odd means right.
		// Holding one side only counts once, because the expected side flips after each count.
		int count = 0;
		while (true)
		{
			time += Time.deltaTime;
			if (time > this.maxTime)
			{
				this.UpdateGauge(0f, false);
				break;
			}
			if ((count & 1) == 0)
			{
				// Keyboard left counts only while right is not also held; the stick needs just 0.3
				// deflection here.
				if (GameHelper.GetKey(global::Global.config.keyLeft) && !GameHelper.GetKey(global::Global.config.keyRight))
				{
					count++;
				}
				float joypadAxisHor = Input.GetAxis(global::Global.config.joypadHorizontal);
				if (joypadAxisHor <= -0.3f)
				{
					count++;
				}
			}
			else
			{
				if (!GameHelper.GetKey(global::Global.config.keyLeft) && GameHelper.GetKey(global::Global.config.keyRight))
				{
					count++;
				}
				float joypadAxisHor2 = Input.GetAxis(global::Global.config.joypadHorizontal);
				if (joypadAxisHor2 >= 0.3f)
				{
					count++;
				}
			}
			// Example: with maxPounding 10 the player needs five left and five right inputs in
			// turn before time runs out. No input fails this prompt; only the timeout does.
			if (count >= this.maxPounding)
			{
				this.result = true;
				break;
			}
			this.UpdateBackground();
			this.UpdateGauge(1f - time / this.maxTime, this.maxTime - time > 0.5f);
			yield return null;
		}
		this.EndQTE();
		yield break;
	}
}
