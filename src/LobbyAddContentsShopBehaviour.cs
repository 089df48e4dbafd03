/*
 * Enabling the screen starts a delayed selection of wButton. Input messages select an entry when
 * nothing is selected, or route Cancel to OnBack. Leaving by any route fades addContentsMenu back
 * in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LobbyAddContentsShopBehaviour : MonoBehaviour {
	public LobbyBehaviour lobby;
	public WCanvasGroupCrossFader addContentsMenu;
	public WCanvasGroupCrossFader fader;
	public Selectable [] firstSelectables;
	public Selectable wButton;

	private void OnEnable()
	{
		// Runs on every enable, so each reopening selects wButton again after the delay.
		StartCoroutine("BackButtonSelect");
	}
	private void OnDisable() {
		// Fades the menu in even if OnBack already did, so disabling the screen by any route
		// restores it.
		if (addContentsMenu != null) {
			addContentsMenu.FadeIn();
		}
	}

	private void OnInputEvent(InputEventMessage msg) {
		switch (msg.type)
		{
		case InputEventType.Up:
		case InputEventType.Down:
		case InputEventType.Left:
		case InputEventType.Right:
		case InputEventType.CrossUp:
		case InputEventType.CrossDown:
		case InputEventType.CrossLeft:
		case InputEventType.CrossRight:
		case InputEventType.AxisUp:
		case InputEventType.AxisDown:
		case InputEventType.AxisLeft:
		case InputEventType.AxisRight:
				// 未選択ならここで選択状態を開始する 
				if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == null && firstSelectables != null) {
					// Array order sets priority, and inactive entries are skipped; if none is
					// active, nothing is selected and msg.proceed is left unchanged.
					for (int i = 0; i < firstSelectables.Length; i++) {
						if (firstSelectables[i].gameObject.activeInHierarchy) {
							firstSelectables[i].Select();
							msg.proceed = true;
							break;
						}
					}
				}
	
				break;
		case InputEventType.Cancel:
				WGUI.PlaySound("button_click2");
				OnBack();
				msg.proceed = true;
				break;
		}
	}

	public void OnBack()
	{
		// Ignores back requests while a fade is running, so repeated Cancel presses do not restart
		// it.
		if (fader != null && fader.isBusy) 
		{
			return;
		}
		if(fader!=null){
			fader.FadeOut();
		}
		
		if(addContentsMenu!=null) {
			addContentsMenu.FadeIn();
		}
	}
	IEnumerator BackButtonSelect()
	{
		// WaitForSeconds counts scaled time, so a zero time scale holds the selection back.
		yield return new WaitForSeconds(0.5f);
		wButton.Select();
	}
}
