/*
 * Turns a selectable panel into a ScrollRect driver. A left press on the prev or next image nudges
 * the content and gives it a flick velocity. While the panel is selected, a per-frame coroutine
 * reads arrow and WASD keys to nudge and push the content. Selection sets isFocused, which fades
 * the focus, prev and next graphics and makes every FindSelectableOn* return null, so navigation
 * keys scroll instead of leaving the panel. Pointer enter and exit set isMouseOver, and
 * DoStateTransition combines both flags to style the label and target graphic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class WScrollView : Selectable
{
	public ScrollRect scrollRect = null;
	public Text text = null;
	public string textLanguageID = null;
	public Image prev = null;
	public Image next = null;
	public Graphic focus = null;
	public WGUI.Transition textTransition = WGUI.Transition.ColorTint;

	public bool isFocused{get;private set;}
	public bool isMouseOver{get;private set;}

	//Awake
	protected override void Awake()
	{
		base.Awake();

		// The guard keeps the localization lookup out of edit mode, so the label is set only at
		// runtime.
		if (!Application.isPlaying)
			return;

		if (text != null && !string.IsNullOrEmpty(textLanguageID))
			text.text = WGUI.LocalizationText(textLanguageID);
	}

	//OnEnable
	protected override void OnEnable()
	{
		base.OnEnable();

		if (!Application.isPlaying)
			return;

		// Hides the focus, prev and next graphics at once, so the arrows appear only after the
		// panel is selected.
		DoTransitionFocusState(false, true);
		// Started by name; the loop runs until the coroutine is stopped and only acts while
		// isFocused is true.
		StartCoroutine("CoroutineUpdateKey");
	}

	//OnDisable
	protected override void OnDisable()
	{
		base.OnDisable();

		if (!Application.isPlaying)
			return;

		StopCoroutine("CoroutineUpdateKey");

		// Clears both flags so a re-enabled panel does not start highlighted or keep capturing
		// navigation.
		isFocused = false;
		isMouseOver = false;
	}

	//FindSelectableOnDown
	public override Selectable FindSelectableOnDown()
	{
		// Returning null while focused keeps UI navigation on this panel; CoroutineUpdateKey turns
		// the same keys into scrolling.
		return !isFocused ? base.FindSelectableOnDown() : null;
	}

	//FindSelectableOnLeft
	public override Selectable FindSelectableOnLeft()
	{
		return !isFocused ? base.FindSelectableOnLeft() : null;
	}

	//FindSelectableOnRight
	public override Selectable FindSelectableOnRight()
	{
		return !isFocused ? base.FindSelectableOnRight() : null;
	}

	//FindSelectableOnUp
	public override Selectable FindSelectableOnUp()
	{
		return !isFocused ? base.FindSelectableOnUp() : null;
	}

	//OnPointerEnter
	public override void OnPointerEnter(PointerEventData eventData)
	{
		isMouseOver = true;
		base.OnPointerEnter(eventData);
	}

	//OnPointerExit
	public override void OnPointerExit(PointerEventData eventData)
	{
		isMouseOver = false;
		base.OnPointerExit(eventData);
	}

	//OnPointerDown
	public override void OnPointerDown(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left)
			return;

		// Example: with scrollSensitivity 20, a press on prev shifts the content by -20 on y and
		// sets its velocity to (0, -200), so the ScrollRect's inertia carries the movement on. A
		// press on next does the same in the opposite direction.
		if (scrollRect != null && scrollRect.content != null)
		{
			if (prev != null && RectTransformUtility.RectangleContainsScreenPoint(prev.rectTransform, eventData.position, eventData.pressEventCamera))
			{
				scrollRect.content.localPosition += new Vector3(0f, -scrollRect.scrollSensitivity);
				scrollRect.velocity = new Vector2(0f, -Mathf.Sign(scrollRect.scrollSensitivity)*200f);
			}
			else if (next != null && RectTransformUtility.RectangleContainsScreenPoint(next.rectTransform, eventData.position, eventData.pressEventCamera))
			{
				scrollRect.content.localPosition += new Vector3(0f, scrollRect.scrollSensitivity);
				scrollRect.velocity = new Vector2(0f, Mathf.Sign(scrollRect.scrollSensitivity)*200f);
			}
		}

		// Runs even when the press hit an arrow, so the panel is still selected and gains focus.
		base.OnPointerDown(eventData);
	}

	//OnSelect
	public override void OnSelect(BaseEventData eventData)
	{
		isFocused = true;
		DoTransitionFocusState(isFocused, false);
		base.OnSelect(eventData);
	}

	//OnDeselect
	public override void OnDeselect(BaseEventData eventData)
	{
		isFocused = false;
		DoTransitionFocusState(isFocused, false);
		base.OnDeselect(eventData);
	}

	//DoStateTransition
	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		if (!Application.isPlaying || !gameObject.activeInHierarchy)
			return;

		// The label counts as highlighted when the panel is focused or hovered. The state argument
		// is not read; both styles come only from the two flags.
		WGUI.State currentState = (isFocused || isMouseOver) ? WGUI.State.Highlight : WGUI.State.Normal;

		if (textTransition == WGUI.Transition.ColorTint)
			WGUI.TransitionColorTint(text, currentState, colors, instant);

		// The target graphic shows PressedOrSelected only when the panel is focused and hovered at
		// once, Highlighted when it is only hovered, and Normal otherwise.
		currentState = (isFocused && isMouseOver) ? WGUI.State.Pressed : (isMouseOver ? WGUI.State.Highlight : WGUI.State.Normal);

		switch (transition)
		{
			//ColorTint
			case Selectable.Transition.ColorTint:
				WGUI.TransitionColorTint(targetGraphic, currentState, colors, instant);
				break;
			//SpriteSwap
			case Selectable.Transition.SpriteSwap:
				WGUI.TransitionSpriteSwap((targetGraphic != null) ? targetGraphic.GetComponent<Image>() : null, currentState, spriteState, instant);
				break;
			//Animation
			case Selectable.Transition.Animation:
				WGUI.TransitionAnimation(gameObject, currentState, animationTriggers, instant);
				break;
		}
	}

	//DoTransitionFocusState
	protected void DoTransitionFocusState(bool onFocus, bool instant)
	{
		// All three graphics fade in over 0.5 s and out over 0.1 s, or at once when instant is
		// true. The last argument makes the fades ignore time scale, so they still run while the
		// game is paused.
		if (focus != null)
		{
			if (onFocus)
				focus.CrossFadeAlpha(1f, instant ? 0f : 0.5f, true);
			else
				focus.CrossFadeAlpha(0f, instant ? 0f : 0.1f, true);
		}

		if (prev != null)
		{
			if (onFocus)
				prev.CrossFadeAlpha(1f, instant ? 0f : 0.5f, true);
			else
				prev.CrossFadeAlpha(0f, instant ? 0f : 0.1f, true);
		}

		if (next != null)
		{
			if (onFocus)
				next.CrossFadeAlpha(1f, instant ? 0f : 0.5f, true);
			else
				next.CrossFadeAlpha(0f, instant ? 0f : 0.1f, true);
		}
	}

	//CoroutineUpdateKey
	IEnumerator CoroutineUpdateKey()
	{
		// Skips the frame in which the panel was enabled before reading any keys.
		yield return null;

		while (true)
		{
			if (isFocused && scrollRect != null && scrollRect.content != null)
			{
				// A fresh key press moves the content by 10 units in that frame. Up and W move it
				// down on y; Left and A move it right on x.
				if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
				{
					scrollRect.content.localPosition += new Vector3(0f, -10f, 0f);
				}
				else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
				{
					scrollRect.content.localPosition += new Vector3(0f, 10f, 0f);
				}
				else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					scrollRect.content.localPosition += new Vector3(10f, 0f, 0f);
				}
				else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
				{
					scrollRect.content.localPosition += new Vector3(-10f, 0f, 0f);
				}

				// While a key is held, the velocity is set to ten times scrollSensitivity every
				// frame, so scrolling keeps going. Only the first matching key in the order up,
				// down, left, right has an effect.
				if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
				{
					scrollRect.velocity = new Vector2(0f, -scrollRect.scrollSensitivity*10);
				}
				else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
				{
					scrollRect.velocity = new Vector2(0f, scrollRect.scrollSensitivity*10);
				}
				else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
				{
					scrollRect.velocity = new Vector2(scrollRect.scrollSensitivity*10, 0f);
				}
				else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
				{
					scrollRect.velocity = new Vector2(-scrollRect.scrollSensitivity*10, 0f);
				}
			}

			yield return null;
		}
	}
}
