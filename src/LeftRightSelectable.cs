/*
 * A settings row that holds one of a list of choices (on/off, a language, a resolution ...) and
 * shows it in label. While the row is the selected object, the Left and Right inputs (the input
 * module's OnInputEvent) step to the previous or next choice, wrapping round at the ends, and fire
 * onValueChanged, the page's Inspector handler; the arrow buttons do the same through
 * OnClickLeft/OnClickRight. SelectIndex is the position in the list; each choice also carries the
 * value it stands for (SelectData.index), set through SelectIndexByDataIndex. SetTextLanguaage,
 * SetVoiceLanguaage and SetResolution fill the list with the languages, the voice languages and
 * the screen's resolutions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LeftRightSelectable : SelectableEx
{
	[Serializable]
	public class SelectData
	{
		/// <summary> The value the choice stands for (a Language, a Voice, a resolution index ...). </summary>
		public int index;
		/// <summary> A string-table id for the label; when empty, text is shown as it is. </summary>
		public string textID;
		public string text;

		public SelectData(int index, string textID, string text)
		{
			this.index = index;
			this.textID = textID;
			this.text = text;
		}
	}

	public Text label;
	public List<SelectData> datas = new List<SelectData>();
	public string changeAudioName = "SFX_UI_Select";
	public UnityEvent onValueChanged = new UnityEvent();

	private int mSelectIndex;

	public int SelectIndex
	{
		get { return mSelectIndex; }
		set
		{
			mSelectIndex = (datas.Count > 0) ? Mathf.Clamp(value, 0, datas.Count - 1) : 0;
			UpdateLabel();
		}
	}

	/// <summary> Selects the choice whose SelectData.index is the value; an unknown value keeps the selection. </summary>
	public int SelectIndexByDataIndex
	{
		get { return GetSelectData() != null ? GetSelectData().index : -1; }
		set
		{
			int found = datas.FindIndex(data => data.index == value);
			if (found >= 0) SelectIndex = found;
		}
	}

	public SelectData GetSelectData()
	{
		return (mSelectIndex >= 0 && mSelectIndex < datas.Count) ? datas[mSelectIndex] : null;
	}

	public void UpdateLabel()
	{
		SelectData data = GetSelectData();
		if (label == null || data == null) return;

		label.text = string.IsNullOrEmpty(data.textID) ? data.text : WGUI.LocalizationText(data.textID);
	}

	public void OnClickLeft()
	{
		Step(-1);
	}

	public void OnClickRight()
	{
		Step(1);
	}

	void OnInputEvent(InputEventMessage msg)
	{
		if (msg.proceed || EventSystem.current == null || EventSystem.current.currentSelectedGameObject != gameObject) return;

		switch (msg.type)
		{
			case InputEventType.Left:
			case InputEventType.CrossLeft:
			case InputEventType.AxisLeft:
				Step(-1);
				msg.proceed = true;
				break;
			case InputEventType.Right:
			case InputEventType.CrossRight:
			case InputEventType.AxisRight:
				Step(1);
				msg.proceed = true;
				break;
		}
	}

	void Step(int delta)
	{
		if (!IsInteractable() || datas.Count < 2) return;

		SelectIndex = (mSelectIndex + delta + datas.Count) % datas.Count;
		WGUI.PlaySound(changeAudioName);
		onValueChanged.Invoke();
	}

	//=============================================
	// Choice lists
	//=============================================

	static readonly string[] LANGUAGE_NAMES = {
		"한국어", "English", "Français", "Deutsch", "日本語", "Español", "Italiano", "简体中文", "繁體中文", "Русский" };

	public void SetTextLanguaage()
	{
		datas.Clear();
		for (Language language = Language.Korean; language < Language.Max; ++language)
		{
			datas.Add(new SelectData((int)language, null, LANGUAGE_NAMES[(int)language]));
		}
		SelectIndex = mSelectIndex;
	}

	public void SetVoiceLanguaage()
	{
		datas.Clear();
		datas.Add(new SelectData((int)Voice.Korean, null, "한국어"));
		datas.Add(new SelectData((int)Voice.English, null, "English"));
		datas.Add(new SelectData((int)Voice.Chinese, null, "中文"));
		SelectIndex = mSelectIndex;
	}

	/// <summary> One choice per screen resolution, index i standing for Screen.resolutions[i] (Config.resolutionIndex). </summary>
	public void SetResolution()
	{
		datas.Clear();
		UnityEngine.Resolution[] resolutions = Screen.resolutions;
		for (int i = 0; i < resolutions.Length; ++i)
		{
			datas.Add(new SelectData(i, null, resolutions[i].width + " x " + resolutions[i].height));
		}
		SelectIndex = mSelectIndex;
	}
}
