/*
 * Horizontal tab menu driven by input events. Left and right inputs move the selection between
 * neighbouring entries without wrapping, play a sound and refresh the On and Off children of each
 * entry. Submit passes the selected index to menuSubmitCallback. Input is ignored while the menu
 * bar's Animator is enabled on open, until an "InventoryMenuReady" message or disabling the
 * animation unlocks it.
 */
using System;
using UnityEngine;

public class InventoryMenu : MonoBehaviour
{
	public GameObject[] menus;
	public TabEvent menuSubmitCallback;
	private int m_SelectIndex;
	private bool mLock;
	public string selectAudioName = "SFX_UI_Select";

	public int SelectIndex
	{
		get
		{
			return this.m_SelectIndex;
		}
		// Setting the index also refreshes the visuals; the value is not range-checked.
		set
		{
			this.m_SelectIndex = value;
			this.UpdateMenu();
		}
	}

	private void UpdateMenu()
	{
		// Each entry needs children named "On" and "Off"; only the selected entry shows "On".
		for (int i = 0; i < this.menus.Length; i++)
		{
			if (i == this.m_SelectIndex)
			{
				this.menus[i].transform.FindChild("On").gameObject.SetActive(true);
				this.menus[i].transform.FindChild("Off").gameObject.SetActive(false);
			}
			else
			{
				this.menus[i].transform.FindChild("On").gameObject.SetActive(false);
				this.menus[i].transform.FindChild("Off").gameObject.SetActive(true);
			}
		}
	}

	private void OnEnable()
	{
		this.mLock = this.transform.FindChild("Menu_bar").GetComponent<Animator>().enabled;
		this.UpdateMenu();
	}

	private void OnInputEvent(InputEventMessage msg)
	{
		// While locked, input is consumed but has no effect.
		if (this.mLock)
		{
			msg.proceed = true;
			return;
		}
		switch (msg.type)
		{
		case InputEventType.Left:
		case InputEventType.CrossLeft:
		case InputEventType.AxisLeft:
			msg.proceed = true;
			this.MoveLeftMenu();
			break;
		case InputEventType.Right:
		case InputEventType.CrossRight:
		case InputEventType.AxisRight:
			msg.proceed = true;
			this.MoveRightMenu();
			break;
		case InputEventType.Submit:
			if (this.menuSubmitCallback != null)
			{
				this.menuSubmitCallback.Invoke(this.SelectIndex);
			}
			msg.proceed = true;
			break;
		}
	}

	private void MoveLeftMenu()
	{
		// Moves stop at the first and last entries; the sound plays only when the selection
		// actually changes.
		int selectIndex = this.SelectIndex - 1;
		if (selectIndex >= 0)
		{
			CommonUtil.SafePlayAudioUI(this.selectAudioName);
			this.SelectIndex = selectIndex;
		}
	}

	private void MoveRightMenu()
	{
		int selectIndex = this.SelectIndex + 1;
		if (selectIndex <= this.menus.Length - 1)
		{
			CommonUtil.SafePlayAudioUI(this.selectAudioName);
			this.SelectIndex = selectIndex;
		}
	}

	public void ReceiveEventMessage(string message)
	{
		// The unlock signal, sent by something outside this class.
		if (message.Equals("InventoryMenuReady"))
		{
			this.mLock = false;
		}
	}

	public void EnableAnimation(bool enable)
	{
		this.transform.FindChild("Menu_bar").gameObject.GetComponent<Animator>().enabled = enable;
		if (!enable)
		{
			this.mLock = false;
		}
	}
}
