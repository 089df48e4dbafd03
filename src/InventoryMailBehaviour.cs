/*
 * Lists the player's mail, or diary entries when the player is in a sub-scenario, and shows the
 * selected entry's text, marking each entry read as focus lands on it. OnEnable renders the item
 * model and finds its Text for the body. It can force the last entry to be chosen, then rebuilds
 * the rows through UpdateListBox. Up and Down input go through MoveListFocusUp and
 * MoveListFocusDown, which both end in UpdateMail. The selected index and the scroll position live
 * in the static InventoryCache so they survive the panel being disabled, and Clear saves the
 * scroll position before releasing the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryMailBehaviour : MonoBehaviour
{
	public InventoryBehaviour inventory;
	
	public InventoryList mailList;
	public InventoryTabMenu tabMenu;
	
	public Sprite iconUnread;
	public Sprite iconRead;
	
	/// <summary>
	/// Id of the mail now shown, or -1 when nothing is; UpdateMail compares against it so selecting
	/// the same mail twice does nothing.
	/// </summary>
	int curSelected = 0;
	
	bool isShowLastItem = false;
	
	public bool IsShowLastItem {
		get {
			return isShowLastItem;
		}
		set {
			isShowLastItem = value;
		}
	}
	
	/// <summary>
	/// Text found on the rendered item model; it stays null when there is no renderer or model, so
	/// every write to it checks for null first.
	/// </summary>
	Text description;
	
	public string selectAudioName = "SFX_UI_Select";
	
	void Awake()
	{
	}
	
	void OnEnable()
	{
		Global.soundManager.PlayAudioUI("inventory_mail_open");

		if (GameManager.instance.itemRenderer != null) {
			if (Global.playerInfo.isSubScenario) {
				// 다이어리
				GameManager.instance.itemRenderer.RenderItem(2);
			}
			else {
				// 메일
				GameManager.instance.itemRenderer.RenderItem(1);
			}
			if (GameManager.instance.itemRenderer.item != null) {
				description = GameManager.instance.itemRenderer.item.GetComponentInChildren<Text>();
			}
		}
		
		// Forcing the last item works by storing -1 here, because UpdateListBox turns a negative
		// index into int.MaxValue before clamping it to the last row.
		if (isShowLastItem && Global.playerInfo.mails.Count > 0) {
			// 메일 목록 창 마지막 항목 강제 선택
			MailInfo mailInfo = Global.mailManager.GetMailInfo(Global.playerInfo.mails[Global.playerInfo.mails.Count - 1].First);
			if (mailInfo != null) {
				InventoryCache.mailCurrentIndices[0] = -1;
				tabMenu.SelectIndex = 0;
			}
		}
		isShowLastItem = false;

		if (description != null) {
			description.text = string.Empty;
		}
		
		UpdateListBox();
		
		EventDispatcher.Dispatch(new EventObject("control_guide_type", LobbyControlGuide.ControlGuideType.MoveBack));
	}
	
	void OnDisable()
	{
		// 비활성화시 모든 항목 정리
		Clear();
	}
	
	public void UpdateListBox ()
	{
		mailList.Release();

		for (int i = 0; i < Global.playerInfo.mails.Count; ++i) {

			MailInfo mailInfo = Global.mailManager.GetMailInfo(Global.playerInfo.mails[i].First);
			if (mailInfo == null) continue;

			// itemIndex keeps the position in the player's mail list, not the row number, since
			// entries without MailInfo are skipped; the time text is read by that same position.
			MailListItemData data = new MailListItemData ();
			data.itemIndex = i;
			data.timeText = Global.mailTimeManager.times[i];
			data.icon = Global.playerInfo.mails[i].Second ? iconRead : iconUnread;

			mailList.CreateItem(data);
		}

		// 최대 인덱스 제한
		InventoryCache.mailCurrentIndices[0] = Mathf.Min(InventoryCache.mailCurrentIndices[0] < 0 ? int.MaxValue : InventoryCache.mailCurrentIndices[0], mailList.GetItemCount() - 1);
		// Example with 5 rows: a stored -1 becomes int.MaxValue, and the min with 4 gives 4; a
		// stored 2 stays 2. With no rows the result is -1.
		UpdateMail(InventoryCache.mailCurrentIndices[tabMenu.SelectIndex]);

		mailList.InitListPosition(InventoryCache.mailCurrentIndices[tabMenu.SelectIndex], InventoryCache.mailListCurrentPosition);
	}
	
	void UpdateMail (int index)
	{
		MailInfo mailInfo = null;
		
		InventoryListItem item = mailList.GetListItem(index);
		if (item != null) {
			if (item.GetData ().itemIndex < Global.playerInfo.mails.Count) {
				mailInfo = Global.mailManager.GetMailInfo(Global.playerInfo.mails[item.GetData().itemIndex].First);
			}
		}

		// Returning here also leaves the cached index as it is and avoids marking the mail read
		// again.
		if (mailInfo != null && mailInfo.id == curSelected) {
			// 이미 선택되어 있는 항목
			return;
		}

		InventoryCache.mailCurrentIndices[tabMenu.SelectIndex] = index;

		if (mailInfo == null) {
			// 빈 목록 입니다.
			if (description != null) {
				description.text = string.Empty;
			}
			curSelected = -1;
			return;
		}

		// Marks the mail read in player data and swaps the row icon at once, so the list matches
		// without a rebuild.
		Global.playerInfo.ReadMail(mailInfo.id);
		(item as InventoryMailListItem).icon.sprite = iconRead;

		if (description != null) {
			description.text = mailInfo.desc.Replace("<br>", "\n");
		}
		
		curSelected = mailInfo.id;
		mailList.SetSelectItem (index);
	}
	
	public void Clear()
	{
		// The scroll position is read before Release because InitListPosition restores it on the
		// next UpdateListBox.
		InventoryCache.mailListCurrentPosition = mailList.scrollRect.content.anchoredPosition;
		mailList.Release();
		
		if (description != null) {
			description.text = string.Empty;
		}
		
		if (GameManager.isLoadingComplete && GameManager.instance.itemRenderer != null) {
			GameManager.instance.itemRenderer.Clear();
		}
		
		// 현재 선택되어 있는 항목 초기화
		curSelected = -1;
	}
	
	public void ShowLastItem ()
	{
		isShowLastItem = true;
	}
	
	void OnInputEvent (InputEventMessage msg)
	{
		// proceed stays true for every input except Menu, and except Cancel while the inventory
		// was opened directly.
		msg.proceed = true;
		
		switch (msg.type)
		{
		case InputEventType.Menu:
		{
			msg.proceed = false;
		}
		break;

		case InputEventType.Up:
		case InputEventType.CrossUp:
		case InputEventType.AxisUp:
			{
				MoveListFocusUp();
			}
			break;
			
		case InputEventType.Down:
		case InputEventType.CrossDown:
		case InputEventType.AxisDown:
			{
				MoveListFocusDown();
			}
			break;
			
		case InputEventType.Cancel:
		
			{
				WGUI.PlaySound("button_click2");
				
				// When the inventory was opened directly, Cancel only clears proceed; otherwise
				// this panel and its parent close and the main inventory menu comes back.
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
	
	void MoveListFocusUp ()
	{
		// Only slot 0 of the cached indices moves. IsValidItem stops movement past either end,
		// with no sound and no change.
		int index = InventoryCache.mailCurrentIndices[0] - 1;

		if (mailList.IsValidItem(index)) {
			CommonUtil.SafePlayAudioUI(selectAudioName);
			
			InventoryCache.mailCurrentIndices[0] = index;
			
			UpdateMail(index);

			mailList.UpdateListPosition(index);
		}
	}
	
	void MoveListFocusDown ()
	{
		int index = InventoryCache.mailCurrentIndices[0] + 1;

		if (mailList.IsValidItem(index)) {
			CommonUtil.SafePlayAudioUI(selectAudioName);
			
			InventoryCache.mailCurrentIndices[0] = index;
			
			UpdateMail(index);

			mailList.UpdateListPosition(index);
		}
	}
}
