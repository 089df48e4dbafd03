/*
 * Drives a tabbed settings panel. The tab menu's select callback, hooked up in Awake, shows the
 * detail object for the chosen tab and hides the others. The chosen tab is saved to InventoryCache
 * on disable and applied again on enable, and Submit while tab 4 is chosen asks the inventory to
 * open its quit popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class InventorySystemBehaviour : MonoBehaviour
{
	public InventoryBehaviour inventory;
	
	public InventoryTabMenu tabMenu;
	
	public GameObject[] details;
	
	public GameObject keybaordContent;
	
	void Awake()
	{
		tabMenu.selectCallback.AddListener((index) => {
			ActiveSettingDetail(index);
		});
	}
	
	// 설정 상세 창 켜져있는 것으로 초기화 후 해당 항목 상세 창 켜줌
	void ActiveSettingDetail (int index)
	{
		// An index outside details hides every detail object; the keyboard content is hidden on
		// every call either way.
		for (int i = 0; i < details.Length; ++i) {
			if (i == index) {
				details[i].SetActive(true);
			} else {
				details[i].SetActive(false);
			}
		}
		
		// 목록에 없는 항목. Keyboard 제어
		keybaordContent.SetActive(false);
	}
	
	void OnDisable()
	{
		// Saved here so that OnEnable can select the same tab and its detail when the panel opens
		// again.
		InventoryCache.systemTabMenuCurrentIndex = tabMenu.SelectIndex;
	}
	
	void OnEnable()
	{
		EventDispatcher.Dispatch(new EventObject("control_guide_type", LobbyControlGuide.ControlGuideType.MoveSelectBackTab));
			
		Global.soundManager.PlayAudioUI("inventory_system_open");

		tabMenu.SelectIndex = InventoryCache.systemTabMenuCurrentIndex;
		ActiveSettingDetail(tabMenu.SelectIndex);
	}
	
	void OnInputEvent (InputEventMessage msg)
	{
		msg.proceed = true;
		
		switch (msg.type)
		{
		case InputEventType.Menu:
		{
			msg.proceed = false;
		}
		break;
		
		case InputEventType.Submit:
		{
			// Only tab index 4 reacts to Submit; other tabs leave it unhandled here.
			if (tabMenu.SelectIndex == 4) {
				inventory.OpenQuitPopup();
			}
		}
		break;
			
		case InputEventType.Cancel:
		
		{
			WGUI.PlaySound("button_click2");
			
			if (inventory.DirectInventoryOpened) {
				msg.proceed = false;
			}
			else {
				gameObject.SetActive(false);
				
				transform.parent.gameObject.SetActive(false);
				
				inventory.ActiveMainMenu(true);
			}
		}
		break;
		}
	}
	
	public void OpenQuitPopup ()
	{
	}
	
	// Setting 버튼 조작 활성화/비활성화
	public void OnSettingState (bool state)
	{
		tabMenu.IsLock = state;
	}
}
