/*
 * A Selectable that works as an entry of a SelectableGroup. Selecting it plays selectAudioName and
 * tells the group that lists it (NotifySelectOn), which deselects the other entries. Submitting it
 * (the Submit input, or a left press) marks it submitted, tells the group (NotifySubmit, which
 * locks the other entries) and fires submitCallback; the Submit input also plays submitAudioName.
 * OnDeselect() clears the submitted mark; the group calls it on every entry that is not current.
 * SetAudioMute silences the entry, so the group can reselect it without a sound.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectableEx : Selectable, ISubmitHandler
{
	[System.Serializable]
	public class SubmitEvent : UnityEvent<BaseEventData> {}

	public string selectAudioName = "SFX_UI_Select";
	public string submitAudioName = "button_click1";

	/// <summary> Fired on submit with the input's event data (a PointerEventData for a press). </summary>
	public SubmitEvent submitCallback = new SubmitEvent();

	private bool mAudioMute;
	private bool mSubmit;
	private RectTransform mRectTransform;

	/// <summary> True from a submit until the next OnDeselect. </summary>
	public bool IsSubmit { get { return mSubmit; } }

	public RectTransform RectTransformCache
	{
		get
		{
			if (mRectTransform == null) mRectTransform = GetComponent<RectTransform>();
			return mRectTransform;
		}
	}

	public void SetAudioMute(bool mute)
	{
		mAudioMute = mute;
	}

	public void SetInteractive(bool state)
	{
		interactable = state;
	}

	public override void OnSelect(BaseEventData eventData)
	{
		base.OnSelect(eventData);
		PlayAudio(selectAudioName);
		NotifyGroup("NotifySelectOn");
	}

	public override void OnDeselect(BaseEventData eventData)
	{
		base.OnDeselect(eventData);
		OnDeselect();
	}

	/// <summary> Returns the entry to its unsubmitted look; subclasses reset their own marks here. </summary>
	public virtual void OnDeselect()
	{
		mSubmit = false;
	}

	public virtual void OnSubmit(BaseEventData eventData)
	{
		if (!IsInteractable()) return;

		PlayAudio(submitAudioName);
		Submit(eventData);
	}

	/// <summary>
	/// A left press selects the entry and submits it at once, without submitAudioName (a pointer
	/// click sound comes from UIClickSoundPlay where one is wanted).
	/// </summary>
	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		if (eventData.button != PointerEventData.InputButton.Left || !IsInteractable()) return;

		Submit(eventData);
	}

	private void Submit(BaseEventData eventData)
	{
		mSubmit = true;
		NotifyGroup("NotifySubmit");
		submitCallback.Invoke(eventData);
	}

	private void PlayAudio(string audioName)
	{
		if (!mAudioMute) WGUI.PlaySound(audioName);
	}

	/// <summary>
	/// NotifySelectOn and NotifySubmit are the group's protected handlers, so they are reached by
	/// message, and only on the active groups whose list holds this entry.
	/// </summary>
	private void NotifyGroup(string handler)
	{
		foreach (SelectableGroup group in FindObjectsOfType<SelectableGroup>())
		{
			if (group.selectAbles != null && group.selectAbles.Contains(this))
			{
				group.SendMessage(handler, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
