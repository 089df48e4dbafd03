/*
 * Extends the Slider so a drag only moves the value when the press began inside sliderRect. While
 * it is selected, a coroutine steps the value by a tenth of its range on arrow, WASD or gamepad
 * input. Selection and hover drive the focus fade, the hover sound and the styling in
 * DoStateTransition. The label is localized in Awake and again on each WSliderTranslation call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class WSlider : Slider
{
	public RectTransform sliderRect = null;
	public Text text = null;
	public string textLanguageID = null;
	public Graphic focus = null;
	public string overSound = null;
	public WGUI.Transition textTransition = WGUI.Transition.ColorTint;

	public bool isFocused{get;private set;}
	public bool isMouseOver{get;private set;}

	/// <summary>
	/// Set on a left press inside sliderRect and cleared on pointer up or disable; it gates OnDrag
	/// and the pressed styling.
	/// </summary>
	bool isSliderRectDown = false;

	/// <summary>
	/// Stays true while a left or right input is held, so a stick pushed past 0.5 gives a single
	/// step until it returns inside ±0.5.
	/// </summary>
	bool IskeyDown = false;

	//Awake
	protected override void Awake()
	{
		base.Awake();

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

		if (focus != null)
			focus.CrossFadeAlpha(0f, 0f, true);

		StartCoroutine("CoroutineUpdate");
	}

	//OnDisable
	protected override void OnDisable()
	{
		base.OnDisable();

		if (!Application.isPlaying)
			return;

		isFocused = false;
		isMouseOver = false;
		isSliderRectDown = false;

		StopCoroutine("CoroutineUpdate");
	}

	//OnPointerEnter
	public override void OnPointerEnter(PointerEventData eventData)
	{
		isMouseOver = true;

		// Plays only when the slider is not already focused, because OnSelect plays the same
		// sound.
		if (!isFocused)
			WGUI.PlaySound(overSound);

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

		// A press outside sliderRect still runs the base handler, so the slider is selected. The
		// value is saved first and put back afterwards, which cancels the base jump to the pointer
		// position.
		isSliderRectDown = RectTransformUtility.RectangleContainsScreenPoint(sliderRect, eventData.position, eventData.pressEventCamera);
		
		if (isSliderRectDown)
			base.OnPointerDown(eventData);
		else
		{
			float val = m_Value;
			base.OnPointerDown(eventData);
			value = val;
		}
	}

	//OnPointerUp
	public override void OnPointerUp(PointerEventData eventData)
	{
		isSliderRectDown = false;
		base.OnPointerUp(eventData);
	}

	//OnDrag
	public override void OnDrag(PointerEventData eventData)
	{
		// Drags that began outside sliderRect are ignored, so they cannot change the value.
		if (isSliderRectDown)
			base.OnDrag(eventData);
	}

	//OnSelect
	public override void OnSelect(BaseEventData eventData)
	{
		isFocused = true;
		WGUI.PlaySound(overSound);

		if (focus != null)
			focus.CrossFadeAlpha(1f, 0.5f, true);

		base.OnSelect(eventData);
	}

	//OnDeselect
	public override void OnDeselect(BaseEventData eventData)
	{
		isFocused = false;

		if (focus != null)
			focus.CrossFadeAlpha(0f, 0.1f, true);

		base.OnDeselect(eventData);
	}

	//Selectableの変更
	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		if (!Application.isPlaying || !gameObject.activeInHierarchy)
			return;

		// Disabled overrides everything; otherwise the label is highlighted when the slider is
		// focused or hovered.
		WGUI.State currentState = (state == SelectionState.Disabled) ? WGUI.State.Disabled : ((isFocused || isMouseOver) ? WGUI.State.Highlight : WGUI.State.Normal);

		if (textTransition == WGUI.Transition.ColorTint)
			WGUI.TransitionColorTint(text, currentState, colors, instant);

		// For the graphics, a press that began in sliderRect shows PressedOrSelected ahead of the
		// focus and hover highlight.
		currentState = (state == SelectionState.Disabled) ? WGUI.State.Disabled : ((isSliderRectDown) ? WGUI.State.Pressed : ((isFocused || isMouseOver) ? WGUI.State.Highlight : WGUI.State.Normal));

		switch (transition)
		{
			//ColorTint
			case Selectable.Transition.ColorTint:
				WGUI.TransitionColorTint(targetGraphic, currentState, colors, instant);
				// Tints the fill and handle images with the same state, so the whole slider
				// changes colour together.
				if (fillRect != null)
					WGUI.TransitionColorTint(fillRect.GetComponent<Image>(), currentState, colors, instant);
				if (handleRect != null)
					WGUI.TransitionColorTint(handleRect.GetComponent<Image>(), currentState, colors, instant);
				break;
			//SpriteSwap
			case Selectable.Transition.SpriteSwap:
				WGUI.TransitionSpriteSwap(image, currentState, spriteState, instant);
				break;
			//Animation
			case Selectable.Transition.Animation:
				WGUI.TransitionAnimation(gameObject, currentState, animationTriggers, instant);
				break;
		}
	}

	//CoroutineUpdate
	IEnumerator CoroutineUpdate()
	{
		while (true)
		{
			// Yields before reading input, so each pass covers exactly one frame.
			yield return null;

			float joypadCrossHor = 0f;
			float joypadAxisHor = 0f;

			if (Global.config != null)
			{
				// Axis names come from Global.config; an empty name or a missing config leaves
				// that axis at 0.
				joypadCrossHor = !string.IsNullOrEmpty(Global.config.joypadCrossHorizontal) ? Input.GetAxis(Global.config.joypadCrossHorizontal) : 0f;
				joypadAxisHor = !string.IsNullOrEmpty(Global.config.joypadHorizontal) ? Input.GetAxis(Global.config.joypadHorizontal) : 0f;
			}

			if (isFocused)
			{
				if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || joypadCrossHor < -0.5f || joypadAxisHor < -0.5f)
				{
					// Continue returns to the yield, so a held input gives no further steps.
					if (IskeyDown)	continue;

					// Example: with range 0 to 100, each step moves the value by 10. The Slider
					// value setter then keeps the result within minValue and maxValue.
					value -= ((maxValue-minValue)*0.1f);
					IskeyDown = true;
				}
				else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || joypadCrossHor > 0.5f || joypadAxisHor > 0.5f)
				{
					if (IskeyDown)	continue;

					value += ((maxValue-minValue)*0.1f);
					IskeyDown = true;
				}
				else
					IskeyDown = false;
			}
		}
	}

	//WSliderTranslation
	public void WSliderTranslation()
	{
		// Repeats the lookup from Awake, so the label can be refreshed at any later time.
		if (text != null && !string.IsNullOrEmpty(textLanguageID))
			text.text = WGUI.LocalizationText(textLanguageID);
	}
}
