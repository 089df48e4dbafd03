/*
 * A lobby settings control that cycles through a fixed list of values (Off/On, a language, a
 * resolution ...): text shows the control's title (textLanguageID), valueText the current value's
 * label. While it is focused, Left/Right (arrows, A/D or the pad's horizontal axes, as WSlider
 * reads them) step to the previous or next value, wrapping round at the ends; a click steps
 * forward. Setting selected to a new value redraws the label and fires onValueChanged with it.
 * Each value carries userData, the setting it stands for, found again with SelectByUserData.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WSelectButton : Selectable, IPointerClickHandler
{
	[Serializable]
	public class Value
	{
		public string textLanguageID;
		public int userData;
	}

	[Serializable]
	public class SelectEvent : UnityEvent<int> {}

	public Text text;
	public string textLanguageID;
	public Text valueText;
	public Value[] values = new Value[0];
	public Graphic focus;
	public string overSound;
	public string changeSound;
	public SelectEvent onValueChanged = new SelectEvent();

	int mSelected;
	bool mKeyDown;

	public bool isFocused { get; private set; }

	public int selected
	{
		get { return mSelected; }
		set
		{
			int sel = (values.Length > 0) ? Mathf.Clamp(value, 0, values.Length - 1) : 0;
			bool changed = (sel != mSelected);
			mSelected = sel;
			UpdateValueText();
			if (changed) onValueChanged.Invoke(mSelected);
		}
	}

	/// <summary> Selects the value whose userData matches; an unknown userData keeps the selection. </summary>
	public void SelectByUserData(int userData)
	{
		for (int i = 0; i < values.Length; ++i)
		{
			if (values[i].userData == userData)
			{
				selected = i;
				return;
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		WSelectButtonTranslation();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (focus != null) focus.CrossFadeAlpha(0f, 0f, true);
		StartCoroutine("CoroutineUpdate");
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		isFocused = false;
		StopCoroutine("CoroutineUpdate");
	}

	public override void OnSelect(BaseEventData eventData)
	{
		isFocused = true;
		WGUI.PlaySound(overSound);
		if (focus != null) focus.CrossFadeAlpha(1f, 0.5f, true);
		base.OnSelect(eventData);
	}

	public override void OnDeselect(BaseEventData eventData)
	{
		isFocused = false;
		if (focus != null) focus.CrossFadeAlpha(0f, 0.1f, true);
		base.OnDeselect(eventData);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left) Step(1);
	}

	void Step(int delta)
	{
		if (!IsInteractable() || values.Length < 2) return;

		WGUI.PlaySound(changeSound);
		selected = (mSelected + delta + values.Length) % values.Length;
	}

	IEnumerator CoroutineUpdate()
	{
		while (true)
		{
			yield return null;
			if (!isFocused) continue;

			float crossHor = 0f;
			float axisHor = 0f;
			if (Global.config != null)
			{
				crossHor = !string.IsNullOrEmpty(Global.config.joypadCrossHorizontal) ? Input.GetAxis(Global.config.joypadCrossHorizontal) : 0f;
				axisHor = !string.IsNullOrEmpty(Global.config.joypadHorizontal) ? Input.GetAxis(Global.config.joypadHorizontal) : 0f;
			}

			int delta = 0;
			if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || crossHor < -0.5f || axisHor < -0.5f)
				delta = -1;
			else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || crossHor > 0.5f || axisHor > 0.5f)
				delta = 1;

			// A held stick gives one step until it comes back inside ±0.5.
			if (delta != 0 && !mKeyDown) Step(delta);
			mKeyDown = (delta != 0);
		}
	}

	void UpdateValueText()
	{
		if (valueText != null && mSelected < values.Length)
			valueText.text = WGUI.LocalizationText(values[mSelected].textLanguageID);
	}

	public void WSelectButtonTranslation()
	{
		if (text != null && !string.IsNullOrEmpty(textLanguageID))
			text.text = WGUI.LocalizationText(textLanguageID);
		UpdateValueText();
	}
}
